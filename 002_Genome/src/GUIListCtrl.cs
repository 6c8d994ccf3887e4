using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Genome
{
	internal class GUIListCtrl : GUIWindow
    {
        [Category(".Behaviour")]
        public bool MultiSelect
        {
            // Unlike the other switches, true passes the bit as the second argument, so its sense
            // is inverted.
            [param: MarshalAs(UnmanagedType.U1)] set{ ModifyStyle( value ? 0 : 0x0004,value ? 0x0004 : 0 ); }
        }

        [Category(".Behaviour")]
        public bool NoColumnHeader
        {
            // Here true passes the bit first and false passes it second.
            [param: MarshalAs(UnmanagedType.U1)] set{ ModifyStyle( value ? 0x4000 : 0,value ? 0 : 0x4000 ); }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool ContainsElement( GUIElement a_pElement )
        {
            // List controls report that they contain no element.
            return false;
        }
    }
}
