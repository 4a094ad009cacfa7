// Stand-in for Unity (not Unity's code): colliders with sizes for trigger physics, and the audio,
// animation, particle, text and texture components, which only hold what was set on them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		internal virtual Vector3 HalfSize => Vector3.zero;
		/// <summary>
		/// Bounds here come from the position and center alone, so rotation and scale are ignored
		/// and a sphere overlaps as its bounding cube; Unity's collider bounds follow the
		/// transform.
		/// </summary>
		internal Bounds Bounds() => new Bounds { min = transform.position + center - HalfSize, max = transform.position + center + HalfSize };
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 HalfSize => size * 0.5f;
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 HalfSize => new Vector3(radius, radius, radius);
	}
	internal struct Bounds
	{
		public Vector3 min, max;
		public bool Overlaps(Bounds o) => min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { _name = name; this.length = length; }
	}
	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		/// <summary>Host API of the stand-in: every clip played through PlayOneShot, in order.</summary>
		public List<AudioClip> oneShots = new List<AudioClip>();
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
		public void PlayOneShot(AudioClip clip, float volumeScale) => oneShots.Add(clip);
	}

	public class Animator : Behaviour
	{
		public string lastTrigger;
		public void SetTrigger(string name) => lastTrigger = name;
	}
	public class Animation : Behaviour
	{
		public string playing;
		/// <summary>
		/// This always returns true, unlike Unity, which returns false when no animation of that
		/// name can be played.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
	}
	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}
	public class Camera : Behaviour { }

	public class Material : Object
	{
		public Color color = Color.white;
	}
	public class Font : Object
	{
		public Material material = new Material();
	}
	public class TextMesh : Component
	{
		public string text = "";
		public Font font = new Font();
	}

	public enum TextureFormat { ARGB32 }
	public class Texture : Object
	{
		public int width, height;
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
	}
	public class Sprite : Object
	{
		public Texture2D texture;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
	}

	public enum TextAnchor { UpperLeft }
	public class GUIStyleState
	{
		public Color textColor;
	}
	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}
	/// <summary>Nothing is drawn; labels are kept for the host to print.</summary>
	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		public static void Label(Rect position, string text, GUIStyle style) => Engine.GuiLabels.Add(text);
		public static void DrawTexture(Rect position, Texture image) { }
	}
}
