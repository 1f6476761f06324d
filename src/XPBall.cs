/*
 * Pooled pickup that, on each enable, resets its physics and pops out in a random upward-leaning
 * direction with a random size and color. Its phases are measured from enable time: scoring turns
 * on after pickupTimeout, and gravity switches off and the trigger on after aliveTimeout. After
 * that it is pulled toward the player while in range, until lifeTime, when it returns to the pool
 * and marks itself activated.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody), typeof(ScoringObject))]
public class XPBall : MonoBehaviour {
	
	private float creationTime;
	private bool isLive;
	
	public Vector3 randomDirection;
	public float randomForce;
	public float aliveTimeout = 1f;
	public float pickupTimeout = 0.5f;
	public float lifeTime = 1f;
	
	public float maxPlayerDistance = 60f;
	public float attractForce = 10f;
	
	public Color[] randomColors;
	
	public Renderer targetRenderer;
	public Light targetLight;
	
	public float randomSizeMin = 0.1f;
	public float randomSizeMax = 0.15f;
	
	private ScoringObject scoring;
	private float startDrag;
	
	void Awake ()
	{
		scoring = GetComponent<ScoringObject>();
		// Cached once so each reuse from the pool starts with the authored drag rather than the
		// 0.5 or 10 set in flight.
		startDrag = rigidbody.drag;
	}
	
	void OnEnable ()
	{
		this.creationTime = Time.time;
		scoring.enabled = false;
		
		collider.isTrigger = false;
		rigidbody.useGravity = true;
		rigidbody.drag = startDrag;
		
		isLive = false;
		
		// The vertical part is at least half of randomForce before normalising, so a positive
		// randomForce always gives an upward component.
		Vector3 randomDir = new Vector3(
			Random.Range(-randomDirection.x, randomDirection.x),
			Random.Range(randomForce / 2, randomForce),
			Random.Range(-randomDirection.z, randomDirection.z)
			);
		
		randomDir.Normalize();
		
		rigidbody.AddForce(randomDir * randomForce, ForceMode.VelocityChange);
		
		float scale = Random.Range(randomSizeMin, randomSizeMax);
		this.transform.localScale = new Vector3(scale, scale, scale);
		
		if(randomColors.Length > 0)
		{
			Color color = randomColors[Random.Range(0, randomColors.Length)];
			if(targetRenderer != null)
				targetRenderer.material.SetColor("_Color", color);
			
			if(targetLight != null)
				targetLight.color = color;
		}
	}
	
	void Update ()
	{
		if(!isLive)
		{
			if(Time.time - creationTime >= pickupTimeout)
				scoring.enabled = true;
			
			if(Time.time - creationTime >= aliveTimeout)
			{
				isLive = true;
				rigidbody.useGravity = false;
				collider.isTrigger = true;
			}
		}
		else
		{
			if(GameRoot.instance != null && GameRoot.Player != null)
			{
								
				Vector3 playerCenter = GameRoot.Player.collider.bounds.center;
				
				float distSq = (this.transform.position - playerCenter).sqrMagnitude;
				if(distSq <= maxPlayerDistance * maxPlayerDistance)
				{
					rigidbody.AddForce( (playerCenter - this.transform.position).normalized * attractForce, ForceMode.Acceleration);
					rigidbody.drag = 0.5f;
				}
				else
				{
					// High drag outside maxPlayerDistance quickly stops the ball once the pull no
					// longer applies.
					rigidbody.drag = 10f;
				}
			}
			
			if(Time.time - creationTime >= lifeTime)
			{
				GameRoot.Game.defaultSpawnPool.Despawn(this.transform);
				scoring.activated = true;
			}
		}
		
		// Turns toward the camera every frame, like a billboard.
		this.transform.LookAt(Camera.main.transform.position);
	}
}
