// A plain stand-in for the Unity engine: art, sound and camera holders with no device behind them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		/// <summary>A colour never set reads white, as a new material's does.</summary>
		public Color GetColor(string property)
		{
			Color c;
			return colors.TryGetValue(property, out c) ? c : Color.white;
		}

		public void SetColor(string property, Color color)
		{
			colors[property] = color;
		}

		public void SetTextureOffset(string property, Vector2 offset)
		{
			offsets[property] = offset;
		}
	}

	/// <summary>A real pixel store.</summary>
	public class Texture2D : Object
	{
		public readonly int width, height;
		readonly Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y)
		{
			x = Math.Clamp(x, 0, width - 1);
			y = Math.Clamp(y, 0, height - 1);
			return pixels[y * width + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
		}

		public void Apply() { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			if (index >= positions.Length) Array.Resize(ref positions, index + 1);
			positions[index] = position;
		}
	}

	/// <summary>Keeps its parameters; there is no animation behind it.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state;

		public void SetBool(string parameter, bool value) { parameters[parameter] = value; }
		public void SetInteger(string parameter, int value) { parameters[parameter] = value; }
		public void Play(string stateName) { state = stateName; }
	}

	/// <summary>No sound device: it keeps its settings and what it was asked to play.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float time;
		public AudioClip clip;

		public void PlayOneShot(AudioClip clip) { }

		public void PlayDelayed(float delay) { }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineLoop.objects)
				{
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				}
				return null;
			}
		}

		/// <summary>Plain top-down: world x to viewport x, world z to viewport y, about the camera.</summary>
		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			float aspect = Screen.width / (float)Screen.height;
			Vector3 c = transform.position;
			return new Vector3((world.x - c.x) / (2f * orthographicSize * aspect) + 0.5f, (world.z - c.z) / (2f * orthographicSize) + 0.5f, c.y - world.y);
		}
	}

	public static class Gizmos
	{
		public static Color color;
	}

	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }

	/// <summary>The host holds keys and moves the mouse.</summary>
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>();
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
		public static bool GetKey(string name) { return held.Contains(name); }
		public static void Hold(string key) { held.Add(key); }
		public static void Release(string key) { held.Remove(key); }
	}

	/// <summary>On-screen debug buttons: a button is true on the OnGUI after the host pressed its label.</summary>
	public static class GUI
	{
		internal static string pressed;

		public static void Press(string label) { pressed = label; }

		public static bool Button(Rect position, string text)
		{
			return pressed == text;
		}
	}

	public static class Application
	{
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			EngineLoop.pendingScene = name;
		}
	}
}
