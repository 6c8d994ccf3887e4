using System.Runtime.InteropServices;

namespace Genome
{
	/// <summary>
	/// The native listener of the GUI image compiler: the GCHandle of the preview form at +4 (see
	/// Module1.ReportImageCompileProgress).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	public struct GUIImageGroupListener
	{
	}
}
