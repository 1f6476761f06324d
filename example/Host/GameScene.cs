using UnityEngine;
using static SceneKit;

/// <summary>
/// Level 2, the game scene: GameState with its UI root (HUD bound to the state's properties, pause
/// screen, end popup, task and achievement banners, intermission with the loading overlay, minimap,
/// wave panel), the controls group with one GameplayState per control scheme, and the
/// main camera with GoatCamera. The world (level 4) is added by GameState.OnStartLevelLoading.
/// </summary>
public static class GameScene
{
	/// <summary>The wave panel; the world scene hands it its wave spawner and shows it with the wave task.</summary>
	public static WaveInfo wavePanel;

	static UIButton attackButton, switchButton, actionButton;

	public static void Build()
	{
		GameState state = Comp<GameState>("GameState", null, s => s.stateType = StateEnum.GameState);

		GameObject cam = Obj("Main Camera", null, new Vector3(0, 3, -6));
		cam.tag = "MainCamera";
		cam.Add<Camera>(c => c.cullingMask = ~(1 << UILayer));
		cam.Add<AudioListener>();
		cam.Add<Animation>();
		state.goatCamera = cam.Add<GoatCamera>();

		state.stateUI = UI("UI Root");
		GameObject root = state.stateUI.gameObject;
		GameObject uiCam = Obj("UI Camera", root);
		uiCam.layer = UILayer;
		// NGUI's UI camera: orthographic, one unit a pixel.
		uiCam.Add<Camera>(c => { c.cullingMask = 1 << UILayer; c.orthographic = true; c.orthographicSize = Screen.height / 2f; });
		uiCam.Add<UICamera>();

		BuildHud(state, root);
		BuildControls(state, root);
		BuildPause(state, root);
		BuildEndPopup(state, root);
		state.taskProgressUI = Banner("TaskProgress", "Task", root, false);
		state.achievementProgressUI = Banner("AchievementProgress", "Achievement", root, true);

		// The loading overlay's show tween calls OnStartLevelLoading when it ends, which adds the world.
		IntermissionPanel inter = Comp<IntermissionPanel>("Intermission", root);
		Label("IntermissionTitle", inter.gameObject, "Get ready");
		LoadingPanel loading = Comp<LoadingPanel>("LoadingOverlay", inter.gameObject, p => p.showTweenGroup = 0);
		loading.loadingLabel = Label("LoadingLabel", loading.gameObject, "Loading...").gameObject.Off();
		Tween(loading.gameObject, 0.5f, state.OnStartLevelLoading);
		inter.loadingOverlay = loading;
		state.intermissionPanel = inter;
		inter.gameObject.Off();

		// The minimap; its world map shows on pause.
		state.minimap = Comp<NJGMap>("Minimap", root);

		// The wave panel on the HUD, switched on with the wave task.
		wavePanel = Comp<WaveInfo>("WavePanel", state.hudScreen, w => {
			w.waveCaption = Label("WaveCaption", w.gameObject);
			w.timerLabel = Label("WaveTimer", w.gameObject);
			w.waveProgress = Comp<UISlider>("WaveProgress", w.gameObject);
		});
		wavePanel.gameObject.Off();
	}

	/// <summary>A bar bound to a float property, with a label showing the same value.</summary>
	static UISlider Bar(string name, GameObject parent, Component source, string property)
	{
		UISlider bar = Comp<UISlider>(name, parent);
		bar.gameObject.Add<BindValueToProgressBar>(b => b.source = new PropertyReference(source, property));
		Bind(Label(name + "Value", bar.gameObject), source, property, "{0:0.00}");
		return bar;
	}

	/// <summary>A HUD button that shows while a bool property of the state is true.</summary>
	static UIButton ShownWhen(UIButton button, Component source, string property)
	{
		button.gameObject.Add<BindWidgetVisibility>(b => b.source = new PropertyReference(source, property));
		return button;
	}

