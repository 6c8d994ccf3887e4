// Stand-in for the engine's GUI image compiler (native, GenomeD3D.dll), which is not rebuilt. Each
// pass compiles one group: the image files of its folder, in name order, are packed row by row
// (rows up to 2048 pixels wide) into one PNG, with a text index beside it ("file x y width height"
// per line). Progress goes to a GUIImageGroupListener in the native arena whose +4 holds the
// listener form's GCHandle, through Module1.ReportImageCompileProgress: (pass, passCount, 0,
// itemCount) as a group starts, then one call per image packed.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

internal static unsafe class GUIImageCompiler
{
	private const int c_iMaxWidth = 2048;
	private static readonly string[] s_arrExtensions = { ".png", ".bmp", ".jpg", ".jpeg", ".gif" };

	/// <summary>
	/// False when a group has no images (its output is not written).
	/// </summary>
	public static bool Compile(string[] a_arrImagePaths, string[] a_arrOutputFiles, object a_pListener)
	{
		Genome.GUIImageGroupListener* pListener = (Genome.GUIImageGroupListener*)bCMemoryAdmin.Alloc(8);
		GCHandle hListener = GCHandle.Alloc(a_pListener);
		*(int*)((byte*)pListener + 4) = GCHandle.ToIntPtr(hListener).ToInt32();
		bool bResult = true;
		for (int iPass = 0; iPass < a_arrImagePaths.Length; iPass++)
		{
			string[] arrFiles = Directory.Exists(a_arrImagePaths[iPass]) ? Directory.GetFiles(a_arrImagePaths[iPass]) : new string[0];
			arrFiles = Array.FindAll(arrFiles, s => Array.IndexOf(s_arrExtensions, Path.GetExtension(s).ToLowerInvariant()) >= 0);
			Array.Sort(arrFiles, StringComparer.Ordinal);
			Module1.ReportImageCompileProgress(pListener, iPass, a_arrImagePaths.Length, 0, arrFiles.Length);
			if (arrFiles.Length == 0)
			{
				bResult = false;
				continue;
			}

			Bitmap[] arrImages = new Bitmap[arrFiles.Length];
			Point[] arrPositions = new Point[arrFiles.Length];
			int x = 0, y = 0, iRowHeight = 0, iWidth = 0;
			for (int i = 0; i < arrFiles.Length; i++)
			{
				arrImages[i] = new Bitmap(arrFiles[i]);
				if (x > 0 && x + arrImages[i].Width > c_iMaxWidth)
				{
					x = 0;
					y += iRowHeight;
					iRowHeight = 0;
				}
				arrPositions[i] = new Point(x, y);
				x += arrImages[i].Width;
				iWidth = Math.Max(iWidth, x);
				iRowHeight = Math.Max(iRowHeight, arrImages[i].Height);
			}
			using (Bitmap pPacked = new Bitmap(iWidth, y + iRowHeight, PixelFormat.Format32bppArgb))
			using (Graphics pGraphics = Graphics.FromImage(pPacked))
			using (StreamWriter pIndex = new StreamWriter(Path.ChangeExtension(a_arrOutputFiles[iPass], ".txt")))
			{
				for (int i = 0; i < arrImages.Length; i++)
				{
					pGraphics.DrawImage(arrImages[i], new Rectangle(arrPositions[i], arrImages[i].Size));
					pIndex.WriteLine("{0} {1} {2} {3} {4}", Path.GetFileName(arrFiles[i]), arrPositions[i].X, arrPositions[i].Y, arrImages[i].Width, arrImages[i].Height);
					arrImages[i].Dispose();
					Module1.ReportImageCompileProgress(pListener, iPass, a_arrImagePaths.Length, i + 1, arrImages.Length);
				}
				pPacked.Save(a_arrOutputFiles[iPass], ImageFormat.Png);
			}
		}
		hListener.Free();
		bCMemoryAdmin.Free(pListener);
		return bResult;
	}
}
