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
using d;

internal partial class Module1
{
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeCodeSafe()
	{
		// uint.MaxValue in either reason field is treated as "no value"; only a DllMain reason of
		// 0 or 1 makes this return false.
		if (__native_dllmain_reason == uint.MaxValue)
		{
			return true;
		}
		if (__native_vcclrit_reason != uint.MaxValue)
		{
			return true;
		}
		return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
	}
	
	internal static unsafe int DefaultDomainCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		// Two independent conditions: either ejk reports true while ws is unset, or ejl reports
		// true while wu is unset and native startup has not begun.
		return (ejk() && !ws) || (ejl() && !wu && __native_startup_state == __enative_startup_state.__uninitialized);
	}
	
	internal static void ResetUnloadRegistered()
	{
		wk = 0;
	}
	
	internal static void ResetUnloaded()
	{
		wa = 0;
	}
	
	internal static void ResetDefaultDomainFlag()
	{
		wf = false;
	}
	
	internal static void ResetVtablesState()
	{
		wn = Progress.State.Uninitialized;
	}
	
	internal static void ResetNativeState()
	{
		wi = Progress.State.Uninitialized;
	}
	
	internal static void ResetProcessState()
	{
		wq = Progress.State.Uninitialized;
	}
	
	internal static void ResetAppDomainState()
	{
		wd = Progress.State.Uninitialized;
	}
	
	internal static unsafe void InitializeDefaultAppDomain(LanguageSupport* languageSupport)
	{
		SetHandleMessage((h*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		// Stores the failure text in the handle before the call, so a throw from the call is
		// reported with this message by the caller's catch.
		ejn();
	}
	
	[DebuggerStepThrough]
	internal static unsafe void RegisterUnloadEvents(LanguageSupport* languageSupport)
	{
		// Message is replaced before registration so a failure here reports the
		// unload-registration step rather than a generic load failure.
		SetHandleMessage((h*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
		hhm(new EventHandler(OnDomainUnload));
	}
	
	internal static void InvokeAppExitCallback()
	{
		_app_exit_callback();
	}
	
	internal static unsafe  int NativeExitCallback(void* cookie)
	{
		_exit_callback();
		
		// ws and wu are cleared so that NeedsInitialization reports true again if the module is
		// initialized later.
		ws = false;
		// _cexit and the startup-state reset run only when wy was set, and wy is cleared
		// afterwards so a second call skips them.
		if (wy)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			wy = false;
		}
		
		wu = false;
		return 0;
	}
	
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void OnDomainUnload(object source, EventArgs arguments)
	{
		// Runs the exit work at most once per domain: Interlocked.Exchange lets only the first
		// caller through, and only when unload registration set wk.
		if (wk != 0 && Interlocked.Exchange(ref wa, 1) == 0)
		{
			bool fLastAppDomainUnloaded;
			
			// The decrement result is captured first so that eke runs only for the domain that
			// brought wv to zero, after its own exit callback.
			fLastAppDomainUnloaded = Interlocked.Decrement(ref wv) == 0;
			_app_exit_callback();
			if (fLastAppDomainUnloaded)
			{
				eke();
			}
		}
	}
	
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal static unsafe  void CleanupOnFailure(LanguageSupport* __pLocalObject, Exception innerException)
	{
		try
		{
			bool fLastAppDomainUnloaded;
			
			// Mirrors the unload path so a failed load still undoes its increment of wv;
			// exceptions thrown here are passed to hhl together with the original one.
			fLastAppDomainUnloaded = Interlocked.Decrement(ref wv) == 0;
			InvokeAppExitCallback();
			if (fLastAppDomainUnloaded)
			{
				eke();
			}
		}
		catch (Exception pException)
		{
			hhl(innerException, pException);
		}
		catch
		{
			hhl(innerException, null);
		}
	}
	
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal static unsafe  void InitializeModule(LanguageSupport* pThis)
	{
		bool fCrossAppInteraction;
		
		fCrossAppInteraction = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			// The handle holds the most recent step's message; later steps overwrite it, and the
			// catch blocks below read it back through GetHandleMessage.
			SetHandleMessage((h*)pThis, "The C++ module failed to load.\n");
			
			// The increment runs inside a finally block so that it cannot be cut off by an
			// asynchronous abort between the increment and setting the flag.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				// Counter and flag change together: cleanup below decrements wv only when this
				// increment has certainly happened, keeping the count balanced.
				Interlocked.Increment(ref wv);
				fCrossAppInteraction = true;
			}
			
			ekb(pThis);
		}
		catch (Exception pException)
		{
			// If the failure came before the increment, skipping cleanup avoids decrementing wv
			// below the number of successful loads.
			if (fCrossAppInteraction)
			{
				CleanupOnFailure(pThis, pException);
			}
			hhj(GetHandleMessage((h*)pThis), pException);
		}
		catch
		{
			if (fCrossAppInteraction)
			{
				CleanupOnFailure(pThis, null);
			}
			hhj(GetHandleMessage((h*)pThis), null);
		}
	}
	
	internal static unsafe LanguageSupport* ConstructLanguageSupport(LanguageSupport* languageSupport)
	{
		AllocateHandle((h*)languageSupport);
		return languageSupport;
	}
	
	internal static unsafe void DestructLanguageSupport(LanguageSupport* languageSupport)
	{
		FreeHandle((h*)languageSupport);
	}
	
	[DebuggerStepThrough]
	internal static unsafe h* AllocateHandle(h* handle)
	{
		// The handle is allocated with a null target; its value is stored as a 32-bit int in the
		// first field, so this layout assumes 32-bit pointers.
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)handle = (int)value;
		return handle;
	}
	
	[DebuggerStepThrough]
	internal static unsafe void FreeHandle(h* handle)
	{
		// Frees the handle and zeroes the slot; calling this again on the zeroed slot would
		// convert 0 to a GCHandle, which is not a valid handle.
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Free();
		*(int*)handle = 0;
	}
	
	[DebuggerStepThrough]
	internal static unsafe h* SetHandleMessage(h* handle, string message)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Target = message;
		return handle;
	}
	
	internal static unsafe string GetHandleMessage(h* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (string)gcHandle.Target;
	}
	
	internal static unsafe void RegisterAppDomainExitHandler()
	{
		_atexit_m_appdomain((delegate*<void>)(&ekr));
	}
	
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnsureProcessInitialized()
	{
		// ekp is checked again after eko, so the result reflects whether eko actually succeeded.
		if (!ekp())
		{
			eko();
		}
		return ekp();
	}
	
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_m()
	{
		int result = 0;
		// Returns 0 and leaves the table unallocated when process initialization cannot be
		// confirmed.
		if (EnsureProcessInitialized())
		{
			// 128 bytes hold 32 four-byte entries, matching the size of 32 recorded below; begin
			// and end start equal, so the list starts empty.
			IntPtr table = Marshal.AllocHGlobal(128);
			xf = (delegate*<void>*)_encode_pointer(table.ToPointer());
			xg = xf;
			xe = 32u;
			result = 1;
		}
		return result;
	}
	
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_app_domain()
	{
		if (EnsureProcessInitialized())
		{
			IntPtr table = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(table.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		// Unlike _initatexit_m, this reports 1 even when EnsureProcessInitialized fails and no
		// table is allocated.
		return 1;
	}
	
	[DebuggerStepThrough]
	internal static unsafe ValueType GetHandleValue(l* slot)
	{
		uint value = (uint)(*(int*)slot);
		// A zero slot yields null instead of a boxed GCHandle, so callers must handle an empty
		// result.
		if (value != 0u)
		{
			return GCHandle.FromIntPtr(new IntPtr(value));
		}
		return null;
	}
	
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}
	
	[DebuggerStepThrough]
	internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		// The pointer value is treated as a metadata token of this module and resolved to callable
		// code.
		RuntimeMethodHandle method = GetThisModuleHandle().ResolveMethodHandle((int)(void*)methodToken);
		IntPtr pointer = method.GetFunctionPointer();
		return (delegate*<void*>)pointer.ToPointer();
	}
	
	internal static unsafe void InitializeStatic01()
	{
		yj = elc();
	}
	
	internal static unsafe void InitializeStatic02()
	{
		yh = eld();
	}
	
	internal static unsafe void InitializeStatic03()
	{
		yf = ele();
	}
	
	internal static unsafe void InitializeStatic04()
	{
		yd = elf();
	}
	
	internal static unsafe void InitializeStatic05()
	{
		yb = elg();
	}
	
	internal static unsafe void InitializeStatic06()
	{
		xz = elh();
	}
	
	internal static unsafe void InitializeStatic07()
	{
		xx = eli();
	}
	
	internal static unsafe void InitializeStatic08()
	{
		xv = elj();
	}
	
	internal static unsafe void InitializeStatic09()
	{
		xt = elk();
	}
	
	internal static unsafe void InitializeStatic10()
	{
		xr = ell();
	}
	
	internal static unsafe void InitializeStatic11()
	{
		xp = elm();
	}
	
	internal static unsafe void InitializeStatic12()
	{
		xn = eln();
	}
	
	internal static unsafe void InitializeStatic13()
	{
		xl = elo();
	}
	
	internal static unsafe void InitializeStatic14()
	{
		xj = elp();
	}
	
	internal static unsafe void InitializeStatic15()
	{
		xh = elq();
	}
	
	internal static unsafe int ProjectExplorerAssign(aCProjectExplorer* explorer, aCProjectExplorer* a_Source)
	{
		return 1;
	}
	
	/// <summary>
	/// Only drops the managed targets; the GCHandles stay allocated and are released separately by
	/// the Free*Root methods.
	/// </summary>
	internal static unsafe void ProjectExplorerClear(aCProjectExplorer* explorer)
	{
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
		his((bCString*)((nint)explorer + 36));
		his((bCString*)((nint)explorer + 40));
		his((bCString*)((nint)explorer + 44));
		his((bCString*)((nint)explorer + 48));
	}
	
	internal static unsafe void ProjectExplorerDestroy(aCProjectExplorer* explorer)
	{
		// The panel is removed from the parent before the handles are cleared, while both targets
		// are still reachable.
		GCHandle panelHandle = (GCHandle)new IntPtr(*(int*)((nint)explorer + 20));
		Panel panel = (Panel)panelHandle.Target;
		GCHandle parentHandle = (GCHandle)new IntPtr(*(int*)((nint)explorer + 24));
		((Control)parentHandle.Target).Controls.Remove(panel);
		ProjectExplorerClear(explorer);
	}
	
	internal static unsafe int ProjectExplorerCreate(aCProjectExplorer* explorer, Panel a_pParentControl)
	{
		// Each handle slot must already hold an allocated GCHandle; only the targets are assigned
		// here.
		GCHandle parentHandle = (GCHandle)new IntPtr(*(int*)((nint)explorer + 24));
		parentHandle.Target = a_pParentControl;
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
		// eng runs after the image list exists and before the tree item is created, which receives
		// the list afterwards.
		eng(explorer);
		GCHandle menuHandle = (GCHandle)new IntPtr(*(int*)((nint)explorer + 12));
		menuHandle.Target = new aCDelegateMenuItemFunctor(explorer);
		GCHandle treeHandle = (GCHandle)new IntPtr(*(int*)((nint)explorer + 16));
		treeHandle.Target = new aCDelegateTreeItem(explorer);
		((Control)panelHandle.Target).Controls.Add(((aCDelegateTreeItem)treeHandle.Target).m_pNetTreeView);
		((aCDelegateTreeItem)treeHandle.Target).AttachMenu((aCDelegateMenuItemFunctor)menuHandle.Target);
		((aCDelegateTreeItem)treeHandle.Target).m_pNetTreeView.ImageList = (ImageList)imageListHandle.Target;
		((Control)panelHandle.Target).ResumeLayout(true);
		// enm runs last, after the tree view is attached to the panel and has its menu and image
		// list.
		enm(explorer);
		return 1;
	}
	
	internal static unsafe void ProjectExplorerRefresh(aCProjectExplorer* explorer)
	{
		GCHandle treeHandle = (GCHandle)new IntPtr(*(int*)((nint)explorer + 16));
		TreeView treeView = ((aCDelegateTreeItem)treeHandle.Target).m_pNetTreeView;
		eno(explorer, treeView.Nodes);
	}
	
	[DebuggerStepThrough]
	internal static unsafe void FreeImageListRoot(fs* root)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)root);
		gcHandle.Free();
		*(int*)root = 0;
	}
	
	internal static unsafe ImageList GetImageList(fs* root)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)root);
		return (ImageList)gcHandle.Target;
	}
	
	[DebuggerStepThrough]
	internal static unsafe void FreeSecondRoot(ft* root)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)root);
		gcHandle.Free();
		*(int*)root = 0;
	}
	
	[DebuggerStepThrough]
	internal static unsafe void FreeMenuFunctorRoot(fu* root)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)root);
		gcHandle.Free();
		*(int*)root = 0;
	}
	
	[DebuggerStepThrough]
	internal static unsafe void FreeTreeItemRoot(fv* root)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)root);
		gcHandle.Free();
		*(int*)root = 0;
	}
	
	[DebuggerStepThrough]
	internal static unsafe void FreePanelRoot(fw* root)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)root);
		gcHandle.Free();
		*(int*)root = 0;
	}
	
	[DebuggerStepThrough]
	internal static unsafe void FreeParentRoot(fx* root)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)root);
		gcHandle.Free();
		*(int*)root = 0;
	}
	
	internal static unsafe void InitializeStatic16()
	{
		acz = enw();
	}
	
	internal static unsafe void InitializeStatic17()
	{
		acx = enx();
	}
	
	internal static unsafe int g_MessageBox(void* pWindow, sbyte* pcText, sbyte* pcCaption, uint u32Style)
	{
		return MessageBoxA((HWND__*)pWindow, pcText, pcCaption, u32Style);
	}
	
	internal static unsafe void TemplateColumnClear(aCTemplateColumn* column)
	{
		aCTemplateColumn* items = (aCTemplateColumn*)((nint)column + 12);
		eox((gg*)items);
		ArrayFree((gf*)items);
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)((nint)column + 32));
		gcHandle.Target = null;
		*(int*)((nint)column + 36) = 0;
		his((bCString*)((nint)column + 24));
		his((bCString*)((nint)column + 28));
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TemplateColumnHasValue(aCTemplateColumn* column)
	{
		// The value at offset 36 is the flag, reset to zero by TemplateColumnClear.
		return *(int*)((nint)column + 36) != 0;
	}
	
	[DebuggerStepThrough]
	internal static unsafe void FreeTemplateColumnRoot(ge* root)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)root);
		gcHandle.Free();
		*(int*)root = 0;
	}
	
	internal static unsafe void StringArrayAdd(ak* array, bCString* a_Element)
	{
		epa(array, a_Element);
	}
	
	internal static unsafe ak* StringArrayConstruct(ak* array)
	{
		*(int*)array = 0;
		*(int*)((nint)array + 4) = 0;
		*(int*)((nint)array + 8) = 0;
		return array;
	}
	
	internal static unsafe void StringArrayDestruct(ak* array)
	{
		StringArrayDestroy(array);
	}
	
	/// <summary>
	/// Shrinking releases each string past the new count and refills those slots through epf;
	/// growing only reserves space first.
	/// </summary>
	internal static unsafe void StringArraySetCount(ak* array, int a_iCount, int a_iGrow)
	{
		StringArrayReserve(array, a_iCount, a_iGrow);
		int count = *(int*)((nint)array + 4);
		if (a_iCount < count)
		{
			// Elements are 4 bytes each, so with a data pointer of 1000 and a_iCount 2, the first
			// removed element is at 1008.
			bCString* element = (bCString*)(a_iCount * 4 + *(int*)array);
			for (int remaining = count - a_iCount; remaining != 0; remaining--)
			{
				hho(element);
				element = (bCString*)((nint)element + 4);
			}
			epf((bCString*)(a_iCount * 4 + *(int*)array), *(int*)((nint)array + 4) - a_iCount);
		}
		*(int*)((nint)array + 4) = a_iCount;
	}
	
	internal static unsafe void ArrayFree(gf* array)
	{
		if (array != null)
		{
			uint data = (uint)(*(int*)array);
			if (data != 0u)
			{
				hht(hhu(), data);
				*(int*)array = 0;
				*(int*)((nint)array + 4) = 0;
				*(int*)((nint)array + 8) = 0;
			}
		}
	}
	
	internal static unsafe void StringArrayReserve(ak* array, int a_iCapacity, int a_iGrow)
	{
		// A requested capacity of zero never reallocates, even when the array is empty.
		if (a_iCapacity != 0)
		{
			int capacity = *(int*)((nint)array + 8);
			if (capacity < a_iCapacity)
			{
				// A positive a_iGrow is used as given; zero means one eighth of the current
				// capacity, clamped to 8 through 1024; a negative value adds nothing extra.
				int grow = 0;
				if (a_iGrow > 0)
				{
					grow = a_iGrow;
				}
				else if (a_iGrow == 0)
				{
					// Example: capacity 40 gives 5, raised to 8; a request for 41 then allocates
					// 49 slots.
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
				int newCapacity = grow + a_iCapacity;
				void* data = hjs(hhu(), *(int*)array, (uint)(newCapacity << 2));
				*(int*)array = (int)data;
				// Only the newly added slots from the old capacity to the end are set up by epf;
				// existing elements keep their contents.
				epf((bCString*)(*(int*)((nint)array + 8) * 4 + (nint)data), newCapacity - capacity);
				*(int*)((nint)array + 8) = newCapacity;
			}
		}
	}
	
	internal static unsafe void StringArrayDestroy(ak* array)
	{
		uint data = (uint)(*(int*)array);
		if (data != 0u)
		{
			bCString* element = (bCString*)data;
			// Every slot up to the capacity is released, not just up to the count, since reserve
			// and shrink leave all slots set up.
			for (int remaining = *(int*)((nint)array + 8); remaining != 0; remaining--)
			{
				hho(element);
				element = (bCString*)((nint)element + 4);
			}
			hht(hhu(), *(int*)array);
			*(int*)array = 0;
			*(int*)((nint)array + 4) = 0;
			*(int*)((nint)array + 8) = 0;
		}
	}
	
	internal static unsafe int StringListCount(aq* list)
	{
		return *(int*)((nint)list + 4);
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StringListIsEmpty(aq* list)
	{
		return *(int*)((nint)list + 4) == 0;
	}
	
	internal static unsafe bCString* StringListData(aq* list)
	{
		return (bCString*)(*(int*)list);
	}
	
	internal static unsafe void @delete(void* pointer, void* place)
	{
	}
	
	internal static unsafe void TemplateListClear(aCTemplateList* list)
	{
		aCTemplateList* items = (aCTemplateList*)((nint)list + 12);
		eqd((go*)items);
		ListFree((gn*)items);
		*(int*)((nint)list + 24) = 0;
	}
	
	internal static unsafe int TemplateListCreate(aCTemplateList* list)
	{
		return 1;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StringListContains(aq* list, bCString* a_Element)
	{
		return StringListIndexOf(list, a_Element) != -1;
	}
	
	internal static unsafe bCString* StringListAt(aq* list, int a_iIndex)
	{
		return (bCString*)(a_iIndex * 4 + *(int*)list);
	}
	
	internal static unsafe int StringListIndexOf(aq* list, bCString* a_Element)
	{
		// Scans from the last element back to the first, so with duplicates the highest index is
		// returned; an empty list gives -1.
		uint index = (uint)(*(int*)((nint)list + 4));
		while (index != 0u)
		{
			index--;
			if (hiq(a_Element, (bCString*)((int)(index * 4u) + *(int*)list)))
			{
				return (int)index;
			}
		}
		return -1;
	}
	
	internal static unsafe void ListFree(gn* list)
	{
		if (list != null)
		{
			uint data = (uint)(*(int*)list);
			if (data != 0u)
			{
				hht(hhu(), data);
				*(int*)list = 0;
				*(int*)((nint)list + 4) = 0;
				*(int*)((nint)list + 8) = 0;
			}
		}
	}
	
	internal static unsafe void ListRemoveAt(gn* list, int a_iIndex)
	{
		int count = *(int*)((nint)list + 4);
		// An unsigned compare rejects both negative indexes and ones past the count; out-of-range
		// input changes nothing.
		if ((uint)a_iIndex < (uint)count)
		{
			int tail = count - a_iIndex - 1;
			if (tail > 0)
			{
				int target = a_iIndex * 4 + *(int*)list;
				// Later pointers move down one slot; the vacated last slot is not cleared, only
				// the count shrinks.
				memmove((void*)target, (void*)(target + 4), (uint)(tail << 2));
			}
			*(int*)((nint)list + 4) = *(int*)((nint)list + 4) - 1;
		}
	}
	
	internal static unsafe void DestroyAccessorCreator(hp* __pLocalObject)
	{
		hmf((bCAccessorCreator*)(__pLocalObject));
	}
	
	internal static void InitializeStatic18()
	{
		afe = esd();
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe  bool EntityFlagsTestBit27(eSEntityFlags* __pLocalObject)
	{
		// Bit 0 of agh guards a one-time initialization of the mask; if the store throws, the bit
		// is cleared so the next call retries.
		if ((agh & 1u) == 0u)
		{
			agh |= 1u;
			bool fComplete;
			
			fComplete = false;
			try
			{
				// The mask is bit 27, matching the method name; the flag test reads only the first
				// 32-bit word of the flags.
				agi = 134217728;
				fComplete = true;
			}
			finally
			{
				if (!fComplete)
				{
					agh &= 4294967294u;
				}
			}
		}
		return ((*(int*)__pLocalObject) & (int)agi) != 0;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe  bool EntityFlagsTestBit28(eSEntityFlags* __pLocalObject)
	{
		if ((agj & 1u) == 0u)
		{
			agj |= 1u;
			bool fComplete;
			
			fComplete = false;
			try
			{
				// The mask is bit 28.
				agk = 268435456;
				fComplete = true;
			}
			finally
			{
				if (!fComplete)
				{
					agj &= 4294967294u;
				}
			}
		}
		return ((*(int*)__pLocalObject) & (int)agk) != 0;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe  bool EntityFlagsTestBit13(eSEntityFlags* __pLocalObject)
	{
		if ((agl & 1u) == 0u)
		{
			agl |= 1u;
			bool fComplete;
			
			fComplete = false;
			try
			{
				// The mask is bit 13.
				agm = 8192;
				fComplete = true;
			}
			finally
			{
				if (!fComplete)
				{
					agl &= 4294967294u;
				}
			}
		}
		return ((*(int*)__pLocalObject) & (int)agm) != 0;
	}
	
	internal static unsafe  void DestroyAnimationResourceString(bCAnimationResourceString* __pLocalObject)
	{
		hho((bCString*)(__pLocalObject));
	}
	
	internal static unsafe  void DestroyMeshResourceString(bCMeshResourceString* __pLocalObject)
	{
		hho((bCString*)(__pLocalObject));
	}
	
	internal static unsafe  void DestroyScriptString(bCScriptString* __pLocalObject)
	{
		hho((bCString*)(__pLocalObject));
	}
	
	internal static unsafe  void DestroyAnimationAccessor(jh* __pLocalObject)
	{
		hrs((bCAccessorProperty*)(__pLocalObject));
	}
	
	internal static unsafe  void DestroyMeshAccessor(ji* __pLocalObject)
	{
		hrs((bCAccessorProperty*)(__pLocalObject));
	}
	
	internal static unsafe  void DestroyScriptAccessor(jj* __pLocalObject)
	{
		hrs((bCAccessorProperty*)(__pLocalObject));
	}
	
	internal static unsafe  void DestroyFourthAccessor(jk* __pLocalObject)
	{
		hrs((bCAccessorProperty*)(__pLocalObject));
	}
	
	internal static unsafe void InitializeStatic19()
	{
		akx = etj();
	}
	
	internal static unsafe void InitializeStatic20()
	{
		akv = euc();
	}
	
	internal static unsafe void InitializeStatic21()
	{
		akk = eug();
	}
	
	internal static unsafe void InitializeStatic22()
	{
		akd = eud();
	}
	
	internal static unsafe void InitializeStatic23()
	{
		ajy = etk();
	}
	
	internal static unsafe void InitializeStatic24()
	{
		ajr = eth();
	}
	
	internal static unsafe void InitializeStatic25()
	{
		ajp = eti();
	}
	
	internal static unsafe void InitializeStatic26()
	{
		ajn = etm();
	}
	
	internal static unsafe void InitializeStatic27()
	{
		ajl = eto();
	}
	
	internal static unsafe void InitializeStatic28()
	{
		ajj = etq();
	}
	
	internal static unsafe void InitializeStatic29()
	{
		ajh = ets();
	}
	
	internal static unsafe void InitializeStatic30()
	{
		ajf = ett();
	}
	
	internal static unsafe void InitializeStatic31()
	{
		ajd = etu();
	}
	
	internal static unsafe void InitializeStatic32()
	{
		ajb = etv();
	}
	
	internal static unsafe void InitializeStatic33()
	{
		aiz = etw();
	}
	
	internal static unsafe void InitializeStatic34()
	{
		aix = etx();
	}
	
	internal static unsafe void InitializeStatic35()
	{
		aiv = ety();
	}
	
	internal static unsafe void InitializeStatic36()
	{
		ait = etz();
	}
	
	internal static unsafe void InitializeStatic37()
	{
		air = eua();
	}
	
	internal static unsafe void InitializeStatic38()
	{
		aip = eub();
	}
	
	internal static unsafe void InitializeStatic39()
	{
		ain = eue();
	}
	
	internal static unsafe void InitializeStatic40()
	{
		ail = euf();
	}
	
	internal static unsafe void InitializeStatic41()
	{
		aij = euh();
	}
}
