// Stand-in shells for the engine's container templates and gcroot slots that the Module1 files
// name, which are not rebuilt. Arrays are {data, count, capacity} (12 bytes), small arrays
// {ushort capacity, ushort count, data} (8 bytes), a gcroot is the int of a GCHandle (4 bytes).
using System.Runtime.InteropServices;

// arrays: {data, count, capacity}
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct au { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct fn { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct UntypedArray { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct TemplateColumnItemArray { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct UntypedList { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct TemplateListItemArray { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct InsertTypeArray { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct EntityOriginalInfoArray { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct ku { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct mc { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct CollisionShapePointerArray { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct EntityProxyArray { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct mj { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct mo { }
// small arrays: {ushort capacity, ushort count, data}
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct DynamicEntityPointerSmallArray { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct MatrixPointerSmallArray { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct FloatSmallArray { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct FoundPickElementSmallArray { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct lx { }
// gcroot slots: the int of a GCHandle
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct ImageListRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct SecondRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct MenuFunctorRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct TreeItemRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct PanelRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct ParentRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct TemplateColumnRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct FormMainAppRoot { }
