/*
 * A panel describing the selected mission: index label, title, description, score and stars, with
 * a play button. FillMission stores the mission and fills the widgets. The play button, wired in
 * Start, then selects that mission and its map in the game.
 */
using UnityEngine;

public class MissionInfoUI : MenuPanel
{
	//data containers
	public GameObject[] stars;
	public GameObject starContainer;
	public GameObject lockIcon;
	
	//data widgets
	public UIButton playButton;
	
	public UILabel missionIndex;
	public UILabel missionTitle;
	public UILabel missionInfo;
	public UILabel missionScore;
	
	//state data
	private Mission currentMission;
	
	void Start()
	{
		playButton.onClick.Add(new EventDelegate(OnPlayClicked));
	}
	
	public void FillMission(Mission mission)
	{
		currentMission = mission;
		
		// A null mission is still stored, while the widgets keep showing the previous mission.
		if(mission == null)
		{
			return;
		}
		
		missionIndex.text = "Hunt " + mission.label;
		missionTitle.text = mission.title;
		
		missionInfo.text = mission.info;
		// With no info text, the description falls back to the mission's task labels, one per
		// line, skipping empty ones. For example, labels "A", "", "B" give "A\nB".
		if(mission.info == null || mission.info == string.Empty)
		{
			string taskList = string.Empty;
			
			foreach(Task task in mission.tasks)
			{
				if(task.taskLabel != string.Empty && task.taskLabel != null)
				{
					taskList += (taskList == string.Empty ? string.Empty : "\n") + task.taskLabel;
				}
			}
			
			missionInfo.text = taskList;
		}
		
		if(!mission.isLocked)
		{
			// unlocked and playable
			missionScore.text = string.Format("Score: {0}", mission.score == -1 ? "n/a" : mission.score.ToString("N0"));
			playButton.isEnabled = true;
			
			lockIcon.SetActive(false);
			starContainer.SetActive(true);
			for(int i=0; i<3; i++)
			{
				// Shows as many of the three stars as the mission has earned.
				stars[i].SetActive(i < mission.starCount);
			}

		}
		else
		{
			// locked and not playable
			missionScore.text = "Locked";
			playButton.isEnabled = false;
			
			lockIcon.SetActive(true);
			starContainer.SetActive(false);
		}
	}
	
	private void OnPlayClicked()
	{
		Debug.Log("MissionInfoUI > play!");

		GameRoot.Game.SelectMission(currentMission.missionKey);
		GameRoot.Game.SelectMap(currentMission.mapType);
	}
}
