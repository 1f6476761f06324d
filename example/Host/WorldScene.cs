using System;
using System.Collections.Generic;
using UnityEngine;
using CinemaDirector;
using brisaVik.Weapons;
using StateMachine;
using StateMachine.Action;
using StateMachine.Action.UnityAnimator;
using StateMachine.Action.UnityCamera;
using static SceneKit;

/// <summary>
/// Level 4, the world, added to the game scene: LevelData with its skies and one mission setup per
/// mission, the nav graph's AstarPath, the ground, and the world's objects. The player spawns at
/// (0, 1, 0) facing +z (the box of the player is 2 high); everything sits a short walk away:
/// - ahead (+z, the shooting lane): the fuel barrel at 10, the tank at 30; right ahead the ammo box
///   (acted on with Fire), the brute
///   carrying its weapons at (3, 3), and to the left the training dummy (machete range);
/// - behind (walk back): supply crates at -3 and -6, the spoil at -9, the XP cache at -12, the rifle
///   at -15, the health canister at -18, the pen (detector) at -21, the crate stack at -24 and the
///   supply drop spawner at -32;
/// - left (-x, turn left): the campfire (progression) at -2, the tripwire at -6 that fires the blast
///   by the soldier, three sheep at -14, -16 and -18;
/// - right (+x, turn right): the shop gate at 4, the locked area at 7, the bike at 10; the pond with
///   the whale and the drifting log at (14, 10), the spider at (6..9, 6..9), the boat at (8, -8), the
///   researcher at (-2.5, -10), the helicopter flying over (0, 15).
/// The "Live" group (spawners, creatures and pickups, which need the player) shows with each
/// mission's first task. Labels named ...Watch show the state of the props on `screen`.
/// </summary>
public static class WorldScene
{
	public const int GroundLayer = 9, ObstacleLayer = 10, RagdollLayer = 11;

	static GameObject live;
	static Marker3D healthBar;

	public static void Build()
	{
		GameObject ground = Obj("Ground", null, new Vector3(0, -0.5f, 0));
		ground.layer = GroundLayer;
		ground.Box(new Vector3(400, 1, 400));
		Comp<AstarPath>("AstarPath", null);

		live = Obj("Live");
		healthBar = Prefab("HealthBarMarker").Add<UISprite>().gameObject.Add<UISlider>().gameObject.Add<Marker3D>(m => { m.startDistance = 0; m.endDistance = 100; });

		LevelData level = Comp<LevelData>("LevelData", null);
		level.skySystem = Sky();
		level.skies = new LevelData.SkySetup[] { SkySetup("Island", new Color(0.6f, 0.8f, 1f)), SkySetup("Jungle", new Color(0.3f, 0.5f, 0.3f)) };
		level.missionSkies = new LevelData.MissionSkyBinding[] {
			new LevelData.MissionSkyBinding { mapType = GameManager.MapType.Map1_Island, skySetupIndex = 0 },
			new LevelData.MissionSkyBinding { mapType = GameManager.MapType.Map2, skySetupIndex = 1 } };
		level.missionSetup = Array.ConvertAll(GameRoot.Game.missions, m => new LevelData.MissionElements {
			mission = m.missionKey,
			missionInitializer = MissionSetup(m),
			missionElements = new GameObject[] { Label(m.missionKey + "Sign", null, m.title).gameObject.Off() } });

		Ahead();
		Behind();
		Left();
		Right();
		Creatures();
		Spawners();
		Props();
		live.Off();
	}

	// ---- level data

	/// <summary>The menu's sky, turning with the day (a day in two minutes).</summary>
	static MobileSkySystem Sky()
	{
		MobileSkySystem sky = MenuScene.Sky();
		sky.dayInterval = 120f;
		Watch(sky.gameObject, sky, "currentTime", "Sky time {0:0.000}");
		return sky;
	}

