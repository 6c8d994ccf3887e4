using System.Runtime.InteropServices;

namespace Genome
{
	/// <summary>
	/// A native insert type record: its display name is the bCString at +4 (see Module1.Construct).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 68)]
	public struct aCInsertType
	{
	}
}
