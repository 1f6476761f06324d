/*
 * Builds the boot level's object tree in code: one GameRoot holding a GameManager and the store,
 * sound, ads, UI, leaderboard and notification managers, then fills the GameManager with missions,
 * players, achievements, unlock bindings, a spawn pool and the XP ball prefab. Small factory
 * helpers create each piece and set its fields through setup callbacks, and prefab builders put
 * together the player, its weapons, projectiles, explosions and popups. The store section must
 * come first, because Items, set there, is read by the purchase popup builder and later by
 * MenuScene, which picks store items by their index in that array. ResetPrefs is read once, when
 * Build runs.
 */
using UnityEngine;
using brisaVik.Weapons;
using PathologicalGames;
using static SceneKit;

/// <summary>
/// Level 0, the boot scene: the GameRoot object with its managers and their data (missions and tasks,
/// players and their prefabs, achievements, store items, unlockable items, spawn pool, XP ball).
/// Task targets, for the world's objects: Mission01 GenericSmall x2 then Barrel x1, Mission02 Sheep x3,
/// Mission03 Infantry x3 then Tank x1 (map 1); Mission04 Spider x2, Mission05 AI_Veloceraptor x3,
/// Mission06 Helicopter x1 (map 2). Achievements step on Sheep/Cow/Chicken, Barrel/Box, XP, and level-ups.
/// </summary>
public static class BootScene
{
	/// <summary>
	/// Runs top to bottom with no checks; each manager is created and then stored on gameRoot or
	/// game, so later steps such as the popup and the unlock bindings can reuse objects made before
	/// them.
	/// </summary>
	public static void Build()
	{
		GameObject root = Obj("GameRoot");
		// ResetPrefs is copied here, so setting it after Build has run has no effect on this
		// GameRoot.
		GameRoot gameRoot = root.Add<GameRoot>(r => r.resetPrefs = ResetPrefs);
		GameManager game = root.Add<GameManager>();
		gameRoot.game = game;

		// store first: the unlockable items, the popup icons and the menu's buttons point at its items
		StoreManager store = Comp<StoreManager>("StoreManager", root);
		// Each item is paired with an IAP component by its kind: UnlockAbility on the three
		// one-time items, RefillEnergy on the two consumables.
		StoreItem rocket = Item(store, "RocketLauncher", "Rocket launcher", Config.IAP_Rocket, false, StoreItem.ItemType.OneTime);
		rocket.gameObject.Add<IAP.UnlockAbility>();
		StoreItem homing = Item(store, "HomingRockets", "Homing rockets", Config.IAP_Homing, false, StoreItem.ItemType.OneTime);
		homing.gameObject.Add<IAP.UnlockAbility>();
		// The unlimited-energy item is a StoreItemTrial with a 60 second trial period, so it is
		// built with Obj and Add rather than Item. The generic Fill then gives it the same fields
		// and returns it still typed as StoreItemTrial.
		StoreItemTrial unlim = Obj("UnlimitedEnergy", store.gameObject).Add<StoreItemTrial>(t => t.trialPeriod = 60f);
		Fill(unlim, "Unlimited energy", Config.IAP_Unlim, false, StoreItem.ItemType.Consumable);
		unlim.gameObject.Add<IAP.RefillEnergy>();
		StoreItem map2 = Item(store, "Map2", "Map 2", Config.IAP_Map2, false, StoreItem.ItemType.OneTime);
		map2.gameObject.Add<IAP.UnlockAbility>();
		// Only the energy refill is marked virtual, and its id is a literal rather than a Config
		// constant.
		StoreItem refill = Item(store, "EnergyRefill", "Energy refill", "energy.refill", true, StoreItem.ItemType.Consumable);
		refill.gameObject.Add<IAP.RefillEnergy>();
		// The array order is relied on elsewhere: MenuScene reads index 0 as the rocket, 3 as map
		// 2 and 4 as the refill, so inserting or reordering items shifts those picks.
		store._items = new StoreItem[] { rocket, homing, unlim, map2, refill };
		gameRoot.store = store;
		// Items must be set before the UIManager below is created, since PurchasePopupPrefab maps
		// over it; if it were still null, Array.ConvertAll would throw ArgumentNullException.
		Items = store._items;

		gameRoot.sound = root.Add<SoundManager>(s => {
			s.musicClips = new AudioClip[] { Clip("MenuTheme", 90), Clip("Ambient", 30), Clip("Track1", 60), Clip("Track2", 60), Clip("Track3", 60), Clip("Track4", 60), Clip("Track5", 60) };
			s.musicAutoPlay = false;
			s.levelupSound = Clip("Levelup");
			s.defaultCollisionSound = Clip("Thud", 0.3f);
			// One material binding: a PhysicMaterial named Metal, with two hit clips.
			s.soundBinding = new SoundManager.MaterialSound[] { new SoundManager.MaterialSound { material = new PhysicMaterial { name = "Metal" }, sounds = Clips("MetalHit", 2, 0.3f) } };
			s.scoringObjectBinding = new SoundManager.ScoringObjectSounds[] {
				new SoundManager.ScoringObjectSounds { scoringObject = ScoringObjectType.XP, sounds = Clips("XPPickup", 1, 0.2f) },
				new SoundManager.ScoringObjectSounds { scoringObject = ScoringObjectType.Barrel, sounds = Clips("Blast", 2) } };
		});
		gameRoot.adsManager = Comp<AdsManager>("AdsManager", root);
		gameRoot.ui = Comp<UIManager>("UIManager", root, u => {
			u.purchasePopupPrefab = PurchasePopupPrefab();
			u.marker3DPrefab = Prefab("Marker").Add<Marker3D>();
			u.hintBoxPrefab = HintBoxPrefab();
		});
		gameRoot.scores = Comp<LeaderboardManager>("LeaderboardManager", root, l => l.mapHighscores = new LeaderboardManager.MapHighscoreBinding[] {
			new LeaderboardManager.MapHighscoreBinding { mapType = GameManager.MapType.Map1_Island, leaderboardId = "map1_score" },
			new LeaderboardManager.MapHighscoreBinding { mapType = GameManager.MapType.Map2, leaderboardId = "map2_score" } });
		gameRoot.notifications = Comp<NotificationManager>("NotificationManager", root);

		// the game's data
		GameObject missions = Obj("Missions", root);
		// Each mission passes its TaskMakers to MissionObj, which builds the tasks as its children
		// in the listed order. The first three missions are on map 1 and the last three on map 2,
		// and their labels number them 1 to 3 within each map.
		game.missions = new Mission[] {
			MissionObj(missions, GameManager.MissionKeys.Mission01, GameManager.MapType.Map1_Island, "1", "Supply run", "", 0.35f, 600, GameManager.WeaponType.Pistol1, GameManager.WeaponType.Machete,
				TaskObj(ScoringObjectType.GenericSmall, 2, "Collect 2 supply crates", "Walk into the crates to pick them up."),
				TaskObj(ScoringObjectType.Barrel, 1, "Blow up the fuel barrel", "")),
			MissionObj(missions, GameManager.MissionKeys.Mission02, GameManager.MapType.Map1_Island, "2", "Hungry camp", "", 0.5f, 900, GameManager.WeaponType.Rifle, GameManager.WeaponType.Machete,
				TaskObj(ScoringObjectType.Sheep, 3, "Hunt 3 sheep", "")),
			MissionObj(missions, GameManager.MissionKeys.Mission03, GameManager.MapType.Map1_Island, "3", "Outpost", "Clear the outpost of soldiers, then destroy their tank.", 0.8f, 1200, GameManager.WeaponType.Shotgun, GameManager.WeaponType.Machete,
				TaskObj(ScoringObjectType.Infantry, 3, "Defeat 3 soldiers", ""),
				TaskObj(ScoringObjectType.Tank, 1, "Destroy the tank", "")),
			MissionObj(missions, GameManager.MissionKeys.Mission04, GameManager.MapType.Map2, "1", "Web", "", 0.3f, 600, GameManager.WeaponType.Rifle, GameManager.WeaponType.Machete,
				TaskObj(ScoringObjectType.Spider, 2, "Kill 2 spiders", "")),
			MissionObj(missions, GameManager.MissionKeys.Mission05, GameManager.MapType.Map2, "2", "Raptors", "", 0.6f, 900, GameManager.WeaponType.Shotgun, GameManager.WeaponType.Machete,
				TaskObj(ScoringObjectType.AI_Veloceraptor, 3, "Hunt 3 raptors", "")),
			MissionObj(missions, GameManager.MissionKeys.Mission06, GameManager.MapType.Map2, "3", "Air raid", "", 0.9f, 1200, GameManager.WeaponType.Rifle, GameManager.WeaponType.Pistol1,
				TaskObj(ScoringObjectType.Helicopter, 1, "Down the helicopter", "")),
		};

		GameObject players = Obj("Players", root);
		// Mercenary gets 4 hearts and speed 5 to 8, Ranger 3 hearts and speed 6 to 10; PlayerObj
		// turns hearts into minimum health at five per heart.
		game.players = new PlayerData[] {
			PlayerObj(players, GameManager.PlayerType.Mercenary, "Mercenary", "Mercenary: tough and strong", 4f, 5f, 8f),
			PlayerObj(players, GameManager.PlayerType.Ranger, "Ranger", "Ranger: light and fast", 3f, 6f, 10f),
		};

		GameObject achievements = Obj("Achievements", root);
		// Each count is the target for its achievement: 10 for any of sheep, cow or chicken, 5 for
		// barrel or box, 50 XP, and 5 level-ups. Only the last achievement uses
		// LevelupAchievement.
		game.achievements = new Achievement[] {
			AchievementObj<Achievement>(achievements, "Hunter", Achievement.AchievementType.Achievement1, PlayerPrefsExt.PrefKeys.Achievement1, 10, ScoringObjectType.Sheep, ScoringObjectType.Cow, ScoringObjectType.Chicken),
			AchievementObj<Achievement>(achievements, "Demolition", Achievement.AchievementType.Achievement2, PlayerPrefsExt.PrefKeys.Achievement2, 5, ScoringObjectType.Barrel, ScoringObjectType.Box),
			AchievementObj<Achievement>(achievements, "Collector", Achievement.AchievementType.Achievement3, PlayerPrefsExt.PrefKeys.Achievement3, 50, ScoringObjectType.XP),
			AchievementObj<LevelupAchievement>(achievements, "Veteran", Achievement.AchievementType.Achievement4, PlayerPrefsExt.PrefKeys.Achievement4, 5, ScoringObjectType.Levelup),
		};

		// The bindings reference the same StoreItem objects created above, so the Map2 ability
		// points at the map2 item that MenuScene later reads as Items[3].
		game.unlockableItems = new GameManager.UnlockableItemBinding[] {
			new GameManager.UnlockableItemBinding { mapType = GameManager.MapType.Map1_Island, ability = GameManager.PlayerAbilities.ExtraHealth1, item = rocket },
			new GameManager.UnlockableItemBinding { mapType = GameManager.MapType.Map2, ability = GameManager.PlayerAbilities.ExtraHealth2, item = homing },
			new GameManager.UnlockableItemBinding { mapType = GameManager.MapType.Map2, ability = GameManager.PlayerAbilities.Map2, item = map2 },
		};

		game.defaultSpawnPool = Comp<SpawnPool>("SpawnPool", root);
		game.xpBallPrefab = XPBallPrefab();

		// the debug overlay keeps itself across loads
		GameObject hud = Obj("DebugHUD", null, new Vector3(0, -10000, 0));
		hud.Add<UILabel>();
		hud.Add<DebugHUD>();
	}

