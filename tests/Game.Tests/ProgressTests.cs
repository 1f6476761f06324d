/*
 * Drives the game's progress rules through GameRoot.Game, saved prefs and the menu: energy
 * recharge and spending, the XP level table, mission stars and locks, progress kept across
 * Restart, the reset in settings, and the video reward. Each test sets up state either directly,
 * through prefs, GameManager calls or virtual purchases, or by scripted clicks and waits passed to
 * Do. It then checks the rendered labels from Screen() or the log text that Do returns. Prefs
 * written before Restart are what the restarted game reads, so any setup that must be seen at
 * start is written before Restart.
 */
using System;
using Xunit;

/// <summary>The rules the menu jobs rest on: energy, XP and levels, mission locks and stars, reset, video reward.</summary>
public class ProgressTests : GameTest
{
	/// <summary>
	/// Read on every access rather than cached, so a manager replaced by Restart is picked up.
	/// </summary>
	static GameManager Game { get { return GameRoot.Game; } }

	// energy as the prefs hold it when the program starts
	void RestartWithEnergy(float amount, double minutesAgo)
	{
		// Writes the energy amount and the time it was saved, then restarts so the game starts
		// from them; the time is set minutesAgo in the past, so the offline recharge covers that
		// span.
		PlayerPrefsExt.SetFloat(PlayerPrefsExt.PrefKeys.EnergyAmount, amount);
		PlayerPrefsExt.SetLong(PlayerPrefsExt.PrefKeys.EnergyTime, DateTime.UtcNow.AddMinutes(-minutesAgo).Ticks);
		Restart();
		// One second lets the menu come up and show the energy labels before a test reads them.
		Do("wait 1");
	}

	[Fact]
	public void EnergyRechargesWhilePlayingAndWhileClosed()
	{
		// The numbers here fit one energy every ten minutes: 0.99 shows as 0 because the count is
		// floored, and the missing 0.01 takes about 6 s, so the 7 s wait below reaches 1.
		RestartWithEnergy(0.99f, 0);
		Assert.Contains("EnergyLabel: Energy 0/10", Screen());
		Assert.Contains("PlayEnergyIcon: No energy", Screen());
		Assert.Contains("click: PlayButton is disabled", Do("click PlayButton"));
		Do("wait 7");
		Assert.Contains("EnergyLabel: Energy 1/10", Screen());
		Assert.DoesNotContain("PlayEnergyIcon", Screen());
		Do("click PlayButton", "wait 0.5");
		Assert.Contains("[panel] LevelSelectScreen", Screen());

		// 5 + 25 min / 10 = 7.5, which shows as 7; the half energy still missing takes five
		// minutes, hence a timer near 05:00.
		RestartWithEnergy(5, 25);
		Assert.Contains("EnergyLabel: Energy 7/10", Screen());
		Assert.Matches("RechargeTimer: Next energy in (04:5\\d|05:00)", Screen());

		// 9 + 60 min / 10 would give 15, which is capped at 10; at full energy the timer label is
		// left empty.
		RestartWithEnergy(9, 60);
		Assert.Contains("EnergyLabel: Energy 10/10", Screen());
		Assert.Contains("RechargeTimer: \n", Screen());
	}

	[Fact]
	public void SpendingBelowOneEnergyLocksMissionAndStartButtonsUntilRefill()
	{
		// One star on Mission01 opens Mission02, and the Map2 ability plus the bought map item set
		// up map 2 for the checks further down.
		PlayerPrefsExt.Set<int>("Mission01_stars", 1);   // Mission02 open
		Game.AddAbility(GameManager.PlayerAbilities.Map2, null);
		GameRoot.Store.PurchaseAsVirtual(BootScene.Items[3]);
		// Starting a mission takes one energy: 1.5 − 1 leaves 0.5, which shows as 0/10 and is
		// below the one needed to start again.
		RestartWithEnergy(1.5f, 0);
		Do("click PlayButton", "wait 0.5", "click Mission1Button", "wait 0.5", "click StartMissionButton", "wait 5",
			"click PauseButton", "wait 0.5", "click PauseMenuButton", "wait 1");
		Assert.Contains("EnergyLabel: Energy 0/10", Screen());
		Assert.Contains("Mission1ButtonNoEnergy: No energy", Screen());
		Assert.Contains("click: Mission1Button is disabled", Do("click Mission1Button"));
		// the list shown again, then map 2's: its second mission, locked, on the button Mission02 had
		Do("click Map1Button", "wait 0.5", "click Map2Button", "wait 0.5");
		// The component is kept so its lock icon can be checked again after the refill.
		MissionButton mission2 = GameHost.Find("Mission2Button").GetComponent<MissionButton>();
		Assert.True(mission2.lockIcon.activeSelf);

		// the 3D select's play button is not energy-locked: the start button is
		Do("click MapViewButton", "wait 0.5", "click PlayMissionButton", "wait 0.5");
		Assert.Contains("StartEnergyIcon: Not enough energy", Screen());
		Assert.Contains("click: StartMissionButton is disabled", Do("click StartMissionButton"));

		// The refill popup is opened from the 3D select screen, where the start button is the part
		// that is energy-locked.
		Do("click RefillEnergyButton", "wait 0.5");
		Assert.Contains("ProductLabel: Energy refill", Screen());
		Assert.Contains("FreeMarker: FREE", Screen());
		string shown = Do("click PurchaseButton", "wait 0.5");   // a virtual item: granted without the store kit, and not kept as bought
		Assert.Contains("StoreHelper > purchase virtual item energy.refill", shown);
		Assert.DoesNotContain("StoreKit", shown);
		Assert.Contains("GameManager > refill energy", shown);
		Assert.Contains("EnergyLabel: Energy 10/10", Screen());
		Assert.True(mission2.lockIcon.activeSelf);   // energy back, map 2's locked mission still locked
		Assert.False(BootScene.Items[4].isBought);
		Assert.DoesNotContain("StartEnergyIcon", Screen());
		// full energy: the refill button is off until energy is short again
		Assert.Contains("is disabled", Do("click RefillEnergyButton"));
		// Back on the mission list the energy lock is gone and a mission starts, so the refill has
		// reached the menu's buttons.
		Do("click WeaponBackButton", "wait 0.5");
		Assert.DoesNotContain("Mission1ButtonNoEnergy", Screen());
		Assert.Contains("MenuState > game level loading", Do("click Mission1Button", "wait 0.5", "click StartMissionButton", "wait 1"));
	}

