using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootWakesManagersShowsStartupAdAndLoadsMenu()
	{
		string shown = log.ToString() + Do("wait 1");
		Assert.Contains("GameRoot > awake", shown);
		Assert.Contains("ChartboostAdHandler > show startup ad", shown);
		Assert.Contains("MenuState > enter", shown);
		Assert.Contains("[panel] TitleScreen", Screen());
	}

	[Fact]
	public void ResetPrefsWipesTheStoredProgressAtBoot()
	{
		Do("wait 1", "click WatchVideoButton");
		BootScene.ResetPrefs = true;
		try { Restart(); }
		finally { BootScene.ResetPrefs = false; }
		Assert.Contains("GameRoot > reseting prefs", log.ToString());
		Do("wait 1");
		Assert.Equal(0, GameRoot.Game.selectedPlayer.xp);
	}
}
