// Stand-in for the Unity engine's sound and rendering components (UnityEngine.AudioSource, AudioClip,
// Camera, Renderer, MeshRenderer, MeshFilter, Mesh): a plain replacement with only the members that the
// game's scripts call, not the real engine. Nothing is drawn; a sound played prints its clip's name.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class Mesh : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play()
		{
			if (clip != null) Console.WriteLine("Sound: " + clip.name);
		}
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}
}
