/*
 * Game-wide contracts and enums: a character movement interface, a leaderboard and achievement
 * handler interface, a jump callback, a scoring object catalogue, and small enums for app state,
 * rating store and water movement.
 */
using System;
using UnityEngine;

public interface ICharacter {
	/// <summary>
	/// Movement, crouch and jump flags and a look position all arrive in a single call.
	/// </summary>
	void Move(Vector3 move, bool crouch, bool jump, Vector3 lookPos);
}

public interface ILeaderboardHandler {
	/// <summary>
	/// Init is handed the manager and an Action&lt;bool&gt; callback named onConnection; the other
	/// members take leaderboard or achievement string ids.
	/// </summary>
	void Init(LeaderboardManager manager, Action<bool> onConnection);
	void UpdateScoresForMap(string leaderboardId);
	void ReportMapScore(string leaderboardId, int score);
	/// <summary>
	/// Progress and total are passed as two separate ints.
	/// </summary>
	void ReportAchievementProgress(string achievementId, int progress, int total);
	void ApplyAchievement(string achievementId);
	void ShowLeaderboardUI();
	void ShowAchievementUI();
}

public delegate void JumpDelegate();

/// <summary>
/// Each member has an explicit value, 0 through 65 without gaps; a new member needs a fresh number,
/// since reusing one makes two names share a value.
/// </summary>
public enum ScoringObjectType {
	XP = 0,
	GenericSmall = 1,
	GenericMedium = 2,
	GenericLarge = 3,
	Food = 4,
	HeartContainer = 5,
	Buggy = 6,
	Helicopter = 7,
	Nothing = 8,
	MetalContainer = 9,
	TruckVan = 10,
	Fence = 11,
	Barrel = 12,
	Box = 13,
	CementBlock = 14,
	SecretPOI1 = 15,
	SecretPOI2 = 16,
	SecretPOI3 = 17,
	Sheep = 18,
	Chicken = 19,
	Cow = 20,
	Kangaroo = 21,
	Viper = 22,
	Spider = 23,
	Levelup = 24,
	Hummer = 25,
	Infantry = 26,
	Quad = 27,
	Campfire = 28,
	Timer = 29,
	Guardhouse = 30,
	Infantry_Regular = 31,
	Infantry_Sergeant = 32,
	Infantry_Major = 33,
	APC = 34,
	Tank = 35,
	GateCement = 36,
	AI_Veloceraptor = 37,
	AI_Dilophosaurus = 38,
	AI_Carnotaurus = 39,
	AI_Triceratops = 40,
	AI_Ankylosaurus = 41,
	AI_Parasaurolophus = 42,
	AI_Trex = 43,
	AI_Apatosaurus = 44,
	AI_Spinosaurus = 45,
	AI_Stegosaurus = 46,
	Ammo = 47,
	MO_Map = 48,
	MO_Radio = 49,
	MO_Compass = 50,
	MO_Machete = 51,
	MO_SignalFlare = 52,
	MO_Pistol = 53,
	MO_AK47 = 54,
	MO_WoodLogs = 55,
	MO_FoodDrop = 56,
	MO_ShotGun = 57,
	MO_Chainsaw = 58,
	MO_DataBox = 59,
	AI_Researcher = 60,
	Shelter = 61,
	ObjectDetector = 62,
	MO_Trap = 63,
	MO_ChainsawDoor = 64,
	MO_Dynamite = 65,
}

public enum StateEnum {
	MenuState = 0,
	GameState = 1,
}

public enum UniRateMarketType {
	GooglePlay = 0,
	AmazonAppstore = 1,
}

public enum WaterMovementType {
	directional = 0,
	island = 1,
	flowmap = 2,
	still = 3,
}
