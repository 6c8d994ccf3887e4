/*
 * Checks the normal-map effect's Render on a 2 by 1 image whose only region covers the left pixel.
 */
using System.Drawing;
using G3XIMGNormalMap;
using PaintDotNet;
using Xunit;

namespace Genome.Tests
{
	public class G3XImgNormalMapEffectTests
	{
		[Fact]
		public void RenderMovesAlphaToRedAndKeepsGreenInsideTheRoiOnly()
		{
			Surface pSrc = new Surface(2, 1);
			Surface pDst = new Surface(2, 1);
			pSrc[0, 0] = new ColorBgra { B = 7, G = 90, R = 11, A = 200 };
			pSrc[1, 0] = new ColorBgra { B = 1, G = 2, R = 3, A = 4 };
			ColorBgra untouched = new ColorBgra { B = 5, G = 6, R = 7, A = 8 };
			pDst[1, 0] = untouched;

			new G3XImgNormalMapEffect().Render(null, new RenderArgs(pDst), new RenderArgs(pSrc), new[] { new Rectangle(0, 0, 1, 1) }, 0, 1);

			// Source B7 G90 R11 A200 becomes B255 G90 R200 A255: alpha moves to red, green stays,
			// blue and alpha become 255.
			Assert.Equal(new ColorBgra { B = 255, G = 90, R = 200, A = 255 }, pDst[0, 0]);
			Assert.Equal(untouched, pDst[1, 0]);
		}
	}
}
