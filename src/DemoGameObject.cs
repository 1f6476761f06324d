/*
 * Test component that logs once at start, then on each GUI pass labels the runtime and detected
 * platform, the selected version and a bundled string.
 */
using UnityEngine;
using brisaVik.BundleEditor;

public class DemoGameObject : MonoBehaviour {
	public BundleProperty someBundledString;

	void Start(){
		Debug.Log("Free version");
	}
	
	void OnGUI() {
		var msg = "Runtime Platform: " + Application.platform + 
			"\nDetected Platform: " + BundleEditorTools.GetRuntimePlatform() + 
			"\nVersion: " + BundleInfo.SelectedVersionId +
			"\nsomeBundledString: " + someBundledString.stringValue
		;
		GUI.Label(GUILayoutUtility.GetRect(Screen.width, 150), msg);
	}
}
