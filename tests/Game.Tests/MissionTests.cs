using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>A mission (jobs 11-19) played through the host's game and world scenes, then the rules they rest on:
/// game flow, tasks, achievements, damage and scoring objects.</summary>
public class MissionTests : GameTest
{
	static GameManager Game { get { return GameRoot.Game; } }

	string Walk(string key, float seconds) { return Do("key " + key, "wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture), "keyup " + key); }

	/// <summary>Back through both crates, then the pistol at the fuel barrel: the last task, a win.</summary>
	string Win() { return Walk("DownArrow", 1.3f) + Do("wait 3.5", "key Fire1", "wait 1", "keyup Fire1", "wait 4"); }

	static Vector3 PlayerAt { get { return GameRoot.Player.transform.position; } }

	static int Count(string text, string line) { return Regex.Matches(text, Regex.Escape(line)).Count; }

	// ---- jobs 11-19

	[Fact]
	public void Job11_StartLoadsTheWorldAndPlaysTheFirstTask()
	{
		string o = Do((ToStart + "|wait 1").Split('|'));
		Assert.Contains("GameRoot > set new state: GameState (GameState)", o);
		Assert.Contains("[panel] LoadingOverlay", Screen());
		Assert.Contains("LoadingLabel: Loading...", Screen());
		o = Do("wait 5");
		Assert.Contains("GameState > parse level data: LevelData (LevelData)", o);
		Assert.Contains("GameManager > start game: Mission01", o);
		Assert.Contains("Task > activated: Collect 2 supply crates", o);
		Assert.Contains("VeteranController > switch weapon to Pistol1", o);
		Assert.Contains("GameplayState > enter KeyboardControls", o);
		string s = Screen();
		Assert.Contains("TimeLeft: 14:59", s);
		Assert.Contains("Goal1: Goal: Collect 2 supply crates", s);
		Assert.Contains("HintText: Walk into the crates to pick them up.", s);
		Assert.Contains("[panel] Controls", s);
		Assert.DoesNotContain("[panel] Intermission", s);
		Assert.Equal(new Vector3(0, 1, 0), PlayerAt);
	}

	[Fact]
	public void Job12_KeysAndSticksMoveTurnAndJumpThePlayerOnlyWhilePlaying()
	{
		StartMission();
		Walk("DownArrow", 1);
		Assert.Equal(-5f, PlayerAt.z, 1);
		Walk("LeftArrow", 0.5f);
		Assert.Equal(-1f, GameRoot.Player.transform.forward.x, 1);
		Do("key Jump", "wait 0.3");
		Assert.True(PlayerAt.y > 2);
		Do("keyup Jump", "wait 1");
		Assert.Equal(1f, PlayerAt.y, 1);

		Assert.Contains("GameplayState > enter JoystickControls", Do("click UseJoystick", "wait 0.2"));
		Vector3 before = PlayerAt;
		Do("click MoveStickPress", "wait 1", "click MoveStickRelease", "wait 0.5");
		Assert.True(Vector3.Distance(before, PlayerAt) > 1);
		GameObject jump = GameHost.Find("JumpButton");   // held as NGUI's camera holds a touch: OnPress
		jump.SendMessage("OnPress", true);
		Do("wait 0.3");
		Assert.True(PlayerAt.y > 2);
		jump.SendMessage("OnPress", false);
		Do("wait 1");
		Vector3 heading = GameRoot.Player.transform.forward;
		Do("click UseTwinSticks", "wait 0.2", "click RightStickPress", "wait 0.5", "click RightStickRelease", "wait 0.2");
		Assert.True(Vector3.Angle(heading, GameRoot.Player.transform.forward) > 30);   // the right stick turns the view

		Do("click PauseButton", "wait 0.5", "click GiveUpButton", "wait 1");
		before = PlayerAt;
		Walk("DownArrow", 1);
		Assert.Equal(before, PlayerAt);
	}

	[Fact]
	public void Job13_ObjectsScoreByActionTouchDetectorAndProgression()
	{
		StartMission();
		Assert.Contains("ActionButtonLabel: Action", Screen());
		Assert.Contains("ScoringObject > AmmoBox (Box) activated by MercenaryPlayer(Clone)", Act());
		Assert.DoesNotContain("ScoringObject > AmmoBox", Do("wait 0.5") + Walk("Fire1", 0.05f));   // once only

		Walk("LeftArrow", 0.5f);
		string o = "";
		for (int i = 0; i < 3; i++) o += Walk("Fire1", 0.05f) + Do("wait 0.2");
		Assert.Equal(3, Count(o, "ScoringObject > Campfire (Campfire) activated"));
		Assert.Contains("CampfireFlame: Fire burning", Screen());
		Assert.DoesNotContain("CampfireSign", Screen());

		Walk("RightArrow", 0.5f);
		o = Walk("DownArrow", 5);
		foreach (string line in new[] { "SupplyCrate1 (GenericSmall) activated", "SupplyCrate2 (GenericSmall) activated", "SpoilSpawner > picked up FoodSpoil",
			"GameManager > xp +6 = ", "GameManager > select weapon: Rifle", "GameManager > add ability ExtraHealth1 to Mercenary",
			"ResizableHealthBar > update with 5 hearts, total size: 50px", "ScoringObjectDetector > Activate scoring object detector", "CrateStack (Box) activated" })
			Assert.Contains(line, o);
		string s = Screen();
		Assert.Contains("CrateBonus: Bonus crate found", s);
		Assert.Contains("Ammo: Ammo 30", s);
		Assert.Null(GameHost.Find("SupplyCrate1"));
	}

	[Fact]
	public void Job14_TasksAdvanceCompleteAndShowTheNextAfterTheHint()
	{
		Do((ToStart + "|wait 6").Split('|'));
		Do("wait 3");
		Assert.Contains("TimeLeft: 14:59", Screen());   // the hint holds the time
		Do("click HintCloseButton", "wait 3");   // the banner shown at the start has gone
		string o = Walk("DownArrow", 1.1f);
		Assert.Contains("Task Progress UI > show task progress: Collect 2 supply crates, progress: 0.50", o);
		Assert.Contains("Task > complete: Collect 2 supply crates", o);
		Assert.Contains("Task > activated: Blow up the fuel barrel", o);
		Assert.Contains("TaskStatus: Task Complete!", Screen());
		Assert.Contains("Goal2: Goal: Blow up the fuel barrel", Screen());
		Assert.DoesNotContain("Goal1", Screen());
		Do("wait 3");
		Assert.Contains("TaskCaption: Blow up the fuel barrel", Screen());
		Assert.Contains("TaskStatus: Next task", Screen());
	}

	[Fact]
	public void Job15_AchievementsStepByTypeShowCompleteOnceAndPersist()
	{
		PlayerPrefsExt.SetInt(PlayerPrefsExt.PrefKeys.Achievement2, 3);
		Restart();
		StartMission();
		Assert.Contains("GameManager > achievement Demolition: 4/5", Act());
		Assert.Contains("AchievementCaption: Demolition", Screen());
		Assert.Contains("AchievementAmount: 4/5", Screen());

		// back past the XP cache (Collector, and a level: Veteran), the crate stack (Box) and on to the supply drop (Box)
		string o = Walk("DownArrow", 7);
		Assert.Contains("GameManager > achievement Collector: 1/50", o);
		Assert.Contains("GameManager > achievement Veteran: 1/5", o);
		Assert.Contains("ScoringObject > SupplyDrop(Clone) (Box) activated", o);
		Assert.Equal(1, Count(o, "GameManager > achievement Demolition"));
		Assert.Contains("GameManager > achievement Demolition: 5/5", o);
		Assert.Equal(1, Count(o, "LeaderboardManager > achievement complete: ach_demolition"));
		Assert.DoesNotContain("achievement Hunter", o);
		Assert.Contains("Demolitions: Demolitions 5", Screen());
		Restart();
		Assert.True(Game.achievements[1].complete);
		Assert.Equal(1, Game.achievements[3].progress);
	}

	[Fact]
	public void Job16_MeleeBulletsAndBlastsDamageAndDestroy()
	{
		StartMission();
		string o = Do("key Fire2", "wait 0.3", "keyup Fire2", "wait 0.5", "key Fire2", "wait 0.3", "keyup Fire2", "wait 0.5");
		Assert.Contains("DestroyableObject > TrainingDummy destroyed by MercenaryPlayer(Clone)", o);
		Walk("LeftArrow", 0.5f);
		o = Walk("UpArrow", 1) + Do("wait 0.5");
		Assert.Contains("Explosion > explode", o);
		Assert.Contains("DestroyableObject > Soldier destroyed by TrapBlast (Explosive)", o);
		Assert.Contains("Soldier ragdoll True", Screen());
		Walk("DownArrow", 1);
		Walk("RightArrow", 0.5f);
		o = Act() + Walk("Fire1", 1) + Do("wait 1");   // the ragdoll's own layer leaves the bullets' alone
		Assert.Contains("Projectile explode > apply 10 dmg to FuelBarrel", o);
		Assert.Contains("DestroyableObject > FuelBarrel destroyed by MercenaryBullet(Clone) (Push)", o);
		Assert.Contains("FuelBarrelWatch: Barrel hp 0", Screen());
		Assert.DoesNotContain("Ammo: Ammo 12", Screen());
		Do("wait 1");   // the barrel's XP balls come from the pool
		XPBall[] balls = Game.defaultSpawnPool.GetComponentsInChildren<XPBall>(true);
		Assert.True(balls.Length >= 2);
		Assert.All(balls, b => Assert.Same(Game.defaultSpawnPool.transform, b.transform.parent));
	}

	[Fact]
	public void TheCrosshairLocksOnATargetAndTheRifleHitsWhereItAims()
	{
		StartMission();
		GameRoot.Game.SelectWeapon(GameManager.WeaponType.Rifle);   // as the rifle pickup does
		Do("wait 0.2");
		WeaponCrosshair crosshair = GameRoot.Player.GetComponentInChildren<WeaponCrosshair>();
		Assert.Equal("FuelBarrel", crosshair.target.name);
		string o = Act() + Walk("Fire1", 0.05f) + Do("wait 0.5");
		Assert.Contains("Projectile explode > apply 25 dmg to FuelBarrel", o);
		Assert.Contains("DestroyableObject > FuelBarrel destroyed by MercenarySlug(Clone)", o);

		// a shot that hits nothing leaves no slug behind to blow up later
		GameRoot.Player.position = new Vector3(-20, 1, -20);
		o = Do("wait 0.5") + Walk("Fire1", 0.05f) + Do("wait 0.5");
		Assert.DoesNotContain("explode", o);
		Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.name == "MercenarySlug(Clone)" && t.gameObject.activeInHierarchy);

		// a wall between the rifle and a target in range leaves the target out of reach
		brisaVik.Weapons.RangedWeapon rifle = GameRoot.Player.GetComponentInChildren<brisaVik.Weapons.InstantRangedWeapon>();
		DestroyableObject dummy = GameHost.Find("TrainingDummy").GetComponent<DestroyableObject>();
		dummy.transform.position = rifle.transform.position + rifle.transform.forward * 6;
		Assert.True(rifle.ValidateTarget(dummy));
		GameObject wall = new GameObject("Wall");
		wall.transform.position = rifle.transform.position + rifle.transform.forward * 3;
		wall.AddComponent<BoxCollider>().size = new Vector3(4, 4, 0.2f);
		Assert.False(rifle.ValidateTarget(dummy));

		GameRoot.Game.SelectWeapon(GameManager.WeaponType.Machete);
		Do("wait 0.2");
		Assert.Null(crosshair.target);
	}

	[Fact]
	public void Job17_HudFollowsTheGame()
	{
		StartMission();
		string s = Screen();
		foreach (string line in new[] { "Score: Score 0", "TimeLeft: 14:5", "Level: Level 1", "Ammo: Ammo 12", "MissionLabel: 1", "HealthBarValue: 1.00",
			"EnergyBarValue: 0.90", "XPBarValue: 0.00", "ActionButtonLabel: Action", "AttackButtonLabel: Attack", "SwitchButtonLabel: Switch" })
			Assert.Contains(line, s);
		Act();
		Walk("Fire1", 0.05f);
		Do("wait 0.5");
		s = Screen();
		Assert.Contains("Score: Score 20", s);
		Assert.Contains("Ammo: Ammo 11", s);
		Assert.DoesNotContain("ActionButtonLabel", s);
	}

	[Fact]
	public void Job18_PauseFreezesTheGameAndContinueOrGiveUp()
	{
		StartMission();
		string o = Do("click PauseButton", "wait 0.5");
		Assert.Contains("GameManager > pause", o);
		Assert.Contains("NJGMap > world map shown", o);
		float time = Game.timeLeft;
		Do("wait 2");
		Assert.Equal(time, Game.timeLeft);
		Assert.Equal(0, Time.timeScale);
		string s = Screen();
		Assert.Contains("[panel] PauseScreen", s);
		Assert.Contains("TaskCaption: Collect 2 supply crates", s);
		Assert.DoesNotContain("[panel] HUD", s);

		o = Do("click ContinueButton", "wait 0.5");
		Assert.DoesNotContain("NaN FPS", Screen());   // the paused frames add 0 to the FPS count
		o += Do("wait 0.5");
		Assert.Contains("GameManager > unpause", o);
		Assert.Contains("NJGMap > world map hidden", o);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Game.timeLeft < time);
		Assert.Contains("[panel] HUD", Screen());
		Assert.DoesNotContain("[panel] PauseScreen", Screen());

		Assert.Contains("GameManager > end game: Die", Do("click PauseButton", "wait 0.5", "click GiveUpButton", "wait 3.5"));
		Assert.Contains("ResultLabel: You're dead!", Screen());
	}

