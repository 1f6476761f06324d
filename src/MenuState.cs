/*
 * Drives the main menu. EnterState hides every panel, plays menu music and selects a default map
 * and player. It opens level select when a mission is already set, otherwise the title screen.
 * ChangeScreen keeps exactly one current panel, and the button handlers either route through it or
 * forward to GameRoot services. The properties format recharge time and energy for the UI.
 */
using UnityEngine;

public class MenuState : StateBase 
{
	public MenuPanel titleScreen;
	public MenuPanel loadingScreen;
	
	public MenuPanel levelSelectScreen;
	
	public MenuPanel episodeSelectScreen;
	
	public MenuPanel settingsPopup;
	
	public WeaponSelectMode weaponSelect;
	
	MenuPanel currentScreen;
		
	public override void EnterState ()
	{
		base.EnterState ();
		Debug.Log( "MenuState > enter" );
		
		titleScreen.gameObject.SetActive( false );
		loadingScreen.gameObject.SetActive( false );
		
		if( levelSelectScreen != null ) levelSelectScreen.gameObject.SetActive( false );
		if( episodeSelectScreen != null ) episodeSelectScreen.gameObject.SetActive( false );
		
		if( settingsPopup != null ) settingsPopup.gameObject.SetActive( false );
		
		Mission mission = GameRoot.Game.currentMission;
		
		if( mission != null )
		{
			ChangeScreen( levelSelectScreen );
		}else{
			ChangeScreen( titleScreen );
		}
		
		GameRoot.Sound.PlayMusic( 0 );
		
		GameRoot.Game.SelectMap( GameManager.MapType.Map1_Island );
		GameRoot.Game.SelectPlayer( GameManager.PlayerType.Mercenary );
	}
	
	void Update()
	{

	}
	
	public void OnLoadingLabelShown()
	{
		Debug.Log( "MenuState > game level loading" );
		
		GameRoot.Game.LoadGameLevel();
	}

	public void OnHighscorePressed()
	{
		GameRoot.Scores.ShowLeaderboardUI();
	}

	/// <summary>
	/// The first call has no current screen to hide. targetScreen must not be null because Show is
	/// called on it directly.
	/// </summary>
	private void ChangeScreen( MenuPanel targetScreen )
	{
		if( currentScreen != null )
		{
			currentScreen.Hide();
		}

		targetScreen.Show();
		
		currentScreen = targetScreen;
	}

	public void OnStarMission()
	{
		ChangeScreen( loadingScreen );
	}
	
	public void OpenProVersion()
	{
		Application.OpenURL( Config.ProVersionUrl );
	}

	public void ShowProVersionPopup()
	{
	}

	public void CloseProVersionPopup()
	{
	}

	public void ShowLevelSelect()
	{
		ChangeScreen( levelSelectScreen );
	}

	public void ShowAchievementUI()
	{
		GameRoot.Scores.ShowAchievementUI();
	}

	public void OnEpisodeSelect()
	{
		ChangeScreen( levelSelectScreen );
	}

	public void OnPlayPressed()
	{
		ChangeScreen( levelSelectScreen );
	}

	/// <summary>
	/// Goes to the current panel's prevScreen; nothing happens before any screen has been shown.
	/// </summary>
	public void OnBackPressed()
	{
		if( currentScreen == null ) return;
		
		ChangeScreen( currentScreen.prevScreen );
	}

	/// <summary>
	/// Only the camera position is copied from the weapon select transform; rotation is left
	/// unchanged.
	/// </summary>
	public void OnReturnToWeaponSelect()
	{
		Camera.main.transform.position = weaponSelect.cameraTransform.position;
		ChangeScreen( weaponSelect );
	}

	public void OnReturnToTitle()
	{
		ChangeScreen( titleScreen );
	}

	/// <summary>
	/// Same formatting as the gameplay timer but without spaces around the colon, and null at
	/// exactly zero.
	/// </summary>
	public string rechargeTimer 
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
			return min.ToString( "D2" ) + ":" + sec.ToString( "D2" );
		}
		set{}
	}

	public float energyPercent 
	{
		get { return GameRoot.Game.energy / GameRoot.Game.energyTotal; }
		set {  }
	}

	/// <summary>
	/// Current energy is floored before N0 formatting with group separators, e.g. 1234.7 of 2000
	/// gives "1,234/2,000" under an English culture.
	/// </summary>
	public string energyLabel 
	{
		get 
		{
			string stringResult = string.Format("{0}/{1}", Mathf.Floor( GameRoot.Game.energy ).ToString( "N0" ), GameRoot.Game.energyTotal.ToString( "N0" ) ); 
			return stringResult;
		}
		set {  }
	}

	/// <summary>
	/// Toggles the settings popup based on whether its object is currently active.
	/// </summary>
	public void ShowSettingsPopup()
	{
		if( !settingsPopup.gameObject.activeSelf )
		{
			settingsPopup.Show();
		}else{
			settingsPopup.Hide();
		}
	}

	public void OnRestorePurchase()
	{
		GameRoot.Store.RestorePurchase();
	}

	public void OnResetProgress()
	{
		GameRoot.Game.ResetProgress();
	}

	public void OnPlayerSelected()
	{
		ChangeScreen( levelSelectScreen );
	}

	public void OnWatchVideo()
	{
		Debug.Log( "MenuState > show video now" );
		
		GameRoot.Ads.ShowVideo( OnVideoSuccess );
	}
	
	/// <summary>
	/// XP is granted only through this success callback passed to ShowVideo.
	/// </summary>
	private void OnVideoSuccess()
	{
		GameRoot.Game.IncreaseXP( Config.VideoXP );
		
		Debug.Log( "MenuState > ater video watch: " + GameRoot.Game.selectedPlayer.level + "(" + GameRoot.Game.selectedPlayer.xp + ")" );
	}
}
