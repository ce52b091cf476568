// The native types the module names, declared opaque: the module reads their contents, where it
// does, through casts of their pointers.

public struct __std_exception_data { }
/// <summary>
/// Like every other struct in this file it has no fields, so it only supplies a distinct pointer
/// type; sizeof is 1 for such a struct, so pointer arithmetic on it moves by single bytes, and any
/// real layout has to be read through a cast.
/// </summary>
public struct __std_type_info_data { }
public struct _EXCEPTION_POINTERS { }
public struct _RTL_CRITICAL_SECTION { }
public struct _s__ThrowInfo { }
public struct AbstractViewPERef { }
/// <summary>
/// The nested Buffer is a separate type from the array struct around it, so a pointer to one cannot
/// be used as a pointer to the other without a cast; the same holds for every other nested Buffer
/// here.
/// </summary>
public struct ClipVertex3dArray { public struct Buffer { } }
public struct BlockReference { }
public struct ClipVertex2dArray { public struct Buffer { } }
public struct CRegistrationPointsTransient { }
public struct CmdFactoryRef { }
public struct CXStringW { }
public struct UIntArray { }
public struct FrameAnchor { public struct Buffer { } }
public struct HINSTANCE__ { }
public struct HostApDocument { }
public struct HostEditorReactor { }
public struct hostSelectionSet { }
public struct ICmdFactory { }
public struct IHeap { }
public struct IHelpService { }
public struct IsolationState { }
public struct IsolationStateData { }
public struct IsolationStateRef { }
public struct JasperGimbal { public struct Buffer { } }
public struct DbStubArray { public struct Buffer { } }
public struct ClippingElementRef { }
public struct LayerSeed { public struct Buffer { } }
public struct ManageSaveDocumentReactor { }
public struct DatabaseRef { }
public struct DictionaryRef { }
public struct DictionaryIteratorRef { }
public struct EntityRef { }
public struct LayerTableRef { }
public struct LayerTableRecordRef { }
public struct LayoutManagerRef { }
public struct DbObjectRef { }
public struct GsViewRef { }
public struct SymbolTableRecordRef { }
public struct ResBufRef { }
public struct EventReactorRef { }
public struct ViewportTableRef { }
public struct ViewportTableRecordRef { }
public struct EditorReactorRef { }
public struct DrawableRef { }
public struct FillRef { }
public struct SelfGdiDrawableRef { }
public struct MetafileRef { }
public struct NcGiViewportDraw { }
public struct EventReactorArray { public struct Buffer { } }
public struct OdAbstractViewPE { }
public struct OdBaseObjectPtr { }
/// <summary>
/// An enum without members still has int as its underlying type: any int can be cast to it, and
/// ToString prints the bare number.
/// </summary>
public struct OdCmEntityColor { public enum ColorMethod { } }
public struct OdCmTransparency { }
public struct OdDbDatabase { }
public struct OdDbDictionary { }
public struct OdDbDictionaryIterator { }
public struct OdDbEntity { }
public struct OdDbHandle { }
public struct OdDbHostAppServices { }
public struct OdDbLayerTable { }
public struct OdDbLayerTableRecord { }
public struct OdDbLayoutManager { }
public struct OdDbObject { }
public struct OdDbObjectId { }
public struct OdDbStub { }
public struct OdDbSymbolTableRecord { }
public struct OdDbViewportTable { }
public struct OdDbViewportTableRecord { }
public struct OdEditorReactor { }
public struct OdError { }
public struct OdError_InvalidIndex { }
public struct OdError_NotThatKindOfClass { }
public struct OdGeBoundBlock2d { }
public struct OdGeBoundBlock3d { }
public struct OdGeEntity2d { }
public struct OdGeEntity3d { }
public struct OdGeExtents3d { }
public struct OdGeMatrix2d { }
public struct OdGeMatrix3d { }
public struct OdGePoint2d { }
public struct OdGePoint3d { }
public struct OdGeSphere { }
public struct OdGeTol { }
public struct OdGeVector2d { }
public struct OdGeVector3d { }
public struct OdGiDrawable { }
public struct OdGiDrawableTraits { }
public struct OdGiFill { }
public struct OdGiSelfGdiDrawable { }
public struct OdGiViewportDraw { }
public struct OdGiWorldDraw { }
public struct OdGsBlockReferenceNodeImpl { }
/// <summary>
/// The two nested types are distinct from each other and from OdGsEntityNode itself, so each
/// pointer keeps its own type.
/// </summary>
public struct OdGsEntityNode { public struct Metafile { } public struct MetafileHolder { } }
public struct OdGsView { }
public struct OdRefCounter { }
public struct OdResBuf { }
public struct OdRxClass { }
public struct OdRxEventReactor { }
public struct OdRxModule { }
public struct OdRxObject { }
public struct OdRxObjectPtr { }
public struct OdString { }
public struct Point4d { }
public struct Point4f { }
public struct ProgressBar { }
public struct RCS_RegistrationMgd { }
public struct RegistrationDrawableBase { }
public struct RepositoryRef { }
public struct ResourceRef { }
public struct ObjectIdArray { public struct Buffer { } }
public struct RxObjectRef { }
public struct StoredPointArray { }
public struct SelectionSetRef { }
public struct RegisterPanelRoot { }
public struct PaletteSetRoot { }
public struct PanelWrapperRoot { }
public struct Point3dArray { public struct Buffer { } }
public struct Slot16 { }
public struct ViewPropsArray { public struct Buffer { } }
public struct tagVARIANT { }
public struct TextureSourceRef { }
public struct TransformationRepositoryRef { }
public struct Point2dArray { public struct Buffer { } }
public struct VertexBufferRef { }
public struct ViewProps { }
public struct DoubleArray { public struct Buffer { } }
public struct IntArray { public struct Buffer { } }
/// <summary>
/// With no members, every value stays a raw number: default(OdResult) is 0, and Enum.IsDefined
/// returns false for every value.
/// </summary>
public enum OdResult { }
public enum OdCodePageId { }
public enum OdRxObjMod { }
public enum enumProgressType { }

