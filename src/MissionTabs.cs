using UnityEngine;

public class MissionTabs : MonoBehaviour 
{
	public GameObject[] pages;

	private GameObject shownPage;

	private void ChangePage(GameObject page)
	{
		if(shownPage != null)
		{
			shownPage.SetActive(false);
		}
		// The previous page is hidden before the new one is shown, so only one page is visible at
		// a time.
		page.SetActive(true);
		shownPage = page;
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
