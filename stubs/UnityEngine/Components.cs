// Stand-in of the Unity engine's rendering and sound parts (Renderer, Projector, Camera,
// MeshFilter, Mesh, AudioSource, AudioClip, Texture2D), not Unity itself: nothing is drawn, and
// a sound is a printed line.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Projector : Component
	{
		public float fieldOfView;
	}

	public class Camera : Component
	{
		/// <summary>
		/// The active camera whose object is tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject found = Host.Current.objects.Find(o => o.active && !o.destroyed && o.tag == "MainCamera" && o.GetComponent<Camera>() != null);
				return found == null ? null : found.GetComponent<Camera>();
			}
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];

		public Vector3[] vertices
		{
			get { return (Vector3[])points.Clone(); }
			set { points = (Vector3[])value.Clone(); }
		}

		public void RecalculateNormals()
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class Texture2D : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool mute;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Host.Current.Print("sound " + (clip == null ? "none" : clip.name) + (mute || volume == 0 ? " (muted)" : string.Empty));
		}

		public void Pause()
		{
			isPlaying = false;
		}
	}
}
