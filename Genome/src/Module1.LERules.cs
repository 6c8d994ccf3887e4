/*
 * Manages native-memory arrays and the rule records of an entity editor through raw pointers at
 * fixed byte offsets. Each array header is three ints: data pointer, count and capacity. The
 * compact, release and clear helpers shrink or free that buffer. The two sound-item families grow
 * through Reserve, change length through Resize, and keep every slot below capacity constructed so
 * that clearing can destroy all of them. Condition types give a kind number, may test an entity
 * and write themselves to a stream; operation types give a kind, may apply a change to an entity
 * and write a shorter record, while two list view helpers add a blank row or trim trailing rows.
 */
using System;
using System.Windows.Forms;

internal partial class Module1
{
	// native array helpers (layout: data, count, capacity)

	internal static unsafe void CompactArray12(VectorArray* array)
	{
		// Shrinks the buffer so capacity equals count, for 12-byte elements. For example, count 5
		// with capacity 8 reallocates to 60 bytes and sets capacity to 5. When count and capacity
		// are already equal, nothing changes.
		int* fields = (int*)array;
		int count = fields[1];
		if (count != fields[2])
		{
			// An empty array hands its buffer back and zeroes pointer, count and capacity; if
			// there is no buffer, nothing is touched.
			if (count == 0)
			{
				void* data = (void*)*(int*)array;
				if (data != null)
				{
					FreeMemory(GetMemoryAdmin(), data);
					fields[0] = 0;
					fields[1] = 0;
					fields[2] = 0;
				}
			}
			else
			{
				*(int*)array = (int)ReallocMemory(GetMemoryAdmin(), (void*)*(int*)array, (uint)(count * 12));
				fields[2] = fields[1];
			}
		}
	}

	/// <summary>
	/// Same shrink as CompactArray12 but for 4-byte elements, so the new size is count times 4
	/// (count &lt;&lt; 2).
	/// </summary>
	internal static unsafe void CompactArray4(EntityPointerArray* array)
	{
		int* fields = (int*)array;
		int count = fields[1];
		if (count != fields[2])
		{
			if (count == 0)
			{
				void* data = (void*)*(int*)array;
				if (data != null)
				{
					FreeMemory(GetMemoryAdmin(), data);
					fields[0] = 0;
					fields[1] = 0;
					fields[2] = 0;
				}
			}
			else
			{
				*(int*)array = (int)ReallocMemory(GetMemoryAdmin(), (void*)*(int*)array, (uint)(count << 2));
				fields[2] = fields[1];
			}
		}
	}

	/// <summary>
	/// Frees only the buffer, without destroying any elements, then zeroes the header so the array
	/// reads as empty. A null array or a null buffer does nothing, and the overloads that follow
	/// repeat this for their own array types.
	/// </summary>
	internal static unsafe void ReleaseArray(sv* array)
	{
		if (array != null)
		{
			void* data = (void*)*(int*)array;
			if (data != null)
			{
				FreeMemory(GetMemoryAdmin(), data);
				((int*)array)[0] = 0;
				((int*)array)[1] = 0;
				((int*)array)[2] = 0;
			}
		}
	}

	internal static unsafe void ReleaseArray(ts* array)
	{
		if (array != null)
		{
			void* data = (void*)*(int*)array;
			if (data != null)
			{
				FreeMemory(GetMemoryAdmin(), data);
				((int*)array)[0] = 0;
				((int*)array)[1] = 0;
				((int*)array)[2] = 0;
			}
		}
	}

	internal static unsafe void ReleaseArray(ju* array)
	{
		if (array != null)
		{
			void* data = (void*)*(int*)array;
			if (data != null)
			{
				FreeMemory(GetMemoryAdmin(), data);
				((int*)array)[0] = 0;
				((int*)array)[1] = 0;
				((int*)array)[2] = 0;
			}
		}
	}

	internal static unsafe void ReleaseArray(us* array)
	{
		if (array != null)
		{
			void* data = (void*)*(int*)array;
			if (data != null)
			{
				FreeMemory(GetMemoryAdmin(), data);
				((int*)array)[0] = 0;
				((int*)array)[1] = 0;
				((int*)array)[2] = 0;
			}
		}
	}

	internal static unsafe void ReleaseArray(uu* array)
	{
		if (array != null)
		{
			void* data = (void*)*(int*)array;
			if (data != null)
			{
				FreeMemory(GetMemoryAdmin(), data);
				((int*)array)[0] = 0;
				((int*)array)[1] = 0;
				((int*)array)[2] = 0;
			}
		}
	}