	static LevelData.SkySetup SkySetup(string name, Color fog)
	{
		return new LevelData.SkySetup {
			skyBoxMaterial = Mat(name + "Skybox"), fogColor = fog, ambientLight = fog * 0.5f, music = Clip(name + "Music", 60),
			fogMode = FogMode.Linear, linearFogStart = 50, linearFogEnd = 300, fogDensity = 0.01f,
			lightObjects = new GameObject[] { Comp<Light>(name + "Light", null).gameObject.Off() } };
	}

	/// <summary>
	/// A mission's setup prefab: the initializer with its marker, spawn point and camera start, and its
	/// task bindings: the first task shows the live world and each task shows its goal sign (hiding the
	/// previous one). Mission02 opens with a cutscene, Mission03 with a camera preview.
	/// </summary>
	static MissionInitializer MissionSetup(Mission m)
	{
		GameObject p = Prefab(m.missionKey + "Setup");
		MissionInitializer mi = p.Add<MissionInitializer>();
		mi.marker = p.Add<MissionMarkerLink>(k => { k.missionKey = m.missionKey; k.spawnRadius = 30; });
		mi.obstacleLayers = 1 << ObstacleLayer;
		mi.terrainLayers = 1 << GroundLayer;
		mi.spawnPointName = "SpawnPoint";
		mi.spawnPoint = Obj("SpawnPoint", p, new Vector3(0, 1, 0)).transform;
		mi.cameraStart = Obj("CameraStart", p, new Vector3(0, 5, -9)).transform;
		mi.cameraStart.LookAt(mi.spawnPoint.position);
		if (m.missionKey == GameManager.MissionKeys.Mission02)
		{
			// The cutscene films with its own camera while the game camera is off.
			mi.introCutscene = Prefab("IntroCutscene").Add<Cutscene>(c => c.Duration = 2f);
			GameObject shot = Obj("CutsceneCamera", mi.introCutscene.gameObject, new Vector3(10, 6, -10));
			shot.tag = "MainCamera";
			shot.Add<Camera>(c => c.cullingMask = ~(1 << UILayer));
			shot.transform.LookAt(Vector3.zero);
		}
		if (m.missionKey == GameManager.MissionKeys.Mission03)
			mi.previewAnimation = AnimationClip.Create("CameraPreview", 3f);
		// The goal signs are scene objects the setup points at (a clone keeps such references).
		GameObject signs = Obj(m.missionKey + "Goals");
		GameObject[] goals = Array.ConvertAll(m.tasks, t => Label("Goal" + (Array.IndexOf(m.tasks, t) + 1), signs, "Goal: " + t.taskLabel).gameObject.Off());
		mi.taskObjects = Array.ConvertAll(m.tasks, t => {
			int i = Array.IndexOf(m.tasks, t);
			return new MissionInitializer.BindToTask {
				task = t,
				showObjects = i == 0 ? new GameObject[] { live, GameScene.wavePanel.gameObject, goals[0] } : new GameObject[] { goals[i] },
				hideObjects = i == 0 ? new GameObject[0] : new GameObject[] { goals[i - 1] } };
		});
		return mi;
	}

	// ---- helpers

	/// <summary>A thing with a box collider (a trigger or solid) at a world position.</summary>
	static GameObject Thing(string name, GameObject parent, Vector3 pos, float size = 1f, bool trigger = false)
	{
		GameObject go = Obj(name, parent, pos);
		go.Box(Vector3.one * size, trigger);
		return go;
	}

	static ScoringObject Scoring(GameObject go, ScoringObjectType type, int score, bool touch = true, bool destroy = false)
	{
		return go.Add<ScoringObject>(s => { s.objectType = type; s.score = score; s.activateOnTouch = touch; s.destroyOnActivate = destroy; });
	}

	/// <summary>Health with its hit collider, and a health bar over it.</summary>
	static DestroyableObject Destroyable(GameObject go, float hp, bool bar = true)
	{
		DestroyableObject d = go.Add<DestroyableObject>(x => x.totalHp = hp);
		go.Add<DamageListener>();
		if (bar) go.Add<HealthIndicator>(h => h.markerPrefab = healthBar);
		return d;
	}

