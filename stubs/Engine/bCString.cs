// Stand-in for the engine's string primitives (bCString, bCUnicodeString), which are not rebuilt.
// A bCString is one int: the arena address of a NUL-terminated ANSI buffer, 0 when empty.
using System;
using System.Text;

internal unsafe partial class Module1
{
	private static sbyte* s_pEmptyText;

	internal static sbyte* GetText(bCString* a_pString)
	{
		return *(int*)a_pString != 0 ? (sbyte*)*(int*)a_pString : EmptyText();
	}

	/// <summary>
	/// The text of every empty string: two zero bytes, so it also serves as an empty UTF-16 text.
	/// </summary>
	private static sbyte* EmptyText()
	{
		if (s_pEmptyText == null)
			s_pEmptyText = (sbyte*)bCMemoryAdmin.Alloc(2);
		return s_pEmptyText;
	}

	internal static void SetText(bCString* a_pString, string a_strText)
	{
		StringDestruct(a_pString);
		if (string.IsNullOrEmpty(a_strText))
			return;
		byte[] arrBytes = Encoding.Default.GetBytes(a_strText);
		byte* pBuffer = (byte*)bCMemoryAdmin.Alloc((uint)arrBytes.Length + 1);
		for (int i = 0; i < arrBytes.Length; i++)
			pBuffer[i] = arrBytes[i];
		*(int*)a_pString = (int)pBuffer;
	}

	/// <summary>
	/// bCString destructor: frees the buffer and leaves the string empty.
	/// </summary>
	internal static void StringDestruct(bCString* a_pString)
	{
		bCMemoryAdmin.Free((void*)*(int*)a_pString);
		*(int*)a_pString = 0;
	}
}

internal unsafe partial class Module1
{
	/// <summary>
	/// bCString constructor: an empty string.
	/// </summary>
	internal static void StringConstruct(bCString* a_pString)
	{
		*(int*)a_pString = 0;
	}

	/// <summary>
	/// bCString copy constructor.
	/// </summary>
	internal static void StringCopyConstruct(bCString* a_pString, bCString* a_pSource)
	{
		*(int*)a_pString = 0;
		SetText(a_pString, new string(GetText(a_pSource)));
	}

	internal static bool StringIsEqual(bCString* a_pString, bCString* a_pOther)
	{
		return new string(GetText(a_pString)) == new string(GetText(a_pOther));
	}

	/// <summary>
	/// A bCUnicodeString is one int: the arena address of a NUL-terminated UTF-16 buffer.
	/// </summary>
	internal static char* GetUnicodeText(bCUnicodeString* a_pString)
	{
		return *(int*)a_pString != 0 ? (char*)*(int*)a_pString : (char*)EmptyText();
	}

	internal static void SetUnicodeText(bCUnicodeString* a_pString, string a_strText)
	{
		UnicodeStringDestruct(a_pString);
		if (string.IsNullOrEmpty(a_strText))
			return;
		char* pBuffer = (char*)bCMemoryAdmin.Alloc((uint)(a_strText.Length + 1) * 2);
		for (int i = 0; i < a_strText.Length; i++)
			pBuffer[i] = a_strText[i];
		*(int*)a_pString = (int)pBuffer;
	}

	/// <summary>
	/// bCUnicodeString copy constructor.
	/// </summary>
	internal static void UnicodeStringCopyConstruct(bCUnicodeString* a_pString, bCUnicodeString* a_pSource)
	{
		*(int*)a_pString = 0;
		SetUnicodeText(a_pString, new string(GetUnicodeText(a_pSource)));
	}

	/// <summary>
	/// bCUnicodeString destructor.
	/// </summary>
	internal static void UnicodeStringDestruct(bCUnicodeString* a_pString)
	{
		bCMemoryAdmin.Free((void*)*(int*)a_pString);
		*(int*)a_pString = 0;
	}
}

internal unsafe partial class Module1
{
	internal static bool StringIsEmpty(bCString* a_pString)
	{
		return *GetText(a_pString) == 0;
	}

	internal static int StringGetLength(bCString* a_pString)
	{
		int iLength = 0;
		for (sbyte* pChar = GetText(a_pString); *pChar != 0; pChar++)
			iLength++;
		return iLength;
	}

	/// <summary>
	/// GetBuffer: the writable text, with room for at least a_iMinLength characters.
	/// </summary>
	internal static sbyte* StringGetBuffer(bCString* a_pString, int a_iMinLength)
	{
		int iLength = StringGetLength(a_pString);
		if (a_iMinLength > iLength)
		{
			sbyte* pBuffer = (sbyte*)bCMemoryAdmin.Alloc((uint)a_iMinLength + 1);
			Buffer.MemoryCopy(GetText(a_pString), pBuffer, a_iMinLength, iLength);
			StringDestruct(a_pString);
			*(int*)a_pString = (int)pBuffer;
		}
		else if (*(int*)a_pString == 0)
		{
			*(int*)a_pString = (int)bCMemoryAdmin.Alloc(1);
		}
		return (sbyte*)*(int*)a_pString;
	}

	/// <summary>
	/// ReleaseBuffer: -1 keeps the text up to its NUL, another length cuts it there.
	/// </summary>
	internal static void StringReleaseBuffer(bCString* a_pString, int a_iNewLength)
	{
		if (a_iNewLength >= 0)
			GetText(a_pString)[a_iNewLength] = 0;
		SetText(a_pString, new string(GetText(a_pString)));
	}

	/// <summary>
	/// Removes every a_cChar; returns how many were removed.
	/// </summary>
	internal static int StringRemoveChar(bCString* a_pString, sbyte a_cChar)
	{
		string strText = new string(GetText(a_pString));
		string strRest = strText.Replace(((char)a_cChar).ToString(), "");
		SetText(a_pString, strRest);
		return strText.Length - strRest.Length;
	}

	internal static int StringCompare(bCString* a_pString, bCString* a_pOther)
	{
		return Math.Sign(string.CompareOrdinal(new string(GetText(a_pString)), new string(GetText(a_pOther))));
	}

	internal static bool StringIsLess(bCString* a_pString, bCString* a_pOther)
	{
		return StringCompare(a_pString, a_pOther) < 0;
	}

	internal static bool StringIsGreater(bCString* a_pString, bCString* a_pOther)
	{
		return StringCompare(a_pString, a_pOther) > 0;
	}

	internal static bool UnicodeStringIsEqual(bCUnicodeString* a_pString, bCUnicodeString* a_pOther)
	{
		return new string(GetUnicodeText(a_pString)) == new string(GetUnicodeText(a_pOther));
	}

	internal static bool UnicodeStringIsLess(bCUnicodeString* a_pString, bCUnicodeString* a_pOther)
	{
		return string.CompareOrdinal(new string(GetUnicodeText(a_pString)), new string(GetUnicodeText(a_pOther))) < 0;
	}

	internal static bool UnicodeStringIsGreater(bCUnicodeString* a_pString, bCUnicodeString* a_pOther)
	{
		return string.CompareOrdinal(new string(GetUnicodeText(a_pString)), new string(GetUnicodeText(a_pOther))) > 0;
	}

	/// <summary>
	/// bCQuaternion copy and destructor: four floats, nothing owned.
	/// </summary>
	internal static void QuaternionCopyConstruct(bCQuaternion* a_pQuaternion, bCQuaternion* a_pSource)
	{
		*a_pQuaternion = *a_pSource;
	}

	internal static void QuaternionDestruct(bCQuaternion* a_pQuaternion)
	{
	}
}
