/*
 * Keeps every setting as a string in a static in-memory cache keyed by PrefKeys and mirrors it
 * into Unity PlayerPrefs under the enum member's name. LoadPrefs refills the cache from
 * PlayerPrefs, and each setter goes through SaveData, which updates the cache and PlayerPrefs,
 * flushes unless batch editing is on, and raises onPrefChanged. Typed getters read only the cache,
 * so LoadPrefs must run before them. GetBool, GetInt, GetFloat, GetLong and Get<T> store the
 * default when the key is missing. Overloads taking a string key bypass the cache and the event
 * and talk to PlayerPrefs directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerPrefsExt {

	/// <summary>
	/// Member names are the PlayerPrefs key strings (see LoadPrefs and SaveData), so renaming a
	/// member leaves its previously saved value unreachable.
	/// </summary>
	public enum PrefKeys{
		Music,NoAds,XP,
		Achievement1,Achievement2,Achievement3,Achievement4,Achievement5,
		Achievement6,Achievement7,Achievement8,Achievement9,Achievement10,
		Achievement11,Achievement12,Achievement13,Achievement14,Achievement15,
		Achievement16,Achievement17,Achievement18,Achievement19,Achievement20,
		Achievement21,Achievement22,Achievement23,Achievement24,Achievement25,
		Abilities,
		EnergyAmount,
		EnergyTime
	}
	

	
	/// <summary>
	/// Raised with the stored string once per stored key during LoadPrefs and on every SaveData
	/// call.
	/// </summary>
	public delegate void PrefChanged(PrefKeys key,string newValue);
	public static event PrefChanged onPrefChanged;


	/// <summary>
	/// A key is absent here until LoadPrefs finds it in PlayerPrefs or a setter writes it.
	/// </summary>
	private static Dictionary<PrefKeys,string> values = new Dictionary<PrefKeys, string>();

	/// <summary>
	/// While true, SaveData writes values but skips PlayerPrefs.Save until EndBatchEditing.
	/// </summary>
	private static bool isBatchEditing = false;

	/// <summary>
	/// Joins and splits array elements, so an element whose string contains this character would
	/// come back as two elements.
	/// </summary>
	const char ArraySeparator = '\u0003';
	/// <summary>
	/// Builds a fresh dictionary, so only keys PlayerPrefs reports with HasKey end up cached, and
	/// listeners are notified per loaded key.
	/// </summary>
	public static void LoadPrefs()
	{
		// GetNames and GetValues are both ordered by underlying value, so index i pairs each name
		// with its own value.
		string[] names = System.Enum.GetNames(typeof(PrefKeys));
		PrefKeys[] keys = (PrefKeys[]) System.Enum.GetValues(typeof(PrefKeys));
		values = new Dictionary<PrefKeys, string>();
		string debugLoadLog = "PlayerPrefsExt > loading prefs\n";
		for (int i = 0; i < names.Length; i++) {
			PrefKeys key = keys[i];
			string name = names[i];
			if(PlayerPrefs.HasKey(name)){
				values[key] = PlayerPrefs.GetString(name);
				debugLoadLog+="\t"+name+" => "+values[key]+"\n";
				if(onPrefChanged!=null){
					onPrefChanged(key,values[key]);
				}
			}
		}
		Debug.Log (debugLoadLog);
	}
	
	/// <summary>
	/// Copies only cached keys back and flushes once; keys never cached keep whatever PlayerPrefs
	/// already holds.
	/// </summary>
	public static void SavePrefs()
	{
		string[] names = System.Enum.GetNames(typeof(PrefKeys));
		PrefKeys[] keys = (PrefKeys[]) System.Enum.GetValues(typeof(PrefKeys));
		for (int i = 0; i < names.Length; i++) {
			if(values.ContainsKey(keys[i]))
				PlayerPrefs.SetString(names[i], values[keys[i]]);
		}
		PlayerPrefs.Save();
	}


	/// <summary>
	/// The cache and PlayerPrefs are updated before the event fires, so a handler that reads the
	/// key back sees the new value.
	/// </summary>
	private static void SaveData(PrefKeys key,string data){
		values[key] = data;
		// Concatenating the enum gives its member name, the same key LoadPrefs looks up.
		PlayerPrefs.SetString(""+key,data);
		if(!isBatchEditing){
			PlayerPrefs.Save();
		}
		if(onPrefChanged!=null){
			onPrefChanged(key,data);
		}
	}

	/// <summary>
	/// Flush-only overload used by the string-key setters and by EndBatchEditing.
	/// </summary>
	private static void SaveData(){
		if(!isBatchEditing){
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Suppress PlayerPrefs.Save for optimization.
	/// Must be used with EndBatchEditing method
	/// </summary>
	public static void StartBatchEditing()
	{
		isBatchEditing = true;             
	}
	
	/// <summary>
	/// Calls PlayerPrefs.Save (that will flush file buffers).
	/// Must be used with StartBatchEditing method
	/// </summary>
	public static void EndBatchEditing()
	{
		// The flag must be cleared first, because SaveData skips the flush while it is set.
		isBatchEditing = false;
		SaveData();
	}           
	
	/// <summary>
	/// Values written by SetBool read "True" or "False", which bool.Parse accepts; an unparseable
	/// cached string returns the default without overwriting it, while a missing key writes the
	/// default through SetBool, which flushes and raises onPrefChanged.
	/// </summary>
	public static bool GetBool (PrefKeys key, bool defaultValue = false)
	{		
		string stringData = string.Empty;
		if (values.TryGetValue(key, out stringData)) {
			try {
				bool result = (bool.Parse (stringData) == true);
				return result;
			} catch {
				return defaultValue;
			}
		} else {
			SetBool(key, defaultValue);
			return defaultValue;
		}
	}
	
	/// <summary>
	/// There is no try/catch here, so a cached string that is not an integer throws
	/// FormatException; a missing key stores the default.
	/// </summary>
	public static int GetInt (PrefKeys key, int defaultValue=0)
	{
		string stringData = string.Empty;
		
		if (values.TryGetValue (key, out stringData)) {
			int result = int.Parse (stringData);
			return result;
		} else {
			SetInt(key,defaultValue);
			return defaultValue;
		}
	}
	
	
	/// <summary>
	/// A missing key returns null, unlike GetEnumArray, and nothing is stored. Empty entries are
	/// kept, so an empty stored string gives one element converted from "", which throws for
	/// numeric T.
	/// </summary>
	public static T[] GetArray<T>(PrefKeys key)
	{
		string stringData = string.Empty;
		if (values.TryGetValue(key, out stringData)) {
			string[] data = stringData.Split(ArraySeparator);
			int len = data.Length;
			
			T[] array = new T[len];
			for (int i = 0; i < len; i++) {
				array[i] = (T) System.Convert.ChangeType(data[i], typeof(T));
			}
			return array;
		} 
		else 
		{
			return null;
		}
	}
	
	/// <summary>
	/// Empty entries are dropped, so both an empty stored string and a missing key give an empty
	/// array. Each element is an enum member name; Enum.Parse throws on a name T does not define.
	/// </summary>
	public static T[] GetEnumArray<T>(PrefKeys key)
	{
		string stringData = string.Empty;
		if (values.TryGetValue(key, out stringData)) {
			string[] data = stringData.Split(new char[]{ArraySeparator}, System.StringSplitOptions.RemoveEmptyEntries);
			int len = data.Length;
			
			T[] array = new T[len];
			for (int i = 0; i < len; i++) {
				array[i] = (T) System.Enum.Parse(typeof(T), data[i]);
			}
			return array;
		} 
		else 
		{
			return new T[]{};
		}
	}
	
	/// <summary>
	/// Reads PlayerPrefs directly instead of the cache and does not store the default when the key
	/// is missing.
	/// </summary>
	public static T[] GetEnumArray<T>(string key, T[]defaultValue)
	{
		string stringData = string.Empty;
		if (PlayerPrefs.HasKey(key)) {
			stringData = PlayerPrefs.GetString(key, string.Empty);
			string[] data = stringData.Split(new char[]{ArraySeparator}, System.StringSplitOptions.RemoveEmptyEntries);
			int len = data.Length;
			
			T[] array = new T[len];
			for (int i = 0; i < len; i++) {
				array[i] = (T) System.Enum.Parse(typeof(T), data[i]);
			}
			return array;
		} 
		else 
		{
			return defaultValue;
		}
	}
	
	/// <summary>
	/// This parse and SetFloat's ToString both use the current culture; a missing key stores the
	/// default.
	/// </summary>
	public static float GetFloat (PrefKeys key, float defaultValue)
	{
		string stringData = string.Empty;
		if (values.TryGetValue (key, out stringData)) {
			float result = float.Parse (stringData);
			return result;
		} else {
			SetFloat(key,defaultValue);
			return defaultValue;
		}
	}
	
	/// <summary>
	/// Like GetInt: a non-numeric cached string throws, and a missing key stores the default.
	/// </summary>
	public static long GetLong (PrefKeys key, long defaultValue)
	{
		string stringData = string.Empty;
		if (values.TryGetValue (key, out stringData)) {
			long result = long.Parse (stringData);
			return result;
		} else {
			SetLong(key,defaultValue);
			return defaultValue;
		}
	}
	
	/// <summary>
	/// Converts the cached string with Convert.ChangeType; a missing key stores the default through
	/// Set, which calls GetType on it, so a null default throws there.
	/// </summary>
	public static T Get<T>(PrefKeys key, T defaultValue)
	{
		string stringData = string.Empty;
		if (values.TryGetValue (key, out stringData)) {						
			return (T) System.Convert.ChangeType(stringData, typeof(T));
		} 
		else 
		{
			Set(key,defaultValue);
			return defaultValue;
		}
	}
	
	/// <summary>
	/// Reads PlayerPrefs directly instead of the cache and leaves a missing key unwritten.
	/// </summary>
	public static T Get<T>(string key, T defaultValue)
	{
		string stringData = string.Empty;		
		if(PlayerPrefs.HasKey(key)){
			stringData = PlayerPrefs.GetString(key, string.Empty);			
			return (T) System.Convert.ChangeType(stringData, typeof(T));
		} else {
			return defaultValue;
		}
	}
				
	/// <summary>
	/// For enums, ChangeType to string yields member names, so two members A and B are stored as
	/// "A", the separator, then "B"; an empty array stores "", which GetEnumArray reads back as
	/// empty.
	/// </summary>
	public static void SetEnumArray<T>(PrefKeys key, T[] array) {
		int len = array.Length;
		string[] data = new string[len];
		for (int i = 0; i < len; i++) {
			data[i] = (string) System.Convert.ChangeType(array[i], typeof(string));
		}
		string value = string.Join(ArraySeparator.ToString(), data);
		SaveData(key, value);
	}
	
	/// <summary>
	/// Writes PlayerPrefs only, so the cache is not updated and onPrefChanged is not raised.
	/// </summary>
	public static void SetEnumArray<T>(string key, T[] array) {
		int len = array.Length;
		string[] data = new string[len];
		for (int i = 0; i < len; i++) {
			data[i] = (string) System.Convert.ChangeType(array[i], typeof(string));
		}
		
		string value  =  string.Join(ArraySeparator.ToString(), data);
		PlayerPrefs.SetString(key,value);
		SaveData();
	}
		
	/// <summary>
	/// Each typed setter formats the value with ToString and routes it through SaveData for
	/// caching, flushing and notification.
	/// </summary>
	public static void SetInt (PrefKeys key, int value)
	{
		string stringData = value.ToString();

		SaveData(key, stringData);
	}
	
	public static void SetBool (PrefKeys key, bool value)
	{
		string stringData = value.ToString();

		SaveData(key, stringData);
	}
	
	public static void SetFloat (PrefKeys key, float value)
	{
		string stringData = value.ToString();

		SaveData(key, stringData);
	}
	
	public static void SetLong(PrefKeys key,long value){
		string stringData = value.ToString();

		SaveData(key,stringData);
	}
	
	
	/// <summary>
	/// Invokes the runtime type's parameterless ToString by reflection, so a null value throws
	/// before anything is saved.
	/// </summary>
	public static void Set<T>(PrefKeys key, T value) {
		System.Type primitive = value.GetType();
		System.Reflection.MethodInfo method = primitive.GetMethod("ToString", new System.Type[]{});
		string stringData = (string) method.Invoke(value, null);

		SaveData(key, stringData);
	}
	
	/// <summary>
	/// Writes PlayerPrefs only, bypassing the cache and the event, then flushes unless batch
	/// editing is on.
	/// </summary>
	public static void Set<T>(string key, T value) {
		System.Type primitive = value.GetType();
		System.Reflection.MethodInfo method = primitive.GetMethod("ToString", new System.Type[]{});
		string stringData = (string) method.Invoke(value, null);
		PlayerPrefs.SetString(key,stringData);
		SaveData();
	}
}