namespace ATL
{
    /// <summary>
    /// These types live in the ATL namespace, so they are referred to as ATL.AtlWinModuleData and
    /// so on and cannot clash with the global types above.
    /// </summary>
    public struct AtlWinModuleData { }
    public struct CAtlComModule { }
}

namespace Clipper
{
    public struct ClipVertex2d { }
    public struct ClipVertex3d { }
    /// <summary>
    /// Each of the four list structs has its own _VertexDataWrapper, which gives four separate
    /// nested types.
    /// </summary>
    public struct ClipVertexListA { public struct _VertexDataWrapper { } }
    public struct ClipVertexListB { public struct _VertexDataWrapper { } }
    public struct ClipVertexListC { public struct _VertexDataWrapper { } }
    public struct ClipVertexListD { public struct _VertexDataWrapper { } }
}

namespace Crt
{
    public struct __clr_placement_new_t { }
}

namespace Engine
{
    public struct Progress { }
}

namespace Geometry
{
    /// <summary>
    /// This namespace is shared with MultiRegistratorWrapper, so inside Geometry the bare names
    /// Clipping and PlaneFeature refer to these structs.
    /// </summary>
    public struct Clipping { }
    public struct PlaneFeature { }
}

namespace Graphics
{
    public struct Light { }
    public struct Material { }
    public struct SurfaceParamState { }
}

namespace NPC
{
    /// <summary>
    /// NPC also holds the RefPoint and GroupRefPoints classes, which sit alongside these opaque
    /// structs.
    /// </summary>
    public struct Clipping_Element { }
    /// <summary>
    /// ByNormals is the only member; as the first member it has the value 0, which is also the
    /// default of ColoringType.
    /// </summary>
    public struct Coloring { public enum ColoringType { ByNormals } }
    public struct ColoringByNormals { }
    public struct RegistrationObjectPointsRepository { }
    public struct RegistrationTransformationRepository { }
    public struct _StoredPoint { }
}

namespace NcGs
{
    public struct MaterialTexture2DSource { }
    public struct ResourceObject { }
    public struct VertexBuffer { }
    public struct VertexBufferLayout { }
    public struct VertexElement { }
}

namespace OdDb
{
    /// <summary>
    /// Like OdResult, these three enums have no members, so their values are handled only as casted
    /// numbers.
    /// </summary>
    public enum OpenMode { }
}

namespace OdGe
{
    public enum ErrorCondition { }
}

namespace OdRx
{
    public enum DictIterType { }
}

namespace std
{
    /// <summary>
    /// This std is an ordinary C# namespace, so its types are written as std.AeeIterator and so on.
    /// </summary>
    public struct AeeIterator { }
    public struct AefIterator { }
    public struct AfyIterator { }
    public struct ULongVector { }
    public struct IntPair8 { }
    public struct ListAllocator { }
    public struct ListAllocatorHolder { }
    public struct ListContainer { }
    public struct NativeBlock16Layout03 { }
    public struct NativeBlock16Layout110 { }
    public struct NativeBlock16Layout115 { }
    public struct NativeBlock16Layout126 { }
    public struct NativeBlock16Layout14 { }
    public struct NativeBlock16Layout17 { }
    public struct NativeBlock16Layout88 { }
    public struct NativeBlock40Layout57 { }
    public struct NativeBlock40Layout73 { }
    public struct NativeBlock48Layout62 { }
    public struct NativeBlock8Layout102 { }
    public struct NativeBlock8Layout22 { }
    public struct NativeBlock8Layout28 { }
    public struct NativeBlock8Layout56 { }
    public struct NativeBlock8Layout96 { }
    public struct StringLess { }
    public struct StringLessHolder { }
    public struct StringTreeNode { }
    public struct TreeAllocator { }
    public struct TreeAllocatorHolder { }
    public struct TreeContainer { }
    public struct ULongAllocator { }
    public struct ULongConstIterator { }
    public struct ULongIterator { }
    public struct ValuePair { }
    public struct VectorIterator { }
    public struct _Container_base0 { }
    public struct nothrow_t { }
}