	internal static unsafe void ReleaseArray(uw* array)
	{
		if (array != null)
		{
			void* data = (void*)*(int*)array;
			if (data != null)
			{
				FreeMemory(GetMemoryAdmin(), data);
				((int*)array)[0] = 0;
				((int*)array)[1] = 0;
				((int*)array)[2] = 0;
			}
		}
	}

	internal static unsafe void ReleaseArray(va* array)
	{
		if (array != null)
		{
			void* data = (void*)*(int*)array;
			if (data != null)
			{
				FreeMemory(GetMemoryAdmin(), data);
				((int*)array)[0] = 0;
				((int*)array)[1] = 0;
				((int*)array)[2] = 0;
			}
		}
	}

	/// <summary>
	/// Works like ReleaseArray but does not test the array pointer itself, so the caller must pass
	/// a valid header.
	/// </summary>
	internal static unsafe void ClearArray(uy* array)
	{
		void* data = (void*)*(int*)array;
		if (data != null)
		{
			FreeMemory(GetMemoryAdmin(), data);
			((int*)array)[0] = 0;
			((int*)array)[1] = 0;
			((int*)array)[2] = 0;
		}
	}

	internal static unsafe void ClearArray(uz* array)
	{
		void* data = (void*)*(int*)array;
		if (data != null)
		{
			FreeMemory(GetMemoryAdmin(), data);
			((int*)array)[0] = 0;
			((int*)array)[1] = 0;
			((int*)array)[2] = 0;
		}
	}

	internal static unsafe void ClearArray(vc* array)
	{
		void* data = (void*)*(int*)array;
		if (data != null)
		{
			FreeMemory(GetMemoryAdmin(), data);
			((int*)array)[0] = 0;
			((int*)array)[1] = 0;
			((int*)array)[2] = 0;
		}
	}

	internal static unsafe eCEntity** GetEntityAt(EntityPointerList* array, int a_iIndex)
	{
		// Reads pointer slots 4 bytes apart from the data pointer. The index is not compared with
		// the count, so it must lie below it.
		return (eCEntity**)(*(int*)array + a_iIndex * 4);
	}

	// sound items of the effect command

	internal static unsafe gCEffectCommandPlaySound.SItem* AddEffectSoundItem(EffectSoundItemArray* items)
	{
		// grow starts at -1 and flips to 0 for any nonzero new count, so the resize uses the
		// default growth rule. For example, count 3 with capacity 3 gives newCount 4; the extra is
		// 3 >> 3 = 0, raised to 8, so the new capacity is 12.
		int newCount = ((int*)items)[1] + 1;
		int grow = -1;
		if (newCount != 0)
			grow = ~grow;
		ResizeEffectSoundItems(items, newCount, grow);
		// After the resize, fields[1] holds the new count, so count * 8 - 8 is the offset of the
		// last 8-byte item. With count 4 that is data + 24.
		return (gCEffectCommandPlaySound.SItem*)((byte*)*(int*)items + ((int*)items)[1] * 8 - 8);
	}

	internal static unsafe void ResizeEffectSoundItems(EffectSoundItemArray* items, int a_iCount, int a_iGrow)
	{
		// Reserve runs first, so growing needs no further work here, because every slot up to
		// capacity already holds a constructed item.
		ReserveEffectSoundItems(items, a_iCount, a_iGrow);
		int* fields = (int*)items;
		int oldCount = fields[1];
		if (a_iCount < oldCount)
		{
			// Shrinking destroys the string at the start of each dropped 8-byte item and then
			// rebuilds those slots empty, so all slots below capacity stay constructed. For
			// example, going from count 5 to 2 clears items 2, 3 and 4.
			gCEffectCommandPlaySound.SItem* first = (gCEffectCommandPlaySound.SItem*)((byte*)*(int*)items + a_iCount * 8);
			gCEffectCommandPlaySound.SItem* item = first;
			for (int left = oldCount - a_iCount; left != 0; left--)
			{
				StringDestruct((bCString*)item);
				item = (gCEffectCommandPlaySound.SItem*)((byte*)item + 8);
			}
			// fields[1] still holds the old count at this point, so the span equals oldCount -
			// a_iCount; this must run before the count is stored.
			ConstructEffectSoundItems(first, fields[1] - a_iCount);
		}
		fields[1] = a_iCount;
	}

