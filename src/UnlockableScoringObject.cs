/*
 * Removes its object on enable if the linked ability is already owned. Otherwise it listens to the
 * sibling ScoringObject and grants the ability when that object activates, either to every player
 * or with a null player argument.
 */
using UnityEngine;

public class UnlockableScoringObject : MonoBehaviour {
	
	public GameManager.PlayerAbilities linkedAbility;
	public bool addToAllPlayers;
	
	void OnEnable () 
	{
		if(GameRoot.instance == null) return;
		
		if(GameRoot.Game.HasPlayerAbility(linkedAbility)) {
			Destroy(this.gameObject);
		}
		else
		{
			ScoringObject obj = GetComponent<ScoringObject>();
			obj.onObjectActivated += HandleonObjectActivated;
		}
	}
	
	void OnDisable ()
	{
		if(GameRoot.instance == null) return;
		ScoringObject obj = GetComponent<ScoringObject>();
		obj.onObjectActivated -= HandleonObjectActivated;
	}

	void HandleonObjectActivated (ScoringObject self)
	{
		if(addToAllPlayers)
		{
			foreach(PlayerData data in GameRoot.Game.players)
				GameRoot.Game.AddAbility(linkedAbility, data);
		}
		else
			GameRoot.Game.AddAbility(linkedAbility, null);
	}
}
