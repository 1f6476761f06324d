/*
 * Collects XP when its ScoringObject is activated, and also on each hit when generateOnHit is set.
 * It then releases the XP through GameRoot.Game.GenerateXPDrop in random chunks spaced by
 * delayBetweenDrops. If the scoring object has destroyOnActivate set, the whole amount is
 * generated at once instead.
 */
using UnityEngine;

public class XPDropGenerator : MonoBehaviour {
    private ScoringObject scoringObject;
    private DestroyableObject destroyableObject;

    public int xpMin;
	public int xpMax = 2;

    public float delayBetweenDrops = 0.1f;
	private int xpLeft;
	private float lastDropTime;
	private Vector3 dropPoint;

    public bool generateOnHit;

	void OnEnable () {
        scoringObject = GetComponent<ScoringObject>();
        if (scoringObject != null) {
            scoringObject.onObjectActivated += HandleonObjectActivated;
        }
      
        destroyableObject = GetComponent<DestroyableObject>();
        if (destroyableObject != null && generateOnHit) {
            destroyableObject.onObjectHit += HandleonObjectHit;
        }
    }

    void HandleonObjectHit (DestroyableObject obj, GameObject source) {
        dropPoint = scoringObject.position;
        xpLeft += Random.Range(xpMin, xpMax);
    }

	void HandleonObjectActivated (ScoringObject self) {	
		dropPoint = scoringObject.position;
		// Integer Random.Range excludes the maximum, so the defaults 0 and 2 add 0 or 1.
		xpLeft += Random.Range(xpMin, xpMax);

		if (scoringObject.destroyOnActivate){
            if (GameRoot.instance != null)
			    GameRoot.Game.GenerateXPDrop(xpLeft, dropPoint);
			xpLeft = 0;
		}
	}

	// Unity

	void OnDisable () {
        if (scoringObject != null) {
            scoringObject.onObjectActivated -= HandleonObjectActivated;
        }

        if (destroyableObject != null && generateOnHit) {
            destroyableObject.onObjectHit -= HandleonObjectHit;
        }
    }

	void Update () {
		if (xpLeft > 0) {
			if (Time.time - lastDropTime >= delayBetweenDrops) {
				lastDropTime = Time.time;

				// The upper bound is exclusive, so with xpLeft 5 a drop is 1 to 4 and the rest
				// waits for later frames.
				int amount = Random.Range(1, xpLeft);
				xpLeft -= amount;

                if (GameRoot.instance != null)
                    GameRoot.Game.GenerateXPDrop(amount, dropPoint);
			}
		}
	}
}
