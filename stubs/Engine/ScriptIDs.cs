// Stand-in shells for the engine's script-ID records and the vectors that hold them (gCScript
// IDs, SVM entries, STL wrappers), which are not rebuilt. Records keep their name bCString at +0;
// the 24-byte ones add UnknownFlag3 at +20. Vectors are reached by their field names only.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct SIDInfo
{
	public bCString m_strName;
	public int UnknownFlag1;
	public int UnknownFlag2;
	public bCString UnknownString1;
	public bCString UnknownString2;
	public int UnknownFlag3;
}

[StructLayout(LayoutKind.Sequential)]
public struct SIDAttrib
{
	public bCString m_strName;
	public int UnknownFlag1;
	public int UnknownFlag2;
	public bCString UnknownString1;
	public bCString UnknownString2;
	public int UnknownFlag3;
}

[StructLayout(LayoutKind.Sequential)]
public struct SIDQuest
{
	public bCString m_strName;
	public int UnknownFlag1;
	public int UnknownFlag2;
	public bCString UnknownString1;
	public bCString UnknownString2;
}

[StructLayout(LayoutKind.Sequential)]
public struct SIDFocus
{
	public bCString m_strName;
	public int UnknownFlag1;
	public int UnknownFlag2;
	public bCString UnknownString1;
	public bCString UnknownString2;
}

[StructLayout(LayoutKind.Sequential)]
public struct SIDItem
{
	public bCString m_strName;
	public int UnknownFlag1;
	public int UnknownFlag2;
	public bCString UnknownString1;
	public bCString UnknownString2;
}

[StructLayout(LayoutKind.Sequential)]
public struct SIDGameOutput
{
	public bCString m_strName;
	public int UnknownFlag1;
	public int UnknownFlag2;
	public bCString UnknownString1;
	public bCString UnknownString2;
}

[StructLayout(LayoutKind.Sequential)]
public struct SIDSkill
{
	public bCString m_strName;
	public int UnknownFlag1;
	public int UnknownFlag2;
	public bCString UnknownString1;
	public bCString UnknownString2;
}

[StructLayout(LayoutKind.Sequential)]
public struct SIDFolder
{
	public bCString m_strName;
	public int UnknownValue1;
	public int UnknownValue2;
	public bCString UnknownString1;
	public bCString UnknownString2;
}

/// <summary>
/// An SVM record: name at +0, then two ints, then four strings at +12..+24.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
public struct SIDSVM
{
	/// <summary>
	/// Only the name and two ints are declared; the four strings have no fields and exist only as
	/// bytes reserved by Size = 28.
	/// </summary>
	public bCString m_strName;
	public int VarCount;
	public int ParamSIDType2;
}

public unsafe struct SIDInfoVector { public int m_iSize; public int m_iCapacity; public void* m_pArray; }
public unsafe struct SIDAttribVector { public int m_iSize; public int m_iCapacity; public void* m_pArray; }
public unsafe struct SIDQuestVector { public int m_iSize; public int m_iCapacity; public void* m_pArray; }
public unsafe struct SIDFocusVector { public int m_iSize; public int m_iCapacity; public void* m_pArray; }
public unsafe struct SIDItemVector { public int m_iSize; public int m_iCapacity; public void* m_pArray; }
public unsafe struct SIDGameOutputVector { public int m_iSize; public int m_iCapacity; public void* m_pArray; }
public unsafe struct SIDSkillVector { public int m_iSize; public int m_iCapacity; public void* m_pArray; }
public unsafe struct SIDFolderVector { public int m_iSize; public int m_iCapacity; public void* m_pArray; }
public unsafe struct SVMVector { public int m_iSize; public int m_iCapacity; public void* m_pArray; }
public unsafe struct UntypedVector { public int m_iSize; public int m_iCapacity; public void* m_pArray; }
public unsafe struct PointerVector { public int m_iSize; public int m_iCapacity; public void* m_pArray; }
public unsafe struct UnicodeStringVector { public int m_iSize; public int m_iCapacity; public void* m_pArray; }

public unsafe struct SIDInfoArray { public int m_iSize; public void* m_pArray; }
public unsafe struct SIDAttribArray { public int m_iSize; public void* m_pArray; }
public unsafe struct SIDQuestArray { public int m_iSize; public void* m_pArray; }
public unsafe struct SIDFocusArray { public int m_iSize; public void* m_pArray; }
public unsafe struct SIDItemArray { public int m_iSize; public void* m_pArray; }
public unsafe struct SIDGameOutputArray { public int m_iSize; public void* m_pArray; }
public unsafe struct SIDSkillArray { public int m_iSize; public void* m_pArray; }
public unsafe struct SIDFolderArray { public int m_iSize; public void* m_pArray; }
public unsafe struct SVMArray { public int m_iSize; public void* m_pArray; }

public unsafe struct bCArray { public int m_nSize; public void* m_pArray; }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct bCArrayInfo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct StringEntry { }
public unsafe struct STL_vector_MW { public int m_iSize; public void* m_pArray; }
public unsafe struct STL_vector_nMW { public int m_iSize; public void* m_pArray; }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct STL_vector_MW1 { }
