/*
 * Builds the menu level in code: a camera, a 3D set with a sky, two hero models, an armed soldier
 * and six mission markers, then a MenuState whose screens are panels under one UI root. Screens
 * are linked by prevScreen and by buttons whose callbacks hide one screen and show the next, or
 * call into MenuState. Build sets the static state and ui fields early, and the Screen and Episode
 * helpers read them, so those helpers work only after that point. Store items come from
 * BootScene.Items by index, so BootScene.Build must have run first.
 */
using UnityEngine;
using brisaVik.BundleEditor;
using static SceneKit;

/// <summary>
/// Level 1, the menu: camera, the 3D set (sky, heroes, soldier model, mission markers) and the MenuState with its
/// screens. Flow: TitleScreen -PlayButton-> LevelSelectScreen (map tabs, mission list, loot) -MissionNButton->
/// WeaponSelectScreen -StartMissionButton-> LoadingScreen -> game. From the level select, PlayerButton opens the
/// PlayerSelectScreen (PlayerOkButton returns) and MapViewButton the 3D MissionSelectScreen (PlayMissionButton goes
/// on to the weapons, MapBackButton returns). BackButtons go to the screen's prevScreen.
/// </summary>
public static class MenuScene
{
	/// <summary>
	/// Set by Build; Episode wires its buttons to this state.
	/// </summary>
	static MenuState state;
	/// <summary>
	/// The UI root that Screen&lt;T&gt; places every menu screen under.
	/// </summary>
	static GameObject ui;

