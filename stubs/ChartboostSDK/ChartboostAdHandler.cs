// Stand-in for the Chartboost ad network SDK: logs each ad it is asked to show; a rewarded video always completes.
using System;
using Scripts.Ads;
using UnityEngine;

namespace ChartboostSDK {
	public class ChartboostAdHandler : IAdHandler {
		public void Initialize(AdSetupInfo info, AdsManager manager) {
			Debug.Log("ChartboostAdHandler > initialized");
		}

		public void ShowStartupAds() { Debug.Log("ChartboostAdHandler > show startup ad"); }

		public void ShowMissionStartAds() { Debug.Log("ChartboostAdHandler > show mission start ad"); }

		public void ShowMissionEndAds() { Debug.Log("ChartboostAdHandler > show mission end ad"); }

		public void ShowPauseGameAds() { Debug.Log("ChartboostAdHandler > show pause game ad"); }

		/// <summary>The video plays to its end at once: the callback runs.</summary>
		public void ShowVideo(Action successCallback) {
			Debug.Log("ChartboostAdHandler > show video");
			if (successCallback != null) successCallback();
		}
	}
}
