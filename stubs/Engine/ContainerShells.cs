// Stand-in shells for the engine's container templates and gcroot slots under the short names that
// Module1.ProjectExplorerAndStringArrays.cs and Module1.EditorAdminAndArrays.cs give them, which are not rebuilt. Arrays are {data, count,
// capacity} (12 bytes), small arrays {ushort capacity, ushort count, data} (8 bytes), a gcroot is
// the int of a GCHandle (4 bytes).
using System.Runtime.InteropServices;

// arrays: {data, count, capacity}
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct au { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct fn { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct gf { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct gg { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct gn { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct go { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct ih { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct ig { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct ku { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct mc { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct me { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct mi { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct mj { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct mo { }
// small arrays: {ushort capacity, ushort count, data}
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct hm { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct ii { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct ij { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct lv { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct lx { }
// gcroot slots: the int of a GCHandle
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct fs { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct ft { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct fu { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct fv { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct fw { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct fx { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct ge { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct lq { }