	public static void Build()
	{
		GameObject cam = Obj("Main Camera", null, new Vector3(0, 5, -20));
		cam.tag = "MainCamera";
		cam.Add<Camera>();
		cam.Add<AudioListener>();

		// the 3D set
		MobileSkySystem sky = Sky();
		// The heroes, the armory and the markers are placed far apart from one another in the
		// scene.
		GameObject heroes = Obj("CharacterSelectGroup", null, new Vector3(-50, 0, 0));
		LevelData.PlayerBinding[] bindings = {
			Hero(heroes, GameManager.PlayerType.Mercenary, "MercenaryModel", -2f),
			Hero(heroes, GameManager.PlayerType.Ranger, "RangerModel", 2f) };
		GameObject armory = Obj("WeaponSelectGroup", null, new Vector3(50, 0, 0));
		GameObject soldier = Obj("MenuSoldier", armory);
		soldier.Box(new Vector3(1, 2, 1));
		// Arm gets no projectiles or rocket, so the soldier holds the standard four weapons for
		// display, with no rocket launcher or rush.
		VeteranController model = BootScene.Arm(soldier, null, null);
		GameObject markers = Obj("MissionMarkers", null, new Vector3(200, 0, 200));
		// The array size sets how many markers and mission keys are made, counting up from
		// Mission01.
		MissionMarkerLink[] places = new MissionMarkerLink[6];
		for (int i = 0; i < places.Length; i++)
		{
			// Enum arithmetic: the key is Mission01's value plus i. It is declared inside the
			// loop, so each lambda below captures its own key.
			GameManager.MissionKeys key = GameManager.MissionKeys.Mission01 + i;
			places[i] = Comp<MissionMarkerLink>("Marker" + key, markers, m => { m.missionKey = key; m.spawnRadius = 30f; });
			// Two rows of three: x is -60, 0 or 60 from i % 3, and z is -40 for the first row and
			// 40 for the second, e.g. i = 4 lands at (0, 0, 40).
			places[i].transform.localPosition = new Vector3((i % 3) * 60 - 60, 0, (i / 3) * 80 - 40);
		}
		GameObject scenery = Obj("MenuScenery", null);

		// the state and its UI
		state = Comp<MenuState>("MenuState", null);
		ui = UI("UI Root").gameObject;
		// MenuState keeps the UIRoot component of that root.
		state.stateUI = ui.GetComponent<UIRoot>();

		TitleScreenMode title = Screen<TitleScreenMode>("TitleScreen", null);
		title.cameraPoint = Obj("TitleCameraPoint", null, new Vector3(0, 8, -30)).transform;
		// The second argument becomes prevScreen: level select goes back to the title, while
		// weapons, player select and the 3D map go back to level select; loading and settings have
		// none.
		MissionPanel levels = Screen<MissionPanel>("LevelSelectScreen", title);
		WeaponSelectMode weapons = Screen<WeaponSelectMode>("WeaponSelectScreen", levels);
		MenuPanel loading = Screen<MenuPanel>("LoadingScreen", null);
		MenuPanel settings = Screen<MenuPanel>("SettingsPopup", null);
		PlayerSelectMode players = Screen<PlayerSelectMode>("PlayerSelectScreen", levels);
		MissionSelectMode select3D = Screen<MissionSelectMode>("MissionSelectScreen", levels);
		state.titleScreen = title;
		state.levelSelectScreen = levels;
		state.loadingScreen = loading;
		state.settingsPopup = settings;
		state.weaponSelect = weapons;

		// The indexes follow BootScene's array order: 0 rocket, 1 homing, 3 map 2, 4 refill; the
		// trial at index 2 is not picked here.
		StoreItem[] items = BootScene.Items;
		StoreItem rocket = items[0], homing = items[1], map2 = items[3], refill = items[4];

		// title: play, settings, scores, video, energy, platform switches
		GameObject t = title.gameObject;
		Label("TitleLabel", t, "HUNTING GAME");
		UIButton play = Button("PlayButton", t, "Play", state.OnPlayPressed);
		// The play button carries an energy lock whose icon group is a No energy label under the
		// button.
		play.gameObject.Add<UIButtonEnergyLocked>(l => l.energyIconGroup = Label("PlayEnergyIcon", play.gameObject, "No energy").gameObject);
		Button("SettingsButton", t, "Settings", state.ShowSettingsPopup);
		Button("HighscoreButton", t, "Leaderboard", state.OnHighscorePressed);
		Button("AchievementsButton", t, "Achievements", state.ShowAchievementUI);
		Button("WatchVideoButton", t, "Watch video: +25 XP", state.OnWatchVideo);
		Platforms(Obj("PlatformInfo", t));

		// the energy bar over every screen
		GameObject e = Panel("EnergyPanel", ui).gameObject;
		Bind(Label("EnergyLabel", e), state, "energyLabel", "Energy {0}");
		Bind(Label("RechargeTimer", e), state, "rechargeTimer", "Next energy in {0}");
		// One button on the energy panel, shared with the level select as its
		// purchaseEnergyButton, and given maxPurchaseEnergy 9.
		UIButton refillButton = Clickable<PurchaseStoreItemButton>("RefillEnergyButton", e, b => b.storeItem = refill, "Refill energy").GetComponent<UIButton>();
		refillButton.gameObject.Add<PurchaseEnergyButton>(b => b.maxPurchaseEnergy = 9f);

		// level select: map tabs with scores, the mission list and the map's loot
		GameObject l = levels.gameObject;
		levels.titleLabel = Label("LevelSelectTitle", l, "Select a mission");
		// Two pages: map 1's is shown and map 2's starts switched off, and the tab callbacks below
		// switch between them.
		MissionTabs tabs = Comp<MissionTabs>("MapTabs", l, m => m.pages = new GameObject[] { Label("Map1Page", l, "Island").gameObject, Label("Map2Page", l, "Map 2").gameObject.Off() });
		// Map 1 needs no ability or store item; map 2 is tied to the Map2 ability and the map2
		// item.
		Episode(l, "Map1Button", GameManager.MapType.Map1_Island, GameManager.PlayerAbilities.None, null, tabs.ShowPageMap1);
		Episode(l, "Map2Button", GameManager.MapType.Map2, GameManager.PlayerAbilities.Map2, map2, tabs.ShowPageMap2);
		// When the map2 item is processed as bought, the map 2 page is shown.
		Comp<StoreItemProcessor>("StoreItemProcessor", l, x => x.storeItemActions = new StoreItemProcessor.StoreItemBinding[] {
			new StoreItemProcessor.StoreItemBinding { item = map2, purchaseDelegate = new EventDelegate(tabs.ShowPageMap2) } });
		GameObject owned = Label("Map2OwnedLabel", l, "Map 2 owned").gameObject;
		// Hidden once unlocked, when the owned label shows instead; nothing extra shows while
		// locked.
		Clickable<UnlockByStore>("UnlockMap2Button", l, u => { u.unlockingStoreItem = map2; u.hideWhenUnlocked = true;
			u.showWhenLocked = new GameObject[0]; u.showWhenUnlocked = new GameObject[] { owned }; u.fadeOutWhenLocked = new UIWidget[0]; }, "Unlock map 2");
		// By the format, {0} takes the score and {1} the rank.
		Label("Map1Highscore", l).gameObject.Add<HighscoreLabel>(h => { h.mapType = GameManager.MapType.Map1_Island; h.format = "Island best {0}, rank {1}"; });
		// Three list buttons, each starting with key Mission01 and manual refresh; a click goes on
		// to weapon select.
		levels.missionButtons = new MissionButton[3];
		for (int i = 0; i < 3; i++)
			levels.missionButtons[i] = MissionButtonObj(l, "Mission" + (i + 1) + "Button", true, state.OnReturnToWeaponSelect);
		levels.regalPanel = Regal(l);
		levels.unlockRegalButton = Clickable<PurchaseStoreItemButton>("UnlockLootButton", l, b => b.storeItem = rocket, "Get the loot now");
		levels.purchaseEnergyButton = refillButton;
		// Two callbacks, in order: hide this screen, then show the next.
		Button("PlayerButton", l, "Hero", levels.Hide, players.Show);
		Button("MapViewButton", l, "Map", levels.Hide, select3D.Show);
		Button("LevelBackButton", l, "Back", state.OnBackPressed);

		// player select
		GameObject p = players.gameObject;
		players.players = bindings;
		players.characterSelectGroup = heroes;
		players.skySystem = sky;
		players.playerStats = StatPanel("PlayerStatPanel", p);
		Label("LevelProgressLabel", p).gameObject.Add<LevelProgressLabel>(x => x.format = "Level {0} of {1}");
		Button("PrevPlayerButton", p, "<", players.PrevPlayer);
		Button("NextPlayerButton", p, ">", players.NextPlayer);
		Button("PlayerOkButton", p, "OK", players.Hide, state.OnPlayerSelected);

		// 3D mission select: a button over each marker, the info panel
		GameObject s = select3D.gameObject;
		// The scenery object is listed among this screen's hideObjects, and the six markers become
		// its mission places.
		select3D.hideObjects = new GameObject[] { scenery };
		select3D.cameraOffset = new Vector3(0, 40, -40);
		select3D.missionPlaces = places;
		select3D.skySystem = sky;
		GameObject buttonPrefab = Prefab("MissionButton3D");
		buttonPrefab.Add<UISprite>();
		// With a null name the prefab object itself becomes the button, and manual false adds a
		// MissionButton3D, which makes the cast hold.
		select3D.missionButtonPrefab = (MissionButton3D)MissionButtonObj(buttonPrefab, null, false, null);
		MissionInfoUI info = Comp<MissionInfoUI>("MissionInfoPanel", s);
		info.missionIndex = Label("MissionIndexLabel", info.gameObject);
		info.missionTitle = Label("MissionTitleLabel", info.gameObject);
		info.missionInfo = Label("MissionInfoLabel", info.gameObject);
		info.missionScore = Label("MissionScoreLabel", info.gameObject);
		info.lockIcon = Label("MissionLockIcon", info.gameObject, "Locked").gameObject;
		info.starContainer = Obj("MissionStars", info.gameObject);
		info.stars = Stars(info.starContainer, "MissionStar");
		// Play hides the map and goes on to weapon select, as the list buttons do.
		info.playButton = Button("PlayMissionButton", info.gameObject, "Play", select3D.Hide, state.OnReturnToWeaponSelect);
		select3D.missionInfo = info;
		Button("PrevMissionButton", s, "<", select3D.OnPrevMission);
		Button("NextMissionButton", s, ">", select3D.OnNextMission);
		Button("MapBackButton", s, "Back", select3D.Hide, levels.Show);

		// weapon select
		GameObject w = weapons.gameObject;
		// The weapon types come in the same order as the weapon bindings in BootScene.Arm.
		weapons.weapons = new GameManager.WeaponType[] { GameManager.WeaponType.Pistol1, GameManager.WeaponType.Rifle, GameManager.WeaponType.Shotgun, GameManager.WeaponType.Machete };
		weapons.playerObject = model;
		weapons.cameraTransform = Obj("WeaponCameraPoint", armory, new Vector3(0, 2, -6)).transform;
		weapons.weaponSelectGroup = armory;
		weapons.skySystem = sky;
		weapons.playerStats = StatPanel("WeaponStatPanel", w);
		WeaponSwitchPanel switcher = Comp<WeaponSwitchPanel>("WeaponSwitchPanel", w);
		switcher.starsLabel = Label("StarsLabel", switcher.gameObject);
		// Stars needed to unlock each weapon: 0, 1, 3 and 6.
		switcher.weapons = new WeaponButton[] {
			WeaponButtonObj(switcher.gameObject, "PistolButton", GameManager.WeaponType.Pistol1, 0),
			WeaponButtonObj(switcher.gameObject, "RifleButton", GameManager.WeaponType.Rifle, 1),
			WeaponButtonObj(switcher.gameObject, "ShotgunButton", GameManager.WeaponType.Shotgun, 3),
			WeaponButtonObj(switcher.gameObject, "MacheteButton", GameManager.WeaponType.Machete, 6) };
		UIButton start = Button("StartMissionButton", w, "Start mission", state.OnStarMission);
		// A Not enough energy label sits under the start button.
		start.gameObject.Add<StartMissionButton>(b => b.energyShortIcon = Label("StartEnergyIcon", start.gameObject, "Not enough energy").gameObject);
		Button("WeaponBackButton", w, "Back", state.OnBackPressed);
		Button("HomeButton", w, "Title", state.OnReturnToTitle);

		// loading: the label's tween starts the game level when it has shown
		Tween(Label("LoadingLabel", loading.gameObject, "Loading...").gameObject, 0.5f, state.OnLoadingLabelShown);

		// settings popup
		GameObject o = settings.gameObject;
		// The lambda looks up GameRoot.Sound on each click, while the Bind below takes the object
		// GameRoot.Sound returns while Build runs, so the boot scene's GameRoot must exist by
		// then.
		Button("MusicButton", o, "Music on/off", () => GameRoot.Sound.SwitchMusicState());
		Bind(Label("MusicLabel", o), GameRoot.Sound, "isMusicEnabled", "Music: {0}");
		Button("ResetProgressButton", o, "Reset progress", state.OnResetProgress);
		Button("RestorePurchasesButton", o, "Restore purchases", state.OnRestorePurchase);
		Button("SettingsLeaderboardButton", o, "Leaderboard", state.OnHighscorePressed);
		Button("SettingsAchievementsButton", o, "Achievements", state.ShowAchievementUI);
		// Shows the stored progress under the Achievement1 pref key, the key BootScene gives the
		// Hunter achievement.
		Label("HunterProgress", o, "Hunter: {0}/10").gameObject.Add<BindPrefInt>(b => { b.bindedKey = PlayerPrefsExt.PrefKeys.Achievement1; b.textFormat = string.Empty; });
		UIButton badge = Button("VeteranBadgeButton", o, null);
		// Unlocked once the Achievement4 pref, used by the Veteran achievement, reaches at least
		// 1; each state shows its own label.
		badge.gameObject.Add<UnlockByPref>(u => { u.prefKey = PlayerPrefsExt.PrefKeys.Achievement4; u.minUnlockValue = 1;
			u.showWhenLocked = new GameObject[] { Label("VeteranBadgeLocked", badge.gameObject, "Veteran badge: locked").gameObject };
			u.showWhenUnlocked = new GameObject[] { Label("VeteranBadgeUnlocked", badge.gameObject, "Veteran badge: unlocked").gameObject }; });
		// The same callback as the title's SettingsButton.
		Button("CloseSettingsButton", o, "Close", state.ShowSettingsPopup);

		// screens start switched off, as MenuState.EnterState leaves them
		foreach (MenuPanel m in new MenuPanel[] { title, levels, weapons, loading, settings, players, select3D }) m.gameObject.SetActive(false);
	}

