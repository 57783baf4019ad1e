// The start: the host's part and no more. It loads scene 0 of the build list and reads commands from
// standard input, one a line: wait S, tap X Y, drag X Y, key NAME, click NAME, show.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static void Main()
	{
		BuildList.Register();
		Engine.Load(0);
		Console.WriteLine("commands: wait S, tap X Y, drag X Y, key Escape, click NAME, show");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Do(line);
	}

	/// <summary>Carries out one command; one it can't read gets a one-line error.</summary>
	public static void Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words.Length > 0 ? words[0] : "")
			{
				case "": return;
				case "wait": Engine.Run(Number(words[1])); return;
				case "show": Show(); return;
				case "tap":
				case "drag":
					Input.touches = new[] { new Touch { position = new Vector2(Number(words[1]), Number(words[2])), phase = words[0] == "tap" ? TouchPhase.Began : TouchPhase.Moved } };
					break;
				case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(words[1])); break;
				case "click": Click(words[1]); break;
				default: throw new FormatException("unknown command");
			}
			Engine.Frame();
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + line + ": " + (e.InnerException ?? e).Message);
		}
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>What a UI button on the screen does: calls the public method of the scene's script that
	/// has it.</summary>
	static void Click(string method)
	{
		if (!Array.Exists(Engine.Scene, o => o.name == method && OnCanvas(o.transform)))
			throw new MissingMethodException("no button " + method + " on the screen");
		foreach (GameObject o in Engine.Scene)
		{
			MonoBehaviour script = o.GetComponent<MonoBehaviour>();
			MethodInfo m = script?.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
			if (m != null)
			{
				m.Invoke(script, null);
				return;
			}
		}
		throw new MissingMethodException("no script in this scene has " + method);
	}

	/// <summary>Prints the screen: the scene's index, then each active object with its position in
	/// screen pixels, its sprite and its text.</summary>
	static void Show()
	{
		Console.WriteLine("scene " + Engine.sceneIndex);
		Camera camera = Camera.main;
		foreach (GameObject o in Engine.Scene)
		{
			Vector3 p = OnCanvas(o.transform) ? o.transform.position : camera.WorldToScreenPoint(o.transform.position);
			Sprite sprite = o.GetComponent<SpriteRenderer>()?.sprite;
			Text text = o.GetComponent<Text>();
			Console.WriteLine("  " + o.name + " [" + o.tag + "] at " + Math.Round(p.x) + " " + Math.Round(p.y) + (sprite ? " sprite " + sprite.name : "") + (text != null ? " text \"" + text.text + "\"" : ""));
		}
	}

	static bool OnCanvas(Transform t)
	{
		return t.parent != null && (t.parent.gameObject.name == "Canvas" || OnCanvas(t.parent));
	}
}
