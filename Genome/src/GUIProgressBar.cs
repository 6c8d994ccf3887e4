using System;
using System.Drawing;
using System.ComponentModel;

namespace Genome
{
    /// <summary>
    /// <para>
    /// ProgressBar object
    /// </para>
    /// <para>
    /// See <see cref="ContainsElement"/> if you want to derive from this class
    /// </para>
    /// <para>
    /// You can control the ProgressBar by performing PostMessage() operations on the native window. The messages are identical to the common Windows ProgressBar control.
    /// <example>
    /// <code>
    /// <para>
    /// GUIScene a_pScene = new GUIScene();
    /// GUIProgressBar a_pProgressBar = new GUIProgressBar();
    /// a_pScene.AddElement(a_pProgressBar);
    /// </para>
    /// <para>
    /// a_pProgressBar.PostMessage(PBM.SETPOS, position);
    /// </para>
    /// </code>
    /// </example>
    /// </para>
    /// </summary>
    /// <see cref="User32.PostMessage"/>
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
    /// <seealso cref="GUICheckBox"/>
    internal class GUIProgressBar : GUIWindow
    {
        /// <summary>
        /// Neither bitmap field is read or assigned in this class.
        /// </summary>
        protected GUIBitmap m_pBitmapBar;
        protected GUIBitmap m_pBitmapTrack;
        protected uint m_uiTimeMS;

        /// <summary>
        /// Progress bar movement time in milliseconds
        /// </summary>
        [Category("Style")]
        public uint MarqueeTime
        {
            // Read-only here: nothing in this class assigns m_uiTimeMS, so it stays at the default
            // zero unless a subclass sets it.
            get { return this.m_uiTimeMS; }
        }

        /// <summary>
        /// Specify the text alignment of the control.
        /// </summary>
        [Category("Style")]
        public ContentAlignment TextAlign
        {
            // Columns 0/0x10/0x20 and rows 0/0x40/0x80; ContentAlignment's values are
            // 1 << (row * 4 + column).
            get { return (ContentAlignment)(1 << (((this.Style >> 6) & 3) * 4 + ((this.Style >> 4) & 3))); }
            set
            {
                int iAlign = 0;
                switch (value)
                {
                    case ContentAlignment.TopLeft:
                        // Left and top map to zero, so TopLeft sets no bits and only clears the
                        // old alignment; this is also what any value outside the nine cases gives.
                        iAlign = 0x00 | 0x00;
                        break;
                    case ContentAlignment.TopCenter:
                        iAlign = 0x10 | 0x00;
                        break;
                    case ContentAlignment.TopRight:
                        iAlign = 0x20 | 0x00;
                        break;
                    case ContentAlignment.MiddleLeft:
                        iAlign = 0x00 | 0x40;
                        break;
                    case ContentAlignment.MiddleCenter:
                        iAlign = 0x10 | 0x40;
                        break;
                    case ContentAlignment.MiddleRight:
                        iAlign = 0x20 | 0x40;
                        break;
                    case ContentAlignment.BottomLeft:
                        // Unlike the button mapping, the vertical bits 0x40 and 0x80 are separate,
                        // and bottom is not middle plus top.
                        iAlign = 0x00 | 0x80;
                        break;
                    case ContentAlignment.BottomCenter:
                        iAlign = 0x10 | 0x80;
                        break;
                    case ContentAlignment.BottomRight:
                        iAlign = 0x20 | 0x80;
                        break;
                }

                // The four alignment bits are always cleared before the new pair is set. For
                // example, moving from TopRight to MiddleCenter removes 0x20 and adds 0x10|0x40.
                this.ModifyStyle(iAlign, 0x10 | 0x20 | 0x40 | 0x80);
            }
        }

        /// <summary>
        /// Ignored. GUIProgressBar objects do not hold other objects.
        /// </summary>
        public override bool ContainsElement(GUIElement a_pElement)
        {
            // Always false, so the scene never treats a progress bar as a parent of other
            // elements; override again in a derived class that holds children.
            return false;
        }
    }
}