	/// <summary>A label under the object showing one of a component's properties (the object's state on `screen`).</summary>
	static void Watch(GameObject go, Component source, string property, string format)
	{
		Bind(Label(go.name + "Watch", go), source, property, format);
	}

	static Rigidbody Body(GameObject go, bool kinematic)
	{
		return go.Add<Rigidbody>(r => { r.isKinematic = kinematic; r.useGravity = !kinematic; });
	}

	static Transform Point(string name, GameObject parent, Vector3 pos)
	{
		return Obj(name, parent, pos).transform;
	}

	// ---- the world's objects

	/// <summary>Ahead: the ammo box to act on, the dummy to cut, the fuel barrel and the tank to shoot.</summary>
	static void Ahead()
	{
		Scoring(Thing("AmmoBox", live, new Vector3(1.5f, 1, 1.5f)), ScoringObjectType.Box, 20, false).activateByPlayerAction = true;

		GameObject dummy = Thing("TrainingDummy", live, new Vector3(-1.2f, 1, 1.2f));
		Destroyable(dummy, 100);
		Thing("DummyHead", dummy, new Vector3(0, 0.8f, 0), 0.4f).Add<DamageListener>(l => l.damageMultiplier = 2);
		Watch(dummy, dummy.GetComponent<DestroyableObject>(), "hp", "Dummy hp {0}");

		GameObject barrel = Thing("FuelBarrel", live, new Vector3(0, 1, 10), 1.6f);
		Scoring(barrel, ScoringObjectType.Barrel, 100, false);
		Destroyable(barrel, 15);
		barrel.Add<XPDropGenerator>(x => { x.xpMin = 2; x.xpMax = 4; });
		Watch(barrel, barrel.GetComponent<DestroyableObject>(), "hp", "Barrel hp {0}");

		GameObject tank = Thing("Tank", live, new Vector3(0, 1.5f, 30), 3f);
		Scoring(tank, ScoringObjectType.Tank, 300, false);
		Destroyable(tank, 60);

		// A brute ahead on the right, facing the spawn, carrying an enemy's weapons (no script of the game swings them).
		GameObject brute = Thing("Brute", live, new Vector3(3, 1, 3), 1.5f);
		Destroyable(brute, 40, false);
		brute.transform.LookAt(new Vector3(0, 1, 0));
		Func<string, float, float, SingleMeleeWeapon> melee = (name, range, damage) => Comp<SingleMeleeWeapon>(name, brute, w => {
			w.range = range; w.minHeading = 0.5f; w.damage = damage; w.rangeCheck = AbstractWeapon.RangeCheckTransform.Self;
			w.weaponOwner = brute; w.fireSounds = Clips(name + "Swing", 1, 0.3f); w.delayTime = 0.2f; w.cooldownTime = 0.8f; });
		brute.Add<WeaponSwitcher>(s => s.weapons = new WeaponSwitcher.WeaponBinding[] {
			new WeaponSwitcher.WeaponBinding { weapon = melee("BruteClub", 2f, 10f), prob = 3 },
			new WeaponSwitcher.WeaponBinding { weapon = melee("BruteFist", 1.2f, 4f), prob = 1 },
			new WeaponSwitcher.WeaponBinding { weapon = null, prob = 0 } });   // unarmed

		Obj("TargetMarks", live).Add<MarkTargets>(m => m.targetTypes = new ScoringObjectType[] { ScoringObjectType.Barrel, ScoringObjectType.Tank, ScoringObjectType.Helicopter });
	}

