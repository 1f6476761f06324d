using UnityEngine;
using Xunit;

/// <summary>The menu jobs (2-10), played from the title screen with the host's commands.</summary>
public class MenuTests : GameTest
{
	static void Stars(string mission, int stars) { PlayerPrefsExt.Set<int>(mission + "_stars", stars); }

	[Fact]
	public void ScreensGoForwardBackAndSettingsToggles()
	{
		Do("wait 1", "click PlayButton", "wait 0.5");
		Assert.Contains("[panel] LevelSelectScreen", Screen());
		Assert.DoesNotContain("[panel] TitleScreen", Screen());
		Do("click LevelBackButton", "wait 0.5");
		Assert.Contains("[panel] TitleScreen", Screen());
		Assert.DoesNotContain("[panel] LevelSelectScreen", Screen());
		Do("click PlayButton", "wait 0.5", "click Mission1Button", "wait 0.5", "click HomeButton", "wait 0.5");
		Assert.Contains("[panel] TitleScreen", Screen());
		Assert.DoesNotContain("[panel] WeaponSelectScreen", Screen());
		Do("click SettingsButton", "wait 0.5");
		Assert.Contains("[panel] SettingsPopup", Screen());
		Do("click CloseSettingsButton", "wait 0.5");
		Assert.DoesNotContain("[panel] SettingsPopup", Screen());
	}

	[Fact]
	public void EpisodeButtonsShowScoresLocksPurchaseAndSelectTheMap()
	{
		PlayerPrefsExt.Set<int>("Mission01_score", 300);
		Stars("Mission01", 2);
		Stars("Mission02", 1);
		Do("wait 1", "click PlayButton", "wait 0.5");
		string s = Screen();
		Assert.Contains("Map1ButtonScore: 300", s);
		Assert.Contains("Map1ButtonStars: 3 / 9", s);
		Assert.Contains("Map1ButtonRank: -", s);
		Assert.Contains("Map2ButtonLock: Locked", s);
		Assert.Contains("click: Map2Button is disabled", Do("click Map2Button"));

		// ranked on the leaderboard, as a won mission reports; the ability alone leaves the purchase to make
		GameRoot.Scores.ReportMapScore(GameManager.MapType.Map1_Island, 1234);
		GameRoot.Game.AddAbility(GameManager.PlayerAbilities.Map2, null);
		Do("click LevelBackButton", "wait 0.5", "click PlayButton", "wait 0.5");
		s = Screen();
		Assert.Contains("Map1Highscore: Island best 1234, rank 1", s);
		Assert.Contains("Map1ButtonRank: 1", s);
		Assert.Contains("BuyMap2ButtonLabel: Buy", s);
		Assert.DoesNotContain("Map2ButtonLock", s);
		Assert.Contains("click: Map2Button is disabled", Do("click Map2Button"));

		GameRoot.Store.PurchaseAsVirtual(BootScene.Items[3]);
		Do("click LevelBackButton", "wait 0.5", "click PlayButton", "wait 0.5");
		Assert.DoesNotContain("BuyMap2Button", Screen());
		Assert.Contains("GameManager > select map: Map2", Do("click Map2Button", "wait 0.5"));
		Assert.Contains("Map2Page", Screen());
		Assert.DoesNotContain("Map1Page", Screen());
	}

