using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class PurchaseEnergyButton : MonoBehaviour
{
	
	private float lastTimeChecked;
	public float updateInterval = 1f;
	public float maxPurchaseEnergy = 1f;
	
	// Update is called once per frame
	void Update ()
	{
		// lastTimeChecked is never updated, so once updateInterval has passed since start, this
		// check passes every frame.
		if(Time.time - lastTimeChecked > updateInterval)
		{
			// Only allow buying more energy if the player has less than the required
			// amount to play a new mission.
			bool buttonState = true;
			// Purchases are allowed only while energy is at most maxPurchaseEnergy.
			if (GameRoot.Game.energy > maxPurchaseEnergy)
			  buttonState = false;
				
			GetComponent<UIButton>().isEnabled = buttonState;
		}
	}
}
