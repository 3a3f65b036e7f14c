/*
 * Opens the level list from the title screen and checks that the button drawn just before the
 * "Level 4" label loads level 4.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void PlayShowsFiveLevelsAndALevelButtonLoadsIt()
	{
		host.Load(0);
		host.Frame();
		Assert.Contains("\"Advanced Marble Rolling Kit\" [play 399,299]", host.ScreenLine);
		host.Click(399, 299);
		Assert.Contains("[level 397,352] \"Level 4\" [level 397,432] \"Level 5\"", host.ScreenLine);
		host.Click(397, 352);
		Assert.Equal(4, Application.loadedLevel);
		Assert.EndsWith("\"Loading...\"", host.ScreenLine);
	}
}