	[Fact]
	public void MissionListLocksStarsLootAndFullClearGrantsLoot()
	{
		Stars("Mission01", 2);
		Do("wait 1", "click PlayButton", "wait 2");
		string s = Screen();
		Assert.Contains("Mission1ButtonLabel: 1", s);
		Assert.Contains("Mission1ButtonStar2", s);
		Assert.DoesNotContain("Mission1ButtonStar3", s);
		Assert.Contains("Mission2ButtonLabel: 2", s);
		Assert.Contains("Mission3ButtonLock: Locked", s);
		Assert.Contains("LootProgressLabel: 33%", s);
		Assert.Contains("UnlockLootButtonLabel", s);

		Stars("Mission02", 1);
		Stars("Mission03", 3);
		string shown = Do("click Map1Button", "wait 6");
		Assert.Contains("StoreHelper > purchase item as virtual [StoreItem: RocketLauncher", shown);
		Assert.Contains("GameManager > add ability ExtraHealth1 to Mercenary", shown);
		Assert.Contains("MissionPanel > loot item unlocked", shown);
		s = Screen();
		Assert.Contains("Mission3ButtonStar3", s);
		Assert.Contains("Mission3ButtonLabel: 3", s);
		Assert.DoesNotContain("Mission3ButtonLock", s);
		Assert.Contains("LootCompleteLabel: Loot unlocked!", s);
		Assert.DoesNotContain("UnlockLootButtonLabel", s);
		Assert.True(BootScene.Items[0].isBought);
	}

	[Fact]
	public void MissionSelect3DWrapsShowsInfoAndPlaysTheMission()
	{
		Do("wait 1", "click PlayButton", "wait 0.5", "click MapViewButton", "wait 0.5");
		string s = Screen();
		Assert.Contains("MissionIndexLabel: Hunt 1", s);
		Assert.Contains("MissionTitleLabel: Supply run", s);
		Assert.Contains("MissionInfoLabel: Collect 2 supply crates / Blow up the fuel barrel", s);
		Assert.Contains("MissionScoreLabel: Score: n/a", s);
		Assert.Equal(Color.white, System.Array.Find(Object.FindObjectsOfType<MissionButton3D>(), b => b.missionKey == GameManager.MissionKeys.Mission01).GetComponent<UIWidget>().color);   // near: full colour
		Do("click NextMissionButton", "click NextMissionButton", "wait 0.5");
		Assert.Contains("MissionInfoLabel: Clear the outpost of soldiers, then destroy their tank.", Screen());
		Assert.Contains("MissionScoreLabel: Locked", Screen());
		Do("click PrevMissionButton", "click PrevMissionButton", "click PrevMissionButton", "wait 0.5");
		Assert.Contains("MissionTitleLabel: Air raid", Screen());
		Do("click NextMissionButton", "wait 0.5");
		Assert.Contains("MissionTitleLabel: Supply run", Screen());
		Do("click PrevMissionButton", "click PrevMissionButton", "click PrevMissionButton", "wait 0.6");
		Assert.Contains("MissionTitleLabel: Web", Screen());
		Assert.True((Camera.main.transform.position - GameHost.Find("MarkerMission04").transform.position - new Vector3(0, 40, -40)).magnitude < 0.5f);
		// map 2 is locked while the player lacks its ability (a store item, unbought)
		Assert.Contains("MissionScoreLabel: Locked", Screen());
		Assert.Contains("click: PlayMissionButton is disabled", Do("click PlayMissionButton"));

		string shown = Do("click NextMissionButton", "click NextMissionButton", "click NextMissionButton", "wait 0.6", "click PlayMissionButton", "wait 0.5");
		Assert.Contains("MissionInfoUI > play!", shown);
		Assert.Contains("GameManager > select mission: Mission01", shown);
		Assert.Contains("GameManager > select map: Map1_Island", shown);
		Assert.Contains("[panel] WeaponSelectScreen", Screen());
	}

	[Fact]
	public void PlayerSelectWrapsMovesCameraAndShowsStats()
	{
		Do("wait 1", "click PlayButton", "wait 0.5", "click PlayerButton", "wait 1.5");
		Assert.Contains("PlayerStatPanelHero: Mercenary: tough and strong", Screen());
		Assert.Contains("PlayerStatPanelHealthLabel: Health 20", Screen());
		Assert.Contains("LevelProgressLabel: Level 0 of 30", Screen());
		Assert.Contains("GameManager > select player: Ranger", Do("click NextPlayerButton", "wait 1.5"));
		Assert.Contains("PlayerStatPanelHero: Ranger: light and fast", Screen());
		Assert.Contains("PlayerStatPanelHealthLabel: Health 15", Screen());
		Assert.True((Camera.main.transform.position - GameHost.Find("RangerModelCameraPoint").transform.position).magnitude < 0.1f);
		Assert.Contains("GameManager > select player: Mercenary", Do("click NextPlayerButton"));
		Assert.Contains("GameManager > select player: Ranger", Do("click PrevPlayerButton"));
		Do("click PlayerOkButton", "wait 0.5");
		Assert.Contains("[panel] LevelSelectScreen", Screen());
		Assert.DoesNotContain("[panel] PlayerSelectScreen", Screen());
	}

