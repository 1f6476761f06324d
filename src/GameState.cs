/*
 * Runs a gameplay session. EnterState locks controls, starts music, hides HUD and result panels,
 * and subscribes to mission task and GameRoot.Game events. ParseLevelData then receives the loaded
 * level, spawns the player and places the camera. It starts play after a three second wait or
 * after an intro cutscene, and both paths end in StartPlaying. Game events then drive the HUD, the
 * pause screen and the end sequence, which shows results and sets Time.timeScale to 0.
 * ClearMission drops the task subscriptions and locks controls and camera; it runs on leaving the
 * state, restarting, returning to menu and loading the next mission.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameState : StateBase
{
	/// <summary>
	/// Currently spawned player. RespawnPlayer destroys and replaces it, and most handlers and HUD
	/// properties read it, so they need a spawned player.
	/// </summary>
	public Player player { get; private set; }
	/// <summary>
	/// Set only in StartPlaying from the player's VeteranController; canSwitchWeapons and canAttack
	/// read it.
	/// </summary>
	public VeteranController veteranPlayer { get; private set; }
	
	/// <summary>
	/// Assigned in Awake only when a GameRoot exists or the root check is disabled, so it can stay
	/// null otherwise.
	/// </summary>
	public static GameState instance { get; private set; }
	
	public bool showAchievementProgress = true;
	
	public GoatCamera goatCamera;
	
	public GameObject hudScreen;
	public MenuPanel pauseScreen;
	public GameObject controlsGroup;
	
	public EndGameUI endGamePopup;
	
	public TaskProgressUI taskProgressUI;
	public TaskProgressUI achievementProgressUI;
	
	public IntermissionPanel intermissionPanel;

	/// <summary>
	/// Set by ParseLevelData and cleared by ClearMission. OnStartLevelLoading loads the default map
	/// additively only while this is null.
	/// </summary>
	public LevelData loadedLevelData{ get; private set; }
	
	public GameObject gameEndEffectPrefab;
	
	public NJGMap minimap;
	
	/// <summary>
	/// Active gameplay sub-state; ChangePlayerState leaves it before entering the next one.
	/// </summary>
	GameplayState m_playerState;
	public GameplayState defaultState;
	
	public GameplayState gameplayStates;
	
	/// <summary>
	/// Taken from the player in StartPlaying; canActivate reports false while it is null.
	/// </summary>
	ScoringObjectActivator activator;
	
	/// <summary>
	/// Serializable pairing of iPhone generations with a scene index, filled in the inspector
	/// through sceneIphoneGenLevels.
	/// </summary>
	[Serializable]
	public class SceneIPhoneGenBinding
	{
		public iPhoneGeneration[] generations;
		public int sceneIndex;
	}
	
	public SceneIPhoneGenBinding[] sceneIphoneGenLevels;

	public delegate void SimpleEventDelegate();

	/// <summary>
	/// Without a GameRoot, setup is skipped unless the check is disabled. Time.timeScale is reset
	/// to 1 because the end popup sets it to 0, and Unity keeps that value across scene loads.
	/// </summary>
	void Awake()
	{
		if( GameRoot.instance == null && !disableGameRootCheck )
		{
			return;
		}

		instance = this;

		Time.timeScale = 1;

		pauseScreen.gameObject.SetActive( false );
		controlsGroup.SetActive( false );
	}
	
	public override void EnterState()
	{
		base.EnterState();
		
		GameRoot.Game.LockControls();
		
		// Fewer than six music clips only produce a warning; playback still starts.
		AudioClip[] clips = GameRoot.Sound.musicClips;
		if( clips.Length < 6 )
		{
			Debug.LogWarning( "GameState > need 6 gameplay tracks at indicies: 1, 2, 3, 4, 5, 6" );
		}
		
		GameRoot.Sound.PlayDinoProgression( 1, 5, 3 );

		hudScreen.SetActive( false );
		
		endGamePopup.gameObject.SetActive( false );
		achievementProgressUI.gameObject.SetActive( false );
		taskProgressUI.gameObject.SetActive( false );
		
		// Three handlers are attached to each task of the current mission. ClearMission detaches
		// the same three, so the two lists must stay in step.
		foreach( Task task in GameRoot.Game.currentMission.tasks )
		{
			task.onTaskComplete += HandleonTaskComplete;
			task.onTaskProgress += HandleonTaskProgress;
			task.onTaskActivated += HandleonTaskActivated;
		}
		
		// Achievement events are subscribed only when GameRoot exists; the GameRoot.Game events
		// below are subscribed without that check.
		if( GameRoot.instance != null )
		{
			GameRoot.Game.onAchievementChange += HandleonAchievementChange;
			GameRoot.Game.onAchievementComplete += HandleonAchievementComplete;
		}
		
		GameRoot.Game.onHitScoringObject += HandleonHitScoringObject;
		GameRoot.Game.onGameEnd += HandleonGameEnd;
		GameRoot.Game.onGamePaused += HandleonGamePaused;
		GameRoot.Game.onGameUnpaused += HandleonGameUnpaused;
		
		GameRoot.Game.onPlayerAbilitiesChanged += HandleonPlayerAbilitiesChanged;
		
		// The intermission panel stays in its loading state until ParseLevelData hides it.
		intermissionPanel.LoadingState();
	}

	void HandleonTaskActivated (Task task)
	{
		// A hint is shown only for non-null, non-empty hint text, with an empty second argument.
		if( task.hintText != null && task.hintText != string.Empty )
		{
			GameRoot.UI.ShowHint( task.hintText, string.Empty );
		}
	}

	/// <summary>
	/// Ignores which player and ability changed and reapplies the selected player's data to the
	/// spawned player.
	/// </summary>
	void HandleonPlayerAbilitiesChanged (PlayerData targetPlayer, GameManager.PlayerAbilities ability)
	{
		player.ApplyData( GameRoot.Game.selectedPlayer );
	}

	/// <summary>
	/// Activates the achievement panel if needed. Completion is shown even when
	/// showAchievementProgress is false.
	/// </summary>
	void HandleonAchievementComplete (Achievement achievement)
	{
		if( !achievementProgressUI.gameObject.activeSelf )
		{
			achievementProgressUI.gameObject.SetActive( true );
		}
		achievementProgressUI.ShowComplete( achievement );
	}

	void HandleonAchievementChange (Achievement achievement)
	{
		if( showAchievementProgress )
		{
			if( !achievementProgressUI.gameObject.activeSelf )
			{
				achievementProgressUI.gameObject.SetActive( true );
			}
			// Progress is passed as a fraction, e.g. 3 of 10 gives 0.3.
			achievementProgressUI.ShowProgress( achievement, (float) achievement.progress / (float) achievement.count );
		}
	}

	void HandleonTaskProgress (Task task, int progress, int total)
	{
		taskProgressUI.ShowProgress( task, (float) progress / (float) total );
	}
	
	/// <summary>
	/// The next task appears three seconds after the completion display. Any StopAllCoroutines
	/// call, as in ClearMission, cancels it if the mission ends first.
	/// </summary>
	void HandleonTaskComplete( Task task, int progress, int total )
	{
		taskProgressUI.ShowComplete( task );

		StartCoroutine( ShowNextTaskLater( 3f ) );
	}
	
	IEnumerator ShowNextTaskLater( float delay )
	{
		yield return new WaitForSeconds( delay );
		
		ShowNextTaskNow();
	}

	void HandleonHitScoringObject (ScoringObject objectRef, int score)
	{

	}
	
	/// <summary>
	/// Locks input and hides the controls. For a NextWave end it either plays the mission's outro
	/// cutscene or runs the player celebration and camera spin, then schedules the result popup.
	/// The delay is 3 seconds unless an outro replaces it with the cutscene's Duration. Other end
	/// types wait the plain 3 seconds.
	/// </summary>
	void HandleonGameEnd( int earnedScore, int timeScore, GameManager.EndGameType endType )
	{
		Debug.Log( "GameState > game ended" );
		GameRoot.Game.LockControls();
		controlsGroup.gameObject.SetActive( false );
		
		float delay = 3f;
		
		if( endType == GameManager.EndGameType.NextWave )
		{
			VeteranController cont = player.GetComponent<VeteranController>();
			cont.enabled = false;
			
			MissionInitializer md = loadedLevelData.missionData;
			
			// With an outro, the listed objects, the game camera and the player are deactivated so
			// only the cutscene is visible.
			if( md.outroCutscene != null )
			{
				if( md.hideObjectsOutro != null && md.hideObjectsOutro.Length > 0 )
				{
					Array.ForEach( md.hideObjectsOutro, delegate(GameObject obj) 
					{
						if( obj != null ) obj.SetActive( false );
					} );
				}
				
				goatCamera.gameObject.SetActive( false );
				
				cont.gameObject.SetActive( false );
				
				Debug.Log( "GameState > prepare for cutscene: " + md.outroCutscene );
				
				GameObject cutsceneGo = (GameObject) Instantiate( md.outroCutscene.gameObject );
				CinemaDirector.Cutscene cutscene = cutsceneGo.GetComponent<CinemaDirector.Cutscene>();
				// RunningTime is reset before Play so the new instance starts from its beginning.
				cutscene.RunningTime = 0;
				cutscene.Play();
				
				delay = cutscene.Duration;
			}else{
				player.CelebrateGameEnd();
				goatCamera.Spin();
				
				if( gameEndEffectPrefab != null )
				{
					Instantiate( gameEndEffectPrefab, player.transform.position, gameEndEffectPrefab.transform.rotation );
				}
			}
			
			StartCoroutine( ShowGameEndPopupLater( delay, endType, earnedScore, timeScore, GameRoot.Game.timeLeft ) );
			
		}else{
			StartCoroutine( ShowGameEndPopupLater( delay, endType, earnedScore, timeScore, GameRoot.Game.timeLeft ) );
		}
		
		// Markers are removed at once, not after the delay.
		GameRoot.UI.DestroyAllMarkers();
	}
	
	/// <summary>
	/// The shown total is earnedScore plus timeScore; e.g. 120 and 30 show 150 next to 120. When
	/// the game camera is inactive, as after an outro cutscene, an AudioListener is added to the
	/// popup. Time.timeScale 0 then freezes gameplay behind the popup.
	/// </summary>
	IEnumerator ShowGameEndPopupLater( float timeout, GameManager.EndGameType endType, int earnedScore, int timeScore, float timeLeft )
	{
		yield return new WaitForSeconds( timeout );
		
		if( !goatCamera.gameObject.activeSelf ) endGamePopup.gameObject.AddComponent<AudioListener>();

		endGamePopup.ShowResult( endType, earnedScore + timeScore, earnedScore, timeLeft );
		
		Time.timeScale = 0;
		
		StopAllCoroutines();

		ClearMission();
	}

	/// <summary>
	/// Restores HUD and controls and hides the pause screen, world map and achievement panel,
	/// mirroring HandleonGamePaused.
	/// </summary>
	void HandleonGameUnpaused ()
	{
		hudScreen.SetActive( true );
		controlsGroup.SetActive( true );
		
		achievementProgressUI.Hide();

		pauseScreen.Hide();
		minimap.worldMap.Hide();
	}

	void HandleonGamePaused ()
	{
		hudScreen.SetActive( false );
		controlsGroup.SetActive( false );
		
		// Veteran missions also show the next-task panel. For every mission type the next task's
		// progress is then shown, e.g. 2 of 5 as 0.4.
		if( GameRoot.Game.currentMission.missionType == Mission.MissionType.Veteran )
		{
			ShowNextTaskNow();
		}
		
		Task nextTask = GameRoot.Game.currentMission.GetNextTask();

		if( nextTask != null ) taskProgressUI.ShowProgress( nextTask, (float) nextTask.progress / (float) nextTask.amount );

		pauseScreen.Show();

		// Panning is reset before showing, so each pause opens the world map at its default view.
		minimap.worldMap.ResetPanning();
		minimap.worldMap.Show();
		
		GameRoot.Ads.ShowPauseGameAds( null );
	}

	/// <summary>
	/// Detaches only the GameRoot.Game handlers; task handlers are detached in ClearMission.
	/// </summary>
	void OnDisable()
	{
		if( GameRoot.instance != null )
		{
			GameRoot.Game.onHitScoringObject -= HandleonHitScoringObject;
			GameRoot.Game.onGameEnd -= HandleonGameEnd;
			GameRoot.Game.onGamePaused -= HandleonGamePaused;
			GameRoot.Game.onGameUnpaused -= HandleonGameUnpaused;
			
			GameRoot.Game.onAchievementChange -= HandleonAchievementChange;
			GameRoot.Game.onAchievementComplete -= HandleonAchievementComplete;
			
			GameRoot.Game.onPlayerAbilitiesChanged -= HandleonPlayerAbilitiesChanged;
		}
	}

	public void OnRestartLevel()
	{
		// ClearMission runs first so the current mission's task handlers and coroutines are gone
		// before the game restarts.
		ClearMission();
		GameRoot.Game.RestartGame();
	}

	/// <summary>
	/// Reached from several paths, including the end popup and LeaveState, so it can run more than
	/// once per mission. Removing an unattached handler does nothing in C#. It reads
	/// GameRoot.Game.currentMission, so a mission must still be set.
	/// </summary>
	void ClearMission()
	{
		Debug.Log( "GameState > clear mission" );

		foreach( Task task in GameRoot.Game.currentMission.tasks )
		{
			task.onTaskComplete -= HandleonTaskComplete;
			task.onTaskProgress -= HandleonTaskProgress;
			task.onTaskActivated -= HandleonTaskActivated;
		}
		
		hudScreen.SetActive( false );
		
		controlsGroup.SetActive( false );
		
		GameRoot.Game.LockControls();
		goatCamera.Lock();
		
		achievementProgressUI.Hide();
		
		loadedLevelData = null;
		
		StopAllCoroutines();
	}

	/// <summary>
	/// The game is reset before the ad. The menu scene loads only in the ad callback, whether the
	/// ad succeeded or not.
	/// </summary>
	public void OnReturnToMenu()
	{
		ClearMission();
		GameRoot.Game.ResetGame();
	
		GameRoot.Ads.ShowMissionEndAds(
			delegate(bool success) {
				Debug.Log( "GameState > ad complete with " + ( success ? "success" : "error" ) );
				Application.LoadLevel( Config.MenuLevelIndex );
			}
		);
	}

	/// <summary>
	/// Formats remaining time as MM:SS, e.g. 125.7 seconds gives "02:05". Without a GameRoot it
	/// shows "00:00". The setter ignores values.
	/// </summary>
	public string timeLeft
	{
		get
		{
			float time = GameRoot.instance != null ? GameRoot.Game.timeLeft : 0;
			int min = Mathf.FloorToInt( time / 60 );
			int sec = Mathf.FloorToInt( time - (min * 60) );
			return min.ToString( "D2" ) + ":" + sec.ToString( "D2" );
		}
		set { }
	}

	public void AddParticle()
	{
		
	}

	public override void LeaveState ()
	{
		base.LeaveState ();
		ClearMission();
		
		GameRoot.Sound.StopMusic();
	}

	public void OnPauseGame()
	{
		GameRoot.Game.PauseGame();
	}
	
	public void OnContinueGame()
	{
		GameRoot.Game.UnpauseGame();
	}

	public float healthPercent
	{
		get { return GameRoot.Game.playerRef.health / GameRoot.Game.playerRef.maxHealth; }
		set {  }
	}
	
	/// <summary>
	/// All work waits for the mission-end ad callback. It clears the mission, resets the game, then
	/// selects and loads the next mission. When GetNextMission returns None, nothing more happens
	/// here.
	/// </summary>
	public void OnLoadNextMission()
	{
		GameRoot.Ads.ShowMissionEndAds(
			delegate(bool success) {
				Debug.Log( "GameState > ad complete with " + ( success ? "SUCCESS" : "ERROR" ) );

				ClearMission();

				GameRoot.Game.ResetGame();
				
				GameManager.MissionKeys key = GameRoot.Game.GetNextMission();
				
				if( key != GameManager.MissionKeys.None )
				{
					GameRoot.Game.SelectMission( key );
					GameRoot.Game.LoadGameLevel();
				}
			}
		);
	}

	/// <summary>
	/// Uses ShowNext rather than ShowProgress, and does nothing when no task remains.
	/// </summary>
	void ShowNextTaskNow ()
	{
		Task nextTask = GameRoot.Game.currentMission.GetNextTask();
		if( nextTask != null ) taskProgressUI.ShowNext( nextTask, (float) nextTask.progress / (float) nextTask.amount );
	}

	/// <summary>
	/// Fixed three second pause, used when the level has no intro cutscene.
	/// </summary>
	IEnumerator StartPlayingLater()
	{
		yield return new WaitForSeconds( 3 );

		StartPlaying();
	}

	/// <summary>
	/// RespawnPlayer replaces the player spawned earlier by LoadMission, then the game starts. The
	/// rigidbody, kinematic since spawning, is released with zero velocity and put to sleep so the
	/// player starts at rest.
	/// </summary>
	public void StartPlaying()
	{
		RespawnPlayer();
	
		GameRoot.Game.StartGame();
		
		GameRoot.Ads.ShowMissionStartAds();
		
		player.rigidbody.isKinematic = false;
		player.rigidbody.velocity = Vector3.zero;
		player.rigidbody.angularVelocity = Vector3.zero;
		player.rigidbody.Sleep();
		
		GameRoot.Game.UnlockControls();
	
		Mission m = GameRoot.Game.currentMission;
		
		// Both mission weapons are equipped, then the primary is selected and switched to unless
		// it is None.
		veteranPlayer = player.GetComponent<VeteranController>();
		veteranPlayer.primaryWeapon = m.primaryWeapon;
		veteranPlayer.secondaryWeapon = m.secondaryWeapon;
		
		veteranPlayer.EquipWeapon( m.primaryWeapon, true );
		veteranPlayer.EquipWeapon( m.secondaryWeapon, true );
		
		GameRoot.Game.SelectWeapon( m.primaryWeapon );
		
		if( m.primaryWeapon != GameManager.WeaponType.None )
		{
			veteranPlayer.SwitchWeapon( m.primaryWeapon );
		}
		activator = veteranPlayer.GetComponent<ScoringObjectActivator>();
		
		controlsGroup.SetActive( true );
		
		hudScreen.SetActive( true );

		intermissionPanel.Hide();
		
		if( !taskProgressUI.gameObject.activeSelf )
		{
			taskProgressUI.gameObject.SetActive( true );
		}
		
		// Shows the first pending task at zero progress.
		taskProgressUI.ShowProgress( GameRoot.Game.currentMission.GetNextTask(), 0 );
		
		goatCamera.smoothCamera = false;
		goatCamera.Unlock();
		
		// The default sub-state is entered last, after player, weapons, HUD and camera are ready.
		ChangePlayerState( defaultState );
	}
	
	public float energyPercent
	{
		get{ return GameRoot.Game.energy / GameRoot.Game.energyTotal; }
		set{}
	}
	
	public float xpPercent
	{
		get { return GameRoot.Game.selectedPlayer.xpPercent; }
		set {}
	}
	
	/// <summary>
	/// Shown level is one-based: a stored level of 0 displays as 1.
	/// </summary>
	public int level
	{
		get{ return GameRoot.Game.selectedPlayer.level + 1; }
		set{}
	}
	
	public int score
	{
		get { return GameRoot.Game.score; }
		set{}
	}
	
	public void OnStartLevelLoading()
	{
		Debug.Log( "Game State > load level setup" );
		
		// Loads the default map scene additively only when no level data is held.
		if( loadedLevelData == null )
		{
			Application.LoadLevelAdditive( Config.GameLevelIndexMapDefault );
		}else{

		}
	}
	
	/// <summary>
	/// Returns null at exactly zero; otherwise MM : SS with spaces around the colon, e.g. 61
	/// seconds gives "01 : 01".
	/// </summary>
	public String rechargeTimer
	{
		get
		{
			float time = GameRoot.Game.rechargeTimer;
			if( time == 0 )
			{
				return null;
			}
			int min = Mathf.FloorToInt( time / 60 );
			int sec = Mathf.FloorToInt( time - (min * 60) );
			return min.ToString( "D2" ) + " : " + sec.ToString( "D2" );
		}
		set{}
	}
	
	/// <summary>
	/// Stores the data before LoadMission, which reads it. Then it hides the intermission panel and
	/// starts play after a 3 second wait, or after the intro cutscene when one is set.
	/// </summary>
	public void ParseLevelData( LevelData data )
	{
		Debug.Log( "GameState > parse level data: " + data );
		
		loadedLevelData = data;
		
		intermissionPanel.Hide();
		
		LoadMission();
		
		MissionInitializer mData = loadedLevelData.missionData;
		if( mData.introCutscene == null )
		{
			StartCoroutine( StartPlayingLater() );
		}else{
			StartCoroutine( StartPlayingAfterCutscene( mData.introCutscene ) );
		}
	}
	
	/// <summary>
	/// Hides the camera and player while the cutscene instance plays and waits its Duration in
	/// scaled time. It then destroys the instance and restores both before StartPlaying.
	/// </summary>
	private IEnumerator StartPlayingAfterCutscene( CinemaDirector.Cutscene cutscenePrefab )
	{
		Debug.Log( "GameState > prepare for cutscene: " + cutscenePrefab );
		
		goatCamera.gameObject.SetActive( false );
		
		GameObject cutsceneGo = (GameObject) Instantiate( cutscenePrefab.gameObject );
		CinemaDirector.Cutscene cutscene = cutsceneGo.GetComponent<CinemaDirector.Cutscene>();
		cutscene.RunningTime = 0;
		cutscene.Play();
		
		player.gameObject.SetActive( false );
		
		Debug.Log( "GameState > playing cutscene" );
		
		yield return new WaitForSeconds( cutscene.Duration );
		
		Destroy( cutsceneGo );
		
		Debug.Log( "GameState > playback complete, start playing" );
		
		goatCamera.gameObject.SetActive( true );
		
		player.gameObject.SetActive( true );
		StartPlaying();
	}
	
	/// <summary>
	/// Replaces automatic bounds with the mission bounds' size and minimum corner. Bounds are
	/// updated before the texture is generated, and the world map stays hidden until a pause shows
	/// it.
	/// </summary>
	private void PrepareMinimap( Bounds mapBounds )
	{
		minimap.setBoundsManually = true;
		minimap.manualBounds = mapBounds.size;
		minimap.manualBoundsMin = mapBounds.min;
		minimap.UpdateBounds();
		minimap.generateMapTexture = true;
		minimap.GenerateMap();
		
		minimap.worldMap.Hide();
	}
	
	/// <summary>
	/// RespawnPlayer runs first and sets the camera target. The camera then moves to cameraStart if
	/// set, otherwise InstantUpdate is called, and the sky and minimap follow.
	/// </summary>
	private void LoadMission()
	{
		RespawnPlayer();
		
		MissionInitializer mData = loadedLevelData.missionData;
		
		if( mData.cameraStart != null )
		{
			goatCamera.transform.position = mData.cameraStart.position;
			goatCamera.transform.rotation = mData.cameraStart.rotation;
		}else{
			goatCamera.InstantUpdate();
		}
		
		if( mData.previewAnimation != null )
		{
			// The preview clip is registered on the camera under the name "preview" and played at
			// once.
			goatCamera.animation.AddClip( mData.previewAnimation, "preview" );
			goatCamera.animation.Play( "preview" );
		}
		
		loadedLevelData.ApplySkySetup( GameRoot.Game.selectedMapType );
	
		PrepareMinimap( mData.GetMissionBounds() );
	}

	public string missionLabel
	{
		get { return GameRoot.Game.currentMission.label; }
		set{}
	}
	
	/// <summary>
	/// Destroys any existing player, spawns a new one at the mission spawn point and registers it
	/// with GameRoot.Game.
	/// </summary>
	private void RespawnPlayer()
	{
		if( player != null )
		{
			Destroy( player.gameObject );
		}
		
		Transform spawnPoint = loadedLevelData.missionData.spawnPoint;
		
		InstantiatePlayer( GameRoot.Game.selectedPlayerType, spawnPoint );
		GameRoot.Game.SetPlayer( player );
	}

	/// <summary>
	/// The prefab comes from the selected player data; playerType appears only in the error
	/// message. The new player is kinematic and the camera is locked on it until StartPlaying
	/// releases both.
	/// </summary>
	private void InstantiatePlayer( GameManager.PlayerType playerType, Transform spawnPoint )
	{
		Player pPrefab = GameRoot.Game.selectedPlayer.playerPrefab;
		
		if( pPrefab == null )
		{
			Debug.LogError( "GameState > can't find player prefab for " + Enum.GetName( typeof( GameManager.PlayerType ), playerType ) );
			return;
		}
		
		player = (Player) Instantiate( pPrefab, spawnPoint.position, spawnPoint.rotation );
		player.gameObject.SetActive( true );
		player.rigidbody.isKinematic = true;
		goatCamera.target = player.transform;
		goatCamera.Lock();
		
		player.ApplyData( GameRoot.Game.selectedPlayer );
	}

	/// <summary>
	/// Unpauses first, then ends the game as a Die end, which reaches HandleonGameEnd without the
	/// NextWave outro branch.
	/// </summary>
	public void OnEndGame()
	{
		Debug.Log( "GameState > on end game" );
		
		GameRoot.Game.UnpauseGame();
		GameRoot.Game.EndGame( GameManager.EndGameType.Die );
	}

	public void OnShowLeaderboard()
	{
		GameRoot.Scores.ShowLeaderboardUI();
	}

	public void OnShowAchievements()
	{
		GameRoot.Scores.ShowAchievementUI();
	}

	/// <summary>
	/// Leaves the current sub-state, skipped when there is none, before entering the new one.
	/// newState must not be null.
	/// </summary>
	public void ChangePlayerState( GameplayState newState )
	{
		Debug.Log( "GameState > change gameplay state " + m_playerState + "->" + newState );
		
		if( m_playerState != null )
		{
			m_playerState.LeaveState();
		}

		m_playerState = newState;
		
		newState.EnterState();
	}

	public void ResetPlayerState()
	{
		ChangePlayerState( defaultState );
	}

	public string ammoString
	{
		get { return player.ammoString; }
		set {  }
	}

	public bool canActivate
	{
		get{ return activator != null ? activator.canActivate : false; }
		set{}
	}

	/// <summary>
	/// Both weapon checks read veteranPlayer, so they need StartPlaying to have run.
	/// </summary>
	public bool canSwitchWeapons
	{
		get{ return veteranPlayer.secondaryWeapon != GameManager.WeaponType.None; }
		set{}
	}

	public bool canAttack
	{
		get{ return veteranPlayer.primaryWeapon != GameManager.WeaponType.None; }
		set{}
	}
}