	// a menu screen: a panel under the UI root with a show tween (group 0)
	static T Screen<T>(string name, MenuPanel prev) where T : MenuPanel
	{
		// Every screen gets tween group 0 and a 0.25 s tween, added after the component setup.
		T panel = Comp<T>(name, ui, x => { x.showTweenGroup = 0; x.prevScreen = prev; });
		Tween(panel.gameObject, 0.25f);
		return panel;
	}

	// a map tab: the episode button selects its map (its own OnClick, run first here), then its page and the mission list show
	static void Episode(GameObject parent, string name, GameManager.MapType map, GameManager.PlayerAbilities ability, StoreItem item, EventDelegate.Callback page)
	{
		// The button text is the name without Button, e.g. Map1.
		EpisodeButton e = Clickable<EpisodeButton>(name, parent, x => { x.linkedMapType = map; x.unlockingAbility = ability; x.storeItem = item; }, name.Replace("Button", ""));
		UIButton b = e.GetComponent<UIButton>();
		b.onClick.Add(new EventDelegate(e, "OnClick"));
		b.onClick.Add(new EventDelegate(page));
		b.onClick.Add(new EventDelegate(state.OnEpisodeSelect));
		e.scoreLabel = Label(name + "Score", e.gameObject);
		e.starLabel = Label(name + "Stars", e.gameObject);
		e.gameCenterPlaceLabel = Label(name + "Rank", e.gameObject);
		e.lockIcon = Label(name + "Lock", e.gameObject, "Locked").gameObject;
		// The buy button goes under the parent, beside the tab rather than inside it.
		e.buyButton = Clickable<PurchaseStoreItemButton>("Buy" + name, parent, null, "Buy");
	}

