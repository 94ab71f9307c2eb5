// Stand-in for the Unity engine's immediate GUI, camera, renderers, GUI elements, assets and audio; nothing is drawn or played, the GUI records what it would draw.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode
	{
		ScaleToFit
	}

	public static class GUI
	{
		public record Drawn(string kind, Rect rect, string text, Texture texture, Color color, float rotation);

		public static Color color = Color.white, contentColor = Color.white;
		public static readonly List<Drawn> drawn = new List<Drawn>();
		internal static float rotation;
		static Vector2? click;
		static Vector2 taken;
		static Rect? focus;
		static string typed = "";

		// The host queues a click in GUI pixels (y down) and typed characters for the next frame.
		public static void Click(float x, float y) => click = new Vector2(x, y);
		public static void Type(string text) => typed += text;

		internal static void Reset()
		{
			color = contentColor = Color.white;
			rotation = 0;
		}

		internal static void EndPass()
		{
			click = null;
			typed = "";
		}

		// Records the control; the first control under the click takes it.
		static bool Control(string kind, Rect rect, string text, Texture texture, Color tint)
		{
			drawn.Add(new Drawn(kind, rect, text, texture, tint, rotation));
			if (click == null || !rect.Contains(click.Value))
				return false;
			taken = click.Value;
			click = null;
			return true;
		}

		public static bool Button(Rect position, string text) => Control("Button", position, text, null, contentColor);
		public static void Label(Rect position, string text) => Control("Label", position, text, null, contentColor);
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend = true) => Control("Texture", position, null, image, color);

		public static string TextField(Rect position, string text, int maxLength)
		{
			if (Control("TextField", position, text, null, contentColor))
				focus = position;
			if (focus.Equals(position))
			{
				foreach (char c in typed)
					text = c == '\b' ? text.Substring(0, System.Math.Max(0, text.Length - 1)) : text + c;
				typed = "";
			}
			return text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			if (Control("Slider", position, value.ToString(), null, contentColor))
				value = leftValue + (taken.x - position.x) / position.width * (rightValue - leftValue);
			return value;
		}
	}

	public static class GUIUtility
	{
		// Every caller turns about the same pivot, so the turns add up as one angle.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => GUI.rotation += angle;
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class TextMesh : Component
	{
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public Vector2 pixelOffset;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class Renderer : Behaviour
	{
		public bool isVisible
		{
			get
			{
				var eye = Camera.main;
				if (!enabled || !eye)
					return false;
				var point = eye.WorldToScreenPoint(transform.position);
				return point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				var target = GameObject.FindGameObjectsWithTag("MainCamera");
				return target.Length > 0 ? target[0].GetComponent(typeof(Camera)) as Camera : null;
			}
		}

		// Orthographic: the screen's height spans twice orthographicSize, centred on the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var local = transform.InverseTransformPoint(position);
			float scale = Screen.height / (2 * orthographicSize);
			return new Vector3(Screen.width / 2f + local.x * scale, Screen.height / 2f + local.y * scale, local.z);
		}
	}

	// Stands for a sound device: it plays nothing.
	public class AudioSource : Behaviour
	{
		public float pitch = 1;

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}
}
