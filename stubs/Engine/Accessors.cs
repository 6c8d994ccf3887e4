// Stand-in for the engine's accessors and resource strings (bCAccessorCreator, bCAccessorProperty,
// bCAnimationResourceString, bCMeshResourceString, bCScriptString and the accessor templates under
// their short names), which are not rebuilt. A resource string is a bCString; the stand-in
// accessors own nothing, so their destructors have no work.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)] public struct bCAnimationResourceString { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct bCMeshResourceString { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct bCScriptString { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct bCAccessorCreator { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct bCAccessorProperty { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct hp { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct jh { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct ji { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct jj { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct jk { }

internal unsafe partial class Module1
{
	internal static void hmf(bCAccessorCreator* a_pCreator)
	{
	}

	internal static void hrs(bCAccessorProperty* a_pProperty)
	{
	}
}
