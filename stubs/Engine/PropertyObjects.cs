// Stand-in for the engine's property-object system (bCObjectRefBase, bCPropertyObjectTypeBase,
// bCPropertyObjectFactory, bCPropertyTypeBase and the property-object templates under their short
// names), which is not rebuilt. A property-object type keeps its class name bCString at +0; a
// property type writes and reads only its version word.
using System;
using System.IO;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)] public struct bCObjectRefBase { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct bCPropertyObjectTypeBase { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct bCPropertyObjectFactory { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public struct bCPropertyTypeBase { }
// object bases: the class word at +4
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct jq { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct jr { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct lh { }
// property objects: object at +8, type at +12
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct ky { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct kz { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct lk { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct ll { }
// property-object types: factory at +24
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct la { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct lm { }
// property types: object type at +24, value at +28, flag word at +32
[StructLayout(LayoutKind.Sequential, Size = 36)] public struct lb { }
[StructLayout(LayoutKind.Sequential, Size = 36)] public struct ln { }

/// <summary>
/// The input stream: the GCHandle of the managed stream it reads from, as in bCOStream.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct bCIStream
{
	private int m_hStream;

	public ushort ReadUInt16()
	{
		byte[] arrBytes = new byte[2];
		((Stream)GCHandle.FromIntPtr(new IntPtr(m_hStream)).Target).Read(arrBytes, 0, 2);
		return BitConverter.ToUInt16(arrBytes, 0);
	}
}

internal unsafe partial class Module1
{
	/// <summary>
	/// Writes the proxy whose address the property object keeps (as an int) at +8.
	/// </summary>
	internal static void StreamWriteEntityProxy(bCOStream* a_pStream, int a_pProxy)
	{
		StreamWriteEntityProxy(a_pStream, (eCEntityProxy*)a_pProxy);
	}

	/// <summary>
	/// The class name of a property-object type.
	/// </summary>
	internal static bCString* PropertyObjectTypeGetClassName(int a_pType)
	{
		return (bCString*)a_pType;
	}

	/// <summary>
	/// bCObjectRefBase destructor: the stand-in object owns nothing.
	/// </summary>
	internal static void ObjectRefBaseDestruct(bCObjectRefBase* a_pObject)
	{
	}

	/// <summary>
	/// bCPropertyTypeBase destructor: the stand-in type owns nothing.
	/// </summary>
	internal static void PropertyTypeBaseDestruct(bCPropertyTypeBase* a_pType)
	{
	}

	/// <summary>
	/// Releases a property type from its object type; the stand-in keeps no list of them.
	/// </summary>
	internal static void PropertyObjectTypeReleasePropertyType(int a_pObjectType, bCPropertyTypeBase* a_pType)
	{
	}

	internal static void Write(bCPropertyTypeBase* a_pType, bCOStream* a_pStream)
	{
		StreamWrite(a_pStream, (ushort)1);
	}

	internal static ushort Read(bCPropertyTypeBase* a_pType, bCIStream* a_pStream)
	{
		return a_pStream->ReadUInt16();
	}
}