	/// <summary>GameRoot's debug switch: wipe every pref at boot (tests set it before GameHost.Start).</summary>
	public static bool ResetPrefs;

	/// <summary>The store items, for the menu's buttons: rocket, homing, unlimited (trial), map 2, energy refill.</summary>
	public static StoreItem[] Items;

	static StoreItem Item(StoreManager store, string name, string label, string id, bool isVirtual, StoreItem.ItemType type)
	{
		// Creates the item as a child of the store object and hands it to Fill; the name becomes
		// the GameObject's name, e.g. RocketLauncher.
		return Fill(Comp<StoreItem>(name, store.gameObject), label, id, isVirtual, type);
	}

	/// <summary>
	/// Writes one id into both the free and the pro item id and leaves the discount id empty. It is
	/// generic so that a StoreItemTrial passed in comes back as a StoreItemTrial.
	/// </summary>
	static T Fill<T>(T item, string label, string id, bool isVirtual, StoreItem.ItemType type) where T : StoreItem
	{
		item.label = label;
		item.itemIdFree = id;
		item.itemIdPro = id;
		item.discountId = string.Empty;
		item.isVirtual = isVirtual;
		item.itemType = type;
		return item;
	}

	// a task as a child of its mission (made when the mission is)
	delegate Task TaskMaker(GameObject mission);

