// Stand-in for the Unity engine's built-in components and assets: cameras, lights, renderers, materials,
// blank placeholder textures, the animator, audio and the UI text and image. Plain: nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	/// <summary>A blank placeholder image of the given size.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material
	{
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Skybox : Behaviour { }

	public class Camera : Behaviour
	{
		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera cam in allCameras)
					if (cam.tag == "MainCamera") return cam;
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> found = new List<Camera>();
				foreach (Camera cam in (Camera[])FindObjectsOfType(typeof(Camera)))
					if (cam.enabled) found.Add(cam);
				return found.ToArray();
			}
		}
	}

	public class Animator : Behaviour
	{
		public static int StringToHash(string name)
		{
			int hash = 0;
			foreach (char c in name) hash = hash * 31 + c;
			return hash;
		}
		public void SetTrigger(int id) { Debug.Log("Animator " + name + ": trigger " + id); }
	}

	public class AudioSource : Behaviour
	{
		public void Pause() { Debug.Log("AudioSource " + name + ": paused"); }
		public void UnPause() { Debug.Log("AudioSource " + name + ": playing"); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}
}
