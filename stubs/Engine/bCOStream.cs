// Stand-in for the engine's output stream (bCOStream), which is not rebuilt. The native object holds
// the GCHandle of the managed stream it writes to. Values are written little-endian; a string is
// its length as a ushort followed by its ANSI bytes; an entity proxy is the name of its entity.
using System;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Create stores a GCHandle to the managed stream in an arena block, every StreamWrite turns its
/// value into BitConverter bytes for that stream, and Destroy frees the handle and block; a string
/// goes as its ushort length then its bytes, and an entity proxy without an entity as length 0.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct bCOStream
{
	private int m_hStream;

	public static bCOStream* Create(Stream a_pStream)
	{
		bCOStream* pStream = (bCOStream*)bCMemoryAdmin.Alloc((uint)sizeof(bCOStream));
		pStream->m_hStream = GCHandle.ToIntPtr(GCHandle.Alloc(a_pStream)).ToInt32();
		return pStream;
	}

	public static void Destroy(bCOStream* a_pStream)
	{
		GCHandle.FromIntPtr(new IntPtr(a_pStream->m_hStream)).Free();
		bCMemoryAdmin.Free(a_pStream);
	}

	public void Write(byte[] a_arrBytes)
	{
		((Stream)GCHandle.FromIntPtr(new IntPtr(m_hStream)).Target).Write(a_arrBytes, 0, a_arrBytes.Length);
	}
}

internal unsafe partial class Module1
{
	internal static void StreamWrite(bCOStream* a_pStream, ushort a_u16Value)
	{
		a_pStream->Write(BitConverter.GetBytes(a_u16Value));
	}

	internal static void StreamWrite(bCOStream* a_pStream, uint a_u32Value)
	{
		a_pStream->Write(BitConverter.GetBytes(a_u32Value));
	}

	internal static void StreamWrite(bCOStream* a_pStream, float a_fValue)
	{
		a_pStream->Write(BitConverter.GetBytes(a_fValue));
	}

	internal static void StreamWrite(bCOStream* a_pStream, byte a_u8Value)
	{
		a_pStream->Write(new byte[] { a_u8Value });
	}

	internal static void StreamWrite(bCOStream* a_pStream, bool a_bValue)
	{
		a_pStream->Write(new byte[] { a_bValue ? (byte)1 : (byte)0 });
	}

	internal static void StreamWrite(bCOStream* a_pStream, bCString* a_pString)
	{
		int iLength = StringGetLength(a_pString);
		StreamWrite(a_pStream, (ushort)iLength);
		byte[] arrBytes = new byte[iLength];
		Marshal.Copy(new IntPtr(GetText(a_pString)), arrBytes, 0, iLength);
		a_pStream->Write(arrBytes);
	}

	internal static bCOStream* Write(bCString* a_pString, bCOStream* a_pStream)
	{
		StreamWrite(a_pStream, a_pString);
		return a_pStream;
	}

	internal static bCOStream* Write(bCVector* a_pVector, bCOStream* a_pStream)
	{
		StreamWrite(a_pStream, a_pVector->x);
		StreamWrite(a_pStream, a_pVector->y);
		StreamWrite(a_pStream, a_pVector->z);
		return a_pStream;
	}

	internal static void StreamWriteEntityProxy(bCOStream* a_pStream, eCEntityProxy* a_pProxy)
	{
		eCEntity* pEntity = (eCEntity*)a_pProxy->m_pEntity;
		if (pEntity != null)
			StreamWrite(a_pStream, &pEntity->m_strName);
		else
			StreamWrite(a_pStream, (ushort)0);
	}

	internal static void StreamWriteEntityProxy(bCOStream* a_pStream, eCTemplateEntityProxy* a_pProxy)
	{
		StreamWriteEntityProxy(a_pStream, (eCEntityProxy*)a_pProxy);
	}
}
