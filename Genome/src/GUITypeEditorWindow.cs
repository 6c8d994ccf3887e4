/*
 * Declares a resource base whose string ID starts null, and a video bitmap that is edited through
 * GUITypeEditorVideo.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using PropertyGridEx;


namespace Genome
{
	public class GUIResource
	{
		protected string m_pstrID;

		public GUIResource()
		{
			m_pstrID            = null;
		}
	}

	[Editor( typeof(GUITypeEditorVideo),typeof(UITypeEditor) )] 
	public class GUIVideo : GUIBitmap
	{
		public void Release()
		{
			// Suppressing first keeps the collector from running the finalizer again after
			// Finalize runs here.
			System.GC.SuppressFinalize(this);
			Finalize();
		}
	}
}
