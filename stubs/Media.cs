// Stand-in for UnityEngine's renderers and media, with nothing drawn: Material, MeshRenderer, Camera,
// AudioClip (a named blank), AudioSource (prints what is heard), Texture2D (a real PNG of its
// pixels), and GUI/GUILayout only as far as IAPManager's OnGUILog compiles them.
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		// Nothing is drawn, so no shader reads the value.
		public void SetFloat(string propertyName, float value) { }
	}

	public class MeshRenderer : Component
	{
		/// <summary>
		/// A plain field holding a new Material for each renderer; Unity's material property
		/// instead makes a copy of the shared material the first time it is read.
		/// </summary>
		public Material material = new Material();
	}

	public class Camera : Behaviour { }

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public bool mute;

		/// <summary>
		/// volumeScale is ignored here; Unity scales the clip's loudness by it.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (!mute) Host.Say("sound", clip.name);
		}

		public void Play()
		{
			if (!mute) Host.Say("music", "play");
		}

		public void Stop()
		{
			if (!mute) Host.Say("music", "stop");
		}
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object
	{
		readonly int width, height;
		readonly byte[] rgb;

		/// <summary>
		/// format and mipmap are ignored, and each pixel is always three bytes, unlike Unity, which
		/// uses both.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			rgb = new byte[width * height * 3];
		}

		// The screen is blank (black), as a new texture already is.
		public void ReadPixels(Rect source, int destX, int destY) { }

		public byte[] EncodeToPNG()
		{
			MemoryStream data = new MemoryStream();
			using (ZLibStream z = new ZLibStream(data, CompressionLevel.Fastest, true))
			{
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					z.Write(rgb, y * width * 3, width * 3);
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, (uint)width);
			BigEndian(header, 4, (uint)height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, uint v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void Chunk(Stream png, string type, byte[] body)
		{
			byte[] head = new byte[8];
			BigEndian(head, 0, (uint)body.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + body.Length; i++)
			{
				crc ^= i < 8 ? head[i] : body[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] tail = new byte[4];
			BigEndian(tail, 0, ~crc);
			png.Write(head, 0, 8);
			png.Write(body, 0, body.Length);
			png.Write(tail, 0, 4);
		}
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyle
	{
		public bool wordWrap;
		public TextAnchor alignment;
	}

	public class GUISkin
	{
		public GUIStyle box = new GUIStyle();
	}

	public class GUILayoutOption { }

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		/// <summary>
		/// The position comes back unchanged; Unity returns it as the user has scrolled.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void Box(string text, params GUILayoutOption[] options) { }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(); }
	}
}
