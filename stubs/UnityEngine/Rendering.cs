// Stand-in for the Unity engine (UnityEngine 4.x): Camera (a plain perspective projection, no
// drawing), Collider/BoxCollider ray casts, Texture/Texture2D pixels with real PNG encoding and decoding,
// Material and Renderer as state holders.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	/// <summary>Projection: the camera looks along its +z (transform.forward) with +y up; camera scale is ignored.
	/// A world point p has camera-space coordinates c = Inverse(rotation) * (p - position); depth is c.z.
	/// Perspective: viewport = (0.5 + c.x / (2 c.z tan(fov/2) aspect), 0.5 + c.y / (2 c.z tan(fov/2)), c.z).
	/// Screen = viewport * (Screen.width, Screen.height) in pixels from the bottom left, z kept as depth. ScreenToWorldPoint
	/// inverts this for a given depth z, and ScreenPointToRay starts on the near plane and points away from the camera
	/// through the pixel.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane { get; } = 0.3f;
		public float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

		/// <summary>The first enabled camera on an active object tagged "MainCamera"; else the first enabled camera; else null.</summary>
		public static Camera main
		{
			get
			{
				Camera[] all = allCameras;
				foreach (Camera c in all) if (c.gameObject.tag == "MainCamera") return c;
				return all.Length > 0 ? all[0] : null;
			}
		}
		/// <summary>Enabled cameras on active scene objects, in scene order.</summary>
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (GameObject go in World.SceneObjects())
				{
					if (!go.activeInHierarchy) continue;
					foreach (Component c in go.m_components)
						if (c is Camera && !c.m_destroyed && ((Camera)c).enabled) list.Add((Camera)c);
				}
				return list.ToArray();
			}
		}

		float HalfHeightAt(float z) { return z * (float)Math.Tan(fieldOfView * Math.PI / 360.0); }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeightAt(c.z);
			if (h == 0f) return new Vector3(0.5f, 0.5f, c.z);
			return new Vector3(0.5f + c.x / (2f * h * aspect), 0.5f + c.y / (2f * h), c.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		/// <summary>The world point at depth position.z in front of the camera under the pixel (position.x, position.y).</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = HalfHeightAt(position.z);
			Vector3 c = new Vector3((position.x / Screen.width - 0.5f) * 2f * h * aspect, (position.y / Screen.height - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * c;
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
			return new Ray(near, far - near);
		}
	}

	public class Collider : Component
	{
		/// <summary>A collider switched off is hit by no ray and takes no mouse.</summary>
		public bool enabled { get; set; } = true;

		/// <summary>Casts the ray against this collider alone (enabled, on an active object); a ray that starts inside misses.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			if (m_destroyed || !enabled || !gameObject.activeInHierarchy) return false;
			float t;
			return Intersect(ray, out t) && t <= distance;
		}
		internal virtual bool Intersect(Ray ray, out float t) { t = 0; return false; }
	}

	/// <summary>A box of size around center, both in the object's local space (so moved, turned and scaled with it).</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override bool Intersect(Ray ray, out float t)
		{
			t = 0;
			Transform tr = transform;
			Vector3 o = tr.InverseTransformPoint(ray.origin);
			Vector3 d = tr.InverseTransformVector(ray.direction);   // t stays a world distance
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z };
			float[] lo = { center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2 };
			float[] hi = { center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2 };
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dd[i]) < 1E-12f)
				{
					if (oo[i] < lo[i] || oo[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				if (t1 > tmin) tmin = t1;
				if (t2 < tmax) tmax = t2;
			}
			if (tmin > tmax || tmin < 0) return false;
			t = tmin;
			return true;
		}
	}

	public class Texture : Object
	{
		internal int m_width, m_height;
		public int width { get { return m_width; } }
		public int height { get { return m_height; } }
	}

	/// <summary>Pixels are stored row by row from the bottom row (y = 0) up, as in Unity.</summary>
	public class Texture2D : Texture
	{
		Color32[] m_pixels;

		/// <summary>A new texture of transparent black pixels.</summary>
		public Texture2D(int width, int height)
		{
			m_width = width;
			m_height = height;
			m_pixels = new Color32[width * height];
		}
		internal override Object CloneAsset()
		{
			Texture2D t = (Texture2D)base.CloneAsset();
			t.m_pixels = (Color32[])m_pixels.Clone();
			return t;
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_width || y >= m_height) return;
			m_pixels[y * m_width + x] = color;
		}
		public Color GetPixel(int x, int y)
		{
			x = Mathf.Clamp(x, 0, m_width - 1);
			y = Mathf.Clamp(y, 0, m_height - 1);
			return m_pixels[y * m_width + x];
		}
		public Color32[] GetPixels32() { return (Color32[])m_pixels.Clone(); }
		public void SetPixels32(Color32[] colors)
		{
			if (colors.Length != m_pixels.Length) throw new ArgumentException("Array size must be at least width*height");
			m_pixels = (Color32[])colors.Clone();
		}
		/// <summary>Uploads to the GPU in Unity; here pixels are always current.</summary>
		public void Apply() { }

		/// <summary>An 8-bit RGBA PNG of the pixels (top row first, as PNG stores them).</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			for (int y = m_height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < m_width; x++)
				{
					Color32 c = m_pixels[y * m_width + x];
					raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
				}
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			byte[] ihdr = new byte[13];
			PutInt(ihdr, 0, m_width); PutInt(ihdr, 4, m_height);
			ihdr[8] = 8; ihdr[9] = 6; ihdr[10] = 0; ihdr[11] = 0; ihdr[12] = 0;
			WriteChunk(png, "IHDR", ihdr);
			WriteChunk(png, "IDAT", z.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>Decodes a PNG (8-bit grey, grey+alpha, RGB or RGBA; not interlaced; filters 0-4) into the texture,
		/// resizing it. False (texture unchanged) for anything else.</summary>
		public bool LoadImage(byte[] data)
		{
			try
			{
				byte[] sig = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
				if (data == null || data.Length < 8) return false;
				for (int i = 0; i < 8; i++) if (data[i] != sig[i]) return false;
				int w = 0, h = 0, depth = 0, type = -1, interlace = 0;
				MemoryStream idat = new MemoryStream();
				int p = 8;
				while (p + 8 <= data.Length)
				{
					int len = GetInt(data, p);
					string ct = System.Text.Encoding.ASCII.GetString(data, p + 4, 4);
					int start = p + 8;
					if (ct == "IHDR")
					{
						w = GetInt(data, start); h = GetInt(data, start + 4);
						depth = data[start + 8]; type = data[start + 9]; interlace = data[start + 12];
					}
					else if (ct == "IDAT") idat.Write(data, start, len);
					else if (ct == "IEND") break;
					p = start + len + 4;
				}
				int bpp = type == 6 ? 4 : type == 2 ? 3 : type == 4 ? 2 : type == 0 ? 1 : 0;
				if (depth != 8 || bpp == 0 || interlace != 0 || w <= 0 || h <= 0) return false;
				idat.Position = 0;
				MemoryStream rawStream = new MemoryStream();
				using (ZLibStream zs = new ZLibStream(idat, CompressionMode.Decompress)) zs.CopyTo(rawStream);
				byte[] raw = rawStream.ToArray();
				int stride = w * bpp;
				if (raw.Length < h * (stride + 1)) return false;
				byte[] prev = new byte[stride], cur = new byte[stride];
				Color32[] pixels = new Color32[w * h];
				for (int row = 0; row < h; row++)
				{
					int f = raw[row * (stride + 1)];
					Array.Copy(raw, row * (stride + 1) + 1, cur, 0, stride);
					for (int i = 0; i < stride; i++)
					{
						int a = i >= bpp ? cur[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
						int add;
						switch (f)
						{
							case 0: add = 0; break;
							case 1: add = a; break;
							case 2: add = b; break;
							case 3: add = (a + b) / 2; break;
							case 4: add = Paeth(a, b, c); break;
							default: return false;
						}
						cur[i] = (byte)(cur[i] + add);
					}
					int y = h - 1 - row;
					for (int x = 0; x < w; x++)
					{
						int q = x * bpp;
						Color32 px;
						if (bpp == 4) px = new Color32(cur[q], cur[q + 1], cur[q + 2], cur[q + 3]);
						else if (bpp == 3) px = new Color32(cur[q], cur[q + 1], cur[q + 2], 255);
						else if (bpp == 2) px = new Color32(cur[q], cur[q], cur[q], cur[q + 1]);
						else px = new Color32(cur[q], cur[q], cur[q], 255);
						pixels[y * w + x] = px;
					}
					byte[] t = prev; prev = cur; cur = t;
				}
				m_width = w; m_height = h; m_pixels = pixels;
				return true;
			}
			catch (Exception e) when (e is InvalidDataException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				return false;
			}
		}

		static int Paeth(int a, int b, int c)
		{
			int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
			return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
		}
		static void PutInt(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static int GetInt(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }
		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] len = new byte[4];
			PutInt(len, 0, data.Length);
			s.Write(len, 0, 4);
			byte[] td = new byte[4 + data.Length];
			System.Text.Encoding.ASCII.GetBytes(type, 0, 4, td, 0);
			Array.Copy(data, 0, td, 4, data.Length);
			s.Write(td, 0, td.Length);
			byte[] crc = new byte[4];
			PutInt(crc, 0, (int)Crc32(td));
			s.Write(crc, 0, 4);
		}
		static uint[] crcTable;
		static uint Crc32(byte[] data)
		{
			if (crcTable == null)
			{
				uint[] t = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					t[n] = c;
				}
				crcTable = t;
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in data) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFFu;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
		/// <summary>Unity 4's Material(string contents); here the string only names the material.</summary>
		public Material(string contents) { name = contents; color = Color.white; }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			m_textures = new Dictionary<string, Texture>(source.m_textures);
		}
		internal override Object CloneAsset() { Material m = new Material(this); return m; }
		/// <summary>The "_Color" colour (white by default).</summary>
		public Color color { get; set; }
		public void SetTexture(string propertyName, Texture texture) { m_textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return m_textures.TryGetValue(propertyName, out t) ? t : null;
		}
	}

	public class Renderer : Component
	{
		Material[] m_materials = new Material[0];
		/// <summary>The first material (a new one named after the object when there is none).</summary>
		public Material material
		{
			get
			{
				if (m_materials.Length == 0) m_materials = new Material[] { new Material(name) };
				return m_materials[0];
			}
			set
			{
				if (m_materials.Length == 0) m_materials = new Material[] { value };
				else { m_materials = (Material[])m_materials.Clone(); m_materials[0] = value; }
			}
		}
		/// <summary>A copy of the material array; assigning replaces it.</summary>
		public Material[] materials { get { return (Material[])m_materials.Clone(); } set { m_materials = value == null ? new Material[0] : (Material[])value.Clone(); } }
	}

	public class MeshRenderer : Renderer { }
}