	[Fact]
	public void XPRaisesTheLevelByTheTableRepeatingItsLastCostUpToTheMaxAndPersists()
	{
		// Counts level-change events: adding 4 XP must not fire one, and reaching levels 1 to 4
		// must fire exactly four.
		int changes = 0;
		Game.onPlayerLevelChanged += () => changes++;
		// Adds XP and returns the resulting level; the comments below give the running XP total
		// after each call.
		Func<int, int> levelAfter = xp => { Game.IncreaseXP(xp); return Game.selectedPlayer.level; };
		// 4 XP is under the first cost of 5, so the level stays 0.
		Assert.Equal(0, levelAfter(4));
		Assert.Equal(0, changes);
		Assert.Equal(1, levelAfter(1));      // 5
		Assert.Equal(2, levelAfter(12));     // 17
		Assert.Equal(3, levelAfter(21));     // 38
		Assert.Equal(4, levelAfter(8));      // 46: the table's costs need not grow
		Assert.Equal(4, changes);
		// Topping the total up to 2236, the sum of the whole table, gives the table's last level,
		// 13.
		Assert.Equal(13, levelAfter(2236 - 46));  // the whole table
		Assert.Equal(13, levelAfter(637));        // past the table each level costs the last entry, 638
		// 2236 + 638 = 2874 gives level 14, and every further 638 adds one level: 2236 + 16 × 638
		// = 12444 gives 29, so 13081 is still 29.
		Assert.Equal(14, levelAfter(1));
		Assert.Equal(29, levelAfter(13081 - 2874));
		Assert.Equal(30, levelAfter(1));          // 2236 + 17 * 638
		// Level 30 is the cap: more XP adds no level, and the bar reads full.
		Assert.Equal(30, levelAfter(100000));
		Assert.Equal(1f, Game.selectedPlayer.xpPercent);

		// After the restart the first player's level 30 is read back; NextPlayerButton selects the
		// second player, whose progress is kept apart and is still 0.
		Restart();
		Do("wait 1", "click PlayButton", "wait 0.5", "click PlayerButton", "wait 0.5");
		Assert.Contains("LevelProgressLabel: Level 30 of 30", Screen());
		Do("click NextPlayerButton", "wait 0.1", "click PlayerOkButton", "wait 0.5", "click PlayerButton", "wait 0.5");
		Assert.Contains("LevelProgressLabel: Level 0 of 30", Screen());
	}

	[Fact]
	public void StarsFollowTheScoreThresholdsKeepTheBestAndUnlockTheNextMissionOnItsMap()
	{
		Mission m1 = Game.FindMissionWithKey(GameManager.MissionKeys.Mission01), m2 = Game.FindMissionWithKey(GameManager.MissionKeys.Mission02);
		Mission m4 = Game.FindMissionWithKey(GameManager.MissionKeys.Mission04), m5 = Game.FindMissionWithKey(GameManager.MissionKeys.Mission05);
		// Mission01's maximum is 600 here: 6 (1%) gives one star, 360 (60%) two and 480 (80%)
		// three, while 5, 359 and 479 sit just below each step.
		Assert.Equal(new[] { 0, 1, 1, 2, 2, 3 }, Array.ConvertAll(new[] { 5, 6, 359, 360, 479, 480 }, m1.CalculateStarsForScore));  // of 600: 1%, 60%, 80%

		// A score of 5 earns no star, so the next mission stays locked; isLocked is read only
		// after CheckLocked has been called.
		m1.SaveResult(5);
		m2.CheckLocked();
		Assert.True(m2.isLocked);
		m1.SaveResult(400);
		// The lower 100 that follows 400 replaces neither the best score nor its two stars.
		m1.SaveResult(100);
		Assert.Equal(400, m1.score);
		Assert.Equal(2, m1.starCount);
		m2.CheckLocked(); m4.CheckLocked();
		Assert.False(m2.isLocked);
		Assert.True(m4.isLocked);   // map 2 waits for its ability, which buying the map grants
		GameRoot.Store.PurchaseAsVirtual(BootScene.Items[3]);
		// m5 stays locked because m4, the mission before it on map 2, has no stars yet.
		m5.CheckLocked();
		Assert.False(m4.isLocked);
		Assert.True(m5.isLocked);

		// the same three buttons serve both maps: a button locked on map 2 shows its mission again on map 1
		Do("wait 1", "click PlayButton", "wait 0.5");
		Assert.Contains("Mission2ButtonLabel: 2", Screen());
		Do("click Map2Button", "wait 0.5");
		Assert.Contains("Mission2ButtonLock: Locked", Screen());
		Do("click Map1Button", "wait 0.5");
		Assert.DoesNotContain("Mission2ButtonLock", Screen());
		Assert.Contains("Mission2ButtonLabel: 2", Screen());
	}

