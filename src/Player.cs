/*
 * Wraps the required DestroyableObject and the VeteranController into one player API for health,
 * damage, healing, ammo and reloading. ApplyData pushes size, defence and max health from
 * PlayerData, resurrects the player and raises onPlayerStatsChanged. Static helpers read direction
 * from the main camera.
 */
using UnityEngine;

[RequireComponent (typeof (DestroyableObject))]
public class Player: MonoBehaviour 
{
	DestroyableObject destroyable;
	VeteranController controller;

	/// <summary>
	/// invoked when player data is applied
	/// </summary>
	public event PlayerStatsDelegate onPlayerStatsChanged;
	public delegate void PlayerStatsDelegate(PlayerData stats);

	public float health 
	{
		get{ return destroyable.hp; }
	}

	public float maxHealth 
	{
		get{ return destroyable.totalHp; }
	}
	
	/// <summary>
	/// The DestroyableObject is fetched once and reused. OnDisable removes the handlers, so
	/// enabling again does not subscribe them twice.
	/// </summary>
	void OnEnable()
	{
		if(destroyable == null)
			destroyable = GetComponent<DestroyableObject>();
		destroyable.onObjectHit += HandleonObjectHit;
		destroyable.onObjectDestroyed += HandleonObjectDestroyed;
		controller = GetComponent<VeteranController>();
	
	}

	void OnDisable()
	{
		destroyable.onObjectHit -= HandleonObjectHit;
		destroyable.onObjectDestroyed -= HandleonObjectDestroyed;
	}
	
	void HandleonObjectDestroyed (DestroyableObject obj, GameObject source)
	{
	}
	
	void HandleonObjectHit (DestroyableObject obj, GameObject source)
	{
	}
	
	public void ReduceHealth(float amount)
	{
		destroyable.ApplyDamage(amount, null, GameManager.DamageType.None);	
	}

	public void Heal(float amount)
	{
		destroyable.Heal(amount);
	}
	
	public static Vector3 lookDirection
	{
		get
		{
			return Camera.main.transform.forward;
		}
	}

	public static float GetTargetHeading(Vector3 targetPosition)
	{
		Transform trans = Camera.main.transform;
		// Returns the cosine between camera forward and the direction to the target: 1 straight
		// ahead, 0 to the side, -1 behind.
		return Vector3.Dot(trans.forward, (targetPosition - trans.position).normalized);
	}

	/// <summary>
	/// Besides triggering the animation, it zeroes both virtual input axes and makes the rigidbody
	/// kinematic, which stops movement.
	/// </summary>
	public void CelebrateGameEnd()
	{
		Animator animator = GetComponent<Animator>();
		if(animator != null)
			animator.SetTrigger("Celebrate");
		VirtualInput.SetAxis(VirtualInput.Axis.Horizontal, 0.0f);
		VirtualInput.SetAxis(VirtualInput.Axis.Vertical, 0.0f);
		rigidbody.isKinematic = true;
	}
	
	public void ApplyData(PlayerData playerData)
	{
		transform.localScale = Vector3.one * playerData.currentStats.size;
		destroyable.defenseFactor = playerData.currentStats.defence;
		destroyable.totalHp = playerData.CalculateMaxHealth();
		destroyable.Resurrect();

		if(onPlayerStatsChanged != null)
			onPlayerStatsChanged(playerData);
	}
	
	public string ammoString
	{
		get
		{
			// Shows ammo as a grouped integer, or three dashes when maxAmmo is zero.
			return controller.maxAmmo != 0? controller.ammo.ToString("N0"): "---";
		}
	}
	public void Reload()
	{
		controller.Reload();
	}
}
