using System.Runtime.InteropServices;

/// <summary>
/// A template column (see Module1.TemplateColumnClear): its items array at +12, two bCStrings at
/// +24 and +28, a GCHandle at +32 and a flag at +36.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
public struct aCTemplateColumn
{
}

/// <summary>
/// A template list: its items array at +12 and an int at +24.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
public struct aCTemplateList
{
}

public struct aCPickingSupporter
{
	/// <summary>
	/// A picking hit: a float at +0, two bCVectors at +4 and +16, a 4-byte value at +28.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	public struct aSFoundPickElement
	{
	}
}

public struct aCMyDummyClass
{
}
