// Stand-in for the Unity engine: what the screen shows (labels, GUI texts, sprites), the animator and text assets.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter
	}

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle[] customStyles;
	}

	public static class GUI
	{
		// The labels put on this frame's screen
		public static List<(Rect rect, string text)> labels = new List<(Rect, string)>();

		public static GUISkin skin;

		public static void Label(Rect position, string text)
		{
			labels.Add((position, text));
		}
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class SpriteRenderer : Behaviour
	{
		public Material material = new Material();
	}

	// A placeholder for a looping animation: while the Animator's bool whileBool is set, it sends eventName to its object every length seconds
	public class AnimationClip : Object
	{
		public string whileBool;
		public string eventName;
		public float length;
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, object> parameters = new Dictionary<string, object>();
		public AnimationClip clip;
		private float _clipTime;

		public void SetBool(string name, bool value)
		{
			this.parameters[name] = value;
		}

		public void SetFloat(string name, float value)
		{
			this.parameters[name] = value;
		}

		private void Update()
		{
			if (this.clip && this.parameters.TryGetValue(this.clip.whileBool, out object on) && (bool)on)
			{
				this._clipTime += Time.deltaTime;
				if (this._clipTime >= this.clip.length)
				{
					this._clipTime -= this.clip.length;
					this.SendMessage(this.clip.eventName);
				}
			}
			else
			{
				this._clipTime = 0;
			}
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}
}
