/*
 * Holds game-wide tuning values: scene indices, collision thresholds, tag names, water physics,
 * push and damage powers, timers, stat limits and product id strings. The const fields are baked
 * into every caller at compile time. LevelXP, StarThreshold and Debug_FastTaskComplete are
 * writable statics instead, so any code can change them at runtime.
 */
using UnityEngine;

public class Config {
	
	public const int MenuLevelIndex = 1;
	public const int GameLevelIndex = 2;
	public const int GameLevelIndexMapDefault = 4;
	
	public const float MinCollisionPowerForSound = 0.001f;
	public const float MinCollisionPowerForScore = 0.0001f;
	public const float MinCollisionPowerForNonPlayerObject = 5f;
	public const float MaxCollisionRadius = 40;
	public const int MaxSoundsPerFrame = 1;
	/// <summary>
	/// Stored already squared (30 × 30 = 900) so it can be compared directly with squared
	/// distances.
	/// </summary>
	public const float MaxSoundDistanceSq = 30f * 30f;
	
	/// <summary>
	/// These strings must match tag names defined in the Unity project exactly, or tag comparisons
	/// will silently fail.
	/// </summary>
	public const string PlayerTag = "Player";
	public const string Untagged = "Untagged";
	public const string WaterTag = "WaterVolume";
	public const string ProjectileTag = "Projectile";
	public const string VehicleTag = "Vehicle";
	
	public const float WaterLevel = 2.1f;
	public const float WaterDrag = 1f;
	public const float WaterAngularDrag = 1.5f;
	
	public const float RagdollOffTheGroundPower = 50f;
	public const float RagdollPushPower = 150f;
	public const float CarPushPower = 10f;
	
	public const float TimerSpeed = 1f;
	public const float TimerBonus = 0.2f;
	public const float TimerPowerup = 120f;
	
	public const float PlayerDamagePower = 3f;
	public const float NaturalDamagePower = 0.05F;
	public const float PlayerBitePower = 20f;
	public const float PlayerHitPower = 50f;
	public const float PlayerPushPower = 150f;
	
	public const float HealPercent = 0.1f;
	public const float ReloadPercent = 0.5f;
	
	public const float IdleTimeSound = 15f;
	
	public const float TotalEnergy = 10f;
	public const float EnergyRefillRate = 0.1f;
	
	public const float MaxHealth = 8f;
	public const float MaxStatValue = 10f;
	public const float HealthPerCanister = 5f;
	
	public const int VideoXP = 25;
	
	public const float HPBurnRate = 0;
	
	public const int GameplayTimer = 900;
	
	public const int MaxPlayerLevel = 30;
	public static int[] LevelXP = new int[] {5, 12, 21, 8, 35, 55, 82, 119, 172, 246, 349, 494, 638};
	public static float[] StarThreshold = new float[] {0.01f, 0.6f, 0.8f};
	
	/// <summary>
	/// Static rather than const, so it can be toggled at runtime without recompiling.
	/// </summary>
	public static bool Debug_FastTaskComplete = false;
	
	public const string IAP_Rocket = "com.renvoro.goat.commando.rocket";
	public const string IAP_Homing = "com.renvoro.goat.commando.homing";
	public const string IAP_Unlim = "com.renvoro.goat.commando.unlimited";
	public const string IAP_Map2 = "com.renvoro.goat.commando.map2";
	
	public const string ProVersionUrl = "http://google.com";
	public const float ProVersionTimer = 600f;
}