	static TaskMaker TaskObj(ScoringObjectType target, int amount, string label, string hint)
	{
		// Returns a deferred builder, because each task has to be created under its mission, and
		// the mission object does not exist yet when the TaskObj calls are evaluated as arguments.
		// The task object is named after its target, e.g. TaskBarrel.
		return m => Comp<Task>("Task" + target, m, t => { t.targetType = target; t.amount = amount; t.taskLabel = label; t.hintText = hint; });
	}

	static Mission MissionObj(GameObject parent, GameManager.MissionKeys key, GameManager.MapType map, string label, string title, string info, float daytime, int maxScore, GameManager.WeaponType primary, GameManager.WeaponType secondary, params TaskMaker[] tasks)
	{
		// The mission object is named after its key, e.g. Mission03, and every mission is of type
		// Normal.
		Mission m = Comp<Mission>(key.ToString(), parent, x => {
			x.missionKey = key; x.mapType = map; x.missionType = Mission.MissionType.Normal; x.label = label; x.title = title; x.info = info;
			x.daytime = daytime; x.maxScore = maxScore; x.primaryWeapon = primary; x.secondaryWeapon = secondary;
		});
		// The tasks are built only now that m exists, one per maker in argument order; with no
		// makers the result is an empty array.
		m.tasks = System.Array.ConvertAll(tasks, t => t(m.gameObject));
		return m;
	}

