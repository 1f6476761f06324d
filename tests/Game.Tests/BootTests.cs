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
}
