using UnityEngine;
using System;

/// <summary>
/// The ad network's ids, set on the AdsManager.
/// </summary>
[Serializable]
public class AdSetupInfo
{
	public string appId;
	public string appSignature;
}

/// <summary>
/// Shows the ad network's ads at the game's ad points; no interstitials once the NoAds pref is
/// set. The callbacks run after the ad.
/// </summary>
public class AdsManager : MonoBehaviour
{
	public AdSetupInfo setupInfo;

	Scripts.Ads.IAdHandler handler;

	void Awake()
	{
		handler = new ChartboostSDK.ChartboostAdHandler();
		handler.Initialize( setupInfo, this );
	}

	bool noAds
	{
		get { return PlayerPrefsExt.GetBool( PlayerPrefsExt.PrefKeys.NoAds ); }
	}

	public void ShowStartupAds()
	{
		Debug.Log( "AdsManager > startup ads, no ads: " + noAds );
		if( !noAds ) handler.ShowStartupAds();
	}

	public void ShowMissionStartAds()
	{
		Debug.Log( "AdsManager > mission start ads, no ads: " + noAds );
		if( !noAds ) handler.ShowMissionStartAds();
	}

	public void ShowMissionEndAds( Action<bool> callback )
	{
		Debug.Log( "AdsManager > mission end ads, no ads: " + noAds );
		bool show = !noAds;
		if( show ) handler.ShowMissionEndAds();
		if( callback != null ) callback( show );
	}

	public void ShowPauseGameAds( Action<bool> callback )
	{
		Debug.Log( "AdsManager > pause game ads, no ads: " + noAds );
		bool show = !noAds;
		if( show ) handler.ShowPauseGameAds();
		if( callback != null ) callback( show );
	}

	/// <summary>
	/// A rewarded video is asked for by the player, so NoAds does not stop it; the handler calls
	/// successCallback when it was watched.
	/// </summary>
	public void ShowVideo( Action successCallback )
	{
		Debug.Log( "AdsManager > show video" );
		handler.ShowVideo( successCallback );
	}
}
