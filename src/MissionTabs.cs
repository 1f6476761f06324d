using UnityEngine;

public class MissionTabs : MonoBehaviour 
{
	public GameObject[] pages;

	private void ChangePage(GameObject page)
	{
		// Every other page is hidden before the new one is shown, so only one page is visible at a
		// time, also before the first change.
		foreach(GameObject other in pages)
		{
			if(other != page) other.SetActive(false);
		}
		page.SetActive(true);
	}

	public void ShowPageMap1()
	{
		ChangePage(pages[0]);
	}

	public void ShowPageMap2()
	{
		ChangePage(pages[1]);
	}
}
