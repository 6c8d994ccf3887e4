/*
 * Maps list-control options to bits of Style for the property grid; the view type takes the two
 * low bits and is named through aCTypeConverter_ListCtrlType.
 */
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
            // Inverted flag: bit 0x0004 set means single selection, so MultiSelect is true while
            // the bit is clear.
            get{ return ( Style & 0x0004 ) == 0; }
            [param: MarshalAs(UnmanagedType.U1)] set{ ModifyStyle( value ? 0 : 0x0004,value ? 0x0004 : 0 ); }
        }

        [Category(".Behaviour")]
        public bool NoColumnHeader
        {
            get{ return ( Style & 0x4000 ) != 0; }
            [param: MarshalAs(UnmanagedType.U1)] set{ ModifyStyle( value ? 0x4000 : 0,value ? 0 : 0x4000 ); }
        }

        [Category(".Behaviour"), TypeConverter(typeof(aCTypeConverter_ListCtrlType))]
        public int Type
        {
            // The view type is the two low style bits; the converter names its values.
            get{ return Style & 0x0003; }
            // The converter offers the values 0 to 3, which are exactly the values the mask 0x0003
            // can hold.
            set{ ModifyStyle( value,0x0003 ); }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool ContainsElement( GUIElement a_pElement )
        {
            // Reports that no element is contained here, whatever is passed.
            return false;
        }
    }
}
