// Stand-in for the GLSharp library (no registry serves it): a mesh of textured polygons drawn with
// plain OpenGL calls through OpenTK. Only the members that wallstat1 calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
	public class Material
	{
		public Material(string name, Color color, float alpha, string imageFile, bool repeat)
		{
			Color = new float[] { color.R / 255f, color.G / 255f, color.B / 255f, alpha };
			ImageFile = imageFile;
			Repeat = repeat;
		}

		internal float[] Color { get; private set; }
		internal string ImageFile { get; private set; }
		internal bool Repeat { get; private set; }
	}

	/// <summary>A polygon: its material, the indexes of its vertexes and their texture coordinates.</summary>
	public class Primitive
	{
		public int material;
		public int[] vertexIndex;
		public float[][] uv;
		internal float[] normal = { 0f, 0f, 1f };
	}

	public class Mesh : IDisposable
	{
		readonly List<int> textures = new List<int>();

		public Mesh()
		{
			Vertexes = new List<float[]>();
			Materials = new List<Material>();
			Primitives = new List<Primitive>();
		}

		public List<float[]> Vertexes { get; private set; }
		public List<Material> Materials { get; private set; }
		public List<Primitive> Primitives { get; private set; }

		/// <summary>Gives each primitive the unit normal of its plane (Newell's method).</summary>
		public void GenNormals()
		{
			foreach (Primitive p in Primitives) {
				float nx = 0f, ny = 0f, nz = 0f;
				for (int i = 0; i < p.vertexIndex.Length; i++) {
					float[] a = Vertexes[p.vertexIndex[i]], b = Vertexes[p.vertexIndex[(i + 1) % p.vertexIndex.Length]];
					nx += (a[1] - b[1]) * (a[2] + b[2]);
					ny += (a[2] - b[2]) * (a[0] + b[0]);
					nz += (a[0] - b[0]) * (a[1] + b[1]);
				}
				float length = (float)Math.Sqrt(nx * nx + ny * ny + nz * nz);
				if (length > 0f)
					p.normal = new float[] { nx / length, ny / length, nz / length };
			}
		}

		public void Draw(EmptyRenderingParams renderingParams)
		{
			foreach (Primitive p in Primitives) {
				Material m = Materials[p.material];
				GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, m.Color);
				bool textured = BindTexture(m);
				GL.Begin(PrimitiveType.Polygon);
				GL.Normal3(p.normal);
				for (int i = 0; i < p.vertexIndex.Length; i++) {
					if (p.uv != null)
						GL.TexCoord2(p.uv[i]);
					GL.Vertex3(Vertexes[p.vertexIndex[i]]);
				}
				GL.End();
				if (textured)
					GL.Disable(EnableCap.Texture2D);
			}
		}

		/// <summary>Loads the material's image as the current texture: a path as given, else beside the program.</summary>
		bool BindTexture(Material m)
		{
			if (string.IsNullOrEmpty(m.ImageFile))
				return false;
			string path = File.Exists(m.ImageFile) ? m.ImageFile : Path.Combine(Path.GetDirectoryName(typeof(Mesh).Assembly.Location), m.ImageFile);
			if (!File.Exists(path))
				return false;
			int texture = GL.GenTexture();
			textures.Add(texture);
			GL.BindTexture(TextureTarget.Texture2D, texture);
			using (Bitmap bmp = new Bitmap(path)) {
				BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				GL.PixelStore(PixelStoreParameter.UnpackAlignment, 4);
				GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, bmp.Width, bmp.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
				bmp.UnlockBits(data);
			}
			int wrap = (int)(m.Repeat ? TextureWrapMode.Repeat : TextureWrapMode.ClampToEdge);
			GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, wrap);
			GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, wrap);
			GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
			GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
			GL.Enable(EnableCap.Texture2D);
			return true;
		}

		public void Dispose()
		{
			foreach (int texture in textures)
				GL.DeleteTexture(texture);
			textures.Clear();
		}
	}
}
