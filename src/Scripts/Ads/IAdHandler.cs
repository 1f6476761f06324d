/*
 * Ad provider contract: Initialize with setup info and manager, then per-moment show calls.
 */
using System;

namespace Scripts.Ads {
	public interface IAdHandler {
		void Initialize(AdSetupInfo info, AdsManager manager);
		void ShowStartupAds();
		void ShowMissionStartAds();
		void ShowMissionEndAds();
		void ShowPauseGameAds();
		void ShowVideo(Action successCallback);
	}
}
