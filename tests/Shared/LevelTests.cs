using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of a level, which both programs have, each through the program's own classes.
/// </summary>
public class LevelTests : Game
{
	const string Hint = "\"Roll with the arrow keys and jump with space\"";

	static float Distance(Vector3 a, Vector3 b)
	{
		return (a - b).magnitude;
	}

	void TakeBothCoinsToTheFinish()
	{
		Put(0, 2);
		Put(0, 5);
		Put(0, 10);
	}

	[Fact]
	public void LevelStartCountsDownThenGivesControlAndKeepsOneMusicPlayer()
	{
		host.Load(1);
		host.Run(2.1f);
		Assert.False(Screen.showCursor);
		Assert.Contains("\"3\"", host.ScreenLine);
		Assert.Equal(1, Heard("sound start"));
		Assert.False(Body.useGravity);
		host.Run(2.95f);
		Assert.Contains("\"02:00\" \"00/02\" \"Speed\" \"Go!\"", host.ScreenLine);
		Assert.True(Body.useGravity);
		host.Load(2);
		host.Frame();
		Assert.Equal(1, Heard("sound music"));
		Assert.True(Active("MusicPlayer(Clone)"));
	}

	[Fact]
	public void BallJumpsOnlyFromTheGroundThenRollsAndCoasts()
	{
		Level();
		host.Axis("Jump", 1);
		host.Run(0.3f);
		Assert.Equal(1, Heard("sound jump"));
		Assert.True(Ball.position.y > 0.3f);
		host.Axis("Jump", 0);
		host.Run(1);
		host.Axis("Vertical", 1);
		host.Run(0.5f);
		Assert.True(Ball.position.z > 0.5f);
		Assert.Equal(0, Ball.position.x, 3);
		Assert.Equal(Body.velocity.z / 5, Get<AudioSource>("Player").volume, 3);
		host.Axis("Vertical", 0);
		float speed = Body.velocity.z;
		host.Frame();
		Assert.Equal(speed * 0.98f, Body.velocity.z, 3);
	}

	[Fact]
	public void CameraKeepsOutOfTheWallOrbitsWithinItsLimitsAndWatchesAFall()
	{
		Level();
		Transform view = host.Find("Main Camera").transform;
		Assert.InRange(Distance(view.position, Ball.position), 0.74f, 0.76f);
		Put(0, 1);
		Assert.Equal(1, Distance(view.position, Ball.position), 3);
		host.Axis("Mouse X", 1);
		host.Axis("Mouse Y", -100);
		Assert.Equal(10, view.eulerAngles.y, 1);
		Assert.Equal(80, view.eulerAngles.x, 1);
		host.Axis("Mouse X", 0);
		host.Axis("Mouse Y", 100);
		Assert.Equal(340, view.eulerAngles.x, 1);
		host.Axis("Mouse Y", 0);
		Put(0, 20);
		host.Run(0.9f);
		Assert.Equal(1, Heard("sound falling"));
		Vector3 toBall = (Ball.position - view.position).normalized;
		Assert.True(Distance(view.forward, toBall) < 0.3f);
	}

	[Fact]
	public void CoinDisappearsAndCountsAndTheFinishWaitsForEveryCoin()
	{
		Level();
		Put(0, 2);
		Assert.Equal(1, Heard("sound coin"));
		Assert.False(Active("Coin"));
		Assert.Contains("\"01/02\"", host.ScreenLine);
		Put(0, 10);
		host.Run(4.5f);
		Assert.DoesNotContain("Remaining Time", host.ScreenLine);
		Assert.True(Active("Main Camera"));
		Assert.Equal(0.14f, Ball.localScale.x, 3);
	}

	[Fact]
	public void HeldPowerUpShowsComesBackAndIsUsedOnce()
	{
		Level();
		Put(0, 3);
		Assert.Equal(1, Heard("sound powerUp"));
		Assert.Contains("\"Jump\"", host.ScreenLine);
		Assert.False(Active("ExtraJump"));
		host.Axis("Activate", 1);
		host.Run(0.1f);
		Assert.Equal(1, Heard("sound powerUpA"));
		Assert.DoesNotContain("\"Jump\"", host.ScreenLine);
		Assert.True(Body.velocity.y > 5);
		host.Axis("Activate", 0);
		Put(0, 0);
		host.Run(10);
		Assert.True(Active("ExtraJump"));
	}

