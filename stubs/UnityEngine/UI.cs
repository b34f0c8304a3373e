// A plain stand-in for the Unity engine: the UI components the game sets (texts, images, outlines, scroll lists) and the event system.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Outline : Behaviour
	{
		public Color effectColor = Color.black;
	}

	public class ScrollRect : Behaviour
	{
		public float verticalNormalizedPosition;
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>There is no event system: current is always null.</summary>
	public class EventSystem : Behaviour
	{
		public static EventSystem current { get { return null; } }

		public bool IsPointerOverGameObject()
		{
			return false;
		}
	}
}
