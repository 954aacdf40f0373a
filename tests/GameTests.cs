/*
 * Runs the game's scripts through the engine and checks what they compute. xUnit makes a new
 * GameTests for each test, and the constructor restarts the engine at level 0 with Levels.Build,
 * clearing time, input, screen and PlayerPrefs. A test moves the game on only through Run, which
 * steps 0.02 s frames, and through Input.Press, then asserts on component fields, Engine.objects,
 * Time, Screen and Application. Play takes a test into a new run in level 2, and StandAside or
 * EndRun change the player so that the run goes on or ends.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test starts the engine clean at level 0 with the example's builder and reads what the game's scripts computed.
public class GameTests
{
	public GameTests()
	{
		Engine.Start(Levels.Build);
	}

	/// <summary>
	/// Steps the nearest whole number of frames to seconds × 50, since the -0.5 absorbs float
	/// error: 1.04 s gives 52 frames, 0.04 s gives 2, and zero or negative gives none.
	/// </summary>
	static void Run(float seconds)
	{
		for (var i = 0; i < seconds * 50 - 0.5f; i++)
		{
			Engine.Step(0.02f);
		}
	}

	// Down in one frame, up in the next.
	static void Press(KeyCode key)
	{
		// The two frames let scripts that act on either GetKeyDown or GetKeyUp see the key before
		// the test goes on.
		Input.Press(key);
		Run(0.04f);
	}

	/// <summary>
	/// Throws NullReferenceException when no object in Engine.objects has the name, and returns
	/// null when the object has no T.
	/// </summary>
	static T Find<T>(string name) where T : Component => (T)GameObject.Find(name).GetComponent(typeof(T));

	// Through the intro and the menu into a new run.
	static void Play()
	{
		// 7.1 s is just past the switch to level 1, which comes between 6.9 and 7.1 s; the space
		// press then loads level 2 within its two frames.
		Run(7.1f);
		Press(KeyCode.Space);
	}

	// The obstacles pass the player by, so the run goes on.
	static void StandAside()
	{
		// Destroy takes the Collider off at once. Physics.Simulate then skips every push-out for
		// the player, so it no longer stands on the ground, and no trigger or raycast finds it.
		Object.Destroy(Find<Collider>("Player"));
	}

	static void EndRun()
	{
		// After this move the score stops, the high score is stored and the game goes on to level
		// 3, as the tests below assert.
		Find<Transform>("Player").position = new Vector3(-12, 0, 0);
	}

	[Fact]
	public void SpaceOnTheMenuStartsTheGame()
	{
		Run(7.1f);
		Assert.Equal(1, Application.loadedLevel);
		Press(KeyCode.Space);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void IntroFadesToTheMenuKeepingTheMusic()
	{
		var sound = Find<AAAAAAAAAAAFRICA>("sound");
		Run(6.9f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(0, sound.t1.volume);
		Run(0.2f);
		Assert.Equal(1, Application.loadedLevel);
		// Level 1's build makes no sound object, so finding the same one shows it was kept through
		// Load.
		Assert.Same(sound, Find<AAAAAAAAAAAFRICA>("sound"));
	}

	[Fact]
	public void MenuBlinksAndDrawsTheCursorAtTheMouse()
	{
		Run(7.1f);
		var press = Find<GUITexture>("press space");
		foreach (var (seconds, shown) in new[] { (0.4f, true), (0.2f, false), (0.5f, true), (0.8f, true), (0.2f, false) })
		{
			Run(seconds);
			Assert.Equal(shown, press.enabled);
		}
		Input.mousePosition = new Vector3(100, 50, 0);
		Run(0.02f);
		var (position, image) = GUI.drawn.Single();
		Assert.Same(Find<mouse>("mouse").cursorImage, image);
		// The rect's y is 550: Screen.height, 600 after Engine.Start, minus the mouse's 50.
		// GUI.drawn is cleared before each OnGUI, so only this frame's draw is there.
		Assert.Equal(new Rect(100, 550, 32, 32), position);
	}

	[Fact]
	public void SpaceJumpsFromTheGroundOnly()
	{
		Play();
		Run(0.5f);
		var player = Find<Transform>("Player");
		Input.Press(KeyCode.Space);
		Run(0.02f);
		Assert.Equal(9, player.rigidbody.velocity.y);
		Assert.Equal(0.75f, player.localScale.x);
		Run(0.3f);
		Input.Press(KeyCode.Space);
		Run(0.02f);
		// Gravity takes 9.81 × 0.02 = 0.1962 per frame, so 16 frames after the jump 9 has fallen
		// to about 5.86. A value under 6 shows the second press did not jump again.
		Assert.True(player.rigidbody.velocity.y < 6);
		Run(1.5f);
		Assert.Equal(1, player.localScale.x, 3);
	}

	[Fact]
	public void ObstaclesMoveLeftAndComeFasterAfterFiveSpawns()
	{
		Play();
		StandAside();
		var spawn = Find<spawnObstacle>("spawner");
		var seen = new List<GameObject>();
		while (seen.Count < 5)
		{
			// speed is checked before every frame until five obstacles have appeared; Except keeps
			// each one counted once.
			Assert.Equal(3, spawn.speed);
			Run(0.02f);
			seen.AddRange(Engine.objects.Where(o => o.name.StartsWith("obstacle")).Except(seen));
		}
		Assert.Equal(2.8f, spawn.speed, 3);
		Assert.Equal(4.9f, spawn.lights.lightsOn, 3);
		Assert.Equal(1.2f, spawn.lights.offLength, 3);
		Assert.All(seen, o => Assert.Contains(o.name, new[] { spawn.prefab.name, spawn.prefab2.name }));
		var copies = new[] { spawn.prefab, spawn.prefab2 }.Select(p => (GameObject)Object.Instantiate(p, new Vector3(-8, 0, 0), Quaternion.identity)).ToList();
		Run(1);
		Assert.All(copies, o => Assert.Equal(-12, o.transform.position.x, 2));
		Run(0.2f);
		Assert.All(copies, o => Assert.Contains(o, Engine.objects));
		Run(0.1f);
		Assert.All(copies, o => Assert.DoesNotContain(o, Engine.objects));
	}

	[Theory]
	[InlineData(5, 10)]
	[InlineData(1000, 1000)]
	public void RunEndsBehindTheLineAndKeepsTheHighScore(int before, int after)
	{
		// The stored 5 is below the run's score of 10 and is replaced, while 1000 is above it and
		// stays.
		PlayerPrefs.SetInt("High Score", before);
		Play();
		Run(1.04f);
		Assert.Equal("Score: 10\nHi: " + before, Find<GUIText>("score").text);
		EndRun();
		Run(0.6f);
		Assert.Equal(after, PlayerPrefs.GetInt("High Score"));
		Assert.InRange(Find<GUITexture>("fade").color.a, 0.1f, 0.9f);
		Assert.Equal(0, Find<AAAAAAAAAAAFRICA>("sound").t1.volume);
		Run(1.3f);
		Assert.Equal(2, Application.loadedLevel);
		Run(0.2f);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void LightsGoOutAndComeBackWhileTheRunLasts()
	{
		Play();
		StandAside();
		Run(0.02f);
		var lights = Find<lightsOut>("lights");
		var fade = Find<GUITexture>("fade");
		// Dark spells of 1.5 s or more, so the fade can reach black.
		lights.offLength = 2;
		// Runs until 1.1 s of game time past lights.timer.
		Run(lights.timer - Time.time + 1.1f);
		Assert.Equal(1, fade.color.a);
		Assert.Equal(0, lights.sound.t1.volume);
		Run(lights.timer - Time.time + 1.1f);
		Assert.Equal(0, fade.color.a);
		Assert.Equal(1, lights.sound.t1.volume);
		Run(lights.timer - Time.time - 0.5f);
		EndRun();
		Run(1);
		Assert.False(lights.faded);
	}

	[Fact]
	public void BackgroundBlendsItsColoursAndMovesOnAtEachEnd()
	{
		Run(7.1f);
		var background = Find<bgColor>("camera");
		// Load does not reset Time.time, so this runs to 30 s after Engine.Start, counting the
		// intro.
		Run(30 - Time.time);
		Assert.Equal((background.color[0].r + background.color[1].r) / 2, background.cam.backgroundColor.r, 2);
		Assert.Equal((background.color[0].g + background.color[1].g) / 2, background.cam.backgroundColor.g, 2);
		Run(60.1f - Time.time);
		Assert.Equal((2, 1), (background.colorcount, background.colorcount2));
		Run(120.1f - Time.time);
		Assert.Equal((2, 3), (background.colorcount, background.colorcount2));
	}

	[Fact]
	public void StreaksDriftLeftByTheirSpeedUnderAFaintShade()
	{
		Play();
		StandAside();
		Run(2);
		var streak = Engine.objects.Select(o => (setColor)o.GetComponent(typeof(setColor))).First(s => s != null);
		var speed = 3 - streak.speed / 2;
		Assert.Equal(1 / (3 * streak.speed), streak.renderer.material.color.a, 4);
		Assert.Equal(new Color(0, 0, 0, 0.15f), Find<Renderer>("shade").material.color);
		var x = streak.transform.position.x;
		Run(1);
		Assert.Equal(x - speed, streak.transform.position.x, 2);
		// Runs until 0.1 s before the streak, moving left at speed units per second, reaches x =
		// -23.
		Run((streak.transform.position.x + 23) / speed - 0.1f);
		Assert.Contains(streak.gameObject, Engine.objects);
		Run(0.2f);
		Assert.DoesNotContain(streak.gameObject, Engine.objects);
	}

	[Fact]
	public void CameraFollowsThePlayer()
	{
		Play();
		Run(8);
		Assert.InRange(Find<Transform>("camera").position.x, Find<Transform>("Player").position.x, -2);
	}

	[Fact]
	public void TrapDropsItsBlockForThePlayerOnly()
	{
		Play();
		var trap = Find<tripTrap>("trap");
		Object.Instantiate(Find<spawnObstacle>("spawner").prefab, trap.transform.position, Quaternion.identity);
		Run(0.3f);
		Assert.Equal(4, trap.target.position.y);
		Find<Transform>("Player").position = trap.transform.position;
		Run(1.1f);
		Assert.Equal(0.8f, trap.target.position.y, 3);
		Assert.Null(GameObject.Find("trap"));
	}

	[Fact]
	public void InstructionsRiseOnceFourSecondsIn()
	{
		Play();
		var instructions = GameObject.Find("Space jumps, escape pauses");
		Run(3.9f);
		Assert.Equal(0, instructions.transform.position.y);
		Run(0.4f);
		Assert.Single(instructions.components.OfType<iTween>());
		Run(1);
		Assert.Equal(400, instructions.transform.position.y, 3);
	}

	[Fact]
	public void EscapePausesAndResumesTheGame()
	{
		Play();
		Run(1);
		var paused = Find<GUIText>("Paused");
		var score = Find<GUIText>("score");
		Press(KeyCode.Escape);
		Assert.False(Engine.quit);
		Assert.Equal(0, Time.timeScale);
		Assert.True(paused.enabled);
		var text = score.text;
		// timeScale 0 makes Time.deltaTime 0 and skips FixedUpdate and Physics.Simulate, so the
		// score text stays the same over this second.
		Run(1);
		Assert.Equal(text, score.text);
		Press(KeyCode.Escape);
		Assert.Equal(1, Time.timeScale);
		Assert.False(paused.enabled);
	}

	[Fact]
	public void EscapeQuitsAndFullScreenFallsBackToAWindow()
	{
		Run(0.02f);
		Screen.SetResolution(1920, 1080, true);
		Run(0.02f);
		Assert.Equal((960, 600, false), (Screen.width, Screen.height, Screen.fullScreen));
		Find<esc>("esc").wasFullScreen = true;
		Screen.SetResolution(1280, 720, false);
		Run(0.02f);
		Assert.Equal((960, 600), (Screen.width, Screen.height));
		Press(KeyCode.Escape);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void GameOverFadesBackToTheMenu()
	{
		Play();
		EndRun();
		Run(2.1f);
		Assert.Equal(3, Application.loadedLevel);
		Run(6.8f);
		Assert.Equal(3, Application.loadedLevel);
		Run(0.3f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MusicFadesMoveTheirTrack()
	{
		var sound = Find<AAAAAAAAAAAFRICA>("sound");
		Run(0.6f);
		Assert.Equal(0, sound.t1.volume);
		sound.FadeUp();
		Run(0.6f);
		Assert.Equal(1, sound.t1.volume);
		sound.FadeBoth();
		Run(0.6f);
		Assert.Equal((1f, 0f), (sound.t1.volume, sound.t2.volume));
	}
}
