using UnityEngine;

public class PlayerStatPanel : MonoBehaviour {
	
	public UILabel label;
	public DoubleSliderWidget health;
	public DoubleSliderWidget power;
	public DoubleSliderWidget defence;
	public DoubleSliderWidget speed;
	public DoubleSliderWidget size;
	public UIProgressBar xp;
	public UILabel level;
	
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means only an enabled panel refreshes when
	/// the player's level changes.
	/// </summary>
	void OnEnable()
	{
		GameRoot.Game.onPlayerLevelChanged+=HandleonPlayerLevelChanged;	
	}
	
	void OnDisable()
	{
		GameRoot.Game.onPlayerLevelChanged-=HandleonPlayerLevelChanged;
	}

	void HandleonPlayerLevelChanged ()
	{
		UpdateData(GameRoot.Game.selectedPlayer);
	}
	
	public void UpdateData(PlayerData player)
	{
		if(label!=null)
		{
			label.text=player.labelLong;
		}
		
		// Current health is multiplied by five before display; the last two bounds are fixed at
		// 40.
		health.SetValue(player.health*5f,player.CalculateMaxHealth(),40f,40f);
		power.SetValue(player.minStats.power,player.currentStats.power,player.maxStats.power,player.maxStats.power);
		defence.SetValue(player.minStats.defence,player.currentStats.defence,player.maxStats.defence,player.maxStats.defence);
		speed.SetValue(player.minStats.moveSpeed,player.currentStats.moveSpeed,player.maxStats.moveSpeed,player.maxStats.moveSpeed);
		
		if(size!=null)
		{
			size.SetValue(player.minStats.size,player.currentStats.size,player.maxStats.size,10f);
		}
		
		// Stopping any running tween first keeps an earlier animation from overwriting the new XP
		// value.
		iTween.Stop(gameObject);
		
		// The cast avoids integer division; level 5 with a maximum of 10 animates to 0.5.
		iTween.ValueTo(gameObject, iTween.Hash("from", xp.value, "to", player.level/(float)Config.MaxPlayerLevel, "onupdate", "UpdateXpValue"));
		// Level is zero-based here, so level 0 shows as "1".
		level.text=string.Format("{0}",player.level+1);
	}

	

	/// <summary>
	/// iTween calls this by name each tween step, so renaming it breaks the XP animation.
	/// </summary>
	public void UpdateXpValue(float value)
	{
		xp.value=value;
	}
}
