/*
 * Low-level helpers over raw engine memory: two families of growable arrays, accessors for
 * property types and object refs, the editor admin component, and the editor main app's hooks into
 * its managed main form. The int-sized arrays keep a 12-byte header of buffer pointer, count and
 * capacity at offsets 0, 4 and 8. They grow through a Reserve step that constructs new slots
 * before SetCount or Add moves the count. The small arrays keep a ushort capacity at 0, a ushort
 * count at 2 and the buffer at 4, and SmallArrayGrow runs before an element is written. All
 * buffers come from and go back to the memory admin through ReallocMemory and FreeMemory, with
 * pointers held in 4-byte int fields. The editor paths reach the managed aCFormMainApp by turning
 * the stored m_hFormMainApp value back into a GCHandle, so that handle has to be valid whenever
 * they run.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Genome;

internal partial class Module1
{
    /// <summary>
    /// A null header is ignored. Only when the buffer word at offset 0 is non-zero is it returned
    /// to the memory admin and all three header words zeroed; a header with no buffer keeps its
    /// count and capacity words as they were.
    /// </summary>
    internal static unsafe void ReleaseArray(ku* a)
    {
        if (a != null)
        {
            uint buffer = (uint)(*(int*)a);
            if (0u != buffer)
            {
                FreeMemory(GetMemoryAdmin(), buffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    /// <summary>
    /// Writes the 4-byte value at offset 8 to the stream as an entity proxy.
    /// </summary>
    internal static unsafe void Write(ky* a, bCOStream* a_Stream)
    {
        StreamWriteEntityProxy(a_Stream, *(int*)((nint)a + 8));
    }

    /// <summary>
    /// Reads offset 8 as the object-ref pointer; nothing is checked or copied.
    /// </summary>
    internal static unsafe bCObjectRefBase* GetObjectRef(kz* a)
    {
        return (bCObjectRefBase*)*(int*)((nint)a + 8);
    }

    /// <summary>
    /// Both eyg and eyh return the shared pointer from GetTemplateClassName, not a string of their
    /// own.
    /// </summary>
    internal static unsafe bCString* eyg(kz* a)
    {
        return GetTemplateClassName();
    }

    internal static unsafe bCString* eyh(kz* a)
    {
        return GetTemplateClassName();
    }

    /// <summary>
    /// The property object type is a pointer at offset 12; GetTypeClassName below reads the same
    /// word and passes it on.
    /// </summary>
    internal static unsafe bCPropertyObjectTypeBase* GetPropertyObjectType(kz* a)
    {
        return (bCPropertyObjectTypeBase*)*(int*)((nint)a + 12);
    }

    internal static unsafe bCString* GetTypeClassName(kz* a)
    {
        return PropertyObjectTypeGetClassName(*(int*)((nint)a + 12));
    }

    internal static unsafe void eyl(kz* a)
    {
    }

    /// <summary>
    /// Runs only the object-ref base destructor on the pointer; no memory is freed here.
    /// </summary>
    internal static unsafe void DestroyMyDummyClass(aCMyDummyClass* a)
    {
        ObjectRefBaseDestruct((bCObjectRefBase*)a);
    }

    internal static unsafe bCString* ezc(la* a)
    {
        return GetTemplateClassName();
    }

    internal static unsafe bCString* ezd(la* a)
    {
        return GetTemplateClassName();
    }

    /// <summary>
    /// Returns the address a+24 itself, so the factory lies inside the object rather than being a
    /// pointer read from it.
    /// </summary>
    internal static unsafe bCPropertyObjectFactory* GetFactory(la* a)
    {
        return (bCPropertyObjectFactory*)((nint)a + 24);
    }

    internal static unsafe bCString* GetClassName(lb* a)
    {
        return GetTemplateClassName();
    }

    /// <summary>
    /// Returns the pointer stored at offset 28, while GetPropertyObjectType of this layout reads
    /// offset 24.
    /// </summary>
    internal static unsafe void* ezm(lb* a)
    {
        return (void*)*(int*)((nint)a + 28);
    }

    internal static unsafe bCPropertyObjectTypeBase* GetPropertyObjectType(lb* a)
    {
        return (bCPropertyObjectTypeBase*)*(int*)((nint)a + 24);
    }

    /// <summary>
    /// Always 12, whatever the object holds.
    /// </summary>
    internal static unsafe uint ezo(lb* a)
    {
        return 12u;
    }

    /// <summary>
    /// Returns true when the word at offset 32 is non-zero: 0 gives false, 5 gives true. The U1
    /// marshaling hands it over as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ezq(lb* a)
    {
        int result;
        if (0 == *(int*)((nint)a + 32))
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// The base part is destructed first. The owning object type is then read from offset 24 and
    /// asked to release this property type, so that word has to outlive the base destructor.
    /// </summary>
    internal static unsafe void DestroyPropertyType(lb* a)
    {
        PropertyTypeBaseDestruct((bCPropertyTypeBase*)a);
        PropertyObjectTypeReleasePropertyType(*(int*)((nint)a + 24), (bCPropertyTypeBase*)a);
    }

    /// <summary>
    /// Read and Write only forward to the bCPropertyTypeBase versions; the returned ushort comes
    /// from the base Read.
    /// </summary>
    internal static unsafe ushort Read(lb* a, bCIStream* a_Stream)
    {
        return Read((bCPropertyTypeBase*)a, a_Stream);
    }

    internal static unsafe void Write(lb* a, bCOStream* a_Stream)
    {
        Write((bCPropertyTypeBase*)a, a_Stream);
    }

    /// <summary>
    /// Same release as the ku overload: nothing happens for null or for a header without a buffer.
    /// </summary>
    internal static unsafe void ReleaseArray(au* a)
    {
        if (a != null)
        {
            uint buffer = (uint)(*(int*)a);
            if (0u != buffer)
            {
                FreeMemory(GetMemoryAdmin(), buffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    // the class words that new object bases start with; the engine's values, zero here
    internal static int ave, avd, avc;

    /// <summary>
    /// Each InitClassWord overload stores its own class word (ave, avd or avc) at offset 4 and
    /// reports 1; the CopyFrom overloads take offset 4 from the source instead.
    /// </summary>
    internal static unsafe int InitClassWord(jq* a)
    {
        *(int*)((nint)a + 4) = ave;
        return 1;
    }

    internal static unsafe int CopyFrom(jq* a, bCObjectBase* a_Source)
    {
        *(int*)((nint)a + 4) = *(int*)((nint)a_Source + 4);
        return 1;
    }

    internal static unsafe int InitClassWord(jr* a)
    {
        *(int*)((nint)a + 4) = avd;
        return 1;
    }

    internal static unsafe int CopyFrom(jr* a, bCObjectBase* a_Source)
    {
        *(int*)((nint)a + 4) = *(int*)((nint)a_Source + 4);
        return 1;
    }

    internal static unsafe int InitClassWord(lh* a)
    {
        *(int*)((nint)a + 4) = avc;
        return 1;
    }

    internal static unsafe int CopyFrom(lh* a, bCObjectBase* a_Source)
    {
        *(int*)((nint)a + 4) = *(int*)((nint)a_Source + 4);
        return 1;
    }

    internal static unsafe void fce(eCEditorAdmin* a)
    {
    }

    /// <summary>
    /// Reports success without copying anything from a_Source.
    /// </summary>
    internal static unsafe int CopyFrom(eCEditorAdmin* a, bCObjectBase* a_Source)
    {
        return 1;
    }

    /// <summary>
    /// The main form is reached only when m_bActive is exactly 1, by turning m_hFormMainApp back
    /// into a GCHandle. A zero or any other value skips the render event.
    /// </summary>
    internal static unsafe void EditorAdminRenderViews(eCEditorAdmin* a)
    {
        if (1 == a->m_bActive)
        {
            ((aCFormMainApp)GCHandle.FromIntPtr(new IntPtr(GetEditorMainApp()->m_hFormMainApp)).Target).DoRenderViewsEvent();
        }
    }

    /// <summary>
    /// Same gate as EditorAdminRenderViews, raising the alpha-view render event instead.
    /// </summary>
    internal static unsafe void EditorAdminRenderAlphaViews(eCEditorAdmin* a)
    {
        if (1 == a->m_bActive)
        {
            ((aCFormMainApp)GCHandle.FromIntPtr(new IntPtr(GetEditorMainApp()->m_hFormMainApp)).Target).DoRenderAlphaViewsEvent();
        }
    }

    internal static unsafe void EditorAdminShutdown(eCEditorAdmin* a)
    {
        // Clearing the flag first makes both render methods skip the form from here on, before the
        // component itself shuts down.
        a->m_bActive = 0;
        EngineComponentShutdown((eCEngineComponentBase*)a);
    }

    /// <summary>
    /// Always returns 1, whatever EngineComponentInitialize did.
    /// </summary>
    internal static unsafe int EditorAdminInitialize(eCEditorAdmin* a)
    {
        EngineComponentInitialize((eCEngineComponentBase*)a);
        return 1;
    }

    /// <summary>
    /// Unlike the render methods, this one does not check m_bActive before raising the event.
    /// </summary>
    internal static unsafe void EditorAdminAppInitialized(eCEditorAdmin* a)
    {
        ((aCFormMainApp)GCHandle.FromIntPtr(new IntPtr(GetEditorMainApp()->m_hFormMainApp)).Target).DoAppInitializedEvent();
    }

    /// <summary>
    /// The version reported here is the one Write puts at the head of the stream.
    /// </summary>
    internal static unsafe ushort GetVersion(eCEditorAdmin* a)
    {
        return 1;
    }

    internal static unsafe int Write(eCEditorAdmin* a, bCOStream* a_Stream)
    {
        // Writes only the version word 1, matching GetVersion; no other state of the admin goes to
        // the stream.
        StreamWrite(a_Stream, (ushort)1);
        return 1;
    }

    /// <summary>
    /// ll, lm and ln repeat the kz, la and lb accessors with the same offsets: 8 and 12 here, then
    /// 24, 28 and 32 below.
    /// </summary>
    internal static unsafe void Write(lk* a, bCOStream* a_Stream)
    {
        StreamWriteEntityProxy(a_Stream, *(int*)((nint)a + 8));
    }

    internal static unsafe bCObjectRefBase* GetObjectRef(ll* a)
    {
        return (bCObjectRefBase*)*(int*)((nint)a + 8);
    }

    internal static unsafe bCString* fda(ll* a)
    {
        return GetTemplateClassName();
    }

    internal static unsafe bCString* fdb(ll* a)
    {
        return GetTemplateClassName();
    }

    internal static unsafe bCPropertyObjectTypeBase* GetPropertyObjectType(ll* a)
    {
        return (bCPropertyObjectTypeBase*)*(int*)((nint)a + 12);
    }

    internal static unsafe bCString* GetTypeClassName(ll* a)
    {
        return PropertyObjectTypeGetClassName(*(int*)((nint)a + 12));
    }

    internal static unsafe void fdf(ll* a)
    {
    }

    internal static unsafe bCString* fdt(lm* a)
    {
        return GetTemplateClassName();
    }

    internal static unsafe bCString* fdu(lm* a)
    {
        return GetTemplateClassName();
    }

    /// <summary>
    /// Embedded factory at a+24, as for la.
    /// </summary>
    internal static unsafe bCPropertyObjectFactory* GetFactory(lm* a)
    {
        return (bCPropertyObjectFactory*)((nint)a + 24);
    }

    internal static unsafe bCString* GetClassName(ln* a)
    {
        return GetTemplateClassName();
    }

    internal static unsafe void* fed(ln* a)
    {
        return (void*)*(int*)((nint)a + 28);
    }

    internal static unsafe bCPropertyObjectTypeBase* GetPropertyObjectType(ln* a)
    {
        return (bCPropertyObjectTypeBase*)*(int*)((nint)a + 24);
    }

    /// <summary>
    /// Always 12.
    /// </summary>
    internal static unsafe uint fef(ln* a)
    {
        return 12u;
    }

    /// <summary>
    /// True when the word at offset 32 is non-zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool feh(ln* a)
    {
        int result;
        if (0 == *(int*)((nint)a + 32))
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// Same order as the lb overload: base destruct, then release through the object type at offset
    /// 24.
    /// </summary>
    internal static unsafe void DestroyPropertyType(ln* a)
    {
        PropertyTypeBaseDestruct((bCPropertyTypeBase*)a);
        PropertyObjectTypeReleasePropertyType(*(int*)((nint)a + 24), (bCPropertyTypeBase*)a);
    }

    internal static unsafe ushort Read(ln* a, bCIStream* a_Stream)
    {
        return Read((bCPropertyTypeBase*)a, a_Stream);
    }

    internal static unsafe void Write(ln* a, bCOStream* a_Stream)
    {
        Write((bCPropertyTypeBase*)a, a_Stream);
    }

    /// <summary>
    /// Makes the cursor visible again (ShowCursor with TRUE raises its display count) and lifts any
    /// clip rectangle (ClipCursor with null lets it move over the whole screen). a_enuErrorType and
    /// a_u32UserData are ignored, and true is always returned.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReleaseCursorOnError(int a_enuErrorType, uint a_u32UserData)
    {
        ShowCursor(1);
        ClipCursor(0);
        return true;
    }

    internal static unsafe void ffr(aCEditorMainApp* a)
    {
        ifl((eCApplication*)a);
    }

    /// <summary>
    /// Calls Destroy on the form, then reads the same m_hFormMainApp handle again and calls
    /// DisposeForm when its target is not null.
    /// </summary>
    internal static unsafe void MainAppDestroyForm(aCEditorMainApp* a)
    {
        ((aCFormMainApp)GCHandle.FromIntPtr(new IntPtr(a->m_hFormMainApp)).Target).Destroy();
        aCFormMainApp formMainApp = (aCFormMainApp)GCHandle.FromIntPtr(new IntPtr(a->m_hFormMainApp)).Target;
        if (formMainApp != null)
        {
            formMainApp.DisposeForm();
        }
    }

    /// <summary>
    /// Copies the 4-byte value at offset 4 of the create descriptor into offset 16 of the app and
    /// always reports true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MainAppOnCreateWindow(aCEditorMainApp* a, eCWindow.eSCreate* a_descCreate)
    {
        *(int*)((nint)a + 16) = *(int*)((nint)a_descCreate + 4);
        return true;
    }

    /// <summary>
    /// Shuts the application down when the byte at offset 48 is non-zero or when the application
    /// instance no longer reports running; otherwise it does nothing.
    /// </summary>
    internal static unsafe void ffy(aCEditorMainApp* a)
    {
        if (0 != *(byte*)((nint)a + 48) || !ApplicationIsRunning(ApplicationGetInstance()))
        {
            ApplicationShutdown((eCApplication*)a);
        }
    }

    /// <summary>
    /// iey runs on the app before the app's device is fetched and handed to iex.
    /// </summary>
    internal static unsafe void ffz(aCEditorMainApp* a)
    {
        iey((gCGameApp*)a);
        iex(GameAppGetDevice((gCGameApp*)a));
    }

    internal static unsafe void fgc(aCEditorMainApp* a)
    {
        ieq((eCApplication*)a);
    }

    /// <summary>
    /// Clears the device of the module returned by fgn, then runs ApplicationUpdate; the clear
    /// always comes first.
    /// </summary>
    internal static unsafe void fgd(aCEditorMainApp* a)
    {
        DeviceClear(ModuleGetDevice(fgn()), 7, 0u, 1f, 0u);
        ApplicationUpdate((eCApplication*)a);
    }

    internal static unsafe void fge(aCEditorMainApp* a)
    {
    }

    internal static unsafe void fgf(aCEditorMainApp* a)
    {
        ien((eCApplication*)a);
    }

    /// <summary>
    /// Always returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool fgh(aCEditorMainApp* a)
    {
        return true;
    }

    /// <summary>
    /// Frees the GCHandle stored in the root's first word and zeroes that word. After this,
    /// GetFormMainApp on the same root would pass a zero IntPtr to GCHandle.FromIntPtr, which
    /// throws InvalidOperationException.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeFormMainAppRoot(FormMainAppRoot* a)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
        handle.Free();
        *(int*)a = 0;
    }

    /// <summary>
    /// Converts the stored word back into the GCHandle and returns its target as aCFormMainApp.
    /// </summary>
    internal static unsafe aCFormMainApp GetFormMainApp(FormMainAppRoot* a)
    {
        return (aCFormMainApp)GCHandle.FromIntPtr(new IntPtr(*(int*)a)).Target;
    }

    /// <summary>
    /// Returns null when there is no editor main app or when its form handle's target is null;
    /// otherwise it returns that form's FormConfigAdmin.
    /// </summary>
    internal static unsafe aCFormConfigAdmin GetFormConfigAdmin()
    {
        aCFormMainApp formMainApp;
        if (GetEditorMainApp() == null)
        {
            formMainApp = null;
        }
        else
        {
            formMainApp = (aCFormMainApp)GCHandle.FromIntPtr(new IntPtr(GetEditorMainApp()->m_hFormMainApp)).Target;
        }
        if (null == formMainApp)
        {
            return null;
        }
        object form;
        if (GetEditorMainApp() == null)
        {
            form = null;
        }
        else
        {
            form = GCHandle.FromIntPtr(new IntPtr(GetEditorMainApp()->m_hFormMainApp)).Target;
        }
        return ((aCFormMainApp)form).FormConfigAdmin;
    }

    /// <summary>
    /// Runs the cleanup, then frees the memory only when bit 0 of a_uFlags is set.
    /// </summary>
    internal static unsafe void* DeletingDestructor(fn* a, uint a_uFlags)
    {
        ArrayFree(a);
        if ((a_uFlags & 1u) != 0u)
        {
            delete(a);
        }
        // a is returned even after delete, so with bit 0 set the result must not be dereferenced.
        return a;
    }

    /// <summary>
    /// Frees the buffer at offset 4 if there is one, then zeroes pointer, capacity and count in
    /// every case. ReleaseArray, by contrast, leaves a header without a buffer alone.
    /// </summary>
    internal static unsafe void SmallArrayFree(lx* a)
    {
        uint buffer = (uint)(*(int*)((nint)a + 4));
        if (0u != buffer)
        {
            FreeMemory(GetMemoryAdmin(), buffer);
        }
        *(int*)((nint)a + 4) = 0;
        *(short*)a = 0;
        *(short*)((nint)a + 2) = 0;
    }

    /// <summary>
    /// Grows first so that slot count lies inside the buffer, then fills the 32-byte slot field by
    /// field: a float at 0, vectors at 4 and 16 copy-constructed, an int at 28. With count 3, for
    /// example, the item lands in slot 3 at buffer+96, the count becomes 4, and 3 is returned as
    /// the new element's index.
    /// </summary>
    internal static unsafe ushort AddFoundPickElement(FoundPickElementSmallArray* a, aCPickingSupporter.aSFoundPickElement* a_Item)
    {
        SmallArrayGrow(a);
        aCPickingSupporter.aSFoundPickElement* pElement = (aCPickingSupporter.aSFoundPickElement*)(*(int*)((nint)a + 4) + *(ushort*)((nint)a + 2) * 32);
        *(float*)pElement = *(float*)a_Item;
        VectorCopyConstruct((bCVector*)((nint)pElement + 4), (bCVector*)((nint)a_Item + 4));
        VectorCopyConstruct((bCVector*)((nint)pElement + 16), (bCVector*)((nint)a_Item + 16));
        *(int*)((nint)pElement + 28) = *(int*)((nint)a_Item + 28);
        *(short*)((nint)a + 2) = (short)(*(ushort*)((nint)a + 2) + 1);
        return (ushort)(*(ushort*)((nint)a + 2) - 1);
    }

    /// <summary>
    /// Zeroes the three words of a 12-byte array header and returns a.
    /// </summary>
    internal static unsafe fn* Construct(fn* a)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        return a;
    }

    internal static unsafe void ArrayFree(fn* a)
    {
        ArrayFree((UntypedArray*)a);
    }

    /// <summary>
    /// Grows only when the count has reached the capacity. The step is 4 up to capacity 8, 16 from
    /// 9 to 64, and a quarter above 64, capped at 65534 when the sum would pass 65535. For example
    /// 0 becomes 4, 8 becomes 12, 12 becomes 28, 80 becomes 100, and 65532 becomes 65534. At 65534
    /// the cap gives no increase and nothing is reallocated. Elements here take 4 bytes
    /// (newCapacity &lt;&lt; 2).
    /// </summary>
    internal static unsafe void SmallArrayGrow(lx* a)
    {
        ushort capacity = *(ushort*)a;
        if (*(ushort*)((nint)a + 2) >= capacity)
        {
            int grow;
            if (capacity > 64)
            {
                grow = capacity >> 2;
            }
            else
            {
                if (capacity <= 8)
                {
                    grow = 4;
                }
                else
                {
                    grow = 16;
                }
            }
            ushort newCapacity;
            if (65535 < capacity + grow)
            {
                newCapacity = 65534;
            }
            else
            {
                newCapacity = (ushort)(grow + capacity);
            }
            if (newCapacity > *(ushort*)a)
            {
                *(short*)a = (short)newCapacity;
                *(int*)((nint)a + 4) = (int)ReallocMemory(GetMemoryAdmin(), *(int*)((nint)a + 4), (uint)newCapacity << 2);
            }
        }
    }

    /// <summary>
    /// Same growth steps as the lx overload, for 32-byte elements: 12 slots, for instance, take 384
    /// bytes.
    /// </summary>
    internal static unsafe void SmallArrayGrow(FoundPickElementSmallArray* a)
    {
        ushort capacity = *(ushort*)a;
        if (*(ushort*)((nint)a + 2) >= capacity)
        {
            int grow;
            if (capacity > 64)
            {
                grow = capacity >> 2;
            }
            else
            {
                if (capacity <= 8)
                {
                    grow = 4;
                }
                else
                {
                    grow = 16;
                }
            }
            ushort newCapacity;
            if (65535 < capacity + grow)
            {
                newCapacity = 65534;
            }
            else
            {
                newCapacity = (ushort)(grow + capacity);
            }
            if (newCapacity > *(ushort*)a)
            {
                *(short*)a = (short)newCapacity;
                *(int*)((nint)a + 4) = (int)ReallocMemory(GetMemoryAdmin(), *(int*)((nint)a + 4), (uint)newCapacity * 32u);
            }
        }
    }

    /// <summary>
    /// Makes the capacity at least one more than a non-zero count and never shrinks it, then sets
    /// the count; no element is written. For example, count 5 on capacity 4 gives capacity 6, a
    /// 192-byte buffer and count 5. Count 0 leaves buffer and capacity alone and only sets the
    /// count to 0.
    /// </summary>
    internal static unsafe void SmallArraySetCount(FoundPickElementSmallArray* a, ushort a_u16Count)
    {
        int size;
        if (a_u16Count != 0)
        {
            size = a_u16Count + 1;
        }
        else
        {
            size = 0;
        }
        ushort newCapacity = (ushort)size;
        if (newCapacity > *(ushort*)a)
        {
            *(short*)a = (short)newCapacity;
            *(int*)((nint)a + 4) = (int)ReallocMemory(GetMemoryAdmin(), *(int*)((nint)a + 4), (uint)newCapacity * 32u);
        }
        *(short*)((nint)a + 2) = (short)a_u16Count;
    }

    /// <summary>
    /// Same release as the other ReleaseArray overloads.
    /// </summary>
    internal static unsafe void ReleaseArray(EntityPointerArray* a)
    {
        if (a != null)
        {
            uint buffer = (uint)(*(int*)a);
            if (0u != buffer)
            {
                FreeMemory(GetMemoryAdmin(), buffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    /// <summary>
    /// Empty means the count word at offset 4 is zero; capacity and buffer are not looked at.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEntityArrayEmpty(EntityPointerList* a)
    {
        return (0 == *(int*)((nint)a + 4) ? 1 : 0) != 0;
    }

    internal static unsafe void ReleaseArray(mc* a)
    {
        if (a != null)
        {
            uint buffer = (uint)(*(int*)a);
            if (0u != buffer)
            {
                FreeMemory(GetMemoryAdmin(), buffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    /// <summary>
    /// The count word at offset 4, the same word IsEntityArrayEmpty tests.
    /// </summary>
    internal static unsafe int GetEntityCount(EntityPointerList* a)
    {
        return *(int*)((nint)a + 4);
    }

    /// <summary>
    /// Releases the buffer and resets the header; bit 0 of a_uFlags also deletes the object itself, as in
    /// a scalar deleting destructor. The pointer is returned either way.
    /// </summary>
    internal static unsafe void* DeletingDestructor(DynamicEntityPointerSmallArray* a, uint a_uFlags)
    {
        uint buffer = (uint)(*(int*)((nint)a + 4));
        if (0u != buffer)
        {
            FreeMemory(GetMemoryAdmin(), buffer);
        }
        *(int*)((nint)a + 4) = 0;
        *(short*)a = 0;
        *(short*)((nint)a + 2) = 0;
        if ((a_uFlags & 1u) != 0u)
        {
            delete(a);
        }
        return a;
    }

    /// <summary>
    /// Zeroes pointer, capacity and count of the small header; nothing is allocated until
    /// SmallArrayGrow or a set-count call runs.
    /// </summary>
    internal static unsafe DynamicEntityPointerSmallArray* Construct(DynamicEntityPointerSmallArray* a)
    {
        *(int*)((nint)a + 4) = 0;
        *(short*)a = 0;
        *(short*)((nint)a + 2) = 0;
        return a;
    }

    /// <summary>
    /// Same growth steps as the other 4-byte small arrays.
    /// </summary>
    internal static unsafe void SmallArrayGrow(DynamicEntityPointerSmallArray* a)
    {
        ushort capacity = *(ushort*)a;
        if (*(ushort*)((nint)a + 2) >= capacity)
        {
            int grow;
            if (capacity > 64)
            {
                grow = capacity >> 2;
            }
            else
            {
                if (capacity <= 8)
                {
                    grow = 4;
                }
                else
                {
                    grow = 16;
                }
            }
            ushort newCapacity;
            if (65535 < capacity + grow)
            {
                newCapacity = 65534;
            }
            else
            {
                newCapacity = (ushort)(grow + capacity);
            }
            if (newCapacity > *(ushort*)a)
            {
                *(short*)a = (short)newCapacity;
                *(int*)((nint)a + 4) = (int)ReallocMemory(GetMemoryAdmin(), *(int*)((nint)a + 4), (uint)newCapacity << 2);
            }
        }
    }

    internal static unsafe ushort SmallArrayCount(DynamicEntityPointerSmallArray* a)
    {
        return *(ushort*)((nint)a + 2);
    }

    /// <summary>
    /// Same steps as the DynamicEntityPointerSmallArray overload, applied to this int array.
    /// </summary>
    internal static unsafe void* DeletingDestructor(IntSmallArray* a, uint a_uFlags)
    {
        uint buffer = (uint)(*(int*)((nint)a + 4));
        if (0u != buffer)
        {
            FreeMemory(GetMemoryAdmin(), buffer);
        }
        *(int*)((nint)a + 4) = 0;
        *(short*)a = 0;
        *(short*)((nint)a + 2) = 0;
        if ((a_uFlags & 1u) != 0u)
        {
            delete(a);
        }
        return a;
    }

    /// <summary>
    /// Indexes the buffer word at offset 0 in 4-byte steps, with the index used as given: index 3
    /// gives buffer+12.
    /// </summary>
    internal static unsafe eCCollisionShape** GetCollisionShapeAt(CollisionShapePointerArray* a, int a_iIndex)
    {
        return (eCCollisionShape**)(*(int*)a + a_iIndex * 4);
    }

    internal static unsafe ushort SmallArrayCount(IntSmallArray* a)
    {
        return *(ushort*)((nint)a + 2);
    }

    /// <summary>
    /// The buffer sits at offset 4, and the index is cut to ushort first, so only its low 16 bits
    /// count: 65537 addresses element 1.
    /// </summary>
    internal static unsafe int* GetIntAt(IntSmallArray* a, int a_iIndex)
    {
        return (int*)(*(int*)((nint)a + 4) + (ushort)a_iIndex * 4);
    }

    /// <summary>
    /// Same growth steps, for 12-byte vectors: capacity 4 needs 48 bytes.
    /// </summary>
    internal static unsafe void SmallArrayGrow(VectorSmallArray* a)
    {
        ushort capacity = *(ushort*)a;
        if (*(ushort*)((nint)a + 2) >= capacity)
        {
            int grow;
            if (capacity > 64)
            {
                grow = capacity >> 2;
            }
            else
            {
                if (capacity <= 8)
                {
                    grow = 4;
                }
                else
                {
                    grow = 16;
                }
            }
            ushort newCapacity;
            if (65535 < capacity + grow)
            {
                newCapacity = 65534;
            }
            else
            {
                newCapacity = (ushort)(grow + capacity);
            }
            if (newCapacity > *(ushort*)a)
            {
                *(short*)a = (short)newCapacity;
                *(int*)((nint)a + 4) = (int)ReallocMemory(GetMemoryAdmin(), *(int*)((nint)a + 4), (uint)newCapacity * 12u);
            }
        }
    }

    internal static unsafe void SmallArrayFree(VectorSmallArray* a)
    {
        uint buffer = (uint)(*(int*)((nint)a + 4));
        if (0u != buffer)
        {
            FreeMemory(GetMemoryAdmin(), buffer);
        }
        *(int*)((nint)a + 4) = 0;
        *(short*)a = 0;
        *(short*)((nint)a + 2) = 0;
    }

    /// <summary>
    /// Runs the matrix destructor, then deletes the object when bit 0 of a_uFlags is set; a comes
    /// back either way.
    /// </summary>
    internal static unsafe void* DeletingDestructor(bCMatrix* a, uint a_uFlags)
    {
        MatrixDestruct(a);
        if ((a_uFlags & 1u) != 0u)
        {
            delete(a);
        }
        return a;
    }

    /// <summary>
    /// iGrow starts at -1 and becomes ~(-1) = 0 whenever the new count is non-zero, which is every
    /// case but an old count of -1. A value of 0 lets EntityProxyArrayReserve choose the growth.
    /// SetCount raises the count first, so the element goes into the last slot, count - 1.
    /// </summary>
    internal static unsafe void EntityProxyArrayAdd(EntityProxyArray* a, eCEntityProxy* a_Element)
    {
        int count = *(int*)((nint)a + 4) + 1;
        int iGrow = -1;
        if (count != 0)
        {
            iGrow = ~iGrow;
        }
        EntityProxyArraySetCount(a, count, iGrow);
        EntityProxyArraySetAt(a, *(int*)((nint)a + 4) - 1, a_Element);
    }

    internal static unsafe ushort SmallArrayCount(EntityPointerSmallArray* a)
    {
        return *(ushort*)((nint)a + 2);
    }

    /// <summary>
    /// Drops the count to 0 but keeps the buffer and capacity.
    /// </summary>
    internal static unsafe void SmallArrayRemoveAll(EntityPointerSmallArray* a)
    {
        *(short*)((nint)a + 2) = 0;
    }

    /// <summary>
    /// Shifts the elements after a_u16Ref down by one 4-byte slot, then lowers the count. For
    /// example, with count 5 and ref 1, 12 bytes (elements 2 to 4) move down one slot and the count
    /// becomes 4. An empty array is left as it is.
    /// </summary>
    internal static unsafe void SmallArrayRemoveAt(EntityPointerSmallArray* a, ushort a_u16Ref)
    {
        ushort count = *(ushort*)((nint)a + 2);
        if (0 != count)
        {
            int element = *(int*)((nint)a + 4) + a_u16Ref * 4;
            memmove(element, element + 4, ((uint)count - (uint)a_u16Ref) * 4u - 4u);
            *(short*)((nint)a + 2) = (short)(*(ushort*)((nint)a + 2) - 1);
        }
    }

    /// <summary>
    /// The index is cut to ushort; the buffer is at offset 4 with 4-byte slots.
    /// </summary>
    internal static unsafe eCEntity** GetEntityAt(EntityPointerSmallArray* a, int a_iIndex)
    {
        return (eCEntity**)(*(int*)((nint)a + 4) + (ushort)a_iIndex * 4);
    }

    internal static unsafe EntityPointerSmallArray* Construct(EntityPointerSmallArray* a)
    {
        *(int*)((nint)a + 4) = 0;
        *(short*)a = 0;
        *(short*)((nint)a + 2) = 0;
        return a;
    }

    internal static unsafe void SmallArrayRemoveAll(FloatSmallArray* a)
    {
        *(short*)((nint)a + 2) = 0;
    }

    /// <summary>
    /// Same removal as the entity overload; removing the last element moves 0 bytes, for example
    /// count 5 and ref 4.
    /// </summary>
    internal static unsafe void SmallArrayRemoveAt(FloatSmallArray* a, ushort a_u16Ref)
    {
        ushort count = *(ushort*)((nint)a + 2);
        if (0 != count)
        {
            int element = *(int*)((nint)a + 4) + a_u16Ref * 4;
            memmove(element, element + 4, ((uint)count - (uint)a_u16Ref) * 4u - 4u);
            *(short*)((nint)a + 2) = (short)(*(ushort*)((nint)a + 2) - 1);
        }
    }

    internal static unsafe float* GetFloatAt(FloatSmallArray* a, int a_iIndex)
    {
        return (float*)(*(int*)((nint)a + 4) + (ushort)a_iIndex * 4);
    }

    /// <summary>
    /// Same count rule as the pick-element SmallArraySetCount, for 4-byte pointers: count 7 on a
    /// smaller capacity gives capacity 8 and a 32-byte buffer.
    /// </summary>
    internal static unsafe void SmallArraySetCount(MatrixPointerSmallArray* a, ushort a_u16Count)
    {
        int size;
        if (a_u16Count != 0)
        {
            size = a_u16Count + 1;
        }
        else
        {
            size = 0;
        }
        ushort newCapacity = (ushort)size;
        if (newCapacity > *(ushort*)a)
        {
            *(short*)a = (short)newCapacity;
            *(int*)((nint)a + 4) = (int)ReallocMemory(GetMemoryAdmin(), *(int*)((nint)a + 4), (uint)newCapacity << 2);
        }
        *(short*)((nint)a + 2) = (short)a_u16Count;
    }

    internal static unsafe bCMatrix** GetMatrixAt(MatrixPointerSmallArray* a, int a_iIndex)
    {
        return (bCMatrix**)(*(int*)((nint)a + 4) + (ushort)a_iIndex * 4);
    }

    internal static unsafe void DestructArray(mj* a)
    {
        ArrayFree(a);
    }

    /// <summary>
    /// Raises the count by one through InsertTypeArraySetCount (iGrow is 0 except for an old count
    /// of -1, as in EntityProxyArrayAdd) and returns slot count - 1 without writing to it. For
    /// example, an old count of 2 becomes 3, and the returned slot is buffer+136.
    /// </summary>
    internal static unsafe aCInsertType* InsertTypeArrayAdd(InsertTypeArray* a)
    {
        int count = *(int*)((nint)a + 4) + 1;
        int iGrow = -1;
        if (count != 0)
        {
            iGrow = ~iGrow;
        }
        InsertTypeArraySetCount(a, count, iGrow);
        return (aCInsertType*)(*(int*)a + *(int*)((nint)a + 4) * 68 - 68);
    }

    internal static unsafe eCDynamicEntity** GetDynamicEntityAt(DynamicEntityPointerSmallArray* a, int a_iIndex)
    {
        return (eCDynamicEntity**)(*(int*)((nint)a + 4) + (ushort)a_iIndex * 4);
    }

    /// <summary>
    /// Destroys the array's contents, then gives the array object itself back to the memory admin;
    /// null is ignored.
    /// </summary>
    internal static unsafe void InsertTypeArrayDelete(InsertTypeArray* a_pObject)
    {
        if (a_pObject != null)
        {
            InsertTypeArrayDestroy(a_pObject);
            FreeMemory(GetMemoryAdmin(), a_pObject);
        }
    }

    /// <summary>
    /// Same growth steps as the other 4-byte small arrays.
    /// </summary>
    internal static unsafe void SmallArrayGrow(EntityPointerSmallArray* a)
    {
        ushort capacity = *(ushort*)a;
        if (*(ushort*)((nint)a + 2) >= capacity)
        {
            int grow;
            if (capacity > 64)
            {
                grow = capacity >> 2;
            }
            else
            {
                if (capacity <= 8)
                {
                    grow = 4;
                }
                else
                {
                    grow = 16;
                }
            }
            ushort newCapacity;
            if (65535 < capacity + grow)
            {
                newCapacity = 65534;
            }
            else
            {
                newCapacity = (ushort)(grow + capacity);
            }
            if (newCapacity > *(ushort*)a)
            {
                *(short*)a = (short)newCapacity;
                *(int*)((nint)a + 4) = (int)ReallocMemory(GetMemoryAdmin(), *(int*)((nint)a + 4), (uint)newCapacity << 2);
            }
        }
    }

    /// <summary>
    /// Same capacity-of-count-plus-one rule as the other SmallArraySetCount overloads, with 4-byte
    /// slots.
    /// </summary>
    internal static unsafe void SmallArraySetCount(EntityPointerSmallArray* a, ushort a_u16Count)
    {
        int size;
        if (a_u16Count != 0)
        {
            size = a_u16Count + 1;
        }
        else
        {
            size = 0;
        }
        ushort newCapacity = (ushort)size;
        if (newCapacity > *(ushort*)a)
        {
            *(short*)a = (short)newCapacity;
            *(int*)((nint)a + 4) = (int)ReallocMemory(GetMemoryAdmin(), *(int*)((nint)a + 4), (uint)newCapacity << 2);
        }
        *(short*)((nint)a + 2) = (short)a_u16Count;
    }

    internal static unsafe void SmallArrayGrow(FloatSmallArray* a)
    {
        ushort capacity = *(ushort*)a;
        if (*(ushort*)((nint)a + 2) >= capacity)
        {
            int grow;
            if (capacity > 64)
            {
                grow = capacity >> 2;
            }
            else
            {
                if (capacity <= 8)
                {
                    grow = 4;
                }
                else
                {
                    grow = 16;
                }
            }
            ushort newCapacity;
            if (65535 < capacity + grow)
            {
                newCapacity = 65534;
            }
            else
            {
                newCapacity = (ushort)(grow + capacity);
            }
            if (newCapacity > *(ushort*)a)
            {
                *(short*)a = (short)newCapacity;
                *(int*)((nint)a + 4) = (int)ReallocMemory(GetMemoryAdmin(), *(int*)((nint)a + 4), (uint)newCapacity << 2);
            }
        }
    }

    internal static unsafe void SmallArraySetCount(FloatSmallArray* a, ushort a_u16Count)
    {
        int size;
        if (a_u16Count != 0)
        {
            size = a_u16Count + 1;
        }
        else
        {
            size = 0;
        }
        ushort newCapacity = (ushort)size;
        if (newCapacity > *(ushort*)a)
        {
            *(short*)a = (short)newCapacity;
            *(int*)((nint)a + 4) = (int)ReallocMemory(GetMemoryAdmin(), *(int*)((nint)a + 4), (uint)newCapacity << 2);
        }
        *(short*)((nint)a + 2) = (short)a_u16Count;
    }

    internal static unsafe void ReleaseArray(mo* a)
    {
        if (a != null)
        {
            uint buffer = (uint)(*(int*)a);
            if (0u != buffer)
            {
                FreeMemory(GetMemoryAdmin(), buffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    /// <summary>
    /// Does nothing for a requested capacity of 0 or one not above the current capacity. Otherwise
    /// the extra room is a_iGrow if positive; for 0 it is an eighth of the old capacity clamped to
    /// 8..1024; for a negative value there is none. For example, old 0, want 1 and grow 0 give 9
    /// slots (612 bytes); old 80 and want 81 give 10 extra, for 91 slots.
    /// </summary>
    internal static unsafe void InsertTypeArrayReserve(InsertTypeArray* a, int a_iCapacity, int a_iGrow)
    {
        if (0 != a_iCapacity)
        {
            int oldCapacity = *(int*)((nint)a + 8);
            if (oldCapacity < a_iCapacity)
            {
                int grow = 0;
                if (a_iGrow > 0)
                {
                    grow = a_iGrow;
                }
                else if (a_iGrow == 0)
                {
                    int eighth = oldCapacity >> 3;
                    if (1024 < eighth)
                    {
                        grow = 1024;
                    }
                    else
                    {
                        grow = (8 > eighth) ? 8 : eighth;
                    }
                }
                int newCapacity = grow + a_iCapacity;
                void* pBuffer = ReallocMemory(GetMemoryAdmin(), *(int*)a, (uint)(newCapacity * 68));
                *(int*)a = (int)pBuffer;
                // Only the range from the old capacity to the new one is constructed; earlier
                // slots are left as they are.
                ConstructInsertTypes((aCInsertType*)(*(int*)((nint)a + 8) * 68 + (nint)pBuffer), newCapacity - oldCapacity);
                *(int*)((nint)a + 8) = newCapacity;
            }
        }
    }

    /// <summary>
    /// Same reserve rule with 28-byte proxies: old 16384, want 16385 and grow 0 give 1024 extra
    /// (the cap), for 17409 slots.
    /// </summary>
    internal static unsafe void EntityProxyArrayReserve(EntityProxyArray* a, int a_iCapacity, int a_iGrow)
    {
        if (0 != a_iCapacity)
        {
            int oldCapacity = *(int*)((nint)a + 8);
            if (oldCapacity < a_iCapacity)
            {
                int grow = 0;
                if (a_iGrow > 0)
                {
                    grow = a_iGrow;
                }
                else if (a_iGrow == 0)
                {
                    int eighth = oldCapacity >> 3;
                    if (1024 < eighth)
                    {
                        grow = 1024;
                    }
                    else
                    {
                        grow = (8 > eighth) ? 8 : eighth;
                    }
                }
                int newCapacity = grow + a_iCapacity;
                void* pBuffer = ReallocMemory(GetMemoryAdmin(), *(int*)a, (uint)(newCapacity * 28));
                *(int*)a = (int)pBuffer;
                ConstructEntityProxies((eCEntityProxy*)(*(int*)((nint)a + 8) * 28 + (nint)pBuffer), newCapacity - oldCapacity);
                *(int*)((nint)a + 8) = newCapacity;
            }
        }
    }

    /// <summary>
    /// Constructs a_iCount empty entity proxies from a on.
    /// </summary>
    internal static unsafe void ConstructEntityProxies(eCEntityProxy* a, int a_iCount)
    {
        for (int i = 0; i < a_iCount; i++)
        {
            a[i] = default(eCEntityProxy);
        }
    }

    internal static unsafe void ArrayFree(mj* a)
    {
        ArrayFree((UntypedArray*)a);
    }

    /// <summary>
    /// Copies the whole proxy into slot a_iIndex at buffer + index*28; the index is used as given
    /// and the count is not changed.
    /// </summary>
    internal static unsafe void EntityProxyArraySetAt(EntityProxyArray* a, int a_iIndex, eCEntityProxy* a_Element)
    {
        *(eCEntityProxy*)(*(int*)a + a_iIndex * 28) = *a_Element;
    }

    /// <summary>
    /// Sets the count of the 68-byte array after reserving for it; when shrinking, the strings of
    /// the dropped elements are released and those slots constructed again.
    /// </summary>
    internal static unsafe void InsertTypeArraySetCount(InsertTypeArray* a, int a_iCount, int a_iGrow)
    {
        // Reserving first means a growing count lands on slots that are already constructed.
        InsertTypeArrayReserve(a, a_iCount, a_iGrow);
        int count = *(int*)((nint)a + 4);
        if (a_iCount < count)
        {
            for (int i = a_iCount; i < count; i++)
            {
                // The string of each dropped element sits at offset 4 of its 68-byte slot; for
                // example, shrinking from 3 to 1 releases the strings of slots 1 and 2.
                StringDestruct((bCString*)(*(int*)a + i * 68 + 4));
            }
            ConstructInsertTypes((aCInsertType*)(*(int*)a + a_iCount * 68), count - a_iCount);
        }
        *(int*)((nint)a + 4) = a_iCount;
    }

    /// <summary>
    /// Same as InsertTypeArraySetCount for the 28-byte proxies, which own nothing: dropped slots
    /// are only constructed again.
    /// </summary>
    internal static unsafe void EntityProxyArraySetCount(EntityProxyArray* a, int a_iCount, int a_iGrow)
    {
        // Reserve first, as in InsertTypeArraySetCount.
        EntityProxyArrayReserve(a, a_iCount, a_iGrow);
        int count = *(int*)((nint)a + 4);
        if (a_iCount < count)
        {
            ConstructEntityProxies((eCEntityProxy*)(*(int*)a + a_iCount * 28), count - a_iCount);
        }
        *(int*)((nint)a + 4) = a_iCount;
    }

    /// <summary>
    /// Runs Construct on each 68-byte slot in turn; a count of 0 or less does nothing.
    /// </summary>
    internal static unsafe void ConstructInsertTypes(aCInsertType* a, int a_iCount)
    {
        for (int i = 0; i < a_iCount; i++)
        {
            Construct((aCInsertType*)((nint)a + i * 68));
        }
    }

    /// <summary>
    /// Releases the string of every slot up to the capacity, then the buffer, and empties the header.
    /// </summary>
    internal static unsafe void InsertTypeArrayDestroy(InsertTypeArray* a)
    {
        if (0 != *(int*)a)
        {
            // The loop runs to the capacity at offset 8, not the count, because slots past the
            // count were also constructed by the reserve and set-count steps.
            for (int i = 0; i < *(int*)((nint)a + 8); i++)
            {
                StringDestruct((bCString*)(*(int*)a + i * 68 + 4));
            }
            ArrayFree((UntypedArray*)a);
        }
    }

    /// <summary>
    /// Cached result of GetTemplateClassName; null until the first call.
    /// </summary>
    private static unsafe bCString* s_pClassName;

    /// <summary>
    /// The class-name string of the property-object templates above. The static initializers that
    /// filled their own strings are not part of this build, so they all share this empty bCString.
    /// </summary>
    internal static unsafe bCString* GetTemplateClassName()
    {
        // The 4-byte block from @new is made on the first call and the same pointer is handed to
        // every later caller.
        if (s_pClassName == null)
        {
            s_pClassName = (bCString*)@new(4u);
        }
        return s_pClassName;
    }

    /// <summary>
    /// rand() divided by 32767 gives a fraction, which is scaled to the span and shifted by a_fMin:
    /// with min 2 and max 6, rand 0 gives 2 and rand 32767 gives 6. The arithmetic runs in double
    /// and is narrowed to float at the end.
    /// </summary>
    internal static float g_fRandom(float a_fMin, float a_fMax)
    {
        return (float)((double)rand() / 32767.0 * ((double)a_fMax - (double)a_fMin) + (double)a_fMin);
    }

    /// <summary>
    /// Takes the absolute value in double and narrows it back, so -1.5 gives 1.5.
    /// </summary>
    internal static float g_fabsf(float a_fAngle)
    {
        return (float)Math.Abs((double)a_fAngle);
    }
}
