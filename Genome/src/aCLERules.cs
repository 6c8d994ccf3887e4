/*
 * Empty structs that only give the byte size of each native rule, so code can size rule objects
 * with sizeof while the native functions handle their fields.
 */
using System.Runtime.InteropServices;

// The logical editor's rules: a condition tests an entity, an operation changes it. Every rule has
// two bool flags at +4 and +5; its own fields start at +8 (see Module1.LERules.cs GetKind/Test/Apply/Write).
[StructLayout(LayoutKind.Sequential, Size = 24)] public struct aCLECondition_ContainsPS { }
/// <summary>
/// A size of 20 leaves twelve bytes of the rule's own fields, from +8 to +19.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)] public struct aCLECondition_EntityName { }
/// <summary>
/// A size of 8 ends exactly where own fields would begin, so this rule, like the other size-8
/// conditions and operations, has only the common part and its two flags.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct aCLECondition_HasChildren { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct aCLECondition_HasCreator { }
/// <summary>
/// 40 bytes, 32 of them its own, which is the same size as aCLEOperation_ModifyEntityFlags.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)] public struct aCLECondition_HasEntityFlags { }
/// <summary>
/// A size of 12 leaves four bytes of its own, at +8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct aCLECondition_IsEntityType { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public struct aCLECondition_IsInRange { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public struct aCLECondition_IsInSector { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public struct aCLECondition_PropertyHasValue { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public struct aCLECondition_PropertyInRange { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct aCLEOperation_AddChildren { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct aCLEOperation_ConvertEntityType { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct aCLEOperation_Delete { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct aCLEOperation_Hide { }
[StructLayout(LayoutKind.Sequential, Size = 40)] public struct aCLEOperation_ModifyEntityFlags { }
[StructLayout(LayoutKind.Sequential, Size = 32)] public struct aCLEOperation_ModifyNativeEntityProperties { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public struct aCLEOperation_ModifyProperty { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct aCLEOperation_PatchInstances { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct aCLEOperation_RemoveChildren { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public struct aCLEOperation_RemovePropertySets { }
/// <summary>
/// The largest rule here: 52 bytes, 44 of them its own from +8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 52)] public struct aCLEOperation_ReplacePropertySets { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct aCLEOperation_Select { }
[StructLayout(LayoutKind.Sequential, Size = 36)] public struct aCLEOperation_SetCreator { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct aCLEOperation_UpdateCollisionMeshes { }
