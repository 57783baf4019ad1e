// Stand-in for the Unity engine, which cannot run here; not Unity's code. Objects, components and
// scripts: the members that the project's scripts and the host call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o)
		{
			return o is not null && !o.destroyed;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>Copies a template object with its components into the running scene.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject template = original as GameObject;
			GameObject copy = new GameObject(template.name + "(Clone)") { tag = template.tag };
			copy.transform.position = template.transform.position;
			copy.SetActive(template.activeSelf);
			foreach (Component c in template.components.Where(c => !(c is Transform)))
				copy.Attach(c.CloneTo(copy));
			Engine.Message(copy, "Awake", null);
			return copy as T;
		}

		/// <summary>Removes a game object at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Engine.destroying.Add((GameObject)obj);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		internal Component CloneTo(GameObject target)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = target;
			return c;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;

		public Vector3 up
		{
			get { return new Vector3(0, 1, 0); }
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.timers.Add(new Engine.Timer { owner = this, name = methodName, at = Time.time + time });
		}

		/// <summary>Each call adds one more repeating call; CancelInvoke removes them all.</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.timers.Add(new Engine.Timer { owner = this, name = methodName, at = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke()
		{
			Engine.timers.RemoveAll(t => t.owner == this);
		}

		/// <summary>Runs the named IEnumerator method up to its first yield, then resumes it each
		/// time its WaitForSeconds is over.</summary>
		public void StartCoroutine(string methodName)
		{
			Engine.Routine r = new Engine.Routine { owner = this, name = methodName, steps = (System.Collections.IEnumerator)Engine.Call(this, methodName) };
			Engine.routines.Add(r);
			Engine.Resume(r);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; }

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>Awake runs at once, except while a scene is built: then it runs once the whole
		/// scene is there.</summary>
		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType);
			Attach(c);
			if (!Engine.building && Engine.objects.Contains(this) && c is MonoBehaviour b)
				Engine.Call(b, "Awake");
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Scene.Where(o => o.tag == tag).ToArray();
		}
	}
}
