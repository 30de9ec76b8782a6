// Stand-in for the Unity engine: the host's part. The program that plays a scene builds it with
// new GameObject and AddComponent, sets Screen, Input.touches and Application.loadedLevel, and
// calls Frame once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>The objects of the scene, in the order they came in.</summary>
		public static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly List<Object> destroyed = new List<Object> ();

		/// <summary>Empties the scene, its clock, touches and notes, ready for a new one.</summary>
		public static void LoadLevel (int level)
		{
			scene.Clear ();
			destroyed.Clear ();
			Physics.contacts.Clear ();
			GUI.drawn.Clear ();
			AudioSource.played.Clear ();
			Input.touches = new Touch[0];
			Time.timeSinceLevelLoad = 0;
			Application.loadedLevel = level;
		}

		/// <summary>An object kept out of the frame loop, for Instantiate to clone.</summary>
		public static GameObject Prefab (string name)
		{
			GameObject prefab = new GameObject (name);
			scene.Remove (prefab);
			return prefab;
		}

		public static void Frame (float dt)
		{
			Time.deltaTime = dt;
			Time.smoothDeltaTime = dt;
			Time.timeSinceLevelLoad += dt;
			foreach (MonoBehaviour behaviour in Components<MonoBehaviour> ()) {
				if (!behaviour.started) {
					behaviour.started = true;
					Send (behaviour, "Start");
				}
			}
			SendAll ("FixedUpdate");
			Physics.Step (dt);
			SendAll ("Update");
			SendAll ("LateUpdate");
			GUI.drawn.Clear ();
			SendAll ("OnGUI");
			foreach (Object obj in destroyed)
				scene.Remove (obj as GameObject);
			destroyed.Clear ();
		}

		internal static List<T> Components<T> () where T : Component
		{
			return scene.SelectMany (o => o.components.OfType<T> ()).ToList ();
		}

		static void SendAll (string message)
		{
			foreach (MonoBehaviour behaviour in Components<MonoBehaviour> ())
				if (behaviour.started)
					Send (behaviour, message);
		}

		internal static void Send (GameObject target, string message, object argument)
		{
			foreach (Component component in target.components.ToArray ())
				Send (component, message, argument);
		}

		/// <summary>Calls the behaviour's method of that name, private ones too, if it has one.</summary>
		internal static void Send (Component component, string message, params object[] arguments)
		{
			MethodInfo method = component.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (!(component is MonoBehaviour) || method == null)
				return;
			try {
				method.Invoke (component, arguments);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>The fingers on the screen, set by the host each frame.</summary>
		public static Touch[] touches = new Touch[0];
	}

	public static class Application
	{
		public static int loadedLevel;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		/// <summary>A whole number from min up to, not including, max.</summary>
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}
}
