// Stand-in for the engine's native memory admin (bCMemoryAdmin of GenomeD3D.dll), which is not
// rebuilt. The editor code keeps native pointers in 32-bit ints, so every native block comes from
// one arena that is mapped at a fixed address below 4 GB.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct bCMemoryAdmin
{
	private const long c_iArenaBase = 0x10000000;
	private const long c_iArenaSize = 0x10000000;

	private static byte* s_pTop;
	private static byte* s_pEnd;
	// block address -> its size class, and the free blocks of each size class
	private static readonly Dictionary<int, int> s_mapBlocks = new Dictionary<int, int>();
	private static readonly Dictionary<int, Stack<int>> s_mapFree = new Dictionary<int, Stack<int>>();

	[DllImport("libc", SetLastError = true)]
	private static extern IntPtr mmap(IntPtr a_pAddress, UIntPtr a_uLength, int a_iProtection, int a_iFlags, int a_iFile, IntPtr a_iOffset);

	public static bCMemoryAdmin* GetInstance()
	{
		lock (s_mapBlocks)
		{
			if (s_pTop == null)
			{
				// PROT_READ | PROT_WRITE; MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE
				IntPtr pArena = mmap(new IntPtr(c_iArenaBase), new UIntPtr((ulong)c_iArenaSize), 3, 0x22 | 0x100000, -1, IntPtr.Zero);
				if (pArena.ToInt64() != c_iArenaBase)
					throw new OutOfMemoryException("the native arena cannot be mapped at 0x10000000");
				// the first bytes are the admin object itself
				s_pTop = (byte*)pArena + 16;
				s_pEnd = (byte*)pArena + c_iArenaSize;
			}
			return (bCMemoryAdmin*)c_iArenaBase;
		}
	}

	public static void* Alloc(uint a_uSize)
	{
		GetInstance();
		lock (s_mapBlocks)
		{
			int iClass = 16;
			while ((uint)iClass < a_uSize)
				iClass <<= 1;
			int iBlock;
			Stack<int> arrFree;
			if (s_mapFree.TryGetValue(iClass, out arrFree) && arrFree.Count > 0)
			{
				iBlock = arrFree.Pop();
			}
			else
			{
				if (s_pTop + iClass > s_pEnd)
					throw new OutOfMemoryException("the native arena is full");
				iBlock = (int)s_pTop;
				s_pTop += iClass;
			}
			s_mapBlocks[iBlock] = iClass;
			for (long* p = (long*)iBlock; p < (long*)(iBlock + iClass); p++)
				*p = 0;
			return (void*)iBlock;
		}
	}

	public static void Free(void* a_pBlock)
	{
		if (a_pBlock == null)
			return;
		lock (s_mapBlocks)
		{
			int iBlock = (int)a_pBlock;
			int iClass;
			if (!s_mapBlocks.TryGetValue(iBlock, out iClass))
				throw new InvalidOperationException("free of a block that the arena did not hand out: 0x" + iBlock.ToString("x"));
			s_mapBlocks.Remove(iBlock);
			Stack<int> arrFree;
			if (!s_mapFree.TryGetValue(iClass, out arrFree))
				s_mapFree[iClass] = arrFree = new Stack<int>();
			arrFree.Push(iBlock);
		}
	}

	/// <summary>
	/// realloc: a null block allocates, size 0 frees and returns null, a grown block keeps its
	/// bytes and the rest is zero.
	/// </summary>
	public static void* Realloc(void* a_pBlock, uint a_uSize)
	{
		if (a_pBlock == null)
			return Alloc(a_uSize);
		if (a_uSize == 0)
		{
			Free(a_pBlock);
			return null;
		}
		int iClass;
		lock (s_mapBlocks)
			iClass = s_mapBlocks[(int)a_pBlock];
		if (a_uSize <= (uint)iClass)
			return a_pBlock;
		void* pNew = Alloc(a_uSize);
		Buffer.MemoryCopy(a_pBlock, pNew, a_uSize, iClass);
		Free(a_pBlock);
		return pNew;
	}
}

internal unsafe partial class Module1
{
	// the decompiled code passes the block as the int or uint it keeps it in
	internal static void FreeMemory(bCMemoryAdmin* a_pAdmin, uint a_pBlock)
	{
		FreeMemory(a_pAdmin, (void*)a_pBlock);
	}

	internal static void FreeMemory(bCMemoryAdmin* a_pAdmin, int a_pBlock)
	{
		FreeMemory(a_pAdmin, (void*)a_pBlock);
	}

	internal static void* ReallocMemory(bCMemoryAdmin* a_pAdmin, int a_pBlock, uint a_uSize)
	{
		return ReallocMemory(a_pAdmin, (void*)a_pBlock, a_uSize);
	}
}