	[Fact]
	public void XPAbilitiesScoresStarsAndSpentEnergySurviveARestart()
	{
		Game.IncreaseXP(100);
		Game.AddAbility(GameManager.PlayerAbilities.ExtraHealth1, null);
		Game.FindMissionWithKey(GameManager.MissionKeys.Mission01).SaveResult(500);
		// Starting the mission spends one energy, which is why 9/10 is expected after the restart.
		Do("wait 1", "click PlayButton", "wait 0.5", "click Mission1Button", "wait 0.5", "click StartMissionButton", "wait 1");
		Restart();
		Do("wait 1");
		Assert.Equal(100, Game.selectedPlayer.xp);
		Assert.True(Game.HasPlayerAbility(GameManager.PlayerAbilities.ExtraHealth1));
		Assert.Equal(500, Game.FindMissionWithKey(GameManager.MissionKeys.Mission01).score);
		// 500 is at or above 480 of 600, so this one mission gives three stars, the whole total.
		Assert.Equal(3, Game.starsTotal);
		Assert.Contains("EnergyLabel: Energy 9/10", Screen());
	}

	[Fact]
	public void ResetProgressWipesXPAbilitiesMissionsAndAchievementsAndRefillsEnergy()
	{
		Game.IncreaseXP(100);
		Game.AddAbility(GameManager.PlayerAbilities.ExtraHealth1, null);
		Game.FindMissionWithKey(GameManager.MissionKeys.Mission01).SaveResult(500);
		// Progress on the first achievement, which the reset must clear.
		Game.ProcessAchievement(Game.achievements[0], 3);
		Do("wait 1", "click PlayButton", "wait 0.5", "click Mission1Button", "wait 0.5", "click StartMissionButton", "wait 5",
			"click PauseButton", "wait 0.5", "click PauseMenuButton", "wait 1", "click LevelBackButton", "wait 0.5");
		Assert.Contains("Energy 9/10", Screen());

		// The reset refills energy at once (9 to 10) as well as wiping progress; the restart after
		// it shows the wipe reached the prefs.
		Do("click SettingsButton", "wait 0.5", "click ResetProgressButton", "wait 0.1");
		Assert.Contains("Energy 10/10", Screen());
		Assert.Contains("HunterProgress: Hunter: 0/10", Screen());
		Restart();
		Do("wait 1");
		Assert.Equal(0, Game.selectedPlayer.xp);
		Assert.False(Game.HasPlayerAbility(GameManager.PlayerAbilities.ExtraHealth1));
		// A score of -1 marks a mission that has no saved result.
		Assert.Equal(-1, Game.FindMissionWithKey(GameManager.MissionKeys.Mission01).score);
		Assert.Equal(0, Game.starsTotal);
		Assert.Equal(0, Game.achievements[0].progress);
		Do("click PlayButton", "wait 0.5");
		// With Mission01's stars gone, Mission02 is locked again.
		Assert.Contains("Mission2ButtonLock: Locked", Screen());
	}

	[Fact]
	public void VideoRewardGoesToTheSelectedPlayerEvenWithNoAds()
	{
		// No-ads is written before the restart so the game reads it at start; it stops the startup
		// ad but, as checked below, not the video reward.
		PlayerPrefsExt.SetBool(PlayerPrefsExt.PrefKeys.NoAds, true);
		Restart();
		Assert.DoesNotContain("show startup ad", Do("wait 1"));
		Do("click PlayButton", "wait 0.5", "click PlayerButton", "wait 0.5", "click NextPlayerButton", "click PlayerOkButton", "wait 0.5",
			"click LevelBackButton", "wait 0.5");
		string shown = Do("click WatchVideoButton");
		// 25 XP passes the costs 5 and 17 but not 38, so it gives level 2 to the ranger, the
		// selected player, while the first player keeps 0.
		Assert.Contains("GameManager > xp +25 = 25, level 2", shown);
		Assert.Contains("GameManager > achievement Veteran: 2/5", shown);
		Assert.Equal(GameManager.PlayerType.Ranger, Game.selectedPlayer.playerType);
		Assert.Equal(0, Game.players[0].xp);
	}
}