	internal static unsafe void ReserveEffectSoundItems(EffectSoundItemArray* items, int a_iCapacity, int a_iGrow)
	{
		// A zero request does nothing, and capacity is never reduced here; only a capacity below
		// the request triggers growth.
		if (a_iCapacity != 0)
		{
			int* fields = (int*)items;
			int oldCapacity = fields[2];
			if (oldCapacity < a_iCapacity)
			{
				// A positive a_iGrow adds exactly that many slots, zero adds an eighth of the old
				// capacity clamped to 8..1024, and a negative value adds none. For example, old
				// capacity 100 adds 12, 16000 adds 1024 (2000 clamped down), and 10 adds 8 (1
				// raised up).
				int extra = 0;
				if (a_iGrow > 0)
				{
					extra = a_iGrow;
				}
				else if (a_iGrow == 0)
				{
					extra = oldCapacity >> 3;
					if (extra > 1024)
						extra = 1024;
					else if (extra < 8)
						extra = 8;
				}
				// The new capacity is the request plus the extra, and the buffer is resized to 8
				// bytes per item (newCapacity << 3).
				int newCapacity = extra + a_iCapacity;
				void* data = ReallocMemory(GetMemoryAdmin(), (void*)*(int*)items, (uint)(newCapacity << 3));
				*(int*)items = (int)data;
				// Only the new tail, from the old capacity onward, goes through
				// ConstructEffectSoundItems. It must run before the capacity field is updated,
				// because it reads fields[2] as the old capacity.
				ConstructEffectSoundItems((gCEffectCommandPlaySound.SItem*)((byte*)data + fields[2] * 8), newCapacity - oldCapacity);
				fields[2] = newCapacity;
			}
		}
	}

	/// <summary>
	/// Constructs a_iElements empty sound items.
	/// </summary>
	internal static unsafe void ConstructEffectSoundItems(gCEffectCommandPlaySound.SItem* a_pFirst, int a_iElements)
	{
		ConstructRecords(a_pFirst, a_iElements, 8);
	}

	// sound items of the play sound command

	internal static unsafe void DestroyCommandSoundItems(CommandSoundItemArray* items)
	{
		// Clearing both destroys every item and frees the buffer, so this needs no separate step.
		ClearCommandSoundItems(items);
	}

	/// <summary>
	/// Mirrors ResizeEffectSoundItems for the play-sound command items. It reserves first, then on
	/// a shrink destroys the dropped strings and rebuilds those slots empty before the count is
	/// stored.
	/// </summary>
	internal static unsafe void ResizeCommandSoundItems(CommandSoundItemArray* items, int a_iCount, int a_iGrow)
	{
		ReserveCommandSoundItems(items, a_iCount, a_iGrow);
		int* fields = (int*)items;
		int oldCount = fields[1];
		if (a_iCount < oldCount)
		{
			gSEffectCommand_PlaySound.SItem* first = (gSEffectCommand_PlaySound.SItem*)((byte*)*(int*)items + a_iCount * 8);
			gSEffectCommand_PlaySound.SItem* item = first;
			for (int left = oldCount - a_iCount; left != 0; left--)
			{
				StringDestruct((bCString*)item);
				item = (gSEffectCommand_PlaySound.SItem*)((byte*)item + 8);
			}
			ConstructCommandSoundItems(first, fields[1] - a_iCount);
		}
		fields[1] = a_iCount;
	}

	internal static unsafe void ClearCommandSoundItems(CommandSoundItemArray* items)
	{
		void* data = (void*)*(int*)items;
		if (data != null)
		{
			gSEffectCommand_PlaySound.SItem* item = (gSEffectCommand_PlaySound.SItem*)data;
			// The loop runs over the capacity rather than the count, because every slot up to
			// capacity holds a constructed item that owns a string.
			for (int left = ((int*)items)[2]; left != 0; left--)
			{
				StringDestruct((bCString*)item);
				item = (gSEffectCommand_PlaySound.SItem*)((byte*)item + 8);
			}
			FreeMemory(GetMemoryAdmin(), (void*)*(int*)items);
			((int*)items)[0] = 0;
			((int*)items)[1] = 0;
			((int*)items)[2] = 0;
		}
	}

