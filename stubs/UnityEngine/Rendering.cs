// Stand-in for the engine's rendering and audio types: sprites, PNG textures (through BigGustave),
// sprite renderers and masks, the camera, particles, audio clips and sources, and WWW for local
// files. Nothing is drawn or heard; `show` prints what would be.
using System.Collections.Generic;
using System.IO;
using BigGustave;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		internal int w, h;
		internal byte[] rgba;

		public Texture2D(int width, int height) { Resize(width, height); }

		public int width { get { return w; } }
		public int height { get { return h; } }

		void Resize(int width, int height)
		{
			w = width; h = height;
			rgba = new byte[w * h * 4];
		}

		public bool LoadImage(byte[] data)
		{
			Png png;
			try { png = Png.Open(data); }
			catch { return false; }
			Resize(png.Width, png.Height);
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					Pixel p = png.GetPixel(x, y);
					int i = ((h - 1 - y) * w + x) * 4;
					rgba[i] = p.R; rgba[i + 1] = p.G; rgba[i + 2] = p.B; rgba[i + 3] = png.HasAlphaChannel ? p.A : (byte)255;
				}
			return true;
		}

		public byte[] EncodeToPNG()
		{
			var b = PngBuilder.Create(w, h, true);
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					int i = ((h - 1 - y) * w + x) * 4;
					if (rgba[i + 3] != 0 || rgba[i] != 0 || rgba[i + 1] != 0 || rgba[i + 2] != 0)
						b.SetPixel(new Pixel(rgba[i], rgba[i + 1], rgba[i + 2], rgba[i + 3], false), x, y);
				}
			return b.Save();
		}
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		public Texture2D texture { get; private set; }
		public float pixelsPerUnit { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			// The pivot argument is dropped, unlike Unity, which keeps it and places the sprite
			// around it.
			return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
		}
	}

	public enum SpriteMaskInteraction { None, VisibleInsideMask, VisibleOutsideMask }

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		internal virtual Sprite Shown { get { return null; } }

		// The sprite's world box.
		public Bounds bounds
		{
			get
			{
				Sprite s = Shown;
				Vector3 scale = transform.lossyScale;
				// The box is centred on the transform position and ignores rotation, where Unity
				// centres it by the sprite's pivot.
				Vector3 size = s == null ? Vector3.zero : new Vector3(s.rect.width / s.pixelsPerUnit * Mathf.Abs(scale.x), s.rect.height / s.pixelsPerUnit * Mathf.Abs(scale.y), 0);
				return new Bounds(transform.position, size);
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public SpriteMaskInteraction maskInteraction;
		internal override Sprite Shown { get { return sprite; } }
	}

	public class SpriteMask : Renderer
	{
		public Sprite sprite;
		internal override Sprite Shown { get { return sprite; } }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
	}

	public class ParticleSystem : Component
	{
		[System.NonSerialized] bool isOn;

		public bool isPlaying { get { return isOn; } }
		public void Play() { isOn = true; }
		public void Stop() { isOn = false; }
		/// <summary>
		/// Empty body: no particles exist to remove.
		/// </summary>
		public void Clear() { }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		static readonly List<AudioSource> active = new List<AudioSource>();
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		[System.NonSerialized] bool playing, paused;
		[System.NonSerialized] float at;

		public bool isPlaying { get { return playing && !paused; } }
		public float time { get { return at; } set { at = value; } }

		public void Play()
		{
			if (clip == null) return;
			playing = true; paused = false; at = 0;
			if (!active.Contains(this)) active.Add(this);
		}
		public void Pause() { if (playing) paused = true; }
		public void UnPause() { paused = false; }
		public void Stop() { playing = false; paused = false; at = 0; active.Remove(this); }

		internal static void Advance(float dt)
		{
			foreach (AudioSource s in active.ToArray())
			{
				if (s.destroyed || s.clip == null) { active.Remove(s); continue; }
				if (s.paused) continue;
				s.at += dt;
				if (s.at < s.clip.length) continue;
				if (s.loop) s.at -= s.clip.length;
				else s.Stop();
			}
		}
		internal static void Reset() { active.Clear(); }
	}

	// A request for a local file: a file:// url is read at once; texture is the decoded PNG or null.
	public class WWW
	{
		readonly byte[] data;
		public WWW(string url)
		{
			// Any url, http ones included, is taken as a local path; a missing file gives a null
			// texture instead of a download.
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (File.Exists(path)) data = File.ReadAllBytes(path);
		}
		public bool isDone { get { return true; } }
		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(2, 2);
				return data != null && t.LoadImage(data) ? t : null;
			}
		}
	}
}
