/*
 * Selects content by platform and version: BundleEditorTools maps Unity's running platform to a
 * Platforms flag, BundleInfo fixes the selected version id, and BundleSelector compares both with
 * its own settings. Two components toggle their GameObject in OnEnable from these checks, and
 * BundleProperty resolves one of several strings, with entry 0 as fallback.
 */
using UnityEngine;
using System;

namespace brisaVik.BundleEditor {
	/// <summary>
	/// Each member, Any included, is a separate bit; BundleSelector compares masks with ==, while
	/// PlatformGameObject tests them with &amp;.
	/// </summary>
	[Flags]
	public enum Platforms {
		Any = 1,
		Web = 2,
		Standalone = 4,
		iPhone = 8,
		Android = 16,
		WP8 = 32,
	};

	[System.Serializable]
	public class BundleSelector{
		public Platforms platform = Platforms.Any;
		public string versionId = "*";

		public bool MatchActiveBundle(){
			return MatchBundle(BundleEditorTools.GetRuntimePlatform(), BundleInfo.SelectedVersionId);
		}
		
		/// <summary>
		/// Example: a selector for Android with "*" fails against (iPhone, "FREE_VERSION") but
		/// passes against (Any, "FREE_VERSION"); platforms are compared with ==, so a mask like
		/// Android|iPhone equals neither single runtime value.
		/// </summary>
		public bool MatchBundle(Platforms matchPlatform, string matchVersionId){
			return 
				(platform == Platforms.Any || matchPlatform == Platforms.Any || platform == matchPlatform) &&
				(versionId == "*" || versionId == matchVersionId);
		}
	}

	public class BundleEditorTools {
		public const string PlatformsKey = "BundleEditor.Platforms";
		public const string DebugModeKey = "BundleEditor.DebugMode";
		
		public static Platforms DefaultPlatforms = Platforms.Standalone | 
			Platforms.iPhone | Platforms.Android;

		/// <summary>
		/// Unlisted platforms return Any, which MatchBundle treats as a wildcard.
		/// </summary>
		public static Platforms GetRuntimePlatform(){
			switch(Application.platform){
			case RuntimePlatform.Android:
				return Platforms.Android;
			case RuntimePlatform.IPhonePlayer:
				return Platforms.iPhone;
			case RuntimePlatform.OSXWebPlayer:
			case RuntimePlatform.WindowsWebPlayer:
				return Platforms.Web;
			case RuntimePlatform.OSXPlayer:
			case RuntimePlatform.WindowsPlayer:
			case RuntimePlatform.LinuxPlayer:
				return Platforms.Standalone;
			case RuntimePlatform.WP8Player:
				return Platforms.WP8;
			default:
				return Platforms.Any;
			}
		}
		
		public static string GetRuntimeVersionId() {
			return BundleInfo.SelectedVersionId;
		}
		
		/// <summary>
		/// Range with int bounds excludes its upper bound, giving 0 to 999998; the number is
		/// written as hex, so 255 yields "FF version".
		/// </summary>
		public static string GenerateRandomVersionLabel() {
			return UnityEngine.Random.Range(0, 999999).ToString("X") + " version";
		}
	}
	
	[AddComponentMenu("brisaVik/Bundle Editor/Platform+Version Game Object")]
	public class BundleGameObject : MonoBehaviour {
		public BundleSelector[] versions = new BundleSelector[1];
		public bool enableMatch = true;
		
		void OnEnable(){
			UpdateState();
		}
		
		/// <summary>
		/// One matching selector is enough; a match sets the object active to enableMatch and no
		/// match to its opposite, so enableMatch false hides the object on matching bundles.
		/// </summary>
		private void UpdateState(){
			var match = false;
			foreach(BundleSelector bundle in versions){
				if (bundle.MatchActiveBundle()){
					match = true;
					break;
				}
			}
			
			gameObject.SetActive(match ? enableMatch : !enableMatch);
		}
	}

	public class BundleInfo {
		public static readonly string SelectedVersionId = "FREE_VERSION";
		public static readonly string SelectedVersionLabel = "Free Version";
	}
	
	[System.Serializable]
	public class BundleProperty {
		[UnityEngine.SerializeField]
			public BundleString[] strings = new BundleString[1];
		
		[Serializable]
		public class BundleString {
			//Platforms and versions this value is for
			public BundleSelector selector = new BundleSelector();
			
			//Bundled value string
			public string value = String.Empty;
		}

		/// <summary>
		/// Entry 0 is the default and is never tested against a selector; later entries are scanned
		/// in order and the first match wins. Example: [default "a", Android "b", Any "c"] gives
		/// "b" on Android, "c" on iPhone and "a" on an unrecognised platform.
		/// </summary>
		public string stringValue {
			get {
				//Get number of bundled values
				var count = strings.Length;
				
				//If single value bundle - return the value
				if (count == 1){
					return strings[0].value;
				}
				
				//Get runtime platform
				var runtimePlatform = BundleEditorTools.GetRuntimePlatform();
				
				//If active platform is not recognized - return the default value
				if (runtimePlatform == Platforms.Any){
					return strings[0].value;
				}
				
				//Iterate through bundles skipping default one
				for (var index = 1; index < count; index++){
					var bundle = strings[index];
					
					//If the bundle matches runtime platform and version
					if (bundle.selector.MatchBundle(runtimePlatform, BundleInfo.SelectedVersionId)){
						//Return the bundled value
						return bundle.value;
					}
				}
				
				//If no matching bundle found - return the default one
				return strings[0].value;
			}
		}
		
		public static implicit operator string(BundleProperty property) {
			return property.stringValue;
		}
	}
	
	[AddComponentMenu("brisaVik/Bundle Editor/Platform Game Object")]
	public class PlatformGameObject : MonoBehaviour {
		public string version;
		public Platforms platforms = Platforms.Any;
		public bool enableMatch = true;
		
		void OnEnable(){
			UpdateState();
		}
		
		private void UpdateState(){
			var match = false;
			
			// Only an exact Any mask skips the check; otherwise one shared bit suffices, so
			// Android|iPhone matches on either platform.
			if (platforms == Platforms.Any){
				match = true;
			}else{
				var platform = BundleEditorTools.GetRuntimePlatform();
				match = (platforms & platform) != 0;
			}
			
			gameObject.SetActive(match ? enableMatch : !enableMatch);
		}
	}
}
