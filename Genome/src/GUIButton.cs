using System.Drawing;
using System.ComponentModel;

namespace Genome
{
    /// <summary>
    /// <para>
    /// Button object
    /// </para>
    /// <para>
    /// Events supported: <see cref="GUICommandHandler"/>
    /// </para>
    /// <para>
    /// See <see cref="ContainsElement"/> if you want to derive from this class
    /// </para>
    /// <para>
    /// If PushButton is <see langword="true"/>, clicking the button will also toggle the <see cref="GUIWindow.State"/> property.
    /// You may also specify an image in the PushButtonImage property.
    /// </para>
    /// </summary>
    /// <see cref="GUIScene"/>
    /// <see cref="GUIElement"/>
    /// <see cref="GUIWindow"/>
    /// <seealso cref="GUIEdit"/>
    /// <seealso cref="GUILabel"/>
    /// <seealso cref="GUIListBox"/>
    /// <seealso cref="GUIRadioButton"/>
    /// <seealso cref="GUIScrollBar"/>
    /// <seealso cref="GUITrackBar"/>
    /// <seealso cref="GUICheckBox"/>
    internal class GUIButton : GUIWindow
    {
        /// <summary>
        /// No code in this class reads or assigns this field.
        /// </summary>
        protected GUIBitmap m_pBitmap;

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
				// A value outside the nine cases leaves iAlign at zero, so ModifyStyle only clears
				// the alignment bits and the control falls back to its style with no alignment
				// bits set.
				switch (value)
				{
                    case ContentAlignment.TopLeft:
                        // Horizontal and vertical bits combine: 0x0300 is 0x0100|0x0200 and 0x0C00
                        // is 0x0400|0x0800, so center and middle are the left+right and top+bottom
                        // pairs.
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

				// All six alignment bits are always cleared before the new ones are set, so
				// changing alignment never leaves a bit from the earlier value behind. For
				// example, going from TopLeft to BottomRight removes 0x0100|0x0400 and adds
				// 0x0200|0x0800.
				this.ModifyStyle(iAlign, 0x0100 | 0x0300 | 0x0200 | 0x0400 | 0x0C00 | 0x0800);
			}
		}

        /// <summary>
        /// Use flat style
        /// </summary>
        [Category("Style")]
        public bool Flat
		{
			get { return (this.Style & 0x8000) != 0; }
			set
			{
                // Only one of add or remove is non-zero, so the call touches bit 0x8000 alone and
                // leaves every other style bit as it was.
                int add = 0, remove = 0;
				if (value)
					add = 0x8000;
				else
					remove = 0x8000;

				this.ModifyStyle(add, remove);
			}
        }

        /// <summary>
        /// Ignored. GUIButton objects do not hold other objects.
        /// </summary>
        public override bool ContainsElement(GUIElement a_pElement)
        {
            // Returning false for every element keeps the scene from treating a button as a
            // parent; a derived class that holds children must override this again.
            return false;
        }
    }
}