	[Fact]
	public void Job19_AWinShowsStarsSavesTheBestAndLeadsToTheNextMission()
	{
		StartMission();
		string o = Win();
		Assert.Contains("GameManager > end game: Win, score: 200", o);
		Assert.Matches("Mission > Mission01 result: 3\\d\\d, best: -1", o);
		Assert.Matches("LeaderboardManager > report 3\\d\\d to map1_score", o);
		string s = Screen();
		Assert.Contains("ResultLabel: Excellent!", s);
		Assert.Contains("Star2: *", s);
		Assert.DoesNotContain("Star3", s);
		Assert.Equal(2, Game.missions[0].starCount);
		Assert.True(Game.missions[0].score > 300);

		o = Do("click NextMissionButton", "wait 7");
		Assert.Contains("GameManager > select mission: Mission02", o);
		Assert.Contains("GameState > playback complete, start playing", o);
		Assert.Contains("GameManager > start game: Mission02", o);
		Assert.Contains("MissionLabel: 2", Screen());
	}

	[Fact]
	public void TheEndPopupCountsTheScoreUpThenTheGemsAndTimeDown()
	{
		StartMission();
		Win();
		Do("wait 4");
		string s = Screen();
		Assert.Contains("ScoreCount: Score " + Game.missions[0].score, s);
		Assert.Contains("GemsCount: Gems 0", s);
		Assert.Contains("TimeCount: Time 0:00", s);

		// 900 over 3 s: the 300 gems count down in the first second, then 125 s of time in the next two
		GameHost.Find("EndGamePopup").GetComponent<EndGameUI>().ShowResult(GameManager.EndGameType.Win, 900, 300, 125);
		Do("wait 0.5");
		s = Screen();
		Assert.Contains("ScoreCount: Score 150", s);
		Assert.Contains("GemsCount: Gems 150", s);
		Assert.Contains("TimeCount: Time 2:05", s);
		Do("wait 1");
		s = Screen();
		Assert.Contains("ScoreCount: Score 450", s);
		Assert.Contains("GemsCount: Gems 0", s);
		Assert.Contains("TimeCount: Time 1:34", s);
		Do("wait 2");
		Assert.Contains("ScoreCount: Score 900", Screen());
		Assert.Contains("TimeCount: Time 0:00", Screen());
	}

