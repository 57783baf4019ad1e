// The host's part: Unity's build list. Each scene is built in code as its inspectors would have it;
// missing art and sound are blank placeholders named after their fields.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class BuildList
{
	/// <summary>
	/// Maps names to values for End to write into scripts' public fields. Obj enters every object
	/// under its own name, and a later object of the same name replaces an earlier one. Round makes
	/// Restart and LoadMainMenu on EndBg and then on PauseBg, so those keys end up holding the
	/// PauseBg buttons.
	/// </summary>
	static Dictionary<string, object> scene;
	/// <summary>
	/// Holds one placeholder per field name, so fields that share a name, even on different
	/// scripts, get the same object.
	/// </summary>
	static Dictionary<string, UnityEngine.Object> art;
	/// <summary>
	/// Only components added through Add are here, so only they get fields filled by End; a plain
	/// AddComponent call, as for AudioSource, is left out.
	/// </summary>
	static List<Component> scripts;
	/// <summary>
	/// Panels hang under this object; Host treats anything below an object named Canvas as placed
	/// in screen pixels.
	/// </summary>
	static GameObject canvas;

	/// <summary>Hands the engine the build list: 0 menu, 1 and 2 tapping, 3 and 4 catch.</summary>
	public static void Register()
	{
		// The position in this array is the index that Engine.Load and SceneManager.LoadScene
		// take.
		Engine.buildList = new Action[] { Menu, () => Tapping(false), () => Tapping(true), () => Catch(false), () => Catch(true) };
	}

	static void Menu()
	{
		// Begin must come first: it replaces the tables, so every Obj and Add that follows belongs
		// to this scene.
		Begin();
		Add(Obj("Menu"), typeof(MenuController));
		Picture(Obj("WelcomeOtter", 0, 2));
		// Only GameModePanel starts active; the inactive panels and their buttons stay out of
		// Engine.Scene, so Host rejects clicks on them until a script shows the panel.
		Panel("GameModePanel", true, "ShowFeedPanel", "ShowCollectPanel");
		Panel("FeedPanel", false, "LoadEasy", "LoadHard");
		Panel("CollectPanel", false, "LoadFood", "LoadFastFood");
		Panel("ExitBg", false, "ExitGameMenu", "Exit");
		End();
	}

	static void Tapping(bool fast)
	{
		GameObject camera = Begin();
		camera.AddComponent<AudioSource>();
		Add(camera, fast ? typeof(CameraControllerFast) : typeof(CameraController));
		// Adds a second key for the GUI object, so fields named myGUI receive it as a GameObject.
		scene["myGUI"] = Round(fast ? typeof(FastGameScript) : typeof(GameScript)).gameObject;
		Prefab("Otter", "Otter", "sadOtter");
		Prefab("FastOtter", "Otter", "fastSadOtter");
		Prefab("Fish", "Fish", "sadFish");
		Prefab("FastFish", "Fish", "fastSadFish");
		Prefab("Life", "Life", "Life");
		// The walls carry only a Transform; they exist so that fields with these names get an
		// object.
		Obj("RightWall");
		Obj("LeftWall");
		KillZone(fast ? typeof(FastCleanUp) : typeof(CleanUp));
		End();
	}

	static void Catch(bool fast)
	{
		Add(Begin(), typeof(CCCamera));
		Round(fast ? typeof(FastClamCatch) : typeof(ClamCatch));
		GameObject otter = Picture(Obj("CatchingOtter", 0, -3));
		otter.AddComponent<CapsuleCollider2D>().size = new Vector2(1.2f, 0.8f);
		otter.AddComponent<AudioSource>();
		Add(otter, fast ? typeof(FastCatchFood) : typeof(CatchFood));
		// Colour fields are matched by name like any other field; End sets a boxed Color because
		// IsInstanceOfType accepts it.
		scene["normal"] = new Color(1, 1, 1, 1);
		scene["white"] = new Color(1, 1, 1, 0.5f);
		Prefab("Food", "Food", "Food");
		Prefab("FastFood", "Food", "FastFood");
		Prefab("Garbage", "Enemy", "Garbage");
		Prefab("Gator", "Enemy", "Gator");
		Prefab("Life", "Life", "Life");
		KillZone(fast ? typeof(FalloutCleanUp) : typeof(CCCleanUp));
		End();
	}

	/// <summary>The GUI object with the round's script, and its top, end and pause screens.</summary>
	static Component Round(Type script)
	{
		Component round = Add(Obj("GUI"), script);
		// The same component goes under both names, so either field name receives it.
		scene["gameScript"] = scene["fastGameScript"] = round;
		GameObject top = Panel("TopPanel", true, "PauseGame");
		// Positions under the canvas are pixels on a 540 × 960 screen, so 920 is near the top and
		// x 270 is the centre.
		Text("ScoreDisplay", top, 60, 920);
		Text("LifeDisplay", top, 480, 920);
		GameObject end = Panel("EndBg", false, "Restart", "LoadMainMenu");
		Text("EndScoreDisplay", end, 270, 600);
		Text("HighScoreDisplay", end, 270, 540);
		Picture(Obj("EndOtter", 270, 720, end));
		GameObject pause = Panel("PauseBg", false, "ResumeGame", "Restart", "LoadMainMenu");
		Text("EndScoreDisplayPause", pause, 270, 600);
		Text("HighScoreDisplayPause", pause, 270, 540);
		return round;
	}

	/// <summary>
	/// With orthographicSize 10 a pixel is 20 / 960 ≈ 0.021 units, so world y -3 lands at screen y
	/// 480 − 144 = 336.
	/// </summary>
	static GameObject Begin()
	{
		scene = new Dictionary<string, object>();
		art = new Dictionary<string, UnityEngine.Object>();
		scripts = new List<Component>();
		canvas = Obj("Canvas");
		GameObject camera = Obj("Main Camera", 0, 0, null, "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>().orthographicSize = 10;
		return camera;
	}

	/// <summary>
	/// Runs after every object exists and, inside Engine.Load, before Awake, so scripts see their
	/// fields set when they wake.
	/// </summary>
	static void End()
	{
		foreach (Component c in scripts)
			foreach (FieldInfo f in c.GetType().GetFields())
			{
				// A Sprite or AudioClip field gets the placeholder named after it; any other field
				// looks its name up in scene, and a missing name gives null.
				object value = f.FieldType == typeof(Sprite) || f.FieldType == typeof(AudioClip) ? Art(f.FieldType, f.Name) : scene.GetValueOrDefault(f.Name);
				// The check fails on null or on a value of the wrong type, so such a field keeps
				// the value it already had.
				if (f.FieldType.IsInstanceOfType(value)) f.SetValue(c, value);
			}
	}

	/// <summary>An object of the scene; under the canvas its position is in screen pixels.</summary>
	static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
	{
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, 0);
		// Transform has no local space: x and y stay absolute even under a parent, and only
		// activeInHierarchy uses the parent.
		o.transform.parent = parent?.transform;
		scene[name] = o;
		return o;
	}

	static Component Add(GameObject o, Type script)
	{
		Component c = o.AddComponent(script);
		scripts.Add(c);
		return c;
	}

	static UnityEngine.Object Art(Type type, string name)
	{
		if (!art.TryGetValue(name, out UnityEngine.Object a))
		{
			art[name] = a = (UnityEngine.Object)Activator.CreateInstance(type);
			a.name = name;
		}
		return a;
	}

	static GameObject Picture(GameObject o, string sprite = null)
	{
		o.AddComponent<SpriteRenderer>().sprite = (Sprite)Art(typeof(Sprite), sprite ?? o.name);
		return o;
	}

	/// <summary>A template for Instantiate; the speed of its fall comes from the script's force.</summary>
	static void Prefab(string name, string tag, string sprite)
	{
		// Engine.Prefab removes the template from the running scene, so it gets no updates,
		// physics or tag searches, yet scene still hands it to fields of its name.
		GameObject p = Picture(Engine.Prefab(Obj(name, 0, 0, null, tag)), sprite);
		// With no gravity, a copy only moves through the velocity that forces give it.
		p.AddComponent<Rigidbody2D>().gravityScale = 0;
		p.AddComponent<BoxCollider2D>();
	}

	static void KillZone(Type script)
	{
		// The box covers y −15 to −11, just under the visible range of −10 to 10, and is 30 units
		// wide.
		GameObject zone = Obj("KillZone", 0, -13);
		zone.AddComponent<BoxCollider2D>().size = new Vector2(30, 4);
		Add(zone, script);
	}

	/// <summary>A panel on the canvas with a button for each method it calls.</summary>
	static GameObject Panel(string name, bool shown, params string[] buttons)
	{
		GameObject panel = Obj(name, 270, 480, canvas);
		panel.SetActive(shown);
		for (int i = 0; i < buttons.Length; i++)
			Obj(buttons[i], 270, 400 - 80 * i, panel);
		return panel;
	}

	static void Text(string name, GameObject parent, float x, float y)
	{
		Obj(name, x, y, parent).AddComponent<Text>();
	}
}
