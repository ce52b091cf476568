/*
 * Provides low-level helpers over native memory for a polygon clipper and the drawing and database
 * code around it. ApplyClipFlags runs one clipping pass per selected plane, passing vertices back
 * and forth between two caller-owned scratch lists. Most other methods work on reference-counted
 * arrays whose handle is one 8-byte pointer to the element data, with the reference counter 16
 * bytes below it. Plain getters index from that pointer by element size, while the "Unique"
 * getters first copy a buffer that other arrays share, so the pointer they return can be written.
 * The rest read, clear, assign or query pointer slots, apply tolerance comparisons to doubles, and
 * cap element counts so that byte sizes cannot overflow.
 */
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Clips a polygon against up to four planes, chosen by the bits of codeOR, in the fixed order
    /// 1, 0x10, 0x20, 2. tmp1 and tmp2 act as ping-pong buffers. Each step reads from current and
    /// writes into tmp1, and then the two buffers swap. After the swap, tmp2 always holds the most
    /// recent output. A result of null means some plane left fewer than three vertices, so nothing
    /// of the polygon survives.
    /// </summary>
    internal static global::Clipper.ClipVertexListD* ApplyClipFlags(global::Clipper.ClipVertexListD* tmp1, global::Clipper.ClipVertexListD* tmp2, global::Clipper.ClipVertexListD* source, uint codeOR)
    {
        // The first pass that runs reads the caller's input directly; later passes read the
        // previous pass's output through current.
        global::Clipper.ClipVertexListD* current = source;
        // The four bit tests are independent, so any subset of passes may run. Each pass keeps its
        // place in the sequence whether or not the others run.
        if ((codeOR & 1) != 0u)
        {
            // The pass returns how many vertices it wrote into tmp1. Three is the smallest count
            // that still makes a polygon.
            if (ClipAgainstPlane1(source, tmp1) < 3)
            {
                return null;
            }

            current = tmp1;
            // Trace for codeOR = 0x30 with scratch lists A and B: plane 0x10 clips source into A
            // and the swap leaves tmp1 = B and tmp2 = A. Plane 0x20 then clips A into B and the
            // swap leaves tmp1 = A and tmp2 = B, so B is returned.
            global::Clipper.ClipVertexListD* swap = tmp1;
            tmp1 = tmp2;
            tmp2 = swap;
        }

        if ((codeOR & 0x10) != 0u)
        {
            if (ClipAgainstPlane16(current, tmp1) < 3)
            {
                return null;
            }

            current = tmp1;
            global::Clipper.ClipVertexListD* swap = tmp1;
            tmp1 = tmp2;
            tmp2 = swap;
        }

        if ((codeOR & 0x20) != 0u)
        {
            if (ClipAgainstPlane32(current, tmp1) < 3)
            {
                return null;
            }

            current = tmp1;
            global::Clipper.ClipVertexListD* swap = tmp1;
            tmp1 = tmp2;
            tmp2 = swap;
        }

        if ((codeOR & 2) != 0u)
        {
            // No pass follows this one, so no swap is made. Instead tmp2 is pointed at the buffer
            // this pass wrote.
            if (ClipAgainstPlane2(current, tmp1) < 3)
            {
                return null;
            }

            // Trace for codeOR = 3 with lists A and B: plane 1 clips source into A and the swap
            // gives tmp1 = B. Plane 2 clips A into B, and this line sets tmp2 = B, so B is
            // returned.
            tmp2 = tmp1;
        }

        return tmp2;
    }

    internal static global::std.NativeBlock16Layout110* AsBasePointer(global::std.NativeBlock16Layout110* _Val)
    {
        return _Val;
    }

    internal static void ReleaseClipVertexListCBuffer(global::Clipper.ClipVertexListC* a)
    {
        // The list's first 8 bytes hold a pointer to its element data. The shared reference
        // counter sits 16 bytes below that pointer, and releasing it drops this list's hold on the
        // buffer.
        ReleaseCacheBufferRef((OdRefCounter*)(*(long*)a - 16));
    }

    internal static void ReleaseClipVertexListDBuffer(global::Clipper.ClipVertexListD* a)
    {
        ReleaseArenaBufferRef((OdRefCounter*)(*(long*)a - 16));
    }

    /// <summary>
    /// Adds val to the 32-bit counter at the start of the wrapper, truncating val to int. The same
    /// pointer is returned so that calls can be chained.
    /// </summary>
    internal static global::Clipper.ClipVertexListD._VertexDataWrapper* AdvanceClipVertexListDWrapper(global::Clipper.ClipVertexListD._VertexDataWrapper* a, uint val)
    {
        *(int*)a += (int)val;
        return a;
    }

    internal static global::Clipper.ClipVertexListD._VertexDataWrapper* IncrementClipVertexListDWrapper(global::Clipper.ClipVertexListD._VertexDataWrapper* a)
    {
        *(int*)a = *(int*)a + 1;
        return a;
    }

    internal static global::ClipVertex3dArray* AssignClipVertex3dArrayBufferRef(global::ClipVertex3dArray* a, global::ClipVertex3dArray* source)
    {
        // The source's count is raised before a's old buffer is released. If a and source already
        // share one buffer with count 1, the count goes 1 → 2 → 1, so the buffer survives instead
        // of being freed before it is reattached.
        IncrementRefCounter((OdRefCounter*)(*(long*)source - 16));
        ReleaseArenaBufferRef((OdRefCounter*)(*(long*)a - 16));
        *(long*)a = *(long*)source;
        return a;
    }

    internal static void ReleaseClipVertex3dArrayBuffer(global::ClipVertex3dArray* a)
    {
        ReleaseArenaBufferRef((OdRefCounter*)(*(long*)a - 16));
    }

    internal static global::Clipper.ClipVertex3d* GetUniqueClipVertex3dArrayElementAt(global::ClipVertex3dArray* a, uint index)
    {
        // Fails on an index outside the array before any copy is made.
        AssertArenaIndex(a, index);
        // A buffer that other arrays share is copied first, so writes through the returned pointer
        // are seen by this array only.
        CopyArenaBufferIfShared(a);
        // Elements are 40 bytes apart: index 3 lies at data + 120. The product is computed in
        // ulong, so a large index cannot wrap in 32 bits.
        return (global::Clipper.ClipVertex3d*)((long)(index * 40ul) + *(long*)a);
    }

    internal static global::Clipper.ClipVertex3d* GetClipVertex3dArrayElementAt(global::ClipVertex3dArray* a, uint index)
    {
        AssertArenaIndex(a, index);
        // No copy is made here. The result is meant for reading, because a write would reach every
        // array sharing the buffer.
        return (global::Clipper.ClipVertex3d*)((long)(index * 40ul) + *(long*)a);
    }

    internal static global::Clipper.ClipVertexListC._VertexDataWrapper* AdvanceClipVertexListCWrapper(global::Clipper.ClipVertexListC._VertexDataWrapper* a, uint val)
    {
        *(int*)a += (int)val;
        return a;
    }

    internal static global::Clipper.ClipVertexListC._VertexDataWrapper* IncrementClipVertexListCWrapper(global::Clipper.ClipVertexListC._VertexDataWrapper* a)
    {
        *(int*)a = *(int*)a + 1;
        return a;
    }

    internal static global::ClipVertex2dArray* AssignClipVertex2dArrayBufferRef(global::ClipVertex2dArray* a, global::ClipVertex2dArray* source)
    {
        // The same order as in the 3d assignment, raising the count before releasing, protects
        // self-assignment. This variant releases through the cache routine, as the 2d array's
        // other release does.
        IncrementRefCounter((OdRefCounter*)(*(long*)source - 16));
        ReleaseCacheBufferRef((OdRefCounter*)(*(long*)a - 16));
        *(long*)a = *(long*)source;
        return a;
    }

    internal static void ReleaseClipVertex2dArrayBuffer(global::ClipVertex2dArray* a)
    {
        ReleaseCacheBufferRef((OdRefCounter*)(*(long*)a - 16));
    }

    internal static global::Clipper.ClipVertex2d* GetUniqueClipVertex2dArrayElementAt(global::ClipVertex2dArray* a, uint index)
    {
        AssertCacheIndex(a, index);
        CopyCacheBufferIfShared(a);
        // The stride is 20 bytes: index 5 lies at data + 100.
        return (global::Clipper.ClipVertex2d*)((long)(index * 20ul) + *(long*)a);
    }

    internal static global::Clipper.ClipVertex2d* GetClipVertex2dArrayElementAt(global::ClipVertex2dArray* a, uint index)
    {
        AssertCacheIndex(a, index);
        return (global::Clipper.ClipVertex2d*)((long)(index * 20ul) + *(long*)a);
    }

    internal static global::Clipper.ClipVertexListB._VertexDataWrapper* AdvanceClipVertexListBWrapper(global::Clipper.ClipVertexListB._VertexDataWrapper* a, uint val)
    {
        *(int*)a += (int)val;
        return a;
    }

    internal static global::Clipper.ClipVertexListB._VertexDataWrapper* IncrementClipVertexListBWrapper(global::Clipper.ClipVertexListB._VertexDataWrapper* a)
    {
        *(int*)a = *(int*)a + 1;
        return a;
    }

    internal static global::Clipper.ClipVertexListA._VertexDataWrapper* AdvanceClipVertexListAWrapper(global::Clipper.ClipVertexListA._VertexDataWrapper* a, uint val)
    {
        *(int*)a += (int)val;
        return a;
    }

    internal static global::Clipper.ClipVertexListA._VertexDataWrapper* IncrementClipVertexListAWrapper(global::Clipper.ClipVertexListA._VertexDataWrapper* a)
    {
        *(int*)a = *(int*)a + 1;
        return a;
    }

    internal static global::std.NativeBlock16Layout110* CastToListContainerPointer(global::std.NativeBlock16Layout17* a)
    {
        return (std.NativeBlock16Layout110*)a;
    }

    internal static global::std.NativeBlock40Layout57* AllocateElementArray(global::std.VectorIterator* a, ulong _Count)
    {
        // The limit is the largest count whose size at 40 bytes per element still fits in 64 bits:
        // 461168601842738790 × 40 = 18446744073709551600. Anything above it goes to
        // ThrowLengthError.
        if (_Count > 0x666666666666666L)
        {
            ThrowLengthError(null);
        }

        // After the check this product cannot overflow.
        ulong num = _Count * 40;
        void* ptr;
        // Blocks of 4096 bytes or more use the aligned allocator. For example, 103 elements take
        // 4120 bytes and go there, while 100 elements take 4000 bytes and go to @new.
        if (num >= 4096)
        {
            ptr = AllocateAligned(num);
        }
        else if (num != 0L)
        {
            ptr = @new(num);
        }
        else
        {
            // A count of zero allocates nothing and yields null, which DeallocateElementArray
            // skips.
            ptr = null;
        }

        return (std.NativeBlock40Layout57*)ptr;
    }

    internal static OdResBuf* GetResBufPointer(global::ResBufRef* a)
    {
        return (OdResBuf*)(*(long*)a);
    }

    internal static void AddRefClipVertex2dArrayBuffer(global::ClipVertex2dArray.Buffer* a)
    {
        // The argument is already the buffer header, not the element pointer, so no 16-byte
        // adjustment is applied, unlike the Release helpers.
        IncrementRefCounter((OdRefCounter*)a);
    }

    internal static void AddRefClipVertex3dArrayBuffer(global::ClipVertex3dArray.Buffer* a)
    {
        IncrementRefCounter((OdRefCounter*)a);
    }

    internal static global::ClipVertex3dArray.Buffer* GetClipVertex3dArrayBufferHeader(global::ClipVertex3dArray* a)
    {
        // Steps back from the element data to the header that holds the reference counter.
        return (global::ClipVertex3dArray.Buffer*)(*(long*)a - 16L);
    }

    internal static global::ClipVertex2dArray.Buffer* GetClipVertex2dArrayBufferHeader(global::ClipVertex2dArray* a)
    {
        return (global::ClipVertex2dArray.Buffer*)(*(long*)a - 16L);
    }

    internal static global::Clipper.ClipVertex3d* PassThroughClipVertex3d(global::Clipper.ClipVertex3d* a)
    {
        return a;
    }

    internal static global::Clipper.ClipVertex2d* PassThroughClipVertex2d(global::Clipper.ClipVertex2d* a)
    {
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsClipVertex3dArrayShared(global::ClipVertex3dArray* a)
    {
        // A count above 1 means at least one other array holds the same buffer. Writers must then
        // go through a "Unique" getter, which copies it first.
        return GetRefCounterValue((OdRefCounter*)(*(long*)a - 16)) > 1;
    }

    internal static void DestroyClipVertex3dRange(global::Clipper.ClipVertex3d* objects, uint numObjects)
    {
    }

    internal static void ConstructClipVertex3dRange(global::Clipper.ClipVertex3d* pDestination, uint numObjects)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsClipVertex2dArrayShared(global::ClipVertex2dArray* a)
    {
        return GetRefCounterValue((OdRefCounter*)(*(long*)a - 16)) > 1;
    }

    internal static void DestroyClipVertex2dRange(global::Clipper.ClipVertex2d* objects, uint numObjects)
    {
    }

    internal static void ConstructClipVertex2dRange(global::Clipper.ClipVertex2d* pDestination, uint numObjects)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AlwaysFalseClipVertex3d()
    {
        return false;
    }

    internal static void DestroyClipVertex3d(global::Clipper.ClipVertex3d* pObject)
    {
    }

    internal static void ConstructClipVertex3d(global::Clipper.ClipVertex3d* pObject)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AlwaysFalseClipVertex2d()
    {
        return false;
    }

    internal static void DestroyClipVertex2d(global::Clipper.ClipVertex2d* pObject)
    {
    }

    internal static void ConstructClipVertex2d(global::Clipper.ClipVertex2d* pObject)
    {
    }

    internal static void SwapClipVertexListAPointers(global::Clipper.ClipVertexListA** _Left, global::Clipper.ClipVertexListA** _Right)
    {
        // Both slots are swapped through a temporary. The two lists are untouched; only the
        // pointers move.
        global::Clipper.ClipVertexListA* ptr = *_Left;
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = (long)ptr;
    }

    internal static void SwapClipVertexListBPointers(global::Clipper.ClipVertexListB** _Left, global::Clipper.ClipVertexListB** _Right)
    {
        global::Clipper.ClipVertexListB* ptr = *_Left;
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = (long)ptr;
    }

    internal static void SwapClipVertexListCPointers(global::Clipper.ClipVertexListC** _Left, global::Clipper.ClipVertexListC** _Right)
    {
        global::Clipper.ClipVertexListC* ptr = *_Left;
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = (long)ptr;
    }

    internal static void SwapClipVertexListDPointers(global::Clipper.ClipVertexListD** _Left, global::Clipper.ClipVertexListD** _Right)
    {
        global::Clipper.ClipVertexListD* ptr = *_Left;
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = (long)ptr;
    }

    internal static void DeallocateElementArray(global::std.VectorIterator* _Al, global::std.NativeBlock40Layout57* _Ptr)
    {
        // A null block, as returned for a zero count, is not passed to odrxFree.
        if (_Ptr != null)
        {
            odrxFree(_Ptr);
        }
    }

    internal static global::std.StringLess* PassThroughStringLess(global::std.StringLess* _Arg)
    {
        return _Arg;
    }

    internal static void AssignArrayPointer(global::std.NativeBlock40Layout57** _Obj, global::std.NativeBlock40Layout57** a)
    {
        *(long*)_Obj = (long)(*(void**)a);
    }

    internal static global::std.NativeBlock16Layout110* PassThroughListContainer(global::std.NativeBlock16Layout110* _Val)
    {
        return _Val;
    }

    internal static global::OdString* PassThroughString(global::OdString* _Val)
    {
        return _Val;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsStringLess(global::std.StringLess* a, global::OdString* _Left, global::OdString* _Right)
    {
        // Only the two strings decide the result. A negative comparison means the left string
        // sorts first, and equal strings give false, so the order is strict.
        return CompareStringChars(_Left, GetStringChars(_Right)) < 0;
    }

    internal static global::std.StringLess* CastToStringLess(global::std.NativeBlock16Layout17* a)
    {
        return (std.StringLess*)a;
    }

    internal static global::std.VectorIterator* PassThroughVectorIterator(global::std.VectorIterator* a)
    {
        return a;
    }

    internal static global::OdString* PassThroughStringRef(global::OdString* _Val)
    {
        return _Val;
    }

    internal static void DestroyAlh(global::std.NativeBlock16Layout88* a)
    {
        DestroyStringTreeNode((global::std.StringTreeNode*)a);
    }

    internal static global::std.StringLess* CastToStringLess(global::std.StringLessHolder* a)
    {
        return (std.StringLess*)a;
    }

    internal static ulong GetMaxElementCount(global::std.NativeBlock16Layout17* a)
    {
        // This is the same cap that AllocateElementArray enforces before multiplying by 40.
        return 461168601842738790uL;
    }

    internal static global::std.VectorIterator* CastToVectorIterator(global::std.NativeBlock16Layout17* a)
    {
        return (std.VectorIterator*)a;
    }

    internal static ulong GetMaxVectorIteratorCount(global::std.VectorIterator* allocator)
    {
        return 461168601842738790uL;
    }

    internal static global::std.VectorIterator* CastToVectorIterator(global::std.AfyIterator* a)
    {
        return (std.VectorIterator*)a;
    }

    internal static global::Clipper.ClipVertexListA** PassThroughClipVertexListAPointer(global::Clipper.ClipVertexListA** _Arg)
    {
        return _Arg;
    }

    internal static global::Clipper.ClipVertexListB** PassThroughClipVertexListBPointer(global::Clipper.ClipVertexListB** _Arg)
    {
        return _Arg;
    }

    internal static global::Clipper.ClipVertexListC** PassThroughClipVertexListCPointer(global::Clipper.ClipVertexListC** _Arg)
    {
        return _Arg;
    }

    internal static global::Clipper.ClipVertexListD** PassThroughClipVertexListDPointer(global::Clipper.ClipVertexListD** _Arg)
    {
        return _Arg;
    }

    internal static global::OdString* PassThroughStringArg(global::OdString* _Arg)
    {
        return _Arg;
    }

    internal static global::std.NativeBlock8Layout22* PassThroughListIterator(global::std.NativeBlock8Layout22* _Arg)
    {
        return _Arg;
    }

    internal static global::std.NativeBlock40Layout57* ExchangeArrayPointer(global::std.NativeBlock40Layout57** _Val, global::std.NativeBlock40Layout57** _New_val)
    {
        // Returns the previous pointer and stores the new one. The slot that supplied the new
        // value keeps it.
        void* result = *(void**)_Val;
        *(long*)_Val = (long)(*(void**)_New_val);
        return (std.NativeBlock40Layout57*)result;
    }

    internal static void NoOpArrayPointer(global::std.NativeBlock40Layout57** _Obj)
    {
    }

    internal static global::std.NativeBlock40Layout57** PassThroughArrayPointerVal(global::std.NativeBlock40Layout57** _Val)
    {
        return _Val;
    }

    internal static global::std.NativeBlock40Layout57** PassThroughArrayPointerArg(global::std.NativeBlock40Layout57** _Arg)
    {
        return _Arg;
    }

    internal static global::OdString* PassThroughStringVal(global::OdString* _Val)
    {
        return _Val;
    }

    internal static void DestroyStringElement(global::std.VectorIterator* allocator, global::OdString* _Ptr)
    {
        DestroyOdString(_Ptr);
    }

    internal static global::std.NativeBlock40Layout57* ExchangeArrayWithVoid(global::std.NativeBlock40Layout57** _Val, void** _New_val)
    {
        void* result = *(void**)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (std.NativeBlock40Layout57*)result;
    }

    internal static global::std.NativeBlock40Layout57** PassThroughArrayPointerArg2(global::std.NativeBlock40Layout57** _Arg)
    {
        return _Arg;
    }

    internal static void AssignStringElement(global::std.VectorIterator* allocator, global::OdString* _Ptr, global::OdString* a)
    {
        ConstructOdString(_Ptr, a);
    }

    internal static void AssignArrayPointerFrom(global::std.NativeBlock40Layout57** _Obj, global::std.NativeBlock40Layout57** a)
    {
        *(long*)_Obj = (long)(*(void**)a);
    }

    internal static global::std.NativeBlock40Layout57** PassThroughArrayPointerArg3(global::std.NativeBlock40Layout57** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The string is always destroyed first. Bit 1 of flags decides whether its storage is also
    /// freed; without that bit, the memory stays with the caller. The pointer is returned in both
    /// cases.
    /// </summary>
    internal static void* ReleaseStringBuffer(global::OdString* a, uint flags)
    {
        DestroyOdString(a);
        // The null test guards only the free. DestroyOdString has already run on a.
        if ((flags & 1u) != 0 && a != null)
        {
            odrxFree(a);
        }

        return a;
    }

    internal static int CompareStrings(global::OdString* a, global::OdString* otherString)
    {
        // The sign of the result gives the order: negative when a sorts first, zero when the
        // strings are equal.
        return CompareStringChars(a, GetStringChars(otherString));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsStringLessThan(global::OdString* s1, global::OdString* s2)
    {
        return CompareStringChars(s1, GetStringChars(s2)) < 0;
    }

    internal static OdResBuf* GetResBufHandle(global::ResBufRef* a)
    {
        return (OdResBuf*)(*(long*)a);
    }

    internal static void CopyDoubles(double* pDestination, double* pSource, uint numElements)
    {
        // memmove handles overlapping ranges, and the byte count is numElements × 8, computed in
        // ulong.
        memmove(pDestination, pSource, numElements * 8ul);
    }

    internal static void AddRefDoubleArrayBuffer(global::DoubleArray.Buffer* a)
    {
        // As with the other AddRef helpers, the header pointer itself is the counter.
        IncrementRefCounter((OdRefCounter*)a);
    }

    internal static double* GetDoublePointer(global::DoubleArray* a)
    {
        return (double*)(*(long*)a);
    }

    internal static OdRxClass* GetDwgClassDescriptor2()
    {
        return oddbDwgClassMapDesc(64);
    }

    internal static void AddRefObjectIdArrayBuffer(global::ObjectIdArray.Buffer* a)
    {
        IncrementRefCounter((OdRefCounter*)a);
    }

    internal static OdDbDatabase* GetDbDatabase(global::DatabaseRef* a)
    {
        return (OdDbDatabase*)(*(long*)a);
    }

    internal static OdDbStub** GetDbStubPointer(global::DbStubArray* a)
    {
        return (OdDbStub**)(*(long*)a);
    }

    internal static global::DbStubArray* AssignDbStubArrayPointer(global::DbStubArray* a, global::DbStubArray* source)
    {
        // a takes source's data pointer, and the counter 16 bytes below it then counts one more
        // holder.
        void* ptr = (void*)(*(long*)source);
        *(long*)a = (long)ptr;
        IncrementRefCounter((OdRefCounter*)((long)ptr - 16));
        return a;
    }

    internal static void AddRefDbStubArrayBuffer(global::DbStubArray.Buffer* a)
    {
        IncrementRefCounter((OdRefCounter*)a);
    }

    internal static void DestroyDbStubRange(OdDbStub** objects, uint numObjects)
    {
    }

    internal static void FreeMemory(void* p)
    {
        odrxFree(p);
    }

    internal static void FreeMemoryBlock(void* p)
    {
        odrxFree(p);
    }

    internal static void ReleaseBoundBlock3d(OdGeBoundBlock3d* a)
    {
        DestroyGeEntity3d((OdGeEntity3d*)a);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool OdLessOrEqual(double x, double y, double tol)
    {
        // The tolerance widens the test. With y = 1.0 and tol = 0.001, x = 1.0005 counts as less
        // or equal, while x = 1.002 does not.
        return x <= y + tol;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool OdGreaterOrEqual(double x, double y, double tol)
    {
        // This mirrors OdLessOrEqual: with y = 1.0 and tol = 0.001, x = 0.9995 counts as greater
        // or equal.
        return x >= y - tol;
    }

    internal static OdGePoint3d* GetExtentsMinPoint(OdGeExtents3d* a)
    {
        // Reinterprets the extents' own address as a point, so the result is the point stored in
        // its first bytes.
        return (OdGePoint3d*)a;
    }

    internal static void DestroyPoint3dRange(OdGePoint3d* objects, uint numObjects)
    {
    }

    internal static void AddRefPoint3dArrayBuffer(global::Point3dArray.Buffer* a)
    {
        IncrementRefCounter((OdRefCounter*)a);
    }

    internal static global::DbStubArray.Buffer* GetDbStubArrayBufferHeader(global::DbStubArray* a)
    {
        return (global::DbStubArray.Buffer*)(*(long*)a - 16L);
    }

    internal static OdGeVector3d* TransformVector3d(OdGeVector3d* a, OdGeMatrix3d* xfm)
    {
        // TransformVector changes the vector in place. Returning a lets the call be used as an
        // expression.
        TransformVector(a, xfm);
        return a;
    }

    internal static void delete(void* ptr, void* _Where, global::Crt.__clr_placement_new_t placementTag)
    {
    }

    internal static OdRxObject* GetRxObject(global::OdRxObjectPtr* a)
    {
        return (OdRxObject*)(*(long*)a);
    }

    internal static void DestroyIntRange(int* objects, uint numObjects)
    {
    }

    internal static void AddRefIntArrayBuffer(global::IntArray.Buffer* a)
    {
        IncrementRefCounter((OdRefCounter*)a);
    }

    internal static global::IntArray.Buffer* GetIntArrayBufferHeader(global::IntArray* a)
    {
        return (global::IntArray.Buffer*)(*(long*)a - 16L);
    }

    internal static OdGePoint3d* TransformPoint3d(OdGePoint3d* a, OdGeMatrix3d* xfm)
    {
        TransformPoint(a, xfm);
        return a;
    }

    internal static double GetTolerance(OdGeTol* a)
    {
        // The value is the first double stored in the tolerance object.
        return *(double*)a;
    }

    internal static global::Point3dArray.Buffer* GetPoint3dArrayBufferHeader(global::Point3dArray* a)
    {
        return (global::Point3dArray.Buffer*)(*(long*)a - 16L);
    }

    internal static OdGeVector3d* CastToVector3d(OdGePoint3d* a)
    {
        return (OdGeVector3d*)a;
    }

    internal static void DestroyObjectIdRange(OdDbObjectId* objects, uint numObjects)
    {
    }

    internal static global::ObjectIdArray.Buffer* GetObjectIdArrayBufferHeader(global::ObjectIdArray* a)
    {
        return (global::ObjectIdArray.Buffer*)(*(long*)a - 16L);
    }

    internal static OdResBuf* GetResBufValue(global::ResBufRef* a)
    {
        return (OdResBuf*)(*(long*)a);
    }

    internal static global::ResBufRef* ClearResBufPointer(global::ResBufRef* a)
    {
        *(long*)a = 0L;
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNullObjectId(OdDbObjectId* a)
    {
        // An object id is null when its 8-byte value is zero.
        return *(long*)a == 0;
    }

    internal static OdDbObject* GetDbObjectPointer(global::DbObjectRef* a)
    {
        return (OdDbObject*)(*(long*)a);
    }

    internal static global::OdCmTransparency* AssignTransparency(global::OdCmTransparency* a, global::OdCmTransparency* transparency)
    {
        *(int*)a = *(int*)transparency;
        return a;
    }

    internal static global::OdCmEntityColor* AssignEntityColor(global::OdCmEntityColor* a, global::OdCmEntityColor* color)
    {
        *(int*)a = *(int*)color;
        return a;
    }

    internal static void ReleaseInvalidIndexError(OdError_InvalidIndex* a)
    {
        DestroyOdError((OdError*)a);
    }

    internal static OdError_InvalidIndex* AssignInvalidIndexError(OdError_InvalidIndex* a, OdError_InvalidIndex* source)
    {
        AssignOdError((OdError*)a, (OdError*)source);
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDoubleArrayShared(global::DoubleArray* a)
    {
        // Same test as the other Is…Shared helpers: more than one holder of the buffer.
        return GetRefCounterValue((OdRefCounter*)(*(long*)a - 16)) > 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AlwaysTrueFlag()
    {
        return true;
    }

    internal static void DestroyDoubleRange(double* objects, uint numObjects)
    {
    }

    internal static global::DoubleArray.Buffer* GetDoubleArrayBufferHeader(global::DoubleArray* a)
    {
        return (global::DoubleArray.Buffer*)(*(long*)a - 16L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool OdPositive(double x, double tol)
    {
        // The test is strict: x equal to tol is not positive. With tol = 0.001, x = 0.001 gives
        // false here, while OdZero gives true.
        return x > tol;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool OdNegative(double x, double tol)
    {
        // Mirrors OdPositive: x = -0.001 with tol = 0.001 is not negative.
        return x < 0.0 - tol;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool OdZero(double x, double tol)
    {
        // Zero means inside the closed band from -tol to tol. With tol = 1e-10, x = 1e-12 is zero.
        // Because both comparisons are false for NaN, a NaN input also yields true.
        return !(x > tol) && !(x < 0.0 - tol);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool OdEqual(double x, double y, double tol)
    {
        // Equality is tested on the difference. With tol = 1e-6, x = 2.0000005 and y = 2.0 differ
        // by 5e-7 and count as equal.
        return OdZero(x - y, tol);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNullBaseObject(OdBaseObjectPtr* a)
    {
        return *(long*)a == 0;
    }

    internal static void FreeRawMemory(void* p)
    {
        odrxFree(p);
    }

    internal static void FreeRawBlock(void* p)
    {
        odrxFree(p);
    }

    internal static OdRxObject* PassThroughRxObject(global::OdRxObject* a)
    {
        return a;
    }

    internal static void* PlacementNew(ulong size, void* _Where, global::Crt.__clr_placement_new_t placementTag)
    {
        // Placement form: no memory is obtained. The given address is returned as is, and size is
        // not read.
        return _Where;
    }

    internal static void FreeBlock(void* p)
    {
        odrxFree(p);
    }

    internal static void ResetRegistrationPoints(CRegistrationPointsTransient* a)
    {
    }

    internal static void DisposeRegistrationPoints(CRegistrationPointsTransient* a)
    {
    }

    internal static uint GetRegistrationPointCount(CRegistrationPointsTransient* a, OdGiDrawableTraits* traits)
    {
        // Reports zero registration points whatever traits are passed.
        return 0u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CanDrawRegistrationPoints(CRegistrationPointsTransient* a, OdGiWorldDraw* worldDraw)
    {
        return false;
    }

    internal static void ResetContainerBase(global::std.TreeContainer* a)
    {
        // The same address is passed as both the tree container and its allocator.
        TidyTreeContainer((std.NativeBlock16Layout115*)a, (std.TreeAllocator*)a);
    }

    internal static void ResetVectorBase(global::std.ListContainer* a)
    {
        FreeListHead((std.NativeBlock16Layout126*)a, (std.ListAllocator*)a);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNotEqualIterator(global::std.NativeBlock8Layout28* a, global::std.NativeBlock8Layout28* _Right)
    {
        // Iterators compare by the node pointer in their first 8 bytes only.
        return *(long*)a != *(long*)_Right;
    }

    internal static global::std.IntPair8* GetIteratorNode(global::std.NativeBlock8Layout28* a)
    {
        // The node's value is read 28 bytes past the node's start.
        return (std.IntPair8*)(*(long*)a + 28);
    }

    internal static global::std.NativeBlock8Layout56* AssignIteratorFrom(global::std.NativeBlock16Layout14* a, global::std.NativeBlock8Layout56* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static void ResetStdListHead(global::std.NativeBlock16Layout14* a)
    {
        FreeListHead((std.NativeBlock16Layout126*)a, (std.ListAllocator*)a);
    }

    internal static uint* GetUIntElementAt(global::UIntArray* a, uint index)
    {
        AssertUIntIndex(a, index);
        // The stride is 4 bytes. Unlike GetPoint2dElementAt, no copy is made for a shared buffer.
        return (uint*)((long)(index * 4ul) + *(long*)a);
    }

    internal static void ReleasePoint2dArrayBuffer(global::Point2dArray* a)
    {
        // Releases this array's hold on the buffer through the counter 16 bytes below the data.
        ReleasePoint2dBuffer((OdRefCounter*)(*(long*)a - 16));
    }

    internal static OdGePoint2d* GetPoint2dElementAt(global::Point2dArray* a, uint index)
    {
        AssertPoint2dIndex(a, index);
        // Copies a shared buffer before the writable pointer is formed.
        CopyPoint2dBufferIfShared(a);
        // The stride is 16 bytes: index 2 lies at data + 32.
        return (OdGePoint2d*)((long)(index * 16ul) + *(long*)a);
    }

    internal static ulong* GetULongElementAt(global::std.ULongVector* a, ulong _Pos)
    {
        // No bounds check is made: the address is computed straight from _Pos × 8.
        return (ulong*)((long)(_Pos * 8ul) + *(long*)a);
    }

    internal static global::std.ULongConstIterator* AssignIteratorFromULongVector(global::std.ULongVector* a, global::std.ULongConstIterator* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static void PushULongValue(global::std.ULongVector* a, ulong* _Val)
    {
        PushULongBack(a, _Val);
    }

    internal static void ResetStoredPoints(global::StoredPointArray* a)
    {
        global::NPC._StoredPoint* ptr = GetStoredPointsBegin(a);
        // The range end and its start are passed in that order to destroy every stored point.
        DestroyStoredPointRange(a, GetStoredPointsEnd(a), ptr);
    }

    internal static void ResetContainerBase2(global::std.NativeBlock16Layout03* a)
    {
        TidyTreeContainer((std.NativeBlock16Layout115*)a, (std.TreeAllocator*)a);
    }

    internal static OdDbStub* ReturnNullDbStub(global::RegistrationDrawableBase* a)
    {
        return null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ReturnsFalseVk(global::RegistrationDrawableBase* a)
    {
        return false;
    }

    internal static void NoOpViewportDraw(global::RegistrationDrawableBase* a, OdGiViewportDraw* viewportDraw)
    {
    }

    internal static IsolationState* GetIsolationState(global::IsolationStateRef* a)
    {
        return (IsolationState*)(*(long*)a);
    }

    internal static global::IsolationStateRef* AssignIsolationState(global::IsolationStateRef* a, global::IsolationStateRef* pObject)
    {
        AssignIsolationStatePointer(a, (IsolationState*)(*(long*)pObject));
        return a;
    }

    internal static global::IsolationStateRef* ClearIsolationState(global::IsolationStateRef* a)
    {
        *(long*)a = 0L;
        return a;
    }

    internal static global::NPC.RegistrationTransformationRepository* GetRegistrationTransformationRepository(global::TransformationRepositoryRef* a)
    {
        return (global::NPC.RegistrationTransformationRepository*)(*(long*)a);
    }

    internal static global::NPC.RegistrationTransformationRepository* GetRegistrationTransformationRepositoryRef(global::TransformationRepositoryRef* a)
    {
        return (global::NPC.RegistrationTransformationRepository*)(*(long*)a);
    }

    internal static global::TransformationRepositoryRef* ResetTransformationFromPtr(global::TransformationRepositoryRef* a, global::OdRxObjectPtr* pObject)
    {
        *(long*)a = 0L;
        // The slot is zeroed first, so QueryTransformationRepository receives a reference that
        // holds null and no earlier pointer.
        QueryTransformationRepository(a, (OdRxObject*)(*(long*)pObject));
        return a;
    }

    internal static global::TransformationRepositoryRef* SetTransformationRepository(global::TransformationRepositoryRef* a, global::NPC.RegistrationTransformationRepository* pObject, global::OdRxObjMod mod)
    {
        *(long*)a = (long)pObject;
        return a;
    }

    internal static global::NPC.RegistrationObjectPointsRepository* GetRegistrationObjectPointsRepository(global::RepositoryRef* a)
    {
        return (global::NPC.RegistrationObjectPointsRepository*)(*(long*)a);
    }

    internal static global::RepositoryRef* ResetObjectPointsFromPtr(global::RepositoryRef* a, global::OdRxObjectPtr* pObject)
    {
        *(long*)a = 0L;
        // As in ResetTransformationFromPtr, the slot is zeroed before the query fills it.
        QueryObjectPointsRepository(a, (OdRxObject*)(*(long*)pObject));
        return a;
    }

    internal static OdDbDictionary* GetDbDictionary(global::DictionaryRef* a)
    {
        return (OdDbDictionary*)(*(long*)a);
    }

    internal static global::DictionaryRef* AssignDbDictionary(global::DictionaryRef* a, global::DictionaryRef* pObject)
    {
        AssignDictionaryPointer(a, (OdDbDictionary*)(*(long*)pObject));
        return a;
    }

    internal static global::DictionaryRef* ClearDbDictionary(global::DictionaryRef* a)
    {
        *(long*)a = 0L;
        return a;
    }

    internal static OdDbDictionaryIterator* GetDbDictionaryIterator(global::DictionaryIteratorRef* a)
    {
        return (OdDbDictionaryIterator*)(*(long*)a);
    }

    internal static global::ViewportTableRef* AssignViewportTable(global::ViewportTableRef* a, OdDbViewportTable* pObject)
    {
        AssignViewportTablePointer(a, pObject);
        return a;
    }

    internal static OdDbViewportTableRecord* GetViewportTableRecord(global::ViewportTableRecordRef* a)
    {
        return (OdDbViewportTableRecord*)(*(long*)a);
    }

    internal static OdDbViewportTableRecord* GetViewportTableRecordRef(global::ViewportTableRecordRef* a)
    {
        return (OdDbViewportTableRecord*)(*(long*)a);
    }

    internal static global::ViewportTableRecordRef* AssignViewportTableRecord(global::ViewportTableRecordRef* a, OdDbViewportTableRecord* pObject)
    {
        AssignViewportTableRecordPointer(a, pObject);
        return a;
    }

    internal static global::ViewportTableRecordRef* AssignViewportTableRecordFromPtr(global::ViewportTableRecordRef* a, global::OdBaseObjectPtr* pObject)
    {
        *(long*)a = 0L;
        // The slot is cleared first, then filled by querying the object held in pObject.
        QueryViewportTableRecord(a, (OdRxObject*)(*(long*)pObject));
        return a;
    }

    internal static OdDbLayerTable* GetLayerTable(global::LayerTableRef* a)
    {
        return (OdDbLayerTable*)(*(long*)a);
    }

    internal static OdDbLayerTableRecord* GetLayerTableRecord(global::LayerTableRecordRef* a)
    {
        return (OdDbLayerTableRecord*)(*(long*)a);
    }

    internal static OdDbLayerTableRecord* GetLayerTableRecordRef(global::LayerTableRecordRef* a)
    {
        return (OdDbLayerTableRecord*)(*(long*)a);
    }

    internal static global::SymbolTableRecordRef* AssignSymbolTableRecordPtr(global::SymbolTableRecordRef* a, global::SymbolTableRecordRef* pObject)
    {
        AssignSymbolTableRecordPointer(a, (OdDbSymbolTableRecord*)(*(long*)pObject));
        return a;
    }

    internal static global::OdAbstractViewPE* GetAbstractViewPE(global::AbstractViewPERef* a)
    {
        return (global::OdAbstractViewPE*)(*(long*)a);
    }

    internal static global::AbstractViewPERef* AssignAbstractViewPE(global::AbstractViewPERef* a, global::OdRxObject* pObject)
    {
        *(long*)a = 0L;
        QueryAbstractViewPE(a, pObject);
        return a;
    }

    internal static OdDbDatabase* GetDbDatabaseRef(global::DatabaseRef* a)
    {
        return (OdDbDatabase*)(*(long*)a);
    }

    internal static global::std.NativeBlock8Layout56* InitStdIteratorNode(global::std.NativeBlock8Layout56* a, global::std.NativeBlock40Layout73* _Pnode, global::std.NativeBlock16Layout126* _Plist)
    {
        *((void**)a) = (void*)_Pnode;
        return a;
    }

    internal static global::std.ULongConstIterator* InitStdUlongIterator(global::std.ULongConstIterator* a, ulong* _Parg, global::std._Container_base0* _Pvector)
    {
        *(long*)a = (long)_Parg;
        return a;
    }

    internal static void ReleaseDrawable(global::OdGiDrawable* a)
    {
        ReleaseRxObject((OdRxObject*)a);
    }

    internal static global::std.NativeBlock8Layout28* InitStdIterator(global::std.NativeBlock8Layout28* a, global::std.NativeBlock40Layout73* _Pnode, global::std.NativeBlock16Layout126* _Plist)
    {
        *((void**)a) = (void*)_Pnode;
        return a;
    }

    internal static void AddRefPoint2dArrayBuffer(global::Point2dArray.Buffer* a)
    {
        IncrementRefCounter((OdRefCounter*)a);
    }

    internal static global::std.IntPair8* PassThroughIntPair8(global::std.IntPair8* _Val)
    {
        return _Val;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEqualIterator(global::std.NativeBlock8Layout28* a, global::std.NativeBlock8Layout28* _Right)
    {
        return *(long*)a == *(long*)_Right;
    }

    internal static global::std.NativeBlock8Layout28* IncrementIterator(global::std.NativeBlock8Layout28* a)
    {
        // Moves the iterator to the next tree node in place and returns it for chaining.
        AdvanceTreeIterator((std.NativeBlock8Layout102*)a);
        return a;
    }

    internal static global::std.IntPair8* GetIteratorNodeValue(global::std.NativeBlock8Layout28* a)
    {
        // Reads the node value at the same 28-byte offset that GetIteratorNode uses.
        return (std.IntPair8*)(*(long*)a + 28);
    }

    internal static global::std.NativeBlock8Layout102* InitStdNodeHead(global::std.NativeBlock8Layout102* a, global::std.NativeBlock40Layout73* _Pnode, global::std.NativeBlock16Layout126* _Plist)
    {
        *((void**)a) = (void*)_Pnode;
        return a;
    }

    internal static global::std.NativeBlock16Layout126* CastToAdyFromVu(global::std.NativeBlock16Layout14* a)
    {
        return (std.NativeBlock16Layout126*)a;
    }

    internal static global::std.NativeBlock16Layout126* GetAdyFromVu(global::std.NativeBlock16Layout14* a)
    {
        return (std.NativeBlock16Layout126*)a;
    }

    internal static global::std.ListAllocator* CastToListAllocator(global::std.NativeBlock16Layout14* a)
    {
        return (std.ListAllocator*)a;
    }

    internal static global::Point2dArray.Buffer* GetPoint2dArrayBufferHeader(global::Point2dArray* a)
    {
        return (global::Point2dArray.Buffer*)(*(long*)a - 16L);
    }

    internal static global::std.ULongIterator* InitStdUlongIteratorPtr(global::std.ULongIterator* a, ulong* _Parg, global::std._Container_base0* _Pvector)
    {
        *(long*)a = (long)_Parg;
        return a;
    }

    internal static void ResetUlongRange(global::std.ULongVector* a, ulong* _First, ulong* _Last)
    {
    }

    internal static global::NPC._StoredPoint* GetStoredPointFirst(global::StoredPointArray* a)
    {
        return GetStoredPointsBegin(a);
    }

    internal static global::NPC._StoredPoint* GetStoredPointLast(global::StoredPointArray* a)
    {
        return GetStoredPointsEnd(a);
    }

    internal static void NoOpDestroyNode(global::std.NativeBlock16Layout115* a, global::std.NativeBlock48Layout62* _Ptr)
    {
    }

    internal static global::std.NativeBlock16Layout115* CastToAsv(global::std.NativeBlock16Layout03* a)
    {
        return (std.NativeBlock16Layout115*)a;
    }

    internal static global::std.TreeAllocator* CastToTreeAllocator(global::std.NativeBlock16Layout03* a)
    {
        return (std.TreeAllocator*)a;
    }

    internal static IsolationState* GetIsolationStateValue(global::IsolationStateRef* a)
    {
        return (IsolationState*)(*(long*)a);
    }

    internal static OdDbDictionary* GetDbDictionaryPtr(global::DictionaryRef* a)
    {
        return (OdDbDictionary*)(*(long*)a);
    }

    internal static OdDbDictionary* GetDbDictionaryRef(global::DictionaryRef* a)
    {
        return (OdDbDictionary*)(*(long*)a);
    }

    internal static OdDbLayerTable* GetLayerTableValue(global::LayerTableRef* a)
    {
        return (OdDbLayerTable*)(*(long*)a);
    }

    internal static OdDbSymbolTableRecord* GetSymbolTableRecord(global::SymbolTableRecordRef* a)
    {
        return (OdDbSymbolTableRecord*)(*(long*)a);
    }

    internal static OdDbSymbolTableRecord* GetSymbolTableRecordRef(global::SymbolTableRecordRef* a)
    {
        return (OdDbSymbolTableRecord*)(*(long*)a);
    }

    internal static OdDbLayoutManager* GetLayoutManager(global::LayoutManagerRef* a)
    {
        return (OdDbLayoutManager*)(*(long*)a);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsObjectIdArrayShared(global::ObjectIdArray* a)
    {
        return GetRefCounterValue((OdRefCounter*)(*(long*)a - 16)) > 1;
    }

    internal static global::std.ListAllocator* CastToListAllocator(global::std.ListAllocatorHolder* a)
    {
        return (std.ListAllocator*)a;
    }

    internal static void ResetListHeadFromListAllocator(global::std.NativeBlock16Layout14* a)
    {
        *(long*)a = BuyListHead((std.ListAllocator*)a);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsPoint2dArrayShared(global::Point2dArray* a)
    {
        return GetRefCounterValue((OdRefCounter*)(*(long*)a - 16)) > 1;
    }

    internal static void DestroyPoint2dRange(OdGePoint2d* objects, uint numObjects)
    {
    }

    internal static global::std.TreeAllocator* CastToTreeAllocator(global::std.TreeAllocatorHolder* a)
    {
        return (std.TreeAllocator*)a;
    }

    internal static void ResetTreeHeadFromTreeAllocator(global::std.NativeBlock16Layout03* a)
    {
        *(long*)a = BuyTreeHead((std.TreeAllocator*)a);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AlwaysTrueBool()
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AlwaysFalse()
    {
        return false;
    }

    internal static void DestroyPoint2d(OdGePoint2d* pObject)
    {
    }

    internal static global::std.ValuePair* PassThroughValuePair(global::std.ValuePair* _Val)
    {
        return _Val;
    }

    internal static ulong* PassThroughULong(ulong* _Arg)
    {
        return _Arg;
    }

    internal static ulong* PassThroughULongPtr(ulong* _Ptr)
    {
        return _Ptr;
    }

    internal static void AssignULongValue(global::std.ULongAllocator* allocator, ulong* _Ptr, ulong* a)
    {
        *(long*)_Ptr = *(long*)a;
    }

    internal static global::OdDbObjectId* PassThroughObjectId(global::OdDbObjectId* _Arg)
    {
        return _Arg;
    }

    internal static global::std.IntPair8* PassThroughIntPair8Val(global::std.IntPair8* _Val)
    {
        return _Val;
    }

    internal static global::std.NativeBlock16Layout126* PassThroughAdy(global::std.NativeBlock16Layout126* _Val)
    {
        return _Val;
    }
}