	// ---- game flow

	[Fact]
	public void RestartStartsAFreshGame()
	{
		StartMission();
		Act();
		Walk("DownArrow", 0.8f);
		Do("wait 2");
		Assert.Equal(70, Game.score);
		Assert.Equal(1, Game.currentMission.tasks[0].progress);
		string o = Do("click PauseButton", "wait 0.5", "click PauseRestartButton", "wait 5", "click HintCloseButton", "wait 0.5");
		Assert.Contains("GameManager > restart game", o);
		Assert.Contains("GameManager > start game: Mission01", o);
		string s = Screen();
		Assert.Contains("Score: Score 0", s);
		Assert.Contains("TimeLeft: 14:59", s);
		Assert.Contains("TaskStatus: 0/2", s);
		Assert.Equal(0, Game.currentMission.tasks[0].progress);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TheTimerRunsDownToATimeOut()
	{
		StartMission();
		float time = Game.timeLeft;
		Do("wait 2");
		Assert.Equal(time - 2, Game.timeLeft, 1);
		Time.fixedDeltaTime = 1;   // frames of a second each: the 15 minutes pass in 900 frames
		string o = Do("wait 900");
		Time.fixedDeltaTime = 0.02f;
		Assert.Contains("GameManager > end game: TimeOut, score: 0", o);
		Do("wait 3.5");
		Assert.Contains("ResultLabel: Time out!", Screen());
		Assert.DoesNotContain("ScoreCount", Screen());
		Assert.Equal(-1, Game.missions[0].score);
	}

	[Fact]
	public void AGameEndsOnceAndScoresOnlyWhilePlaying()
	{
		StartMission();
		Win();
		int score = Game.score;
		int best = Game.missions[0].score;
		Game.playerRef.ReduceHealth(1000);
		Game.EndGame(GameManager.EndGameType.TimeOut);
		GameHost.Find("AmmoBox").GetComponent<ScoringObject>().ActivateScoringObject(GameRoot.Player.gameObject, Vector3.zero);
		string o = log.ToString().Substring(log.ToString().IndexOf("GameManager > end game: Win"));
		Assert.Contains("DestroyableObject > MercenaryPlayer(Clone) destroyed", o);
		Assert.Contains("ScoringObject > AmmoBox (Box) activated", o);
		Assert.Equal(1, Count(o, "GameManager > end game"));
		Assert.DoesNotContain("achievement Demolition: 2", o);
		Assert.Equal(score, Game.score);
		Assert.Equal(best, Game.missions[0].score);
		Assert.Contains("ResultLabel: Excellent!", Screen());

		o = Do("click MenuButton", "wait 2");
		Assert.Contains("GameManager > reset game", o);
		Assert.Contains("MenuState > enter", o);
		Assert.Equal(0, Game.score);
		Assert.False(Game.gameEnded);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ThePlayersDeathEndsTheGameThroughItsHealth()
	{
		StartMission();
		DestroyableObject body = Game.playerRef.GetComponent<DestroyableObject>();
		Assert.Equal(20, body.totalHp);
		GameRoot.Player.GetComponent<DamageListener>().ApplyDamage(11, null, GameManager.DamageType.None);
		Assert.Equal(10, body.hp, 3);   // defence 0.1 divides by 1.1
		Do("wait 0.1");
		Assert.Contains("HealthBarValue: 0.50", Screen());
		Game.playerRef.Heal(100);
		Assert.Equal(20, body.hp);

		Game.playerRef.ReduceHealth(30);
		Game.playerRef.ReduceHealth(30);
		Game.playerRef.Heal(5);
		Assert.Equal(0, body.hp);
		string o = log.ToString();
		Assert.Equal(1, Count(o, "DestroyableObject > MercenaryPlayer(Clone) destroyed by nothing"));
		Assert.Equal(1, Count(o, "GameManager > end game: Die, score: 0"));
		Do("wait 3.5");
		Assert.Contains("ResultLabel: You're dead!", Screen());
		Game.playerRef.ApplyData(Game.selectedPlayer);   // as a level-up or new ability does
		Assert.Equal(20, body.hp);
	}

	[Fact]
	public void FastTaskCompleteEndsATaskAtItsFirstStep()
	{
		StartMission();
		Config.Debug_FastTaskComplete = true;
		try
		{
			string o = Walk("DownArrow", 0.8f);
			Assert.Contains("Task > complete: Collect 2 supply crates", o);
			Assert.Contains("Task > activated: Blow up the fuel barrel", o);
			Assert.Same(Game.currentMission.tasks[1], Game.currentMission.GetNextTask());
		}
		finally { Config.Debug_FastTaskComplete = false; }
	}

	// ---- damage and scoring objects

	[Fact]
	public void HitCollidersMultiplyDamageAndTheDestroyedStayDownUntilResurrected()
	{
		StartMission();
		DestroyableObject dummy = GameHost.Find("TrainingDummy").GetComponent<DestroyableObject>();
		GameObject player = GameRoot.Player.gameObject;
		dummy.GetComponent<DamageListener>().ApplyDamage(10, player, GameManager.DamageType.None);
		GameHost.Find("DummyHead").GetComponent<DamageListener>().ApplyDamage(10, player, GameManager.DamageType.None);
		Assert.Equal(70, dummy.hp);
		dummy.Heal(5);
		Assert.Equal(75, dummy.hp);
		dummy.Heal(50);
		Assert.Equal(100, dummy.hp);
		for (int i = 0; i < 2; i++) dummy.GetComponent<DamageListener>().ApplyDamage(100, player, GameManager.DamageType.Push);
		dummy.Heal(50);
		Assert.Equal(0, dummy.hp);
		Assert.Equal(1, Count(log.ToString(), "DestroyableObject > TrainingDummy destroyed"));
		dummy.Resurrect();
		Assert.Equal(100, dummy.hp);

		// the soldier's level gives defence 0.25
		DestroyableObject soldier = GameHost.Find("Soldier").GetComponent<DestroyableObject>();
		soldier.GetComponent<DamageListener>().ApplyDamage(10, player, GameManager.DamageType.None);
		Assert.Equal(17, soldier.hp, 3);
	}

	[Fact]
	public void ActionObjectsIgnoreTouchTagFiltersChooseTheToucherAndTheDetectorCountsInAndOut()
	{
		StartMission();
		GameHost.Find("SupplyCrate1").GetComponent<ScoringObject>().activateByPlayerAction = true;
		ScoringObject crate2 = GameHost.Find("SupplyCrate2").GetComponent<ScoringObject>();
		crate2.useTagFilter = true;
		crate2.tags = new[] { "Enemy" };
		ScoringObjectDetector pen = GameHost.Find("Pen").GetComponent<ScoringObjectDetector>();
		pen.objectCount = 2;
		string o = Walk("DownArrow", 4.1f);
		Assert.DoesNotContain("SupplyCrate", o);
		Assert.NotNull(GameHost.Find("SupplyCrate2"));
		// in, out and in again is one inside, not two
		o += Walk("UpArrow", 1) + Walk("DownArrow", 1);
		Assert.DoesNotContain("ScoringObjectDetector", o);
		pen.objectCount = 1;
		o = Walk("UpArrow", 1) + Walk("DownArrow", 1);
		Assert.Contains("ScoringObjectDetector > Activate scoring object detector", o);
		Assert.Contains("ScoringObject > Pen (ObjectDetector) activated by MercenaryPlayer(Clone)", o);
	}

	[Fact]
	public void APistolFiresOnceACooldownClicksWhenEmptyAndIsReloadedForTheNextGame()
	{
		StartMission();
		Act();   // the ammo box takes the press, which fires no shot
		Walk("Fire1", 0.35f);   // 0.1 s to fire, 0.3 s to cool down: one shot
		Do("wait 0.5");
		Assert.Contains("Ammo: Ammo 11", Screen());
		Do("key Fire1", "wait 6.5");
		Assert.Contains("Ammo: Ammo 0", Screen());
		Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.name == "One shot audio" && a.clip.name == "Empty");
		Do("keyup Fire1", "wait 0.5");
		Assert.Contains("Ammo: Ammo 0", Screen());
		Do("click PauseButton", "wait 0.5", "click PauseRestartButton", "wait 5", "click HintCloseButton", "wait 0.5");
		Assert.Contains("Ammo: Ammo 12", Screen());
	}

	[Fact]
	public void APickupIsSilentWhenItAppearsAndSoundsWhenPickedUp()
	{
		Do(ToStart.Split('|'));
		GameObject crate = null;
		for (int i = 0; i < 100 && crate == null; i++) { Do("wait 0.1"); crate = GameHost.Find("SupplyCrate1"); }
		AudioSource sound = crate.audio;
		AudioClip[] clips = crate.GetComponent<PlayAudioOneShot>().clips;
		Assert.False(sound.isPlaying);
		Do("wait 6", "click HintCloseButton", "wait 1");
		Walk("DownArrow", 0.5f);
		Assert.True(sound.isPlaying);

		// without a ScoringObject it plays as it appears
		GameObject chime = new GameObject("Chime");
		AudioSource chimeSound = chime.AddComponent<AudioSource>();
		chime.AddComponent<PlayAudioOneShot>().clips = clips;
		Do("wait 0.1");
		Assert.True(chimeSound.isPlaying);
	}
}
