// Stand-in for the engine's property declarations and typed property accessors (the property-set
// classes' properties with their types and defaults, bTPropertyAccessor under the names
// aCAccessor_I8/U8/I64/U64 and PropertyAccessorI16/I32/U16/U32), for the collision shapes of an
// entity, for the editor's native allocation (NativeModule New, Delete), for bCRect,
// bCPropertyObjectBase and bCString::Get, which are not rebuilt. A stand-in property keeps its value as text (gCWorld.cs); a typed property is read
// from the text into a native number and written back as text.
using System;
using System.Globalization;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)] public struct aCAccessor_I8 { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct aCAccessor_U8 { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct aCAccessor_I64 { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct aCAccessor_U64 { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct PropertyAccessorI16 { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct PropertyAccessorI32 { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct PropertyAccessorU16 { }

[StructLayout(LayoutKind.Sequential, Size = 16)] public struct bCPropertyObjectBase { }

/// <summary>
/// A rectangle: left, top, right, bottom.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct bCRect
{
	private int m_iLeft;
	private int m_iTop;
	private int m_iRight;
	private int m_iBottom;

	public void Left(int a_iValue) { m_iLeft = a_iValue; }
	public void Top(int a_iValue) { m_iTop = a_iValue; }
	public void Right(int a_iValue) { m_iRight = a_iValue; }
	public void Bottom(int a_iValue) { m_iBottom = a_iValue; }
}

public unsafe partial struct bCString
{
	public sbyte* Get()
	{
		fixed (bCString* pThis = &this)
			return Module1.GetText(pThis);
	}
}

/// <summary>
/// An accessor of an unsigned 32-bit property: the value at +0.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
public struct PropertyAccessorU32
{
	[FieldOffset(0)] public uint m_uValue;
}

public unsafe partial struct eCEntityProxy
{
	public static void sm_RefEntity(eCEntityProxy* a_pProxy, eCEntity* a_pEntity)
	{
		Module1.EntityProxySetEntity(a_pProxy, a_pEntity);
	}
}

public static unsafe class NativeModule
{
	public static void* New(uint a_uSize)
	{
		return bCMemoryAdmin.Alloc(a_uSize);
	}

	public static void Delete(void* a_pBlock)
	{
		bCMemoryAdmin.Free(a_pBlock);
	}

	public static uint* GetAccessorValue(PropertyAccessorU32* a_pAccessor)
	{
		return &a_pAccessor->m_uValue;
	}
}

/// <summary>
/// The declared properties of property-set classes (the classes themselves are in
/// eCTemplateEntity.cs): name, type (String, Enum, I8, U8, I16, U16, I32, U32, I64, U64) and default
/// value.
/// </summary>
public static unsafe class eCPropertySetClasses
{
	private static readonly string[][] s_arrClasses = {
		new[] { "gCSector_PS", "Folder", "String", "", "Guid", "U64", "0", "LastSaved", "I64", "0" },
		new[] { "gCNPC_PS", "Gender", "String", "Male", "Level", "I32", "1" },
		new[] { "gCItem_PS", "Category", "String", "", "GoldValue", "I32", "0" },
		new[] { "gCDamage_PS", "DamageType", "Enum", "0", "DamageAmount", "I16", "0", "Modifier", "I8", "0", "Hits", "U8", "0" },
		new[] { "eCCollisionShape_PS", "ShapeType", "Enum", "0", "Height", "U16", "0", "Material", "U32", "0" },
	};

	private static string[] FindClass(string a_strClassName)
	{
		foreach (string[] arrClass in s_arrClasses)
			if (arrClass[0] == a_strClassName)
				return arrClass;
		return new[] { a_strClassName };
	}

	/// <summary>
	/// The declared type of a property, String for one that its class does not declare.
	/// </summary>
	public static string GetPropertyType(string a_strClassName, string a_strPropertyName)
	{
		string[] arrClass = FindClass(a_strClassName);
		for (int i = 1; i < arrClass.Length; i += 3)
			if (arrClass[i] == a_strPropertyName)
				return arrClass[i + 1];
		return "String";
	}

	/// <summary>
	/// The names and default values of the class's declared properties, one after the other.
	/// </summary>
	public static string[] GetDefaults(string a_strClassName)
	{
		string[] arrClass = FindClass(a_strClassName);
		string[] arrDefaults = new string[arrClass.Length / 3 * 2];
		for (int i = 1; i < arrClass.Length; i += 3)
		{
			arrDefaults[i / 3 * 2] = arrClass[i];
			arrDefaults[i / 3 * 2 + 1] = arrClass[i + 2];
		}
		return arrDefaults;
	}

	/// <summary>
	/// Takes the property set off the entity and frees it.
	/// </summary>
	public static void RemovePropertySet(eCEntity* a_pEntity, eCEntityPropertySet* a_pSet)
	{
		Module1.ListRemove((EntityPointerArray*)&a_pEntity->m_pPropertySets, (eCEntity**)&a_pSet);
		for (int k = 0; k < a_pSet->m_iPropertyCount; k++)
		{
			bCString* pPair = (bCString*)((int*)a_pSet->m_pProperties)[k];
			Module1.StringDestruct(pPair);
			Module1.StringDestruct(pPair + 1);
			bCMemoryAdmin.Free(pPair);
		}
		Module1.StringDestruct(&a_pSet->m_strClassName);
		bCMemoryAdmin.Free((void*)a_pSet->m_pProperties);
		bCMemoryAdmin.Free(a_pSet);
	}

	/// <summary>
	/// The entity's a_iIndex-th collision shape (a property set of class eCCollisionShape_PS), or
	/// null past the last.
	/// </summary>
	public static eCCollisionShape* GetCollisionShape(eCEntity* a_pEntity, int a_iIndex)
	{
		for (int i = 0; i < a_pEntity->m_iPropertySetCount; i++)
		{
			eCEntityPropertySet* pSet = (eCEntityPropertySet*)((int*)a_pEntity->m_pPropertySets)[i];
			if (new string(Module1.GetText(&pSet->m_strClassName)) == "eCCollisionShape_PS" && a_iIndex-- == 0)
				return (eCCollisionShape*)pSet;
		}
		return null;
	}

	/// <summary>
	/// The .NET type of a declared property type: Enum values are 32-bit unsigned.
	/// </summary>
	public static Type GetValueType(string a_strType)
	{
		switch (a_strType)
		{
			case "Enum": return typeof(uint);
			case "I8": return typeof(sbyte);
			case "U8": return typeof(byte);
			case "I16": return typeof(short);
			case "U16": return typeof(ushort);
			case "I32": return typeof(int);
			case "U32": return typeof(uint);
			case "I64": return typeof(long);
			case "U64": return typeof(ulong);
		}
		return typeof(string);
	}

	/// <summary>
	/// Reads the value text into the native value of the property's type.
	/// </summary>
	public static void LoadValue(bCString* a_pText, void* a_pValue, string a_strType)
	{
		StoreValue(null, a_pValue, Convert.ChangeType(new string(Module1.GetText(a_pText)), GetValueType(a_strType), CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Writes a value into the native value and, if given, as text into the property.
	/// </summary>
	public static void StoreValue(bCString* a_pText, void* a_pValue, object a_pNewValue)
	{
		switch (a_pNewValue)
		{
			case sbyte i8: *(sbyte*)a_pValue = i8; break;
			case byte u8: *(byte*)a_pValue = u8; break;
			case short i16: *(short*)a_pValue = i16; break;
			case ushort u16: *(ushort*)a_pValue = u16; break;
			case int i32: *(int*)a_pValue = i32; break;
			case uint u32: *(uint*)a_pValue = u32; break;
			case long i64: *(long*)a_pValue = i64; break;
			case ulong u64: *(ulong*)a_pValue = u64; break;
		}
		if (a_pText != null)
			Module1.SetText(a_pText, Convert.ToString(a_pNewValue, CultureInfo.InvariantCulture));
	}
}
