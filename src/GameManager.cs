/*
 * Keeps the game's flow and progression state, shared by the menu and game scenes. Energy is a
 * fractional count that refills at Config.EnergyRefillRate per minute up to Config.TotalEnergy,
 * both for time spent with the game closed (Start) and in real time while it runs (Update);
 * SetEnergy saves the amount with a timestamp. A game runs from StartGame until EndGame, which
 * acts once per game and is reached by timeout in Update, by the player's destruction through the
 * handler SetPlayer subscribes, or by finishing the mission's last task in HitScoringObject.
 * SelectMission must set currentMission before StartGame, which reads it without a null check.
 */
using UnityEngine;
using System;

/// <summary>
/// Game flow and progression: energy, selection of map, mission, player and weapon, the running
/// game (score, timer, tasks, end), XP, abilities and achievements. Lives on the GameRoot object.
/// </summary>
public class GameManager : MonoBehaviour
{
	public enum MapType { Map1_Island, Map2 }
	public enum MissionKeys { None, Mission01, Mission02, Mission03, Mission04, Mission05, Mission06 }
	public enum PlayerType { Mercenary, Ranger }
	public enum WeaponType { None, Pistol1, Rifle, Shotgun, Machete }
	public enum DamageType { None, Push, Explosive }
	public enum EndGameType { Die, TimeOut, Win, NextWave }
	public enum PlayerAbilities { None, ExtraHealth1, ExtraHealth2, Map2 }

	/// <summary>
	/// Ties a map to an ability and a store item; GetUnlockableForMap finds the first binding for a
	/// map.
	/// </summary>
	[Serializable]
	public class UnlockableItemBinding
	{
		public MapType mapType;
		public PlayerAbilities ability;
		public StoreItem item;
	}

	public delegate void SimpleEventDelegate();
	public delegate void AchievementEventDelegate( Achievement achievement );
	public delegate void HitScoringObjectDelegate( ScoringObject objectRef, int score );
	public delegate void GameEndDelegate( int earnedScore, int timeScore, EndGameType endType );
	public delegate void PlayerAbilitiesDelegate( PlayerData targetPlayer, PlayerAbilities ability );

	public event AchievementEventDelegate onAchievementChange;
	public event AchievementEventDelegate onAchievementComplete;
	/// <summary>
	/// Raised from CheckCanPlay only when canPlayNewMission flips, not on every energy change.
	/// </summary>
	public event SimpleEventDelegate onCanPlayChanged;
	public event GameEndDelegate onGameEnd;
	public event SimpleEventDelegate onGamePaused;
	public event SimpleEventDelegate onGameUnpaused;
	public event HitScoringObjectDelegate onHitScoringObject;
	public event PlayerAbilitiesDelegate onPlayerAbilitiesChanged;
	public event SimpleEventDelegate onPlayerChanged;
	public event SimpleEventDelegate onPlayerLevelChanged;
	public event SimpleEventDelegate onWeaponChanged;

	public Mission[] missions;
	public PlayerData[] players;
	public UnlockableItemBinding[] unlockableItems;
	public Achievement[] achievements;
	public PathologicalGames.SpawnPool defaultSpawnPool;
	public XPBall xpBallPrefab;

	/// <summary>
	/// Set through SetPlayer, which also moves the destroyed-event subscription to the new player.
	/// </summary>
	public Player playerRef { get; private set; }
	public Mission currentMission { get; private set; }
	public PlayerData selectedPlayer { get; private set; }
	public PlayerType selectedPlayerType { get; private set; }
	public MapType selectedMapType { get; private set; }
	public MissionKeys selectedMission { get; private set; }
	public WeaponType selectedWeaponType { get; private set; }

	/// <summary>
	/// Starts true and is set true again by EndGame and ResetGame; only UnlockControls clears it.
	/// </summary>
	public bool controlsLocked { get; private set; }
	public bool gameEnded { get; private set; }
	public float timeLeft { get; private set; }
	public int score { get; private set; }

	/// <summary>
	/// Gates the timer in Update and scoring in HitScoringObject, and makes EndGame act once;
	/// StartGame sets it, EndGame and ResetGame clear it.
	/// </summary>
	bool playing;
	Task currentTask;

	float m_energy;
	/// <summary>
	/// Unscaled real time of the last Update, so refill keeps running while paused with timeScale
	/// 0.
	/// </summary>
	float lastEnergyTick;
	/// <summary>
	/// The canPlayNewMission value last reported, compared by CheckCanPlay to detect a change.
	/// </summary>
	bool lastCanPlay;

	void Awake()
	{
		// At Awake selectedPlayerType still holds its default, so this takes the first PlayerData
		// for that type, or null when none matches.
		selectedPlayer = Array.Find( players, match => match.playerType == selectedPlayerType );
		controlsLocked = true;
		timeLeft = Config.GameplayTimer;
	}

