using System.Runtime.InteropServices;

// Transform gizmos: an array at +4, an int at +16, the proxy of the attached entity at +20; the
// entity transform gizmos add their fields at +48.. (see the Gizmo* functions and
// the gizmo Construct overloads in Module1.GizmosAndContainers.cs).
[StructLayout(LayoutKind.Sequential, Size = 48)] public struct aCGizmoBase { }
[StructLayout(LayoutKind.Sequential, Size = 56)] public struct aCGizmoEntityTransform { }
[StructLayout(LayoutKind.Sequential, Size = 60)] public struct aCGizmoEntityTransformCapsule { }
[StructLayout(LayoutKind.Sequential, Size = 60)] public struct aCGizmoEntityTransformOBB { }