	static T AchievementObj<T>(GameObject parent, string name, Achievement.AchievementType type, PlayerPrefsExt.PrefKeys key, int count, params ScoringObjectType[] types) where T : Achievement
	{
		// Android and iOS share one free id, derived from the name, e.g. Hunter gives ach_hunter.
		// The params array of scoring types is stored as it is given.
		return Comp<T>(name, parent, a => { a.displayName = name; a.type = type; a.linkedPrefKey = key; a.count = count; a.scoringObjects = types; a.androidIDFree = a.iOSIDFree = "ach_" + name.ToLower(); });
	}

	static EntityStats.Stats Stats(float power, float defence, float speed, float size, float health)
	{
		// Turn speed is fixed at 180 for every stats set; only the other five values vary.
		return new EntityStats.Stats { power = power, defence = defence, moveSpeed = speed, turnSpeed = 180f, size = size, health = health };
	}

	static PlayerData PlayerObj(GameObject parent, GameManager.PlayerType type, string name, string labelLong, float hearts, float speedMin, float speedMax)
	{
		return Comp<PlayerData>(name, parent, p => {
			p.playerType = type; p.labelLong = labelLong; p.health = hearts;
			// Minimum health is hearts times five, e.g. 4 hearts gives 20 and 3 gives 15. Maximum
			// health is Config.MaxHealth times five for both players.
			p.minStats = Stats(1f, 0.1f, speedMin, 1f, hearts * 5f);
			p.maxStats = Stats(5f, 0.5f, speedMax, 1.3f, Config.MaxHealth * 5f);
			// Each player gets its own prefab named after it, e.g. RangerPlayer.
			p.playerPrefab = PlayerPrefab(name);
		});
	}

