/*
 * Turns player level changes into achievement progress: Init records the current progress as the
 * baseline, and each level change reports the gain; for example, a baseline of 2 and a new level
 * of 3 reports 1.
 */
using UnityEngine;

public class LevelupAchievement : Achievement {

	int lastLevelProgress;
	
	public override void Init () {
		base.Init ();	
		Debug.Log ("Init achievement Level-up");
		GameRoot.Game.onPlayerLevelChanged+=HandleonPlayerLevelChanged;
		lastLevelProgress = progress;
		
	}

	void HandleonPlayerLevelChanged ()
	{
		
		int newLevel = GameRoot.Game.selectedPlayer.level;
		
		GameRoot.Game.ProcessAchievement(this, newLevel-lastLevelProgress);
		lastLevelProgress = newLevel;
		
		
		
	}
}