	static MissionButton MissionButtonObj(GameObject parent, string name, bool manual, EventDelegate.Callback next)
	{
		// With a name a new child is made; with a null name the given object, a prefab, becomes
		// the button.
		GameObject go = name != null ? Tap(Obj(name, parent)) : Tap(parent);
		// Child objects are named after go, so a prefab button names its parts
		// MissionButton3DLabel and so on.
		name = go.name;
		MissionButton m = manual ? go.Add<MissionButton>() : go.Add<MissionButton3D>();
		m.manualRefresh = manual;
		m.missionKey = GameManager.MissionKeys.Mission01;
		// Added only when a callback is given; the 3D prefab passes none.
		if (next != null) go.GetComponent<UIButton>().onClick.Add(new EventDelegate(next));
		m.levelLabel = Label(name + "Label", go);
		m.lockIcon = Label(name + "Lock", go, "Locked").gameObject;
		m.energyShortIcon = Label(name + "NoEnergy", go, "No energy").gameObject;
		m.starContainer = Obj(name + "Stars", go);
		m.stars = Stars(m.starContainer, name + "Star");
		return m;
	}

	static RegalPanel Regal(GameObject parent)
	{
		RegalPanel r = Comp<RegalPanel>("RegalPanel", parent);
		// Loot icons for the two extra-health abilities, the ones BootScene binds to the rocket
		// and homing items.
		r.regalIconsBinding = new RegalPanel.AbilityIconBinding[] {
			new RegalPanel.AbilityIconBinding { ability = GameManager.PlayerAbilities.ExtraHealth1, icon = Comp<UISprite>("LootIconHealth1", r.gameObject) },
			new RegalPanel.AbilityIconBinding { ability = GameManager.PlayerAbilities.ExtraHealth2, icon = Comp<UISprite>("LootIconHealth2", r.gameObject) } };
		r.progressLabel = Label("LootProgressLabel", r.gameObject);
		r.completeAnimation = Label("LootCompleteLabel", r.gameObject, "Loot unlocked!").gameObject;
		return r;
	}