	/// <summary>
	/// Uses the same growth rule as ReserveEffectSoundItems, with the tail construction likewise
	/// placed before the capacity update.
	/// </summary>
	internal static unsafe void ReserveCommandSoundItems(CommandSoundItemArray* items, int a_iCapacity, int a_iGrow)
	{
		if (a_iCapacity != 0)
		{
			int* fields = (int*)items;
			int oldCapacity = fields[2];
			if (oldCapacity < a_iCapacity)
			{
				int extra = 0;
				if (a_iGrow > 0)
				{
					extra = a_iGrow;
				}
				else if (a_iGrow == 0)
				{
					extra = oldCapacity >> 3;
					if (extra > 1024)
						extra = 1024;
					else if (extra < 8)
						extra = 8;
				}
				int newCapacity = extra + a_iCapacity;
				void* data = ReallocMemory(GetMemoryAdmin(), (void*)*(int*)items, (uint)(newCapacity << 3));
				*(int*)items = (int)data;
				ConstructCommandSoundItems((gSEffectCommand_PlaySound.SItem*)((byte*)data + fields[2] * 8), newCapacity - oldCapacity);
				fields[2] = newCapacity;
			}
		}
	}

	/// <summary>
	/// Delegates to ConstructRecords with an 8-byte item size, as the effect-sound items do.
	/// </summary>
	internal static unsafe void ConstructCommandSoundItems(gSEffectCommand_PlaySound.SItem* a_pFirst, int a_iElements)
	{
		ConstructRecords(a_pFirst, a_iElements, 8);
	}

	// list view rows

	internal static ListViewItem g_InsertItem(ListView a_pListView)
	{
		// Adds the row to the list view and returns it. A ListViewItem's first sub-item stands for
		// its own text, so the four added sub-items give four further empty columns.
		ListViewItem.ListViewSubItem first = new ListViewItem.ListViewSubItem();
		ListViewItem.ListViewSubItem second = new ListViewItem.ListViewSubItem();
		ListViewItem.ListViewSubItem third = new ListViewItem.ListViewSubItem();
		ListViewItem.ListViewSubItem fourth = new ListViewItem.ListViewSubItem();
		ListViewItem item = new ListViewItem();
		item.SubItems.Add(first);
		item.SubItems.Add(second);
		item.SubItems.Add(third);
		item.SubItems.Add(fourth);
		a_pListView.Items.Add(item);
		return item;
	}

	internal static void g_RemoveExtra(ListView a_pListView, int a_iEventCount)
	{
		if (a_pListView != null && a_iEventCount >= 0)
		{
			// Removes rows from the end until exactly a_iEventCount remain; for example, 10 rows
			// and a count of 7 drop rows 9, 8 and 7. A null view or a negative count does nothing,
			// and a list that is already shorter is left as is.
			while (a_pListView.Items.Count > a_iEventCount)
				a_pListView.Items.RemoveAt(a_pListView.Items.Count - 1);
		}
	}

	// conditions

	internal static unsafe int GetKind(aCLECondition_ContainsPS* self)
	{
		// Returns the fixed kind number of this condition type. Condition and operation kinds
		// share values (7 is both EntityName and AddChildren), so a kind is distinct only within
		// its own group.
		return 5;
	}

	internal static unsafe bool Test(aCLECondition_ContainsPS* self, eCEntity* a_pEntity)
	{
		// The int at offset 8 is the mode, offset 12 holds the string array's data and offset 16
		// its count, with names 4 bytes apart. An empty name list, or a mode other than 0 or 1,
		// lets the test pass for any entity.
		int* fields = (int*)self;
		for (int i = 0; i < fields[4]; i++)
		{
			bCString* name = (bCString*)((byte*)*(int*)((byte*)self + 12) + i * 4);
			// Mode 0 needs every named set, mode 1 none of them.
			if (fields[2] == 0 && EntityGetPropertySet(a_pEntity, name) == null)
				return false;
			if (fields[2] == 1 && EntityGetPropertySet(a_pEntity, name) != null)
				return false;
		}
		return true;
	}

