/*
 * Manages the project explorer's WinForms objects and several unmanaged helper arrays through raw
 * pointers into native structures. The explorer structure keeps 32-bit GCHandle values at fixed
 * offsets: image list at 4, another object at 8, menu functor at 12, tree item at 16, panel at 20
 * and parent control at 24. ProjectExplorerCreate sets their targets and builds the panel and
 * tree, ProjectExplorerRefresh rebuilds the nodes from the current world, and
 * ProjectExplorerDestroy detaches the panel and then clears the other handles. The string arrays
 * keep a data pointer at offset 0, a count at 4 and a capacity at 8, with 4-byte slots; Reserve
 * constructs every slot up to capacity, and SetCount, Append and Destroy rely on that. The
 * remaining members free handle roots, test fixed bits of entity flags, and pass typed strings and
 * accessors to their base destructors.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.Collections.Generic;
using Genome;

internal partial class Module1
{
	internal static unsafe int ProjectExplorerAssign(aCProjectExplorer* explorer, aCProjectExplorer* a_Source)
	{
		return 1;
	}
	
	/// <summary>
	/// Sets the targets of the handles at offsets 16, 4, 8 and 12 to null but leaves the handles
	/// allocated, zeroes the fields at 28 and 32, and re-initializes the four strings at 36 to 48.
	/// The panel and parent handles at 20 and 24 are not touched here.
	/// </summary>
	internal static unsafe void ProjectExplorerClear(aCProjectExplorer* explorer)
	{
		// Each field holds a GCHandle as a 32-bit int; converting it through IntPtr rebuilds the
		// handle so its Target can be changed in place.
		GCHandle treeItem = (GCHandle)new IntPtr(*(int*)((nint)explorer + 16));
		treeItem.Target = null;
		GCHandle imageList = (GCHandle)new IntPtr(*(int*)((nint)explorer + 4));
		imageList.Target = null;
		GCHandle second = (GCHandle)new IntPtr(*(int*)((nint)explorer + 8));
		second.Target = null;
		GCHandle menuFunctor = (GCHandle)new IntPtr(*(int*)((nint)explorer + 12));
		menuFunctor.Target = null;
		*(int*)((nint)explorer + 28) = 0;
		*(int*)((nint)explorer + 32) = 0;
		StringConstruct((bCString*)((nint)explorer + 36));
		StringConstruct((bCString*)((nint)explorer + 40));
		StringConstruct((bCString*)((nint)explorer + 44));
		StringConstruct((bCString*)((nint)explorer + 48));
	}
	
	/// <summary>
	/// Removes the panel from the parent's controls before clearing, because Clear leaves the panel
	/// and parent handles alone. This needs Create to have set the parent target first; with a null
	/// target, the Controls access throws.
	/// </summary>
	internal static unsafe void ProjectExplorerDestroy(aCProjectExplorer* explorer)
	{
		GCHandle panelHandle = (GCHandle)new IntPtr(*(int*)((nint)explorer + 20));
		Panel panel = (Panel)panelHandle.Target;
		GCHandle parentHandle = (GCHandle)new IntPtr(*(int*)((nint)explorer + 24));
		((Control)parentHandle.Target).Controls.Remove(panel);
		ProjectExplorerClear(explorer);
	}
	
	/// <summary>
	/// Only assigns Target on handles read from offsets 4, 12, 16, 20 and 24, so those handles must
	/// already be allocated. It builds a fill-docked panel inside the parent, creates the image
	/// list, menu functor and tree item, hosts the tree view in the panel and then fills it. It
	/// always returns 1.
	/// </summary>
	internal static unsafe int ProjectExplorerCreate(aCProjectExplorer* explorer, Panel a_pParentControl)
	{
		GCHandle parentHandle = (GCHandle)new IntPtr(*(int*)((nint)explorer + 24));
		parentHandle.Target = a_pParentControl;
		// The panel's layout is suspended while it is added and configured, and ResumeLayout(true)
		// at the end runs one layout pass for all of these changes.
		Panel panel = new Panel();
		GCHandle panelHandle = (GCHandle)new IntPtr(*(int*)((nint)explorer + 20));
		panelHandle.Target = panel;
		((Control)panelHandle.Target).Dock = DockStyle.Fill;
		((Control)panelHandle.Target).SuspendLayout();
		((Control)parentHandle.Target).Controls.Add((Control)panelHandle.Target);
		((Control)panelHandle.Target).Location = new Point(0, 0);
		((Control)panelHandle.Target).Dock = DockStyle.Fill;
		((Control)panelHandle.Target).Name = "m_PanelProjectExplorer";
		((Control)panelHandle.Target).Size = new Size(170, 538);
		((Control)panelHandle.Target).TabIndex = 0;
		GCHandle imageListHandle = (GCHandle)new IntPtr(*(int*)((nint)explorer + 4));
		imageListHandle.Target = new ImageList();
		// ProjectExplorerFillImageList runs after the image list exists and before the tree item is
		// created, which receives the list afterwards.
		ProjectExplorerFillImageList(explorer);
		GCHandle menuHandle = (GCHandle)new IntPtr(*(int*)((nint)explorer + 12));
		// The menu functor and the tree item both receive the explorer pointer, so they can reach
		// the same native structure.
		menuHandle.Target = new aCDelegateMenuItemFunctor(explorer);
		GCHandle treeHandle = (GCHandle)new IntPtr(*(int*)((nint)explorer + 16));
		treeHandle.Target = new aCDelegateTreeItem(explorer);
		((Control)panelHandle.Target).Controls.Add(((aCDelegateTreeItem)treeHandle.Target).m_pNetTreeView);
		((aCDelegateTreeItem)treeHandle.Target).AttachMenu((aCDelegateMenuItemFunctor)menuHandle.Target);
		((aCDelegateTreeItem)treeHandle.Target).m_pNetTreeView.ImageList = (ImageList)imageListHandle.Target;
		((Control)panelHandle.Target).ResumeLayout(true);
		// ProjectExplorerInitTree runs last, after the tree view is attached to the panel and has
		// its menu and image list.
		ProjectExplorerInitTree(explorer);
		return 1;
	}
	
	/// <summary>
	/// Needs the tree item handle at offset 16 to have a target, which only Create sets; after
	/// Clear, the Target cast yields null and the m_pNetTreeView access throws.
	/// </summary>
	internal static unsafe void ProjectExplorerRefresh(aCProjectExplorer* explorer)
	{
		GCHandle treeHandle = (GCHandle)new IntPtr(*(int*)((nint)explorer + 16));
		TreeView treeView = ((aCDelegateTreeItem)treeHandle.Target).m_pNetTreeView;
		ProjectExplorerBuildNodes(explorer, treeView.Nodes);
	}
	
	/// <summary>
	/// Fills the explorer's image list: image 0 for the world, 1 for an entity.
	/// </summary>
	internal static unsafe void ProjectExplorerFillImageList(aCProjectExplorer* explorer)
	{
		ImageList imageList = GetImageList((ImageListRoot*)((nint)explorer + 4));
		// The order of adding sets the indices: the Application icon is 0 and WinLogo is 1, which
		// BuildNodes uses for entity nodes. A second call appends duplicates at 2 and 3.
		imageList.Images.Add(SystemIcons.Application);
		imageList.Images.Add(SystemIcons.WinLogo);
	}
	
	internal static unsafe void ProjectExplorerInitTree(aCProjectExplorer* explorer)
	{
		ProjectExplorerRefresh(explorer);
	}
	
	/// <summary>
	/// Rebuilds the nodes: the current world, and under it its entities as they nest.
	/// </summary>
	internal static unsafe void ProjectExplorerBuildNodes(aCProjectExplorer* explorer, TreeNodeCollection nodes)
	{
		// Clearing first makes each refresh replace the tree instead of appending to it; with no
		// current world, the tree stays empty.
		nodes.Clear();
		gCWorld* world = Externals.GetCurrentWorld();
		if (world == null)
		{
			return;
		}
		// The world node shows only the file-name part of m_strFileName, for example "dir\a.txt"
		// becomes "a.txt", and it keeps the default image index.
		TreeNode worldNode = nodes.Add(System.IO.Path.GetFileName(new string(GetText(&world->m_strFileName))));
		for (int index = 0; index < world->m_iEntityCount; index++)
		{
			// Only entities with no parent start a branch here; nested entities are added under
			// their parent by AddEntityNode instead.
			if (world->GetEntityAt(index)->m_pParent == 0)
			{
				AddEntityNode(worldNode.Nodes, world->GetEntityAt(index));
			}
		}
		// The world node is expanded after its children exist, so the top-level entities are
		// visible at once.
		worldNode.Expand();
		
		// Recurses once per nesting level, reading m_pChildren as an array of 32-bit entity
		// pointers, m_iChildCount long.
		void AddEntityNode(TreeNodeCollection parentNodes, eCEntity* entity)
		{
			TreeNode node = parentNodes.Add(new string(GetText(&entity->m_strName)));
			// Setting both indices keeps the entity icon the same when the node is selected.
			node.ImageIndex = node.SelectedImageIndex = 1;
			for (int child = 0; child < entity->m_iChildCount; child++)
			{
				AddEntityNode(node.Nodes, (eCEntity*)((int*)entity->m_pChildren)[child]);
			}
		}
	}
	
	[DebuggerStepThrough]
	internal static unsafe void FreeImageListRoot(ImageListRoot* root)
	{
		// Rebuilds the handle from the 32-bit slot, frees it and zeroes the slot so it no longer
		// holds the freed value. The same pattern repeats for each root type below.
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)root);
		gcHandle.Free();
		*(int*)root = 0;
	}
	
	/// <summary>
	/// Returns the target of the handle in the slot; after ProjectExplorerClear this is null.
	/// </summary>
	internal static unsafe ImageList GetImageList(ImageListRoot* root)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)root);
		return (ImageList)gcHandle.Target;
	}
	
	[DebuggerStepThrough]
	internal static unsafe void FreeSecondRoot(SecondRoot* root)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)root);
		gcHandle.Free();
		*(int*)root = 0;
	}
	
	[DebuggerStepThrough]
	internal static unsafe void FreeMenuFunctorRoot(MenuFunctorRoot* root)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)root);
		gcHandle.Free();
		*(int*)root = 0;
	}
	
	[DebuggerStepThrough]
	internal static unsafe void FreeTreeItemRoot(TreeItemRoot* root)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)root);
		gcHandle.Free();
		*(int*)root = 0;
	}
	
	[DebuggerStepThrough]
	internal static unsafe void FreePanelRoot(PanelRoot* root)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)root);
		gcHandle.Free();
		*(int*)root = 0;
	}
	
	[DebuggerStepThrough]
	internal static unsafe void FreeParentRoot(ParentRoot* root)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)root);
		gcHandle.Free();
		*(int*)root = 0;
	}
	
	internal static unsafe int g_MessageBox(void* pWindow, sbyte* pcText, sbyte* pcCaption, uint u32Style)
	{
		// Passes the ANSI text and caption straight to the Win32 MessageBoxA call and returns the
		// button identifier it reports.
		return MessageBoxA((HWND__*)pWindow, pcText, pcCaption, u32Style);
	}
	
	/// <summary>
	/// Empties the item array at offset 12, nulls the handle target at 32, and zeroes offset 36 so
	/// TemplateColumnHasValue then reports false. It also re-initializes the strings at 24 and 28.
	/// </summary>
	internal static unsafe void TemplateColumnClear(aCTemplateColumn* column)
	{
		TemplateColumnItemArray* items = (TemplateColumnItemArray*)((nint)column + 12);
		// RemoveAll only zeroes the count; ArrayFree then releases the buffer and zeroes data,
		// count and capacity without touching the items.
		RemoveAll(items);
		ArrayFree((UntypedArray*)items);
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)((nint)column + 32));
		gcHandle.Target = null;
		*(int*)((nint)column + 36) = 0;
		StringConstruct((bCString*)((nint)column + 24));
		StringConstruct((bCString*)((nint)column + 28));
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TemplateColumnHasValue(aCTemplateColumn* column)
	{
		return *(int*)((nint)column + 36) != 0;
	}
	
	/// <summary>
	/// Removes all items: the count drops to 0; the items are pointers the column does not own.
	/// </summary>
	internal static unsafe void RemoveAll(TemplateColumnItemArray* items)
	{
		*(int*)((nint)items + 4) = 0;
	}
	
	[DebuggerStepThrough]
	internal static unsafe void FreeTemplateColumnRoot(TemplateColumnRoot* root)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)root);
		gcHandle.Free();
		*(int*)root = 0;
	}
	
	internal static unsafe void StringArrayAdd(StringArray* array, bCString* a_Element)
	{
		StringArrayAppend(array, a_Element);
	}
	
	/// <summary>
	/// Sets data, count and capacity to zero without allocating anything; the first Reserve with a
	/// nonzero capacity allocates.
	/// </summary>
	internal static unsafe StringArray* StringArrayConstruct(StringArray* array)
	{
		*(int*)array = 0;
		*(int*)((nint)array + 4) = 0;
		*(int*)((nint)array + 8) = 0;
		return array;
	}
	
	internal static unsafe void StringArrayDestruct(StringArray* array)
	{
		StringArrayDestroy(array);
	}
	
	/// <summary>
	/// Shrinking releases each string past the new count and refills those slots through
	/// ConstructStrings; growing only reserves space first.
	/// </summary>
	internal static unsafe void StringArraySetCount(StringArray* array, int a_iCount, int a_iGrow)
	{
		// Example: count 5, new count 3, capacity 8. Reserve does nothing, slots 3 and 4 are
		// destructed, ConstructStrings rebuilds those 2 slots, and then the count becomes 3.
		StringArrayReserve(array, a_iCount, a_iGrow);
		int count = *(int*)((nint)array + 4);
		if (a_iCount < count)
		{
			// A slot address is data plus index times 4, since each string occupies 4 bytes.
			bCString* element = (bCString*)(a_iCount * 4 + *(int*)array);
			for (int remaining = count - a_iCount; remaining != 0; remaining--)
			{
				StringDestruct(element);
				element = (bCString*)((nint)element + 4);
			}
			// The count field still holds the old value here, because it is only overwritten after
			// this call, so the length is the number of slots just released.
			ConstructStrings((bCString*)(a_iCount * 4 + *(int*)array), *(int*)((nint)array + 4) - a_iCount);
		}
		*(int*)((nint)array + 4) = a_iCount;
	}
	
	/// <summary>
	/// A null array pointer or an empty buffer does nothing; otherwise the storage is freed and all
	/// three fields are zeroed. Elements are not destructed here.
	/// </summary>
	internal static unsafe void ArrayFree(UntypedArray* array)
	{
		if (array != null)
		{
			uint data = (uint)(*(int*)array);
			if (data != 0u)
			{
				FreeMemory(GetMemoryAdmin(), data);
				*(int*)array = 0;
				*(int*)((nint)array + 4) = 0;
				*(int*)((nint)array + 8) = 0;
			}
		}
	}
	
	/// <summary>
	/// Reserve only ever grows the storage, and a request for 0 does nothing. A positive a_iGrow is
	/// used as given, 0 adds an eighth of the current capacity clamped to 8..1024, and a negative
	/// value adds nothing.
	/// </summary>
	internal static unsafe void StringArrayReserve(StringArray* array, int a_iCapacity, int a_iGrow)
	{
		if (a_iCapacity != 0)
		{
			int capacity = *(int*)((nint)array + 8);
			if (capacity < a_iCapacity)
			{
				int grow = 0;
				if (a_iGrow > 0)
				{
					grow = a_iGrow;
				}
				else if (a_iGrow == 0)
				{
					grow = capacity >> 3;
					if (grow > 1024)
					{
						grow = 1024;
					}
					else if (grow < 8)
					{
						grow = 8;
					}
				}
				// Example: capacity 40, request 41, a_iGrow 0. 40 >> 3 is 5, which is clamped to
				// 8, so the new capacity is 49, the reallocation is 196 bytes, and slots 40 to 48
				// are constructed.
				int newCapacity = grow + a_iCapacity;
				void* data = ReallocMemory(GetMemoryAdmin(), *(int*)array, (uint)(newCapacity << 2));
				*(int*)array = (int)data;
				// Only the newly added slots from the old capacity to the end are set up by
				// ConstructStrings; existing elements keep their contents.
				ConstructStrings((bCString*)(*(int*)((nint)array + 8) * 4 + (nint)data), newCapacity - capacity);
				*(int*)((nint)array + 8) = newCapacity;
			}
		}
	}
	
	/// <summary>
	/// Destructs every slot up to capacity, not just up to count, because Reserve constructed all
	/// of them; it then frees the buffer and zeroes the fields. With no buffer, nothing happens.
	/// </summary>
	internal static unsafe void StringArrayDestroy(StringArray* array)
	{
		uint data = (uint)(*(int*)array);
		if (data != 0u)
		{
			bCString* element = (bCString*)data;
			for (int remaining = *(int*)((nint)array + 8); remaining != 0; remaining--)
			{
				StringDestruct(element);
				element = (bCString*)((nint)element + 4);
			}
			FreeMemory(GetMemoryAdmin(), *(int*)array);
			*(int*)array = 0;
			*(int*)((nint)array + 4) = 0;
			*(int*)((nint)array + 8) = 0;
		}
	}
	
	/// <summary>
	/// Appends a copy of a_Element: the count grows by one, then the new last string is assigned.
	/// </summary>
	internal static unsafe void StringArrayAppend(StringArray* array, bCString* a_Element)
	{
		int count = *(int*)((nint)array + 4) + 1;
		// The grow argument is normally 0, which selects the one-eighth rule in Reserve; -1 is
		// passed only when count + 1 wraps to 0.
		StringArraySetCount(array, count, count != 0 ? 0 : -1);
		// The count has already been updated, so the target slot is data + (count - 1) * 4. For
		// example, a count of 2 becomes 3 and slot 2 receives the copy.
		AssignString((bCString*)(*(int*)((nint)array + 4) * 4 - 4 + *(int*)array), a_Element);
	}
	
	/// <summary>
	/// Constructs a_iCount empty strings from element on.
	/// </summary>
	internal static unsafe void ConstructStrings(bCString* element, int a_iCount)
	{
		// A count of zero or less constructs nothing.
		for (int remaining = a_iCount; remaining > 0; remaining--)
		{
			StringConstruct(element);
			element = (bCString*)((nint)element + 4);
		}
	}
	
	/// <summary>
	/// StringList uses the same layout as StringArray: data at offset 0 and count at offset 4.
	/// </summary>
	internal static unsafe int StringListCount(StringList* list)
	{
		return *(int*)((nint)list + 4);
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StringListIsEmpty(StringList* list)
	{
		return *(int*)((nint)list + 4) == 0;
	}
	
	internal static unsafe bCString* StringListData(StringList* list)
	{
		return (bCString*)(*(int*)list);
	}
	
	internal static unsafe void @delete(void* pointer, void* place)
	{
	}
	
	/// <summary>
	/// Zeroes the item count, frees the item storage at offset 12 and zeroes the field at offset
	/// 24.
	/// </summary>
	internal static unsafe void TemplateListClear(aCTemplateList* list)
	{
		TemplateListItemArray* items = (TemplateListItemArray*)((nint)list + 12);
		RemoveAll(items);
		ListFree((UntypedList*)items);
		*(int*)((nint)list + 24) = 0;
	}
	
	internal static unsafe int TemplateListCreate(aCTemplateList* list)
	{
		return 1;
	}
	
	/// <summary>
	/// Removes all items: the count drops to 0; the items are pointers the list does not own.
	/// </summary>
	internal static unsafe void RemoveAll(TemplateListItemArray* items)
	{
		*(int*)((nint)items + 4) = 0;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StringListContains(StringList* list, bCString* a_Element)
	{
		return StringListIndexOf(list, a_Element) != -1;
	}
	
	internal static unsafe bCString* StringListAt(StringList* list, int a_iIndex)
	{
		// Callers must keep a_iIndex within 0..count-1, because the slot address is computed
		// directly from it.
		return (bCString*)(a_iIndex * 4 + *(int*)list);
	}
	
	/// <summary>
	/// Searches from the last element backward, so with duplicates the highest matching index is
	/// returned. An empty list returns -1, and the unsigned index makes the loop stop after
	/// checking slot 0.
	/// </summary>
	internal static unsafe int StringListIndexOf(StringList* list, bCString* a_Element)
	{
		uint index = (uint)(*(int*)((nint)list + 4));
		while (index != 0u)
		{
			index--;
			if (StringIsEqual(a_Element, (bCString*)((int)(index * 4u) + *(int*)list)))
			{
				return (int)index;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Same rules as ArrayFree: null or empty input does nothing, and otherwise the buffer is freed
	/// and the fields are zeroed.
	/// </summary>
	internal static unsafe void ListFree(UntypedList* list)
	{
		if (list != null)
		{
			uint data = (uint)(*(int*)list);
			if (data != 0u)
			{
				FreeMemory(GetMemoryAdmin(), data);
				*(int*)list = 0;
				*(int*)((nint)list + 4) = 0;
				*(int*)((nint)list + 8) = 0;
			}
		}
	}
	
	/// <summary>
	/// The unsigned comparison rejects a negative index and an index at or past count in one test;
	/// either case leaves the list unchanged.
	/// </summary>
	internal static unsafe void ListRemoveAt(UntypedList* list, int a_iIndex)
	{
		int count = *(int*)((nint)list + 4);
		if ((uint)a_iIndex < (uint)count)
		{
			// Example: count 5, index 1. Three later slots (12 bytes) move down one slot, and the
			// count drops to 4. Removing the last slot moves nothing.
			int tail = count - a_iIndex - 1;
			if (tail > 0)
			{
				int target = a_iIndex * 4 + *(int*)list;
				memmove((void*)target, (void*)(target + 4), (uint)(tail << 2));
			}
			*(int*)((nint)list + 4) = *(int*)((nint)list + 4) - 1;
		}
	}
	
	internal static unsafe void DestroyAccessorCreator(AccessorCreator* creator)
	{
		AccessorCreatorDestruct((bCAccessorCreator*)creator);
	}
	
	// bit 0 of s_uBit27MaskGuard, s_uBit28MaskGuard, s_uBit13MaskGuard guards the one-time store of
	// the mask in s_uBit27Mask, s_uBit28Mask, s_uBit13Mask
	internal static uint s_uBit27MaskGuard, s_uBit27Mask, s_uBit28MaskGuard, s_uBit28Mask, s_uBit13MaskGuard, s_uBit13Mask;
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe  bool EntityFlagsTestBit27(eSEntityFlags* flags)
	{
		// Bit 0 of s_uBit27MaskGuard guards a one-time initialization of the mask; if the store
		// throws, the bit is cleared so the next call retries.
		if ((s_uBit27MaskGuard & 1u) == 0u)
		{
			s_uBit27MaskGuard |= 1u;
			bool fComplete;
			
			fComplete = false;
			try
			{
				// 134217728 is 1 << 27, so the test reads bit 27 of the first 32-bit word of the
				// flags.
				s_uBit27Mask = 134217728;
				fComplete = true;
			}
			finally
			{
				if (!fComplete)
				{
					s_uBit27MaskGuard &= 4294967294u;
				}
			}
		}
		return (*(int*)flags & (int)s_uBit27Mask) != 0;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe  bool EntityFlagsTestBit28(eSEntityFlags* flags)
	{
		if ((s_uBit28MaskGuard & 1u) == 0u)
		{
			s_uBit28MaskGuard |= 1u;
			bool fComplete;
			
			fComplete = false;
			try
			{
				// 268435456 is 1 << 28, and the guard and retry rules match the bit 27 test.
				s_uBit28Mask = 268435456;
				fComplete = true;
			}
			finally
			{
				if (!fComplete)
				{
					s_uBit28MaskGuard &= 4294967294u;
				}
			}
		}
		return (*(int*)flags & (int)s_uBit28Mask) != 0;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe  bool EntityFlagsTestBit13(eSEntityFlags* flags)
	{
		if ((s_uBit13MaskGuard & 1u) == 0u)
		{
			s_uBit13MaskGuard |= 1u;
			bool fComplete;
			
			fComplete = false;
			try
			{
				// 8192 is 1 << 13, and the guard and retry rules match the bit 27 test.
				s_uBit13Mask = 8192;
				fComplete = true;
			}
			finally
			{
				if (!fComplete)
				{
					s_uBit13MaskGuard &= 4294967294u;
				}
			}
		}
		return (*(int*)flags & (int)s_uBit13Mask) != 0;
	}
	
	/// <summary>
	/// This wrapper and the next two treat the typed string as a plain bCString and destruct it.
	/// </summary>
	internal static unsafe  void DestroyAnimationResourceString(bCAnimationResourceString* resourceString)
	{
		StringDestruct((bCString*)resourceString);
	}
	
	internal static unsafe  void DestroyMeshResourceString(bCMeshResourceString* resourceString)
	{
		StringDestruct((bCString*)resourceString);
	}
	
	internal static unsafe  void DestroyScriptString(bCScriptString* scriptString)
	{
		StringDestruct((bCString*)scriptString);
	}
	
	/// <summary>
	/// This wrapper and the next three treat each typed accessor as a bCAccessorProperty and run
	/// its destructor.
	/// </summary>
	internal static unsafe  void DestroyAnimationAccessor(AnimationAccessor* accessor)
	{
		AccessorPropertyDestruct((bCAccessorProperty*)accessor);
	}
	
	internal static unsafe  void DestroyMeshAccessor(MeshAccessor* accessor)
	{
		AccessorPropertyDestruct((bCAccessorProperty*)accessor);
	}
	
	internal static unsafe  void DestroyScriptAccessor(ScriptAccessor* accessor)
	{
		AccessorPropertyDestruct((bCAccessorProperty*)accessor);
	}
	
	internal static unsafe  void DestroyFourthAccessor(FourthAccessor* accessor)
	{
		AccessorPropertyDestruct((bCAccessorProperty*)accessor);
	}
}
