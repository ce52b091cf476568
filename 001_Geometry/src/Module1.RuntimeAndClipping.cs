/*
 * Provides the low-level helpers that managed code uses to work with native objects, plus a
 * polygon clipper that passes vertices through a chain of plane stages. Native references are
 * pointer-sized slots read and written as 64-bit values; ref-counted arrays keep a counter header
 * 16 bytes before their data pointer, so copies and assignments adjust that header. Managed
 * objects held by native structures sit behind GCHandles stored in such slots, which must be
 * allocated before use and freed once. The clipper runs up to six stages chosen by bits in a code
 * mask, ping-ponging between two scratch lists. It gives up with null as soon as a stage leaves
 * fewer than three vertices.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Clipper;
using std;

internal partial class Module1
{
  /// <summary>
  /// Reports a fixed coloring type without reading the pointer, so a null argument is accepted.
  /// </summary>
  internal static unsafe NPC.Coloring.ColoringType GetColoringByNormalsType(NPC.ColoringByNormals* a)
  {
    return NPC.Coloring.ColoringType.ByNormals;
  }

  /// <summary>
  /// Returns a constant flag word; the argument is not read.
  /// </summary>
  internal static unsafe ushort GetColoringByNormalsFlags(NPC.ColoringByNormals* a)
  {
    return 4096;
  }

  /// <summary>
  /// Returns the destination unchanged; nothing is read from source, so no state is copied.
  /// </summary>
  internal static unsafe NPC.Coloring* AssignColoring(NPC.Coloring* a, NPC.Coloring* source)
  {
    return a;
  }

  /// <summary>
  /// Frees unconditionally, unlike the delete overloads below, so any null check is left to
  /// odrxFree.
  /// </summary>
  internal static unsafe void ReleaseMemory(void* p)
  {
    Module1.odrxFree(p);
  }

  /// <summary>
  /// Both init and finalize are empty, so only DestroySaveDocumentReactor does any work for this
  /// reactor.
  /// </summary>
  internal static unsafe void InitializeSaveDocumentReactor(ManageSaveDocumentReactor* a)
  {
  }

  internal static unsafe void FinalizeSaveDocumentReactor(ManageSaveDocumentReactor* a)
  {
  }

  /// <summary>
  /// Treats the save-document reactor as a HostEditorReactor and hands it to the shared
  /// editor-reactor teardown.
  /// </summary>
  internal static unsafe void DestroySaveDocumentReactor(ManageSaveDocumentReactor* a)
  {
    Module1.DestroyEditorReactor((HostEditorReactor*) a);
  }

  /// <summary>
  /// Clears the registration context only when the palette is being hidden; every other state
  /// change is ignored.
  /// </summary>
  internal static void OnPaletteStateChanged(object sender, HostMgd.Windows.PaletteSetStateEventArgs e)
  {
    if (e.NewState == HostMgd.Windows.StateEventIndex.Hide)
    {
      Module1.ClearRegistrationContextEx();
    }
  }

  internal static unsafe void InitializeRegistrationModule(RCS_RegistrationMgd* a)
  {
  }

  internal static unsafe void FinalizeRegistrationModule(RCS_RegistrationMgd* a)
  {
  }

  /// <summary>
  /// Every delete and DeleteArray overload has this same shape: it skips null and otherwise frees
  /// through odrxFree. The size and nothrow arguments are ignored, so sized and plain deletes
  /// behave identically.
  /// </summary>
  internal static unsafe void delete(void* p)
  {
    if (p != null)
    {
      Module1.odrxFree(p);
    }
  }

  internal static unsafe void DeleteArray(void* p)
  {
    if (p != null)
    {
      Module1.odrxFree(p);
    }
  }

  internal static unsafe void* @new(ulong size, std.nothrow_t* nothrowTag)
  {
    return Module1.@new(size);
  }

  /// <summary>
  /// Array allocation with the nothrow tag forwards to img with the element count as given.
  /// </summary>
  internal static unsafe void* NewArray(ulong count, std.nothrow_t* nothrowTag)
  {
    return Module1.img(count);
  }

  internal static unsafe void DeleteArray(void* ptr, std.nothrow_t* nothrowTag)
  {
    if (ptr != null)
    {
      Module1.odrxFree(ptr);
    }
  }

  internal static unsafe void delete(void* ptr, std.nothrow_t* nothrowTag)
  {
    if (ptr != null)
    {
      Module1.odrxFree(ptr);
    }
  }

  internal static unsafe void delete(void* p, ulong size)
  {
    if (p != null)
    {
      Module1.odrxFree(p);
    }
  }

  internal static unsafe void DeleteArray(void* p, ulong size)
  {
    if (p != null)
    {
      Module1.odrxFree(p);
    }
  }

  internal static unsafe void delete(void* ptr, ulong s, std.nothrow_t* nothrowTag)
  {
    if (ptr != null)
    {
      Module1.odrxFree(ptr);
    }
  }

  internal static unsafe void DeleteArray(void* ptr, ulong s, std.nothrow_t* nothrowTag)
  {
    if (ptr != null)
    {
      Module1.odrxFree(ptr);
    }
  }

  /// <summary>
  /// Acts as a lazily created singleton for the module object.
  /// </summary>
  internal static unsafe OdRxModule* odrxCreateModuleObject(HINSTANCE__** hModule)
  {
    // The module object is created once and cached in ModuleObject. Later calls return the cached object
    // and leave hModule as it is.
    if (Module1.ModuleObject == null)
    {
      // The handle value is read as a 64-bit integer and then cleared in the caller's slot, so the
      // caller no longer holds it after the first call.
      Module1.ModuleObject = (OdRxModule*) Module1.inf(*(long*)hModule);
      *(long*)hModule = 0L;
    }
    return Module1.ModuleObject;
  }

  /// <summary>
  /// Writes fixed numbers into all four outputs; every pointer must be valid because none is
  /// checked.
  /// </summary>
  internal static unsafe void odrxGetAPIVersion(int* nMajorVersion, int* nMinorVersion, int* nMajorBuildVersion, int* nMinorBuildVersion)
  {
    *nMajorVersion = 21;
    *nMinorVersion = 8;
    *nMajorBuildVersion = 0;
    *nMinorBuildVersion = 0;
  }

  /// <summary>
  /// Only drops the cached pointer so the next odrxCreateModuleObject builds a new one; nothing is
  /// released here.
  /// </summary>
  internal static unsafe void deleteModuleObject()
  {
    Module1.ModuleObject = null;
  }

  /// <summary>
  /// Closing registration shares the clearing path with the palette Hide event.
  /// </summary>
  internal static void npc_registration_close()
  {
    Module1.ClearRegistrationContextEx();
  }

  /// <summary>
  /// Passes the same address as both arguments, treating the slot as both the container and its
  /// iterator base.
  /// </summary>
  internal static unsafe void TidySlot(Slot16* a)
  {
    Module1.jbg((NativeBlock16Layout110*) a, (VectorIterator*) a);
  }

  /// <summary>
  /// Iterators are equal when their first 8 bytes, the node pointer, match; this is the negation of
  /// IteratorEqual.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorNotEqual(NativeBlock8Layout22* a, NativeBlock8Layout22* _Right)
  {
    return (*(long*)a == *(long*)_Right ? 1 : 0) == 0;
  }

  /// <summary>
  /// Copies the container's first pointer into b and returns b, so the caller supplies the
  /// iterator's storage.
  /// </summary>
  internal static unsafe NativeBlock8Layout22* GetBeginIterator(NativeBlock16Layout17* a, NativeBlock8Layout22* b)
  {
    *(long*)b = *(long*)a;
    return b;
  }

  internal static unsafe void TidyBlockList(NativeBlock16Layout17* a)
  {
    Module1.jbg((NativeBlock16Layout110*) a, (VectorIterator*) a);
  }

  /// <summary>
  /// The slot holds a GCHandle as a 64-bit integer. The handle must have been allocated by
  /// AllocRegisterPanelHandle and not freed, since a zeroed slot cannot be turned back into a
  /// handle.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe RegisterPanel.IMgd2RegisterPanel GetRegisterPanel(RegisterPanelRoot* a)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(long*)a);
    return (RegisterPanel.IMgd2RegisterPanel) handle.Target;
  }

  /// <summary>
  /// Replaces the handle's target in place; the slot keeps the same handle value, so other readers
  /// of the slot see the new object.
  /// </summary>
  [DebuggerStepThrough, SecurityCritical]
  internal static unsafe RegisterPanelRoot* SetRegisterPanel(RegisterPanelRoot* a, RegisterPanel.IMgd2RegisterPanel t)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(long*)a);
    handle.Target = (object) t;
    return a;
  }

  /// <summary>
  /// Freeing zeroes the slot so a later read fails on conversion instead of using a released
  /// handle; calling this twice on one slot is not supported.
  /// </summary>
  [SecurityCritical, DebuggerStepThrough]
  internal static unsafe void FreeRegisterPanelHandle(RegisterPanelRoot* a)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(long*)a);
    handle.Free();
    *(long*)a = 0L;
  }

  /// <summary>
  /// Allocates a handle with a null target so SetRegisterPanel can later fill it without
  /// allocating; this must run before any Get or Set on the slot.
  /// </summary>
  [SecuritySafeCritical, DebuggerStepThrough]
  internal static unsafe RegisterPanelRoot* AllocRegisterPanelHandle(RegisterPanelRoot* a)
  {
    *(long*)a = ((IntPtr) GCHandle.Alloc((object) null)).ToInt64();
    return a;
  }

  /// <summary>
  /// Get and Peek are identical here; both unwrap the handle and cast its target.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe RegisterPanel.IMgd2RegisterPanelWrapper GetPanelWrapper(PanelWrapperRoot* a)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(long*)a);
    return (RegisterPanel.IMgd2RegisterPanelWrapper) handle.Target;
  }

  [SecuritySafeCritical]
  internal static unsafe RegisterPanel.IMgd2RegisterPanelWrapper PeekPanelWrapper(PanelWrapperRoot* a)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(long*)a);
    return (RegisterPanel.IMgd2RegisterPanelWrapper) handle.Target;
  }

  /// <summary>
  /// Same in-place target replacement as SetRegisterPanel, for the wrapper slot.
  /// </summary>
  [DebuggerStepThrough, SecurityCritical]
  internal static unsafe PanelWrapperRoot* SetPanelWrapper(PanelWrapperRoot* a, RegisterPanel.IMgd2RegisterPanelWrapper t)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(long*)a);
    handle.Target = (object) t;
    return a;
  }

  /// <summary>
  /// Frees the wrapper handle and zeroes the slot; pairs with AllocPanelWrapperHandle.
  /// </summary>
  [DebuggerStepThrough, SecurityCritical]
  internal static unsafe void FreePanelWrapperHandle(PanelWrapperRoot* a)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(long*)a);
    handle.Free();
    *(long*)a = 0L;
  }

  [DebuggerStepThrough, SecuritySafeCritical]
  internal static unsafe PanelWrapperRoot* AllocPanelWrapperHandle(PanelWrapperRoot* a)
  {
    *(long*)a = ((IntPtr) GCHandle.Alloc((object) null)).ToInt64();
    return a;
  }

  [SecuritySafeCritical]
  internal static unsafe HostMgd.Windows.PaletteSet GetPaletteSet(PaletteSetRoot* a)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(long*)a);
    return (HostMgd.Windows.PaletteSet) handle.Target;
  }

  [SecuritySafeCritical]
  internal static unsafe HostMgd.Windows.PaletteSet PeekPaletteSet(PaletteSetRoot* a)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(long*)a);
    return (HostMgd.Windows.PaletteSet) handle.Target;
  }

  /// <summary>
  /// Copies the target object, not the handle, so both slots keep their own handles and freeing one
  /// leaves the other valid.
  /// </summary>
  internal static unsafe PaletteSetRoot* AssignPaletteSet(PaletteSetRoot* a, PaletteSetRoot* r)
  {
    HostMgd.Windows.PaletteSet paletteSet = Module1.PeekPaletteSet(r);
    GCHandle handle = (GCHandle) new IntPtr(*(long*)a);
    handle.Target = (object) paletteSet;
    return a;
  }

  [SecurityCritical, DebuggerStepThrough]
  internal static unsafe PaletteSetRoot* AssignPaletteSet(PaletteSetRoot* a, HostMgd.Windows.PaletteSet t)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(long*)a);
    handle.Target = (object) t;
    return a;
  }

  [DebuggerStepThrough, SecurityCritical]
  internal static unsafe void FreePaletteSetHandle(PaletteSetRoot* a)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(long*)a);
    handle.Free();
    *(long*)a = 0L;
  }

  /// <summary>
  /// Unlike the overload below, this allocates the handle already pointing at t, so no separate
  /// Assign call is needed.
  /// </summary>
  internal static unsafe PaletteSetRoot* AllocPaletteSetHandle(PaletteSetRoot* a, HostMgd.Windows.PaletteSet t)
  {
    *(long*)a = ((IntPtr) GCHandle.Alloc((object) t)).ToInt64();
    return a;
  }

  [DebuggerStepThrough, SecuritySafeCritical]
  internal static unsafe PaletteSetRoot* AllocPaletteSetHandle(PaletteSetRoot* a)
  {
    *(long*)a = ((IntPtr) GCHandle.Alloc((object) null)).ToInt64();
    return a;
  }

  /// <summary>
  /// Copying shares the buffer: the destination gets the same data pointer, and the header 16 bytes
  /// before it is counted up. The old contents of a are overwritten without any release.
  /// </summary>
  [SpecialName]
  internal static unsafe StoredPointArray* CopyStoredPointArray(StoredPointArray* a, StoredPointArray* source)
  {
    long data = *(long*)source;
    *(long*)a = data;
    Module1.IncrementRefCounter((OdRefCounter*) (data - 16L));
    return a;
  }

  /// <summary>
  /// Elements are 40 bytes apart; ivp and hfx are called on the array with the index before the
  /// address is formed. Index 3 gives data plus 120 bytes. The multiply is done in 64 bits, so a
  /// large index cannot wrap.
  /// </summary>
  internal static unsafe NPC._StoredPoint* GetStoredPointAt(StoredPointArray* a, uint index)
  {
    Module1.ivp(a, index);
    Module1.hfx(a);
    return (NPC._StoredPoint*) (*(long*)a + (long) (index * 40UL));
  }

  internal static unsafe NPC.Clipping_Element* GetClippingElement(ClippingElementRef* a)
  {
    return (NPC.Clipping_Element*) *(long*)a;
  }

  /// <summary>
  /// Delegates storing the source's pointer to iwr rather than writing the slot directly.
  /// </summary>
  internal static unsafe VertexBufferRef* AssignVertexBuffer(VertexBufferRef* a, VertexBufferRef* pObject)
  {
    Module1.iwr(a, *(long*)pObject);
    return a;
  }

  internal static unsafe VertexBufferRef* InitVertexBufferRef(VertexBufferRef* a)
  {
    *(long*)a = 0L;
    return a;
  }

  /// <summary>
  /// The source header is counted up before the old header is passed to ivd. When both slots share
  /// one buffer, the count is raised before ivd sees it. Neither slot is checked for zero.
  /// </summary>
  internal static unsafe FrameAnchor* AssignFrameAnchor(FrameAnchor* a, FrameAnchor* source)
  {
    Module1.IncrementRefCounter((OdRefCounter*) (*(long*)source - 16L));
    Module1.ivd((OdRefCounter*) (*(long*)a - 16L));
    *(long*)a = *(long*)source;
    return a;
  }

  internal static unsafe void ReleaseFrameAnchor(FrameAnchor* a)
  {
    Module1.ivd((OdRefCounter*) (*(long*)a - 16L));
  }

  /// <summary>
  /// Same increment-then-release order as AssignFrameAnchor, but the old buffer goes to iuz.
  /// </summary>
  internal static unsafe LayerSeed* AssignLayerSeed(LayerSeed* a, LayerSeed* source)
  {
    Module1.IncrementRefCounter((OdRefCounter*) (*(long*)source - 16L));
    Module1.iuz((OdRefCounter*) (*(long*)a - 16L));
    *(long*)a = *(long*)source;
    return a;
  }

  internal static unsafe void ReleaseLayerSeed(LayerSeed* a)
  {
    Module1.iuz((OdRefCounter*) (*(long*)a - 16L));
  }

  /// <summary>
  /// Delegates storing the source's pointer to iwz rather than writing the slot directly.
  /// </summary>
  internal static unsafe ResourceRef* AssignResource(ResourceRef* a, ResourceRef* pObject)
  {
    Module1.iwz(a, *(long*)pObject);
    return a;
  }

  internal static unsafe ResourceRef* InitResourceRef(ResourceRef* a)
  {
    *(long*)a = 0L;
    return a;
  }

  /// <summary>
  /// A null node pointer is skipped; otherwise the node goes to iek.
  /// </summary>
  internal static unsafe void ReleaseBlockReference(BlockReference* a)
  {
    OdGsBlockReferenceNodeImpl* o = (OdGsBlockReferenceNodeImpl*) *(long*)a;
    if (o == null)
      return;
    Module1.iek(o);
  }

  /// <summary>
  /// Unlike the other assigns, a zero destination is allowed and skipped before iux. The source
  /// must still be non-zero, because its header is counted up unconditionally.
  /// </summary>
  internal static unsafe JasperGimbal* AssignJasperGimbal(JasperGimbal* a, JasperGimbal* source)
  {
    Module1.IncrementRefCounter((OdRefCounter*) (*(long*)source - 16L));
    ulong oldData = (ulong) *(long*)a;
    if (oldData != 0UL)
      Module1.iux((OdRefCounter*) (oldData - 16UL));
    *(long*)a = *(long*)source;
    return a;
  }

  internal static unsafe void ReleaseViewPropsArray(ViewPropsArray* a)
  {
    Module1.iut((OdRefCounter*) (*(long*)a - 16L));
  }

  /// <summary>
  /// Shares the source buffer and counts it up; any buffer previously in a is not released.
  /// </summary>
  [SpecialName]
  internal static unsafe ViewPropsArray* CopyViewPropsArray(ViewPropsArray* a, ViewPropsArray* source)
  {
    long data = *(long*)source;
    *(long*)a = data;
    Module1.IncrementRefCounter((OdRefCounter*) (data - 16L));
    return a;
  }

  internal static unsafe NPC.RegistrationObjectPointsRepository* GetObjectPointsRepository(RepositoryRef* a)
  {
    return (NPC.RegistrationObjectPointsRepository*) *(long*)a;
  }

  /// <summary>
  /// Stores the pointer as given; the mod argument is ignored, and no reference count is changed.
  /// </summary>
  internal static unsafe RepositoryRef* AttachObjectPointsRepository(RepositoryRef* a, NPC.RegistrationObjectPointsRepository* pObject, OdRxObjMod mod)
  {
    *(long*)a = (long) pObject;
    return a;
  }

  /// <summary>
  /// Returns 1 for a non-null factory pointer and 0 for null, as an int rather than a bool.
  /// </summary>
  internal static unsafe int HasCommandFactory(CmdFactoryRef* a)
  {
    int num;
    if (*(long*)a == 0L)
      num = 0;
    else
      num = 1;
    return num;
  }

  internal static unsafe ICmdFactory* GetCommandFactory(CmdFactoryRef* a)
  {
    return (ICmdFactory*) *(long*)a;
  }

  internal static unsafe CmdFactoryRef* InitCommandFactoryRef(CmdFactoryRef* a)
  {
    *(long*)a = 0L;
    return a;
  }

  [SpecialName]
  internal static unsafe EventReactorArray* CopyEventReactorArray(EventReactorArray* a, EventReactorArray* source)
  {
    long data = *(long*)source;
    *(long*)a = data;
    Module1.IncrementRefCounter((OdRefCounter*) (data - 16L));
    return a;
  }

  internal static unsafe OdDbViewportTable* GetViewportTable(ViewportTableRef* a)
  {
    return (OdDbViewportTable*) *(long*)a;
  }

  /// <summary>
  /// Zeroes the slot before calling jmc, so jmc never sees leftover contents of a.
  /// </summary>
  internal static unsafe ViewportTableRef* AttachViewportTable(ViewportTableRef* a, OdBaseObjectPtr* pObject)
  {
    *(long*)a = 0L;
    Module1.jmc(a, *(long*)pObject);
    return a;
  }

  [SpecialName]
  internal static unsafe IntArray* CopyIntArray(IntArray* a, IntArray* source)
  {
    long data = *(long*)source;
    *(long*)a = data;
    Module1.IncrementRefCounter((OdRefCounter*) (data - 16L));
    return a;
  }

  [SpecialName]
  internal static unsafe Point3dArray* CopyPoint3dArray(Point3dArray* a, Point3dArray* source)
  {
    long data = *(long*)source;
    *(long*)a = data;
    Module1.IncrementRefCounter((OdRefCounter*) (data - 16L));
    return a;
  }

  internal static unsafe hostSelectionSet* GetSelectionSet(SelectionSetRef* a)
  {
    return (hostSelectionSet*) *(long*)a;
  }

  internal static unsafe SelectionSetRef* InitSelectionSetRef(SelectionSetRef* a)
  {
    *(long*)a = 0L;
    return a;
  }

  [SpecialName]
  internal static unsafe ObjectIdArray* CopyObjectIdArray(ObjectIdArray* a, ObjectIdArray* source)
  {
    long data = *(long*)source;
    *(long*)a = data;
    Module1.IncrementRefCounter((OdRefCounter*) (data - 16L));
    return a;
  }

  internal static unsafe OdDbDatabase* GetDatabase(DatabaseRef* a)
  {
    return (OdDbDatabase*) *(long*)a;
  }

  internal static unsafe DatabaseRef* AttachDatabase(DatabaseRef* a, OdDbDatabase* pObject)
  {
    Module1.iyb(a, pObject);
    return a;
  }

  internal static unsafe DatabaseRef* InitDatabaseRef(DatabaseRef* a)
  {
    *(long*)a = 0L;
    return a;
  }

  internal static unsafe OdGiDrawable* GetDrawable(DrawableRef* a)
  {
    return (OdGiDrawable*) *(long*)a;
  }

  /// <summary>
  /// Only the node pointer is stored; the list argument is ignored, matching InitConstListIterator.
  /// </summary>
  internal static unsafe NativeBlock8Layout22* InitListIterator(NativeBlock8Layout22* a, NativeBlock40Layout57* node, NativeBlock16Layout110* list)
  {
    *(long*)a = (long) node;
    return a;
  }

  /// <summary>
  /// These AddRef helpers take a buffer header pointer directly, the same address the Get...Buffer
  /// methods compute as data minus 16.
  /// </summary>
  internal static unsafe void AddRefEventReactorArrayBuffer(EventReactorArray.Buffer* a)
  {
    Module1.IncrementRefCounter((OdRefCounter*) a);
  }

  internal static unsafe void AddRefViewPropsArrayBuffer(ViewPropsArray.Buffer* a)
  {
    Module1.IncrementRefCounter((OdRefCounter*) a);
  }

  internal static unsafe void AddRefJasperGimbalBuffer(JasperGimbal.Buffer* a)
  {
    Module1.IncrementRefCounter((OdRefCounter*) a);
  }

  internal static unsafe void AddRefLayerSeedBuffer(LayerSeed.Buffer* a)
  {
    Module1.IncrementRefCounter((OdRefCounter*) a);
  }

  internal static unsafe void AddRefFrameAnchorBuffer(FrameAnchor.Buffer* a)
  {
    Module1.IncrementRefCounter((OdRefCounter*) a);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorEqual(NativeBlock8Layout22* a, NativeBlock8Layout22* _Right)
  {
    return *(long*)a == *(long*)_Right;
  }

  internal static unsafe NativeBlock8Layout96* InitConstListIterator(NativeBlock8Layout96* a, NativeBlock40Layout57* _Pnode, NativeBlock16Layout110* _Plist)
  {
    *(long*)a = (long) _Pnode;
    return a;
  }

  /// <summary>
  /// Both casts reinterpret the same address, so the list container and its iterator base share
  /// storage.
  /// </summary>
  internal static unsafe NativeBlock16Layout110* GetListContainer(NativeBlock16Layout17* a)
  {
    return (NativeBlock16Layout110*) a;
  }

  internal static unsafe VectorIterator* GetListIteratorBase(NativeBlock16Layout17* a)
  {
    return (VectorIterator*) a;
  }

  internal static unsafe void ReleaseListNode(void* p)
  {
    Module1.odrxFree(p);
  }

  internal static unsafe NPC._StoredPoint* GetStoredPointData(StoredPointArray* a)
  {
    return (NPC._StoredPoint*) *(long*)a;
  }

  internal static unsafe AefIterator* ToAefIterator(AeeIterator* a)
  {
    return (AefIterator*) a;
  }

  internal static unsafe NcGs.VertexBuffer* GetVertexBuffer(VertexBufferRef* a)
  {
    return (NcGs.VertexBuffer*) *(long*)a;
  }

  internal static unsafe FrameAnchor.Buffer* GetFrameAnchorBuffer(FrameAnchor* a)
  {
    // The buffer header sits 16 bytes before the data pointer. A data pointer at 0x1010, for
    // example, gives a header at 0x1000.
    return (FrameAnchor.Buffer*) (*(long*)a - 16L);
  }

  internal static unsafe LayerSeed.Buffer* GetLayerSeedBuffer(LayerSeed* a)
  {
    return (LayerSeed.Buffer*) (*(long*)a - 16L);
  }

  internal static unsafe NcGs.MaterialTexture2DSource* GetTextureSource(TextureSourceRef* a)
  {
    return (NcGs.MaterialTexture2DSource*) *(long*)a;
  }

  internal static unsafe NcGs.ResourceObject* GetResourceObject(ResourceRef* a)
  {
    return (NcGs.ResourceObject*) *(long*)a;
  }

  /// <summary>
  /// Same null-guarded release as ReleaseBlockReference, but takes the node pointer directly
  /// instead of its slot.
  /// </summary>
  internal static unsafe void ReleaseBlockReferenceNode(OdGsBlockReferenceNodeImpl* pObj)
  {
    if (pObj == null)
      return;
    Module1.iek(pObj);
  }

  internal static unsafe OdGsEntityNode.Metafile* GetMetafile(MetafileRef* a)
  {
    return (OdGsEntityNode.Metafile*) *(long*)a;
  }

  internal static unsafe JasperGimbal.Buffer* GetJasperGimbalBuffer(JasperGimbal* a)
  {
    return (JasperGimbal.Buffer*) (*(long*)a - 16L);
  }

  internal static unsafe ViewPropsArray.Buffer* GetViewPropsArrayBuffer(ViewPropsArray* a)
  {
    return (ViewPropsArray.Buffer*) (*(long*)a - 16L);
  }

  internal static unsafe ViewProps* GetViewProps(ViewPropsArray* a)
  {
    return (ViewProps*) *(long*)a;
  }

  internal static unsafe EventReactorArray.Buffer* GetEventReactorArrayBuffer(EventReactorArray* a)
  {
    return (EventReactorArray.Buffer*) (*(long*)a - 16L);
  }

  internal static unsafe EventReactorRef* GetEventReactorArrayData(EventReactorArray* a)
  {
    return (EventReactorRef*) *(long*)a;
  }

  internal static unsafe OdRxEventReactor* GetEventReactor(EventReactorRef* a)
  {
    return (OdRxEventReactor*) *(long*)a;
  }

  internal static unsafe int* GetIntArrayData(IntArray* a)
  {
    return (int*) *(long*)a;
  }

  internal static unsafe OdGePoint3d* GetPoint3d(Point3dArray* a)
  {
    return (OdGePoint3d*) *(long*)a;
  }

  internal static unsafe OdGiFill* GetFill(FillRef* a)
  {
    return (OdGiFill*) *(long*)a;
  }

  internal static unsafe OdGiSelfGdiDrawable* GetSelfGdiDrawable(SelfGdiDrawableRef* a)
  {
    return (OdGiSelfGdiDrawable*) *(long*)a;
  }

  internal static unsafe OdDbEntity* GetEntity(EntityRef* a)
  {
    return (OdDbEntity*) *(long*)a;
  }

  internal static unsafe EntityRef* InitEntityRef(EntityRef* a)
  {
    *(long*)a = 0L;
    return a;
  }

  internal static unsafe OdGsView* GetGsView(GsViewRef* a)
  {
    return (OdGsView*) *(long*)a;
  }

  internal static unsafe OdDbObjectId* GetObjectId(ObjectIdArray* a)
  {
    return (OdDbObjectId*) *(long*)a;
  }

  internal static unsafe OdDbObject* GetDbObject(DbObjectRef* a)
  {
    return (OdDbObject*) *(long*)a;
  }

  internal static unsafe void ReleaseRxObject(RxObjectRef* a)
  {
    Module1.ReleaseRxObject((OdRxObject*) a);
  }

  internal static unsafe OdRxModule* AsRxModule(OdRxModule* a)
  {
    return a;
  }

  internal static unsafe void ReleaseRegistrationModule(RCS_RegistrationMgd* a)
  {
    Module1.ReleaseRxObject((OdRxObject*) a);
  }

  internal static unsafe void ReleaseRxModule(OdRxModule* a)
  {
    Module1.ReleaseRxObject((OdRxObject*) a);
  }

  internal static unsafe VectorIterator* ToVectorIterator(AfyIterator* a)
  {
    return (VectorIterator*) a;
  }

  /// <summary>
  /// Overwrites the first pointer with the value jbj returns for the same address.
  /// </summary>
  internal static unsafe void ResetListHead(NativeBlock16Layout17* a)
  {
    *(long*)a = Module1.jbj((VectorIterator*) a);
  }

  internal static unsafe void ReleaseVectorMemory(void* p)
  {
    Module1.odrxFree(p);
  }

  /// <summary>
  /// Vertex elements need no teardown here; both the array and the single-element destroy are
  /// empty.
  /// </summary>
  internal static unsafe void DestroyVertexElements(NcGs.VertexElement* objects, uint numObjects)
  {
  }

  internal static unsafe OdDbEntity* PeekEntity(EntityRef* a)
  {
    return (OdDbEntity*) *(long*)a;
  }

  /// <summary>
  /// Releases the layout's buffer through iuz using the header 16 bytes before its first pointer;
  /// the layout's own memory is kept.
  /// </summary>
  internal static unsafe void DestroyVertexBufferLayout(NcGs.VertexBufferLayout* pObject)
  {
    Module1.iuz((OdRefCounter*) (*(long*)pObject - 16L));
  }

  internal static unsafe void DestroyVertexElement(NcGs.VertexElement* pObject)
  {
  }

  internal static unsafe void DestroyViewProps(ViewProps* pObject)
  {
    Module1.iza(pObject, 0U);
  }

  internal static unsafe OdEditorReactor* GetEditorReactor(EditorReactorRef* a)
  {
    return (OdEditorReactor*) *(long*)a;
  }

  /// <summary>
  /// Bit 1 of flags selects whether the layout's memory is freed after the release. The pointer is
  /// returned either way, so after a freed call it must not be used.
  /// </summary>
  internal static unsafe void* DeleteVertexBufferLayout(NcGs.VertexBufferLayout* a, uint flags)
  {
    Module1.iuz((OdRefCounter*) (*(long*)a - 16L));
    if ((flags & 1U) != 0U)
      Module1.odrxFree((void*) a);
    return (void*) a;
  }

  internal static unsafe void ReleaseVertexBufferLayout(NcGs.VertexBufferLayout* a)
  {
    Module1.iuz((OdRefCounter*) (*(long*)a - 16L));
  }

  /// <summary>
  /// Linear interpolation: a=2, b=10, ratio=0.25 gives 8*0.25+2 = 4. Ratios outside 0 to 1
  /// extrapolate rather than clamp.
  /// </summary>
  internal static float Lerp(float a, float b, float ratio)
  {
    return (b - a) * ratio + a;
  }

  internal static double Lerp(double a, double b, double ratio)
  {
    return (b - a) * ratio + a;
  }

  /// <summary>
  /// The ratio is num/den, with the multiply done first. For a=0, b=10, num=1, den=4: 10*1/4 = 2.5.
  /// A zero den yields infinity or NaN rather than an exception.
  /// </summary>
  internal static float Lerp(float a, float b, float num, float den)
  {
    return (b - a) * num / den + a;
  }

  internal static double Lerp(double a, double b, double num, double den)
  {
    return (b - a) * num / den + a;
  }

  /// <summary>
  /// Short-circuits, so the result is true only if all six checks pass, and later checks are
  /// skipped after the first failure.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool PassesAllPlaneTests(Point4f* A, Point4f* B)
  {
    return Module1.izo(A, B) && Module1.izq(A, B) && Module1.izu(A, B) && Module1.izs(A, B) && Module1.izy(A, B) && Module1.izw(A, B);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool PassesAllPlaneTests(Point4d* A, Point4d* B)
  {
    return Module1.izp(A, B) && Module1.izr(A, B) && Module1.izv(A, B) && Module1.izt(A, B) && Module1.izz(A, B) && Module1.izx(A, B);
  }

  /// <summary>
  /// Runs the first four of the same checks in the same order, omitting the last two.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool PassesSidePlaneTests(Point4f* A, Point4f* B)
  {
    return Module1.izo(A, B) && Module1.izq(A, B) && Module1.izu(A, B) && Module1.izs(A, B);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool PassesSidePlaneTests(Point4d* A, Point4d* B)
  {
    return Module1.izp(A, B) && Module1.izr(A, B) && Module1.izv(A, B) && Module1.izt(A, B);
  }

  /// <summary>
  /// Each bit of codeOR enables one stage, applied in the order 1, 16, 32, 2, 4, 64. Every stage
  /// reads current, writes into tmp1 and returns a vertex count. A count below 3 returns null.
  /// </summary>
  internal static unsafe ClipVertexListA* ApplyAllClipFlags(ClipVertexListA* tmp1, ClipVertexListA* tmp2, ClipVertexListA* source, uint codeOR)
  {
    ClipVertexListA* current = source;
    ClipVertexListA* swap;
    if ((codeOR & 1U) != 0U)
    {
      if (Module1.jae(source, tmp1) < 3)
        return null;
      // After a stage, tmp1 and tmp2 swap, so tmp2 holds the latest output and tmp1 is free for
      // the next stage. With codeOR 33, stage 1 writes the first buffer and stage 32 writes the
      // second, which is returned.
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 16U) != 0U)
    {
      if (Module1.jag(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 32U) != 0U)
    {
      if (Module1.jak(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 2U) != 0U)
    {
      if (Module1.jai(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 4U) != 0U)
    {
      if (Module1.jao(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 64U) != 0U)
    {
      if (Module1.jam(current, tmp1) < 3)
        return null;
      // The last stage skips the swap and points tmp2 at its own output, so the return statement
      // still yields the newest result.
      tmp2 = tmp1;
    }
    return tmp2;
  }

  /// <summary>
  /// Same six-stage chain as the ClipVertexListA version, using the jaf through jan routines in the
  /// same bit order.
  /// </summary>
  internal static unsafe ClipVertexListB* ApplyAllClipFlags(ClipVertexListB* tmp1, ClipVertexListB* tmp2, ClipVertexListB* source, uint codeOR)
  {
    ClipVertexListB* current = source;
    ClipVertexListB* swap;
    if ((codeOR & 1U) != 0U)
    {
      if (Module1.jaf(source, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 16U) != 0U)
    {
      if (Module1.jah(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 32U) != 0U)
    {
      if (Module1.jal(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 2U) != 0U)
    {
      if (Module1.jaj(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 4U) != 0U)
    {
      if (Module1.jap(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 64U) != 0U)
    {
      if (Module1.jan(current, tmp1) < 3)
        return null;
      tmp2 = tmp1;
    }
    return tmp2;
  }

  /// <summary>
  /// Runs only the stages for bits 1, 16, 32 and 2; bits 4 and 64 in codeOR are ignored here.
  /// </summary>
  internal static unsafe ClipVertexListA* ApplyClipFlags(ClipVertexListA* tmp1, ClipVertexListA* tmp2, ClipVertexListA* source, uint codeOR)
  {
    ClipVertexListA* current = source;
    ClipVertexListA* swap;
    if ((codeOR & 1U) != 0U)
    {
      if (Module1.jae(source, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 16U) != 0U)
    {
      if (Module1.jag(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 32U) != 0U)
    {
      if (Module1.jak(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 2U) != 0U)
    {
      if (Module1.jai(current, tmp1) < 3)
        return null;
      // Bit 2 is the final stage in this variant, so it takes the direct assignment instead of the
      // swap.
      tmp2 = tmp1;
    }
    return tmp2;
  }

  /// <summary>
  /// Four-stage chain for ClipVertexListB: bits 1, 16, 32 and 2, with the same ping-pong and
  /// below-three cutoff.
  /// </summary>
  internal static unsafe ClipVertexListB* ApplyClipFlags(ClipVertexListB* tmp1, ClipVertexListB* tmp2, ClipVertexListB* source, uint codeOR)
  {
    ClipVertexListB* current = source;
    ClipVertexListB* swap;
    if ((codeOR & 1U) != 0U)
    {
      if (Module1.jaf(source, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 16U) != 0U)
    {
      if (Module1.jah(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 32U) != 0U)
    {
      if (Module1.jal(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 2U) != 0U)
    {
      if (Module1.jaj(current, tmp1) < 3)
        return null;
      tmp2 = tmp1;
    }
    return tmp2;
  }

  /// <summary>
  /// The ClipVertexListC lists reuse the jae family of stages that the A lists use, with the same
  /// six-bit order.
  /// </summary>
  internal static unsafe ClipVertexListC* ApplyAllClipFlags(ClipVertexListC* tmp1, ClipVertexListC* tmp2, ClipVertexListC* source, uint codeOR)
  {
    ClipVertexListC* current = source;
    ClipVertexListC* swap;
    if ((codeOR & 1U) != 0U)
    {
      if (Module1.jae(source, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 16U) != 0U)
    {
      if (Module1.jag(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 32U) != 0U)
    {
      if (Module1.jak(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 2U) != 0U)
    {
      if (Module1.jai(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 4U) != 0U)
    {
      if (Module1.jao(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 64U) != 0U)
    {
      if (Module1.jam(current, tmp1) < 3)
        return null;
      tmp2 = tmp1;
    }
    return tmp2;
  }

  /// <summary>
  /// The ClipVertexListD lists use the jaf family of stages, mirroring the B variant.
  /// </summary>
  internal static unsafe ClipVertexListD* ApplyAllClipFlags(ClipVertexListD* tmp1, ClipVertexListD* tmp2, ClipVertexListD* source, uint codeOR)
  {
    ClipVertexListD* current = source;
    ClipVertexListD* swap;
    if ((codeOR & 1U) != 0U)
    {
      if (Module1.jaf(source, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 16U) != 0U)
    {
      if (Module1.jah(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 32U) != 0U)
    {
      if (Module1.jal(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 2U) != 0U)
    {
      if (Module1.jaj(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 4U) != 0U)
    {
      if (Module1.jap(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 64U) != 0U)
    {
      if (Module1.jan(current, tmp1) < 3)
        return null;
      tmp2 = tmp1;
    }
    return tmp2;
  }

  /// <summary>
  /// Four-stage chain for ClipVertexListC; as with the other short variants, bits 4 and 64 are not
  /// examined.
  /// </summary>
  internal static unsafe ClipVertexListC* ApplyClipFlags(ClipVertexListC* tmp1, ClipVertexListC* tmp2, ClipVertexListC* source, uint codeOR)
  {
    ClipVertexListC* current = source;
    ClipVertexListC* swap;
    if ((codeOR & 1U) != 0U)
    {
      if (Module1.jae(source, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 16U) != 0U)
    {
      if (Module1.jag(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 32U) != 0U)
    {
      if (Module1.jak(current, tmp1) < 3)
        return null;
      current = tmp1;
      swap = tmp1;
      tmp1 = tmp2;
      tmp2 = swap;
    }
    if ((codeOR & 2U) != 0U)
    {
      if (Module1.jai(current, tmp1) < 3)
        return null;
      tmp2 = tmp1;
    }
    return tmp2;
  }
}
