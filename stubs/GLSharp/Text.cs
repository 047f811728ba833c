// Stand-in for the GLSharp library (no registry serves it): text labels drawn as bitmaps at the
// current raster position. Only the members that wallstat1 calls.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
	public enum AntiAliasFormat { None, GrayScale }

	public enum TextLayout { DisplayListLayout }

	/// <summary>The device the glyphs are made for; the labels here draw through System.Drawing and need none.</summary>
	public class BitmapGlyphDictionary
	{
		public BitmapGlyphDictionary(IntPtr hdc) { }
	}

	public class BitmapGlyphFont
	{
		public BitmapGlyphFont(Font font, AntiAliasFormat format, Color color)
		{
			Font = font;
			Format = format;
			Color = color;
		}

		internal Font Font { get; private set; }
		internal AntiAliasFormat Format { get; private set; }
		internal Color Color { get; private set; }
	}

	public class BitmapTextLabel
	{
		readonly string text;
		readonly BitmapGlyphFont font;
		readonly float x, y;

		public BitmapTextLabel(string text, BitmapGlyphFont font, TextLayout layout, float x, float y, BitmapGlyphDictionary dictionary)
		{
			this.text = text;
			this.font = font;
			this.x = x;
			this.y = y;
		}

		/// <summary>Draws the text in the font's colour at the current raster position, moved by x and y pixels;
		/// only the pixels of the letters are written.</summary>
		public void Draw()
		{
			Size size;
			using (Bitmap one = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(one))
				size = Size.Ceiling(g.MeasureString(text, font.Font));
			using (Bitmap bmp = new Bitmap(Math.Max(size.Width, 1), Math.Max(size.Height, 1), System.Drawing.Imaging.PixelFormat.Format32bppArgb)) {
				using (Graphics g = Graphics.FromImage(bmp))
				using (Brush brush = new SolidBrush(font.Color)) {
					g.Clear(Color.Transparent);
					g.TextRenderingHint = font.Format == AntiAliasFormat.GrayScale ? TextRenderingHint.AntiAlias : TextRenderingHint.SingleBitPerPixel;
					g.DrawString(text, font.Font, brush, 0, 0);
				}
				bmp.RotateFlip(RotateFlipType.RotateNoneFlipY);
				BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, bmp.PixelFormat);
				GL.Bitmap(0, 0, 0, 0, x, y, (byte[])null);
				GL.PixelStore(PixelStoreParameter.UnpackAlignment, 4);
				GL.PushAttrib(AttribMask.ColorBufferBit);
				GL.Enable(EnableCap.AlphaTest);
				GL.AlphaFunc(AlphaFunction.Greater, 0f);
				GL.DrawPixels(bmp.Width, bmp.Height, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
				GL.PopAttrib();
				bmp.UnlockBits(data);
			}
		}
	}
}
