/*
 * Helpers that read and write engine objects through fixed byte offsets, with 32-bit pointers
 * stored as ints. Most arrays use a 12-byte header: the buffer pointer at 0, the count at 4 and
 * the capacity at 8. The small arrays instead keep a ushort capacity at 0, a ushort count at 2 and
 * the buffer at 4. Growth goes through a Reserve that adds a grow step and reallocates through
 * GetMemoryAdmin; for nested, string and row arrays it also constructs each new slot, and SetCount
 * reserves first, tears down and re-initialises trailing slots when shrinking, then stores the
 * count. Gizmo constructors fill an array header at 4, an int at 16 and an entity proxy at 20, and
 * the string-table sort callback reads the shared statics g_sortIdx and g_bInvertSort, which must
 * be set before a sort starts.
 */
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Writes offsets 4 through 59: a string at 4, four zero ints at 8 to 20, three zero floats at
    /// 24 to 32, the ints at 36 and 40 set to 1, and four zero floats at 44 to 56. The int at
    /// offset 0 is not written.
    /// </summary>
    internal static unsafe void Construct(Genome.aCInsertType* a)
    {
        StringConstruct((bCString*)((nint)a + 4));
        *(int*)((nint)a + 8) = 0;
        *(int*)((nint)a + 12) = 0;
        *(int*)((nint)a + 16) = 0;
        *(int*)((nint)a + 20) = 0;
        *(float*)((nint)a + 24) = 0.0f;
        *(float*)((nint)a + 28) = 0.0f;
        *(float*)((nint)a + 32) = 0.0f;
        *(int*)((nint)a + 36) = 1;
        *(int*)((nint)a + 40) = 1;
        *(float*)((nint)a + 44) = 0.0f;
        *(float*)((nint)a + 48) = 0.0f;
        *(float*)((nint)a + 52) = 0.0f;
        *(float*)((nint)a + 56) = 0.0f;
    }

    /// <summary>
    /// The count lives at offset 4 of the header; the capacity at offset 8 is not consulted.
    /// </summary>
    internal static unsafe int GetVectorCount(VectorList* a) => *(int*)((nint)a + 4);

    /// <summary>
    /// Address of element a_iIndex in a 12-byte stride from the buffer pointer at offset 0, with no
    /// bounds check; index 2 yields buffer + 24.
    /// </summary>
    internal static unsafe bCVector *GetVectorAt(VectorList* a, int a_iIndex) => (bCVector*)(a_iIndex * 12 + *(int*)a);

    internal static unsafe void VectorArrayAdd(VectorArray* a, bCVector* a_Element)
    {
        int iNewCount = *(int*)((nint)a + 4) + 1;
        // iGrow starts at -1 and flips to 0 (the default growth rule) when the new count is
        // non-zero. A count of 3 becomes 4, and on an array with capacity 0, GrowStep(0, 0) adds 8
        // for a capacity of 12 (144 bytes).
        int iGrow = -1;
        if (iNewCount != 0)
        {
            iGrow = ~iGrow;
        }
        // The reserve runs before the count is raised and before the slot address is computed,
        // because the reallocation can move the buffer; the element address is read back from
        // offset 0 afterwards.
        VectorArrayReserve(a, iNewCount, iGrow);
        *(int*)((nint)a + 4) = iNewCount;
        // Copy-constructs into the last slot, (iNewCount - 1) * 12 bytes into the buffer, which
        // VectorArrayReserve left unconstructed.
        VectorCopyConstruct((bCVector*)(*(int*)a + (iNewCount * 12 - 12)), a_Element);
    }

    /// <summary>
    /// Frees the buffer and zeroes the whole 12-byte header, so the array reads as empty
    /// afterwards. A null header or a null buffer does nothing, and the elements are not destructed
    /// first.
    /// </summary>
    internal static unsafe void ReleaseArray(mm* a)
    {
        if (a != null)
        {
            uint uBuffer = unchecked((uint)*(int*)a);
            if (0U != uBuffer)
            {
                FreeMemory(GetMemoryAdmin(), uBuffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    /// <summary>
    /// Same release as ReleaseArray(mm*): a null header or null buffer does nothing, otherwise the
    /// buffer is freed and buffer, count and capacity are zeroed.
    /// </summary>
    internal static unsafe void ReleaseArray(EntityOriginalInfoArray* a)
    {
        if (a != null)
        {
            uint uBuffer = unchecked((uint)*(int*)a);
            if (0U != uBuffer)
            {
                FreeMemory(GetMemoryAdmin(), uBuffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    /// <summary>
    /// Reserves room for a_iCapacity 12-byte vectors with the usual growth rule (see
    /// NestedArrayReserve); the new slots are not constructed.
    /// </summary>
    internal static unsafe void VectorArrayReserve(VectorArray* a, int a_iCapacity, int a_iGrow)
    {
        // Only grows: a request of 0, or one within the current capacity, leaves the buffer alone,
        // so the array cannot shrink here.
        if (0 != a_iCapacity && *(int*)((nint)a + 8) < a_iCapacity)
        {
            // The grow step comes from the old capacity, not from the request. With capacity 16, a
            // request for 17 and a_iGrow 0, GrowStep gives max(8, 2) = 8, for a new capacity of
            // 25, or 300 bytes.
            int iNewCapacity = GrowStep(*(int*)((nint)a + 8), a_iGrow) + a_iCapacity;
            *(int*)a = (int)ReallocMemory(GetMemoryAdmin(), *(int*)a, unchecked((uint)iNewCapacity * 12U));
            *(int*)((nint)a + 8) = iNewCapacity;
        }
    }

    /// <summary>
    /// The extra slots a reserve adds: a_iGrow when positive, none when negative, and for 0 one
    /// eighth of the capacity clamped to 8..1024.
    /// </summary>
    internal static int GrowStep(int a_iCapacity, int a_iGrow)
    {
        // For a capacity of 100 the default step is 100 >> 3 = 12; 40 gives 5, raised to 8; 16000
        // gives 2000, lowered to 1024.
        return a_iGrow > 0 ? a_iGrow : a_iGrow < 0 ? 0 : System.Math.Min(1024, System.Math.Max(8, a_iCapacity >> 3));
    }

    /// <summary>
    /// InitClassWord copies whatever value this holds at the moment it is called.
    /// </summary>
    internal static int bie;

    /// <summary>
    /// Writes the current value of bie into the int at offset 4 and reports success with 1; the
    /// rest of the object is untouched.
    /// </summary>
    internal static unsafe int InitClassWord(mq* a)
    {
        *(int*)((nint)a + 4) = bie;
        return 1;
    }

    /// <summary>
    /// Copies only the int at offset 4 from the source and returns 1; the source is read at that
    /// offset whatever its declared type.
    /// </summary>
    internal static unsafe int CopyFrom(mq* a, bCObjectBase* a_Source)
    {
        *(int*)((nint)a + 4) = *(int*)((nint)a_Source + 4);
        return 1;
    }

    /// <summary>
    /// Detaches the entity first, then frees the array buffer at offset 4 without destructing its
    /// elements and zeroes its header. Finally it resets offset 16 to -1, matching what the gizmo
    /// base constructor sets up.
    /// </summary>
    internal static unsafe void GizmoClear(aCGizmoBase* a)
    {
        EntityProxySetEntity((eCEntityProxy *)((nint)a + 20), null);
        mr* pArray = (mr*)((nint)a + 4);
        if (pArray != null)
        {
            uint uBuffer = unchecked((uint)*(int*)pArray);
            if (0U != uBuffer)
            {
                FreeMemory(GetMemoryAdmin(), uBuffer);
                *(int*)pArray = 0;
                *(int*)((nint)pArray + 4) = 0;
                *(int*)((nint)pArray + 8) = 0;
            }
        }
        *(int*)((nint)a + 16) = -1;
    }

    /// <summary>
    /// Gizmo base constructor: an empty array, -1 at offset 16 and a proxy to no entity, the state
    /// that GizmoClear leaves behind.
    /// </summary>
    internal static unsafe void Construct(aCGizmoBase* a)
    {
        // Zeroes the 12-byte array header at offset 4 (buffer, count and capacity).
        Construct((np*)((nint)a + 4));
        *(int*)((nint)a + 16) = -1;
        // Initialises one 28-byte record at offset 20, the proxy that GizmoSetEntity,
        // GizmoGetEntity and GizmoClear go through, so the base covers offsets 4 through 47.
        ConstructRecords((void*)((nint)a + 20), 1, 28);
    }

    /// <summary>
    /// Returns true for every gizmo without reading it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool fmw(aCGizmoBase* a) => true;

    /// <summary>
    /// Routes through the proxy at offset 20; passing null detaches the gizmo, as GizmoClear does.
    /// </summary>
    internal static unsafe void GizmoSetEntity(aCGizmoBase* a, eCEntity* a_pEntity) => EntityProxySetEntity((eCEntityProxy *)((nint)a + 20), a_pEntity);

    internal static unsafe eCEntity* GizmoGetEntity(aCGizmoBase* a) => EntityProxyGetEntity((eCEntityProxy *)((nint)a + 20));

    /// <summary>
    /// a_matWorld is written only when the proxy holds an entity; otherwise it keeps whatever the
    /// caller put there, so callers should initialise it.
    /// </summary>
    internal static unsafe void GizmoGetWorldMatrix(aCGizmoBase* a, bCMatrix* a_matWorld)
    {
        eCEntityProxy* pProxy = (eCEntityProxy*)((nint)a + 20);
        if (EntityProxyGetEntity(pProxy) != null)
        {
            MatrixAssign(a_matWorld, EntityGetWorldMatrix(EntityProxyGetEntity(pProxy)));
        }
    }

    /// <summary>
    /// Returns false and reads none of its arguments, so the base gizmo does not take mouse
    /// movement.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GizmoOnMouseMove(aCGizmoBase* a, eCCameraBase* a_pCurrentCamera, bCPoint* a_pntMouseDelta, float a_fMoveScale) => false;

    /// <summary>
    /// The same release that GizmoClear performs inline on its array at offset 4.
    /// </summary>
    internal static unsafe void ReleaseArray(mr* a)
    {
        if (a != null)
        {
            uint uBuffer = unchecked((uint)*(int*)a);
            if (0U != uBuffer)
            {
                FreeMemory(GetMemoryAdmin(), uBuffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    /// <summary>
    /// The fields at 48 and 52 lie past the 4 to 47 range that the base constructor writes, so
    /// setting them before the base call loses nothing. The field at 52 starts as 1.0f and the one
    /// at 48 as 0.
    /// </summary>
    internal static unsafe void Construct(aCGizmoEntityTransform* a)
    {
        *(int*)((nint)a + 48) = 0;
        *(float*)((nint)a + 52) = 1.0f;
        Construct((aCGizmoBase*)a);
    }

    /// <summary>
    /// Reserves one slot more than the count, with 12-byte elements: a count of 5 asks for 6 slots,
    /// and if the capacity at offset 0 is below 6, the buffer at offset 4 is reallocated to 72
    /// bytes. A count of 0 does not reallocate, capacity does not shrink, and the new count is
    /// stored at offset 2 in every case.
    /// </summary>
    internal static unsafe void SmallArraySetCount(VectorSmallArray* a, ushort a_u16Count)
    {
        int iCapacity;
        if (a_u16Count == 0)
        {
            iCapacity = 0;
        }
        else
        {
            iCapacity = a_u16Count + 1;
        }
        ushort u16Capacity = unchecked((ushort)iCapacity);
        if (u16Capacity > *(ushort*)a)
        {
            *(ushort*)a = u16Capacity;
            *(int*)((nint)a + 4) = (int)ReallocMemory(GetMemoryAdmin(), *(int*)((nint)a + 4), unchecked((uint)u16Capacity * 12U));
        }

        *(ushort*)((nint)a + 2) = a_u16Count;
    }

    /// <summary>
    /// Buffer at offset 4, 12-byte stride. The index is cut to 16 bits before scaling, matching the
    /// ushort count, and no bounds check is made.
    /// </summary>
    internal static unsafe bCVector *GetVectorAt(VectorSmallArray* a, int a_iIndex) => (bCVector*)(unchecked((ushort)a_iIndex * 12) + *(int*)((nint)a + 4));

    /// <summary>
    /// Like the entity transform constructor, plus a zeroed int at 56; all three fields sit above
    /// the base's offsets 4 to 47.
    /// </summary>
    internal static unsafe void Construct(aCGizmoEntityTransformCapsule* a)
    {
        *(int*)((nint)a + 48) = 0;
        *(float*)((nint)a + 52) = 1.0f;
        *(int*)((nint)a + 56) = 0;
        Construct((aCGizmoBase*)a);
    }

    /// <summary>
    /// Same field setup as the capsule constructor, followed by the base constructor.
    /// </summary>
    internal static unsafe void Construct(aCGizmoEntityTransformOBB* a)
    {
        *(int*)((nint)a + 48) = 0;
        *(float*)((nint)a + 52) = 1.0f;
        *(int*)((nint)a + 56) = 0;
        Construct((aCGizmoBase*)a);
    }

    /// <summary>
    /// Walks a_iElements consecutive 12-byte headers, freeing each non-null buffer and zeroing that
    /// header. Null buffers are skipped, a count of 0 does nothing, and elements inside the buffers
    /// are not destructed.
    /// </summary>
    internal static unsafe void DestroyArrays(PointerArray* a_pArray, int a_iElements)
    {
        if (a_iElements != 0)
        {
            do
            {
                a_iElements = a_iElements - 1;
                uint uBuffer = unchecked((uint)*(int*)a_pArray);
                if (0U != uBuffer)
                {
                    FreeMemory(GetMemoryAdmin(), uBuffer);
                    *(int*)a_pArray = 0;
                    *(int*)((nint)a_pArray + 4) = 0;
                    *(int*)((nint)a_pArray + 8) = 0;
                }
                a_pArray = (PointerArray*)((nint)a_pArray + 12);
            }
            while (a_iElements != 0);
        }
    }

    /// <summary>
    /// Constructs a_iElements empty 12-byte headers.
    /// </summary>
    internal static unsafe void ConstructArrays(PointerArray* a_pArray, int a_iElements)
    {
        for (; a_iElements != 0; a_iElements--)
        {
            Construct((np*)a_pArray);
            a_pArray = (PointerArray*)((nint)a_pArray + 12);
        }
    }

    internal static unsafe void NestedArraySetCount(NestedArray* a, int a_iCount)
    {
        // The grow argument is 0 (default step) for a non-zero count and -1 (no extra slots) for
        // zero; a count of 0 also makes the reserve do nothing.
        int iGrow = -1;
        if (a_iCount != 0)
        {
            iGrow = ~iGrow;
        }
        int iOldSize;
        int iOffset;
        NestedArrayReserve(a, a_iCount, iGrow);
        iOldSize = *(int*)((nint)a + 4);
        // The two tests reduce to a_iCount < iOldSize. Only a smaller count does work here: the
        // trailing headers are freed and then re-zeroed, so each slot up to capacity stays an
        // empty header. Going from count 10 to 7 releases and resets headers 7, 8 and 9, starting
        // at byte 84, and keeps the capacity.
        if (a_iCount <= iOldSize && a_iCount < iOldSize)
        {
            iOffset = a_iCount * 12;
            DestroyArrays((PointerArray*)(iOffset + *(int*)a), iOldSize - a_iCount);
            // The length is read from offset 4 before the count is updated, so it equals iOldSize
            // - a_iCount.
            ConstructArrays((PointerArray*)(iOffset + *(int*)a), *(int*)((nint)a + 4) - a_iCount);
        }
        *(int*)((nint)a + 4) = a_iCount;
    }

    /// <summary>
    /// Grows a 12-byte-header array and constructs each new header, so slots past the count are
    /// empty arrays that DestroyArrays and NestedArraySetCount can work on. A request of 0, or one
    /// within capacity, does nothing.
    /// </summary>
    internal static unsafe void NestedArrayReserve(NestedArray* a, int a_iCapacity, int a_iGrow)
    {
        if (0 != a_iCapacity)
        {
            int iNewCapacity;
            int iDefaultGrow;
            int iGrow;
            int iOldCapacity = *(int*)((nint)a + 8);
            if (iOldCapacity < a_iCapacity)
            {
                iGrow = 0;
                if (a_iGrow is > 0)
                {
                    iGrow = a_iGrow;
                }
                else if (a_iGrow == 0)
                {
                    iDefaultGrow = iOldCapacity >> 3;
                    if (1024 < iDefaultGrow)
                    {
                        iGrow = 1024;
                    }
                    else
                    {
                        iGrow = 8 > iDefaultGrow ? 8 : iDefaultGrow;
                    }
                }
                // With old capacity 100, a request of 101 and a_iGrow 0, the step is 12 and the
                // new capacity 113, reallocated to 1356 bytes.
                iNewCapacity = iGrow + a_iCapacity;
                void* pNew = ReallocMemory(GetMemoryAdmin(), *(int*)a, unchecked((uint)iNewCapacity * 12U));
                *(int*)a = (int)pNew;
                // Construction starts at the old capacity, not at the count, and covers
                // iNewCapacity - iOldCapacity headers (13 in the example above). The capacity is
                // stored only afterwards, because the start offset reads it.
                ConstructArrays((PointerArray*)(*(int*)((nint)a + 8) * 12 + (nint)pNew), iNewCapacity - iOldCapacity);
                *(int*)((nint)a + 8) = iNewCapacity;
            }
        }
    }

    /// <summary>
    /// Trims the capacity to the count for 4-byte elements. Equal count and capacity do nothing,
    /// and a count of 0 frees the buffer and zeroes the header. Otherwise a count of 3 with
    /// capacity 20 reallocates to 12 bytes and sets the capacity to 3.
    /// </summary>
    internal static unsafe void CompactArray4(PointerArray* a)
    {
        int iCount = *(int*)((nint)a + 4);
        if (iCount != *(int*)((nint)a + 8))
        {
            if (iCount == 0)
            {
                uint uBuffer = unchecked((uint)*(int*)a);
                if (0U != uBuffer)
                {
                    FreeMemory(GetMemoryAdmin(), uBuffer);
                    *(int*)a = 0;
                    *(int*)((nint)a + 4) = 0;
                    *(int*)((nint)a + 8) = 0;
                }
            }
            else
            {
                *(int*)a = (int)ReallocMemory(GetMemoryAdmin(), *(int*)a, unchecked((uint)iCount << 2));
                *(int*)((nint)a + 8) = *(int*)((nint)a + 4);
            }
        }
    }

    /// <summary>
    /// The index of the first element equal to *a_ElementSeek, or -1.
    /// </summary>
    internal static unsafe int ListIndexOf(EntityPointerList* a, eCEntity** a_ElementSeek)
    {
        // Pointer values are compared as 32-bit ints, so a match means the same entity object. The
        // count at offset 4 is reread on each pass.
        for (int i = 0; i < *(int*)((nint)a + 4); i++)
        {
            if (*(int*)GetEntityAt(a, i) == (int)*a_ElementSeek)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// 16-byte stride from the buffer at offset 4, with the index truncated to 16 bits and no
    /// bounds check.
    /// </summary>
    internal static unsafe bCVector4 *GetVector4At(Vector4SmallArray* a, int a_iIndex) => (bCVector4*)(unchecked((ushort)a_iIndex * 16) + *(int*)((nint)a + 4));

    /// <summary>
    /// Returns the address of the int at offset 4, not its value, so callers can read or write it
    /// in place.
    /// </summary>
    internal static unsafe int* fwh(lg* a) => (int*)((nint)a + 4);

    /// <summary>
    /// 4-byte stride from the buffer pointer at offset 0, with no bounds check.
    /// </summary>
    internal static unsafe int* GetIntAt(PropertySetList* a, int a_iIndex) => (int*)(a_iIndex * 4 + *(int*)a);

    internal static unsafe void ListRemove(PropertySetArray* a, int* a_ElementSeek)
    {
        // The array is searched through its list view, which reads the same buffer and count
        // offsets.
        int iIndex = ListIndexOf((PropertySetList*)a, a_ElementSeek);
        int iTail;
        int iCount = *(int*)((nint)a + 4);
        // The cast to uint turns the -1 not-found result into a huge value, so a missing element
        // leaves the array untouched.
        if (unchecked((uint)iIndex) < (uint)iCount)
        {
            iTail = iCount - iIndex - 1;
            if (iTail > 0)
            {
                // Shifts the iTail slots after the match down by one: with count 5 and index 1, 12
                // bytes move from slot 2 to slot 1. Removing the last element moves nothing and
                // only lowers the count, and the removed value is not released.
                int pElement = iIndex * 4 + *(int*)a;
                memmove(pElement, pElement + 4, unchecked((uint)iTail << 2));
            }
            *(int*)((nint)a + 4) = *(int*)((nint)a + 4) - 1;
        }
    }

    /// <summary>
    /// Checks against the count at offset 2, not the capacity at offset 0, so a slot that is
    /// allocated but unused reports false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsValidArrayIndex(EntityPointerSmallArray* a, ushort a_u16Index) => a_u16Index < *(ushort*)((nint)a + 2);

    /// <summary>
    /// Unlike ReleaseArray, there is no null check on the header itself, so a must point at a valid
    /// header; a null buffer leaves the header as it is.
    /// </summary>
    internal static unsafe void ClearArray(nc* a)
    {
        uint uBuffer = unchecked((uint)*(int*)a);
        if (0U != uBuffer)
        {
            FreeMemory(GetMemoryAdmin(), uBuffer);
            *(int*)a = 0;
            *(int*)((nint)a + 4) = 0;
            *(int*)((nint)a + 8) = 0;
        }
    }

    internal static unsafe void SmallArrayRemoveAt(IntSmallArray* a, ushort a_u16Ref)
    {
        int iCount;
        iCount = *(ushort*)((nint)a + 2);
        if (iCount != 0)
        {
            int pElement = a_u16Ref * 4 + *(int*)((nint)a + 4);
            // The bytes moved are (count - a_u16Ref) * 4 - 4, that is, the elements after
            // a_u16Ref: count 5 with index 1 moves 12 bytes, and index 4 moves none. The index is
            // not range-checked here, so it must be below the count. The count at offset 2 then
            // drops by one, while capacity and buffer stay.
            memmove(pElement, pElement + 4, (unchecked((uint)iCount) - a_u16Ref) * 4U - 4U);
            *(short*)((nint)a + 2) = unchecked((short)(*(ushort*)((nint)a + 2) - 1));
        }
    }

    /// <summary>
    /// These wrappers forward to the bCBox stored at offset 4 of the volume, so each transform and
    /// intersection acts on that embedded box.
    /// </summary>
    internal static unsafe void BoxTransform(BoxVolume* a, bCMatrix* a_matTransform) => BoxTransform((bCBox*)((nint)a + 4), a_matTransform);

    internal static unsafe void BoxTranslate(BoxVolume* a, bCVector* a_vecTranslate) => BoxTranslate((bCBox*)((nint)a + 4), a_vecTranslate);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BoxIntersects(BoxVolume* a, bCPlane* a_Other) => BoxIntersects((bCBox*)((nint)a + 4), a_Other);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BoxIntersects(BoxVolume* a, bCUnitedRay* a_Other, float* a_fDistance) => BoxIntersects((bCBox*)((nint)a + 4), a_Other, a_fDistance);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BoxIntersects(BoxVolume* a, bCTriangle* a_Other) => BoxIntersects((bCBox*)((nint)a + 4), a_Other);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BoxIntersects(BoxVolume* a, bCBox* a_Other) => BoxIntersects((bCBox*)((nint)a + 4), a_Other);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BoxIntersects(BoxVolume* a, bCFrustum* a_Other) => BoxIntersects((bCBox*)((nint)a + 4), a_Other);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BoxIntersects(BoxVolume* a, bCSphere* a_Other) => BoxIntersects((bCBox*)((nint)a + 4), a_Other);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BoxIntersects(BoxVolume* a, bCVector* a_Other) => BoxIntersects((bCBox*)((nint)a + 4), a_Other);

    /// <summary>
    /// Same header reset as the other ClearArray overloads, with no per-element teardown.
    /// </summary>
    internal static unsafe void ClearArray(li* a)
    {
        uint uBuffer = unchecked((uint)*(int*)a);
        if (0U != uBuffer)
        {
            FreeMemory(GetMemoryAdmin(), uBuffer);
            *(int*)a = 0;
            *(int*)((nint)a + 4) = 0;
            *(int*)((nint)a + 8) = 0;
        }
    }

    /// <summary>
    /// The index of the first element equal to *a_ElementSeek, or -1.
    /// </summary>
    internal static unsafe int ListIndexOf(PropertySetList* a, int* a_ElementSeek)
    {
        for (int i = 0; i < *(int*)((nint)a + 4); i++)
        {
            // Compares the stored ints directly, using GetIntAt only to find each slot.
            if (*GetIntAt(a, i) == *a_ElementSeek)
                return i;
        }
        return -1;
    }

    internal static unsafe void ListRemoveAt(EntityPointerArray* a, int a_iIndex)
    {
        int iTail;
        int iCount = *(int*)((nint)a + 4);
        // A negative index also fails once cast to uint, so an index out of range on either side
        // leaves the array unchanged.
        if (unchecked((uint)a_iIndex) < (uint)iCount)
        {
            iTail = iCount - a_iIndex - 1;
            if (iTail > 0)
            {
                int pElement = a_iIndex * 4 + *(int*)a;
                memmove(pElement, pElement + 4, unchecked((uint)iTail << 2));
            }
            *(int*)((nint)a + 4) = *(int*)((nint)a + 4) - 1;
        }
    }

    internal static unsafe void SmallArrayGrow(IntSmallArray* a)
    {
        ushort u16Capacity = *(ushort*)a;
        // Grows only when full, that is, when the count at offset 2 has reached the capacity at
        // offset 0. The step is a quarter of the capacity above 64, 16 for 9 to 64, and 4 up to 8,
        // so capacity 8 grows to 12, 40 to 56, and 100 to 125 (500 bytes).
        if (*(ushort*)((nint)a + 2) >= u16Capacity)
        {
            int iGrow;
            ushort u16NewCapacity;
            if (u16Capacity > 64)
            {
                iGrow = u16Capacity >>> 2;
            }
            else
            {
                if (u16Capacity <= 8)
                {
                    iGrow = 4;
                }
                else
                {
                    iGrow = 16;
                }
            }
            // The capacity is capped at 65534 so it still fits a ushort. From 65534 the step 16383
            // would pass the limit, so the cap applies, and because the result is not larger than
            // the current capacity, nothing is reallocated.
            if (65535 < u16Capacity + iGrow)
            {
                u16NewCapacity = 65534;
            }
            else
            {
                u16NewCapacity = unchecked((ushort)(iGrow + u16Capacity));
            }
            if (u16NewCapacity > *(ushort*)a)
            {
                *(ushort*)a = u16NewCapacity;
                *(int*)((nint)a + 4) = (int)ReallocMemory(GetMemoryAdmin(), *(int*)((nint)a + 4), unchecked((uint)u16NewCapacity) << 2);
            }
        }
    }

    internal static unsafe void SmallArraySetCount(IntSmallArray* a, ushort a_u16Count)
    {
        int iCapacity;
        // Same sizing rule as SmallArraySetCount but with 4-byte elements: a count of 10 reserves
        // 11 slots (44 bytes). Zero reserves nothing, and the count is always stored.
        if (a_u16Count == 0)
        {
            iCapacity = 0;
        }
        else
        {
            iCapacity = a_u16Count + 1;
        }
        ushort u16Capacity = unchecked((ushort)iCapacity);
        if (u16Capacity > *(ushort*)a)
        {
            *(ushort*)a = u16Capacity;
            *(int*)((nint)a + 4) = (int)ReallocMemory(GetMemoryAdmin(), *(int*)((nint)a + 4), unchecked((uint)u16Capacity) << 2);
        }

        *(ushort*)((nint)a + 2) = a_u16Count;
    }

    /// <summary>
    /// Reads the int at offset 8 and returns it as a script pointer, with no null check.
    /// </summary>
    internal static unsafe gCInfoScript_PS *GetInfoScript(ni* a) => (gCInfoScript_PS*)*(int*)((nint)a + 8);

    internal static unsafe int GetInfoCount(InfoPointerArray* a) => *(int*)((nint)a + 4);

    /// <summary>
    /// Returns the address of the slot that holds the pointer (4-byte stride), so callers
    /// dereference once more to reach the info itself.
    /// </summary>
    internal static unsafe gCInfo_PS **GetInfoAt(InfoPointerArray* a, int a_iIndex) => (gCInfo_PS**)(a_iIndex * 4 + *(int*)a);

    /// <summary>
    /// Zeroes buffer, count and capacity and returns the same pointer, so the call can be used
    /// inline; ConstructArrays and the gizmo base constructor both use it.
    /// </summary>
    internal static unsafe np* Construct(np* a)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        return a;
    }

    internal static unsafe void ClearArray(np* a)
    {
        uint uBuffer = unchecked((uint)*(int*)a);
        if (0U != uBuffer)
        {
            FreeMemory(GetMemoryAdmin(), uBuffer);
            *(int*)a = 0;
            *(int*)((nint)a + 4) = 0;
            *(int*)((nint)a + 8) = 0;
        }
    }

    /// <summary>
    /// 4-byte stride from the buffer at offset 0, computed with a shift, with no bounds check.
    /// </summary>
    internal static unsafe nk* GetElementAt(nj* a, int a_iIndex) => (nk*)((a_iIndex << 2) + *(int*)a);

    /// <summary>
    /// Each holder constructs its map at the holder's own address and returns the holder, so holder
    /// and map start at the same offset.
    /// </summary>
    internal static unsafe EntityStringMapHolder* Construct(EntityStringMapHolder* a)
    {
        MapConstruct((EntityStringMap*)a);
        return a;
    }

    internal static unsafe StringMatrixMapHolder* Construct(StringMatrixMapHolder* a)
    {
        MapConstruct((StringMatrixMap*)a);
        return a;
    }

    internal static unsafe StringStringMapHolder* Construct(StringStringMapHolder* a)
    {
        MapConstruct((StringStringMap*)a);
        return a;
    }

    internal static unsafe void ListRemove(EntityPointerArray* a, eCEntity **a_ElementSeek)
    {
        int iIndex = ListIndexOf((EntityPointerList*)a, a_ElementSeek);
        int iTail;
        int iCount = *(int*)((nint)a + 4);
        // A not-found result from ListIndexOf fails the unsigned check, and the array is left
        // unchanged.
        if (unchecked((uint)iIndex) < (uint)iCount)
        {
            iTail = iCount - iIndex - 1;
            if (iTail > 0)
            {
                int pElement = iIndex * 4 + *(int*)a;
                memmove(pElement, pElement + 4, unchecked((uint)iTail << 2));
            }
            *(int*)((nint)a + 4) = *(int*)((nint)a + 4) - 1;
        }
    }

    /// <summary>
    /// Same null-tolerant free and header reset as ReleaseArray(mm*).
    /// </summary>
    internal static unsafe void ReleaseArray(ob* a)
    {
        if (a != null)
        {
            uint uBuffer = unchecked((uint)*(int*)a);
            if (0U != uBuffer)
            {
                FreeMemory(GetMemoryAdmin(), uBuffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    internal static unsafe void ReleaseArray(oc* a)
    {
        if (a != null)
        {
            uint uBuffer = unchecked((uint)*(int*)a);
            if (0U != uBuffer)
            {
                FreeMemory(GetMemoryAdmin(), uBuffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    internal static unsafe void ReleaseArray(od* a)
    {
        if (a != null)
        {
            uint uBuffer = unchecked((uint)*(int*)a);
            if (0U != uBuffer)
            {
                FreeMemory(GetMemoryAdmin(), uBuffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    internal static unsafe void ReleaseArray(ol* a)
    {
        if (a != null)
        {
            uint uBuffer = unchecked((uint)*(int*)a);
            if (0U != uBuffer)
            {
                FreeMemory(GetMemoryAdmin(), uBuffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    /// <summary>
    /// Zeroes a 12-byte header the same way as Construct(np*) and returns it.
    /// </summary>
    internal static unsafe gp* Construct(gp* a)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        return a;
    }

    internal static unsafe void ReleaseArray(om* a)
    {
        if (a != null)
        {
            uint uBuffer = unchecked((uint)*(int*)a);
            if (0U != uBuffer)
            {
                FreeMemory(GetMemoryAdmin(), uBuffer);
                *(int*)a = 0;
                *(int*)((nint)a + 4) = 0;
                *(int*)((nint)a + 8) = 0;
            }
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LocEntriesMatch(eCLocTable.SEntry* a, eCLocTable.SEntry* a_entry2)
    {
        int iMatch;
        // The entries match when UnicodeStringIsEqual holds for either the strings at offset 4 or
        // the strings at offset 0.
        if (!UnicodeStringIsEqual((bCUnicodeString*)((nint)a + 4), (bCUnicodeString*)((nint)a_entry2 + 4)) && !UnicodeStringIsEqual((bCUnicodeString*)a, (bCUnicodeString*)a_entry2))
        {
            iMatch = 0;
        }
        else
        {
            iMatch = 1;
        }

        return iMatch != 0;
    }

    // The column and direction that g_SortStringsCbk sorts the string table rows by.
    internal static int g_sortIdx;
    internal static bool g_bInvertSort;

    /// <summary>
    /// Each argument points at a row header whose first int is a buffer of 4-byte strings, and the
    /// column offset is g_sortIdx * 4, so column 2 compares the strings at buffer + 8. Without
    /// inversion a smaller value gives -1 and a larger one gives 1; with g_bInvertSort set, control
    /// skips to the second block, where the signs are swapped. g_sortIdx must stay below the string
    /// count of every row, as no bounds check is made.
    /// </summary>
    internal static unsafe int g_SortStringsCbk(void* _obj1, void* _obj2)
    {
        int iOffset;
        bCUnicodeString* pSecond;
        if (!g_bInvertSort)
        {
            iOffset = g_sortIdx * 4;
            pSecond = (bCUnicodeString*)(iOffset + *(int*)_obj2);
            if (UnicodeStringIsLess((bCUnicodeString*)(*(int*)_obj1 + iOffset), pSecond))
            {
                return -1;
            }
            iOffset = g_sortIdx * 4;
            pSecond = (bCUnicodeString*)(iOffset + *(int*)_obj2);
            if (UnicodeStringIsGreater((bCUnicodeString*)(*(int*)_obj1 + iOffset), pSecond))
            {
                return 1;
            }
            // Reached only in the non-inverted case, where equal strings end with 0.
            if (!g_bInvertSort)
            {
                return 0;
            }
        }
        iOffset = g_sortIdx * 4;
        pSecond = (bCUnicodeString*)(iOffset + *(int*)_obj2);
        if (UnicodeStringIsLess((bCUnicodeString*)(*(int*)_obj1 + iOffset), pSecond))
        {
            return 1;
        }
        iOffset = g_sortIdx * 4;
        pSecond = (bCUnicodeString*)(iOffset + *(int*)_obj2);
        if (UnicodeStringIsGreater((bCUnicodeString*)(*(int*)_obj1 + iOffset), pSecond))
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Offset 8 of the iterator holds the current node; the value sits 4 bytes into that node, and
    /// its address is returned.
    /// </summary>
    internal static unsafe gCAttribute **GetIteratorValue(AttributeMap.bCConstIterator* a) => (gCAttribute**)(*(int*)((nint)a + 8) + 4);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEqual(AttributeMap.bCConstIterator* a, AttributeMap.bCConstIterator* _X)
    {
        int iEqual;
        // The iterators differ if any of their three ints differs; the method returns true in that
        // case and false only when all three match.
        if (*(int*)a != *(int*)_X || *(int*)((nint)a + 8) != *(int*)((nint)_X + 8) || *(int*)((nint)a + 4) != *(int*)((nint)_X + 4))
        {
            iEqual = 0;
        }
        else
        {
            iEqual = 1;
        }
        return iEqual == 0;
    }

    /// <summary>
    /// Fills b with the map's address at 0, the int at offset 4 of the map at 4, and 0 at 8, where
    /// GetIteratorValue expects the node, then returns b. The caller supplies the iterator storage.
    /// </summary>
    internal static unsafe AttributeMap.bCConstIterator* GetMapBegin(AttributeMap* a, AttributeMap.bCConstIterator* b)
    {
        *(int*)b = (int)a;
        *(int*)((nint)b + 4) = *(int*)((nint)a + 4);
        *(int*)((nint)b + 8) = 0;
        return b;
    }

    /// <summary>
    /// 4-byte stride from the buffer at offset 0; each slot is one bCUnicodeString.
    /// </summary>
    internal static unsafe bCUnicodeString *GetUnicodeStringAt(UnicodeStringList* a, int a_iIndex) => (bCUnicodeString*)(a_iIndex * 4 + *(int*)a);

    internal static unsafe void UnicodeStringArrayAdd(UnicodeStringArray* a, bCUnicodeString* a_Element)
    {
        UnicodeStringArrayAppend(a, a_Element);
    }

    internal static unsafe void UnicodeStringArrayDestruct(UnicodeStringArray* a)
    {
        UnicodeStringArrayDestroy(a);
    }

    internal static unsafe void ClearArray(pd* a)
    {
        uint uBuffer = unchecked((uint)*(int*)a);
        if (0U != uBuffer)
        {
            FreeMemory(GetMemoryAdmin(), uBuffer);
            *(int*)a = 0;
            *(int*)((nint)a + 4) = 0;
            *(int*)((nint)a + 8) = 0;
        }
    }

    /// <summary>
    /// Rows are 12-byte UnicodeStringArray headers laid out back to back from the buffer at offset
    /// 0.
    /// </summary>
    internal static unsafe UnicodeStringArray *GetRowAt(StringTableRowList* a, int a_iIndex) => (UnicodeStringArray*)(a_iIndex * 12 + *(int*)a);

    internal static unsafe void RowArrayAdd(StringTableRowArray* a, UnicodeStringArray* a_Element)
    {
        // SetCount raises the count first, and because RowArrayReserve constructs each new slot,
        // the last row is an empty header when RowArraySetAt destroys and refills it.
        RowArraySetCount(a, *(int*)((nint)a + 4) + 1);
        RowArraySetAt(a, *(int*)((nint)a + 4) - 1, a_Element);
    }

    internal static unsafe void RowArrayDestroy(StringTableRowArray* a)
    {
        uint uBuffer = unchecked((uint)*(int*)a);
        if (0U != uBuffer)
        {
            // Rows are destroyed up to the capacity at offset 8, not the count; this relies on
            // each reserved slot having been constructed by RowArrayReserve.
            DestroyRows((UnicodeStringArray*)uBuffer, *(int*)((nint)a + 8));
            FreeMemory(GetMemoryAdmin(), *(int*)a);
            *(int*)a = 0;
            *(int*)((nint)a + 4) = 0;
            *(int*)((nint)a + 8) = 0;
        }
    }

    /// <summary>
    /// Appends a copy of the string.
    /// </summary>
    internal static unsafe void UnicodeStringArrayAppend(UnicodeStringArray* a, bCUnicodeString* a_Element)
    {
        int iNewCount = *(int*)((nint)a + 4) + 1;
        // The grow argument is 0, the default step, when the new count is non-zero. The array
        // reserves and raises its count before the slot address is taken, so the copy lands in the
        // resized buffer.
        UnicodeStringArraySetCount(a, iNewCount, iNewCount != 0 ? 0 : -1);
        UnicodeStringCopyConstruct(GetUnicodeStringAt((UnicodeStringList*)a, iNewCount - 1), a_Element);
    }

    internal static unsafe void UnicodeStringArrayDestroy(UnicodeStringArray* a)
    {
        int iRemaining;
        uint uBuffer;
        bCUnicodeString* pString;
        // All capacity slots are released with UnicodeStringDestruct, not only the used ones, so
        // every slot must hold a valid string.
        uBuffer = unchecked((uint)*(int*)a);
        if (0U != uBuffer)
        {
            iRemaining = *(int*)((nint)a + 8);
            pString = (bCUnicodeString*)uBuffer;
            if (iRemaining != 0)
            {
                do
                {
                    iRemaining = iRemaining - 1;
                    UnicodeStringDestruct(pString);
                    pString = (bCUnicodeString*)((nint)pString + 4);
                }
                while (iRemaining != 0);
            }
            FreeMemory(GetMemoryAdmin(), *(int*)a);
            *(int*)a = 0;
            *(int*)((nint)a + 4) = 0;
            *(int*)((nint)a + 8) = 0;
        }
    }

    internal static unsafe void RowArraySetCount(StringTableRowArray* a, int a_iCount)
    {
        int iGrow = -1;
        if (a_iCount != 0)
        {
            iGrow = ~iGrow;
        }
        int iOldSize;
        int iOffset;
        // The grow argument is 0 (default step) for a non-zero count and -1 for zero, as in
        // NestedArraySetCount; growing an empty table to 1 row reserves 1 + 8 = 9 rows.
        RowArrayReserve(a, a_iCount, iGrow);
        iOldSize = *(int*)((nint)a + 4);
        // When shrinking, the trailing rows are destroyed and then re-initialised before
        // the count is lowered.
        if (a_iCount <= iOldSize && a_iCount < iOldSize)
        {
            iOffset = a_iCount * 12;
            DestroyRows((UnicodeStringArray*)(iOffset + *(int*)a), iOldSize - a_iCount);
            ConstructRows((UnicodeStringArray*)(iOffset + *(int*)a), *(int*)((nint)a + 4) - a_iCount);
        }
        *(int*)((nint)a + 4) = a_iCount;
    }

    /// <summary>
    /// Assigns a copy of the row a_Element to the row at a_iIndex.
    /// </summary>
    internal static unsafe void RowArraySetAt(StringTableRowArray* a, int a_iIndex, UnicodeStringArray* a_Element)
    {
        // The appends below reallocate only the row's own buffer, not the table's, so this row
        // pointer stays valid through the loop.
        UnicodeStringArray* row = GetRowAt((StringTableRowList*)a, a_iIndex);
        // Destroying first leaves the row with buffer, count and capacity all zero, so the appends
        // rebuild it from nothing, copying a_Element's strings one by one in order.
        UnicodeStringArrayDestroy(row);
        for (int i = 0; i < *(int*)((nint)a_Element + 4); i++)
        {
            UnicodeStringArrayAppend(row, GetUnicodeStringAt((UnicodeStringList*)a_Element, i));
        }
    }

    /// <summary>
    /// Constructs a_iElements empty unicode strings.
    /// </summary>
    internal static unsafe void ConstructUnicodeStrings(bCUnicodeString* a_pArray, int a_iElements)
    {
        ConstructRecords(a_pArray, a_iElements, 4);
    }

    internal static unsafe void UnicodeStringArraySetCount(UnicodeStringArray* a, int a_iCount, int a_iGrow)
    {
        // The reserve runs before the old count is read; growing constructs the new string slots,
        // so a larger count needs no further work below.
        UnicodeStringArrayReserve(a, a_iCount, a_iGrow);
        int iRemove;
        bCUnicodeString* pString;
        int iOldSize = *(int*)((nint)a + 4);
        // When shrinking, each trailing string is released through UnicodeStringDestruct and the
        // slots are re-initialised with ConstructUnicodeStrings.
        if (a_iCount <= iOldSize && a_iCount < iOldSize)
        {
            iRemove = iOldSize - a_iCount;
            pString = (bCUnicodeString*)(a_iCount * 4 + *(int*)a);
            if (iRemove != 0)
            {
                do
                {
                    iRemove = iRemove - 1;
                    UnicodeStringDestruct(pString);
                    pString = (bCUnicodeString*)((nint)pString + 4);
                }
                while (iRemove != 0);
            }
            ConstructUnicodeStrings((bCUnicodeString*)(a_iCount * 4 + *(int*)a), *(int*)((nint)a + 4) - a_iCount);
        }
        *(int*)((nint)a + 4) = a_iCount;
    }

    /// <summary>
    /// Constructs a_iElements empty rows.
    /// </summary>
    internal static unsafe void ConstructRows(UnicodeStringArray* a_pArray, int a_iElements)
    {
        // A row has the same 12-byte buffer, count and capacity header as PointerArray, so zeroing
        // headers yields empty rows.
        ConstructArrays((PointerArray*)a_pArray, a_iElements);
    }

    /// <summary>
    /// Each row releases every string up to its capacity (the int at offset 8), not just its
    /// count, before its buffer is freed.
    /// </summary>
    internal static unsafe void DestroyRows(UnicodeStringArray* a_pArray, int a_iElements)
    {
        int iRemaining;
        uint uBuffer;
        bCUnicodeString* pString;
        if (a_iElements != 0)
        {
            do
            {
                a_iElements = a_iElements - 1;
                uBuffer = unchecked((uint)*(int*)a_pArray);
                if (0U != uBuffer)
                {
                    iRemaining = *(int*)((nint)a_pArray + 8);
                    pString = (bCUnicodeString*)uBuffer;
                    if (iRemaining != 0)
                    {
                        do
                        {
                            iRemaining = iRemaining - 1;
                            UnicodeStringDestruct(pString);
                            pString = (bCUnicodeString*)((nint)pString + 4);
                        }
                        while (iRemaining != 0);
                    }
                    FreeMemory(GetMemoryAdmin(), *(int*)a_pArray);
                    *(int*)a_pArray = 0;
                    *(int*)((nint)a_pArray + 4) = 0;
                    *(int*)((nint)a_pArray + 8) = 0;
                }
                a_pArray = (UnicodeStringArray*)((nint)a_pArray + 12);
            }
            while (a_iElements != 0);
        }
    }

    internal static unsafe void UnicodeStringArrayReserve(UnicodeStringArray* a, int a_iCapacity, int a_iGrow)
    {
        if (0 != a_iCapacity)
        {
            int iNewCapacity;
            int iDefaultGrow;
            int iGrow;
            int iOldCapacity = *(int*)((nint)a + 8);
            if (iOldCapacity < a_iCapacity)
            {
                iGrow = 0;
                // Same growth rule as NestedArrayReserve for 4-byte string slots: a_iGrow > 0 is
                // used as given, 0 means capacity/8 clamped to 8..1024, and a negative value adds
                // nothing.
                if (a_iGrow is > 0)
                {
                    iGrow = a_iGrow;
                }
                else if (a_iGrow == 0)
                {
                    iDefaultGrow = iOldCapacity >> 3;
                    if (1024 < iDefaultGrow)
                    {
                        iGrow = 1024;
                    }
                    else
                    {
                        iGrow = 8 > iDefaultGrow ? 8 : iDefaultGrow;
                    }
                }
                iNewCapacity = iGrow + a_iCapacity;
                void* pNew = ReallocMemory(GetMemoryAdmin(), *(int*)a, unchecked((uint)iNewCapacity) << 2);
                *(int*)a = (int)pNew;
                // New strings are constructed from slot iOldCapacity onward: capacity 8 with a
                // request of 9 and grow 0 gives 17 slots (68 bytes) and constructs 9 strings
                // starting at byte 32.
                ConstructUnicodeStrings((bCUnicodeString*)(*(int*)((nint)a + 8) * 4 + (nint)pNew), iNewCapacity - iOldCapacity);
                *(int*)((nint)a + 8) = iNewCapacity;
            }
        }
    }

    internal static unsafe void RowArrayReserve(StringTableRowArray* a, int a_iCapacity, int a_iGrow)
    {
        if (0 != a_iCapacity)
        {
            int iNewCapacity;
            int iDefaultGrow;
            int iGrow;
            int iOldCapacity = *(int*)((nint)a + 8);
            if (iOldCapacity < a_iCapacity)
            {
                iGrow = 0;
                // Same growth rule as NestedArrayReserve for 12-byte rows.
                if (a_iGrow is > 0)
                {
                    iGrow = a_iGrow;
                }
                else if (a_iGrow == 0)
                {
                    iDefaultGrow = iOldCapacity >> 3;
                    if (1024 < iDefaultGrow)
                    {
                        iGrow = 1024;
                    }
                    else
                    {
                        iGrow = 8 > iDefaultGrow ? 8 : iDefaultGrow;
                    }
                }
                iNewCapacity = iGrow + a_iCapacity;
                // With capacity 16, a request of 17 and grow 0, the step is 8, so 25 rows (300
                // bytes) are allocated and rows 16 to 24 are constructed below.
                void* pNew = ReallocMemory(GetMemoryAdmin(), *(int*)a, unchecked((uint)(iNewCapacity * 12)));
                *(int*)a = (int)pNew;
                ConstructRows((UnicodeStringArray*)(*(int*)((nint)a + 8) * 12 + (nint)pNew), iNewCapacity - iOldCapacity);
                *(int*)((nint)a + 8) = iNewCapacity;
            }
        }
    }

    internal static unsafe void UnicodeStringArrayCompact(UnicodeStringArray* a)
    {
        int iRemove;
        int iCount;
        bCUnicodeString* pString;
        int iCapacity = *(int*)((nint)a + 8);
        iCount = *(int*)((nint)a + 4);
        // Nothing happens when count equals capacity, and a count of 0 hands off to
        // UnicodeStringArrayDestroy. Otherwise the strings in slots count to capacity - 1 are
        // destructed and the buffer shrinks: count 3 with capacity 17 destructs 14 strings,
        // reallocates to 12 bytes and sets the capacity to 3.
        if (iCount != iCapacity)
        {
            if (iCount == 0)
            {
                UnicodeStringArrayDestroy(a);
            }
            else
            {
                iRemove = iCapacity - iCount;
                pString = (bCUnicodeString*)(iCount * 4 + *(int*)a);
                if (iRemove != 0)
                {
                    do
                    {
                        iRemove = iRemove - 1;
                        UnicodeStringDestruct(pString);
                        pString = (bCUnicodeString*)((nint)pString + 4);
                    }
                    while (iRemove != 0);
                }
                *(int*)a = (int)ReallocMemory(GetMemoryAdmin(), *(int*)a, unchecked((uint)*(int*)((nint)a + 4)) << 2);
                *(int*)((nint)a + 8) = *(int*)((nint)a + 4);
            }
        }
    }

    /// <summary>
    /// Adapts StringCompare to the void-pointer signature of a sort callback; both arguments are
    /// read as bCString.
    /// </summary>
    internal static unsafe int CompareStrings(void* a_p1, void* a_p2) => StringCompare((bCString*)a_p1, (bCString*)a_p2);

    internal static unsafe int CompareQuests(void* a_p1, void* a_p2)
    {
        int iResult;
        gCQuest_PS* second;
        // Both arguments point at slots that hold quest pointers, so each is dereferenced once.
        gCQuest_PS* first = (gCQuest_PS*)*(int*)a_p1;
        second = (gCQuest_PS*)*(int*)a_p2;
        int iFirstPredecessor;
        int iSecondPredecessor = 0;
        StringList* firstList;
        // A quest sorts before another when its QuestGetName value appears in the other's
        // QuestGetPredecessors list, and after it in the reverse case. Otherwise StringIsLess and
        // StringIsGreater decide, with 0 when neither holds.
        StringList* secondList = (StringList*)QuestGetPredecessors(second);
        StringList* currentFirst;
        // Predecessor names are 4-byte bCString slots read from the list buffer at offset 0, with
        // the count at offset 4.
        if (0 < *(int*)((nint)secondList + 4))
        {
            do
            {
                StringList* currentSecond = (StringList*)QuestGetPredecessors(second);
                // QuestGetPredecessors is re-read on every pass rather than cached.
                if (StringIsEqual((bCString*)((iSecondPredecessor << 2) + *(int*)currentSecond), QuestGetName(first)))
                {
                    return -1;
                }
                iSecondPredecessor = iSecondPredecessor + 1;
                secondList = (StringList*)QuestGetPredecessors(second);
            }
            while (iSecondPredecessor < *(int*)((nint)secondList + 4));
        }
        iFirstPredecessor = 0;
        firstList = (StringList*)QuestGetPredecessors(first);
        if (0 < *(int*)((nint)firstList + 4))
        {
            do
            {
                currentFirst = (StringList*)QuestGetPredecessors(first);
                if (StringIsEqual((bCString*)((iFirstPredecessor << 2) + *(int*)currentFirst), QuestGetName(second)))
                {
                    return 1;
                }
                iFirstPredecessor = iFirstPredecessor + 1;
                firstList = (StringList*)QuestGetPredecessors(first);
            }
            while (iFirstPredecessor < *(int*)((nint)firstList + 4));
        }
        // Tie-break when neither quest lists the other: the names are ordered by StringIsLess
        // first, then by StringIsGreater, so two unrelated quests with the same name compare as 0.
        if (StringIsLess(QuestGetName(first), QuestGetName(second)))
        {
            return -1;
        }
        if (StringIsGreater(QuestGetName(first), QuestGetName(second)))
        {
            iResult = 1;
        }
        else
        {
            iResult = 0;
        }

        return iResult;
    }

    /// <summary>
    /// Same node layout as the attribute map iterator: the node at offset 8, the value 4 bytes into
    /// it.
    /// </summary>
    internal static unsafe gCSVMManager.SVoice *GetIteratorValue(SVMVoiceMap.bCConstIterator* a) => (gCSVMManager.SVoice*)(*(int*)((nint)a + 8) + 4);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEqual(SVMVoiceMap.bCConstIterator* a, SVMVoiceMap.bCConstIterator* _X)
    {
        int iEqual;
        if (*(int*)a != *(int*)_X || *(int*)((nint)a + 8) != *(int*)((nint)_X + 8) || *(int*)((nint)a + 4) != *(int*)((nint)_X + 4))
        {
            iEqual = 0;
        }
        else
        {
            iEqual = 1;
        }

        return iEqual == 0;
    }

    /// <summary>
    /// Copies all three ints of the mutable iterator, so the result compares equal to it under
    /// IteratorNotEqual.
    /// </summary>
    internal static unsafe pz.bCConstIterator* Construct(pz.bCConstIterator* a, pz.bCIterator* _X)
    {
        *(int*)a = *(int*)_X;
        *(int*)((nint)a + 4) = *(int*)((nint)_X + 4);
        *(int*)((nint)a + 8) = *(int*)((nint)_X + 8);
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEqual(pz.bCConstIterator* a, pz.bCConstIterator* _X)
    {
        int iEqual;
        if (*(int*)a != *(int*)_X || *(int*)((nint)a + 8) != *(int*)((nint)_X + 8) || *(int*)((nint)a + 4) != *(int*)((nint)_X + 4))
        {
            iEqual = 0;
        }
        else
        {
            iEqual = 1;
        }

        return iEqual == 0;
    }

    /// <summary>
    /// Destroys the string at a_iIndex and moves the rest down; an index out of range does nothing.
    /// </summary>
    internal static unsafe void StringArrayRemoveAt(StringArray* a, int a_iIndex)
    {
        int iCount = *(int*)((nint)a + 4);
        if (unchecked((uint)a_iIndex) < (uint)iCount)
        {
            int pElement = a_iIndex * 4 + *(int*)a;
            // The string is destructed before the memmove shifts the later slots over it; with
            // count 4 and index 1, 8 bytes move and the count becomes 3.
            StringDestruct((bCString*)pElement);
            memmove(pElement, pElement + 4, unchecked((uint)(iCount - a_iIndex - 1) << 2));
            *(int*)((nint)a + 4) = iCount - 1;
        }
    }

    internal static unsafe void StringArrayRemove(StringArray* a, bCString* a_ElementSeek)
    {
        // StringListIndexOf finds the first match, and the unsigned range test filters out a
        // not-found result before StringArrayRemoveAt applies its own check.
        int iIndex = StringListIndexOf((StringList*)a, a_ElementSeek);
        if (unchecked((uint)iIndex) < (uint)*(int*)((nint)a + 4))
        {
            StringArrayRemoveAt(a, iIndex);
        }
    }
}
