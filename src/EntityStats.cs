/*
 * Scales an entity's stats and body size with its level. Each stat is interpolated between
 * minStats and maxStats by level/maxLevel. The object is rescaled uniformly to the new size while
 * the bottom of its collider stays in place. Defence and health are then passed to a
 * DestroyableObject, which is resurrected. This runs on enable and whenever ChangeLevel is called.
 */
using UnityEngine;

public class EntityStats : MonoBehaviour {
	
	public int level = 0;
	public int maxLevel = 4;
	
	[System.Serializable]
	public class Stats {
		public float power = 0;
		public float defence = 0;
		public float moveSpeed = 0;
		public float turnSpeed = 0;
		public float size;
		public float health;
	}
	
	public Stats minStats;
	public Stats maxStats;
	
	[HideInInspector]
	public Stats currentStats = new Stats();
	
	void OnEnable () {
		UpdateCurrentStats();
	}
	
	public void ChangeLevel () {
		
		// ChangeLevel only clamps, so level must be assigned before calling it.
		level = Mathf.Clamp(level, 0, maxLevel );
		UpdateCurrentStats();
	}
	
	void UpdateCurrentStats() {
		
		// Example: level 2 with maxLevel 4 gives 0.5, so each stat lands midway between its min
		// and max.
		float x = level/(float)maxLevel;
		
		currentStats.power = Mathf.Lerp( minStats.power, maxStats.power, x);
		currentStats.defence = Mathf.Lerp( minStats.defence, maxStats.defence, x);
		currentStats.moveSpeed = Mathf.Lerp( minStats.moveSpeed, maxStats.moveSpeed, x);
		currentStats.turnSpeed = Mathf.Lerp( minStats.turnSpeed, maxStats.turnSpeed, x);
		currentStats.size = Mathf.Lerp( minStats.size, maxStats.size, x);
		currentStats.health = Mathf.Lerp( minStats.health, maxStats.health, x);
		
		//resize
		var zeroPoint = new Vector3(transform.position.x, collider.bounds.min.y, transform.position.z);
		// Pivot height above the collider bottom in unscaled units: a pivot 1 above the bottom at
		// scale 2 gives 0.5, which at size 3 puts it 1.5 above.
		var localPoint = (transform.position-zeroPoint)/transform.localScale.y;
		
		transform.localScale = Vector3.one*currentStats.size;
		
		// Lifted 0.1 above the bottom it stood on so the rescaled collider does not start inside the
		// ground.
		zeroPoint.y += 0.1f;
		transform.position = zeroPoint + localPoint*currentStats.size;
		
		var destr = GetComponent<DestroyableObject>();
		if (destr!=null) {
			destr.defenseFactor = currentStats.defence;
			destr.totalHp = currentStats.health;
			destr.Resurrect();
		}
		
	}
	
	void OnDrawGizmos() {
		
		Gizmos.color = Color.blue;
		var zeroPoint = new Vector3(transform.position.x, collider.bounds.min.y, transform.position.z);
		Gizmos.DrawCube(zeroPoint, Vector3.one*0.2f);
		
	}
	
}
