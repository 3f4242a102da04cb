// Stand-in for the Unity engine's own loop, driven by the host: the scene list in build order and
// the frame step that sends Awake, Start and Update, resumes coroutines and loads levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The scenes in build order: a name and the code that builds it.</summary>
		public static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static string pendingLevel;
		static List<Routine> routines = new List<Routine>();
		static int frame;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
			public int frame;
		}

		/// <summary>Destroys every object and forgets every scene, time and input, for a new run.</summary>
		public static void Reset()
		{
			foreach (GameObject gameObject in objects.ToArray()) Destroy(gameObject);
			scenes.Clear();
			routines.Clear();
			pendingLevel = null;
			Time.time = 0;
			Input.buttonHeld = Input.wasHeld = false;
		}

		/// <summary>
		/// One frame: Start for new components, Update for enabled components of active objects in
		/// the order they were added, then coroutines, then a level load that was asked for.
		/// </summary>
		public static void Step(float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (Component component in components.ToArray())
			{
				if (component.started || !Runs(component)) continue;
				component.started = true;
				Send(component, "Start");
			}
			foreach (Component component in components.ToArray())
				if (component.started && Runs(component)) Send(component, "Update");
			foreach (Routine routine in routines.ToArray())
			{
				if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
				else if (routine.frame != frame && Time.time >= routine.resumeAt) Advance(routine);
			}
			Input.wasHeld = Input.buttonHeld;
			if (pendingLevel == null) return;
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject gameObject in objects.ToArray())
				if (!Kept(gameObject)) Destroy(gameObject);
			Application.loadedLevelName = name;
			Build(name);
		}

		internal static void Build(string name)
		{
			scenes.First(s => s.Key == name).Value();
		}

		static bool Kept(GameObject gameObject)
		{
			Transform parent = gameObject.transform.parent;
			return gameObject.kept || (parent != null && Kept(parent.gameObject));
		}

		static bool Runs(Component component)
		{
			Behaviour behaviour = component as Behaviour;
			return component.awoken && !component.destroyed && component.gameObject.activeInHierarchy
				&& (behaviour == null || behaviour.enabled);
		}

		internal static void Awake(Component component)
		{
			component.awoken = true;
			Send(component, "Awake");
		}

		internal static void WakeUp()
		{
			foreach (Component component in components.ToArray())
				if (!component.awoken && component.gameObject.activeInHierarchy) Awake(component);
		}

		internal static void Destroy(Object obj)
		{
			GameObject gameObject = obj as GameObject;
			Component[] gone = gameObject != null ? gameObject.components.ToArray() : new[] { (Component)obj };
			foreach (Component component in gone)
			{
				component.destroyed = true;
				components.Remove(component);
				component.gameObject.components.Remove(component);
			}
			if (gameObject == null) return;
			gameObject.destroyed = true;
			objects.Remove(gameObject);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Advance(routine);
		}

		/// <summary>yield null or a number waits a frame, WaitForSeconds that much game time.</summary>
		static void Advance(Routine routine)
		{
			routine.frame = frame;
			bool goesOn = false;
			try
			{
				goesOn = routine.body.MoveNext();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
			}
			if (!goesOn)
			{
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
		}

		/// <summary>Calls the message, as the engine does: in edit mode only on [ExecuteInEditMode] scripts; an exception is printed and the frame goes on.</summary>
		static void Send(Component component, string message)
		{
			Type type = component.GetType();
			if (!Application.isPlaying && !type.IsDefined(typeof(ExecuteInEditMode), true)) return;
			MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method == null) return;
			try
			{
				method.Invoke(component, null);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}
}
