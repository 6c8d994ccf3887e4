// Stand-in for the engine's accessors and resource strings (bCAccessorCreator, bCAccessorProperty,
// bCAnimationResourceString, bCMeshResourceString, bCScriptString and the accessor templates),
// which are not rebuilt. A resource string is a bCString; the stand-in accessors own nothing, so
// their destructors have no work.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)] public struct bCAnimationResourceString { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct bCMeshResourceString { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct bCScriptString { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct bCAccessorCreator { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct bCAccessorProperty { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct AccessorCreator { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct AnimationAccessor { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct MeshAccessor { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct ScriptAccessor { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct FourthAccessor { }

internal unsafe partial class Module1
{
	internal static void AccessorCreatorDestruct(bCAccessorCreator* a_pCreator)
	{
	}

	internal static void AccessorPropertyDestruct(bCAccessorProperty* a_pProperty)
	{
	}
}
