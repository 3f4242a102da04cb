// Stand-in for the Unity engine's objects and services: a plain replacement that lets the game's
// scripts run outside Unity, with only the members that the game and its host call. Engine.cs
// holds the frame step and the scene list that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		/// <summary>Keeps the object, with its children, when LoadLevel clears the scene.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
			gameObject.kept = true;
		}

		/// <summary>The components of type T on active objects, in the order they were added.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.components.OfType<T>().Where(c => c.gameObject.activeInHierarchy).ToArray();
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform == null || transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Activating an object wakes the components that have not had Awake yet.</summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value) Engine.WakeUp();
		}

		/// <summary>Awake runs at once when the object is active, else when it is activated.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			Engine.components.Add(component);
			if (activeInHierarchy) Engine.Awake(component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	/// <summary>Positions are world positions; parent only ties the object to another's life and activity.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = Vector3.one;
		public Transform parent;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine to its first yield now; Engine.Step resumes it.</summary>
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	/// <summary>An orthographic camera looking along +z; orthographicSize is half the screen's height in units.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 4;

		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(); } }

		float Unit() { return 2 * orthographicSize / Screen.height; }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (position.x - Screen.width / 2f) * Unit(),
				c.y + (position.y - Screen.height / 2f) * Unit(), c.z), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) / Unit() + Screen.width / 2f,
				(position.y - c.y) / Unit() + Screen.height / 2f, position.z - c.z);
		}
	}

	public class SpriteRenderer : Behaviour { }

	public class AudioListener : Behaviour { }

	public class AudioClip : Object { }

	/// <summary>Records what plays: clip while isPlaying, and the last one-shot clip.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip, lastOneShot;
		public bool loop, isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum SystemLanguage { English, Russian }

	public static class Application
	{
		/// <summary>False runs the scripts as the editor does: only [ExecuteInEditMode] ones get messages.</summary>
		public static bool isPlaying = true;
		public static string loadedLevelName;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "persistent");
		public static SystemLanguage systemLanguage =
			(Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English;

		/// <summary>At the end of the frame, clears the scene and builds this one.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static void LoadLevelAdditive(string name) { Engine.Build(name); }
	}

	/// <summary>The host sets mousePosition and buttonHeld; the queries compare with the last frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool buttonHeld;
		internal static bool wasHeld;

		public static bool GetMouseButton(int button) { return buttonHeld; }
		public static bool GetMouseButtonDown(int button) { return buttonHeld && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return !buttonHeld && wasHeld; }
	}

	public static class Screen
	{
		public static int width = 600, height = 800;
	}

	public static class Time
	{
		public static float deltaTime, time;
	}
}
