using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Genome
{
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] a_arrArgs)
		{
			aCFormMainApp pFormMainApp = Start(a_arrArgs);
			eCEditorAdmin.Start(pFormMainApp);
			Application.Run(pFormMainApp);
			eCEditorAdmin.Shutdown();
		}

		/// <summary>
		/// Builds the main form, hands it to the native editor app (GCHandle at +4416) and opens the
		/// world named on the command line.
		/// </summary>
		internal static unsafe aCFormMainApp Start(string[] a_arrArgs)
		{
			aCFormMainApp pFormMainApp = new aCFormMainApp();
			aCEditorMainApp.Instance()->m_hFormMainApp = GCHandle.ToIntPtr(GCHandle.Alloc(pFormMainApp)).ToInt32();
			pFormMainApp.Create();
			if (a_arrArgs.Length > 0)
			{
				pFormMainApp.OpenWorld(a_arrArgs[0]);
			}
			return pFormMainApp;
		}
	}
}
