// Stand-in for the Unity engine's components and assets (GUI, GUITexture, Texture2D, AudioSource, Camera,
// Renderer, Material, colliders, Animation, Gizmos): drawing is recorded, not drawn; sound is timed, not
// played; textures hold real pixels and encode to real PNG files.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class GUI
	{
		public struct Drawing
		{
			public Rect rect;
			public Texture texture;
			public Color color;
		}

		public static Color color = Color.white;
		/// <summary>What the last OnGUI pass drew.</summary>
		public static List<Drawing> mDrawn = new List<Drawing>();

		/// <summary>
		/// Unity draws only during a repaint event; this records every call with the current
		/// GUI.color.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image)
		{
			mDrawn.Add(new Drawing { rect = position, texture = image, color = color });
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture2D : Texture
	{
		Color[] mPixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			mPixels = new Color[width * height];
		}

		/// <summary>
		/// Format and mipmap are ignored, so an RGB24 texture keeps an alpha channel here, which
		/// Unity's lacks.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		/// <summary>Copies a block of the screen, its origin at the bottom left, into the texture.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++) {
					int sx = (int)source.x + x, sy = (int)source.y + y;
					Color pixel = Screen.mPixels == null ? new Color(0, 0, 0, 1) : Screen.mPixels[sy * Screen.width + sx];
					mPixels[(destY + y) * width + destX + x] = pixel;
				}
		}

		public void Apply() { }

		public Color[] GetPixels() { return (Color[])mPixels.Clone(); }

		public void SetPixels(Color[] colors) { mPixels = (Color[])colors.Clone(); }

		/// <summary>An 8-bit RGBA PNG of the pixels, its rows from the top.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--) {
				raw.WriteByte(0);
				for (int x = 0; x < width; x++) {
					Color c = mPixels[y * width + x];
					foreach (float channel in new[] { c.r, c.g, c.b, c.a })
						raw.WriteByte((byte)Math.Round(Math.Clamp(channel, 0f, 1f) * 255));
				}
			}
			MemoryStream packed = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(packed, CompressionLevel.Optimal, true))
				raw.WriteTo(zlib);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			MemoryStream header = new MemoryStream();
			header.Write(BigEndian(width));
			header.Write(BigEndian(height));
			header.Write(new byte[] { 8, 6, 0, 0, 0 });
			WriteChunk(png, "IHDR", header.ToArray());
			WriteChunk(png, "IDAT", packed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte[] BigEndian(int value)
		{
			return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
		}

		static void WriteChunk(Stream png, string type, byte[] data)
		{
			byte[] typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in typed) {
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			png.Write(BigEndian(data.Length));
			png.Write(typed);
			png.Write(BigEndian((int)~crc));
		}
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Clips last one second unless set; Unity's length is read-only, taken from the audio.
		/// </summary>
		public float length = 1;
	}

	/// <summary>Plays nothing aloud: it keeps the play position by the game's time until the clip ends.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		bool mPlaying;
		float mOffset;
		float mStartedAt;

		public float time {
			// On a looping source this counts on past the clip's length; Unity's play position
			// wraps to the start.
			get { return mPlaying ? mOffset + Time.time - mStartedAt : mOffset; }
			set { mOffset = value; mStartedAt = Time.time; }
		}

		public bool isPlaying { get { return mPlaying && (clip == null || loop || time < clip.length); } }

		public void Play()
		{
			mStartedAt = Time.time;
			mPlaying = true;
		}

		public void Stop()
		{
			mPlaying = false;
			mOffset = 0;
		}
	}

	/// <summary>An orthographic camera of one pixel a unit, centred on its position.</summary>
	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				GameObject camera = GameObject.FindWithTag("MainCamera");
				return camera == null ? null : camera.GetComponent(typeof(Camera)) as Camera;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = position - transform.position;
			return new Vector3(local.x + Screen.width / 2f, local.y + Screen.height / 2f, local.z);
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		Dictionary<string, Vector2> mOffsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> mScales = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string propertyName, Vector2 offset) { mOffsets[propertyName] = offset; }

		public void SetTextureScale(string propertyName, Vector2 scale) { mScales[propertyName] = scale; }

		/// <summary>
		/// An unset name throws KeyNotFoundException here and in GetTextureScale; Unity gives the
		/// defaults (0,0) and (1,1).
		/// </summary>
		public Vector2 GetTextureOffset(string propertyName) { return mOffsets[propertyName]; }

		public Vector2 GetTextureScale(string propertyName) { return mScales[propertyName]; }
	}

	public class Renderer : Component
	{
		public Material[] materials = { new Material { name = "Default-Diffuse" } };
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);

		/// <summary>
		/// Unity's getter gives the renderer its own copy of the material; this returns the first
		/// entry uncopied.
		/// </summary>
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
		public bool detectCollisions = true;
	}

	public class Animation : Behaviour
	{
		public List<string> mClips = new List<string>();
		public string mPlaying;

		public int GetClipCount() { return mClips.Count; }

		public bool Play(string clipName)
		{
			if (!mClips.Contains(clipName))
				return false;
			mPlaying = clipName;
			return true;
		}
	}

	public static class Gizmos
	{
		public static List<Ray> mRays = new List<Ray>();

		public static void DrawRay(Vector3 from, Vector3 direction) { mRays.Add(new Ray { origin = from, direction = direction }); }
	}

	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane }
}
