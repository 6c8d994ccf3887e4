/*
 * Maps a static control's text alignment, line mode and bitmap options to bits of Style for the
 * property grid. Alignment takes the low four bits as a code, and the other options are single
 * bits above them, so setting one leaves the others as they are.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using NGUIControls;


namespace Genome
{
	internal class GUIStatic : GUIWindow
    {
		protected GUIBitmap	m_pBitmap;

		//-------------
		[Category("Style")] public ContentAlignment TextAlign
		{ 
			// The code row * 4 + column is the bit number of the ContentAlignment value.
			get{ return (ContentAlignment)( 1 << ( Style & 0x0F ) ); }
			// Example: MiddleRight gives code 6, and the getter returns 1 << 6 = 64, which is
			// ContentAlignment.MiddleRight.
			set
			{ 
				// A value that matches no case, such as a combination of flags, keeps code 0 and
				// so becomes TopLeft.
				int		i32AlignCode = 0;

				//------ align
				switch( value )
				{
					case ContentAlignment.TopLeft: i32AlignCode   = 0; break;
					case ContentAlignment.TopRight: i32AlignCode  = 2; break;
					case ContentAlignment.TopCenter: i32AlignCode = 1; break;

					case ContentAlignment.MiddleLeft: i32AlignCode  = 4; break;
					case ContentAlignment.MiddleCenter: i32AlignCode= 5; break;
					case ContentAlignment.MiddleRight: i32AlignCode = 6; break;
							
					case ContentAlignment.BottomLeft: i32AlignCode  = 8; break;
					case ContentAlignment.BottomCenter: i32AlignCode= 9; break;
					case ContentAlignment.BottomRight: i32AlignCode = 10; break;
				}

				// The code replaces the alignment bits 0x0F only, so MultiLine's 0x0020 stays.
				ModifyStyle( i32AlignCode,0x0F );
			}
		}


		[Category("Style")] public bool MultiLine
        {
            // Inverted flag: bit 0x0020 set means single-line text.
            get{ return ( Style & 0x0020 ) == 0; }
            set{ ModifyStyle( value ? 0 : 0x0020,value ? 0x0020 : 0 ); }
        }

		[Category("Style")] public bool BitmapEnable
        {
            get{ return ( Style & 0x0010 ) != 0; }
            set{ ModifyStyle( value ? 0x0010 : 0,value ? 0 : 0x0010 ); }
        }

		[Category("Style")] public bool BitmapCenter
        {
            get{ return ( Style & 0x0200 ) != 0; }
            set{ ModifyStyle( value ? 0x0200 : 0,value ? 0 : 0x0200 ); }
        }

		[Category("Style")] public bool BitmapRealSize
        {
            get{ return ( Style & 0x0800 ) != 0; }
            set{ ModifyStyle( value ? 0x0800 : 0,value ? 0 : 0x0800 ); }
        }

        /// <summary>
        /// Reports that no element is contained here, whatever is passed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool ContainsElement( GUIElement a_pElement )
        {
            return false;
        }
    }
}