	/// <summary>Behind, one after another on the way back: the pickups, the pen, the crate stack and the supply drop.</summary>
	static void Behind()
	{
		GameObject crate1 = Thing("SupplyCrate1", live, new Vector3(0, 1, -3), 1.5f, true);
		Scoring(crate1, ScoringObjectType.GenericSmall, 50, true, true);
		crate1.Add<MarkObject>();
		crate1.Add<AudioSource>();
		crate1.Add<PlayAudioOneShot>(a => a.clips = Clips("CratePickup", 2, 0.5f));
		crate1.Add<XPDropGenerator>(x => { x.xpMin = 1; x.xpMax = 3; });

		GameObject crate2 = Thing("SupplyCrate2", live, new Vector3(0, 1, -6), 1.5f, true);
		Scoring(crate2, ScoringObjectType.GenericSmall, 50, true, true);
		GameObject bonus = Label("CrateBonus", live, "Bonus crate found").gameObject.Off();
		crate2.Add<ShowHideOnActivate>(s => s.gameObjects = new GameObject[] { bonus });

		GameObject spoils = Obj("SpoilSpawner", live, new Vector3(3, 1, -9));
		GameObject food = Prefab("FoodSpoil");
		food.Box(Vector3.one * 1.5f, true);
		Scoring(food, ScoringObjectType.Food, 10, true, true);
		spoils.Add<SpoilSpawner>(s => {
			s.spawnOnStart = true;
			s.spawnPoint = Point("SpoilPoint", spoils, new Vector3(-3, 0, 0));
			s.spoilPrefabs = new ScoringObject[] { food.GetComponent<ScoringObject>() };
			s.spawnEffect = Obj("SpoilGlow", spoils);
			s.spawnProbability = 0.05f;
			s.spawnDelay = 2f;
		});

		Scoring(Thing("XPCache", live, new Vector3(0, 1, -12), 1.5f, true), ScoringObjectType.XP, 6, true, true);

		GameObject rifle = Thing("RiflePickup", live, new Vector3(0, 1, -15), 1.5f, true);
		Scoring(rifle, ScoringObjectType.MO_AK47, 10, true, true);
		rifle.Add<ArmWeaponOnPickup>(a => a.weapon = GameManager.WeaponType.Rifle);

		GameObject canister = Thing("HealthCanister", live, new Vector3(0, 1, -18), 1.5f, true);
		Scoring(canister, ScoringObjectType.HeartContainer, 10, true, true);
		canister.Add<UnlockableScoringObject>(u => u.linkedAbility = GameManager.PlayerAbilities.ExtraHealth1);

		GameObject pen = Thing("Pen", live, new Vector3(0, 1, -21), 3f, true);
		Scoring(pen, ScoringObjectType.ObjectDetector, 30).useTagFilter = true;
		pen.GetComponent<ScoringObject>().tags = new string[] { Config.PlayerTag };
		pen.Add<ScoringObjectDetector>(d => d.objectCount = 1);

		GameObject stack = Thing("CrateStack", live, new Vector3(0, 1, -24), 1.5f);
		stack.layer = ObstacleLayer;
		Body(stack, true);
		Scoring(stack, ScoringObjectType.Box, 20);
		GameObject top = Thing("TopCrate", stack, new Vector3(0, 1.5f, 0));
		stack.Add<WakeOnTouch>(w => w.activateChildren = new Rigidbody[] { Body(top, true) });
		Watch(stack, stack.rigidbody, "isKinematic", "Crate stack kinematic {0}");

		GameObject drop = Prefab("SupplyDrop");
		Scoring(drop, ScoringObjectType.Box, 20);
		drop.Box(Vector3.one * 2f, true);
		Obj("SupplyDropSpawner", live, new Vector3(0, 1, -32)).Add<ObjectSpawner>(o => { o.objectPrefab = drop; o.spawnDistance = 10; o.despawnDistance = 20; });
	}

