// Stand-in for the Unity engine: what the screen shows. Nothing is rendered: the camera projects
// points onto Screen's pixels, and GUI notes what was drawn in the last frame for the host to read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public class Camera : Component
	{
		/// <summary>The camera of the object tagged MainCamera.</summary>
		public static Camera main {
			get { return Host.scene.Where (o => o.tag == "MainCamera").Select (o => o.GetComponent<Camera> ()).FirstOrDefault (); }
		}

		/// <summary>Pixels from the bottom left, and depth along the view; a vertical field of view of 60 degrees.</summary>
		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 local = transform.rotation.Inverse () * (position - transform.position);
			float focal = Screen.height / 2f / (float)Math.Tan (Math.PI / 6);
			return new Vector3 (Screen.width / 2f + local.x / local.z * focal, Screen.height / 2f + local.y / local.z * focal, local.z);
		}
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material;
		/// <summary>The middle of the mesh, in the object's own axes.</summary>
		public Vector3 meshCenter;

		public Bounds bounds {
			get { return new Bounds { center = transform.position + transform.rotation * meshCenter }; }
		}
	}

	public class Texture2D : Object
	{
		readonly int width;
		readonly Color[] pixels;

		public Texture2D (int width, int height)
		{
			this.width = width;
			pixels = new Color[width * height];
		}

		public void SetPixels (Color[] colors)
		{
			colors.CopyTo (pixels, 0);
		}

		public void SetPixel (int x, int y, Color color)
		{
			pixels [y * width + x] = color;
		}

		public Color GetPixel (int x, int y)
		{
			return pixels [y * width + x];
		}

		/// <summary>There is no graphics card to upload to: GUI shows the pixels as they are.</summary>
		public void Apply ()
		{
		}
	}

	public static class GUI
	{
		/// <summary>What OnGUI drew in the last frame: a rectangle with its text or texture.</summary>
		public static readonly List<KeyValuePair<Rect, object>> drawn = new List<KeyValuePair<Rect, object>> ();

		public static void DrawTexture (Rect position, Texture2D image)
		{
			drawn.Add (new KeyValuePair<Rect, object> (position, image));
		}

		public static void Label (Rect position, string text)
		{
			drawn.Add (new KeyValuePair<Rect, object> (position, text));
		}
	}
}