	internal static unsafe void Write(aCLECondition_ContainsPS* self, bCOStream* a_stream)
	{
		// Writes version 1, the name array and the mode at offset 8, then the block every
		// condition here ends with: a second version word 1 and the bytes at offsets 4 and 5
		// written as bools. A reader must take the fields in this order.
		StreamWrite(a_stream, (ushort)1);
		WriteStringArray(a_stream, (StringArray*)((byte*)self + 12));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 8));
		StreamWrite(a_stream, (ushort)1);
		StreamWrite(a_stream, *((byte*)self + 4) != 0);
		StreamWrite(a_stream, *((byte*)self + 5) != 0);
	}

	internal static unsafe bCOStream* WriteStringArray(bCOStream* a_stream, StringArray* a_arrSource)
	{
		// Writes a leading byte 1, the element count, then each string read 4 bytes apart from the
		// data pointer. An empty array writes only the byte and a count of 0.
		StreamWrite(a_stream, (byte)1);
		StreamWrite(a_stream, (uint)((int*)a_arrSource)[1]);
		for (int i = 0; i < ((int*)a_arrSource)[1]; i++)
			Write((bCString*)((byte*)*(int*)a_arrSource + i * 4), a_stream);
		return a_stream;
	}

	internal static unsafe int GetKind(aCLECondition_EntityName* self)
	{
		return 7;
	}

	internal static unsafe void Write(aCLECondition_EntityName* self, bCOStream* a_stream)
	{
		StreamWrite(a_stream, (ushort)1);
		// The stream order is the string at offset 8, the int at 16, then the byte at 12 as a
		// bool, which differs from the order in memory.
		StreamWrite(a_stream, (bCString*)((byte*)self + 8));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 16));
		StreamWrite(a_stream, *((byte*)self + 12) != 0);
		StreamWrite(a_stream, (ushort)1);
		StreamWrite(a_stream, *((byte*)self + 4) != 0);
		StreamWrite(a_stream, *((byte*)self + 5) != 0);
	}

	internal static unsafe int GetKind(aCLECondition_HasChildren* self)
	{
		return 3;
	}

	internal static unsafe bool Test(aCLECondition_HasChildren* self, eCEntity* a_pEntity)
	{
		// Passes when the entity, treated as a node, has at least one child.
		return NodeGetChildCount((eCNode*)a_pEntity) != 0;
	}

	internal static unsafe void Write(aCLECondition_HasChildren* self, bCOStream* a_stream)
	{
		// With no fields of its own, the record is just the two version words around the shared
		// flag bytes.
		StreamWrite(a_stream, (ushort)1);
		StreamWrite(a_stream, (ushort)1);
		StreamWrite(a_stream, *((byte*)self + 4) != 0);
		StreamWrite(a_stream, *((byte*)self + 5) != 0);
	}

	internal static unsafe int GetKind(aCLECondition_HasCreator* self)
	{
		return 2;
	}

	internal static unsafe void Write(aCLECondition_HasCreator* self, bCOStream* a_stream)
	{
		StreamWrite(a_stream, (ushort)1);
		StreamWrite(a_stream, (ushort)1);
		StreamWrite(a_stream, *((byte*)self + 4) != 0);
		StreamWrite(a_stream, *((byte*)self + 5) != 0);
	}

	internal static unsafe int GetKind(aCLECondition_HasEntityFlags* self)
	{
		return 4;
	}

	internal static unsafe void Write(aCLECondition_HasEntityFlags* self, bCOStream* a_stream)
	{
		StreamWrite(a_stream, (ushort)2);
		// The eight ints go out in offset order except the last two: offset 36 is written before
		// offset 32, so a reader must swap them back.
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 8));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 12));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 16));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 20));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 24));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 28));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 36));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 32));
		StreamWrite(a_stream, (ushort)1);
		StreamWrite(a_stream, *((byte*)self + 4) != 0);
		StreamWrite(a_stream, *((byte*)self + 5) != 0);
	}

	internal static unsafe int GetKind(aCLECondition_IsEntityType* self)
	{
		return 1;
	}

	internal static unsafe void Write(aCLECondition_IsEntityType* self, bCOStream* a_stream)
	{
		StreamWrite(a_stream, (ushort)1);
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 8));
		StreamWrite(a_stream, (ushort)1);
		StreamWrite(a_stream, *((byte*)self + 4) != 0);
		StreamWrite(a_stream, *((byte*)self + 5) != 0);
	}

	/// <summary>
	/// A new condition: dynamic entities, both flags cleared.
	/// </summary>
	internal static unsafe aCLECondition_IsEntityType* Construct(aCLECondition_IsEntityType* self)
	{
		*((byte*)self + 4) = 0;
		*((byte*)self + 5) = 0;
		*(int*)((byte*)self + 8) = EntityType_Dynamic;
		return self;
	}

	internal static unsafe bool Test(aCLECondition_IsEntityType* self, eCEntity* a_pEntity)
	{
		// Passes only when the entity's type exactly equals the int at offset 8.
		return GetEntityType(a_pEntity) == *(int*)((byte*)self + 8);
	}

	/// <summary>
	/// A new condition: 100 cm around the origin, both flags cleared.
	/// </summary>
	internal static unsafe aCLECondition_IsInRange* Construct(aCLECondition_IsInRange* self)
	{
		*((byte*)self + 4) = 0;
		*((byte*)self + 5) = 0;
		*(float*)((byte*)self + 8) = 0.0f;
		*(float*)((byte*)self + 12) = 0.0f;
		*(float*)((byte*)self + 16) = 0.0f;
		*(float*)((byte*)self + 20) = 100.0f;
		return self;
	}

	/// <summary>
	/// True if the entity's position (the translation of its world matrix) lies within the range
	/// of the condition's position.
	/// </summary>
	internal static unsafe bool Test(aCLECondition_IsInRange* self, eCEntity* a_pEntity)
	{
		// Reads elements 12 to 14 of the world matrix as x, y and z. The centre is three floats at
		// offset 8 and the range is a float at offset 20.
		float* position = (float*)EntityGetWorldMatrix(a_pEntity) + 12;
		float* center = (float*)((byte*)self + 8);
		float dx = position[0] - center[0];
		float dy = position[1] - center[1];
		float dz = position[2] - center[2];
		float range = *(float*)((byte*)self + 20);
		// Compares squared lengths, so no square root is taken, and the boundary counts as inside.
		// With the default centre at the origin and range 100, an entity at (60, 80, 0) gives 3600
		// + 6400 = 10000 <= 10000 and passes.
		return dx * dx + dy * dy + dz * dz <= range * range;
	}

	internal static unsafe int GetKind(aCLECondition_IsInRange* self)
	{
		return 0;
	}

	internal static unsafe void Write(aCLECondition_IsInRange* self, bCOStream* a_stream)
	{
		StreamWrite(a_stream, (ushort)1);
		// Writes the centre vector, then the range float, then the shared flag block.
		Write((bCVector*)((byte*)self + 8), a_stream);
		StreamWrite(a_stream, *(float*)((byte*)self + 20));
		StreamWrite(a_stream, (ushort)1);
		StreamWrite(a_stream, *((byte*)self + 4) != 0);
		StreamWrite(a_stream, *((byte*)self + 5) != 0);
	}

	internal static unsafe int GetKind(aCLECondition_IsInSector* self)
	{
		return 9;
	}

	internal static unsafe bool Test(aCLECondition_IsInSector* self, eCEntity* a_pEntity)
	{
		return true;
	}

	internal static unsafe void Write(aCLECondition_IsInSector* self, bCOStream* a_stream)
	{
		StreamWrite(a_stream, (ushort)1);
		// The names come from a string array at offset 8, whereas ContainsPS keeps its array at
		// offset 12.
		WriteStringArray(a_stream, (StringArray*)((byte*)self + 8));
		StreamWrite(a_stream, (ushort)1);
		StreamWrite(a_stream, *((byte*)self + 4) != 0);
		StreamWrite(a_stream, *((byte*)self + 5) != 0);
	}

	internal static unsafe int GetKind(aCLECondition_PropertyHasValue* self)
	{
		return 8;
	}

	internal static unsafe void Write(aCLECondition_PropertyHasValue* self, bCOStream* a_stream)
	{
		StreamWrite(a_stream, (ushort)1);
		// Writes three strings, at offsets 8, 12 and 16, in that order.
		StreamWrite(a_stream, (bCString*)((byte*)self + 8));
		StreamWrite(a_stream, (bCString*)((byte*)self + 12));
		StreamWrite(a_stream, (bCString*)((byte*)self + 16));
		StreamWrite(a_stream, (ushort)1);
		StreamWrite(a_stream, *((byte*)self + 4) != 0);
		StreamWrite(a_stream, *((byte*)self + 5) != 0);
	}

	internal static unsafe int GetKind(aCLECondition_PropertyInRange* self)
	{
		return 6;
	}

	internal static unsafe void Write(aCLECondition_PropertyInRange* self, bCOStream* a_stream)
	{
		StreamWrite(a_stream, (ushort)1);
		// Writes four strings, at offsets 8, 12, 16 and 20, in memory order.
		StreamWrite(a_stream, (bCString*)((byte*)self + 8));
		StreamWrite(a_stream, (bCString*)((byte*)self + 12));
		StreamWrite(a_stream, (bCString*)((byte*)self + 16));
		StreamWrite(a_stream, (bCString*)((byte*)self + 20));
		StreamWrite(a_stream, (ushort)1);
		StreamWrite(a_stream, *((byte*)self + 4) != 0);
		StreamWrite(a_stream, *((byte*)self + 5) != 0);
	}

	// operations

	internal static unsafe int GetKind(aCLEOperation_AddChildren* self)
	{
		return 7;
	}

	internal static unsafe void Write(aCLEOperation_AddChildren* self, bCOStream* a_stream)
	{
		// Operation records end with a single version word and carry no flag bytes, unlike the
		// conditions.
		StreamWrite(a_stream, (ushort)1);
		StreamWrite(a_stream, (ushort)1);
	}

	internal static unsafe int GetKind(aCLEOperation_ConvertEntityType* self)
	{
		return 12;
	}

	internal static unsafe void Write(aCLEOperation_ConvertEntityType* self, bCOStream* a_stream)
	{
		StreamWrite(a_stream, (ushort)1);
		// Writes the int at offset 8 between the two version words.
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 8));
		StreamWrite(a_stream, (ushort)1);
	}

	internal static unsafe int GetKind(aCLEOperation_Delete* self)
	{
		return 8;
	}

	internal static unsafe bool Apply(aCLEOperation_Delete* self, eCEntity* a_pEntity)
	{
		((Genome.aCFormMainApp)GetEditorMainApp()->GetMainApp()).DoDeleteEntity(a_pEntity);
		// Reports success after passing the entity to DoDeleteEntity on the editor's main app,
		// which is reached by casting it to Genome.aCFormMainApp.
		return true;
	}

	internal static unsafe void Write(aCLEOperation_Delete* self, bCOStream* a_stream)
	{
		StreamWrite(a_stream, (ushort)1);
		StreamWrite(a_stream, (ushort)1);
	}

	internal static unsafe int GetKind(aCLEOperation_Hide* self)
	{
		return 0;
	}

	internal static unsafe bool Apply(aCLEOperation_Hide* self, eCEntity* a_pEntity)
	{
		// Calls EntitySetVisible with false on the entity and always reports success.
		EntitySetVisible(a_pEntity, false);
		return true;
	}

	internal static unsafe void Write(aCLEOperation_Hide* self, bCOStream* a_stream)
	{
		StreamWrite(a_stream, (ushort)1);
		StreamWrite(a_stream, (ushort)1);
	}

	internal static unsafe int GetKind(aCLEOperation_ModifyEntityFlags* self)
	{
		return 1;
	}

	internal static unsafe bool Apply(aCLEOperation_ModifyEntityFlags* self, eCEntity* a_pEntity)
	{
		// 2 leaves a flag untouched, 1 sets it, anything else clears it
		int* modes = (int*)((byte*)self + 8);
		// Reads the eight modes at offsets 8 to 36 as an int array. The first four go through
		// setter calls; the last four edit the flag word directly.
		if (modes[0] != 2)
			EntitySetFlagBit2(a_pEntity, modes[0] == 1);
		if (modes[1] != 2)
			EntitySetVisible(a_pEntity, modes[1] == 1);
		if (modes[2] != 2)
			EntitySetFlagBit4(a_pEntity, modes[2] == 1);
		if (modes[3] != 2)
			EntitySetFlagBit5(a_pEntity, modes[3] == 1);
		if (modes[4] != 2)
		{
			// Sets bit 13 of the flag word to value without touching other bits. (value << 13 ^
			// flags) & 0x2000 is nonzero only when the bit differs, and the XOR then flips just
			// that bit. For example, flags 0x2001 with value 0 gives a mask of 0x2000 and leaves
			// 0x0001.
			int value = modes[4] == 1 ? 1 : 0;
			int* flags = (int*)EntityGetFlags(a_pEntity);
			*flags = *flags ^ ((value << 13 ^ *flags) & 0x2000);
		}
		if (modes[5] != 2)
		{
			// Applies the same masked XOR, here to bit 1.
			int value = modes[5] == 1 ? 1 : 0;
			int* flags = (int*)EntityGetFlags(a_pEntity);
			*flags = *flags ^ ((value << 1 ^ *flags) & 0x2);
		}
		if (modes[6] != 2)
		{
			// Applies the same masked XOR, here to bit 27.
			int value = modes[6] == 1 ? 1 : 0;
			int* flags = (int*)EntityGetFlags(a_pEntity);
			*flags = *flags ^ ((value << 27 ^ *flags) & 0x8000000);
		}
		if (modes[7] != 2)
		{
			// Applies the same masked XOR, here to bit 28.
			int value = modes[7] == 1 ? 1 : 0;
			int* flags = (int*)EntityGetFlags(a_pEntity);
			*flags = *flags ^ ((value << 28 ^ *flags) & 0x10000000);
		}
		return true;
	}

	internal static unsafe void Write(aCLEOperation_ModifyEntityFlags* self, bCOStream* a_stream)
	{
		// Version 3 stores the eight modes that Apply applies.
		StreamWrite(a_stream, (ushort)3);
		// Writes offsets 8 to 36 in memory order, matching modes[0] to modes[7] in Apply.
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 8));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 12));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 16));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 20));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 24));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 28));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 32));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 36));
		StreamWrite(a_stream, (ushort)1);
	}

	internal static unsafe int GetKind(aCLEOperation_ModifyNativeEntityProperties* self)
	{
		return 9;
	}

	internal static unsafe float ApplyOperation(float a_oldValue, float a_modValue, int* a_operation)
	{
		// Code 0 keeps the old value, 1 replaces it, 2 to 4 add, subtract and multiply, 6 raises
		// to a power, and any other code keeps the old value. For example, with old 10 and mod 4,
		// code 3 gives 6 and code 6 gives 10000.
		switch (*a_operation)
		{
			case 0:
				return a_oldValue;
			case 1:
				return a_modValue;
			case 2:
				return a_oldValue + a_modValue;
			case 3:
				return a_oldValue - a_modValue;
			case 4:
				return a_oldValue * a_modValue;
			case 5:
				// A zero divisor skips the division and returns the old value, so old 10 with mod
				// 0 stays 10.
				if (a_modValue != 0f)
					return a_oldValue / a_modValue;
				return a_oldValue;
			case 6:
				// Math.Pow works in double and the result is narrowed to float; a negative base
				// with a fractional exponent yields NaN.
				return (float)Math.Pow(a_oldValue, a_modValue);
			default:
				return a_oldValue;
		}
	}

	internal static unsafe void Write(aCLEOperation_ModifyNativeEntityProperties* self, bCOStream* a_stream)
	{
		StreamWrite(a_stream, (ushort)1);
		// Writes three float-and-int pairs: the float at 8 with the int at 20, 12 with 24, and 16
		// with 28, so each float is followed by the int 12 bytes after it.
		StreamWrite(a_stream, *(float*)((byte*)self + 8));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 20));
		StreamWrite(a_stream, *(float*)((byte*)self + 12));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 24));
		StreamWrite(a_stream, *(float*)((byte*)self + 16));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 28));
		StreamWrite(a_stream, (ushort)1);
	}

	internal static unsafe int GetKind(aCLEOperation_ModifyProperty* self)
	{
		return 3;
	}

	internal static unsafe void Write(aCLEOperation_ModifyProperty* self, bCOStream* a_stream)
	{
		StreamWrite(a_stream, (ushort)1);
		// Writes the strings at 8 and 12, then the int at 16, then the string at 20.
		StreamWrite(a_stream, (bCString*)((byte*)self + 8));
		StreamWrite(a_stream, (bCString*)((byte*)self + 12));
		StreamWrite(a_stream, (uint)*(int*)((byte*)self + 16));
		StreamWrite(a_stream, (bCString*)((byte*)self + 20));
		StreamWrite(a_stream, (ushort)1);
	}

	internal static unsafe int GetKind(aCLEOperation_PatchInstances* self)
	{
		return 10;
	}

	internal static unsafe void Write(aCLEOperation_PatchInstances* self, bCOStream* a_stream)
	{
		StreamWrite(a_stream, (ushort)1);
		// Writes two strings, at offsets 8 and 12, between the version words.
		StreamWrite(a_stream, (bCString*)((byte*)self + 8));
		StreamWrite(a_stream, (bCString*)((byte*)self + 12));
		StreamWrite(a_stream, (ushort)1);
	}

	internal static unsafe int GetKind(aCLEOperation_RemoveChildren* self)
	{
		// Returns the fixed kind number of this operation type; its values overlap the condition
		// kinds, as noted at the first condition GetKind.
		return 5;
	}
}