	[Fact]
	public void TimedPowerUpsWearOffAfterFiveSecondsAndSpeedPushesAwayFromTheCamera()
	{
		Level();
		PhysicMaterial material = host.Find("Player").collider.material;
		Put(-1.5f, 5);
		host.Axis("Activate", 1);
		Assert.Equal(0, material.bounciness);
		host.Axis("Activate", 0);
		host.Run(5);
		Assert.Equal(0.9f, material.bounciness);
		Put(1.5f, 6);
		Assert.Contains("\"Bounce\"", host.ScreenLine);
		host.Axis("Activate", 1);
		Assert.Equal(0.01f, Body.drag);
		Assert.Equal(PhysicMaterialCombine.Maximum, material.bounceCombine);
		host.Axis("Activate", 0);
		host.Run(5);
		Assert.Equal(0, Body.drag);
		Assert.Equal(PhysicMaterialCombine.Average, material.bounceCombine);
		Put(1.5f, 5);
		host.Axis("Activate", 1);
		Assert.True(Body.velocity.z > 10);
		Assert.Equal(0, Body.velocity.x, 1);
	}

	[Fact]
	public void TimePickupHoldsTheClockAndComesBackOnRestart()
	{
		Level();
		TimeManager clock = Get<TimeManager>("Managers");
		Put(0, 6);
		Assert.False(Active("TimeModifier"));
		float held = clock.gameTime;
		host.Run(4.9f);
		Assert.Equal(held, clock.gameTime);
		host.Run(0.5f);
		Assert.True(clock.gameTime < held);
		PauseAndClick(400, 270);
		Assert.True(Active("TimeModifier"));
	}

	[Fact]
	public void HazardsPushTheBallAndTheDoorOpensOnce()
	{
		Level();
		Put(0, 7);
		Put(0, 9);
		Put(0, 7);
		Assert.Equal(1, Heard("sound door"));
		Assert.False(Active("Door"));
		Put(1.5f, 3);
		Assert.Equal(1, Heard("sound fan"));
		Assert.True(Body.velocity.z < -5);
		Put(-1.5f, 3);
		Assert.Equal(1, Heard("sound bump"));
		Assert.True(Body.velocity.y > 20);
		Body.velocity = new Vector3(1, 0, 0);
		Ball.position = new Vector3(1.5f, 0.07f, 0);
		host.Frame();
		Assert.Equal(1, Heard("sound mine"));
		Assert.True(Body.velocity.x < -5);
		Assert.True(Active("MineParticle(Clone)"));
		Assert.False(Active("Mine"));
		host.Run(5);
		Assert.True(Active("Mine"));
	}

	[Fact]
	public void LaserShrinksAndFreezesTheBallThenRestartsAtTheCheckpoint()
	{
		Level();
		Put(0, 4);
		Assert.Contains("\"Checkpoint!\"", host.ScreenLine);
		host.Run(2);
		Assert.DoesNotContain("\"Checkpoint!\"", host.ScreenLine);
		Put(-1.5f, 0);
		Assert.Equal(1, Heard("sound laser"));
		Assert.Equal(0.01f, Ball.localScale.x);
		Assert.Equal(Vector3.zero, Body.velocity);
		host.Run(2);
		Assert.Equal(new Vector3(0, 0.5f, 4), Ball.position);
		Assert.Equal(35, host.Find("Main Camera").transform.eulerAngles.x, 1);
	}

	[Fact]
	public void FallingIntoTheOceanRestartsOneSecondLater()
	{
		Level();
		Put(-2.5f, 1.5f);
		host.Run(1.6f);
		Assert.True(Ball.position.y < -2);
		host.Run(0.3f);
		Assert.Equal(new Vector3(0, 0.25f, 0), Ball.position);
	}

	[Fact]
	public void ClockCountsDownAndStopsAtARedZero()
	{
		host.Load(1);
		Get<TimeManager>("Managers").levelTime = 63;
		host.Run(6);
		Assert.Contains("\"01:03\"", host.ScreenLine);
		host.Run(1);
		Assert.Contains("\"01:02\"", host.ScreenLine);
		host.Run(62);
		Assert.Contains("\"00:00\"", host.ScreenLine);
		Assert.Equal(0, Get<TimeManager>("Managers").gameTime);
	}

