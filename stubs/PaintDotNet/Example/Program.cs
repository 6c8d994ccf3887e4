// Stands in for the image editor host's part: reads a PNG, runs the effect over the whole image, writes the result PNG.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using G3XIMGNormalMap;
using PaintDotNet;

namespace G3XImgNormalMapExample
{
	class Program
	{
		static int Main(string[] a_args)
		{
			if (a_args.Length != 2)
			{
				Console.Error.WriteLine("usage: mono Example.exe in.png out.png");
				return 1;
			}

			Surface pSrc;
			using (Bitmap pIn = new Bitmap(a_args[0]))
			{
				pSrc = new Surface(pIn.Width, pIn.Height);
				for (int y = 0; y < pIn.Height; y++)
					for (int x = 0; x < pIn.Width; x++)
					{
						Color c = pIn.GetPixel(x, y);
						pSrc[x, y] = new ColorBgra { B = c.B, G = c.G, R = c.R, A = c.A };
					}
			}

			RenderArgs pSrcArgs = new RenderArgs(pSrc);
			RenderArgs pDstArgs = new RenderArgs(new Surface(pSrc.Width, pSrc.Height));
			new G3XImgNormalMapEffect().Render(null, pDstArgs, pSrcArgs, new Rectangle[] { pSrcArgs.Bounds }, 0, 1);

			using (Bitmap pOut = new Bitmap(pSrc.Width, pSrc.Height, PixelFormat.Format32bppArgb))
			{
				for (int y = 0; y < pOut.Height; y++)
					for (int x = 0; x < pOut.Width; x++)
					{
						ColorBgra c = pDstArgs.Surface[x, y];
						pOut.SetPixel(x, y, Color.FromArgb(c.A, c.R, c.G, c.B));
					}
				pOut.Save(a_args[1], ImageFormat.Png);
			}
			return 0;
		}
	}
}
