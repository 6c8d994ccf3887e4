// Stand-in for the Windows and C++ runtime calls of the decompiled code (user32 MessageBoxA,
// ShowCursor, ClipCursor; rand; operator new/delete), which are not rebuilt. Memory comes from the
// arena of bCMemoryAdmin.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

[StructLayout(LayoutKind.Sequential, Size = 4)] public struct HWND__ { }

internal unsafe partial class Module1
{
	private static int s_iCursorCount;
	private static readonly Random s_pRandom = new Random();

	/// <summary>
	/// The style's buttons and icon bits and the returned ids are those of MessageBox.Show.
	/// </summary>
	internal static int MessageBoxA(HWND__* a_hWnd, sbyte* a_pcText, sbyte* a_pcCaption, uint a_u32Type)
	{
		return (int)MessageBox.Show(new string(a_pcText), new string(a_pcCaption), (MessageBoxButtons)(a_u32Type & 0xF), (MessageBoxIcon)(a_u32Type & 0xF0));
	}

	internal static int ShowCursor(int a_bShow)
	{
		if (a_bShow != 0)
			Cursor.Show();
		else
			Cursor.Hide();
		return a_bShow != 0 ? ++s_iCursorCount : --s_iCursorCount;
	}

	/// <summary>
	/// Clips the cursor to the RECT {left, top, right, bottom}; a null rectangle releases the clip.
	/// </summary>
	internal static int ClipCursor(int a_pRect)
	{
		int* pRect = (int*)a_pRect;
		Cursor.Clip = pRect == null ? Rectangle.Empty : Rectangle.FromLTRB(pRect[0], pRect[1], pRect[2], pRect[3]);
		return 1;
	}

	/// <summary>
	/// 0 to 32767, the C runtime's RAND_MAX.
	/// </summary>
	internal static int rand()
	{
		return s_pRandom.Next(32768);
	}

	internal static void* @new(uint a_uSize)
	{
		return bCMemoryAdmin.Alloc(a_uSize);
	}

	internal static void delete(void* a_pBlock)
	{
		bCMemoryAdmin.Free(a_pBlock);
	}
}
