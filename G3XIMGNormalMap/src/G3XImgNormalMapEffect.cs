/*
 * Converts image pixels into an opaque RGB normal map inside a Paint.NET effect: red comes from
 * the source alpha, green is copied, and blue and alpha are fixed at 255. Render handles the slice
 * of rectangles it is given and writes only those pixels.
 */
using PaintDotNet;
using PaintDotNet.Effects;
using System.Drawing;

namespace G3XIMGNormalMap
{
    public class G3XImgNormalMapEffect : Effect
    {
        public static string StaticName
        {
            get
            {
                return "G3XImg Normal Map to RGB Normal Map";
            }
        }

        public static Bitmap StaticIcon
        {
            get
            {
                return new Bitmap(typeof(G3XImgNormalMapEffect), "G3XImgNormalMapEffectIcon.png");
            }
        }
        public G3XImgNormalMapEffect()
            : base(StaticName, StaticIcon, false)
        {
        }

		
        public override void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
		{			
			Rectangle selection = EnvironmentParameters.GetSelection(srcArgs.Bounds);
			Surface src = srcArgs.Surface;
			Surface dst = dstArgs.Surface;
			
			
		    ColorBgra normalPixel = new ColorBgra();
			
			// Visits rois[startIndex] through rois[startIndex+length-1]; for example, startIndex 4
			// and length 3 gives 4, 5 and 6.
			for (int i=startIndex; i<=(startIndex-1)+length; i++)
            {
				Rectangle rec = rois[i];
			
				for (int y=rec.Top; y<rec.Bottom; y++)
					for (int x=rec.Left; x<rec.Right; x++){
					
						// The source alpha channel becomes red.
						normalPixel.R = src[x,y].A;
						normalPixel.G = src[x,y].G;
						normalPixel.B = 255;
						normalPixel.A = 255;
						dst[x,y] = normalPixel;
						}
			
			}
            }
    }
}