	// the player: body, health, action activator, and the four weapons under it (the ranger's with rockets and a rush)
	static Player PlayerPrefab(string name)
	{
		GameObject p = Prefab(name + "Player");
		p.tag = Config.PlayerTag;
		// Layer 8 marks the player so that the masks below can leave it out.
		p.layer = PlayerLayer;
		p.Box(new Vector3(1, 2, 1));
		p.Add<Rigidbody>();
		p.Add<AudioSource>();
		// The damage listener is pointed at this body's DestroyableObject, which has 20 hit
		// points.
		DestroyableObject body = p.Add<DestroyableObject>(d => d.totalHp = 20f);
		p.Add<DamageListener>(l => l.destroyable = body);
		Player player = p.Add<Player>();
		// ~(1 << 8) sets every layer bit except the player's, so the activator, with its 3 unit
		// range, ignores the player's own layer.
		p.Add<ScoringObjectActivator>(a => { a.layerMask = ~(1 << PlayerLayer); a.activationRange = 3f; });
		// Bullets do 10 damage at speed 40. The slug does 25 at speed 0 with an explosion, since
		// the rifle that fires it is an InstantRangedWeapon. Only the player named Ranger gets a
		// seeking rocket, and with it the rocket launcher and the rush.
		VeteranController v = Arm(p, Projectile(name + "Bullet", 10f, 40f, 0.2f, null), Projectile(name + "Slug", 25f, 0f, 1f, ExplosionPrefab(name + "Blast")),
			name == "Ranger" ? Projectile(name + "Rocket", 10f, 20f, 0.3f, ExplosionPrefab(name + "RocketBlast"), true) : null);
		// The crosshair moves itself to where the ranged weapon aims, so it sits on a child of the player.
		v.crosshair = Obj("Crosshair", p).Add<WeaponCrosshair>();
		// The marker is a separate prefab, not a child of the player, with a start distance of 0.
		v.crosshairMarker = Prefab(name + "CrosshairMarker").Add<UISprite>().gameObject.Add<Marker3D>(m => m.startDistance = 0);
		v.crosshairVictims = ~(1 << PlayerLayer);
		v.crosshairSprite = "Crosshair";
		v.crosshairLockedSprite = "CrosshairLocked";
		return player;
	}

	public const int PlayerLayer = 8;

	/// <summary>The four weapons under a "Weapons" child (Pistol, Rifle, Shotgun, Machete) and the VeteranController bound to them.
	/// Given rockets, a rocket launcher takes the pistol's place and a rush (10 units ahead) the machete's.</summary>
	public static VeteranController Arm(GameObject p, ProjectileBase bullet, ProjectileBase slug, ProjectileBase rocket = null)
	{
		// All weapons sit under one Weapons child, offset right, up and forward from the owner.
		GameObject hand = Obj("Weapons", p, new Vector3(0.4f, 0.5f, 0.5f));
		// With a rocket, the Pistol1 slot holds a RocketLauncher with 4 rounds and a 1 s cooldown;
		// otherwise it holds a Pistol with 12 rounds and a 0.3 s cooldown.
		RangedWeapon pistol = rocket != null ? Weapon<RangedWeapon>(hand, p, "RocketLauncher", 30f, 4, w => { w.projectilePrefab = rocket; w.cooldownTime = 1f; })
			: Weapon<RangedWeapon>(hand, p, "Pistol", 30f, 12, w => { w.projectilePrefab = bullet; w.cooldownTime = 0.3f; });
		InstantRangedWeapon rifle = Weapon<InstantRangedWeapon>(hand, p, "Rifle", 60f, 30, w => { w.projectilePrefab = slug; w.raycastMask = ~(1 << PlayerLayer); w.delayTime = 0.05f; });
		// The shotgun reuses the bullet prefab and fires five per shot.
		RangedWeapon shotgun = Weapon<RangedWeapon>(hand, p, "Shotgun", 20f, 8, w => { w.projectilePrefab = bullet; w.bulletsPerShot = 5; w.recoil = new Vector3(5, 5, 0); w.cooldownTime = 0.6f; });
		// The cast to AbstractWeapon gives both branches of the conditional one type.
		AbstractWeapon machete = rocket != null ? Weapon<RushAttack>(hand, p, "Rush", 2f, 0, w => { w.hitCollider = w.gameObject.Box(Vector3.one, true); w.damage = 20f; w.cooldownTime = 1.2f; w.rushDelay = 0.2f; })
			: (AbstractWeapon)Weapon<MeleeWeapon>(hand, p, "Machete", 2f, 0, w => w.attacks = new MeleeWeapon.WeaponAttackPoint[] { new MeleeWeapon.WeaponAttackPoint { time = 0.1f, damage = 20f, distance = 2f } });
		// The binding order fixes which weapon answers each WeaponType; the Pistol1 and Machete
		// slots hold whichever weapon replaced them.
		return p.Add<VeteranController>(v => v.weapons = new VeteranController.WeaponBinding[] {
			new VeteranController.WeaponBinding { weaponType = GameManager.WeaponType.Pistol1, weapon = pistol },
			new VeteranController.WeaponBinding { weaponType = GameManager.WeaponType.Rifle, weapon = rifle },
			new VeteranController.WeaponBinding { weaponType = GameManager.WeaponType.Shotgun, weapon = shotgun },
			new VeteranController.WeaponBinding { weaponType = GameManager.WeaponType.Machete, weapon = machete } });
	}