	static void BuildHud(GameState state, GameObject root)
	{
		GameObject hud = Panel("HUD", root).gameObject;
		state.hudScreen = hud;
		Bind(Label("Score", hud), state, "score", "Score {0}");
		Bind(Label("TimeLeft", hud), state, "timeLeft");
		Bind(Label("Level", hud), state, "level", "Level {0}");
		Bind(Label("Ammo", hud), state, "ammoString", "Ammo {0}");
		Bind(Label("MissionLabel", hud), state, "missionLabel");
		// The demolition achievement's stored progress.
		Label("Demolitions", hud).gameObject.Add<BindPrefInt>(b => { b.bindedKey = PlayerPrefsExt.PrefKeys.Achievement2; b.textFormat = "Demolitions {0}"; });

		// The health bar widens with max health: five health is one heart.
		UISlider health = Bar("HealthBar", hud, state, "healthPercent");
		UISprite fill = Comp<UISprite>("HealthFill", health.gameObject, s => {
			s.leftAnchor.target = hud.transform;
			s.rightAnchor.target = hud.transform;
		});
		health.gameObject.Add<ResizableHealthBar>(r => { r.healthBar = fill; r.sizePerHeart = 10; });
		Bar("EnergyBar", hud, state, "energyPercent");
		Bar("XPBar", hud, state, "xpPercent");

		actionButton = ShownWhen(Button("ActionButton", hud, "Action"), state, "canActivate");
		attackButton = ShownWhen(Button("AttackButton", hud, "Attack"), state, "canAttack");
		switchButton = ShownWhen(Button("SwitchButton", hud, "Switch"), state, "canSwitchWeapons");
		Button("PauseButton", hud, "Pause", state.OnPauseGame);
		// Saved off: GameState shows it in StartPlaying, once the bound properties have a player.
		hud.Off();
	}

	static TouchJoystick Stick(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.layer = UILayer;
		TouchJoystick stick = go.Add<TouchJoystick>();
		stick.back = go.Add<UISprite>(s => s.SetDimensions(200, 200));
		stick.thumb = Comp<UISprite>(name + "Thumb", go, s => s.SetDimensions(60, 60));
		stick.thumb.gameObject.layer = UILayer;
		// The thumb follows the touch while pressed, as NGUI's event forwarding calls these.
		Button(name + "Press", go, null, stick.OnThumbPress);
		Button(name + "Release", go, null, stick.OnThumbRelease);
		return stick;
	}

	static GameplayState Scheme(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		GameplayState s = go.Add<GameplayState>();
		go.Off();
		return s;
	}

	/// <summary>
	/// The controls group: one GameplayState per control scheme, the keyboard one by default; the touch
	/// buttons are the HUD's attack, switch and action buttons plus the scheme's own.
	/// </summary>
	static void BuildControls(GameState state, GameObject root)
	{
		GameObject controls = Panel("Controls", root).gameObject;
		state.controlsGroup = controls;
		GameplayState keys = Scheme("KeyboardControls", controls);
		keys.gameObject.Add<KeyboardController>();
		state.defaultState = keys;
		state.gameplayStates = keys;

		GameplayState joy = Scheme("JoystickControls", controls);
		joy.gameObject.Add<JoystickAndButtonController>(j => {
			j.joystick = Stick("MoveStick", joy.gameObject);
			j.fireButton = attackButton;
			j.fireButton2 = switchButton;
			j.jumpButton = Button("JumpButton", joy.gameObject, "Jump");
			j.gasButton = Button("GasButton", joy.gameObject, "Gas");
			j.breakButton = Button("BrakeButton", joy.gameObject, "Brake");
			j.steerLeft = Button("SteerLeftButton", joy.gameObject, "Left");
			j.steerRight = Button("SteerRightButton", joy.gameObject, "Right");
		});

		GameplayState dino = Scheme("DinoControls", controls);
		dino.gameObject.Add<JoystickDinoController>(d => {
			d.joystick = Stick("DinoStick", dino.gameObject);
			d.attackButton = actionButton;
			d.runButton = Button("RunButton", dino.gameObject, "Run");
		});

		GameplayState twin = Scheme("DoubleJoystickControls", controls);
		twin.gameObject.Add<DoubleJoystickController>(d => {
			d.leftJoystick = Stick("LeftStick", twin.gameObject);
			d.rightJoystick = Stick("RightStick", twin.gameObject);
		});

		// Scheme switches, as a settings row would offer them.
		GameObject row = Obj("ControlSchemes", controls);
		Button("UseKeyboard", row, null, () => state.ChangePlayerState(keys));
		Button("UseJoystick", row, null, () => state.ChangePlayerState(joy));
		Button("UseDinoStick", row, null, () => state.ChangePlayerState(dino));
		Button("UseTwinSticks", row, null, () => state.ChangePlayerState(twin));
	}

