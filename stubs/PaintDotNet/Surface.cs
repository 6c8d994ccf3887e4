// Stands in for the image editor host's pixel types: ColorBgra, Surface and RenderArgs.
using System.Drawing;

namespace PaintDotNet
{
	public struct ColorBgra
	{
		public byte B;
		public byte G;
		public byte R;
		public byte A;
	}

	public class Surface
	{
		private ColorBgra[] m_pixels;

		public Surface(int a_width, int a_height)
		{
			Width = a_width;
			Height = a_height;
			m_pixels = new ColorBgra[a_width * a_height];
		}

		public int Width { get; }
		public int Height { get; }

		public ColorBgra this[int a_x, int a_y]
		{
			// No bounds check, unlike Paint.NET's Surface, which throws; an x past Width lands in
			// the next row.
			get { return m_pixels[a_y * Width + a_x]; }
			set { m_pixels[a_y * Width + a_x] = value; }
		}
	}

	public class RenderArgs
	{
		public RenderArgs(Surface a_surface)
		{
			Surface = a_surface;
		}

		public Surface Surface { get; }
		public Rectangle Bounds { get { return new Rectangle(0, 0, Surface.Width, Surface.Height); } }
	}
}
