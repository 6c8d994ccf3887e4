// Stand-in for the engine's maps (STL_map_MW, STL_set_MW and the map templates), which
// are not rebuilt. A map is the head of a list of arena nodes {next, key, value}; a key is an
// entity pointer or a bCString compared by its text.
using System.Runtime.InteropServices;

public unsafe struct STL_map_MW
{
	public int Header;

	public struct bCIterator
	{
		public STL_map_MW* Container;
		public int Position;
		public int Unknown12;
	}
}

public unsafe struct STL_set_MW
{
	public int Header;

	public struct bCConstIterator
	{
		public STL_set_MW* Container;
		public int Position;
		public int Unknown12;
	}
}

// each map holder owns one map
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct EntityStringMap { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct StringMatrixMap { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct StringStringMap { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct EntityStringMapHolder { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct StringMatrixMapHolder { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct StringStringMapHolder { }

internal unsafe partial class Module1
{
	/// <summary>
	/// The value of a_iKey (an entity pointer, or a bCString* when a_bStringKey), or null when it
	/// is missing and a_bInsert is false; when a_bInsert is true a missing key gets a zeroed value.
	/// </summary>
	private static void* MapFind(int* a_pHead, int a_iKey, bool a_bStringKey, uint a_uValueSize, bool a_bInsert)
	{
		for (int iNode = *a_pHead; iNode != 0; iNode = *(int*)iNode)
			if (a_bStringKey ? StringIsEqual((bCString*)(iNode + 4), (bCString*)a_iKey) : *(int*)(iNode + 4) == a_iKey)
				return (void*)(iNode + 8);
		if (!a_bInsert)
			return null;
		int* pNode = (int*)bCMemoryAdmin.Alloc(8 + a_uValueSize);
		pNode[0] = *a_pHead;
		if (a_bStringKey)
			StringCopyConstruct((bCString*)(pNode + 1), (bCString*)a_iKey);
		else
			pNode[1] = a_iKey;
		*a_pHead = (int)pNode;
		return pNode + 2;
	}

	internal static int* FindMapValue(STL_map_MW* a_pMap, bCString* a_Key)
	{
		return (int*)MapFind(&a_pMap->Header, (int)a_Key, true, 4, false);
	}

	internal static void MapConstruct(EntityStringMap* a)
	{
		*(int*)a = 0;
	}

	internal static void MapConstruct(StringMatrixMap* a)
	{
		*(int*)a = 0;
	}

	internal static void MapConstruct(StringStringMap* a)
	{
		*(int*)a = 0;
	}

	internal static bCString* GetOrAddMapValue(EntityStringMap* a, eCEntity** a_Key)
	{
		return (bCString*)MapFind((int*)a, (int)*a_Key, false, 4, true);
	}

	internal static bCMatrix* GetOrAddMapValue(StringMatrixMap* a, bCString* a_Key)
	{
		return (bCMatrix*)MapFind((int*)a, (int)a_Key, true, 64, true);
	}

	internal static bCString* GetOrAddMapValue(StringStringMap* a, bCString* a_Key)
	{
		return (bCString*)MapFind((int*)a, (int)a_Key, true, 4, true);
	}
}