	[Fact]
	public void WeaponButtonsUnlockByStarsAndSelectTheWeapon()
	{
		Do("wait 1", "click PlayButton", "wait 0.5", "click Mission1Button", "wait 0.5");
		string s = Screen();
		Assert.Contains("[panel] WeaponSelectScreen", s);
		Assert.Contains("PistolButtonLabel", s);
		Assert.Contains("RifleButtonLockedLabel: Need 1 {s}", s);
		Assert.Contains("ShotgunButtonLockedLabel: Need 3 {s}", s);
		Assert.Contains("MacheteButtonLockedLabel: Need 6 {s}", s);
		Assert.Contains("StarsLabel: You have 0/18 {s}", s);
		Assert.Contains("click: RifleButton is disabled", Do("click RifleButton"));

		Stars("Mission01", 1);
		Do("click WeaponBackButton", "wait 0.5", "click Mission1Button", "wait 0.5");
		Assert.Contains("StarsLabel: You have 1/18 {s}", Screen());
		string shown = Do("click RifleButton", "wait 0.1");
		Assert.Contains("GameManager > select weapon: Rifle", shown);
		Assert.Contains("VeteranController > switch weapon to Rifle", shown);
		Assert.True(GameHost.Find("RifleButton").GetComponent<UIToggle>().value);
		Assert.False(GameHost.Find("PistolButton").GetComponent<UIToggle>().value);
		Assert.Contains("click: ShotgunButton is disabled", Do("click ShotgunButton"));
	}

	[Fact]
	public void StartingAMissionSpendsEnergyAndItRechargesWithATimer()
	{
		Assert.Contains("click: RefillEnergyButton is disabled", Do("wait 1", "click RefillEnergyButton"));
		Do("click PlayButton", "wait 0.5", "click Mission1Button", "wait 0.5", "click StartMissionButton", "wait 0.1");
		Assert.Contains("[panel] LoadingScreen", Screen());
		string shown = Do("wait 1");
		Assert.Contains("MenuState > game level loading", shown);
		Assert.Contains("GameManager > load game level, energy: 10", shown);
		Do("wait 4", "click PauseButton", "wait 0.5", "click PauseMenuButton", "wait 1");
		Assert.Contains("EnergyLabel: Energy 9/10", Screen());
		Assert.Matches("RechargeTimer: Next energy in 09:[45]", Screen());
		Do("wait 60");
		Assert.Matches("RechargeTimer: Next energy in 08:[45]", Screen());
	}

	[Fact]
	public void WatchingTheVideoGives25XP()
	{
		string shown = Do("wait 1", "click WatchVideoButton");
		Assert.Contains("GameManager > xp +25", shown);
		Assert.Equal(25, GameRoot.Game.selectedPlayer.xp);
	}

	[Fact]
	public void SettingsResetProgressAndRestorePurchases()
	{
		Do("wait 1", "click SettingsButton", "wait 0.5");
		Assert.Contains("GameManager > reset progress", Do("click ResetProgressButton"));
		string shown = Do("click RestorePurchasesButton", "wait 0.5");
		Assert.Contains("StoreHelper > requesting products...", shown);
		Assert.Contains("StoreKitBinding > restore: nothing to restore", shown);
		// the list is ready now: restored at once
		shown = Do("click RestorePurchasesButton");
		Assert.DoesNotContain("requesting products", shown);
		Assert.Contains("StoreKitBinding > restore", shown);
		Assert.DoesNotContain(GameRoot.Store._items, i => i.isBought);
	}
}