	static void BuildPause(GameState state, GameObject root)
	{
		MenuPanel pause = Comp<MenuPanel>("PauseScreen", root);
		state.pauseScreen = pause;
		Label("PausedLabel", pause.gameObject, "Paused");
		Button("ContinueButton", pause.gameObject, "Continue", state.OnContinueGame);
		Button("GiveUpButton", pause.gameObject, "Give up", state.OnEndGame);
		Button("PauseRestartButton", pause.gameObject, "Restart", state.OnRestartLevel);
		Button("PauseMenuButton", pause.gameObject, "Menu", state.OnReturnToMenu);
		Button("LeaderboardButton", pause.gameObject, "Leaderboard", state.OnShowLeaderboard);
		Button("AchievementsButton", pause.gameObject, "Achievements", state.OnShowAchievements);
	}

	static void BuildEndPopup(GameState state, GameObject root)
	{
		EndGameUI end = Comp<EndGameUI>("EndGamePopup", root);
		GameObject go = end.gameObject;
		go.Add<UIPanel>();
		state.endGamePopup = end;
		end.resultLabel = Label("ResultLabel", go);
		end.starsContainer = Obj("Stars", go);
		end.starAnimator = end.starsContainer.Add<Animator>();
		end.stars = Stars(end.starsContainer, "Star");
		GameObject totals = Obj("Totals", go);
		Bind(Label("ScoreCount", totals), end, "scoreAnimated", "Score {0}");
		Bind(Label("GemsCount", totals), end, "gemsAnimated", "Gems {0}");
		Bind(Label("TimeCount", totals), end, "timeAnimated", "Time {0}");
		end.hideWhenTimeout = new GameObject[] { totals };
		end.nextMissionButton = Button("NextMissionButton", go, "Next mission", state.OnLoadNextMission);
		end.nextEpisodeButton = Button("NextEpisodeButton", go, "Next episode", state.OnReturnToMenu).gameObject;
		Button("RestartButton", go, "Restart", state.OnRestartLevel);
		Button("MenuButton", go, "Menu", state.OnReturnToMenu);
		go.Off();
	}

	/// <summary>The task or achievement banner: a list item, a progress bar, a caption and the complete sound.</summary>
	static TaskProgressUI Banner(string name, string prefix, GameObject root, bool achievement)
	{
		TaskProgressUI ui = Comp<TaskProgressUI>(name, root);
		GameObject go = ui.gameObject;
		TaskListItem item = Comp<TaskListItem>(prefix + "Item", go);
		item.captionLabel = Label(prefix + "Caption", item.gameObject);
		item.progressLabel = Label(prefix + "Amount", item.gameObject);
		if (achievement)
		{
			item.achievementIcon = Obj("AchievementIcon", item.gameObject);
			item.achievementItemIcon = Comp<UISprite>("AchievementItemIcon", item.achievementIcon);
			item.totalLabel = Label("AchievementTotal", item.gameObject);
		}
		else
			item.missionBasedIcon = Comp<UISprite>("TaskIcon", item.gameObject);
		ui.taskItem = item;
		ui.taskProgress = Comp<UISlider>(prefix + "Bar", go);
		ui.progressCaption = Label(prefix + "Status", go);
		ui.completeSound = Clip(prefix + "Complete", 1f);
		go.Off();
		return ui;
	}
}
