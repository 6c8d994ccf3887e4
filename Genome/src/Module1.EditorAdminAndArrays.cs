using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Genome;

internal partial class Module1
{
    /// <summary>
    /// Frees the buffer held at +0 and zeroes the three words of the header. A null header or an
    /// empty buffer is left as it is.
    /// </summary>
    internal static unsafe void exo(ku* a)
    {
        if (!(0 == (nint)a))
        {
            uint buffer = (uint)(*(int*)a);
            if (0u != buffer)
            {
                hht(hhu(), buffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    internal static unsafe void eyd(ky* a, bCOStream* a_Stream)
    {
        hvq(a_Stream, *(int*)((nint)a + 8));
    }

    internal static unsafe bCObjectRefBase* eyf(kz* a)
    {
        return (bCObjectRefBase*)*(int*)((nint)a + 8);
    }

    internal static unsafe bCString* eyg(kz* a)
    {
        return ezb();
    }

    internal static unsafe bCString* eyh(kz* a)
    {
        return elc();
    }

    internal static unsafe bCPropertyObjectTypeBase* eyi(kz* a)
    {
        return (bCPropertyObjectTypeBase*)*(int*)((nint)a + 12);
    }

    internal static unsafe bCString* eyj(kz* a)
    {
        return hvo(*(int*)((nint)a + 12));
    }

    internal static unsafe void eyl(kz* a)
    {
    }

    internal static unsafe void eyz(aCMyDummyClass* a)
    {
        hju((bCObjectRefBase*)a);
    }

    internal static unsafe bCString* ezc(la* a)
    {
        return ezb();
    }

    internal static unsafe bCString* ezd(la* a)
    {
        return elc();
    }

    internal static unsafe bCPropertyObjectFactory* eze(la* a)
    {
        return (bCPropertyObjectFactory*)((nint)a + 24);
    }

    internal static unsafe bCPropertyObjectFactory* kid(la* a)
    {
        return (bCPropertyObjectFactory*)((nint)a + 24);
    }

    internal static unsafe bCString* ezl(lb* a)
    {
        return eld();
    }

    internal static unsafe void* ezm(lb* a)
    {
        return (void*)*(int*)((nint)a + 28);
    }

    internal static unsafe bCPropertyObjectTypeBase* ezn(lb* a)
    {
        return (bCPropertyObjectTypeBase*)*(int*)((nint)a + 24);
    }

    internal static unsafe uint ezo(lb* a)
    {
        return 12u;
    }

    /// <summary>
    /// True when the word at +32 is nonzero.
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
        return (byte)result != 0;
    }

    /// <summary>
    /// Cleans up the base property type, then passes the value at +24 together with this type to
    /// the release step.
    /// </summary>
    internal static unsafe void fab(lb* a)
    {
        hwi((bCPropertyTypeBase*)a);
        hwh(*(int*)((nint)a + 24), (bCPropertyTypeBase*)a);
    }

    internal static unsafe ushort fai(lb* a, bCIStream* a_Stream)
    {
        return hvu((bCPropertyTypeBase*)a, a_Stream);
    }

    internal static unsafe void faj(lb* a, bCOStream* a_Stream)
    {
        hvt((bCPropertyTypeBase*)a, a_Stream);
    }

    internal static unsafe void fas(au* a)
    {
        if (!(0 == (nint)a))
        {
            uint buffer = (uint)(*(int*)a);
            if (0u != buffer)
            {
                hht(hhu(), buffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    // the class words that new object bases start with; the engine's values, zero here
    internal static int ave, avd, avc;

    internal static unsafe int fbb(jq* a)
    {
        *(int*)((nint)a + 4) = ave;
        return 1;
    }

    internal static unsafe int fbc(jq* a, bCObjectBase* a_Source)
    {
        *(int*)((nint)a + 4) = *(int*)((nint)a_Source + 4);
        return 1;
    }

    internal static unsafe int fbg(jr* a)
    {
        *(int*)((nint)a + 4) = avd;
        return 1;
    }

    internal static unsafe int fbh(jr* a, bCObjectBase* a_Source)
    {
        *(int*)((nint)a + 4) = *(int*)((nint)a_Source + 4);
        return 1;
    }

    internal static unsafe int fbl(lh* a)
    {
        *(int*)((nint)a + 4) = avc;
        return 1;
    }

    internal static unsafe int fbm(lh* a, bCObjectBase* a_Source)
    {
        *(int*)((nint)a + 4) = *(int*)((nint)a_Source + 4);
        return 1;
    }

    internal static unsafe void fce(eCEditorAdmin* a)
    {
    }

    internal static unsafe int fcf(eCEditorAdmin* a, bCObjectBase* a_Source)
    {
        return 1;
    }

    /// <summary>
    /// Forwards the render callback to the main form only while the flag at +20 is 1; the shutdown
    /// handler clears that flag first, so no render reaches a destroyed form.
    /// </summary>
    internal static unsafe void fcg(eCEditorAdmin* a)
    {
        if (1 == *(byte*)((nint)a + 20))
        {
            nint target = new IntPtr(*(int*)((nint)(aCEditorMainApp*)hyl() + 4416));
            ((aCFormMainApp)GCHandle.FromIntPtr(target).Target).DoRenderViewsEvent();
        }
    }

    internal static unsafe void fch(eCEditorAdmin* a)
    {
        if (1 == *(byte*)((nint)a + 20))
        {
            nint target = new IntPtr(*(int*)((nint)(aCEditorMainApp*)hyl() + 4416));
            ((aCFormMainApp)GCHandle.FromIntPtr(target).Target).DoRenderAlphaViewsEvent();
        }
    }

    /// <summary>
    /// The flag is cleared before the base shutdown runs so any render callback from then on is
    /// ignored.
    /// </summary>
    internal static unsafe void fci(eCEditorAdmin* a)
    {
        *(sbyte*)((nint)a + 20) = 0;
        hyk((eCEngineComponentBase*)a);
    }

    internal static unsafe int fcj(eCEditorAdmin* a)
    {
        hyj((eCEngineComponentBase*)a);
        return 1;
    }

    internal static unsafe void fcm(eCEditorAdmin* a)
    {
        nint target = new IntPtr(*(int*)((nint)(aCEditorMainApp*)hyl() + 4416));
        ((aCFormMainApp)GCHandle.FromIntPtr(target).Target).DoAppInitializedEvent();
    }

    internal static unsafe ushort fcp(eCEditorAdmin* a)
    {
        return 1;
    }

    /// <summary>
    /// Writes version 1 to the stream and reports success.
    /// </summary>
    internal static unsafe int fcr(eCEditorAdmin* a, bCOStream* a_Stream)
    {
        hvc(a_Stream, (ushort)1);
        return 1;
    }

    internal static unsafe void fcx(lk* a, bCOStream* a_Stream)
    {
        hvq(a_Stream, *(int*)((nint)a + 8));
    }

    internal static unsafe bCObjectRefBase* fcz(ll* a)
    {
        return (bCObjectRefBase*)*(int*)((nint)a + 8);
    }

    internal static unsafe bCString* fda(ll* a)
    {
        return fds();
    }

    internal static unsafe bCString* fdb(ll* a)
    {
        return elf();
    }

    internal static unsafe bCPropertyObjectTypeBase* fdc(ll* a)
    {
        return (bCPropertyObjectTypeBase*)*(int*)((nint)a + 12);
    }

    internal static unsafe bCString* fdd(ll* a)
    {
        return hvo(*(int*)((nint)a + 12));
    }

    internal static unsafe void fdf(ll* a)
    {
    }

    internal static unsafe bCString* fdt(lm* a)
    {
        return fds();
    }

    internal static unsafe bCString* fdu(lm* a)
    {
        return elf();
    }

    internal static unsafe bCPropertyObjectFactory* fdv(lm* a)
    {
        return (bCPropertyObjectFactory*)((nint)a + 24);
    }

    internal static unsafe bCPropertyObjectFactory* kie(lm* a)
    {
        return (bCPropertyObjectFactory*)((nint)a + 24);
    }

    internal static unsafe bCString* fec(ln* a)
    {
        return eld();
    }

    internal static unsafe void* fed(ln* a)
    {
        return (void*)*(int*)((nint)a + 28);
    }

    internal static unsafe bCPropertyObjectTypeBase* fee(ln* a)
    {
        return (bCPropertyObjectTypeBase*)*(int*)((nint)a + 24);
    }

    internal static unsafe uint fef(ln* a)
    {
        return 12u;
    }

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
        return (byte)result != 0;
    }

    internal static unsafe void fes(ln* a)
    {
        hwi((bCPropertyTypeBase*)a);
        hwh(*(int*)((nint)a + 24), (bCPropertyTypeBase*)a);
    }

    internal static unsafe ushort fez(ln* a, bCIStream* a_Stream)
    {
        return hvu((bCPropertyTypeBase*)a, a_Stream);
    }

    internal static unsafe void ffa(ln* a, bCOStream* a_Stream)
    {
        hvt((bCPropertyTypeBase*)a, a_Stream);
    }

    /// <summary>
    /// Makes the cursor visible again and releases any clip before the error is handled; returning
    /// true lets handling go on.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ffn(int a_enuErrorType, uint a_u32UserData)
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
    /// The form stored as a GCHandle at +4416 is destroyed first; then the handle is read again and
    /// the form's final method is called only when the target is still non-null.
    /// </summary>
    internal static unsafe void ffs(aCEditorMainApp* a)
    {
        nint target = new IntPtr(*(int*)((nint)a + 4416));
        ((aCFormMainApp)GCHandle.FromIntPtr(target).Target).Destroy();
        nint target2 = new IntPtr(*(int*)((nint)a + 4416));
        aCFormMainApp formMainApp = (aCFormMainApp)GCHandle.FromIntPtr(target2).Target;
        if (formMainApp != null)
        {
            formMainApp.kcy();
        }
    }

    /// <summary>
    /// Keeps one word from the create description at +16 and always reports success.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ffv(aCEditorMainApp* a, eCWindow.eSCreate* a_descCreate)
    {
        *(int*)((nint)a + 16) = *(int*)((nint)a_descCreate + 4);
        return true;
    }

    /// <summary>
    /// The shutdown step runs when the byte at +48 is set or when the queried state is false.
    /// </summary>
    internal static unsafe void ffy(aCEditorMainApp* a)
    {
        bool expected = true;
        if (0 != *(byte*)((nint)a + 48) || expected != ifa(hmc()))
        {
            iez((eCApplication*)a);
        }
    }

    internal static unsafe void ffz(aCEditorMainApp* a)
    {
        iey((gCGameApp*)a);
        iex(iew((gCGameApp*)a));
    }

    internal static unsafe void fgc(aCEditorMainApp* a)
    {
        ieq((eCApplication*)a);
    }

    /// <summary>
    /// The call before the base update takes fixed arguments: 7, 0, 1.0 and 0.
    /// </summary>
    internal static unsafe void fgd(aCEditorMainApp* a)
    {
        iep(ieu(fgn()), 7, 0u, 1f, 0u);
        ieo((eCApplication*)a);
    }

    internal static unsafe void fge(aCEditorMainApp* a)
    {
    }

    internal static unsafe void fgf(aCEditorMainApp* a)
    {
        ien((eCApplication*)a);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool fgh(aCEditorMainApp* a)
    {
        return true;
    }

    /// <summary>
    /// Frees the GCHandle stored in the first word and zeroes it, so it cannot be freed a second
    /// time.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void fgi(lq* a)
    {
        nint target = new IntPtr(*(int*)a);
        GCHandle handle = GCHandle.FromIntPtr(target);
        handle.Free();
        *(int*)a = 0;
    }

    internal static unsafe aCFormMainApp fgj(lq* a)
    {
        nint target = new IntPtr(*(int*)a);
        GCHandle handle = GCHandle.FromIntPtr(target);
        return (aCFormMainApp)handle.Target;
    }

    internal static unsafe aCFormMainApp fgk(lq* a)
    {
        nint target = new IntPtr(*(int*)a);
        GCHandle handle = GCHandle.FromIntPtr(target);
        return (aCFormMainApp)handle.Target;
    }

    /// <summary>
    /// Returns null when there is no main app or no form. Otherwise it returns the form's config
    /// admin.
    /// </summary>
    internal static unsafe aCFormConfigAdmin fgu()
    {
        aCFormMainApp formMainApp;
        if (!(0 != (nint)hyl()))
        {
            formMainApp = null;
        }
        else
        {
            nint target = new IntPtr(*(int*)((nint)(aCEditorMainApp*)hyl() + 4416));
            formMainApp = (aCFormMainApp)GCHandle.FromIntPtr(target).Target;
        }
        if (null == formMainApp)
        {
            return null;
        }
        object target2;
        if (!(0 != (nint)hyl()))
        {
            target2 = null;
        }
        else
        {
            nint handle = new IntPtr(*(int*)((nint)(aCEditorMainApp*)hyl() + 4416));
            target2 = GCHandle.FromIntPtr(handle).Target;
        }
        return ((aCFormMainApp)target2).FormConfigAdmin;
    }

    /// <summary>
    /// Runs the cleanup, then frees the memory only when bit 0 of b is set.
    /// </summary>
    internal static unsafe void* fgx(fn* a, uint b)
    {
        fhi(a);
        if ((b & 1u) != 0u)
        {
            delete(a);
        }
        // The pointer is returned even after it has been freed, so the caller must not use it when
        // bit 0 was set.
        return a;
    }

    internal static unsafe eCEntity** fgy(fc* a, int a_iIndex)
    {
        return (eCEntity**)(*(int*)a + a_iIndex * 4);
    }

    /// <summary>
    /// Frees the buffer and resets capacity and count to 0, so the array can be reused or dropped
    /// with no dangling pointer.
    /// </summary>
    internal static unsafe void fha(lx* a)
    {
        uint buffer = (uint)(*(int*)((nint)a + 4));
        if (0u != buffer)
        {
            hht(hhu(), buffer);
        }
        *(int*)((nint)a + 4) = 0;
        *(short*)a = 0;
        *(short*)((nint)a + 2) = 0;
    }

    /// <summary>
    /// Appends a copy of a_Item and returns its index. The growth call must come first, since the
    /// slot at count may lie past the current buffer; the element is copied field by field: a
    /// float, two vectors, then a 4-byte value at +28.
    /// </summary>
    internal static unsafe ushort fhb(lv* a, aCPickingSupporter.aSFoundPickElement* a_Item)
    {
        fho(a);
        aCPickingSupporter.aSFoundPickElement* ptr = (aCPickingSupporter.aSFoundPickElement*)(*(int*)((nint)a + 4) + *(ushort*)((nint)a + 2) * 32);
        *(float*)ptr = *(float*)a_Item;
        hpi((bCVector*)((nint)ptr + 4), (bCVector*)((nint)a_Item + 4));
        hpi((bCVector*)((nint)ptr + 16), (bCVector*)((nint)a_Item + 16));
        *(int*)((nint)ptr + 28) = *(int*)((nint)a_Item + 28);
        *(short*)((nint)a + 2) = (short)(*(ushort*)((nint)a + 2) + 1);
        // The count was just raised, so count - 1 is the slot written above.
        return (ushort)(*(ushort*)((nint)a + 2) - 1);
    }

    internal static unsafe fn* fhh(fn* a)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        return a;
    }

    internal static unsafe void fhi(fn* a)
    {
        ArrayFree((gf*)a);
    }

    internal static unsafe eCEntity** fhl(fc* a, int a_iIndex)
    {
        return (eCEntity**)(*(int*)a + a_iIndex * 4);
    }

    /// <summary>
    /// Grows a 16-bit array of 4-byte items (capacity at +0, count at +2, buffer at +4) only when
    /// count has reached capacity. Growth is 4 while capacity is 8 or less, 16 up to 64, then a
    /// quarter of capacity; e.g. 0-&gt;4, 8-&gt;12, 12-&gt;28, 100-&gt;125.
    /// </summary>
    internal static unsafe void fhn(lx* a)
    {
        ushort capacity = *(ushort*)a;
        if ((uint)(*(ushort*)((nint)a + 2)) >= (uint)capacity)
        {
            int grow;
            if ((uint)capacity > 64u)
            {
                grow = (int)((uint)capacity >> 2);
            }
            else
            {
                int smallGrow;
                if ((uint)capacity <= 8u)
                {
                    smallGrow = 4;
                }
                else
                {
                    smallGrow = 16;
                }
                grow = smallGrow;
            }
            ushort newCapacity;
            // Keeps the new capacity inside a ushort: when capacity plus growth would pass 65535
            // it is pinned at 65534, so an array already at 65534 stops growing and a push past
            // that writes beyond the buffer.
            if ((uint)65535 < (uint)(capacity + grow))
            {
                newCapacity = 65534;
            }
            else
            {
                newCapacity = (ushort)((uint)(ushort)grow + (uint)capacity);
            }
            // Reallocation only happens when the computed capacity is larger than the stored one,
            // so the pinned value never shrinks a buffer.
            if ((uint)newCapacity > (uint)(*(ushort*)a))
            {
                *(short*)a = (short)newCapacity;
                *(int*)((nint)a + 4) = (int)hjs(hhu(), *(int*)((nint)a + 4), (uint)newCapacity << 2);
            }
        }
    }

    /// <summary>
    /// Same growth rule as the 4-byte arrays, but items here are 32 bytes, so the buffer size is
    /// capacity * 32.
    /// </summary>
    internal static unsafe void fho(lv* a)
    {
        ushort capacity = *(ushort*)a;
        if ((uint)(*(ushort*)((nint)a + 2)) >= (uint)capacity)
        {
            int grow;
            if ((uint)capacity > 64u)
            {
                grow = (int)((uint)capacity >> 2);
            }
            else
            {
                int smallGrow;
                if ((uint)capacity <= 8u)
                {
                    smallGrow = 4;
                }
                else
                {
                    smallGrow = 16;
                }
                grow = smallGrow;
            }
            ushort newCapacity;
            if ((uint)65535 < (uint)(capacity + grow))
            {
                newCapacity = 65534;
            }
            else
            {
                newCapacity = (ushort)((uint)(ushort)grow + (uint)capacity);
            }
            if ((uint)newCapacity > (uint)(*(ushort*)a))
            {
                *(short*)a = (short)newCapacity;
                *(int*)((nint)a + 4) = (int)hjs(hhu(), *(int*)((nint)a + 4), (uint)newCapacity * 32u);
            }
        }
    }

    /// <summary>
    /// Sets the count to a_u16Count, reserving one slot more than asked (e.g. 10 gives capacity 11)
    /// and never shrinking. A count of 0 reserves nothing and only zeroes the count. A count of
    /// 65535 wraps the reserve to 0, so no growth happens.
    /// </summary>
    internal static unsafe void fhp(lv* a, ushort a_u16Count)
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
        if ((uint)newCapacity > (uint)(*(ushort*)a))
        {
            *(short*)a = (short)newCapacity;
            *(int*)((nint)a + 4) = (int)hjs(hhu(), *(int*)((nint)a + 4), (uint)newCapacity * 32u);
        }
        *(short*)((nint)a + 2) = (short)a_u16Count;
    }

    internal static unsafe void fhu(ma* a)
    {
        if (!(0 == (nint)a))
        {
            uint buffer = (uint)(*(int*)a);
            if (0u != buffer)
            {
                hht(hhu(), buffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    /// <summary>
    /// True when the count at +4 is zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool fhw(fc* a)
    {
        return (byte)((0 == *(int*)((nint)a + 4)) ? 1 : 0) != 0;
    }

    internal static unsafe void fhz(mc* a)
    {
        if (!(0 == (nint)a))
        {
            uint buffer = (uint)(*(int*)a);
            if (0u != buffer)
            {
                hht(hhu(), buffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    internal static unsafe int fic(fc* a)
    {
        return *(int*)((nint)a + 4);
    }

    /// <summary>
    /// Releases the buffer and resets the header; bit 0 of b also deletes the object itself, as in
    /// a scalar deleting destructor. The pointer is returned either way.
    /// </summary>
    internal static unsafe void* fid(hm* a, uint b)
    {
        uint buffer = (uint)(*(int*)((nint)a + 4));
        if (0u != buffer)
        {
            hht(hhu(), buffer);
        }
        *(int*)((nint)a + 4) = 0;
        *(short*)a = 0;
        *(short*)((nint)a + 2) = 0;
        if ((b & 1u) != 0u)
        {
            delete(a);
        }
        return a;
    }

    internal static unsafe hm* fig(hm* a)
    {
        *(int*)((nint)a + 4) = 0;
        *(short*)a = 0;
        *(short*)((nint)a + 2) = 0;
        return a;
    }

    internal static unsafe void fih(hm* a)
    {
        ushort capacity = *(ushort*)a;
        if ((uint)(*(ushort*)((nint)a + 2)) >= (uint)capacity)
        {
            int grow;
            if ((uint)capacity > 64u)
            {
                grow = (int)((uint)capacity >> 2);
            }
            else
            {
                int smallGrow;
                if ((uint)capacity <= 8u)
                {
                    smallGrow = 4;
                }
                else
                {
                    smallGrow = 16;
                }
                grow = smallGrow;
            }
            ushort newCapacity;
            if ((uint)65535 < (uint)(capacity + grow))
            {
                newCapacity = 65534;
            }
            else
            {
                newCapacity = (ushort)((uint)(ushort)grow + (uint)capacity);
            }
            if ((uint)newCapacity > (uint)(*(ushort*)a))
            {
                *(short*)a = (short)newCapacity;
                *(int*)((nint)a + 4) = (int)hjs(hhu(), *(int*)((nint)a + 4), (uint)newCapacity << 2);
            }
        }
    }

    internal static unsafe ushort fii(hm* a)
    {
        return *(ushort*)((nint)a + 2);
    }

    internal static unsafe void* fik(lf* a, uint b)
    {
        uint buffer = (uint)(*(int*)((nint)a + 4));
        if (0u != buffer)
        {
            hht(hhu(), buffer);
        }
        *(int*)((nint)a + 4) = 0;
        *(short*)a = 0;
        *(short*)((nint)a + 2) = 0;
        if ((b & 1u) != 0u)
        {
            delete(a);
        }
        return a;
    }

    internal static unsafe eCCollisionShape** fil(me* a, int a_iIndex)
    {
        return (eCCollisionShape**)(*(int*)a + a_iIndex * 4);
    }

    internal static unsafe ushort fin(lf* a)
    {
        return *(ushort*)((nint)a + 2);
    }

    internal static unsafe int* fio(lf* a, int a_iIndex)
    {
        return (int*)(*(int*)((nint)a + 4) + (ushort)a_iIndex * 4);
    }

    /// <summary>
    /// Same growth rule for 12-byte items; e.g. capacity 16 grows by 16 to 32, a 384-byte buffer.
    /// </summary>
    internal static unsafe void fir(an* a)
    {
        ushort capacity = *(ushort*)a;
        if ((uint)(*(ushort*)((nint)a + 2)) >= (uint)capacity)
        {
            int grow;
            if ((uint)capacity > 64u)
            {
                grow = (int)((uint)capacity >> 2);
            }
            else
            {
                int smallGrow;
                if ((uint)capacity <= 8u)
                {
                    smallGrow = 4;
                }
                else
                {
                    smallGrow = 16;
                }
                grow = smallGrow;
            }
            ushort newCapacity;
            if ((uint)65535 < (uint)(capacity + grow))
            {
                newCapacity = 65534;
            }
            else
            {
                newCapacity = (ushort)((uint)(ushort)grow + (uint)capacity);
            }
            if ((uint)newCapacity > (uint)(*(ushort*)a))
            {
                *(short*)a = (short)newCapacity;
                *(int*)((nint)a + 4) = (int)hjs(hhu(), *(int*)((nint)a + 4), (uint)newCapacity * 12u);
            }
        }
    }

    internal static unsafe void fiv(an* a)
    {
        uint buffer = (uint)(*(int*)((nint)a + 4));
        if (0u != buffer)
        {
            hht(hhu(), buffer);
        }
        *(int*)((nint)a + 4) = 0;
        *(short*)a = 0;
        *(short*)((nint)a + 2) = 0;
    }

    internal static unsafe void* fja(bCMatrix* a, uint b)
    {
        hmy(a);
        if ((b & 1u) != 0u)
        {
            delete(a);
        }
        return a;
    }

    /// <summary>
    /// Grows the int-sized array by one element, then stores a_Element in the last slot. Count + 1
    /// is nonzero except on overflow, so the grow mode passed is 0, meaning the default growth
    /// step.
    /// </summary>
    internal static unsafe void fjc(mi* a, eCEntityProxy* a_Element)
    {
        int count = *(int*)((nint)a + 4) + 1;
        int side = -1;
        if (count != 0)
        {
            side = ~side;
        }
        int iSide = side;
        fkl(a, count, iSide);
        // Uses the count after growth, which the grow call is expected to raise, so count - 1 is
        // the new slot.
        fki(a, *(int*)((nint)a + 4) - 1, a_Element);
    }

    internal static unsafe ushort fjg(hn* a)
    {
        return *(ushort*)((nint)a + 2);
    }

    internal static unsafe void fjh(hn* a)
    {
        *(short*)((nint)a + 2) = 0;
    }

    /// <summary>
    /// Removes the item at a_u16Ref by shifting the tail down one slot; the byte count is (count -
    /// index - 1) * 4, e.g. count 5, index 1 moves 12 bytes. The index is not checked against the
    /// count, and an empty array is left alone.
    /// </summary>
    internal static unsafe void fjj(hn* a, ushort a_u16Ref)
    {
        ushort count = *(ushort*)((nint)a + 2);
        if (0 != count)
        {
            ushort index = a_u16Ref;
            int element = *(int*)((nint)a + 4) + index * 4;
            memmove(element, element + 4, ((uint)count - (uint)index) * 4u - 4u);
            *(short*)((nint)a + 2) = (short)(*(ushort*)((nint)a + 2) - 1);
        }
    }

    internal static unsafe eCEntity** fjk(hn* a, int a_iIndex)
    {
        return (eCEntity**)(*(int*)((nint)a + 4) + (ushort)a_iIndex * 4);
    }

    internal static unsafe hn* fjl(hn* a)
    {
        *(int*)((nint)a + 4) = 0;
        *(short*)a = 0;
        *(short*)((nint)a + 2) = 0;
        return a;
    }

    internal static unsafe void fjm(ij* a)
    {
        *(short*)((nint)a + 2) = 0;
    }

    internal static unsafe void fjn(ij* a, ushort a_u16Ref)
    {
        ushort count = *(ushort*)((nint)a + 2);
        if (0 != count)
        {
            ushort index = a_u16Ref;
            int element = *(int*)((nint)a + 4) + index * 4;
            memmove(element, element + 4, ((uint)count - (uint)index) * 4u - 4u);
            *(short*)((nint)a + 2) = (short)(*(ushort*)((nint)a + 2) - 1);
        }
    }

    internal static unsafe float* fjo(ij* a, int a_iIndex)
    {
        return (float*)(*(int*)((nint)a + 4) + (ushort)a_iIndex * 4);
    }

    internal static unsafe void fjp(ii* a, ushort a_u16Count)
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
        if ((uint)newCapacity > (uint)(*(ushort*)a))
        {
            *(short*)a = (short)newCapacity;
            *(int*)((nint)a + 4) = (int)hjs(hhu(), *(int*)((nint)a + 4), (uint)newCapacity << 2);
        }
        *(short*)((nint)a + 2) = (short)a_u16Count;
    }

    internal static unsafe bCMatrix** fjq(ii* a, int a_iIndex)
    {
        return (bCMatrix**)(*(int*)((nint)a + 4) + (ushort)a_iIndex * 4);
    }

    internal static unsafe void fjr(mj* a)
    {
        fkg(a);
    }

    /// <summary>
    /// Adds one 68-byte element and returns a pointer to it, the last slot after growth (count * 68
    /// - 68).
    /// </summary>
    internal static unsafe aCInsertType* fju(ih* a)
    {
        int count = *(int*)((nint)a + 4) + 1;
        int side = -1;
        if (count != 0)
        {
            side = ~side;
        }
        int iSide = side;
        fkk(a, count, iSide);
        return (aCInsertType*)(*(int*)a + *(int*)((nint)a + 4) * 68 - 68);
    }

    internal static unsafe void fjv(mm* a)
    {
        if (!(0 == (nint)a))
        {
            uint buffer = (uint)(*(int*)a);
            if (0u != buffer)
            {
                hht(hhu(), buffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    internal static unsafe eCDynamicEntity** fjx(hm* a, int a_iIndex)
    {
        return (eCDynamicEntity**)(*(int*)((nint)a + 4) + (ushort)a_iIndex * 4);
    }

    /// <summary>
    /// Destroys the contents before handing the memory back to the allocator; null is ignored.
    /// </summary>
    internal static unsafe void fjy(ih* a_pObject)
    {
        if (!(0 == (nint)a_pObject))
        {
            fko(a_pObject);
            hjt(hhu(), a_pObject);
        }
    }

    internal static unsafe void fkb(hn* a)
    {
        ushort capacity = *(ushort*)a;
        if ((uint)(*(ushort*)((nint)a + 2)) >= (uint)capacity)
        {
            int grow;
            if ((uint)capacity > 64u)
            {
                grow = (int)((uint)capacity >> 2);
            }
            else
            {
                int smallGrow;
                if ((uint)capacity <= 8u)
                {
                    smallGrow = 4;
                }
                else
                {
                    smallGrow = 16;
                }
                grow = smallGrow;
            }
            ushort newCapacity;
            if ((uint)65535 < (uint)(capacity + grow))
            {
                newCapacity = 65534;
            }
            else
            {
                newCapacity = (ushort)((uint)(ushort)grow + (uint)capacity);
            }
            if ((uint)newCapacity > (uint)(*(ushort*)a))
            {
                *(short*)a = (short)newCapacity;
                *(int*)((nint)a + 4) = (int)hjs(hhu(), *(int*)((nint)a + 4), (uint)newCapacity << 2);
            }
        }
    }

    internal static unsafe void fkc(hn* a, ushort a_u16Count)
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
        if ((uint)newCapacity > (uint)(*(ushort*)a))
        {
            *(short*)a = (short)newCapacity;
            *(int*)((nint)a + 4) = (int)hjs(hhu(), *(int*)((nint)a + 4), (uint)newCapacity << 2);
        }
        *(short*)((nint)a + 2) = (short)a_u16Count;
    }

    internal static unsafe void fkd(ij* a)
    {
        ushort capacity = *(ushort*)a;
        if ((uint)(*(ushort*)((nint)a + 2)) >= (uint)capacity)
        {
            int grow;
            if ((uint)capacity > 64u)
            {
                grow = (int)((uint)capacity >> 2);
            }
            else
            {
                int smallGrow;
                if ((uint)capacity <= 8u)
                {
                    smallGrow = 4;
                }
                else
                {
                    smallGrow = 16;
                }
                grow = smallGrow;
            }
            ushort newCapacity;
            if ((uint)65535 < (uint)(capacity + grow))
            {
                newCapacity = 65534;
            }
            else
            {
                newCapacity = (ushort)((uint)(ushort)grow + (uint)capacity);
            }
            if ((uint)newCapacity > (uint)(*(ushort*)a))
            {
                *(short*)a = (short)newCapacity;
                *(int*)((nint)a + 4) = (int)hjs(hhu(), *(int*)((nint)a + 4), (uint)newCapacity << 2);
            }
        }
    }

    internal static unsafe void fke(ij* a, ushort a_u16Count)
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
        if ((uint)newCapacity > (uint)(*(ushort*)a))
        {
            *(short*)a = (short)newCapacity;
            *(int*)((nint)a + 4) = (int)hjs(hhu(), *(int*)((nint)a + 4), (uint)newCapacity << 2);
        }
        *(short*)((nint)a + 2) = (short)a_u16Count;
    }

    internal static unsafe void fkj(mo* a)
    {
        if (!(0 == (nint)a))
        {
            uint buffer = (uint)(*(int*)a);
            if (0u != buffer)
            {
                hht(hhu(), buffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    /// <summary>
    /// Ensures room for a_iCapacity 68-byte elements. A positive a_iGrow adds that many extra
    /// slots; zero adds an eighth of the old capacity, held between 8 and 1024; a negative value
    /// adds none. E.g. old 100, asked 101 with grow 0 gives 12 and a new capacity of 113.
    /// </summary>
    internal static unsafe void fkn(ih* a, int a_iCapacity, int a_iGrow)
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
                    int clamped;
                    if (1024 < eighth)
                    {
                        clamped = 1024;
                    }
                    else
                    {
                        clamped = ((8 > eighth) ? 8 : eighth);
                    }
                    grow = clamped;
                }
                int newCapacity = grow + a_iCapacity;
                int iStart = oldCapacity;
                void* ptr = hjs(hhu(), *(int*)a, (uint)(newCapacity * 68));
                *(int*)a = (int)ptr;
                // Only the new tail, from the old capacity up to the new one, is initialized; the
                // elements already in place keep their contents after reallocation.
                fkm((aCInsertType*)(*(int*)((nint)a + 8) * 68 + (nint)ptr), newCapacity - iStart);
                *(int*)((nint)a + 8) = newCapacity;
            }
        }
    }

    /// <summary>
    /// Same capacity rule as the 68-byte array, for 28-byte elements.
    /// </summary>
    internal static unsafe void fkp(mi* a, int a_iCapacity, int a_iGrow)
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
                    int clamped;
                    if (1024 < eighth)
                    {
                        clamped = 1024;
                    }
                    else
                    {
                        clamped = ((8 > eighth) ? 8 : eighth);
                    }
                    grow = clamped;
                }
                int newCapacity = grow + a_iCapacity;
                int iStart = oldCapacity;
                void* ptr = hjs(hhu(), *(int*)a, (uint)(newCapacity * 28));
                *(int*)a = (int)ptr;
                fka((eCEntityProxy*)(*(int*)((nint)a + 8) * 28 + (nint)ptr), newCapacity - iStart);
                *(int*)((nint)a + 8) = newCapacity;
            }
        }
    }

    /// <summary>
    /// Constructs a_iCount empty entity proxies from a on.
    /// </summary>
    internal static unsafe void fka(eCEntityProxy* a, int a_iCount)
    {
        for (int i = 0; i < a_iCount; i++)
        {
            a[i] = default(eCEntityProxy);
        }
    }

    internal static unsafe void fkg(mj* a)
    {
        ArrayFree((gf*)a);
    }

    internal static unsafe void fki(mi* a, int a_iIndex, eCEntityProxy* a_Element)
    {
        *(eCEntityProxy*)(*(int*)a + a_iIndex * 28) = *a_Element;
    }

    /// <summary>
    /// Sets the count of the 68-byte array after reserving for it; when shrinking, the strings of
    /// the dropped elements are released and those slots constructed again.
    /// </summary>
    internal static unsafe void fkk(ih* a, int a_iCount, int a_iGrow)
    {
        fkn(a, a_iCount, a_iGrow);
        int count = *(int*)((nint)a + 4);
        if (a_iCount < count)
        {
            for (int i = a_iCount; i < count; i++)
            {
                hho((bCString*)(*(int*)a + i * 68 + 4));
            }
            fkm((aCInsertType*)(*(int*)a + a_iCount * 68), count - a_iCount);
        }
        *(int*)((nint)a + 4) = a_iCount;
    }

    /// <summary>
    /// Same as fkk for the 28-byte proxies, which own nothing: dropped slots are only constructed
    /// again.
    /// </summary>
    internal static unsafe void fkl(mi* a, int a_iCount, int a_iGrow)
    {
        fkp(a, a_iCount, a_iGrow);
        int count = *(int*)((nint)a + 4);
        if (a_iCount < count)
        {
            fka((eCEntityProxy*)(*(int*)a + a_iCount * 28), count - a_iCount);
        }
        *(int*)((nint)a + 4) = a_iCount;
    }

    internal static unsafe void fkm(aCInsertType* a, int a_iCount)
    {
        for (int i = 0; i < a_iCount; i++)
        {
            fkw((aCInsertType*)((nint)a + i * 68));
        }
    }

    /// <summary>
    /// Releases the string of every slot up to the capacity, then the buffer, and empties the header.
    /// </summary>
    internal static unsafe void fko(ih* a)
    {
        if (0 != *(int*)a)
        {
            for (int i = 0; i < *(int*)((nint)a + 8); i++)
            {
                hho((bCString*)(*(int*)a + i * 68 + 4));
            }
            ArrayFree((gf*)a);
        }
    }

    private static unsafe bCString* s_pClassName;

    /// <summary>
    /// The class-name strings of the property-object templates above. The static initializers that
    /// filled them are not part of this build, so each is the same empty bCString.
    /// </summary>
    internal static unsafe bCString* ezb()
    {
        if (s_pClassName == null)
        {
            s_pClassName = (bCString*)@new(4u);
        }
        return s_pClassName;
    }

    internal static unsafe bCString* elc() => ezb();

    internal static unsafe bCString* eld() => ezb();

    internal static unsafe bCString* elf() => ezb();

    internal static unsafe bCString* fds() => ezb();

    internal static float g_fRandom(float a_fMin, float a_fMax)
    {
        // Maps rand() onto [a_fMin, a_fMax] by dividing by 32767.0, the C runtime's RAND_MAX; e.g.
        // rand()=16383 with min 0 and max 10 gives about 5.0. Both ends can be returned.
        return (float)((double)rand() / 32767.0 * ((double)a_fMax - (double)a_fMin) + (double)a_fMin);
    }

    internal static float g_fabsf(float a_fAngle)
    {
        return (float)Math.Abs((double)a_fAngle);
    }
}
