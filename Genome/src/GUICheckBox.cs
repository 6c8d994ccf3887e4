using System.Drawing;
using System.ComponentModel;

namespace Genome
{
    /// <summary>
    /// <para>
    /// CheckBox button object
    /// </para>
    /// <para>
    /// Events supported: <see cref="GUICommandHandler"/>
    /// </para>
    /// <para>
    /// See <see cref="ContainsElement"/> if you want to derive from this class
    /// </para>
    /// </summary>
    /// <see cref="GUIScene"/>
    /// <see cref="GUIElement"/>
    /// <see cref="GUIWindow"/>
    /// <seealso cref="GUIButton"/>
    /// <seealso cref="GUIEdit"/>
    /// <seealso cref="GUILabel"/>
    /// <seealso cref="GUIListBox"/>
    /// <seealso cref="GUIRadioButton"/>
    /// <seealso cref="GUIScrollBar"/>
    /// <seealso cref="GUITrackBar"/>
    internal class GUICheckBox : GUIWindow
    {
        /// <summary>
        /// Specify the text alignment of the control.
        /// </summary>
        [Category("Style")]
		public ContentAlignment TextAlign
		{
			get
			{
				// The horizontal bits 0x0100/0x0300/0x0200 give column 0/1/2 and the vertical bits
				// 0x0400/0x0C00/0x0800 row 0/1/2; ContentAlignment's values are 1 << (row * 4 + column).
				int[] arrIndex = { 0, 0, 2, 1 };
				return (ContentAlignment)(1 << (arrIndex[(this.Style >> 10) & 3] * 4 + arrIndex[(this.Style >> 8) & 3]));
			}
			set
			{
                int iAlign = 0;
				// A value outside the nine cases leaves iAlign at zero, so the call only clears
				// the alignment bits.
				switch (value)
				{
                    case ContentAlignment.TopLeft:
                        iAlign = 0x0100 | 0x0400;
                        break;
                    case ContentAlignment.TopCenter:
                        iAlign = 0x0300 | 0x0400;
                        break;
                    case ContentAlignment.TopRight:
                        iAlign = 0x0200 | 0x0400;
                        break;
                    case ContentAlignment.MiddleLeft:
                        iAlign = 0x0100 | 0x0C00;
                        break;
                    case ContentAlignment.MiddleCenter:
                        iAlign = 0x0300 | 0x0C00;
                        break;
                    case ContentAlignment.MiddleRight:
                        iAlign = 0x0200 | 0x0C00;
                        break;
                    case ContentAlignment.BottomLeft:
                        iAlign = 0x0100 | 0x0800;
                        break;
                    case ContentAlignment.BottomCenter:
                        iAlign = 0x0300 | 0x0800;
                        break;
                    case ContentAlignment.BottomRight:
                        iAlign = 0x0200 | 0x0800;
                        break;
                }

				// The same six-bit mask as in GUIButton is always cleared first, so switching
				// alignment leaves no stale bits. For example, TopCenter to BottomLeft removes
				// 0x0300|0x0400 and sets 0x0100|0x0800.
				this.ModifyStyle(iAlign, 0x0100 | 0x0300 | 0x0200 | 0x0400 | 0x0C00 | 0x0800);
			}
		}

        /// <summary>
        /// Ignored. GUICheckBox objects do not hold other objects.
        /// </summary>
        public override bool ContainsElement(GUIElement a_pElement)
        {
            // Always false, so a check box is never treated as a parent of other elements.
            return false;
        }
    }
}
