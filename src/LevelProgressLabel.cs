using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class LevelProgressLabel : MonoBehaviour
{
	public string format = "{0}/{1}";

	private UILabel m_LabelComponent;
	
	void OnEnable()
	{
		if(m_LabelComponent == null)
		{
			m_LabelComponent = GetComponent<UILabel>();
		}
		
		// The level cap is Config.MaxPlayerLevel and is not read from player data.
		m_LabelComponent.text = string.Format(format, GameRoot.Game.selectedPlayer.level, Config.MaxPlayerLevel);
	}
}
