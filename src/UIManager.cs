/*
 * Creates NGUI widgets under the current state's UI root: a reusable purchase popup, a reusable
 * hint box and 3D markers that follow target transforms. Markers are kept in a list so they can be
 * found by target and destroyed; markers for scoring objects subscribe to the object's activation
 * event and remove themselves when it fires. In the editor, key 8 grants 100 XP.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {
	public PurchasePopup purchasePopupPrefab;
	public Marker3D marker3DPrefab;
	public HintBox hintBoxPrefab;
	

	
	/// <summary>
	/// Created on first use under whichever state UI is current then, and reused afterwards.
	/// </summary>
	PurchasePopup purchasePopup;
	HintBox hintBox;
	public void PurchaseWithPopup(StoreItem item)
	{
		if(purchasePopup==null){
			GameObject popupObject = NGUITools.AddChild(GameRoot.instance.currentState.stateUI.gameObject, purchasePopupPrefab.gameObject);
			purchasePopup = popupObject.GetComponent<PurchasePopup>();
		}
		purchasePopup.Show(item);
	}
	
	/// <summary>
	/// Destroys only the purchase popup; the next PurchaseWithPopup creates a new one under the
	/// current state's UI.
	/// </summary>
	public void Clear()
	{
		if(purchasePopup!=null){
			NGUITools.Destroy(purchasePopup.gameObject);
			purchasePopup = null;
		}
	}
	
	List<Marker3D> markers = new List<Marker3D>();
	
	/// <summary>
	/// The subscription makes activation of the scoring object destroy this marker through
	/// DestroyMarkerFor.
	/// </summary>
	public Marker3D CreateMarkerFor(ScoringObject scoringObject)
	{
		GameObject markerObject = NGUITools.AddChild(GameRoot.instance.currentState.stateUI.gameObject, marker3DPrefab.gameObject);
		Marker3D marker = markerObject.GetComponent<Marker3D>();
		marker.targetTransform = scoringObject.transform;
		scoringObject.onObjectActivated+=HandleonObjectActivated;
		markers.Add(marker);
		return marker;
	}
	
	/// <summary>
	/// No event subscription here, so the caller must remove the marker with DestroyMarkerFor or
	/// DestroyAllMarkers.
	/// </summary>
	public Marker3D CreateMarkerFor(Transform targetTransform, Marker3D customMarkerPrefab=null)
	{
		GameObject markerObject = NGUITools.AddChild(GameRoot.instance.currentState.stateUI.gameObject,
		                                             customMarkerPrefab==null ? marker3DPrefab.gameObject : customMarkerPrefab.gameObject);
		Marker3D marker = markerObject.GetComponent<Marker3D>();
		marker.targetTransform = targetTransform;
		markers.Add(marker);
		return marker;
	}
	
	/// <summary>
	/// Handles the onObjectActivated event.
	/// </summary>
	/// <param name="self">Self.</param>
	void HandleonObjectActivated (ScoringObject self)
	{
		DestroyMarkerFor(self);
	}
	
	/// <summary>
	/// Destroys the marker for scaring object.
	/// </summary>
	/// <param name="scoringObject">Scoring object.</param>
	public void DestroyMarkerFor(ScoringObject scoringObject)
	{
		// Removes only the first marker targeting this transform; its target is cleared because
		// Destroy takes effect at the end of the frame.
		scoringObject.onObjectActivated -= HandleonObjectActivated;
		int index = markers.FindIndex(delegate(Marker3D markerMatch) {
			return markerMatch.targetTransform == scoringObject.transform;
		});
		if(index!=-1){
			
			Marker3D marker = markers[index];
			marker.targetTransform = null;
			Destroy(marker.gameObject);
			markers.RemoveAt(index);
		}
	}
	
	public void DestroyMarkerFor(Transform targetTransform)
	{
		int index = markers.FindIndex(delegate(Marker3D markerMatch) {
			return markerMatch.targetTransform == targetTransform;
		});
		if(index!=-1){
			
			Marker3D marker = markers[index];
			// A marker destroyed elsewhere compares equal to null here, yet its list entry is
			// still removed.
			if(marker!=null){
				marker.targetTransform = null;
				Destroy(marker.gameObject);
			}
			markers.RemoveAt(index);
		}
	}
	
	/// <summary>
	/// Unsubscribes the activation handler of every scoring-object target so no later activation
	/// calls back, then empties the list.
	/// </summary>
	public void DestroyAllMarkers()
	{
		foreach (var marker in markers) {
			if(marker==null){
				continue;
			}
			if(marker.targetTransform!=null){
				ScoringObject targetObject = marker.targetTransform.GetComponent<ScoringObject>();
				if(targetObject!=null){
					targetObject.onObjectActivated-=HandleonObjectActivated;
				}
			}
			marker.targetTransform=null;
			
			if(marker.gameObject != null)
			{
				Destroy(marker.gameObject);
			}
		}
		markers.Clear();
	}
	
	void Update()
	{
		if(Application.isEditor && Input.GetKeyDown(KeyCode.Alpha8))
		{
			GameRoot.Game.IncreaseXP(100);
			Debug.Log("Game Genie > Add 100 xp, new level:"+GameRoot.Game.selectedPlayer.level);
		}
	}

	/// <summary>
	/// The title is set only when the prefab has a title label; an omitted title clears any earlier
	/// one.
	/// </summary>
	public void ShowHint(string hintText,string hintTitle="")
	{
		if(hintBox==null){
			GameObject hintBoxObject = NGUITools.AddChild(GameRoot.instance.currentState.stateUI.gameObject, hintBoxPrefab.gameObject);
			hintBox = hintBoxObject.GetComponent<HintBox>();
		}

		if(hintBox.titleLabel != null){
			hintBox.titleLabel.text = hintTitle;
		}
		hintBox.hintLabel.text = hintText;
		hintBox.Show();
	}

	/// <summary>
	/// Only hides the box; it stays alive for reuse by ShowHint.
	/// </summary>
	public void CloseHint()
	{
		if(hintBox != null){
			hintBox.Hide();
		}
	}
}