	/// <summary>Left: the campfire built in steps, the tripwire and the blast by the soldier, the flock.</summary>
	static void Left()
	{
		GameObject fire = Thing("Campfire", live, new Vector3(-2, 1, 0));
		ScoringObject fireScore = Scoring(fire, ScoringObjectType.Campfire, 5, false);
		fireScore.oneTimeActivation = false;
		fire.Add<Animation>(a => { a.AddClip(AnimationClip.Create("Stack", 1), "Stack"); a.AddClip(AnimationClip.Create("Light", 1), "Light"); });
		fire.Add<ScoringObjectProgression>(p => {
			p.animationRoot = fire.animation;
			p.progressionParts = new ScoringObjectProgression.ProgressionPart[] {
				new ScoringObjectProgression.ProgressionPart { gameObject = Label("CampfireWood", fire, "Wood stacked").gameObject.Off(), animation = AnimationClip.Create("Stack", 1) },
				new ScoringObjectProgression.ProgressionPart { gameObject = Label("CampfireFlame", fire, "Fire burning").gameObject.Off(), animation = AnimationClip.Create("Light", 1) } };
			p.hideOnComplete = new GameObject[] { Label("CampfireSign", fire, "Build a campfire").gameObject };
		});

		// The soldier: health scaled by its level, a ragdoll, XP on hits.
		GameObject soldier = Thing("Soldier", live, new Vector3(-10, 1, 4));
		soldier.layer = RagdollLayer;   // a ragdoll turns off collisions within its bones' layer
		Body(soldier, true);
		Scoring(soldier, ScoringObjectType.Infantry, 50, false);
		DestroyableObject body = Destroyable(soldier, 10);
		soldier.Add<EntityStats>(e => {
			e.level = 2; e.maxLevel = 4;
			e.minStats = new EntityStats.Stats { health = 10, size = 1, defence = 0 };
			e.maxStats = new EntityStats.Stats { health = 40, size = 1.4f, defence = 0.5f };
		});
		GameObject bone = Thing("SoldierBone", soldier, new Vector3(0, 0.5f, 0), 0.5f);
		bone.layer = RagdollLayer;
		Body(bone, true);
		DestroyableObjectRagdoll ragdoll = soldier.Add<DestroyableObjectRagdoll>(r => r.ragdollBones = new Transform[] { bone.transform });
		soldier.Add<XPDropGenerator>(x => { x.generateOnHit = true; x.xpMin = 1; x.xpMax = 2; });
		Watch(soldier, body, "hp", "Soldier hp {0}");
		Bind(Label("SoldierRagdoll", live), ragdoll, "isDead", "Soldier ragdoll {0}");

		GameObject drum = Thing("OilDrum", live, new Vector3(-11, 1, 2));
		Body(drum, false).useGravity = false;
		Watch(drum, drum.rigidbody, "velocity", "Oil drum velocity {0}");

		GameObject blast = Obj("TrapBlast", live, new Vector3(-10, 1, 3));
		blast.Add<Explosion>(e => { e.damage = 40; e.radius = 3; e.force = 5; e.forceMode = ForceMode.VelocityChange; });
		blast.Off();
		// A flock further left, to hunt by touch.
		for (int i = 0; i < 3; i++)
		{
			GameObject sheep = Thing("FlockSheep" + (i + 1), live, new Vector3(-14 - 2 * i, 1, 0), 1f, true);
			Scoring(sheep, ScoringObjectType.Sheep, 20, true, true);
			Destroyable(sheep, 5, false);
		}

		GameObject wire = Thing("Tripwire", live, new Vector3(-6, 1, 0), 2f, true);
		Scoring(wire, ScoringObjectType.MO_Trap, 10, true);
		wire.Add<ShowHideOnActivate>(s => s.gameObjects = new GameObject[] { blast });
	}

