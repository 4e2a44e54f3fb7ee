// Stand-in for the Unity engine: values, picture, sound and input, as far as the game calls them. Nothing is drawn or played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public record struct Vector2 (float x, float y)
	{
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
	}

	public record struct Vector3 (float x, float y, float z)
	{
		public static Vector3 zero => new Vector3 ();
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public record struct Bounds (Vector3 center, Vector3 size)
	{
		public Vector3 min => new Vector3 (center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2);
		public Vector3 max => new Vector3 (center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2);
	}

	public record struct Color32 (byte r, byte g, byte b, byte a);

	// Blank art: only its size, set by whoever makes it
	public class Sprite
	{
		public Bounds bounds;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		// The sprite's, moved to the object's position (the pivot is its centre)
		public Bounds bounds => new Bounds (transform.position, sprite.bounds.size);
	}

	public class Canvas : Behaviour {}

	public class Camera : Behaviour
	{
		public static Camera main;
		public float orthographicSize;
		public int pixelWidth, pixelHeight;
		public float aspect => (float)pixelWidth / pixelHeight;

		// An orthographic camera at its object's position
		public Vector3 ScreenToWorldPoint (Vector3 point)
		{
			float height = 2 * orthographicSize;
			return new Vector3 (transform.position.x + (point.x / pixelWidth - 0.5f) * height * aspect, transform.position.y + (point.y / pixelHeight - 0.5f) * height, point.z);
		}
	}

	public class AudioClip {}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying;
		public void Play () { isPlaying = true; }
	}

	public enum KeyCode { A, D, Escape }
	public enum TouchPhase { Began, Stationary }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		// Set by the host: what is held now, the mouse and touches at screen pixels
		public static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static bool mouse;
		public static Vector3 mousePosition;
		public static List<Vector2> touches = new List<Vector2> ();
		// What was held at the end of the last frame: what is held and not there is down; the host empties it to press anew
		public static HashSet<string> before = new HashSet<string> ();

		public static bool GetKey (KeyCode key) => keys.Contains (key);
		public static bool GetKeyDown (KeyCode key) => keys.Contains (key) && !before.Contains (key.ToString ());
		public static bool GetMouseButton (int button) => mouse;
		public static bool GetMouseButtonDown (int button) => mouse && !before.Contains ("mouse");
		public static int touchCount => touches.Count;
		public static Touch GetTouch (int index) => new Touch { position = touches[index], phase = before.Contains ("touch" + index) ? TouchPhase.Stationary : TouchPhase.Began };

		internal static void Remember ()
		{
			before = new HashSet<string> (keys.Select (k => k.ToString ()));
			if (mouse)
				before.Add ("mouse");
			for (int i = 0; i < touches.Count; i++)
				before.Add ("touch" + i);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
		public Color32 color;
	}
}
