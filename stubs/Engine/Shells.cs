// Stand-in shells for native engine types that the editor code names, with the sizes and byte
// layouts that its code reads and writes. Pointers are 4-byte ints (see bCMemoryAdmin).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 12)]
public partial struct bCVector
{
	public float x;
	public float y;
	public float z;
}

[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct bCMatrix
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct bCObjectBase
{
}

/// <summary>
/// A reference to an entity: the entity pointer at +0.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 28)]
public partial struct eCEntityProxy
{
	[FieldOffset(0)] public int m_pEntity;
}

[StructLayout(LayoutKind.Explicit, Size = 28)]
public struct eCTemplateEntityProxy
{
	[FieldOffset(0)] public int m_pEntity;
}

// arrays: {data, count, capacity}
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct StringArray { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct StringList { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct EntityPointerList { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct mm { }
// small arrays: {ushort capacity, ushort count, data}
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct VectorSmallArray { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct EntityPointerSmallArray { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct IntSmallArray { }

internal unsafe partial class Module1
{
	/// <summary>
	/// bCVector copy.
	/// </summary>
	internal static void VectorCopyConstruct(bCVector* a_pVector, bCVector* a_pSource)
	{
		*a_pVector = *a_pSource;
	}
}

[StructLayout(LayoutKind.Sequential, Size = 16)] public struct bCVector4 { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct bCPoint { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct eCCameraBase { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct eCConfigFile { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct gCSector { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct gCAttribute { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct gCInfoScript_PS { }
/// <summary>
/// An ambient sound: its sound name is the bCString at +12.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct gSAmbientSound { }

public struct eCLocTable
{
	/// <summary>
	/// A string table entry: two unicode strings at +0 and +4.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)] public struct SEntry { }
}

public struct gCSVMManager
{
	[StructLayout(LayoutKind.Sequential, Size = 8)] public struct SIDSVM { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] public struct SVoice { }
}

public struct gCEffectCommandPlaySound
{
	/// <summary>
	/// A sound item: its name is the bCString at +0, then a 4-byte value.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)] public struct SItem { }
}

public struct gSEffectCommand_PlaySound
{
	[StructLayout(LayoutKind.Sequential, Size = 8)] public struct SItem { }
}

// arrays {data, count, capacity}: a NestedArray holds PointerArrays; li/mr/nc/ob/oc/od/ol/om/np/gp
// name no element type, nj holds 4-byte elements, pd/sv/ts/ju/us/uu/uw/uy/uz/va/vc are only
// released raw, vx holds source-control infos
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct PointerArray { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct PropertySetList { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct VectorArray { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct VectorList { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct NestedArray { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct li { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct mr { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct nc { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct ob { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct oc { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct od { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct ol { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct om { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct np { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct gp { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct InfoPointerArray { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct nj { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct UnicodeStringList { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct UnicodeStringArray { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct pd { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct StringTableRowList { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct StringTableRowArray { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct sv { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct ts { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct ju { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct us { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct uu { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct uw { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct uy { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct uz { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct va { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct vc { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct EffectSoundItemArray { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct CommandSoundItemArray { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct vx { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct FileOpenInfoArray { }
// small arrays {ushort capacity, ushort count, data}
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct Vector4SmallArray { }
// lg: a value at +4; mq: an object whose class word is at +4; BoxVolume: a bCBox at +4; ni: an
// info script pointer at +8; nk: one 4-byte element
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct lg { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct mq { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct BoxVolume { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct ni { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct nk { }

// maps and their iterators {container, node, position}
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct AttributeMap { [StructLayout(LayoutKind.Sequential, Size = 12)] public struct bCConstIterator { } }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct SVMVoiceMap { [StructLayout(LayoutKind.Sequential, Size = 12)] public struct bCConstIterator { } }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct pz
{
	[StructLayout(LayoutKind.Sequential, Size = 12)] public struct bCConstIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] public struct bCIterator { }
}
