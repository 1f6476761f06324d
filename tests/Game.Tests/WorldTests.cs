/*
 * Plays the first mission to check the world: XP pickups, spawners that fill the area around the
 * player, creatures that move on their own, props that float, wake, scale or face the camera, and
 * state-machine actions. Focused tests follow on spawning, creature behaviour, physics props,
 * level-scaled stats and the weapon pieces. Helpers find objects by name, parse positions out of
 * the "...Watch" labels in Screen(), measure distance on the flat, and kill an object with 1000
 * damage. Most tests move objects or the player directly, wait simulated seconds through Do, and
 * then check the screen, the log or component fields.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using brisaVik.Weapons;
using Xunit;

/// <summary>
/// The world's jobs (20-23, 30) played through the first mission, then the rules they rest on: spawners,
/// creatures, props, the weapon pieces no script calls, the state-machine actions.
/// </summary>
public class WorldTests : GameTest
{
	/// <summary>The ranger chosen on the player screen, back on the level select.</summary>
	void ChooseRanger() { Do("wait 1", "click PlayButton", "wait 1", "click PlayerButton", "wait 0.5", "click NextPlayerButton", "click PlayerOkButton", "wait 0.5"); }

	/// <summary>
	/// Looks up a named object through GameHost; used for the scene's single named objects.
	/// </summary>
	static GameObject Get(string name) { return GameHost.Find(name); }

	static GameObject[] All(string name)
	{
		// Only objects active in the hierarchy count, so deactivated pooled clones are left out.
		return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == name && t.gameObject.activeInHierarchy).Select(t => t.gameObject).ToArray();
	}

	/// <summary>The position a "...Watch" label shows.</summary>
	static Vector3 Watched(string screen, string watch)
	{
		// The last three numbers in parentheses on the label are its position; the pattern allows
		// signs and decimals.
		Match m = Regex.Match(screen, watch + @"Watch: [^\n]* \(([-\d.]+), ([-\d.]+), ([-\d.]+)\)");
		Assert.True(m.Success, watch + " not on screen");
		// Parsed with the invariant culture, whose '.' decimal point matches the label text
		// whatever the machine's locale.
		Func<int, float> f = i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture);
		return new Vector3(f(1), f(2), f(3));
	}

	/// <summary>
	/// Distance in the x–z plane only, so height differences do not count.
	/// </summary>
	static float Flat(Vector3 a, Vector3 b) { return Vector2.Distance(new Vector2(a.x, a.z), new Vector2(b.x, b.z)); }

	/// <summary>
	/// Deals 1000 damage credited to the player with no damage type; the tests use it to kill a
	/// target outright.
	/// </summary>
	static void Kill(GameObject go) { go.GetComponent<DamageListener>().ApplyDamage(1000, GameRoot.Player.gameObject, GameManager.DamageType.None); }

	// ---- the jobs

	[Fact]
	public void Job20_AnXPPickupRaisesTheLevelAndItPersists()
	{
		StartMission();
		// Walking backward for 2.5 s takes the player over an XP pickup worth 6.
		string output = Do("key DownArrow", "wait 2.5", "keyup DownArrow");
		Assert.Matches(@"GameManager > xp \+6 = \d+, level 1", output);
		Assert.Contains("GameManager > achievement Veteran: 1/5", output);
		// 6 XP passes the first cost of 5, giving stored level 1, which the HUD shows as Level 2.
		Assert.Contains("Level: Level 2", Screen());
		Assert.DoesNotContain("XPBarValue: 0.00", Screen());
		int xp = GameRoot.Game.selectedPlayer.xp;
		// The XP is read back after Restart, so the pickup must have saved it.
		Restart();
		Assert.Equal(xp, GameRoot.Game.selectedPlayer.xp);
		Assert.Equal(1, GameRoot.Game.selectedPlayer.level);
	}

	[Fact]
	public void Job21_SpawnersFillTheWorldAroundThePlayer()
	{
		// The first wave is spawned as the mission starts.
		Assert.Contains("WaveSpawner > spawn wave", StartMission());
		Do("wait 10");
		string screen = Screen();
		Assert.Contains("WaveCaption: Wave #1", screen);
		// Either value is accepted because the read can fall on either side of a second's
		// boundary.
		Assert.Matches("WaveTimer: Time left 00:(09|10)", screen);
		Assert.Matches("SheepSpawnerWatch: Sheep [123]\n", screen);
		Assert.Matches("RaptorSpawnerWatch: Raptors [123]\n", screen);
		// Walking backward brings the player within reach of the supply drop's spawner.
		Assert.Contains("ObjectSpawner > spawn SupplyDrop", Do("key DownArrow", "wait 5", "keyup DownArrow", "wait 1"));
	}

	[Fact]
	public void Job22_CreaturesMoveOnTheirOwn()
	{
		StartMission();
		string before = Screen();
		// Read before any wait, so it checks the state the pedestrian starts in.
		Assert.Matches("ResearcherWatch: Researcher (Idle|Wander)", before);
		Do("wait 2");
		string after = Screen();
		foreach (string creature in new[] { "Boat", "Whale", "Spider", "Helicopter" })
			Assert.True(Vector3.Distance(Watched(before, creature), Watched(after, creature)) > 0.5f, creature + " stands still");
		// The whale keeps within 3.5 units of (14, 1, 10) on the flat, and the helicopter holds
		// height 8.
		Assert.InRange(Flat(Watched(after, "Whale"), new Vector3(14, 1, 10)), 0f, 3.5f);
		Assert.Equal(8f, Watched(after, "Helicopter").y);
	}

	[Fact]
	public void Job23_WorldPropsFloatWakeScaleFaceTheCameraAndDrive()
	{
		StartMission();
		string screen = Screen();
		// The drift log floats between heights 2 and 2.7.
		Assert.InRange(Watched(screen, "DriftLog").y, 2f, 2.7f);
		Assert.Single(All("Splash(Clone)"));
		// The one splash so far is parented under SpawnPool, so it came from the pool.
		Assert.Equal("SpawnPool", All("Splash(Clone)")[0].transform.parent.name);
		Assert.Contains("SoldierWatch: Soldier hp 25", screen);
		Assert.Contains("RainDecorationWatch: Rain follows Main Camera", screen);
		// Exactly one of the three flower variants is on screen.
		Assert.Single(new[] { "RedFlowers", "BlueFlowers", "WhiteFlowers" }, f => screen.Contains(f + ":"));
		float sky = float.Parse(Regex.Match(screen, @"Sky time ([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
		Vector3 facing = Watched(screen, "Billboard");

		Assert.DoesNotContain("Crate stack kinematic False", screen);
		// Walking backward for 5 s wakes the crate stack and lets the sky clock and the camera
		// move on.
		Do("key DownArrow", "wait 5", "keyup DownArrow", "wait 1");
		screen = Screen();
		Assert.Contains("CrateStackWatch: Crate stack kinematic False", screen);
		Assert.True(float.Parse(Regex.Match(screen, @"Sky time ([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture) > sky);
		Assert.NotEqual(facing, Watched(screen, "Billboard"));

		GameObject man = Get("Researcher");   // its walking clips' events play its footsteps
		// wanderChance 1 makes the researcher walk; up to 50 frames of 0.02 s, one second in all,
		// are allowed for its footstep sound to start.
		man.GetComponent<PedestrianAI>().wanderChance = 1;
		for (int i = 0; i < 50 && !man.audio.isPlaying; i++) Do("wait 0.02");
		Assert.True(man.audio.isPlaying);

		// RideBike puts the player on the bike, and holding UpArrow for 1 s brings it to 7.5–8
		// along z.
		Do("click RideBike", "key UpArrow", "wait 1", "keyup UpArrow");
		Assert.Contains("BikeRider: On the bike", Screen());
		Assert.Matches(@"BikeWatch: Bike velocity \(0\.0, 0\.0, (7\.[5-9]|8\.0)\)", Screen());
	}

	[Fact]
	public void Job30_StateMachineActionsDisableFollowReadAndFetch()
	{
		StartMission();
		string screen = Screen();
		// At mission start the disable action has already switched off the guard's controller.
		Assert.Contains("GuardWatch: Guard controller False", screen);
		Vector3 walker = Watched(screen, "Walker");
		Do("wait 1");
		// The walker covers about one unit a second along its path, hence 0.7 to 1.3 after 1 s.
		Assert.InRange(Vector3.Distance(walker, Watched(Screen(), "Walker")), 0.7f, 1.3f);
		Do("wait 12");
		Assert.Contains("WalkerWatch: Walker at (7.9, 1.0, 6.5)", Screen());   // within reach of its last point, (8, 1, 6)
		Do("wait 1");
		Assert.Contains("WalkerWatch: Walker at (7.9, 1.0, 6.5)", Screen());   // and stays there
		Assert.All(Get("StateMachine").GetComponent<StateMachine.ActionRunner>().actions.Take(2), a => Assert.True(a.IsFinished));   // the disable and the path
		Assert.Contains("MainCameraWatch: Main camera Main Camera (UnityEngine.GameObject)", Screen());
		// The walker's animator state is given as the hash of its full path, here Base Layer.Walk.
		Assert.Contains("WalkerStateWatch: Walker state " + Animator.StringToHash("Base Layer.Walk"), Screen());
		Get("Walker").GetComponent<Animator>().Play("Idle");
		Do("wait 0.1");   // read every frame
		Assert.Contains("WalkerStateWatch: Walker state " + Animator.StringToHash("Base Layer.Idle"), Screen());
	}

	// ---- spawners

	[Fact]
	public void WavesTimeOutWaitAndGrow()
	{
		StartMission();
		WaveSpawner waves = Get("WaveSpawner").GetComponent<WaveSpawner>();
		// Shortened timeouts, so a wave ends and the next one begins within a few seconds.
		waves.waveTimeout = 4;
		waves.waveDelayTimeout = 2;
		// The first wave has two raiders and the second, below, has three.
		Assert.Equal(2, All("Raider(Clone)").Length);
		Assert.Contains("WaveSpawner > despawn 2 enemies by timeout", Do("wait 5"));
		Assert.Empty(All("Raider(Clone)"));
		Assert.Contains("WaveCaption: Prepare for wave", Screen());
		// No new wave comes within the first second after the timeout; one does within the
		// following 3 s.
		Assert.DoesNotContain("spawn wave", Do("wait 1"));
		Assert.Contains("WaveSpawner > spawn wave", Do("wait 3"));
		Assert.Equal(3, All("Raider(Clone)").Length);
		Assert.Contains("WaveCaption: Wave #2", Screen());
		// Sheep spawn between 20 and 30 units from the player on the flat; the extra 0.1 allows
		// for rounding.
		foreach (GameObject sheep in All("Sheep(Clone)"))
			Assert.InRange(Flat(sheep.transform.position, GameRoot.Player.position), 19.9f, 30.1f);
	}

	[Fact]
	public void APistolShotHitsASpawnedSoldier()
	{
		StartMission();
		All("Raider(Clone)")[0].transform.position = new Vector3(0, 0, 6);   // a wave soldier ahead, on the ground as its spawner puts it
		// The output of Act() is joined with the shot's output, so the kill line may come from
		// either.
		Assert.Contains("DestroyableObject > Raider(Clone) destroyed by MercenaryBullet(Clone)", Act() + Do("key Fire1", "wait 1", "keyup Fire1", "wait 0.5"));
	}

	[Fact]
	public void ObjectSpawnerShowsItsObjectWithinSpawnDistanceAndHidesItBeyondDespawnDistance()
	{
		StartMission();
		Transform player = GameRoot.Player;
		// Moves the player, waits just over a second and returns what was logged meanwhile.
		Func<Vector3, string> at = p => { player.position = p; return Do("wait 1.1"); };
		Assert.Contains("ObjectSpawner > spawn SupplyDrop", at(new Vector3(-5, 1, -28)));   // 6 from the spawner
		GameObject drop = Assert.Single(All("SupplyDrop(Clone)"));
		Assert.DoesNotContain("ObjectSpawner", at(new Vector3(-5, 1, -15)));               // 17: between the two
		Assert.True(drop.activeSelf);
		Assert.Contains("ObjectSpawner > despawn SupplyDrop", at(new Vector3(-5, 1, 2)));   // 34
		// Past the despawn distance the drop is deactivated, not destroyed, and moving back to the
		// middle distance does not bring it back.
		Assert.False(drop.activeSelf);
		Assert.DoesNotContain("ObjectSpawner", at(new Vector3(-5, 1, -15)));
		Assert.False(drop.activeSelf);
		Assert.Contains("ObjectSpawner > spawn SupplyDrop", at(new Vector3(-5, 1, -28)));
		// The same instance is shown again rather than a new one.
		Assert.Same(drop, Assert.Single(All("SupplyDrop(Clone)")));
	}

	[Fact]
	public void NavSpawnerPoolsAKilledRaptorAndSpawnsItAgain()
	{
		StartMission();
		// Waits up to 20 s for the spawner's first raptor.
		for (int i = 0; i < 20 && All("Raptor(Clone)").Length == 0; i++) Do("wait 1");
		GameObject raptor = All("Raptor(Clone)")[0];
		// Raptors appear 15 to 25 units from the player on the flat.
		Assert.InRange(Flat(raptor.transform.position, GameRoot.Player.position), 14.9f, 25.1f);
		Kill(raptor);   // back to the spawner's pool at once
		Assert.False(raptor.activeSelf);
		Assert.Equal("RaptorSpawner", raptor.transform.parent.name);
		for (int i = 0; i < 20 && !raptor.activeSelf; i++) Do("wait 0.5");
		Assert.True(raptor.activeSelf);   // the same raptor spawned again
		// Spawned again, the raptor is moved out from under the spawner and set back to its full
		// 10 health.
		Assert.Null(raptor.transform.parent);
		Assert.Equal(10f, raptor.GetComponent<DestroyableObject>().hp);

		GameObject noGraph = new GameObject("NoGraphSpawner");
		// A spawner with no navigation graph (index -1) switches itself off within 0.1 s and
		// throws nothing.
		noGraph.AddComponent<NavAISpawner>().graphIndex = -1;
		string o = Do("wait 0.1");
		Assert.False(noGraph.activeSelf);
		Assert.DoesNotContain("Exception", o);
	}

	// ---- creatures

	[Fact]
	public void PedestrianIdlesAwayFromThePlayerFearsItNearAndDies()
	{
		StartMission();
		GameObject man = Get("Researcher");
		PedestrianAI ai = man.GetComponent<PedestrianAI>();
		// wanderChance 0 keeps it from walking off, so only the player's distance changes its
		// pattern.
		ai.wanderChance = 0;
		man.transform.position = new Vector3(-2.5f, 1, -10);
		Do("wait 2");
		// Far from the player, it idles or wanders.
		Assert.Contains(ai.pattern, new[] { PedestrianAI.BehaviourPattern.Idle, PedestrianAI.BehaviourPattern.Wander });
		man.transform.position = new Vector3(3, 1, 4);   // 5 from the player, within its sense distance of 10
		Do("wait 0.1");
		Assert.Contains(ai.pattern, new[] { PedestrianAI.BehaviourPattern.Afraid, PedestrianAI.BehaviourPattern.Panic });
		// With the player moved far off, it settles back to Idle within 3 s.
		GameRoot.Player.position = new Vector3(-30, 1, 30);
		Do("wait 3");
		Assert.Equal(PedestrianAI.BehaviourPattern.Idle, ai.pattern);
		// Killing it sets the Death pattern at once and deactivates the pedestrian.
		Kill(man);
		Assert.Equal(PedestrianAI.BehaviourPattern.Death, ai.pattern);
		Assert.False(man.activeSelf);
	}

	[Fact]
	public void SpiderAndHelicopterLoopTheirPaths()
	{
		StartMission();
		Transform spider = Get("Spider").transform, heli = Get("Helicopter").transform;
		// The spider's corners in the order it must pass them, ending where it began.
		Vector3[] corners = { new Vector3(9, 1, 6), new Vector3(9, 1, 9), new Vector3(6, 1, 6), new Vector3(9, 1, 6) };
		int next = 0;
		Vector3 h0 = heli.position, h4 = h0;
		for (int i = 1; i <= 80; i++)
		{
			Do("wait 0.1");
			// A corner counts only once the spider comes within 0.2 of it, so the corners must be
			// reached in order.
			if (next < corners.Length && Vector3.Distance(spider.position, corners[next]) < 0.2f) next++;
			// At 4 s, half a lap, the helicopter is checked to be over 5 units from its start.
			if (i == 40) h4 = heli.position;
			// Its height stays 8 to three decimals all the way round.
			Assert.Equal(8f, heli.position.y, 3);
		}
		Assert.Equal(corners.Length, next);
		// a lap of the helicopter's 40-unit path at 5 units a second takes 8 s
		Assert.True(Vector3.Distance(h0, h4) > 5f);
		Assert.True(Vector3.Distance(h0, heli.position) < 0.5f, "not back after a lap: " + heli.position);
	}

	// ---- props

	[Fact]
	public void WaterLiftsFloatersToItsLevelAndSplashesOncePerCooldown()
	{
		StartMission();
		Do("wait 2.5");   // the log's first splash is over
		GameObject log = Get("DriftLog");
		// Puts the log high above the water and stops it, waits, then puts it at height y, so each
		// call is a fresh drop to that height.
		Func<float, string> drop = y => {
			log.transform.position = new Vector3(14, 6, 10);
			log.rigidbody.velocity = Vector3.zero;
			Do("wait 0.1");
			log.transform.position = new Vector3(14, y, 10);
			return Do("wait 0.1");
		};
		Assert.Empty(All("Splash(Clone)"));
		drop(2f);
		Assert.Single(All("Splash(Clone)"));
		drop(2f);   // within the second of cooldown
		Assert.Single(All("Splash(Clone)"));
		// After the one-second cooldown the third drop splashes again.
		Do("wait 1");
		drop(2f);
		Assert.Equal(2, All("Splash(Clone)").Length);
		Do("wait 2");   // lifted from below the water level to float on it
		// Checked against Config.WaterLevel rather than a fixed height.
		Assert.InRange(log.transform.position.y, Config.WaterLevel + 0.1f, Config.WaterLevel + 0.5f);
	}

	[Fact]
	public void PropsWakeOnAHardHitButNotOnASoftOne()
	{
		StartMission();
		GameObject drum = Get("OilDrum"), stack = Get("CrateStack");
		// Sends the oil drum along x at the given speed, from the same spot each time, then waits
		// 1 s for it to reach the crate stack.
		Action<float> push = speed => {
			drum.transform.position = new Vector3(-2, 1, -24);
			drum.rigidbody.velocity = new Vector3(speed, 0, 0);
			Do("wait 1");
		};
		// At speed 2 the hit is too soft to wake the stack.
		push(2);
		Assert.True(stack.rigidbody.isKinematic);
		push(8);
		// At speed 8 the stack wakes: it is no longer kinematic, gravity is on, and the crate on
		// top wakes with it.
		Assert.False(stack.rigidbody.isKinematic);
		Assert.True(stack.rigidbody.useGravity);
		Assert.False(Get("TopCrate").rigidbody.isKinematic);
	}

	[Fact]
	public void EntityStatsScaleHealthSizeAndDefenceByLevel()
	{
		StartMission();
		GameObject soldier = Get("Soldier");
		EntityStats stats = soldier.GetComponent<EntityStats>();
		DestroyableObject body = soldier.GetComponent<DestroyableObject>();
		Assert.Equal(25f, body.totalHp);               // level 2 of 4: halfway from 10 to 40
		Assert.Equal(0.25f, body.defenseFactor);
		// The scale fits 1 + 0.1 × level: 1.2 at level 2 and 1.4 at level 4.
		Assert.Equal(1.2f, soldier.transform.localScale.x, 3);
		soldier.GetComponent<DamageListener>().ApplyDamage(5, null, GameManager.DamageType.None);
		Assert.Equal(21f, body.hp);                    // 5 / (1 + 0.25)
		// Recorded before the level change, so the grown collider's bottom can be compared with
		// it.
		float bottom = soldier.collider.bounds.min.y;
		stats.level = 9;
		stats.ChangeLevel();                           // clamped to the max level, healed
		Assert.Equal(4, stats.level);
		Assert.Equal(40f, body.hp);
		Assert.Equal(1.4f, soldier.transform.localScale.x, 3);
		Assert.Equal(bottom + 0.1f, soldier.collider.bounds.min.y, 3);   // grown from where it stood
	}

	[Fact]
	public void XPBallsFlyToThePlayerOnlyWithinTheirReach()
	{
		StartMission();
		Do("key DownArrow");
		// Walks backward until the log names the first supply crate, at most 50 frames of 0.02 s.
		for (int i = 0; i < 50 && !Do("wait 0.02").Contains("SupplyCrate1"); i++) { }
		Do("keyup DownArrow");   // the first crate has dropped its XP
		// Takes the first active ball and skips the inactive pooled ones.
		XPBall ball = UnityEngine.Object.FindObjectsOfType<XPBall>().First(b => b.gameObject.activeInHierarchy);
		Vector3 center = GameRoot.Player.collider.bounds.center;
		Action<float> place = distance => {
			// Places the ball behind the player's collider centre at the given distance and stops
			// it.
			ball.transform.position = center + new Vector3(0, 0, -distance);
			ball.rigidbody.velocity = Vector3.zero;
		};
		place(30);
		Do("wait 1.1");   // live: floating from now on
		place(20);        // past sqrt(60)
		Do("wait 0.3");
		// Being drawn means moving toward the player, which is along +z from where the ball was
		// placed.
		Assert.True(ball.rigidbody.velocity.z > 0.3f, "not drawn at 20: " + ball.rigidbody.velocity);
		place(70);
		Do("wait 0.3");
		// At 70 the ball stays still, so its reach ends somewhere between 20 and 70.
		Assert.True(ball.rigidbody.velocity.magnitude < 0.01f, "drawn at 70: " + ball.rigidbody.velocity);
	}

	// ---- weapon pieces no script calls: the brute's switcher and club, the ranger's rush and seeker rockets

	[Fact]
	public void TheBrutePicksWeaponsByWeightAndItsClubHitsOneVictimInRangeInFront()
	{
		StartMission();
		WeaponSwitcher switcher = Get("Brute").GetComponent<WeaponSwitcher>();
		// A fixed seed makes the 200 picks repeatable.
		UnityEngine.Random.seed = 1;
		int[] picked = Enumerable.Range(0, 200).Select(i => switcher.PickWeapon()).Distinct().OrderBy(i => i).ToArray();
		Assert.Equal(new[] { 0, 1 }, picked);   // both armed slots (weights 3 and 1), never the unarmed one (0)

		// Slot 0 holds the club.
		SingleMeleeWeapon club = (SingleMeleeWeapon)switcher.weapons[0].weapon;   // range 2
		GameObject dummy = Get("TrainingDummy");
		DestroyableObject body = dummy.GetComponent<DestroyableObject>();
		Action<float> place = ahead => dummy.transform.position = club.transform.position + club.transform.forward * ahead;
		place(1.5f);
		// At 1.5 ahead the dummy is inside range 2 and in front, so ValidateTarget accepts it.
		Assert.True(club.ValidateTarget(body));
		Assert.True(club.Attack(body));
		Do("wait 0.3");   // the warm-up, then the blow
		Assert.Equal(90f, body.hp);   // 10 through its first listener only (not the head's too)
		// Attacks are spaced 1 s apart so the club is ready again; Attack returns true even when
		// the blow misses, so only the health shows the result.
		place(-1.5f);   // in range but behind
		Do("wait 1");
		Assert.True(club.Attack(body));
		Do("wait 0.3");
		Assert.Equal(90f, body.hp);
		place(5);   // in front, out of range
		Assert.False(club.ValidateTarget(body));
		Do("wait 1");
		Assert.True(club.Attack(body));
		Do("wait 0.3");
		Assert.Equal(90f, body.hp);
	}

	[Fact]
	public void ARushHurtsEachListenerOnceAnAttackAndNeverItsOwner()
	{
		ChooseRanger();
		StartMission();
		GameObject dummy = Get("TrainingDummy");
		// The player's own health is kept, to check that the rush never hurts its owner.
		DestroyableObject dummyBody = dummy.GetComponent<DestroyableObject>(), self = GameRoot.Player.GetComponent<DestroyableObject>();
		float health = self.hp;
		Do("key LeftArrow", "wait 0.25", "keyup LeftArrow", "key Fire2", "wait 0.1", "keyup Fire2", "wait 0.5");   // through the dummy
		// 100 − 20 − 40 = 40, from the 100 the dummy starts with, as the club test's 90 after a
		// 10-point blow shows.
		Assert.Equal(40f, dummyBody.hp);   // 20 on its body, twice that on its head
		Assert.Equal(health, self.hp);
		dummy.transform.position = GameRoot.Player.position + GameRoot.Player.forward * 2;   // in its way again, same attack
		Do("wait 0.3");
		// The same attack does not hurt the dummy a second time.
		Assert.Equal(40f, dummyBody.hp);
		Do("wait 1");   // the next attack
		dummy.transform.position = GameRoot.Player.position + GameRoot.Player.forward * 2;
		// The next attack deals 20 + 40 = 60, more than the 40 left, and destroys the dummy.
		Assert.Contains("DestroyableObject > TrainingDummy destroyed by RangerPlayer(Clone)", Do("key Fire2", "wait 0.1", "keyup Fire2", "wait 0.5"));
	}

	[Fact]
	public void ASeekerRocketTurnsToItsTargetAndWithoutOneFliesStraight()
	{
		ChooseRanger();
		StartMission();
		GameRoot.Player.position = new Vector3(-20, 1, -20);   // in the open, nothing to act on
		Do("wait 0.1", "key Fire1", "wait 0.2", "keyup Fire1");
		Transform rocket = All("RangerRocket(Clone)")[0].transform;
		// With nothing to seek, the rocket flies exactly along +z, the way the player faces.
		Assert.Equal(new Vector3(0, 0, 1), rocket.forward);
		Do("wait 2");   // gone back to the pool

		// as an enemy's rocket: homing on the player behind it
		rocket.GetComponent<SeekerProjectile>().targetPlayer = true;
		Do("key Fire1", "wait 0.3", "keyup Fire1");
		Assert.True(rocket.gameObject.activeSelf);
		// More than 15° off forward shows it turning back toward the player.
		Assert.True(Vector3.Angle(Vector3.forward, rocket.forward) > 15f, "not turning: " + rocket.forward);
	}
}