	static T Weapon<T>(GameObject hand, GameObject owner, string name, float range, int ammo, System.Action<T> set) where T : AbstractWeapon
	{
		// Ammo starts full. Only RangedWeapon instances get a muzzle 0.5 units ahead as their
		// single launch point. Fire sounds are named after the weapon, e.g. ShotgunShot.
		T w = Comp<T>(name, hand, x => { x.range = range; if (x is RangedWeapon) ((RangedWeapon)(object)x).launchPoints = new Transform[] { Obj(name + "Muzzle", x.gameObject, new Vector3(0, 0, 0.5f)).transform }; x.maxAmmo = ammo; x.ammo = ammo; x.weaponOwner = owner; x.fireSounds = Clips(name + "Shot", 1, 0.3f); x.emptyClipSound = Clip("Empty", 0.2f); });
		set(w);
		return w;
	}

	// a seeker with no target (it seeks only the player, as an enemy's shot) flies straight
	static ProjectileBase Projectile(string name, float damage, float speed, float radius, GameObject dieEffect, bool seeker = false)
	{
		GameObject b = Prefab(name);
		b.tag = Config.ProjectileTag;
		b.Add<SphereCollider>(c => c.radius = radius);
		// Kinematic, so the rigidbody is not pushed by physics forces.
		b.Add<Rigidbody>(r => r.isKinematic = true);
		// Every projectile lives 2 s, and the same setup is applied whichever component type is
		// added.
		System.Action<ProjectileBase> set = x => { x.damage = damage; x.flySpeed = speed; x.lifeTime = 2f; x.dieEffectPrefab = dieEffect; };
		return seeker ? b.Add<SeekerProjectile>(set) : b.Add<ProjectileBase>(set);
	}

	static GameObject ExplosionPrefab(string name)
	{
		GameObject e = Prefab(name);
		// Every explosion prefab shares these values: 15 damage in a 3 unit radius with force 5.
		e.Add<Explosion>(x => { x.damage = 15f; x.radius = 3f; x.force = 5f; });
		return e;
	}

	static XPBall XPBallPrefab()
	{
		GameObject b = Prefab("XPBall");
		b.Add<SphereCollider>(c => c.radius = 0.3f);
		// The ball scores 1 XP on touch and is destroyed when activated.
		b.Add<ScoringObject>(s => { s.objectType = ScoringObjectType.XP; s.score = 1; s.activateOnTouch = true; s.destroyOnActivate = true; });
		// Pickable after 0.5 s, drawn to the player from 1 s, gone unpicked after 8 s.
		return b.Add<XPBall>(x => { x.randomDirection = new Vector3(1, 0, 1); x.randomForce = 4f; x.randomColors = new Color[] { Color.yellow, Color.cyan }; x.pickupTimeout = 0.5f; x.aliveTimeout = 1f; x.lifeTime = 8f; });
	}

	static PurchasePopup PurchasePopupPrefab()
	{
		GameObject p = Prefab("PurchasePopup");
		PurchasePopup popup = p.Add<PurchasePopup>();
		popup.productListProgress = Label("ProductListProgress", p, "Connecting to the store...").gameObject;
		popup.productListFail = Label("ProductListFail", p, "The store is not available").gameObject;
		popup.purchaseButton = Button("PurchaseButton", p, "Buy");
		popup.productLabel = Label("ProductLabel", p);
		popup.freeMarker = Label("FreeMarker", p, "FREE").gameObject;
		Button("ClosePurchaseButton", p, "Close", popup.Hide);
		// One icon per store item, named after the item and showing its label in brackets, e.g.
		// RocketLauncherIcon showing [Rocket launcher]. Items must be set before this runs.
		popup.iconBinding = System.Array.ConvertAll(Items, i => new PurchasePopup.ProductIconBinding { item = i, icon = Label(i.name + "Icon", p, "[" + i.label + "]").gameObject });
		return popup;
	}

	static HintBox HintBoxPrefab()
	{
		GameObject h = Prefab("HintBox");
		HintBox box = h.Add<HintBox>(b => { b.showTweenGroup = 0; });
		box.titleLabel = Label("HintTitle", h);
		box.hintLabel = Label("HintText", h);
		Tween(h, 0.3f);
		Button("HintCloseButton", h, "OK", box.OnHintClose);
		return box;
	}
}