	static PlayerStatPanel StatPanel(string name, GameObject parent)
	{
		PlayerStatPanel s = Comp<PlayerStatPanel>(name, parent);
		s.label = Label(name + "Hero", s.gameObject);
		// The formats show health as whole numbers, power and speed to one decimal, and defence
		// and size to two.
		s.health = Slider(s.gameObject, name + "Health", "Health {0:N0}");
		s.power = Slider(s.gameObject, name + "Power", "Power {0:N1}");
		s.defence = Slider(s.gameObject, name + "Defence", "Defence {0:N2}");
		s.speed = Slider(s.gameObject, name + "Speed", "Speed {0:N1}");
		s.size = Slider(s.gameObject, name + "Size", "Size {0:N2}");
		s.xp = Comp<UISlider>(name + "XP", s.gameObject);
		s.level = Label(name + "Level", s.gameObject);
		return s;
	}

	static DoubleSliderWidget Slider(GameObject parent, string name, string format)
	{
		DoubleSliderWidget d = Comp<DoubleSliderWidget>(name, parent, x => x.labelFormat = format);
		// Both sliders start at 0.
		d.minSlider = Comp<UISlider>(name + "Min", d.gameObject, v => v.value = 0);
		d.curSlider = Comp<UISlider>(name + "Cur", d.gameObject, v => v.value = 0);
		d.valueLabel = Label(name + "Label", d.gameObject);
		return d;
	}

