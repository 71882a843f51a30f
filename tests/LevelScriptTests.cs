/*
 * Drives the example's Main with scripted commands, captures what it prints, and then checks the
 * scene that stays behind in static state. A Run with no level command goes on with the scene,
 * time scale and saved progress that the last Run left, so tests chain Runs and check objects
 * between them. Shown, At and SpriteOf look objects up by name among the active ones only. Mouse
 * sets the mouse directly and steps frames, without the platform and touch changes that a click
 * command makes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// the engine's scene is static state
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelScriptTests
{
	// runs the commands through the example as its main does, and gives back what it printed
	static string Run(params string[] commands)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		Console.SetIn(new StringReader(string.Join("\n", commands)));
		Program.Main();
		return output.ToString();
	}

	/// <summary>
	/// Find skips inactive objects, so this is false both for a hidden object and for one that is
	/// gone.
	/// </summary>
	static bool Shown(string name) => GameObject.Find(name) != null;
	static Transform At(string name) => GameObject.Find(name).transform;
	static string SpriteOf(string name) => GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.name;

	// the mouse over a point of the screen, held or not, for some frames
	static void Mouse(bool held, float x, float y, int frames)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseHeld = held;
		for (int i = 0; i < frames; i++) Engine.Frame(1f / 30);
	}

	[Fact]
	public void TheExampleBuildsTheLevelSceneAndTellsWhatItDoesNotKnow()
	{
		string shown = Run("level 1", "show", "jump", "click nobody");
		Assert.Contains("scene Level, time scale 1,", shown);
		Assert.Contains("  pauseButtn at", shown);
		Assert.Contains("  Enemy at", shown);
		Assert.Contains("  Commander at", shown);
		// Build leaves levelComp and gameOver active, so their absence means the level's own
		// scripts had hidden them by the time show ran.
		Assert.DoesNotContain("levelComp", shown);
		Assert.DoesNotContain("gameOver", shown);
		Assert.DoesNotContain("pauseDialog", shown);
		Assert.Contains("unknown command: jump", shown);
		Assert.Contains("unknown name nobody", shown);
	}

	[Fact]
	public void AClickOnAButtonFiresItAndPlaysItsSound()
	{
		string output = Run("level 1", "click pauseButtn");
		Assert.Contains("sound buttonTapSound", output);
		Assert.Contains("sound pauseButtnSound", output);
		// The resume button, hidden at build, is now found, so the click opened the pause dialog.
		Assert.True(Shown("pauseResumeButton"));
	}

	[Fact]
	public void ButtonsAnswerTouchesPressesAndReleasesAndFitTheScreen()
	{
		Assert.Contains("sound pauseButtnSound", Run("level 1", "tap pauseButtn"));

		// the button at (450, 320) is at (962, 704) on the screen: pressed, it shrinks and shows texture2
		Run("level 1");
		Mouse(true, 962, 704, 6);
		Assert.Equal("UI/pauseButtn-pressed", SpriteOf("pauseButtn"));
		Assert.True(At("pauseButtn").localScale.x < 1);
		var output = new StringWriter();
		Console.SetOut(output);
		// The release is away from the button's 100 by 100 box, so there is no click and no sound,
		// and 15 frames let the scale settle back to exactly 1.
		Mouse(false, 100, 100, 15);
		Assert.Equal("", output.ToString());
		Assert.Equal("UI/pauseButtn", SpriteOf("pauseButtn"));
		Assert.Equal(1, At("pauseButtn").localScale.x);

		Run("level 1");
		// A disabled button ignores the press: no pressed sprite and no shrink.
		GameObject.Find("pauseButtn").GetComponent<DialogButton>().SetDisable(true);
		Mouse(true, 962, 704, 6);
		Assert.Equal("UI/pauseButtn", SpriteOf("pauseButtn"));
		Assert.Equal(1, At("pauseButtn").localScale.x);
		Mouse(false, 962, 704, 1);

		// The level is loaded at 2048 wide, so x becomes 450 * 2048 / 1024 = 900 and the scale (2,
		// 2, 1); setting the width back afterwards moves nothing.
		Run("screen 2048 768", "level 1", "screen 1024 768");
		Assert.Equal(900, At("pauseButtn").position.x);
		Assert.Equal(new Vector3(2, 2, 1), At("pauseButtn").localScale);
	}

	[Fact]
	public void PauseStopsTheLevelAndResumeLetsItGoOn()
	{
		Assert.Contains("ad: interstitial Pause", Run("level 1", "wait 1", "click pauseButtn"));
		Assert.True(Shown("pauseDialog") && Shown("pauseResumeButton") && Shown("pauseHomeButton"));
		Assert.Equal(0, Time.timeScale);
		float x = At("Enemy").position.x;
		// Frames still run at time scale 0, yet the enemy's x stays the same.
		Run("wait 2");
		Assert.Equal(x, At("Enemy").position.x);
		Run("click pauseResumeButton", "wait 1");
		Assert.False(Shown("pauseDialog") || Shown("pauseResumeButton") || Shown("pauseHomeButton"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(At("Enemy").position.x > x);
	}

	[Fact]
	public void HomeLoadsTheMainMenuAndTheHooksPauseAndHideTheBulletSound()
	{
		string output = Run("level 1", "wait 5.1", "click pauseButtn", "click pauseHomeButton");
		Assert.Contains("ad: banners destroyed", output);
		Assert.Contains("scene MainMenu", output);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("doDestroy") || Shown("Level props"));

		Run("level 1", "send GameManager pauseFPSInPutController");
		float x = At("Enemy").position.x;
		Run("wait 1");
		Assert.Equal(x, At("Enemy").position.x);
		Run("send GameManager disPauseFPSInPutController", "wait 1");
		Assert.True(At("Enemy").position.x > x);
		// false is passed as a bool, and with it the bullet sound's object is hidden.
		Run("send GameManager playBGSoundOfBullet false");
		Assert.False(Shown("runningBulletsound"));
	}

	[Fact]
	public void AHitCompletesTheLevelAndNextGoesToTheMap()
	{
		// The level is won between 3 and 4 seconds after the hit: the dialog is not up after 90
		// frames but is after 120.
		Run("level 2", "set Hit_Body.enemyHitCount 1", "wait 3");
		Assert.False(Shown("levelComp"));
		string output = Run("wait 1");
		Assert.True(Shown("levelComp") && Shown("nLnextLevelBtn") && Shown("nLRetryBtn"));
		Assert.False(Shown("pauseButtn"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("sound levelCompSound", output);
		Assert.Contains("ad: video", output);
		Assert.Contains("scene MapSelection", Run("click nLnextLevelBtn"));
		// Winning level 2 saves 3, the level after it; winning level 1 later leaves it at 3
		// instead of lowering it.
		Assert.Equal(3, PlayerPrefs.GetInt("USER_TOTAL_LEVEL"));
		// an earlier level played again keeps the progress
		Run("level 1", "set Hit_Body.enemyHitCount 1", "wait 4", "click nLnextLevelBtn");
		Assert.Equal(3, PlayerPrefs.GetInt("USER_TOTAL_LEVEL"));
	}

	[Fact]
	public void RetryReloadsTheLevelAndTheLastLevelNeedsThreeHitsAndGoesHome()
	{
		Assert.Contains("scene Level", Run("level 2", "set Hit_Body.enemyHitCount 1", "wait 4", "click nLRetryBtn", "wait 0.1"));
		Assert.False(Shown("levelComp"));
		Assert.Equal(1, Time.timeScale);

		// On level 7 two hits are not enough; the third turns the next button into a home button.
		Run("level 7", "set Hit_Body.shouldRun false", "set Hit_Body.enemyHitCount 2", "wait 5");
		Assert.False(Shown("levelComp"));
		Run("set Hit_Body.enemyHitCount 3", "wait 5");
		Assert.Equal("UI/home-btn", SpriteOf("nLnextLevelBtn"));
		Assert.Contains("scene MainMenu", Run("click nLnextLevelBtn"));
	}

	[Fact]
	public void KillingAnInnocentFailsTheMission()
	{
		string output = Run("level 1", "set Hit_Body.innocentKilled 1", "wait 1");
		Assert.True(Shown("gameOver") && Shown("gORetryBtn") && Shown("gOHomeBtn"));
		Assert.Equal("UI/mission_failed_innocent", SpriteOf("gODialogDescription"));
		Assert.Equal(0, Time.timeScale);
		// The gun camera's Camera component is gone from its object, destroyed with the failure.
		Assert.Null(GameObject.Find("gunCam").GetComponent<Camera>());
		Assert.Contains("sound levelFailSound", output);
	}

	[Fact]
	public void TheOtherFaultsAndTheTimersFailTheMissionAndItsButtonsWork()
	{
		Run("level 1", "set Hit_Body.innocentKilled 1", "wait 1", "click gORetryBtn", "wait 0.1");
		Assert.False(Shown("gameOver"));
		Run("set Hit_Body.didEnemyKilledInnocent 1", "wait 1");
		Assert.Equal("UI/mission_failed_hostage", SpriteOf("gODialogDescription"));
		Assert.Contains("scene MainMenu", Run("click gOHomeBtn"));

		Run("level 1", "wait 12");
		Assert.Equal("UI/mission_failed", SpriteOf("gODialogDescription"));

		Run("level 5", "set Hit_Body.shouldRun false", "wait 19");
		Assert.False(Shown("gameOver"));
		Run("wait 3");
		Assert.Equal("UI/mission_failed_hostage", SpriteOf("gODialogDescription"));

		Run("level 7", "set Hit_Body.shouldRun false", "set AS_Bullet.isFiringStartInLevel4 true", "wait 10");
		Assert.False(Shown("gameOver"));
		Run("wait 5");
		Assert.Equal("UI/mission_failed_killed", SpriteOf("gODialogDescription"));
	}

	[Fact]
	public void TheEnemyWalksAlongItsPath()
	{
		Run("level 1", "wait 1");
		// from (-300, 0, 200) towards (0, 0, 300): 9% of the path's 632.5
		Vector3 walked = At("Enemy").position - new Vector3(-300, 0, 200);
		// Thirty frames walk 8.5 to 10 percent of the 632.5 path.
		Assert.InRange(walked.magnitude, 0.085f * 632.5f, 0.1f * 632.5f);
		// The first leg runs along (300, 0, 100), so x is three times z.
		Assert.Equal(walked.z * 3, walked.x, 2);
		// Facing that way is a turn about y of atan2(3, 1) = 1.249 rad, and the quaternion's y is
		// the sine of half of it: sin(0.6245) = 0.585.
		Assert.Equal(0.585f, At("Enemy").rotation.y, 2);
	}

	[Fact]
	public void TheEnemyStopsWhenHitHidesAndFiresBurstsAndTheCommanderRuns()
	{
		Run("level 1", "wait 1");
		Vector3 enemy = At("Enemy").position, commander = At("Commander").position;
		Run("set Hit_Body.enemyHitCount 1", "wait 1");
		Assert.Equal(enemy, At("Enemy").position);
		Assert.NotEqual(commander, At("Commander").position);
		Assert.Equal("Running", GameObject.Find("Commander").animation.playing);

		// Without its path the enemy goes to the hideout, and after a hit so does the commander.
		Run("level 1", "set Hit_Body.shouldRun false", "wait 1");
		Assert.Equal(At("EnemyHideout").position, At("Enemy").position);
		Run("set Hit_Body.enemyHitCount 1", "wait 1");
		Assert.Equal(At("EnemyHideout").position, At("Commander").position);

		// a flash at the Nosel every 11 frames, seven to a burst, then a pause of 61 frames
		Run("level 1", "set AS_Bullet.isFiringStartInLevel4 true");
		var fired = new List<int>();
		GameObject last = null;
		for (int frame = 1; frame <= 150; frame++)
		{
			Engine.Frame(1f / 30);
			GameObject flash = GameObject.Find("MuzzleFlash(Clone)");
			// A new flash object counts as a shot. The != operator treats a destroyed flash as
			// null, and last keeps the one seen before, so a flash that lasts several frames
			// counts once.
			if (flash != null && flash != last) fired.Add(frame);
			if (flash != null) Assert.Equal(At("Nosel").position, flash.transform.position);
			last = flash ?? last;
		}
		// Seven shots 11 frames apart end at frame 77; the next burst starts at 77 + 61 = 138.
		Assert.Equal(new[] { 11, 22, 33, 44, 55, 66, 77, 138, 149 }, fired);
		Assert.Equal("Firing", GameObject.Find("Enemy").animation.playing);
	}

	[Fact]
	public void TheGyroscopeTurnsItsObject()
	{
		Run("level 1", "tilt 0 0.7071 0 0.7071", "wait 0.1");
		Assert.Equal(new Quaternion(0, 0.7071f, 0, 0.7071f), At("Gyro").rotation);
	}

	[Fact]
	public void TheGizmoDrawsAWireSphereAtItsObject()
	{
		// The Gizmo object stands at (0, -50, 100), so that is the sphere's centre.
		Assert.Contains("wire sphere at (0.0, -50.0, 100.0) radius 1", Run("level 1", "show"));
	}
}
