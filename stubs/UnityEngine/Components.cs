// Stand-in for the Unity engine (not Unity's code): the built-in components and assets the game uses.
// Nothing is drawn or heard: a renderer knows whether the camera sees it, an audio source how far it has played.
namespace UnityEngine
{
	public enum ForceMode { Acceleration }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;

		// One fixed step of the acceleration.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += force * Engine.frameTime;
		}
	}

	// A box of the object's lossyScale around its position.
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool isVisible { get; internal set; }
		Material ownMaterial;

		public Material material
		{
			get { return ownMaterial ?? (ownMaterial = new Material()); }
		}
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	// Orthographic, centred on its position.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3((d.x / HalfWidth + 1) * Screen.width / 2, (d.y / orthographicSize + 1) * Screen.height / 2, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + new Vector3((position.x * 2 / Screen.width - 1) * HalfWidth, (position.y * 2 / Screen.height - 1) * orthographicSize, position.z);
		}

		internal bool Sees(Transform t)
		{
			Vector3 d = t.position - transform.position, size = t.lossyScale;
			return Mathf.Abs(d.x) < HalfWidth + Mathf.Abs(size.x) / 2 && Mathf.Abs(d.y) < orthographicSize + Mathf.Abs(size.y) / 2;
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool mute;
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		public float time { get; set; }

		public void Play()
		{
			isPlaying = true;
			time = 0;
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0;
		}

		/// <summary>
		/// Plays nothing here, unlike Unity, where PlayOneShot plays the clip once alongside
		/// whatever the source is playing.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
		}

		internal override void OnAwake()
		{
			if (playOnAwake && clip != null) Play();
		}

		internal void Advance(float seconds)
		{
			if (!isPlaying) return;
			time += seconds;
			if (clip == null || time < clip.length) return;
			if (loop) time -= clip.length;
			else Stop();
		}
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are ignored here; Unity makes a texture of that size.
		/// </summary>
		public Texture2D(int width, int height)
		{
		}
	}

	public class GUISkin : ScriptableObject
	{
		public GUIStyle[] customStyles;
	}

	public class GUIStyle
	{
		public string name;

		public static implicit operator GUIStyle(string name)
		{
			return new GUIStyle { name = name };
		}
	}

	public sealed class GUILayoutOption
	{
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : System.Attribute
	{
		/// <summary>
		/// The type is ignored here, unlike Unity, where adding the component also adds the one it
		/// requires.
		/// </summary>
		public RequireComponent(System.Type type)
		{
		}
	}
}
