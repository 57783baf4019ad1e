using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one running game, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the start does: play/'s build list, input through its commands.</summary>
static class Play
{
	static Play()
	{
		BuildList.Register();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "test-player-prefs.txt");
	}

	/// <summary>Loads a scene with no saved best score, as on a fresh install.</summary>
	public static void Load(int index)
	{
		File.Delete(PlayerPrefs.path);
		Time.timeScale = 1;
		Engine.quit = false;
		BannerView.onScreen = 0;
		Engine.Load(index);
	}

	public static GameObject Find(string name)
	{
		return Engine.Scene.FirstOrDefault(o => o.name == name);
	}

	public static string Text(string name)
	{
		return Find(name).GetComponent<Text>().text;
	}

	/// <summary>The round's script (GameScript, FastGameScript, ClamCatch or FastClamCatch).</summary>
	public static dynamic Script
	{
		get { return Find("GUI").GetComponent<MonoBehaviour>(); }
	}

	public static GameObject[] Falling
	{
		get { return Engine.Scene.Where(o => o.GetComponent<Rigidbody2D>() != null).ToArray(); }
	}

	/// <summary>A copy of one of the round script's prefabs, placed at x, y.</summary>
	public static GameObject Spawn(string prefab, float x, float y, float speed = 0)
	{
		MonoBehaviour script = Script;
		GameObject o = UnityEngine.Object.Instantiate((GameObject)script.GetType().GetField(prefab).GetValue(script));
		o.transform.position = new Vector3(x, y, 0);
		o.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -speed);
		return o;
	}

	public static void Tap(GameObject o)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(o.transform.position);
		Host.Do(FormattableString.Invariant($"tap {p.x} {p.y}"));
	}

	/// <summary>Presses a key in a frame too short for a fixed step, as on a phone drawing 200 frames
	/// a second.</summary>
	public static void KeyBetweenSteps(string key)
	{
		Engine.frameTime = Engine.fixedStep / 4;
		Host.Do("key " + key);
		Engine.frameTime = Engine.fixedStep;
	}

	public static string Sprite(GameObject o)
	{
		return o.GetComponent<SpriteRenderer>().sprite.name;
	}

	public static string Output(Action action)
	{
		TextWriter screen = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); } finally { Console.SetOut(screen); }
		return output.ToString();
	}

	/// <summary>Runs a round with lives to spare until the first object tagged `joins` falls; checks
	/// each object tagged `spawned` as it appears and returns how many came first.</summary>
	public static int SpawnsUntil(string spawned, string joins)
	{
		Script.lives = 1000;
		HashSet<GameObject> seen = new HashSet<GameObject>();
		for (int frame = 0; frame < 3000 && GameObject.FindGameObjectsWithTag(joins).Length == 0; frame++)
		{
			Engine.Frame();
			foreach (GameObject o in GameObject.FindGameObjectsWithTag(spawned).Where(seen.Add))
			{
				Assert.Equal(10, o.transform.position.y);
				Assert.InRange(o.transform.position.x, -0.45f * 11.25f, 0.45f * 11.25f);
				Assert.True(o.GetComponent<Rigidbody2D>().velocity.y < 0);
			}
		}
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag(joins));
		return seen.Count;
	}
}
