// The start: does the engine's part for the game in src/. It makes the four levels from the real scripts, runs 50 frames a second,
// turns each typed line ("space", "escape") into a key press and prints what the screen shows whenever it changes.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Levels
{
	/// <summary>
	/// Each object made here joins Engine.objects through the GameObject constructor and sits at z
	/// = 0.
	/// </summary>
	static GameObject At(string name, float x, float y)
	{
		var gameObject = new GameObject(name);
		gameObject.transform.position = new Vector3(x, y, 0);
		return gameObject;
	}

	/// <summary>
	/// Collider.Overlap takes localScale as the full size around the centre. So the ground at y =
	/// -1 has its top at -0.5, and a unit player box rests with its centre at y = 0.
	/// </summary>
	static GameObject Box(string name, float x, float y, float width)
	{
		var box = At(name, x, y);
		box.transform.localScale = new Vector3(width, 1, 1);
		box.AddComponent<Collider>();
		return box;
	}

	static GameObject Text(string text)
	{
		var gameObject = new GameObject(text);
		gameObject.AddComponent<GUIText>().text = text;
		return gameObject;
	}

	// Kept out of the level until Instantiate copies it in.
	static GameObject Prefab(GameObject gameObject)
	{
		Engine.objects.Remove(gameObject);
		return gameObject;
	}

	static GameObject Camera()
	{
		var gameObject = new GameObject("camera");
		var background = gameObject.AddComponent<bgColor>();
		background.cam = gameObject.AddComponent<Camera>();
		background.color = new[] { new Color(0.1f, 0.1f, 0.3f, 1), new Color(0.4f, 0.1f, 0.2f, 1), new Color(0.1f, 0.3f, 0.2f, 1), new Color(0.3f, 0.3f, 0.1f, 1) };
		return gameObject;
	}

	/// <summary>
	/// Engine.Load calls this after destroying every object not marked kept, so each call makes
	/// only the given level; any level other than 0 to 3 gets no objects.
	/// </summary>
	public static void Build(int level)
	{
		if (level == 0)
		{
			new GameObject("camera").AddComponent<fadeToMenu>();
			var sound = new GameObject("sound").AddComponent<AAAAAAAAAAAFRICA>();
			sound.t1 = sound.gameObject.AddComponent<AudioSource>();
			sound.t2 = sound.gameObject.AddComponent<AudioSource>();
			new GameObject("first time").AddComponent<fadeFirstTime>().sound = sound;
			new GameObject("esc").AddComponent<esc>();
		}
		if (level == 1)
		{
			Camera();
			var press = new GameObject("press space");
			press.AddComponent<GUITexture>();
			press.AddComponent<blinkText>();
			new GameObject("mouse").AddComponent<mouse>().cursorImage = new Texture { width = 32, height = 32 };
			new GameObject("menu").AddComponent<menuPlay>();
		}
		if (level == 2)
		{
			var player = Box("Player", 0, 0, 1);
			player.tag = "Player";
			player.AddComponent<Rigidbody>();
			var nav = player.AddComponent<nav>();
			Camera().AddComponent<smoothFollow>().target = player.transform;
			Box("ground", 0, -1, 40);
			var spawn = At("spawner", 12, 0).AddComponent<spawnObstacle>();
			// Components added after Prefab still go onto the removed object, so every copy
			// carries them. The prefab is never stepped, so each copy still has started false and
			// gets Awake and Start on the next Step.
			spawn.prefab = Prefab(Box("obstacle", 0, 0, 1));
			spawn.prefab.AddComponent<obstacleMove>();
			spawn.prefab2 = Prefab(Box("obstacle2", 0, 0, 1));
			spawn.prefab2.AddComponent<obstacleMove2>();
			spawn.lights = new GameObject("lights").AddComponent<lightsOut>();
			spawn.lights.nav = nav;
			Text("score").AddComponent<score>().nav = nav;
			Text("Paused").AddComponent<pause>();
			Text("Space jumps, escape pauses").AddComponent<fadeInstructions>();
			var streak = Prefab(new GameObject("streak"));
			streak.AddComponent<Renderer>();
			streak.AddComponent<setColor>();
			At("background", 20, 3).AddComponent<spawnBg>().prefab = streak;
			var shade = new GameObject("shade");
			shade.AddComponent<Renderer>();
			shade.AddComponent<followColor>();
			// As a trigger, this box is skipped by push-out and by Raycast in Physics. Instead,
			// its components get OnTriggerStay for each box that overlaps it.
			var trap = Box("trap", -5, 0, 1);
			((Collider)trap.GetComponent(typeof(Collider))).isTrigger = true;
			trap.AddComponent<tripTrap>().target = At("block", -5, 4).transform;
		}
		if (level == 3)
		{
			new GameObject("camera").AddComponent<fadeToMenu>();
			Text("Game over");
		}
	}

	// What a shown GUIText or GUITexture puts on the screen; the fade shows its amount.
	static string Show(Behaviour shown)
	{
		// A two-line score such as Score: 10 and Hi: 5 prints on one console line; any other
		// Behaviour yields null, which Main filters out.
		if (shown is GUIText text)
		{
			return text.text.Replace('\n', ' ');
		}
		if (shown is GUITexture texture && shown.gameObject.name == "fade")
		{
			return "fade " + texture.color.a.ToString("0.0");
		}
		return shown is GUITexture ? shown.gameObject.name : null;
	}

	public static void Main()
	{
		var typed = new ConcurrentQueue<string>();
		// ReadLine blocks, so input is read on its own thread, which ends at end of input. As a
		// background thread, it does not keep the process alive once Main returns.
		new Thread(() =>
		{
			for (string line; (line = Console.ReadLine()) != null;)
			{
				typed.Enqueue(line);
			}
		}) { IsBackground = true }.Start();
		Engine.Start(Build);
		var clock = Stopwatch.StartNew();
		var level = -1;
		var shown = "";
		for (var frame = 1; !Engine.quit; frame++)
		{
			while (typed.TryDequeue(out var line))
			{
				// Case and outer spaces are ignored, so "space" parses; a line of digits also
				// parses, as that KeyCode number.
				if (Enum.TryParse(line.Trim(), true, out KeyCode key))
				{
					Input.Press(key);
				}
			}
			Engine.Step(0.02f);
			var screen = string.Join(" | ", Engine.objects.SelectMany(o => o.components).OfType<Behaviour>().Where(b => b.enabled).Select(Show).Where(s => s != null));
			// On a level change only the level is printed and shown is left as it was, so the next
			// frame prints the new screen if it differs.
			if (level != Application.loadedLevel)
			{
				Console.WriteLine("level " + (level = Application.loadedLevel));
			}
			else if (shown != screen)
			{
				Console.WriteLine(shown = screen);
			}
			// Sleeps until frame × 20 ms after the start, so lateness does not pile up: frame 10
			// done at 185 ms sleeps 15 ms, and a late frame sleeps 0.
			Thread.Sleep(Math.Max(0, frame * 20 - (int)clock.ElapsedMilliseconds));
		}
	}
}
