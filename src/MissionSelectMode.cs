/*
 * A mission selection view. It hides listed scene objects, moves the main camera over the map, and
 * cycles through missions, each shown as a floating MissionButton3D over its marker. The first
 * Show builds one button per game mission under the current state's UI and links it to the marker
 * with the same key; later Shows reuse them. Selecting by index tweens the camera to the marker
 * plus an offset, fills the info panel, and animates the sky to the mission's daytime.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MissionSelectMode : MenuPanel
{
    public GameObject[] hideObjects;

    public Vector3 cameraOffset;
    public Vector3 cameraLookOffset;
	
    private GameObject controlCamera;

    [HideInInspector]
    public List<MissionButton3D> missions;
    public MissionMarkerLink[] missionPlaces;
    public MissionButton3D missionButtonPrefab;

    public MissionInfoUI missionInfo;

    public MobileSkySystem skySystem;

	private int selectedMission;
	
	#region Public methods

    public override void Show()
    {
        base.Show();

        // Buttons are created only when the list is empty, so they are built once and kept across
        // Show and Hide.
        if (missions == null || missions.Count == 0)
        {
            missions = new List<MissionButton3D>();
            foreach (Mission mission in GameRoot.Game.missions)
            {
                GameObject missionButtonObject = NGUITools.AddChild(GameRoot.instance.currentState.stateUI.gameObject, missionButtonPrefab.gameObject);
                MissionButton3D missionButton = missionButtonObject.GetComponent<MissionButton3D>();
                missionButton.missionKey = mission.missionKey;

                // Markers are matched by missionKey, and the first match wins.
                MissionMarkerLink missionMarker = Array.Find(missionPlaces, match => match.missionKey == mission.missionKey);
                if (missionMarker != null)
                {
                    missionButton.missionMarker = missionMarker;
                }

                missions.Add(missionButton);
            }
        }

        foreach (GameObject hideObject in hideObjects)
        {
			hideObject.SetActive(false);
        }

        // The camera first jumps to a fixed overview pose, from which SelectMission tweens it
        // toward the chosen marker.
        controlCamera = Camera.main.gameObject;
		
		controlCamera.transform.position = new Vector3(200, 300, -200);
		controlCamera.transform.LookAt(new Vector3(200, 0, 200));
		SelectMission(GetMissionIndexForKey(GameRoot.Game.selectedMission));
		
		missionInfo.Show();
    }

    public override void Hide()
    {
        base.Hide();
        foreach (GameObject hideObject in hideObjects)
        {
            hideObject.SetActive(true);
        }
        missionInfo.Hide();
    }
    #endregion
	
	#region Private methods
    private void SelectMission(int missionIdx)
    {
		selectedMission = missionIdx;

	    MissionButton3D missionButton = missions[selectedMission];
	    // This catches only a null or destroyed entry; the index itself must already be in range.
	    if (missionButton == null)
	    {
		    Debug.LogError("MissionSelectMode > mission button not found: " + missionIdx);
		    return;
	    }
        Vector3 targetPosition = missionButton.missionMarker.transform.position;
        Vector3 cameraTargetPosition = targetPosition + cameraOffset;
        // The camera sits at the marker plus cameraOffset and looks at the marker plus
        // cameraLookOffset. For example, offset (0,50,-50) with a zero look offset aims it down at
        // 45 degrees toward the marker.
        Quaternion targetQuaternion = Quaternion.LookRotation(((targetPosition + cameraLookOffset) - cameraTargetPosition).normalized, Vector3.up);

        // Both tweens take 0.5 seconds, so position and rotation arrive together.
        iTween.MoveTo(controlCamera, cameraTargetPosition, 0.5f);
        iTween.RotateTo(controlCamera, targetQuaternion.eulerAngles, 0.5f);

        Mission mission = GameRoot.Game.FindMissionWithKey(missionButton.missionKey);
        missionInfo.FillMission(mission);

        if (skySystem != null)
        {
            skySystem.AnimateTime(mission.daytime);
        }
    }

    private int GetMissionIndexForKey(GameManager.MissionKeys missionKey)
    {
		// Mission01 returns index 0 without searching, and any key not found also falls back to 0.
		if(missionKey == GameManager.MissionKeys.Mission01)
		   return 0;
		
		int len = missions.Count;
		for(int i=0; i<len; i++)
		{
			if(missions[i].missionKey == missionKey)
			{
				return i;
			}
		}
		
		return 0;
    }
	#endregion
	
	#region UI callbacks
	public void OnPrevMission()
	{
		// Wraps around: from index 0 with 5 missions, previous goes to 4.
		SelectMission(selectedMission > 0 ? selectedMission - 1 : missions.Count - 1);
	}
	
	public void OnNextMission()
	{
		// From the last index, next returns to 0.
		SelectMission(selectedMission < missions.Count - 1 ? selectedMission + 1 : 0);
	}
	#endregion
}
