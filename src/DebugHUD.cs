/*
 * Keeps one line of text per category in a singleton and, every frame, joins all lines with
 * newlines into a UILabel on this object or a child. Log overwrites a category's previous text, so
 * each category shows only its latest message. The Hashtable gives no fixed line order.
 */
using UnityEngine;
using System.Collections;

public class DebugHUD : MonoBehaviour {
	UILabel _output = null;
		
	static DebugHUD _instance;
	Hashtable _debugCategories;
	
	public bool silent = false;
	public bool filter = false;
	public string[] filterCategories;
	
	public bool showFps = true;
	public bool keepActive = true;
	
	void Awake () {
		if(keepActive)
			DontDestroyOnLoad(this.gameObject);
		
		_output = GetComponent<UILabel>();
		if (!_output) _output = GetComponentInChildren<UILabel>();
			
		if (_output == null) {
			Debug.LogError("DebugHUD > GuiText component not found");
			this.gameObject.SetActive(false);
			return;
		}
		
		// Silent mode removes the label and this component before _instance is set, so every Log
		// call returns early.
		if(silent)
		{
			Destroy(_output.gameObject);
			Destroy(this);
			return;
		}
		
		if(showFps)
			this.gameObject.AddComponent(typeof(HUDFPS));
						
		_instance = this;
		_debugCategories = new Hashtable();
		_output.text = string.Empty;
		
	}
	
	#region logging functions
	
	public static void Log (string text)
	{
		if(_instance == null) return;
		
		Log("general", text);
	}
	
	public static void Log (string category, string text)
	{
		if(_instance == null) return;
		
		// Filtering applies only when it is enabled and at least one category is listed; otherwise
		// every category is kept.
		if(_instance.filter && _instance.filterCategories.Length > 0)
		{
			foreach(string str in _instance.filterCategories)
			{
				if(str == category)
				{
					_instance._debugCategories[category] = text;
					break;
				}
			}
		}
		else
		{
			_instance._debugCategories[category] = text;
		}
	}
	
	#endregion
	
	#region unity functions
	void Update ()
	{
		string output = string.Empty;
        foreach (string content in _instance._debugCategories.Values)
			output += content + "\n";
		 
		_instance._output.text = output;
	}
	
	#endregion
	
}