	/// <summary>Right: the shop gate, the bike, the pond.</summary>
	static void Right()
	{
		Scoring(Thing("ShopGate", live, new Vector3(4, 1, 0), 2f, true), ScoringObjectType.Shelter, 10)
			.gameObject.Add<GameplayStateActivator>(g => { g.unlockingStoreItem = BootScene.Items[3]; g.trialStoreItem = (StoreItemTrial)BootScene.Items[2]; });

		GameObject bike = Thing("Bike", null, new Vector3(10, 1, 0), 1.5f);
		Body(bike, true);
		CarControl car = bike.Add<CarControl>();
		BikeController rider = bike.Add<BikeController>(b => { b.showOnBike = Label("BikeRider", bike, "On the bike").gameObject.Off(); b.carComponents = new MonoBehaviour[] { car }; b.steerWithButtons = true; });
		Button("RideBike", bike, "Ride", rider.ActivateBikeMode);
		Button("LeaveBike", bike, "Leave", rider.DeactivateBikeMode);
		Watch(bike, bike.rigidbody, "velocity", "Bike velocity {0}");

		// The pond stands from the load, so its splash cooldown (from its Awake) is over when the log drops in.
		GameObject pond = Obj("Pond", null, new Vector3(14, 1, 10));
		pond.Box(new Vector3(8, 2.2f, 8), true);
		WaterVolume water = pond.Add<WaterVolume>();
		SetField(water, "splashEffect", Prefab("Splash").Add<ParticleSystem>().gameObject);
		SetField(water, "splashSounds", Clips("Splash", 2));
		GameObject log = Thing("DriftLog", live, new Vector3(14, 3, 10));
		// Drops into the pond; its own drag settles it just over the waterline once lifted out.
		Rigidbody logBody = Body(log, false);
		logBody.velocity = new Vector3(0, -2, 0);
		logBody.drag = 3;
		log.Add<FloatInWater>();
		Watch(log, log.transform, "position", "Drift log at {0}");

		GameObject whale = Obj("Whale", live, new Vector3(17, 1, 10));
		whale.Add<WhaleAI>(w => { w.swimAroundPoint = pond.transform; w.swimRadius = 3; w.swimSpeed = 2; w.swimAnimation = AnimationClip.Create("Swim", 2); });
		Watch(whale, whale.transform, "position", "Whale at {0}");
	}