	/// <summary>
	/// Prefs are read here, after GameRoot has loaded them in its Awake.
	/// </summary>
	void Start()
	{
		// With no saved amount the player starts with full energy.
		m_energy = PlayerPrefsExt.GetFloat( PlayerPrefsExt.PrefKeys.EnergyAmount, Config.TotalEnergy );
		// With no saved time it defaults to now, so a first run adds no offline refill.
		long time = PlayerPrefsExt.GetLong( PlayerPrefsExt.PrefKeys.EnergyTime, DateTime.UtcNow.Ticks );
		// Energy refills while the game is closed too.
		m_energy = Mathf.Min( energyTotal, m_energy + (float) ( DateTime.UtcNow - new DateTime( time ) ).TotalMinutes * Config.EnergyRefillRate );
		lastEnergyTick = Time.realtimeSinceStartup;
		// Seeding from the loaded energy keeps the first CheckCanPlay from raising a change that
		// never happened.
		lastCanPlay = canPlayNewMission;
		Debug.Log( "GameManager > energy loaded: " + m_energy );

		foreach( Achievement achievement in achievements )
		{
			achievement.Load();
			achievement.Init();
		}

		// Runs after the achievements are loaded.
		CheckMissionLocks();
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		if( m_energy < energyTotal )
		{
			// Elapsed seconds are turned into minutes: 0.5 s at rate 0.2 adds about 0.0017.
			m_energy = Mathf.Min( energyTotal, m_energy + ( now - lastEnergyTick ) / 60f * Config.EnergyRefillRate );
			CheckCanPlay();
		}
		// Updated even when full, so time spent full is not credited after energy is next spent.
		lastEnergyTick = now;

		if( playing )
		{
			// Scaled deltaTime stops the timer while timeScale is 0; the clamp makes the exact
			// zero test below hold.
			timeLeft = Mathf.Max( 0, timeLeft - Time.deltaTime * Config.TimerSpeed );
			if( timeLeft == 0 ) EndGame( EndGameType.TimeOut );
		}
	}

	#region Energy
	public float energy
	{
		get { return m_energy; }
	}

	public float energyTotal
	{
		get { return Config.TotalEnergy; }
	}

	/// <summary>
	/// Seconds to the next whole point, 0 when full.
	/// </summary>
	public float rechargeTimer
	{
		// Example: 2.25 energy at 0.5 per minute gives (3 − 2.25) × 60 / 0.5 = 90 seconds.
		get { return m_energy >= energyTotal ? 0 : ( Mathf.Floor( m_energy ) + 1 - m_energy ) * 60f / Config.EnergyRefillRate; }
	}

	public bool canPlayNewMission
	{
		get { return m_energy >= 1f; }
	}

	public void RefillEnergy()
	{
		Debug.Log( "GameManager > refill energy" );
		SetEnergy( energyTotal );
	}

	void SetEnergy( float value )
	{
		// Every change goes through here: clamped to 0..energyTotal, saved with the current time,
		// and checked for a canPlay change.
		m_energy = Mathf.Clamp( value, 0, energyTotal );
		PlayerPrefsExt.SetFloat( PlayerPrefsExt.PrefKeys.EnergyAmount, m_energy );
		PlayerPrefsExt.SetLong( PlayerPrefsExt.PrefKeys.EnergyTime, DateTime.UtcNow.Ticks );
		CheckCanPlay();
	}

	void CheckCanPlay()
	{
		if( canPlayNewMission == lastCanPlay ) return;
		lastCanPlay = canPlayNewMission;
		if( onCanPlayChanged != null ) onCanPlayChanged();
	}

	/// <summary>
	/// Spends one point of energy and loads the game scene.
	/// </summary>
	public void LoadGameLevel()
	{
		Debug.Log( "GameManager > load game level, energy: " + m_energy );
		// There is no canPlayNewMission check here; with less than one point the clamp leaves 0.
		SetEnergy( m_energy - 1f );
		Application.LoadLevel( Config.GameLevelIndex );
	}
	#endregion

	#region Game flow
	public void StartGame()
	{
		Debug.Log( "GameManager > start game: " + currentMission.missionKey );
		score = 0;
		timeLeft = Config.GameplayTimer;
		gameEnded = false;
		playing = true;

		// Every task is reset before the first one is taken, so a replay starts all of them from
		// scratch; with no task the game ends only by timeout or death.
		foreach( Task task in currentMission.tasks ) task.ResetTask();
		currentTask = currentMission.GetNextTask();
		if( currentTask != null ) currentTask.Activate();
	}

