/*
 * Plays the main menu and the in-level buttons through the host: each test loads a scene, clicks
 * at button centres taken from the screen line, and checks the loaded level, quitting, saved
 * volume, ad line and time scale.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// 001's own jobs: its main menu, sound setting, adverts, back button and pause button.
/// </summary>
public class MenuTests : Game
{
	/// <summary>
	/// Button centres drawn by the level picker, each given as the style name and the midpoint of
	/// its rect after the GUI matrix.
	/// </summary>
	const string Picker = "[level1 248,234] [level2 560,228] [level3 272,360] [level4 680,456] [level5 456,516] [back 128,498]";

	/// <summary>
	/// The frame after the load draws the menu, so its buttons are on the screen line before any
	/// click.
	/// </summary>
	void Menu()
	{
		host.Load(0);
		host.Frame();
	}

	[Fact]
	public void PlayPicksALevelBackReturnsAndExitQuits()
	{
		Menu();
		host.Click(576, 306);
		Assert.Contains(Picker, host.ScreenLine);
		host.Click(128, 498);
		host.Frame();
		Assert.Equal("<background> [play 576,306] [exit 576,396] [sound 704,468]", host.ScreenLine);
		host.Click(576, 306);
		host.Click(272, 360);
		Assert.Equal(3, Application.loadedLevel);
		Assert.EndsWith("<loading>", host.ScreenLine);
		Menu();
		host.Click(576, 396);
		Assert.True(host.Quitted);
	}

	[Fact]
	public void SoundButtonMutesEveryScenesAudioAndMuteButtonUnmutes()
	{
		Menu();
		host.Click(704, 468);
		Assert.Equal(1, PlayerPrefs.GetInt("volume"));
		Assert.True(Get<AudioSource>("Menu").mute);
		// PlayerPrefs values live in a static dictionary, so the volume of 1 set in the menu
		// reaches level 1, whose audio then starts muted.
		host.Load(1);
		host.Frame();
		Assert.Equal(1, Heard("sound music (muted)"));
		Assert.True(Get<AudioSource>("Player").mute);
		Assert.True(Get<AudioSource>("Managers").mute);
		Menu();
		host.Click(704, 468);
		Assert.Equal(0, PlayerPrefs.GetInt("volume"));
		Assert.False(Get<AudioSource>("Menu").mute);
	}

	[Fact]
	public void LeavingALevelShowsChartboostFourTimesInTenElseUnityAds()
	{
		// The first draws of these seeds are 3 and 4, either side of the rule's edge.
		foreach(int seed in new[] { 3, 4 }.Select(n => Enumerable.Range(0, 1000).First(s => new System.Random(s).Next(0, 10) == n)))
		{
			Host run = new Host(null, seed);
			Program.Register(run);
			run.Load(0);
			Assert.Contains("ad: initialized YOUR_GAME_ID", run.Lines);
			run.Load(1);
			run.Run(0.1f);
			run.Key("escape");
			run.Click(400, 334);
			// A seed whose first draw is 3 expects the first ad line, since 3 < 4; a first draw of
			// 4 expects the other.
			string expected = new System.Random(seed).Next(0, 10) < 4 ? "ad: chartboost Default" : "ad: unity";
			Assert.Equal(expected, run.Lines.Single(l => l.StartsWith("ad: ") && !l.Contains("initialized")));
			Assert.Equal(0, Application.loadedLevel);
		}
	}

	[Fact]
	public void BackReturnsToTheMainMenuAndResetsTheTimeScaleOnLoad()
	{
		host.Load(1);
		host.Run(0.1f);
		host.Key("escape");
		Assert.Equal(0, Time.timeScale);
		// The back button's centre is at 56,66; once level 2 has loaded, the time scale that the
		// pause set to 0 is back at 1.
		host.Click(56, 66);
		Assert.Equal(0, Application.loadedLevel);
		host.Load(2);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PauseButtonPausesAndResumes()
	{
		host.Load(1);
		host.Run(0.1f);
		host.Click(552, 33);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("<pauseBox>", host.ScreenLine);
		host.Click(552, 33);
		Assert.Equal(1, Time.timeScale);
	}
}
