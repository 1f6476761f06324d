using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A playable character: its base data, and its XP and abilities stored per player type. The level
/// is zero-based; Config.LevelXP[i] is what level i+1 costs beyond level i, the last entry repeats.
/// </summary>
public class PlayerData : MonoBehaviour
{
	public GameManager.PlayerType playerType;
	public string labelLong;
	public Player playerPrefab;

	/// <summary>
	/// Base hearts; one heart is 5 health.
	/// </summary>
	public float health = 3;

	public EntityStats.Stats minStats;
	public EntityStats.Stats maxStats;

	EntityStats.Stats m_currentStats = new EntityStats.Stats();
	int m_xp;
	List<GameManager.PlayerAbilities> m_abilities;

	public int xp
	{
		get { Load(); return m_xp; }
	}

	public int level
	{
		get
		{
			int lvl = 0;
			while( lvl < Config.MaxPlayerLevel && xp >= XPForLevel( lvl + 1 ) ) lvl++;
			return lvl;
		}
	}

	/// <summary>
	/// Share of the way from the current level to the next one.
	/// </summary>
	public float xpPercent
	{
		get
		{
			int lvl = level;
			if( lvl >= Config.MaxPlayerLevel ) return 1f;
			return ( xp - XPForLevel( lvl ) ) / (float) LevelCost( lvl );
		}
	}

	/// <summary>
	/// Lerps from minStats to maxStats by level, as EntityStats does.
	/// </summary>
	public EntityStats.Stats currentStats
	{
		get
		{
			float x = level / (float) Config.MaxPlayerLevel;
			m_currentStats.power = Mathf.Lerp( minStats.power, maxStats.power, x );
			m_currentStats.defence = Mathf.Lerp( minStats.defence, maxStats.defence, x );
			m_currentStats.moveSpeed = Mathf.Lerp( minStats.moveSpeed, maxStats.moveSpeed, x );
			m_currentStats.turnSpeed = Mathf.Lerp( minStats.turnSpeed, maxStats.turnSpeed, x );
			m_currentStats.size = Mathf.Lerp( minStats.size, maxStats.size, x );
			m_currentStats.health = Mathf.Lerp( minStats.health, maxStats.health, x );
			return m_currentStats;
		}
	}

	public float CalculateMaxHealth()
	{
		float result = health * 5f;
		Load();
		foreach( GameManager.PlayerAbilities ability in m_abilities )
		{
			if( ability == GameManager.PlayerAbilities.ExtraHealth1 || ability == GameManager.PlayerAbilities.ExtraHealth2 )
			{
				result += Config.HealthPerCanister;
			}
		}
		return Mathf.Min( result, Config.MaxHealth * 5f );
	}

	public bool HasAbility( GameManager.PlayerAbilities ability )
	{
		Load();
		return m_abilities.Contains( ability );
	}

	/// <summary>
	/// Returns false when the player already had it.
	/// </summary>
	public bool AddAbility( GameManager.PlayerAbilities ability )
	{
		if( HasAbility( ability ) ) return false;
		m_abilities.Add( ability );
		Save();
		return true;
	}

	public void AddXP( int amount )
	{
		Load();
		m_xp += amount;
		Save();
	}

	public void ResetData()
	{
		m_xp = 0;
		m_abilities = new List<GameManager.PlayerAbilities>();
		Save();
	}

	static int LevelCost( int level )
	{
		return Config.LevelXP[Mathf.Min( level, Config.LevelXP.Length - 1 )];
	}

	static int XPForLevel( int level )
	{
		int sum = 0;
		for( int i = 0; i < level; i++ ) sum += LevelCost( i );
		return sum;
	}

	string Key( PlayerPrefsExt.PrefKeys key )
	{
		return key + "_" + playerType;
	}

	/// <summary>
	/// Loaded on first use, after GameRoot has loaded (or wiped) the prefs.
	/// </summary>
	void Load()
	{
		if( m_abilities != null ) return;
		m_xp = PlayerPrefsExt.Get<int>( Key( PlayerPrefsExt.PrefKeys.XP ), 0 );
		m_abilities = new List<GameManager.PlayerAbilities>( PlayerPrefsExt.GetEnumArray<GameManager.PlayerAbilities>( Key( PlayerPrefsExt.PrefKeys.Abilities ), new GameManager.PlayerAbilities[0] ) );
	}

	void Save()
	{
		PlayerPrefsExt.Set<int>( Key( PlayerPrefsExt.PrefKeys.XP ), m_xp );
		PlayerPrefsExt.SetEnumArray<GameManager.PlayerAbilities>( Key( PlayerPrefsExt.PrefKeys.Abilities ), m_abilities.ToArray() );
	}
}
