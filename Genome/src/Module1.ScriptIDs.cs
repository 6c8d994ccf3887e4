/*
 * Manages native record arrays in place through raw pointers. Fixed-stride accessors read elements
 * of engine arrays and vectors. A family of record vectors is set up, grown, shrunk, appended to
 * and cleared. Each vector keeps m_iSize, m_iCapacity and m_pArray. Reserve* grows the block
 * through ReallocMemory and zero-constructs the new slots. Resize* calls Reserve* and then
 * destroys and rebuilds any trimmed tail. Add* and AppendSVM resize by one and copy into the last
 * slot. Clear* and Release* destroy every slot up to capacity and then free the block, so a vector
 * must start from the zeroed header that Init* writes.
 */
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module1
{
	[SuppressUnmanagedCodeSecurity]
	public static void FreeMemory(bCMemoryAdmin* a_pAdmin, void* a_pBlock) { bCMemoryAdmin.Free(a_pBlock); }
	[SuppressUnmanagedCodeSecurity]
	public static bCMemoryAdmin* GetMemoryAdmin() { return bCMemoryAdmin.GetInstance(); }
    [SuppressUnmanagedCodeSecurity]
    public static bCString* AssignString(bCString* a_pString, bCString* a_pSource) { SetText(a_pString, new string(GetText(a_pSource))); return a_pString; }
    [SuppressUnmanagedCodeSecurity]
    public static void* ReallocMemory(bCMemoryAdmin* a_pAdmin, void* a_pBlock, uint a_uSize) { return bCMemoryAdmin.Realloc(a_pBlock, a_uSize); }
    [SuppressUnmanagedCodeSecurity]
    public static bCString* AssignString(bCString* a_pString, sbyte* a_pText) { SetText(a_pString, new string(a_pText)); return a_pString; }
	internal static bool IsValidArrayIndex(bCArray* a_pArray, int a_iIndex)
	{
		// Casting both sides to uint puts the negative check and the upper check into one compare.
		// Index -1 becomes 4294967295, which is never below a non-negative size, and index 3 with
		// size 3 fails as well.
		return (uint)a_iIndex < (uint)a_pArray->m_nSize;
	}
	internal static bCArrayInfo* GetArrayInfoAt(bCArray* a_pArray, int a_iIndex)
	{
		// Elements sit 4 bytes apart, so index 2 is at byte offset 8. Nothing is checked here, so
		// pair this with IsValidArrayIndex.
		return (bCArrayInfo*)((byte*)a_pArray->m_pArray + a_iIndex * 4);
	}
	internal static int GetStringCount(STL_vector_MW* a_pVector)
	{
		return a_pVector->m_iSize;
	}
	internal static StringEntry* GetStringAt(STL_vector_MW* a_pVector, int a_iIndex)
	{
		// StringEntry slots are 4 bytes wide and the index is not checked. GetStringCount gives
		// the limit.
		return (StringEntry*)((byte*)a_pVector->m_pArray + a_iIndex * 4);
	}
	internal static StringEntry* GetStringAtConst(STL_vector_MW* a_pVector, int a_iIndex)
	{
		// Uses the same address computation as GetStringAt.
		return (StringEntry*)((byte*)a_pVector->m_pArray + a_iIndex * 4);
	}
	internal static STL_map_MW.bCIterator* GetMapBegin(STL_map_MW* a_pMap, STL_map_MW.bCIterator* a_pIterator)
	{
		// Binds the iterator to this map and puts Position on the map's Header. Unknown12 is
		// cleared so nothing from an earlier use of the iterator remains. The same iterator is
		// returned so the call can be used inline.
		a_pIterator->Container = a_pMap;
		a_pIterator->Position = a_pMap->Header;
        a_pIterator->Unknown12 = 0;
		return a_pIterator;
	}
    internal static int* GetMapValue(STL_map_MW* a_pMap, bCString* a_Key)
    {
        // The lookup is done by FindMapValue, and its result pointer is passed back unchanged.
        return FindMapValue(a_pMap, a_Key);
    }
    internal static int GetSVMEntryCount(STL_vector_nMW* a_pVector)
	{
		return a_pVector->m_iSize;
	}
	internal static gCSVMManager.SIDSVM* GetSVMEntryAt(STL_vector_nMW* a_pVector, int a_iIndex)
	{
        // These entries are 8 bytes wide, unlike the 28-byte SIDSVM records that GetSVMAt walks.
        return (gCSVMManager.SIDSVM*)((byte*)a_pVector->m_pArray + a_iIndex * 8);
	}
    internal static STL_set_MW.bCConstIterator* GetSetBegin(STL_set_MW* a_pSet, STL_set_MW.bCConstIterator* a_pIterator)
    {
        // Same setup as GetMapBegin: the container, Position at Header, and Unknown12 reset to 0.
        a_pIterator->Container = a_pSet;
        a_pIterator->Position = a_pSet->Header;
        a_pIterator->Unknown12 = 0;
        return a_pIterator;
    }
    internal static int GetFixedSize(STL_vector_MW1* a_pVector)
	{
		// The vector argument is not read, and the result is 4 for every call.
		return 4;
	}
	internal static bCUnicodeString* GetUnicodeStringAt(UnicodeStringVector* a_pVector, int a_iIndex)
	{
		// Unicode string slots are 4 bytes apart, and the index is not checked.
		return (bCUnicodeString*)((byte*)a_pVector->m_pArray + a_iIndex * 4);
	}
	internal static SIDInfo* GetSIDInfoAt(SIDInfoArray* a_pArray, int a_iIndex)
	{
        // SIDInfo records are 24 bytes long, so index 2 starts at offset 48.
        return (SIDInfo*)((byte*)a_pArray->m_pArray + a_iIndex * 24);
	}
    internal static void AddSIDInfo(SIDInfoVector* a_pVector, SIDInfo* a_Element)
	{
        // Resizing by one guarantees room for the new slot. Reserve may move m_pArray, so the slot
        // address is computed only after this call.
        ResizeSIDInfoVector(a_pVector, a_pVector->m_iSize + 1);
        // After the resize m_iSize already counts the new element, so size*24-24 is the last slot.
        // Appending to an empty vector gives size 1 and offset 0.
        SIDInfo* pEnd = (SIDInfo*)((byte*)a_pVector->m_pArray + a_pVector->m_iSize * 24 - 24);
        // The slot is already constructed, either by Reserve or by a shrink. It is destroyed and
        // rebuilt empty so that any strings it still held are released before CopySIDInfos writes
        // into it.
        DestroySIDInfos(pEnd, 1);
        ConstructSIDInfos(pEnd, 1);
		CopySIDInfos(pEnd, a_Element, 1);
	}
    internal static SIDInfoVector* InitSIDInfoVector(SIDInfoVector* a_pVector)
    {
        // A zeroed header means no block and no slots. Clear* then skips it, and the first
        // Reserve* starts from capacity 0.
        a_pVector->m_iSize = 0;
        a_pVector->m_iCapacity = 0;
        a_pVector->m_pArray = null;
        return a_pVector;
    }
    internal static void ClearSIDInfoVector(SIDInfoVector* a_pVector)
	{
		SIDInfo* pSource = (SIDInfo*)a_pVector->m_pArray;
        // A vector without a block has nothing to destroy. Clearing twice does nothing more,
        // because the header is reset below.
        if (null != pSource)
		{
            // m_iCapacity slots are destroyed, not m_iSize, because Reserve* and Resize* keep
            // every slot up to capacity constructed.
            DestroySIDInfos(pSource, a_pVector->m_iCapacity);
			// The elements' strings are released before the block that holds them is freed.
			FreeMemory(GetMemoryAdmin(), a_pVector->m_pArray);
            // With the header reset, a later Reserve starts from capacity 0 and a second Clear
            // sees a null block.
            a_pVector->m_iSize = 0;
            a_pVector->m_iCapacity = 0;
            a_pVector->m_pArray = null;
        }
    }
    internal static UntypedVector* InitUntypedVector(UntypedVector* a_pVector)
    {
        a_pVector->m_iSize = 0;
        a_pVector->m_iCapacity = 0;
        a_pVector->m_pArray = null;
        return a_pVector;
    }
    internal static void ClearUntypedVector(UntypedVector* a_pVector)
	{
        void* pSource = a_pVector->m_pArray;
        // No per-element destruction runs for this vector. Only the raw block is freed and the
        // header zeroed.
        if (null != pSource)
		{
            FreeMemory(GetMemoryAdmin(), pSource);
            a_pVector->m_iSize = 0;
            a_pVector->m_iCapacity = 0;
            a_pVector->m_pArray = null;
        }
    }
	internal static SIDQuest* GetSIDQuestAt(SIDQuestArray* a_pArray, int a_iIndex)
	{
        // SIDQuest records are 20 bytes long, so index 3 starts at offset 60.
        return (SIDQuest*)((byte*)a_pArray->m_pArray + a_iIndex * 20);
	}
    internal static void AddSIDQuest(SIDQuestVector* a_pVector, SIDQuest* a_Element)
	{
        // Same append steps as AddSIDInfo with a 20-byte stride. The resize comes first because it
        // may move the block.
        ResizeSIDQuestVector(a_pVector, a_pVector->m_iSize + 1);
        // The last slot after the resize. Growing from 4 to 5 elements gives offset 80.
        SIDQuest* pEnd = (SIDQuest*)((byte*)a_pVector->m_pArray + a_pVector->m_iSize * 20 - 20);
        // The reused slot is emptied and rebuilt so that strings from an earlier occupant are
        // released before the copy.
        DestroySIDQuests(pEnd, 1);
        ConstructSIDQuests(pEnd, 1);
		CopySIDQuests(pEnd, a_Element, 1);
	}
    internal static void ClearSIDQuestVector(SIDQuestVector* a_pVector)
	{
		SIDQuest* pSource = (SIDQuest*)a_pVector->m_pArray;
        if (null != pSource)
		{
            // The destroy spans the full capacity, which matches how Reserve constructs every new
            // slot.
            DestroySIDQuests(pSource, a_pVector->m_iCapacity);
			FreeMemory(GetMemoryAdmin(), a_pVector->m_pArray);
            a_pVector->m_iSize = 0;
            a_pVector->m_iCapacity = 0;
            a_pVector->m_pArray = null;
        }
	}
    internal static bool IsSIDFocusArrayEmpty(SIDFocusArray* a_pArray)
	{
		// Tests the element count, not the capacity. A vector with reserved but unused slots
		// counts as empty.
		return 0 == a_pArray->m_iSize;
	}
	internal static SIDFocus* GetSIDFocusAt(SIDFocusArray* a_pArray, int a_iIndex)
	{
        // SIDFocus records use a 20-byte stride.
        return (SIDFocus*)((byte*)a_pArray->m_pArray + a_iIndex * 20);
	}
    internal static void AddSIDFocus(SIDFocusVector* a_pVector, SIDFocus* a_Element)
	{
        // The resize may move the block, so pEnd is taken afterwards.
        ResizeSIDFocusVector(a_pVector, a_pVector->m_iSize + 1);
        SIDFocus* pEnd = (SIDFocus*)((byte*)a_pVector->m_pArray + a_pVector->m_iSize * 20 - 20);
        // The old contents of the slot are released and the slot rebuilt empty before
        // CopySIDFocuses assigns into it.
        DestroySIDFocuses(pEnd, 1);
        ConstructSIDFocuses(pEnd, 1);
        CopySIDFocuses(pEnd, a_Element, 1);
    }
	internal static SIDFocusVector* InitSIDFocusVector(SIDFocusVector* a_pVector)
	{
        a_pVector->m_iSize = 0;
        a_pVector->m_iCapacity = 0;
        a_pVector->m_pArray = null;
        return a_pVector;
	}
 	internal static void ClearSIDFocusVector(SIDFocusVector* a_pVector)
	{
        SIDFocus* pSource = (SIDFocus*)a_pVector->m_pArray;
        if (null != pSource)
		{
            // Every constructed slot up to m_iCapacity is destroyed, then the block is freed.
            DestroySIDFocuses(pSource, a_pVector->m_iCapacity);
			FreeMemory(GetMemoryAdmin(), a_pVector->m_pArray);
            a_pVector->m_iSize = 0;
            a_pVector->m_iCapacity = 0;
            a_pVector->m_pArray = null;
        }
	}
    internal static bool IsSIDItemArrayEmpty(SIDItemArray* a_pArray)
	{
		return 0 == a_pArray->m_iSize;
	}
	internal static SIDItem* GetSIDItemAt(SIDItemArray* a_pArray, int a_iIndex)
	{
        // SIDItem records are 20 bytes apart, and the index is not checked.
        return (SIDItem*)((byte*)a_pArray->m_pArray + a_iIndex * 20);
	}
	internal static void AddSIDItem(SIDItemVector* a_pVector, SIDItem* a_Element)
	{
        ResizeSIDItemVector(a_pVector, a_pVector->m_iSize + 1);
        // The new last slot sits at m_iSize*20-20 once the resize has set the new count.
        SIDItem* pEnd = (SIDItem*)((byte*)a_pVector->m_pArray + a_pVector->m_iSize * 20 - 20);
        // The slot is reset to empty so any leftover strings are freed before the copy.
        DestroySIDItems(pEnd, 1);
        ConstructSIDItems(pEnd, 1);
		CopySIDItems(pEnd, a_Element, 1);
	}
    internal static SIDItemVector* InitSIDItemVector(SIDItemVector* a_pVector)
    {
        a_pVector->m_iSize = 0;
        a_pVector->m_iCapacity = 0;
        a_pVector->m_pArray = null;
        return a_pVector;
    }
    internal static void ClearSIDItemVector(SIDItemVector* a_pVector)
	{
        SIDItem* pSource = (SIDItem*)a_pVector->m_pArray;
        if (null != pSource)
		{
            // Capacity, not size, bounds the destroy, because spare slots are also constructed.
            DestroySIDItems(pSource, a_pVector->m_iCapacity);
			FreeMemory(GetMemoryAdmin(), a_pVector->m_pArray);
            a_pVector->m_iSize = 0;
            a_pVector->m_iCapacity = 0;
            a_pVector->m_pArray = null;
		}
	}
    internal static bool IsSIDGameOutputArrayEmpty(SIDGameOutputArray* a_pArray)
	{
		return 0 == a_pArray->m_iSize;
	}
    internal static SIDGameOutput* GetSIDGameOutputAt(SIDGameOutputArray* a_pArray, int a_iIndex)
    {
        // SIDGameOutput records are 20 bytes apart.
        return (SIDGameOutput*)((byte*)a_pArray->m_pArray + a_iIndex * 20);
    }
    internal static void AddSIDGameOutput(SIDGameOutputVector* a_pVector, SIDGameOutput* a_Element)
	{
        ResizeSIDGameOutputVector(a_pVector, a_pVector->m_iSize + 1);
        // Computed after the resize because Reserve may relocate m_pArray.
        SIDGameOutput* pEnd = (SIDGameOutput*)((byte*)a_pVector->m_pArray + a_pVector->m_iSize * 20 - 20);
        DestroySIDGameOutputs(pEnd, 1);
        ConstructSIDGameOutputs(pEnd, 1);
		CopySIDGameOutputs(pEnd, a_Element, 1);
	}
    internal static SIDGameOutputVector* InitSIDGameOutputVector(SIDGameOutputVector* a_pVector)
	{
        a_pVector->m_iSize = 0;
        a_pVector->m_iCapacity = 0;
        a_pVector->m_pArray = null;
		return a_pVector;
	}
    internal static void ClearSIDGameOutputVector(SIDGameOutputVector* a_pVector)
	{
        SIDGameOutput* pSource = (SIDGameOutput*)a_pVector->m_pArray;
        if (null != pSource)
		{
            // Destroys all constructed slots, including spare ones past m_iSize.
            DestroySIDGameOutputs(pSource, a_pVector->m_iCapacity);
			FreeMemory(GetMemoryAdmin(), a_pVector->m_pArray);
            a_pVector->m_iSize = 0;
            a_pVector->m_iCapacity = 0;
            a_pVector->m_pArray = null;
        }
	}
    internal static bool IsSIDFolderArrayEmpty(SIDFolderArray* a_pArray)
	{
		return 0 == a_pArray->m_iSize;
	}
	internal static SIDFolder* GetSIDFolderAt(SIDFolderArray* a_pArray, int a_iIndex)
	{
        // SIDFolder records use the same 20-byte stride as quests and items.
        return (SIDFolder*)((byte*)a_pArray->m_pArray + a_iIndex * 20);
	}
	internal static void AddSIDFolder(SIDFolderVector* a_pVector, SIDFolder* a_Element)
	{
        ResizeSIDFolderVector(a_pVector, a_pVector->m_iSize + 1);
        // The last slot after growing by one. From size 0 this is offset 0.
        SIDFolder* pEnd = (SIDFolder*)((byte*)a_pVector->m_pArray + a_pVector->m_iSize * 20 - 20);
        DestroySIDFolders(pEnd, 1);
        ConstructSIDFolders(pEnd, 1);
		CopySIDFolders(pEnd, a_Element, 1);
	}
    internal static SIDFolderVector* InitSIDFolderVector(SIDFolderVector* a_pVector)
	{
        a_pVector->m_iSize = 0;
        a_pVector->m_iCapacity = 0;
        a_pVector->m_pArray = null;
		return a_pVector;
	}
    internal static void ClearSIDFolderVector(SIDFolderVector* a_pVector)
	{
        SIDFolder* pSource = (SIDFolder*)a_pVector->m_pArray;
        if (null != pSource)
		{
            // All m_iCapacity slots are destroyed before the block is freed.
            DestroySIDFolders(pSource, a_pVector->m_iCapacity);
			FreeMemory(GetMemoryAdmin(), a_pVector->m_pArray);
            a_pVector->m_iSize = 0;
            a_pVector->m_iCapacity = 0;
            a_pVector->m_pArray = null;
        }
	}
    internal static bool IsSIDAttribArrayEmpty(SIDAttribArray* a_pArray)
	{
		return 0 == a_pArray->m_iSize;
	}
	internal static SIDAttrib* GetSIDAttribAt(SIDAttribArray* a_pArray, int a_iIndex)
	{
        // SIDAttrib records are 24 bytes long, like SIDInfo.
        return (SIDAttrib*)((byte*)a_pArray->m_pArray + a_iIndex * 24);
	}
	internal static void AddSIDAttrib(SIDAttribVector* a_pVector, SIDAttrib* a_Element)
	{
        ResizeSIDAttribVector(a_pVector, a_pVector->m_iSize + 1);
        // With a 24-byte stride, growing to 3 elements puts the new slot at offset 48.
        SIDAttrib* pEnd = (SIDAttrib*)((byte*)a_pVector->m_pArray + a_pVector->m_iSize * 24 - 24);
        DestroySIDAttribs(pEnd, 1);
        ConstructSIDAttribs(pEnd, 1);
		CopySIDAttribs(pEnd, a_Element, 1);
	}
    internal static SIDAttribVector* InitSIDAttribVector(SIDAttribVector* a_pVector)
    {
        a_pVector->m_iSize = 0;
        a_pVector->m_iCapacity = 0;
        a_pVector->m_pArray = null;
        return a_pVector;
    }
    internal static void ClearSIDAttribVector(SIDAttribVector* a_pVector)
	{
        SIDAttrib* pSource = (SIDAttrib*)a_pVector->m_pArray;
        if (null != pSource)
		{
            // Every constructed slot up to capacity is released before the free.
            DestroySIDAttribs(pSource, a_pVector->m_iCapacity);
			FreeMemory(GetMemoryAdmin(), a_pVector->m_pArray);
            a_pVector->m_iSize = 0;
            a_pVector->m_iCapacity = 0;
            a_pVector->m_pArray = null;
        }
	}
    internal static bool IsSIDSkillArrayEmpty(SIDSkillArray* a_pArray)
	{
		return 0 == a_pArray->m_iSize;
	}
	internal static SIDSkill* GetSIDSkillAt(SIDSkillArray* a_pArray, int a_iIndex)
	{
        // SIDSkill records use a 20-byte stride.
        return (SIDSkill*)((byte*)a_pArray->m_pArray + a_iIndex * 20);
	}
    internal static SIDSkillVector* InitSIDSkillVector(SIDSkillVector* a_pVector)
    {
        a_pVector->m_iSize = 0;
        a_pVector->m_iCapacity = 0;
        a_pVector->m_pArray = null;
        return a_pVector;
    }
    internal static void ClearSIDSkillVector(SIDSkillVector* a_pVector)
	{
		SIDSkill* pSource = (SIDSkill*)a_pVector->m_pArray;
        if (null != pSource)
		{
            // Skill records are destroyed through the shared 20-byte string teardown before the
            // block is freed.
            DestroySIDSkills(pSource, a_pVector->m_iCapacity);
			FreeMemory(GetMemoryAdmin(), a_pVector->m_pArray);
            a_pVector->m_iSize = 0;
            a_pVector->m_iCapacity = 0;
            a_pVector->m_pArray = null;
        }
	}
    internal static bool IsSVMArrayEmpty(SVMArray* a_pArray)
    {
        // An SVM vector counts as empty when m_iSize is 0, whatever its capacity.
        return 0 == a_pArray->m_iSize;
    }
    internal static SIDSVM* GetSVMAt(SVMArray* a_pArray, int a_iIndex)
    {
        // SIDSVM records are 28 bytes long, so index 2 starts at offset 56.
        return (SIDSVM*)((byte*)a_pArray->m_pArray + a_iIndex * 28);
    }
    internal static void AddSVM(SVMVector* a_pVector, SIDSVM* a_Element)
    {
        // AppendSVM asks the resize for the default growth step.
        AppendSVM(a_pVector, a_Element);
    }
    internal static SVMVector* InitSVMVector(SVMVector* a_pVector)
    {
        a_pVector->m_iSize = 0;
        a_pVector->m_iCapacity = 0;
        a_pVector->m_pArray = null;
        return a_pVector;
    }
    internal static void ClearSVMVector(SVMVector* a_pVector)
    {
        // ReleaseSVMVector destroys each record with DestroySVM before it frees the block.
        ReleaseSVMVector(a_pVector);
    }
    internal static void FreePointerVector(PointerVector* a_pVector)
    {
        // Unlike the other clear helpers, this one accepts a null vector pointer and ignores it.
        if (null != a_pVector)
        {
            void* pSource = a_pVector->m_pArray;
            if (null != pSource)
            {
                // Pointer entries get no per-element destruction. Only the block is freed.
                FreeMemory(GetMemoryAdmin(), pSource);
                a_pVector->m_iSize = 0;
                a_pVector->m_iCapacity = 0;
                a_pVector->m_pArray = null;
            }
        }
    }
    internal static void ResizeSIDInfoVector(SIDInfoVector* a_pVector, int a_iCount)
	{
        // ~(-1) is 0, so a nonzero count asks Reserve for its default growth step, while count 0
        // passes -1. Reserve returns at once for count 0 anyway.
        int iGrow = -1;
        if (0 != a_iCount)
		{
			iGrow = ~iGrow;
		}
		int iOldSize, iOffset;
        // Reserve runs first so the block holds at least a_iCount constructed slots. Growing then
        // needs nothing more, because the slots it exposes are already empty.
        ReserveSIDInfos(a_pVector, a_iCount, iGrow);
		iOldSize = a_pVector->m_iSize;
		if (a_iCount <= iOldSize)
		{
			// Shrinking from 5 to 2 gives offset 48 and 3 records. They are destroyed and then
			// rebuilt empty, so the tail stays constructed for later reuse and for Clear's destroy
			// over the full capacity.
			if (a_iCount < iOldSize)
			{
				iOffset = a_iCount * 24;
				DestroySIDInfos((SIDInfo*)((byte*)a_pVector->m_pArray + iOffset), iOldSize - a_iCount);
				// m_iSize still holds the old size here, so this count equals iOldSize - a_iCount.
				ConstructSIDInfos((SIDInfo*)((byte*)a_pVector->m_pArray + iOffset), a_pVector->m_iSize - a_iCount);
			}
		}
        // The size is written last so that the tail handling above still sees the old count.
        a_pVector->m_iSize = a_iCount;
	}
    internal static void ResizeSIDQuestVector(SIDQuestVector* a_pVector, int a_iCount)
	{
        // A nonzero count turns -1 into 0, the default-step request. A zero count passes -1.
        int iGrow = -1;
        if (0 != a_iCount)
		{
			iGrow = ~iGrow;
		}
		int iOldSize, iOffset;
        // After this call the block has room for a_iCount slots, all of them constructed.
        ReserveSIDQuests(a_pVector, a_iCount, iGrow);
		iOldSize = a_pVector->m_iSize;
		if (a_iCount <= iOldSize)
		{
			if (a_iCount < iOldSize)
			{
				// Shrinking from 4 to 1 gives offset 20 and 3 records to reset.
				iOffset = a_iCount * 20;
				DestroySIDQuests((SIDQuest*)((byte*)a_pVector->m_pArray + iOffset), iOldSize - a_iCount);
				ConstructSIDQuests((SIDQuest*)((byte*)a_pVector->m_pArray + iOffset), a_pVector->m_iSize - a_iCount);
			}
		}
        a_pVector->m_iSize = a_iCount;
	}
    internal static void ResizeSIDFocusVector(SIDFocusVector* a_pVector, int a_iCount)
	{
        // Same grow flag as the other Resize* helpers: 0 for a nonzero count, -1 for zero.
        int iGrow = -1;
        if (0 != a_iCount)
		{
			iGrow = ~iGrow;
		}
		int iOldSize, iOffset;
        ReserveSIDFocuses(a_pVector, a_iCount, iGrow);
		iOldSize = a_pVector->m_iSize;
		if (a_iCount <= iOldSize)
		{
			if (a_iCount < iOldSize)
			{
				// A shrink from 6 to 2 gives offset 40, and records 2 to 5 are emptied.
				iOffset = a_iCount * 20;
				DestroySIDFocuses((SIDFocus*)((byte*)a_pVector->m_pArray + iOffset), iOldSize - a_iCount);
				ConstructSIDFocuses((SIDFocus*)((byte*)a_pVector->m_pArray + iOffset), a_pVector->m_iSize - a_iCount);
			}
		}
        a_pVector->m_iSize = a_iCount;
	}
    internal static void ResizeSIDItemVector(SIDItemVector* a_pVector, int a_iCount)
	{
	    int iGrow = -1;
		if (0 != a_iCount)
		{
			iGrow = ~iGrow;
		}
		int iOldSize, iOffset;
        // Ensures capacity first, which may relocate the block before the tail is touched.
        ReserveSIDItems(a_pVector, a_iCount, iGrow);
		iOldSize = a_pVector->m_iSize;
		if (a_iCount <= iOldSize)
		{
			if (a_iCount < iOldSize)
			{
				// 20-byte stride: trimming to 3 starts the reset at offset 60.
				iOffset = a_iCount * 20;
				DestroySIDItems((SIDItem*)((byte*)a_pVector->m_pArray + iOffset), iOldSize - a_iCount);
				ConstructSIDItems((SIDItem*)((byte*)a_pVector->m_pArray + iOffset), a_pVector->m_iSize - a_iCount);
			}
		}
        a_pVector->m_iSize = a_iCount;
	}
    internal static void ResizeSIDGameOutputVector(SIDGameOutputVector* a_pVector, int a_iCount)
	{
	    int iGrow = -1;
		if (0 != a_iCount)
		{
			iGrow = ~iGrow;
		}
		int iOldSize, iOffset;
        // Reserve builds any new slots, so growth only updates m_iSize below.
        ReserveSIDGameOutputs(a_pVector, a_iCount, iGrow);
		iOldSize = a_pVector->m_iSize;
		if (a_iCount <= iOldSize)
		{
			if (a_iCount < iOldSize)
			{
				// The trimmed records are released and rebuilt as zeroed slots.
				iOffset = a_iCount * 20;
				DestroySIDGameOutputs((SIDGameOutput*)((byte*)a_pVector->m_pArray + iOffset), iOldSize - a_iCount);
				ConstructSIDGameOutputs((SIDGameOutput*)((byte*)a_pVector->m_pArray + iOffset), a_pVector->m_iSize - a_iCount);
			}
		}
        a_pVector->m_iSize = a_iCount;
    }
	internal static void ResizeSIDFolderVector(SIDFolderVector* a_pVector, int a_iCount)
	{
        int iGrow = -1;
		if (0 != a_iCount)
		{
			iGrow = ~iGrow;
		}
		int iOldSize, iOffset;
        // Grows the block if needed and constructs the new slots before the size changes.
        ReserveSIDFolders(a_pVector, a_iCount, iGrow);
		iOldSize = a_pVector->m_iSize;
		if (a_iCount <= iOldSize)
		{
			if (a_iCount < iOldSize)
			{
				// The trimmed tail starts at a_iCount*20 bytes.
				iOffset = a_iCount * 20;
				DestroySIDFolders((SIDFolder*)((byte*)a_pVector->m_pArray + iOffset), iOldSize - a_iCount);
				ConstructSIDFolders((SIDFolder*)((byte*)a_pVector->m_pArray + iOffset), a_pVector->m_iSize - a_iCount);
			}
		}
        a_pVector->m_iSize = a_iCount;
	}
    internal static void ResizeSIDAttribVector(SIDAttribVector* a_pVector, int a_iCount)
	{
		int iGrow = -1;
		if (0 != a_iCount)
		{
			iGrow = ~iGrow;
		}
		int iOldSize, iOffset;
        // Attrib records are 24 bytes, matching SIDInfo.
        ReserveSIDAttribs(a_pVector, a_iCount, iGrow);
		iOldSize = a_pVector->m_iSize;
		if (a_iCount <= iOldSize)
		{
			if (a_iCount < iOldSize)
			{
				// Trimming from 3 to 1 gives offset 24 and 2 records.
				iOffset = a_iCount * 24;
				DestroySIDAttribs((SIDAttrib*)((byte*)a_pVector->m_pArray + iOffset), iOldSize - a_iCount);
				ConstructSIDAttribs((SIDAttrib*)((byte*)a_pVector->m_pArray + iOffset), a_pVector->m_iSize - a_iCount);
			}
		}
        a_pVector->m_iSize = a_iCount;
	}
    internal static void ReleaseSVMVector(SVMVector* a_pVector)
	{
		int iCount;
		SIDSVM* pSvm;
		void* pSource = a_pVector->m_pArray;
		if (null != pSource)
		{
            // Walks m_iCapacity records 28 bytes apart. A block with capacity 0 skips the loop but
            // is still freed.
            iCount = a_pVector->m_iCapacity;
            pSvm = (SIDSVM*)pSource;
			if (iCount != 0)
			{
				// The count check before the do/while means a count of 0 never runs DestroySVM.
				do
				{
					iCount -= 1;
					DestroySVM(pSvm);
					pSvm = (SIDSVM*)((byte*)pSvm + 28);
				} while (iCount != 0);
			}
			// The block is freed only after every record's strings are released.
			FreeMemory(GetMemoryAdmin(), a_pVector->m_pArray);
            a_pVector->m_iSize = 0;
            a_pVector->m_iCapacity = 0;
            a_pVector->m_pArray = null;
        }
	}
    /// <summary>
    /// Copies a_iElements records of 24 bytes in order from the first. Strings are assigned through
    /// AssignString rather than copied as raw bytes. Plain fields are copied directly. The
    /// destination slots must already be constructed. A count of 0 copies nothing.
    /// </summary>
    internal static void CopySIDInfos(SIDInfo* a_pDst, SIDInfo* a_pSrc, int a_iElements)
	{
        if (0 != a_iElements)
		{
            do
			{
                a_iElements -= 1;
				// pDest keeps the current slot while a_pDst already points at the next record.
				SIDInfo* pDest = a_pDst;
                a_pDst = (SIDInfo*)((byte*)a_pDst + 24);
                // Casting the record to bCString* addresses its leading string at offset 0.
                AssignString((bCString*)pDest, (bCString*)a_pSrc);
                pDest->UnknownFlag1 = a_pSrc->UnknownFlag1;
                pDest->UnknownFlag2 = a_pSrc->UnknownFlag2;
                AssignString(&pDest->UnknownString1, &a_pSrc->UnknownString1);
                AssignString(&pDest->UnknownString2, &a_pSrc->UnknownString2);
                pDest->UnknownFlag3 = a_pSrc->UnknownFlag3;
                // The source advances by the same 24 bytes so both sides stay in step.
                a_pSrc = (SIDInfo*)((byte*)a_pSrc + 24);

			} while (0 != a_iElements);
		}
	}
    /// <summary>
    /// Same copy loop for 20-byte quest records, which have no third flag.
    /// </summary>
    internal static void CopySIDQuests(SIDQuest* a_pDst, SIDQuest* a_pSrc, int a_iElements)
	{
        if (0 != a_iElements)
		{
            do
			{
                a_iElements -= 1;
				SIDQuest* pDest = a_pDst;
                a_pDst = (SIDQuest*)((byte*)a_pDst + 20);
                // The leading string at offset 0 is assigned as a string, not as raw bytes.
                AssignString((bCString*)pDest, (bCString*)a_pSrc);
                pDest->UnknownFlag1 = a_pSrc->UnknownFlag1;
                pDest->UnknownFlag2 = a_pSrc->UnknownFlag2;
                AssignString(&pDest->UnknownString1, &a_pSrc->UnknownString1);
                AssignString(&pDest->UnknownString2, &a_pSrc->UnknownString2);
                // The source moves by 20 bytes to match the destination stride.
                a_pSrc = (SIDQuest*)((byte*)a_pSrc + 20);

			} while (0 != a_iElements);
		}
	}
    /// <summary>
    /// 20-byte focus records are copied in order. A count of 0 copies nothing.
    /// </summary>
    internal static void CopySIDFocuses(SIDFocus* a_pDst, SIDFocus* a_pSrc, int a_iElements)
	{
        if (0 != a_iElements)
		{
            do
			{
                a_iElements -= 1;
                SIDFocus* pDest = a_pDst;

                AssignString((bCString*)pDest, (bCString*)a_pSrc);
                pDest->UnknownFlag1 = a_pSrc->UnknownFlag1;
                pDest->UnknownFlag2 = a_pSrc->UnknownFlag2;
                AssignString(&pDest->UnknownString1, &a_pSrc->UnknownString1);
                AssignString(&pDest->UnknownString2, &a_pSrc->UnknownString2);
                // Both pointers move forward at the end of each pass.
                a_pSrc = (SIDFocus*)((byte*)a_pSrc + 20);
                a_pDst = (SIDFocus*)((byte*)a_pDst + 20);
            } while (0 != a_iElements);
		}
	}
    /// <summary>
    /// Item records are copied field by field, with strings assigned and flags copied.
    /// </summary>
    internal static void CopySIDItems(SIDItem* a_pDst, SIDItem* a_pSrc, int a_iElements)
	{
        if (0 != a_iElements)
		{
            do
			{
                a_iElements -= 1;
                SIDItem* pDest = a_pDst;

                AssignString((bCString*)pDest, (bCString*)a_pSrc);
                pDest->UnknownFlag1 = a_pSrc->UnknownFlag1;
                pDest->UnknownFlag2 = a_pSrc->UnknownFlag2;
                AssignString(&pDest->UnknownString1, &a_pSrc->UnknownString1);
                AssignString(&pDest->UnknownString2, &a_pSrc->UnknownString2);
                a_pSrc = (SIDItem*)((byte*)a_pSrc + 20);
                a_pDst = (SIDItem*)((byte*)a_pDst + 20);
            } while (0 != a_iElements);
		}
	}
    /// <summary>
    /// Game output records follow the same 20-byte copy pattern.
    /// </summary>
    internal static void CopySIDGameOutputs(SIDGameOutput* a_pDst, SIDGameOutput* a_pSrc, int a_iElements)
	{
        if (0 != a_iElements)
		{
            do
			{
                a_iElements -= 1;
                SIDGameOutput* pDest = a_pDst;

                AssignString((bCString*)pDest, (bCString*)a_pSrc);
                pDest->UnknownFlag1 = a_pSrc->UnknownFlag1;
                pDest->UnknownFlag2 = a_pSrc->UnknownFlag2;
                AssignString(&pDest->UnknownString1, &a_pSrc->UnknownString1);
                AssignString(&pDest->UnknownString2, &a_pSrc->UnknownString2);
                a_pSrc = (SIDGameOutput*)((byte*)a_pSrc + 20);
                a_pDst = (SIDGameOutput*)((byte*)a_pDst + 20);
            } while (0 != a_iElements);
		}
	}
    /// <summary>
    /// Folder records copy UnknownValue1 and UnknownValue2 where the other 20-byte records carry
    /// flags.
    /// </summary>
    internal static void CopySIDFolders(SIDFolder* a_pDst, SIDFolder* a_pSrc, int a_iElements)
	{
        if (0 != a_iElements)
		{
            do
			{
                a_iElements -= 1;
                SIDFolder* pDest = a_pDst;

                AssignString((bCString*)pDest, (bCString*)a_pSrc);
                pDest->UnknownValue1 = a_pSrc->UnknownValue1;
                pDest->UnknownValue2 = a_pSrc->UnknownValue2;
                AssignString(&pDest->UnknownString1, &a_pSrc->UnknownString1);
                AssignString(&pDest->UnknownString2, &a_pSrc->UnknownString2);
                a_pSrc = (SIDFolder*)((byte*)a_pSrc + 20);
                a_pDst = (SIDFolder*)((byte*)a_pDst + 20);
            } while (0 != a_iElements);
		}
	}
    /// <summary>
    /// Attrib records are 24 bytes and carry UnknownFlag3 like SIDInfo.
    /// </summary>
    internal static void CopySIDAttribs(SIDAttrib* a_pDst, SIDAttrib* a_pSrc, int a_iElements)
	{
        if (0 != a_iElements)
		{
            do
			{
                a_iElements -= 1;
                SIDAttrib* pDest = a_pDst;

                AssignString((bCString*)pDest, (bCString*)a_pSrc);
                pDest->UnknownFlag1 = a_pSrc->UnknownFlag1;
                pDest->UnknownFlag2 = a_pSrc->UnknownFlag2;
                AssignString(&pDest->UnknownString1, &a_pSrc->UnknownString1);
                AssignString(&pDest->UnknownString2, &a_pSrc->UnknownString2);
                pDest->UnknownFlag3 = a_pSrc->UnknownFlag3;
                a_pSrc = (SIDAttrib*)((byte*)a_pSrc + 24);
                a_pDst = (SIDAttrib*)((byte*)a_pDst + 24);

            } while (0 != a_iElements);
		}
	}
    /// <summary>
    /// Unlike the other Resize* helpers, the growth step comes from the caller. AppendSVM passes 0
    /// for the default step.
    /// </summary>
    internal static void ResizeSVMVector(SVMVector* a_pVector, int a_iCount, int a_iGrow)
	{
        ReserveSVMs(a_pVector, a_iCount, a_iGrow);
		int iRemove;
		SIDSVM* pSvm;
		int iOffset;
        int iOldSize = a_pVector->m_iSize;
        if (a_iCount <= iOldSize)
		{
			if (a_iCount < iOldSize)
			{
				// Shrinking from 6 to 4 gives offset 112 and 2 records, each released with
				// DestroySVM and its five strings.
				iRemove = iOldSize - a_iCount;
				iOffset = a_iCount * 28;
				pSvm = (SIDSVM*)((byte*)a_pVector->m_pArray + iOffset);
				if (0 != iRemove)
				{
					do
					{
						iRemove = iRemove - 1;
						DestroySVM(pSvm);
						pSvm = (SIDSVM*)((byte*)pSvm + 28);
					} while (0 != iRemove);
				}

                // m_iSize still holds the old size, so the count is the number of records just
                // destroyed. They are rebuilt zeroed.
                ConstructSVMs((SIDSVM*)((byte*)a_pVector->m_pArray + iOffset), a_pVector->m_iSize - a_iCount);
			}
	    }
        // The new size is written after the tail handling.
        a_pVector->m_iSize = a_iCount;
	}
    /// <summary>
    /// Assigns every field of a 28-byte record: strings at offsets 0, 12, 16, 20 and 24 go through
    /// AssignString, and VarCount and ParamSIDType2 are copied directly. It returns a_pMe so calls
    /// can be chained.
    /// </summary>
    internal static SIDSVM* AssignSVM(SIDSVM* a_pMe, SIDSVM* a_pOther)
	{
        AssignString((bCString*)a_pMe, (bCString*)a_pOther);

        a_pMe->VarCount = a_pOther->VarCount;
        a_pMe->ParamSIDType2 = a_pOther->ParamSIDType2;
		AssignString((bCString*)((byte*)a_pMe + 12), (bCString*)((byte*)a_pOther + 12));
		AssignString((bCString*)((byte*)a_pMe + 16), (bCString*)((byte*)a_pOther + 16));
		AssignString((bCString*)((byte*)a_pMe + 20), (bCString*)((byte*)a_pOther + 20));
		AssignString((bCString*)((byte*)a_pMe + 24), (bCString*)((byte*)a_pOther + 24));
		return a_pMe;
	}
    internal static void ReserveSIDInfos(SIDInfoVector* a_pVector, int a_iCapacity, int a_iGrow)
	{
		// A count of 0 and a capacity that already suffices both leave the block alone. Capacity
		// never shrinks here.
		if (0 != a_iCapacity)
		{
			int iNewCapacity;
            int iGrow;
            if (a_pVector->m_iCapacity < a_iCapacity)
			{
                iGrow = 0;
				// A positive a_iGrow is used as is and a negative one adds nothing. 0 takes
				// capacity/8, clamped to 8..1024. Capacity 0 gives 8, so the first append reserves
				// 9 slots. Capacity 100 gives 12, so a request for 101 reserves 113. Capacity
				// 16384 gives 2048, which is clamped to 1024.
				if (0 >= a_iGrow)
				{
                    if (0 == a_iGrow)
                    {
                        int iDefaultGrow = a_pVector->m_iCapacity >> 3;
                        if (1024 < iDefaultGrow)
                        {
                            iGrow = 1024;
                        }
                        else
                        {
                            if (8 <= iDefaultGrow)
                            {
                                iGrow = iDefaultGrow;
                            }
                            else
                            {
                                iGrow = 8;
                            }
                        }
                    }
				}
				else
				{
					iGrow = a_iGrow;
				}
				// The step is added to the requested count, not to the current capacity.
				iNewCapacity = iGrow + a_iCapacity;
                int iOldCapacity = a_pVector->m_iCapacity;
				// The block is resized through the memory admin returned by GetMemoryAdmin, and it
				// may come back at a new address. m_pArray is replaced before anything else touches
				// the elements.
				void* pNew = ReallocMemory(GetMemoryAdmin(), a_pVector->m_pArray, (uint)(iNewCapacity * 24));
                a_pVector->m_pArray = pNew;
				// m_iCapacity still holds the old value, so only the new slots are constructed.
				// Going from 0 to 9 builds all 9 from offset 0. Updating capacity before this line
				// would leave the new slots unbuilt.
				ConstructSIDInfos((SIDInfo*)((byte*)pNew + a_pVector->m_iCapacity * 24), iNewCapacity - iOldCapacity);
                // Capacity is updated only after the new slots exist, which keeps every slot below
                // it constructed.
                a_pVector->m_iCapacity = iNewCapacity;
			}
		}
	}
    internal static void ReserveSIDQuests(SIDQuestVector* a_pVector, int a_iCapacity, int a_iGrow)
	{
		if (0 != a_iCapacity)
		{
			int iNewCapacity;
            int iGrow;
            // Grows only when the request exceeds current capacity.
            if (a_pVector->m_iCapacity < a_iCapacity)
			{
                iGrow = 0;
				if (0 >= a_iGrow)
				{
                    if (0 == a_iGrow)
                    {
                        int iDefaultGrow = a_pVector->m_iCapacity >> 3;
                        if (1024 < iDefaultGrow)
                        {
                            iGrow = 1024;
                        }
                        else
                        {
                            if (8 <= iDefaultGrow)
                            {
                                iGrow = iDefaultGrow;
                            }
                            else
                            {
                                iGrow = 8;
                            }
                        }
                    }
				}
				else
				{
					iGrow = a_iGrow;
				}
				iNewCapacity = iGrow + a_iCapacity;
                int iOldCapacity = a_pVector->m_iCapacity;
				// 20 bytes per quest record. A new capacity of 9 asks for 180 bytes.
				void* pNew = ReallocMemory(GetMemoryAdmin(), a_pVector->m_pArray, (uint)(iNewCapacity * 20));
                a_pVector->m_pArray = pNew;
				// The offset uses the old capacity, so only the newly added slots are zeroed.
				ConstructSIDQuests((SIDQuest*)((byte*)pNew + a_pVector->m_iCapacity * 20), iNewCapacity - iOldCapacity);
                a_pVector->m_iCapacity = iNewCapacity;
			}
		}
	}
    internal static void ReserveSIDFocuses(SIDFocusVector* a_pVector, int a_iCapacity, int a_iGrow)
    {
        if (0 != a_iCapacity)
        {
            int iNewCapacity;
            int iGrow;
            if (a_pVector->m_iCapacity < a_iCapacity)
            {
                iGrow = 0;
                if (0 >= a_iGrow)
                {
                    if (0 == a_iGrow)
                    {
                        // capacity>>3 is the default step. Capacity 40 gives 5, which is raised to
                        // 8.
                        int iDefaultGrow = a_pVector->m_iCapacity >> 3;
                        if (1024 < iDefaultGrow)
                        {
                            iGrow = 1024;
                        }
                        else
                        {
                            if (8 <= iDefaultGrow)
                            {
                                iGrow = iDefaultGrow;
                            }
                            else
                            {
                                iGrow = 8;
                            }
                        }
                    }
                }
                else
                {
                    iGrow = a_iGrow;
                }
                iNewCapacity = iGrow + a_iCapacity;
                int iOldCapacity = a_pVector->m_iCapacity;
                // The block is resized to 20 bytes per focus slot, and the returned address
                // replaces m_pArray.
                void* pNew = ReallocMemory(GetMemoryAdmin(), a_pVector->m_pArray, (uint)(iNewCapacity * 20));
                a_pVector->m_pArray = pNew;
                ConstructSIDFocuses((SIDFocus*)((byte*)pNew + a_pVector->m_iCapacity * 20), iNewCapacity - iOldCapacity);
                a_pVector->m_iCapacity = iNewCapacity;
            }
        }
    }
    internal static void ReserveSIDItems(SIDItemVector* a_pVector, int a_iCapacity, int a_iGrow)
    {
        if (0 != a_iCapacity)
        {
            int iNewCapacity;
            int iGrow;
            if (a_pVector->m_iCapacity < a_iCapacity)
            {
                iGrow = 0;
                if (0 >= a_iGrow)
                {
                    if (0 == a_iGrow)
                    {
                        // Default step: capacity 800 gives 100, which lies inside the 8..1024
                        // range and is kept.
                        int iDefaultGrow = a_pVector->m_iCapacity >> 3;
                        if (1024 < iDefaultGrow)
                        {
                            iGrow = 1024;
                        }
                        else
                        {
                            if (8 <= iDefaultGrow)
                            {
                                iGrow = iDefaultGrow;
                            }
                            else
                            {
                                iGrow = 8;
                            }
                        }
                    }
                }
                else
                {
                    iGrow = a_iGrow;
                }
                iNewCapacity = iGrow + a_iCapacity;
                int iOldCapacity = a_pVector->m_iCapacity;
                void* pNew = ReallocMemory(GetMemoryAdmin(), a_pVector->m_pArray, (uint)(iNewCapacity * 20));
                a_pVector->m_pArray = pNew;
                // The new item slots start at the old capacity offset.
                ConstructSIDItems((SIDItem*)((byte*)pNew + a_pVector->m_iCapacity * 20), iNewCapacity - iOldCapacity);
                a_pVector->m_iCapacity = iNewCapacity;
            }
        }
    }
    internal static void ReserveSIDGameOutputs(SIDGameOutputVector* a_pVector, int a_iCapacity, int a_iGrow)
    {
        if (0 != a_iCapacity)
        {
            int iNewCapacity;
            int iGrow;
            if (a_pVector->m_iCapacity < a_iCapacity)
            {
                iGrow = 0;
                if (0 >= a_iGrow)
                {
                    if (0 == a_iGrow)
                    {
                        // Capacity 20000 gives 2500, which is capped at 1024.
                        int iDefaultGrow = a_pVector->m_iCapacity >> 3;
                        if (1024 < iDefaultGrow)
                        {
                            iGrow = 1024;
                        }
                        else
                        {
                            if (8 <= iDefaultGrow)
                            {
                                iGrow = iDefaultGrow;
                            }
                            else
                            {
                                iGrow = 8;
                            }
                        }
                    }
                }
                else
                {
                    iGrow = a_iGrow;
                }
                iNewCapacity = iGrow + a_iCapacity;
                int iOldCapacity = a_pVector->m_iCapacity;
                void* pNew = ReallocMemory(GetMemoryAdmin(), a_pVector->m_pArray, (uint)(iNewCapacity * 20));
                a_pVector->m_pArray = pNew;
                // The new game output slots are constructed before capacity is raised.
                ConstructSIDGameOutputs((SIDGameOutput*)((byte*)pNew + a_pVector->m_iCapacity * 20), iNewCapacity - iOldCapacity);
                a_pVector->m_iCapacity = iNewCapacity;
            }
        }
    }
    internal static void ReserveSIDFolders(SIDFolderVector* a_pVector, int a_iCapacity, int a_iGrow)
    {
        if (0 != a_iCapacity)
        {
            int iNewCapacity;
            int iGrow;
            if (a_pVector->m_iCapacity < a_iCapacity)
            {
                iGrow = 0;
                if (0 >= a_iGrow)
                {
                    if (0 == a_iGrow)
                    {
                        int iDefaultGrow = a_pVector->m_iCapacity >> 3;
                        if (1024 < iDefaultGrow)
                        {
                            iGrow = 1024;
                        }
                        else
                        {
                            if (8 <= iDefaultGrow)
                            {
                                iGrow = iDefaultGrow;
                            }
                            else
                            {
                                iGrow = 8;
                            }
                        }
                    }
                }
                else
                {
                    iGrow = a_iGrow;
                }
                iNewCapacity = iGrow + a_iCapacity;
                int iOldCapacity = a_pVector->m_iCapacity;
                // Folder slots are 20 bytes, so the block size is iNewCapacity*20.
                void* pNew = ReallocMemory(GetMemoryAdmin(), a_pVector->m_pArray, (uint)(iNewCapacity * 20));
                a_pVector->m_pArray = pNew;
                ConstructSIDFolders((SIDFolder*)((byte*)pNew + a_pVector->m_iCapacity * 20), iNewCapacity - iOldCapacity);
                a_pVector->m_iCapacity = iNewCapacity;
            }
        }
    }
    /// <summary>
    /// Same growth rule for 24-byte attribute records.
    /// </summary>
    internal static void ReserveSIDAttribs(SIDAttribVector* a_pVector, int a_iCapacity, int a_iGrow)
    {
        // The two guards of the longer Reserve* versions are folded into one test.
        if (0 != a_iCapacity && a_pVector->m_iCapacity < a_iCapacity)
        {
            // GrowStep gets the current capacity and the caller's grow value, and its step is
            // added to the requested count.
            int iNewCapacity = GrowStep(a_pVector->m_iCapacity, a_iGrow) + a_iCapacity;
            void* pNew = ReallocMemory(GetMemoryAdmin(), a_pVector->m_pArray, (uint)(iNewCapacity * 24));
            a_pVector->m_pArray = pNew;
            // The count is taken while m_iCapacity is still the old value, so it equals new minus
            // old.
            ConstructSIDAttribs((SIDAttrib*)((byte*)pNew + a_pVector->m_iCapacity * 24), iNewCapacity - a_pVector->m_iCapacity);
            a_pVector->m_iCapacity = iNewCapacity;
        }
    }
    /// <summary>
    /// Same growth rule for 28-byte SVM records.
    /// </summary>
    internal static void ReserveSVMs(SVMVector* a_pVector, int a_iCapacity, int a_iGrow)
    {
        if (0 != a_iCapacity && a_pVector->m_iCapacity < a_iCapacity)
        {
            int iNewCapacity = GrowStep(a_pVector->m_iCapacity, a_iGrow) + a_iCapacity;
            // SVM records need 28 bytes each, so 9 slots take 252 bytes.
            void* pNew = ReallocMemory(GetMemoryAdmin(), a_pVector->m_pArray, (uint)(iNewCapacity * 28));
            a_pVector->m_pArray = pNew;
            // Only the slots past the old capacity are zero-constructed.
            ConstructSVMs((SIDSVM*)((byte*)pNew + a_pVector->m_iCapacity * 28), iNewCapacity - a_pVector->m_iCapacity);
            a_pVector->m_iCapacity = iNewCapacity;
        }
    }
    /// <summary>
    /// Grows the vector by one and assigns the new last record from a_Element.
    /// </summary>
    internal static void AppendSVM(SVMVector* a_pVector, SIDSVM* a_Element)
    {
        // Grow 0 selects the default step, and new slots come back constructed.
        ResizeSVMVector(a_pVector, a_pVector->m_iSize + 1, 0);
        // The new last slot is at size*28-28, and AssignSVM assigns every field into that already
        // constructed slot.
        AssignSVM((SIDSVM*)((byte*)a_pVector->m_pArray + a_pVector->m_iSize * 28 - 28), a_Element);
    }
    /// <summary>
    /// Records are constructed empty: every string and value zero.
    /// </summary>
    internal static void ConstructRecords(void* a_pFirst, int a_iElements, int a_iSize)
    {
        // Zeroes a_iElements*a_iSize bytes one at a time. 9 records of 24 bytes clear 216 bytes,
        // and a count of 0 writes nothing.
        for (byte* p = (byte*)a_pFirst; p < (byte*)a_pFirst + a_iElements * a_iSize; p++)
            *p = 0;
    }
    /// <summary>
    /// Destroys the strings of a_iElements records: the name at +0 and UnknownString1/2 at +12/+16.
    /// </summary>
    internal static void DestroySIDRecords(void* a_pFirst, int a_iElements, int a_iSize)
    {
        // Steps a_iSize bytes per record and uses the same three string offsets for both 20-byte
        // and 24-byte layouts.
        for (byte* p = (byte*)a_pFirst; p < (byte*)a_pFirst + a_iElements * a_iSize; p += a_iSize)
        {
            StringDestruct((bCString*)p);
            StringDestruct((bCString*)(p + 12));
            StringDestruct((bCString*)(p + 16));
        }
    }
    /// <summary>
    /// Each wrapper binds a record type to its stride: 24 for info and attrib, 20 for quest, focus,
    /// item, game output, folder and skill, and 28 for SVM.
    /// </summary>
    internal static void ConstructSIDInfos(SIDInfo* a_pFirst, int a_iElements) { ConstructRecords(a_pFirst, a_iElements, 24); }
    internal static void DestroySIDInfos(SIDInfo* a_pFirst, int a_iElements) { DestroySIDRecords(a_pFirst, a_iElements, 24); }
    internal static void ConstructSIDAttribs(SIDAttrib* a_pFirst, int a_iElements) { ConstructRecords(a_pFirst, a_iElements, 24); }
    internal static void DestroySIDAttribs(SIDAttrib* a_pFirst, int a_iElements) { DestroySIDRecords(a_pFirst, a_iElements, 24); }
    internal static void ConstructSIDQuests(SIDQuest* a_pFirst, int a_iElements) { ConstructRecords(a_pFirst, a_iElements, 20); }
    internal static void DestroySIDQuests(SIDQuest* a_pFirst, int a_iElements) { DestroySIDRecords(a_pFirst, a_iElements, 20); }
    internal static void ConstructSIDFocuses(SIDFocus* a_pFirst, int a_iElements) { ConstructRecords(a_pFirst, a_iElements, 20); }
    internal static void DestroySIDFocuses(SIDFocus* a_pFirst, int a_iElements) { DestroySIDRecords(a_pFirst, a_iElements, 20); }
    internal static void ConstructSIDItems(SIDItem* a_pFirst, int a_iElements) { ConstructRecords(a_pFirst, a_iElements, 20); }
    internal static void DestroySIDItems(SIDItem* a_pFirst, int a_iElements) { DestroySIDRecords(a_pFirst, a_iElements, 20); }
    internal static void ConstructSIDGameOutputs(SIDGameOutput* a_pFirst, int a_iElements) { ConstructRecords(a_pFirst, a_iElements, 20); }
    internal static void DestroySIDGameOutputs(SIDGameOutput* a_pFirst, int a_iElements) { DestroySIDRecords(a_pFirst, a_iElements, 20); }
    internal static void ConstructSIDFolders(SIDFolder* a_pFirst, int a_iElements) { ConstructRecords(a_pFirst, a_iElements, 20); }
    internal static void DestroySIDFolders(SIDFolder* a_pFirst, int a_iElements) { DestroySIDRecords(a_pFirst, a_iElements, 20); }
    internal static void DestroySIDSkills(SIDSkill* a_pFirst, int a_iElements) { DestroySIDRecords(a_pFirst, a_iElements, 20); }
    internal static void ConstructSVMs(SIDSVM* a_pFirst, int a_iElements) { ConstructRecords(a_pFirst, a_iElements, 28); }
    /// <summary>
    /// Destroys the five strings of an SVM record (+0, +12, +16, +20, +24).
    /// </summary>
    internal static void DestroySVM(SIDSVM* a_pSvm)
    {
        StringDestruct((bCString*)a_pSvm);
        // The loop visits offsets 12, 16, 20 and 24. With the string at offset 0, that makes five
        // strings per record.
        for (int iOffset = 12; iOffset <= 24; iOffset += 4)
            StringDestruct((bCString*)((byte*)a_pSvm + iOffset));
    }
}
