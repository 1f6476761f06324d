using UnityEngine;

/// <summary>
/// A mission of a map; its tasks are its child Task components. The best score (-1 when unplayed)
/// and the stars are stored per mission key.
/// </summary>
public class Mission : MonoBehaviour
{
	public enum MissionType
	{
		Normal,
		Veteran
	}

	public GameManager.MissionKeys missionKey;
	public GameManager.MapType mapType;
	public MissionType missionType;

	public string label;
	public string title;
	public string info;
	public float daytime;

	public Task[] tasks;

	public GameManager.WeaponType primaryWeapon;
	public GameManager.WeaponType secondaryWeapon;

	/// <summary>
	/// The score that counts as 100% for the star thresholds.
	/// </summary>
	public int maxScore = 1000;

	public bool isLocked { get; private set; }

	public int score
	{
		get { return PlayerPrefsExt.Get<int>( missionKey + "_score", -1 ); }
	}

	public int starCount
	{
		get { return PlayerPrefsExt.Get<int>( missionKey + "_stars", 0 ); }
	}

	void Awake()
	{
		if( tasks == null || tasks.Length == 0 )
		{
			tasks = GetComponentsInChildren<Task>();
		}
	}

	/// <summary>
	/// Locked while the mission before it on the same map has no star, and on map 2 while the
	/// selected player lacks its ability, as the map's episode button is.
	/// </summary>
	public void CheckLocked()
	{
		Mission[] list = GameRoot.Game.GetMissionsForMap( mapType );
		int index = System.Array.IndexOf( list, this );
		isLocked = index > 0 && list[index - 1].starCount == 0
			|| mapType == GameManager.MapType.Map2 && !GameRoot.Game.HasPlayerAbility( GameManager.PlayerAbilities.Map2 );
	}

	public Task GetNextTask()
	{
		return System.Array.Find( tasks, task => !task.complete );
	}

	public int CalculateStarsForScore( int score )
	{
		float share = score / (float) maxScore;
		int stars = 0;
		foreach( float threshold in Config.StarThreshold )
		{
			if( share >= threshold ) stars++;
		}
		return stars;
	}

	/// <summary>
	/// Keeps the best score and the most stars.
	/// </summary>
	public void SaveResult( int newScore )
	{
		Debug.Log( "Mission > " + missionKey + " result: " + newScore + ", best: " + score );
		if( newScore > score ) PlayerPrefsExt.Set<int>( missionKey + "_score", newScore );

		int stars = CalculateStarsForScore( newScore );
		if( stars > starCount ) PlayerPrefsExt.Set<int>( missionKey + "_stars", stars );
	}

	public void ResetProgress()
	{
		PlayerPrefsExt.Set<int>( missionKey + "_score", -1 );
		PlayerPrefsExt.Set<int>( missionKey + "_stars", 0 );
	}
}