	/// <summary>
	/// Called by a ScoringObject when it is activated; scores only while a game is being played.
	/// </summary>
	public void HitScoringObject( ScoringObject obj )
	{
		if( !playing ) return;

		// XP objects raise the selected player's XP instead of the score.
		if( obj.objectType == ScoringObjectType.XP ) IncreaseXP( obj.score );
		else score += obj.score;

		if( onHitScoringObject != null ) onHitScoringObject( obj, obj.score );

		foreach( Achievement achievement in achievements )
		{
			// Each achievement that lists this object's type gets one step.
			if( Array.IndexOf( achievement.scoringObjects, obj.objectType ) >= 0 ) ProcessAchievement( achievement, 1 );
		}

		if( currentTask != null && obj.objectType == currentTask.targetType )
		{
			currentTask.Step();
			if( currentTask.complete )
			{
				currentTask = currentMission.GetNextTask();
				// Running out of tasks is the only way to win.
				if( currentTask == null ) EndGame( EndGameType.Win );
				else currentTask.Activate();
			}
		}
	}

	/// <summary>
	/// Runs once per game. Only a win earns the time bonus and is saved and reported.
	/// </summary>
	public void EndGame( EndGameType endType )
	{
		// Later calls, such as a timeout after a death, do nothing.
		if( !playing ) return;
		playing = false;
		gameEnded = true;
		Debug.Log( "GameManager > end game: " + endType + ", score: " + score );

		LockControls();

		int timeScore = 0;
		if( endType == EndGameType.Win )
		{
			// Example: 42.4 seconds left with a TimerBonus of 10 gives 424.
			timeScore = Mathf.RoundToInt( timeLeft * Config.TimerBonus );
			currentMission.SaveResult( score + timeScore );
			CheckMissionLocks();

			int mapScore = 0;
			// The map score sums the best results of all its missions, with negative scores
			// counted as zero.
			foreach( Mission mission in GetMissionsForMap( currentMission.mapType ) ) mapScore += Mathf.Max( 0, mission.score );
			GameRoot.Scores.ReportMapScore( currentMission.mapType, mapScore );
		}

		if( onGameEnd != null ) onGameEnd( score, timeScore, endType );
	}

	void HandleonPlayerDestroyed( DestroyableObject obj, GameObject source )
	{
		EndGame( EndGameType.Die );
	}

	public void SetPlayer( Player player )
	{
		// Unhooking the old player first means only the current player's destruction ends the
		// game.
		if( playerRef != null ) playerRef.GetComponent<DestroyableObject>().onObjectDestroyed -= HandleonPlayerDestroyed;
		playerRef = player;
		if( player != null ) player.GetComponent<DestroyableObject>().onObjectDestroyed += HandleonPlayerDestroyed;
	}

	/// <summary>
	/// Clears the game's state; currentMission stays.
	/// </summary>
	public void ResetGame()
	{
		Debug.Log( "GameManager > reset game" );
		playing = false;
		gameEnded = false;
		score = 0;
		timeLeft = Config.GameplayTimer;
		currentTask = null;
		controlsLocked = true;
		// Restores time so a reset from the pause menu does not leave the game frozen.
		Time.timeScale = 1;
	}

	public void RestartGame()
	{
		Debug.Log( "GameManager > restart game" );
		// Unlike LoadGameLevel, a restart spends no energy.
		ResetGame();
		Application.LoadLevel( Config.GameLevelIndex );
	}

	public void PauseGame()
	{
		Debug.Log( "GameManager > pause" );
		Time.timeScale = 0;
		if( onGamePaused != null ) onGamePaused();
	}

	public void UnpauseGame()
	{
		Debug.Log( "GameManager > unpause" );
		Time.timeScale = 1;
		if( onGameUnpaused != null ) onGameUnpaused();
	}

	public void LockControls()
	{
		controlsLocked = true;
	}

	public void UnlockControls()
	{
		controlsLocked = false;
	}
	#endregion

	#region Selection and lookup
	public void SelectMap( MapType mapType )
	{
		Debug.Log( "GameManager > select map: " + mapType );
		selectedMapType = mapType;
	}

	public void SelectMission( MissionKeys missionKey )
	{
		Debug.Log( "GameManager > select mission: " + missionKey );
		selectedMission = missionKey;
		// currentMission becomes null when no mission has this key.
		currentMission = FindMissionWithKey( missionKey );
	}

	public void SelectPlayer( PlayerType playerType )
	{
		Debug.Log( "GameManager > select player: " + playerType );
		selectedPlayerType = playerType;
		// selectedPlayer becomes null when no PlayerData has this type, and the later calls that
		// use it would then fail.
		selectedPlayer = Array.Find( players, match => match.playerType == playerType );
		CheckMissionLocks();
		if( onPlayerChanged != null ) onPlayerChanged();
	}

	public void SelectWeapon( WeaponType weaponType )
	{
		Debug.Log( "GameManager > select weapon: " + weaponType );
		selectedWeaponType = weaponType;
		if( onWeaponChanged != null ) onWeaponChanged();
	}