	static WeaponButton WeaponButtonObj(GameObject parent, string name, GameManager.WeaponType type, int stars)
	{
		GameObject go = Button(name, parent).gameObject;
		go.Add<UIToggle>();
		return go.Add<WeaponButton>(b => {
			b.weaponType = type; b.starsRequired = stars;
			// The unlocked part shows the enum name, e.g. Pistol1.
			b.unlockedPart = Label(name + "Label", go, type.ToString()).gameObject;
			b.lockedPart = Obj(name + "Locked", go);
			b.lockedLabel = Label(name + "LockedLabel", b.lockedPart);
		});
	}

	static LevelData.PlayerBinding Hero(GameObject parent, GameManager.PlayerType type, string name, float x)
	{
		GameObject hero = Obj(name, parent, new Vector3(x, 1, 0));
		hero.tag = Config.PlayerTag;
		hero.Box(new Vector3(1, 2, 1));
		// The camera point shares the hero's x but sits 2 up and 5 back, under the same group as
		// the hero.
		return new LevelData.PlayerBinding { playerType = type, targetAnimator = hero.Add<Animator>(), cameraPoint = Obj(name + "CameraPoint", parent, new Vector3(x, 2, -5)).transform };
	}

	// the sky: a dome with its material, the sun and moon lights and billboards, gradient textures
	public static MobileSkySystem Sky()
	{
		// Build makes one sky and hands the same instance to player select, the 3D map and weapon
		// select.
		GameObject go = Obj("Sky");
		GameObject dome = Obj("ClearSky", go);
		Mesh(dome, "SkyDome");
		// The dome's transform becomes the clear sky mesh; the sun and the moon each get a light
		// and a billboard.
		return go.Add<MobileSkySystem>(s => {
			s.clearSkyMesh = dome.transform;
			s.sunDirectLight = Comp<Light>("Sun", go).transform;
			s.moonDirectLight = Comp<Light>("Moon", go).transform;
			s.sunBillboard = Obj("SunBillboard", go).transform;
			s.moonBillboard = Obj("MoonBillboard", go).transform;
			s.morningSky = Tex("Morning"); s.afternoonSky = Tex("Afternoon"); s.eveningSky = Tex("Evening"); s.nightSky = Tex("Night");
			s.sunColorGradient = Tex("SunGradient"); s.customAmbientLight = Tex("Ambient"); s.customFogColor = Tex("Fog"); s.customCloudsTint = Tex("Clouds");
			s.clouds = new Texture2D[] { Tex("Cloud1") };
		});
	}

	// objects shown or hidden by platform and edition (running as the free iPhone version)
	static void Platforms(GameObject parent)
	{
		// Each label is tied to a platform or edition component; the iPhone bundle selector names
		// the FREE_VERSION version id.
		Label("IPhoneBundleLabel", parent, "iPhone bundle").gameObject.Add<BundleGameObject>(b => b.versions = new BundleSelector[] { new BundleSelector { platform = brisaVik.BundleEditor.Platforms.iPhone, versionId = "FREE_VERSION" } });
		Label("AndroidOnlyLabel", parent, "Android only").gameObject.Add<PlatformGameObject>(b => b.platforms = brisaVik.BundleEditor.Platforms.Android);
		Label("IPhoneOnlyLabel", parent, "iPhone only").gameObject.Add<PlatformSpecific>(b => b.platform = RuntimePlatform.IPhonePlayer);
		Label("FreeEditionLabel", parent, "Free edition").gameObject.Add<HideInFree>(b => b.show = true);
		Label("AmazonLinkLabel", parent, "More games").gameObject.Add<HideInAmazon>(b => b.show = false);
		Label("ProEditionLabel", parent, "Pro edition").gameObject.Add<HideInPro>(b => b.show = true);
		// A bundled string with a default value and an iPhone override.
		Obj("BundleDemo", parent).Add<DemoGameObject>(d => d.someBundledString = new BundleProperty { strings = new BundleProperty.BundleString[] { new BundleProperty.BundleString { value = "default" },
			new BundleProperty.BundleString { selector = new BundleSelector { platform = brisaVik.BundleEditor.Platforms.iPhone }, value = "iPhone text" } } });
	}
}
