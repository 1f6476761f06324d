/*
 * A loading overlay that turns on its loading label when shown and hides when loading completes.
 * It passes task data on to an optional task item.
 */
using UnityEngine;

public class LoadingPanel : MenuPanel
{
	public GameObject loadingLabel;

	public TaskListItem taskItem;

	public void FillTaskData(Task task)
	{
		if(taskItem != null)
		{
			taskItem.FillData(task);
		}
	}

	public void StartLoadingState()
	{
		loadingLabel.SetActive(true);
		Show();
	}

	public void LoadingCompleteState()
	{
		Hide();
	}
}
