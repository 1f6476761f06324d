/*
 * Drives a map-selection button. Each time it is enabled, it resets to the unlocked look and fills
 * the score, star and rank labels from the map's missions and leaderboard entry. It then switches
 * to a locked state if a required ability is missing, or to a purchase state if a linked store
 * item is unbought. Only the purchase state subscribes to purchase events, and OnDisable removes
 * that handler.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class EpisodeButton : MonoBehaviour {
	
	public GameManager.MapType linkedMapType;
	public UILabel scoreLabel;
	public UILabel starLabel;
	public UILabel gameCenterPlaceLabel;
	
	public GameObject lockIcon;
	public PurchaseStoreItemButton buyButton;	
	public GameManager.PlayerAbilities unlockingAbility;
	public StoreItem storeItem;
	
	void OnEnable ()
	{
		UnlockedState();
		ProcessStats();
		
		// by default we will have no locking ability and no purchasable item
		if(unlockingAbility != GameManager.PlayerAbilities.None 
			&& !GameRoot.Game.HasPlayerAbility(unlockingAbility))
		{
			LockedState();
			return;
		}
		// else we have a item and it has not been purchased: show
		else if(storeItem != null && !storeItem.isBought)
		{			
			PurchaseState();			
		}
	}
	
	void ProcessStats ()
	{
		Mission[] missions = GameRoot.Game.GetMissionsForMap(linkedMapType);
		int score = 0;
		int stars = 0;
		
		// The maximum counts three stars per mission, so 4 missions give a label such as "7 / 12".
		int highestStars = missions.Length * 3;
		
		foreach(Mission mission in missions)
		{
			// Negative scores and star counts are treated as zero, so they never reduce the
			// totals.
			score += Mathf.Max(0, mission.score);
			stars += (mission.starCount < 0) ? 0 : mission.starCount;
		}
		
		scoreLabel.text = score.ToString("N0");
		starLabel.text = string.Format("{0} / {1}", stars, highestStars);
		
		// Default
		gameCenterPlaceLabel.text = "-";	
		
		// Get score from gamecenter
		LeaderboardManager.MapHighscoreBinding map = GameRoot.Scores.GetMapScore(linkedMapType);
		if(map != null)
		{
			// A leaderboard entry, when present, replaces the locally summed score and also
			// supplies the rank.
			scoreLabel.text = map.score.ToString("N0");
			gameCenterPlaceLabel.text = map.rank.ToString("N0");
		}
	}
	
	void OnPlaceLoaded (int place)
	{
		gameCenterPlaceLabel.text = place.ToString("N0");
	}

	void LockedState ()
	{
		lockIcon.SetActive(true);
		buyButton.gameObject.SetActive(false);
		
		this.GetComponent<UIButton>().isEnabled = false;
	}
	
	/// <summary>
	/// The handler stays subscribed after unlocking until OnDisable, so later purchases of other
	/// items simply fail the id check.
	/// </summary>
	void HandleonPurchaseSuccessful (string productId)
	{
		if(productId == storeItem.itemId)
		{
			Debug.Log("EpisodeButton > Purchase successful, unlocked " + this);
			UnlockedState();
		}
	}
	
	void OnDisable()
	{
		GameRoot.Store.onPurchaseSuccessful -= HandleonPurchaseSuccessful;
	}
	
	void PurchaseState()
	{
		lockIcon.SetActive(false);
		buyButton.gameObject.SetActive(true);
		buyButton.storeItem = storeItem;
		this.GetComponent<UIButton>().isEnabled = false;
		GameRoot.Store.onPurchaseSuccessful += HandleonPurchaseSuccessful;
	}
	
	void UnlockedState ()
	{
		lockIcon.SetActive(false);
		buyButton.gameObject.SetActive(false);
		this.GetComponent<UIButton>().isEnabled = true;
	}
	
	void OnClick ()
	{
		GameRoot.Game.SelectMap(linkedMapType);
	}
}