	public Mission FindMissionWithKey( MissionKeys missionKey )
	{
		return Array.Find( missions, match => match.missionKey == missionKey );
	}

	public Mission[] GetMissionsForMap( MapType mapType )
	{
		return Array.FindAll( missions, match => match.mapType == mapType );
	}

	/// <summary>
	/// The mission after the current one on its map, None when it is the last or still locked.
	/// </summary>
	public MissionKeys GetNextMission()
	{
		if( currentMission == null ) return MissionKeys.None;
		Mission[] list = GetMissionsForMap( currentMission.mapType );
		// Example: on a map with three missions, the third gives index 3 and so None.
		int index = Array.IndexOf( list, currentMission ) + 1;
		if( index >= list.Length ) return MissionKeys.None;
		// The lock is refreshed before it is read.
		list[index].CheckLocked();
		return list[index].isLocked ? MissionKeys.None : list[index].missionKey;
	}

	public UnlockableItemBinding GetUnlockableForMap( MapType mapType )
	{
		return Array.Find( unlockableItems, match => match.mapType == mapType );
	}

	public int starsTotal
	{
		get
		{
			int total = 0;
			foreach( Mission mission in missions ) total += mission.starCount;
			return total;
		}
	}

	void CheckMissionLocks()
	{
		foreach( Mission mission in missions ) mission.CheckLocked();
	}
	#endregion

	#region Progression
	public bool HasPlayerAbility( PlayerAbilities ability )
	{
		return selectedPlayer.HasAbility( ability );
	}

	/// <summary>
	/// A null player means the selected one.
	/// </summary>
	public void AddAbility( PlayerAbilities ability, PlayerData player )
	{
		if( player == null ) player = selectedPlayer;
		Debug.Log( "GameManager > add ability " + ability + " to " + player.playerType );
		// Locks are rechecked either way, but the event is raised only when the player reports the
		// ability as newly added.
		bool added = player.AddAbility( ability );
		CheckMissionLocks();
		if( added && onPlayerAbilitiesChanged != null ) onPlayerAbilitiesChanged( player, ability );
	}

	public void IncreaseXP( int amount )
	{
		int oldLevel = selectedPlayer.level;
		selectedPlayer.AddXP( amount );
		Debug.Log( "GameManager > xp +" + amount + " = " + selectedPlayer.xp + ", level " + selectedPlayer.level );
		// A gain that crosses several levels raises the event once.
		if( selectedPlayer.level != oldLevel && onPlayerLevelChanged != null ) onPlayerLevelChanged();
	}

	/// <summary>
	/// Spawns amount XP balls at position from the default spawn pool.
	/// </summary>
	public void GenerateXPDrop( int amount, Vector3 position )
	{
		for( int i = 0; i < amount; i++ )
		{
			defaultSpawnPool.Spawn( xpBallPrefab.transform, position, Quaternion.identity );
		}
	}

	/// <summary>
	/// Steps the achievement by progress (nothing for zero or less, or once complete) and reports
	/// it.
	/// </summary>
	public void ProcessAchievement( Achievement achievement, int progress )
	{
		if( achievement.complete || progress <= 0 ) return;

		// Progress is applied one Step at a time; progress 3 gives three steps.
		for( int i = 0; i < progress; i++ ) achievement.Step();
		Debug.Log( "GameManager > achievement " + achievement.displayName + ": " + achievement.progress + "/" + achievement.count );

		if( achievement.complete )
		{
			if( onAchievementComplete != null ) onAchievementComplete( achievement );
			// Completion goes to the scores service as a whole achievement, progress otherwise.
			GameRoot.Scores.ApplyAchievement( achievement );
		}
		else
		{
			if( onAchievementChange != null ) onAchievementChange( achievement );
			GameRoot.Scores.ReportAchievementProgress( achievement );
		}
	}

	/// <summary>
	/// Wipes XP, abilities, mission scores and achievements, and refills energy.
	/// </summary>
	public void ResetProgress()
	{
		Debug.Log( "GameManager > reset progress" );
		// All player, mission and achievement resets are grouped in one batch of pref edits.
		PlayerPrefsExt.StartBatchEditing();
		foreach( PlayerData player in players ) player.ResetData();
		foreach( Mission mission in missions ) mission.ResetProgress();
		foreach( Achievement achievement in achievements ) achievement.Reset();
		PlayerPrefsExt.EndBatchEditing();

		RefillEnergy();
		CheckMissionLocks();

		if( onPlayerLevelChanged != null ) onPlayerLevelChanged();
		// None stands for a reset of all abilities on the selected player.
		if( onPlayerAbilitiesChanged != null ) onPlayerAbilitiesChanged( selectedPlayer, PlayerAbilities.None );
	}
	#endregion
}