	[Fact]
	public void FinishStopsTheClockFliesToTheTrophyAndShowsTheResults()
	{
		Level();
		TakeBothCoinsToTheFinish();
		string clock = Get<GUIManager>("Managers").timeToDisplay;
		host.Run(1.1f);
		Assert.Equal(new Vector3(0, 1, 8.5f), host.Find("Main Camera").transform.position);
		host.Run(3);
		Assert.Equal(clock, Get<GUIManager>("Managers").timeToDisplay);
		Assert.Contains("\"Remaining Time: " + clock + "\"", host.ScreenLine);
#if PART001
		Assert.Contains("\"Coins Collected: 2\"", host.ScreenLine);
#else
		Assert.Contains("\"Coins Collected: 02/02\"", host.ScreenLine);
#endif
		Assert.Equal(0.01f, Ball.localScale.x, 3);
		Assert.Contains("[finishRestart 390,448] [finishNext 573,448]", host.ScreenLine);
		host.Click(573, 448);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LastLevelHasNoNextAndMenuLeavesWithoutTheMusic()
	{
		Level(5);
		TakeBothCoinsToTheFinish();
		host.Run(4.1f);
		Assert.Contains("[finishRestart 390,448]", host.ScreenLine);
		Assert.DoesNotContain("finishNext", host.ScreenLine);
		host.Click(212, 448);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Null(host.Find("MusicPlayer(Clone)"));
	}

	[Fact]
	public void FinishWithNoTimeLeftSaysSoEvenAfterAPassedRun()
	{
		host.Load(1);
		Get<TimeManager>("Managers").levelTime = 5;
		host.Run(6);
		TakeBothCoinsToTheFinish();
		host.Run(4.1f);
		Assert.Contains("Remaining Time", host.ScreenLine);
		host.Click(390, 448);
		host.Run(10);
		TakeBothCoinsToTheFinish();
		host.Run(4.1f);
		Assert.Contains("\"You have run out of time!\"", host.ScreenLine);
		Assert.DoesNotContain("Remaining Time", host.ScreenLine);
		Assert.DoesNotContain("finishNext", host.ScreenLine);
	}

	[Fact]
	public void PauseStopsPlayResumeRestartsOnlyAPlayingClipAndMenuLeavesUnpaused()
	{
		host.Load(1);
		host.Key("escape");
		host.Key("escape");
		Assert.Equal(new[] { "scene 1 Level1", "sound music" }, host.Lines);
		host.Run(6);
		host.Axis("Vertical", 1);
		host.Key("escape");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Screen.showCursor);
		Assert.Equal(0, Get<AudioSource>("Player").volume);
		Assert.Contains("<pauseBox> [pauseResume 400,204] [pauseRestart 400,270] [pauseMenu 400,334]", host.ScreenLine);
		Vector3 still = Ball.position;
		host.Run(1);
		Assert.Equal(still, Ball.position);
		host.Click(400, 204);
		Assert.Equal(2, Heard("sound start"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(Screen.showCursor);
		PauseAndClick(400, 334);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void RestartResetsTheRunForgetsTheCheckpointAndIgnoresASecondOneSoon()
	{
		Level();
		Put(0, 2);
		Put(0, 4);
		Put(0, 7);
		PauseAndClick(400, 270);
		host.Frame();
		Assert.True(Active("Coin"));
		Assert.True(Active("Door"));
		Assert.Contains("\"00/02\"", host.ScreenLine);
		Assert.Equal(new Vector3(0, 0.25f, 0), Ball.position);
		Assert.Equal(120, Get<TimeManager>("Managers").gameTime);
		host.Run(1);
		PauseAndClick(400, 270);
		host.Run(3);
		Assert.Equal(2, Heard("sound start"));
	}

	[Fact]
	public void HintShowsInItsZoneAndGoesASecondAfterLeaving()
	{
		Level();
		Assert.DoesNotContain(Hint, host.ScreenLine);
		Put(0, 1);
		Assert.Contains(Hint, host.ScreenLine);
		Put(0, 0);
		host.Run(0.9f);
		Assert.Contains(Hint, host.ScreenLine);
		host.Run(0.2f);
		Assert.DoesNotContain(Hint, host.ScreenLine);
	}

	[Fact]
	public void SceneryMoves()
	{
		Level();
		Assert.Equal(Ball.position + new Vector3(0, 1, 0), host.Find("Shadow").transform.position);
		Assert.True(host.Find("Coin").transform.eulerAngles.y > 0);
		string water = host.Show("Ocean");
		host.Frame();
		Assert.NotEqual(water, host.Show("Ocean"));
		Assert.True(host.Find("Lift").transform.position.y > -0.4f);
		PauseAndClick(400, 270);
		Assert.Equal(-0.5f, host.Find("Lift").transform.position.y, 1);
	}
}