	// The water volume keeps its effect and sounds in serialized private fields (set in the inspector).
	static void SetField(object target, string field, object value)
	{
		target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>The spider on its loop, the boat and the researcher on the nav grid, the helicopter on its path.</summary>
	static void Creatures()
	{
		GameObject spider = Thing("Spider", live, new Vector3(6, 1, 6));
		Body(spider, true);
		Scoring(spider, ScoringObjectType.Spider, 40, false);
		Destroyable(spider, 10);
		spider.Add<SpiderController>(s => { s.walkSpeed = 2; s.turnSpeed = 360; s.walkPoints = new Transform[] { Point("SpiderPoint1", live, new Vector3(9, 1, 6)), Point("SpiderPoint2", live, new Vector3(9, 1, 9)), Point("SpiderPoint3", live, new Vector3(6, 1, 6)) }; });
		Watch(spider, spider.transform, "position", "Spider at {0}");

		GameObject boat = Obj("Boat", live, new Vector3(8, 0, -8));
		boat.Box(Vector3.one * 2).center = Vector3.up;
		Destroyable(boat, 20, false);
		boat.Add<BoatAI>(b => { b.graphIndex = 0; b.swimRange = 10; b.swimSpeed = 3; });
		Watch(boat, boat.transform, "position", "Boat at {0}");

		GameObject man = Obj("Researcher", live, new Vector3(-2.5f, 0, -10));
		man.Box(new Vector3(1, 2, 1)).center = Vector3.up;
		Scoring(man, ScoringObjectType.AI_Researcher, 10, false);
		Destroyable(man, 10);
		PedestrianAI walker = man.Add<PedestrianAI>(p => {
			p.graphIndex = 0; p.wanderRange = 4; p.wanderChance = 0.005f; p.wanderSpeed = 2; p.runSpeed = 4;
			p.animations = Array.ConvertAll((PedestrianAI.BehaviourPattern[])Enum.GetValues(typeof(PedestrianAI.BehaviourPattern)), b => new PedestrianAI.StateAnimation {
				pattern = b, clips = new AnimationClip[] { AnimationClip.Create(b.ToString(), 2) },
				sounds = b == PedestrianAI.BehaviourPattern.Panic ? Clips("Scream", 1) : new AudioClip[0] });
		});
		// Its walking clips (Wander, Panic) step every half second, left leg then right, by animation events to its FootstepGenerator.
		man.Add<FootstepGenerator>(f => { f.footstepSounds = Clips("Step", 2, 0.2f); f.legs = new Transform[] { Point("LeftLeg", man, new Vector3(-0.3f, -1, 0)), Point("RightLeg", man, new Vector3(0.3f, -1, 0)) }; });
		foreach (PedestrianAI.StateAnimation s in walker.animations)
		{
			man.animation.AddClip(s.clips[0], s.clips[0].name);
			if (s.pattern == PedestrianAI.BehaviourPattern.Wander || s.pattern == PedestrianAI.BehaviourPattern.Panic)
				for (int step = 0; step < 4; step++) s.clips[0].AddEvent(new AnimationEvent { time = 0.25f + 0.5f * step, functionName = "OnFootstep", intParameter = 1 << step % 2 });
		}
		Watch(man, walker, "pattern", "Researcher {0}");

		GameObject heli = Thing("Helicopter", live, new Vector3(-10, 8, 10), 3f);
		Scoring(heli, ScoringObjectType.Helicopter, 200, false);
		Destroyable(heli, 30);
		iTweenPath path = heli.Add<iTweenPath>(p => p.nodes = new List<Vector3> { new Vector3(10, 8, 10), new Vector3(10, 8, 20), new Vector3(-10, 8, 20), new Vector3(-10, 8, 10) });
		heli.Add<iTweenPathFollower>(f => { f.pathRef = path; f.followType = iTweenPathFollower.FollowType.Speed; f.followSpeed = 5; });
		Watch(heli, heli.transform, "position", "Helicopter at {0}");
	}

	/// <summary>An enemy prefab: a scoring target with health and a hit collider.</summary>
	static GameObject Enemy(string name, ScoringObjectType type, float hp)
	{
		GameObject e = Prefab(name);
		e.Box(new Vector3(1, 2, 1)).center = Vector3.up;   // standing on its pivot, which spawners put on the ground
		Scoring(e, type, 20, false);
		Destroyable(e, hp, false);
		// Its stats bring a pooled enemy back whole each time it is spawned again.
		e.Add<EntityStats>(x => x.minStats = x.maxStats = new EntityStats.Stats { health = hp, size = 1 });
		return e;
	}

	/// <summary>Sheep, soldiers and waves of raiders on the ground 20-30 away, raptors on the nav grid behind the player.</summary>
	static void Spawners()
	{
		LayerMask groundMask = 1 << GroundLayer;
		GameObject sheep = Enemy("Sheep", ScoringObjectType.Sheep, 5);
		MobSpawner mobs = Comp<MobSpawner>("SheepSpawner", live, s => {
			s.mobPrefabs = new GameObject[] { sheep }; s.maxMobs = 3; s.spawnRadius = 200; s.spawnDistanceMin = 20; s.spawnDistanceMax = 30;
			s.spawnProbability = 0.5f; s.spawnableLayers = groundMask; s.spawnEffect = Prefab("SpawnPuff");
		});
		Watch(mobs.gameObject, mobs, "spawnTotal", "Sheep {0}");

		ZombieSpawner soldiers = Comp<ZombieSpawner>("SoldierSpawner", live, s => {
			s.zombiePrefab = new GameObject[] { Enemy("Infantry", ScoringObjectType.Infantry, 20) }; s.maxZombieAmount = 2;
			s.spawnDistanceMin = 20; s.spawnDistanceMax = 30; s.spawnProbability = 0.3f; s.spawnableLayers = groundMask;
		});
		Watch(soldiers.gameObject, soldiers, "spawnTotal", "Soldiers {0}");

		WaveSpawner wave = Comp<WaveSpawner>("WaveSpawner", live, s => {
			s.zombiePrefab = new GameObject[] { Enemy("Raider", ScoringObjectType.Infantry, 10) }; s.maxZombieAmount = 4;
			s.waveStartSize = 2; s.waveIncreaseAmount = 1; s.waveTimeout = 20; s.waveDelayTimeout = 5;
			s.spawnDistanceMin = 20; s.spawnDistanceMax = 30; s.spawnableLayers = groundMask; s.newWaveSound = Clip("NewWave");
		});
		GameScene.wavePanel.waveSpawner = wave;

		NavAISpawner raptors = Comp<NavAISpawner>("RaptorSpawner", live, s => {
			s.zombiePrefab = new GameObject[] { Enemy("Raptor", ScoringObjectType.AI_Veloceraptor, 10) }; s.maxZombieAmount = 3;
			s.spawnDistanceMin = 15; s.spawnDistanceMax = 25; s.spawnProbability = 0.5f; s.spawnHeading = 0.3f;
			s.graphIndex = 0; s.raycastObstacles = false; s.spawnableLayers = groundMask;
		});
		Watch(raptors.gameObject, raptors, "spawnTotal", "Raptors {0}");
	}

	/// <summary>Scenery that stands from the start: billboard, camera rain, flowers, the state-machine walker.</summary>
	static void Props()
	{
		GameObject sign = Obj("Billboard", null, new Vector3(-2, 2, -2));
		sign.Add<BillboardQuad>();
		Watch(sign, sign.transform, "forward", "Billboard faces {0}");

		GameObject rain = Obj("RainDecoration", null, new Vector3(0, 0, 3));
		rain.Add<CameraDecoration>();
		Watch(rain, rain.transform, "parent", "Rain follows {0}");

		GameObject flowers = Obj("Flowers", null, new Vector3(2, 0, -2));
		flowers.Add<RandomizeGameObject>(r => r.gameObjects = new GameObject[] {
			Label("RedFlowers", flowers, "Red flowers").gameObject.Off(), Label("BlueFlowers", flowers, "Blue flowers").gameObject.Off(), Label("WhiteFlowers", flowers, "White flowers").gameObject.Off() });

		// The state-machine actions: the guard's controller is switched off, the walker follows its path
		// while its animator state is read, and the main camera is fetched.
		GameObject guard = Obj("Guard", null, new Vector3(-3, 1, 6));
		Watch(guard, guard.Add<CharacterController>(), "enabled", "Guard controller {0}");
		GameObject walkerGo = Obj("Walker", null, new Vector3(3, 1, 6));
		walkerGo.Add<CharacterController>();
		walkerGo.Add<Animator>().Play("Walk");
		Watch(walkerGo, walkerGo.transform, "position", "Walker at {0}");
		GetPlayingState state = new GetPlayingState { gameObject = Param(walkerGo), layer = new IntParameter(), store = new IntParameter(), everyFrame = true };
		GetMainCamera camera = new GetMainCamera { store = new ObjectParameter() };
		GameObject machine = Obj("StateMachine");
		Bind(Label("WalkerStateWatch", machine), machine.Add<WatchedValue>(v => v.read = () => state.store.Value), "value", "Walker state {0}");
		Bind(Label("MainCameraWatch", machine), machine.Add<WatchedValue>(v => v.read = () => camera.store.Value), "value", "Main camera {0}");
		machine.Add<ActionRunner>(r => r.actions = new List<StateAction> {
			new Disable { gameObject = Param(guard) },
			new FollowPath { gameObject = Param(walkerGo), path = new ListParameter { Value = new List<object> { new Vector3(3, 1, 10), new Vector3(8, 1, 10), new Vector3(8, 1, 6) } },
				speed = new FloatParameter { Value = 1 }, turnSpeed = new FloatParameter { Value = 5 }, threshold = new FloatParameter { Value = 0.5f } },
			state, camera });
	}

	static ObjectParameter Param(GameObject go)
	{
		return new ObjectParameter { Value = go };
	}
}

/// <summary>A value that no component holds (a state-machine parameter), for a watch label.</summary>
public class WatchedValue : MonoBehaviour
{
	public Func<object> read;
	object value { get { return read(); } }
}
