// Stand-in for the Unity engine: objects, messages, frames and coroutines, as far as the game calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The host's side: a level load and the frames that Unity would run
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static int frame;
		// One frame, and one physics step, is 1/50 s
		internal const float step = 0.02f;

		public static void Reset ()
		{
			objects.Clear ();
			Physics2D.touching.Clear ();
			frame = 0;
			Time.time = 0;
			Time.timeScale = 1;
			Application.loadedLevel = -1;
			Input.keys.Clear ();
			Input.mouse = false;
			Input.mousePosition = Vector3.zero;
			Input.touches.Clear ();
			Input.before.Clear ();
		}

		public static void Frame ()
		{
			frame++;
			Time.time += step * Time.timeScale;
			foreach (GameObject o in objects.ToArray ())
				if (!o.loaded) {
					o.loaded = true;
					if (o.activeSelf)
						o.Switch (true);
				}
			Tick (null);
			if (Time.timeScale > 0) {
				Tick ("FixedUpdate");
				Physics2D.Step ();
			}
			Tick ("Update");
			Resume (false);
			Resume (true);
			Input.Remember ();
		}

		public static void ApplicationPause (bool pause)
		{
			foreach (MonoBehaviour b in Behaviours ())
				b.Send ("OnApplicationPause", pause);
		}

		static MonoBehaviour[] Behaviours () => objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ();

		static void Tick (string message)
		{
			foreach (MonoBehaviour b in Behaviours ())
				if (b.gameObject.activeSelf) {
					if (!b.started) {
						b.started = true;
						b.Send ("Start");
					}
					if (message != null)
						b.Send (message);
				}
		}

		static void Resume (bool end_of_frame)
		{
			foreach (MonoBehaviour b in Behaviours ())
				foreach (IEnumerator routine in b.routines.Keys.ToArray ())
					if (b.routines.ContainsKey (routine) && b.Due (routine, end_of_frame))
						b.Advance (routine);
		}
	}

	public class GameObject
	{
		public string name;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal bool loaded;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.activeSelf && o.name == name);

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public Component GetComponent (Type type) => components.FirstOrDefault (type.IsInstanceOfType);

		public void SetActive (bool value)
		{
			if (value == activeSelf)
				return;
			activeSelf = value;
			if (loaded)
				Switch (value);
		}

		internal void Switch (bool on)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToArray ())
				if (!on) {
					b.Send ("OnDisable");
					b.StopAllCoroutines ();
				} else {
					if (!b.awoken) {
						b.awoken = true;
						b.Send ("Awake");
					}
					b.Send ("OnEnable");
				}
		}

		public void SendMessage (string message) => Send (message);

		internal void Send (string message, params object[] args)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToArray ())
				b.Send (message, args);
		}
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public Component GetComponent (Type type) => gameObject.GetComponent (type);
		public void SendMessage (string message) => gameObject.SendMessage (message);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		// Each running coroutine, with the frame at which it last yielded
		internal Dictionary<IEnumerator, int> routines = new Dictionary<IEnumerator, int> ();

		public void StartCoroutine (IEnumerator routine)
		{
			routines[routine] = Engine.frame;
			Advance (routine);
		}

		public void StopAllCoroutines () => routines.Clear ();

		internal void Advance (IEnumerator routine)
		{
			if (!routine.MoveNext ())
				routines.Remove (routine);
			else if (routines.ContainsKey (routine))
				routines[routine] = Engine.frame;
		}

		internal bool Due (IEnumerator routine, bool end_of_frame)
		{
			if (routine.Current is WaitForEndOfFrame)
				return end_of_frame;
			if (routine.Current is WaitForSeconds wait)
				return !end_of_frame && Time.time >= wait.until;
			return !end_of_frame && routines[routine] < Engine.frame;
		}

		// Messages are found by name, public or not
		internal void Send (string message, params object[] args)
		{
			GetType ().GetMethod (message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke (this, args);
		}
	}

	public class Transform : Component
	{
		// In world units, kept when the parent changes
		public Vector3 position;
		Transform parent_transform;
		List<Transform> children = new List<Transform> ();

		public Transform parent
		{
			get => parent_transform;
			set {
				parent_transform?.children.Remove (this);
				parent_transform = value;
				value?.children.Add (this);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];
	}

	public class WaitForSeconds
	{
		// Game time, which stands still while paused
		internal float until;
		public WaitForSeconds (float seconds) { until = Time.time + seconds; }
	}

	public class WaitForEndOfFrame {}

	public static class Time
	{
		public static float timeScale = 1, time;
	}

	public static class Application
	{
		// No scene is loaded here: the host reads the level asked for
		public static int loadedLevel = -1;
		public static void LoadLevel (int index) { loadedLevel = index; }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}

	public static class Mathf
	{
		public static float Abs (float value) => Math.Abs (value);
	}
}
