/*
 * Checks the game's services through the menu and the engine host: the store and its purchase
 * popup, menu and game music, prefs-bound labels and badges, leaderboard and achievement screens,
 * the debug overlay and the free iPhone edition's title labels. It then tests the rules these rest
 * on: purchases that persist, the shop gate and its timed trial, collision sounds, and the typed
 * prefs store with its change events and batch writes. Tests act through scripted input passed to
 * Do and read either the rendered Screen() text or the log.
 * StoreKitBinding.approveNextPurchaseForTest decides whether the next store purchase is approved.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Jobs 24–29: store, sound, prefs, scores, debug overlay, platform switches; then the rules they rest on.</summary>
public class ServiceTests : GameTest
{
	/// <summary>
	/// The store product id of map 2, matched against the store's log lines.
	/// </summary>
	const string Map2Id = "com.renvoro.goat.commando.map2";

	/// <summary>
	/// Finds a store item by its name in the store's item array; Array.Find yields null when no
	/// item has that name.
	/// </summary>
	static StoreItem Item(string name) { return System.Array.Find(GameRoot.Store._items, i => i.name == name); }

	static int OneShots(string clip)
	{
		// Counts every AudioSource in the scene named "One shot audio" whose clip name starts with
		// the given prefix; the collision test uses it to count how many hits made a sound.
		return System.Array.FindAll(Object.FindObjectsOfType<AudioSource>(), s => s.name == "One shot audio" && s.clip.name.StartsWith(clip)).Length;
	}

	// ---- one test per job

	[Fact]
	public void Job24_StoreLockedButtonsOpenThePurchasePopupAndTheStoreAnswersUnpaid()
	{
		// the product list loads when the popup first shows
		Assert.Contains("StoreHelper > requesting products...", Do("wait 1", "click PlayButton", "wait 0.5", "click UnlockMap2Button", "wait 0.5"));
		Assert.Contains("ProductLabel: Map 2", Screen());
		Assert.Contains("Map2Icon: [Map 2]", Screen());
		// Each popup shows only its own item's icon, so the rocket launcher's icon appears only
		// once its own popup is open.
		Assert.DoesNotContain("RocketLauncherIcon", Screen());

		// the iPhone store kit is asked and answers unpaid: nothing is granted
		Assert.Contains("StoreKitManager > purchase of " + Map2Id + " failed", Do("click PurchaseButton", "wait 0.5"));
		// A failed purchase leaves the item unbought and its unlock button still on screen.
		Assert.False(Item("Map2").isBought);
		Assert.Contains("UnlockMap2ButtonLabel", Screen());

		Do("click ClosePurchaseButton", "wait 0.5");
		Assert.DoesNotContain("PurchasePopup", Screen());
		// The first popup has already loaded the product list, so opening a second popup does not
		// request it again.
		Assert.DoesNotContain("requesting products", Do("click UnlockLootButton", "wait 0.5"));
		Assert.Contains("ProductLabel: Rocket launcher", Screen());
		Assert.Contains("RocketLauncherIcon", Screen());
		Assert.DoesNotContain("Map2Icon", Screen());

		GameRoot.UI.Clear();   // as a new state clears the UI: the popup goes
		// A short wait lets the cleared UI render before Screen() is read.
		Do("wait 0.1");
		Assert.DoesNotContain("PurchasePopup", Screen());
	}

	[Fact]
	public void Job25_MenuMusicFollowsTheSettingsSwitchAndItsPref()
	{
		// The menu's music starts within the first second.
		Do("wait 1");
		Assert.Contains("Sound > play music MenuTheme", log.ToString());
		Assert.True(GameRoot.Sound.audio.isPlaying);

		Do("click SettingsButton", "wait 0.5", "click MusicButton", "wait 0.1");
		Assert.Contains("MusicLabel: Music: False", Screen());
		Assert.False(GameRoot.Sound.audio.isPlaying);

		// The log length before Restart marks where the restarted game's output begins, so a "play
		// music" line from the earlier run is not counted.
		int from = log.GetStringBuilder().Length;
		Restart();
		Do("wait 1");
		// With music switched off, the pref survives the restart and no track starts.
		Assert.DoesNotContain("play music", log.ToString().Substring(from));
		Assert.False(GameRoot.Sound.audio.isPlaying);
	}

	[Fact]
	public void Job26_SettingsLabelAndBadgeFollowTheirPrefs()
	{
		Do("wait 1", "click SettingsButton", "wait 0.5");
		Assert.Contains("HunterProgress: Hunter: 0/10", Screen());
		Assert.Contains("VeteranBadgeLocked", Screen());
		Assert.Contains("VeteranBadgeButton is disabled", Do("click VeteranBadgeButton"));

		// The labels are bound to prefs, so writing the prefs directly, with no click, must change
		// what the next Screen() shows.
		PlayerPrefsExt.SetInt(PlayerPrefsExt.PrefKeys.Achievement1, 3);
		PlayerPrefsExt.SetInt(PlayerPrefsExt.PrefKeys.Achievement4, 1);
		Assert.Contains("HunterProgress: Hunter: 3/10", Screen());
		Assert.Contains("VeteranBadgeUnlocked", Screen());
		Assert.DoesNotContain("VeteranBadgeLocked", Screen());
		Assert.DoesNotContain("disabled", Do("click VeteranBadgeButton"));

		// below the minimum it locks again
		PlayerPrefsExt.SetInt(PlayerPrefsExt.PrefKeys.Achievement4, 0);
		Assert.Contains("VeteranBadgeLocked", Screen());

		// once the menu is gone, its label no longer listens to the prefs
		Do("click CloseSettingsButton", "wait 0.5", "click PlayButton", "wait 0.5", "click Mission1Button", "wait 0.5", "click StartMissionButton", "wait 3");
		// onPrefChanged is an event, so outside its class only += and -= can be used on it;
		// reflection reads the private static delegate field behind it instead.
		System.Delegate changed = (System.Delegate)typeof(PlayerPrefsExt).GetField("onPrefChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		// A destroyed Unity object converts to false, so this finds BindPrefInt handlers whose
		// objects went with the menu but are still subscribed.
		Assert.DoesNotContain(changed.GetInvocationList(), h => h.Target is BindPrefInt && !(BindPrefInt)h.Target);
	}

	[Fact]
	public void Job27_LeaderboardAndAchievementScreensOpenFromMenuSettingsAndPause()
	{
		Do("wait 1");
		// Both buttons are clicked in one Do with no wait, so the single output holds both service
		// calls.
		string shown = Do("click HighscoreButton", "click AchievementsButton");
		Assert.Contains("LeaderboardServiceHandler > leaderboards:", shown);
		Assert.Contains("LeaderboardServiceHandler > achievements:", shown);
		shown = Do("click SettingsButton", "wait 0.5", "click SettingsLeaderboardButton", "click SettingsAchievementsButton");
		Assert.Contains("LeaderboardServiceHandler > leaderboards:", shown);
		Assert.Contains("LeaderboardServiceHandler > achievements:", shown);

		Do("click CloseSettingsButton", "wait 0.5");
		// The same two screens are then opened from the pause menu during a mission.
		StartMission();
		shown = Do("click PauseButton", "wait 0.5", "click LeaderboardButton", "click AchievementsButton");
		Assert.Contains("LeaderboardServiceHandler > leaderboards:", shown);
		Assert.Contains("LeaderboardServiceHandler > achievements:", shown);
	}

	[Fact]
	public void Job28_DebugOverlayShowsFpsAndSkyLines()
	{
		Do("wait 1");
		// Picks the overlay's line out of the screen text; Array.Find yields null if no line
		// starts that way.
		string hud = System.Array.Find(Screen().Split('\n'), l => l.StartsWith("DebugHUD: "));
		Assert.Contains("50.00 FPS", hud);
		Assert.Contains("sky: (", hud);
		// Exactly one " / " separates the frame-rate part from the sky part.
		Assert.Equal(2, hud.Split(" / ").Length);
	}

	[Fact]
	public void Job29_TitleShowsWhatTheFreeIPhoneEditionShows()
	{
		// The startup log and the first second's output are joined, so the "Free version" line
		// counts whether it is written at startup or just after.
		Assert.Contains("Free version", log.ToString() + Do("wait 1"));
		string screen = Screen();
		foreach (string shown in new[] { "IPhoneBundleLabel", "IPhoneOnlyLabel", "FreeEditionLabel", "AmazonLinkLabel" })
			Assert.Contains(shown + ":", screen);
		Assert.DoesNotContain("AndroidOnlyLabel", screen);
		Assert.DoesNotContain("ProEditionLabel", screen);
		// The full line fixes the platform as the engine reports it and as it was detected, the
		// FREE_VERSION build, and the platform-bundled text.
		Assert.Contains("[gui] Runtime Platform: IPhonePlayer / Detected Platform: iPhone / Version: FREE_VERSION / someBundledString: iPhone text\n", screen);
	}

	// ---- the rules the jobs rest on

	[Fact]
	public void ApprovedPurchaseGrantsTheOneTimeItemAndItStaysBoughtAfterRestart()
	{
		Do("wait 1", "click PlayButton", "wait 0.5", "click UnlockMap2Button", "wait 0.5");
		Assert.DoesNotContain("Map2Page", Screen());
		// Set just before the click: it approves one purchase only, and the flag is found cleared
		// afterwards.
		StoreKitBinding.approveNextPurchaseForTest = true;
		string shown = Do("click PurchaseButton", "wait 0.5");
		Assert.Contains("Map2Page: Map 2", Screen());   // StoreItemProcessor shows the bought map's page
		Assert.Contains("GameManager > add ability Map2", shown);
		Assert.Contains("UnlockableItem UnlockMap2Button > unlock", shown);
		Assert.Contains("Map2OwnedLabel: Map 2 owned", Screen());
		Assert.DoesNotContain("PurchasePopup", Screen());
		Assert.False(StoreKitBinding.approveNextPurchaseForTest);

		// StoreManager.Start processes the bought one-time item again
		Restart();
		// Only the log since the last "GameRoot > awake" is searched, so the line must come from
		// the restarted game's store start and not from the earlier purchase.
		Assert.Contains("StoreHelper > new purchase {" + Map2Id + "}", log.ToString().Substring(log.ToString().LastIndexOf("GameRoot > awake")));
		Assert.True(Item("Map2").isBought);
		// Only the bought item is restored; the other one-time item stays unbought.
		Assert.False(Item("RocketLauncher").isBought);
		Do("wait 1", "click PlayButton", "wait 0.5");
		Assert.Contains("Map2OwnedLabel", Screen());
		// With map 2 owned, the owned label takes the place of its unlock button.
		Assert.DoesNotContain("UnlockMap2Button", Screen());
	}

	[Fact]
	public void ShopGateActivatesOnPurchaseOnlyWhileThePlayerIsInsideAndTheTrialCompletes()
	{
		// The key timings below rely on the spot where the mission starts the player.
		StartMission();
		StoreItemTrial trial = (StoreItemTrial)Item("UnlimitedEnergy");
		int completed = 0;
		// Counts trial completions, which must reach exactly one once the 60 s run out.
		trial.onTrialComplete += () => completed++;

		// turn right and walk into the gate: the trial is offered
		Assert.Contains("GameplayStateActivator > trial lock", Do("key D", "wait 0.5", "keyup D", "wait 0.1", "key W", "wait 0.7", "keyup W"));
		Assert.Contains("UnlimitedEnergyIcon", Screen());
		// walking out (OnTriggerExit) drops the waiting activation: the purchase only starts the trial
		Do("key S", "wait 0.7", "keyup S");
		// Approved while the player stands outside the gate, the purchase buys only the timed
		// trial.
		StoreKitBinding.approveNextPurchaseForTest = true;
		string shown = Do("click PurchaseButton", "wait 0.1");
		Assert.Contains("StoreItem > activated trial period", shown);
		Assert.DoesNotContain("activate now", shown);
		Assert.DoesNotContain("ShopGate (Shelter) activated", shown);

		// bought while inside, the gate activates
		Assert.Contains("GameplayStateActivator > trial lock", Do("key W", "wait 0.7", "keyup W"));
		// A second approved purchase, made while standing inside the gate, activates the gate at
		// once.
		StoreKitBinding.approveNextPurchaseForTest = true;
		shown = Do("click PurchaseButton", "wait 0.1");
		Assert.Contains("GameplayStateActivator > item bought, activate now!", shown);
		Assert.Contains("ScoringObject > ShopGate (Shelter) activated by MercenaryPlayer", shown);

		// the trial counts down 60 s (in the menu too) and completes once
		Do("click PauseButton", "wait 0.5", "click PauseMenuButton", "wait 3");
		Assert.InRange(trial.trialTimeLeft, 55f, 57f);
		// After 56 s more the trial is not yet complete; the next 2 s end it exactly once and
		// leave no time.
		Do("wait 56");
		Assert.Equal(0, completed);
		Do("wait 2");
		Assert.Equal(1, completed);
		Assert.Equal(0f, trial.trialTimeLeft);
	}

	[Fact]
	public void GameMusicProgressesAndCollisionSoundsAreLimitedToOnePerFrame()
	{
		// Starting the mission starts the game music at the first track of its progression.
		Assert.Contains("SoundManager > play next track in progression #0: Track", StartMission());

		// walking into the fuel barrel (a scoring object) sounds through the sound manager
		string shown = Do("key W", "wait 2", "keyup W");
		Assert.Contains("SoundManager > Generate sound for , sound: Thud", shown);

		// by material, once per frame; far from the player, not at all (paused: nothing else collides)
		Do("click PauseButton", "wait 0.1");
		BoxCollider metal = GameHost.Find("FuelBarrel").GetComponent<BoxCollider>();
		// With the collider's material named as a metal instance, the calls below play the
		// MetalHit sound.
		metal.sharedMaterial = new PhysicMaterial { name = "Metal (Instance)" };
		Vector3 near = GameRoot.Player.position;
		// Two calls in the same frame make only one sound.
		GameRoot.Sound.GenerateSoundForCollider(metal, near, true);
		GameRoot.Sound.GenerateSoundForCollider(metal, near, true);
		Assert.Equal(1, OneShots("MetalHit"));
		// A 0.02 s wait moves on to a new frame, so the once-per-frame limit no longer holds back
		// the next call.
		Do("wait 0.02");
		// 40 units from the player the hit makes no sound even in a fresh frame, while the near
		// call after it does.
		GameRoot.Sound.GenerateSoundForCollider(metal, near + new Vector3(40, 0, 0), true);
		Assert.Equal(1, OneShots("MetalHit"));
		GameRoot.Sound.GenerateSoundForCollider(metal, near, true);
		Assert.Equal(2, OneShots("MetalHit"));
	}

	[Fact]
	public void PrefsKeepTypedValuesArraysAndEnumArraysWithChangeEventsBatchEditingAndRestart()
	{
		Do("wait 1");
		var changes = new List<string>();
		// Records every change as key=value, so the list shows which writes raise the event.
		PlayerPrefsExt.onPrefChanged += (key, value) => changes.Add(key + "=" + value);

		PlayerPrefsExt.SetLong(PlayerPrefsExt.PrefKeys.Achievement5, 1234567890123L);
		PlayerPrefsExt.SetBool(PlayerPrefsExt.PrefKeys.NoAds, true);
		// Achievement6 was never set: reading it with the default 7 returns 7 and, as the third
		// recorded change shows, also raises a change event with 7.
		Assert.Equal(7, PlayerPrefsExt.Get<int>(PlayerPrefsExt.PrefKeys.Achievement6, 7));
		PlayerPrefsExt.SetEnumArray(PlayerPrefsExt.PrefKeys.Abilities, new[] { GameManager.PlayerAbilities.Map2, GameManager.PlayerAbilities.ExtraHealth1 });
		// SetEnumArray accepts plain ints as well as enum values.
		PlayerPrefsExt.SetEnumArray(PlayerPrefsExt.PrefKeys.Achievement7, new[] { 4, 5, 6 });
		Assert.Equal(new[] { "Achievement5=1234567890123", "NoAds=True", "Achievement6=7" }, changes.GetRange(0, 3));
		// Five changes in all: the three checked here plus one for each array.
		Assert.Equal(5, changes.Count);

		// a batch is written out only when it ends
		PlayerPrefsExt.StartBatchEditing();
		PlayerPrefsExt.SetInt(PlayerPrefsExt.PrefKeys.Achievement8, 9);
		// EngineHost.prefsPath is the file the prefs are written to, and Achievement8 is not in it
		// while the batch is open.
		Assert.DoesNotContain("Achievement8", File.ReadAllText(EngineHost.prefsPath));
		PlayerPrefsExt.EndBatchEditing();
		Assert.Contains("Achievement8", File.ReadAllText(EngineHost.prefsPath));
		PlayerPrefsExt.SavePrefs();   // keys never set are left out
		// An empty array is stored, which differs from a key never set: after the restart this one
		// reads back as empty.
		PlayerPrefsExt.SetEnumArray(PlayerPrefsExt.PrefKeys.Achievement10, new GameManager.PlayerAbilities[0]);

		Restart();
		// Every value here is read after Restart, so each one must have reached the prefs file.
		Assert.Equal(1234567890123L, PlayerPrefsExt.GetLong(PlayerPrefsExt.PrefKeys.Achievement5, 0));
		Assert.True(PlayerPrefsExt.GetBool(PlayerPrefsExt.PrefKeys.NoAds));
		Assert.Equal(9, PlayerPrefsExt.GetInt(PlayerPrefsExt.PrefKeys.Achievement8));
		Assert.Equal(new[] { GameManager.PlayerAbilities.Map2, GameManager.PlayerAbilities.ExtraHealth1 }, PlayerPrefsExt.GetEnumArray<GameManager.PlayerAbilities>(PlayerPrefsExt.PrefKeys.Abilities));
		Assert.Equal(new[] { 4, 5, 6 }, PlayerPrefsExt.GetArray<int>(PlayerPrefsExt.PrefKeys.Achievement7));
		// Achievement9 was never written: GetArray gives null for it, while GetEnumArray gives an
		// empty array.
		Assert.Null(PlayerPrefsExt.GetArray<int>(PlayerPrefsExt.PrefKeys.Achievement9));
		Assert.Empty(PlayerPrefsExt.GetEnumArray<GameManager.PlayerAbilities>(PlayerPrefsExt.PrefKeys.Achievement9));
		Assert.Empty(PlayerPrefsExt.GetEnumArray<GameManager.PlayerAbilities>(PlayerPrefsExt.PrefKeys.Achievement10));
	}
}
