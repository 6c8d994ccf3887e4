/*
 * Exposes two style bits of an animation control to the property grid: AutoPlay is bit 0x0004 and
 * Centered is bit 0x0001, each read from Style and written through ModifyStyle.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml.Serialization;


namespace Genome
{
	internal class GUIAnimateCtrl : GUIWindow
    {
		protected GUIVideo	m_pVideo;


		[Category("Style")]
        public bool AutoPlay
        {
            get{ return ( Style & 0x0004 ) != 0; }
            [param: MarshalAs(UnmanagedType.U1)] set{ ModifyStyle( value ? 0x0004 : 0,value ? 0 : 0x0004 ); }
        }

        [Category("Style")]
        public bool Centered
        {
            get{ return ( Style & 0x0001 ) != 0; }
            [param: MarshalAs(UnmanagedType.U1)] set{ ModifyStyle( value ? 0x0001 : 0,value ? 0 : 0x0001 ); }
        }
	}
}
