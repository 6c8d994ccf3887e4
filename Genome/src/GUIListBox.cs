using System.ComponentModel;

namespace Genome
{
    /// <summary>
    /// <para>
    /// ListBox object
    /// </para>
    /// <para>
    /// Events supported: <see cref="GUISelectionHandler"/>, <see cref="GUISelectionChangedHandler"/>
    /// </para>
    /// <para>
    /// See <see cref="ContainsElement"/> if you want to derive from this class
    /// </para>
    /// <para>
    /// You can control the listbox by performing PostMessage() operations on the native window. The messages are identical to the common Windows ListBox control.
    /// <example>
    /// <code>
    /// <para>
    /// GUIScene a_pScene = new GUIScene();
    /// GUIListBox a_pListBox = new GUIListBox();
    /// a_pScene.AddElement(a_pListBox);
    /// </para>
    /// <para>
    /// a_pListBox.PostMessage(LB.DELETESTRING, 1);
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
    /// <seealso cref="GUIRadioButton"/>
    /// <seealso cref="GUIScrollBar"/>
    /// <seealso cref="GUITrackBar"/>
    /// <seealso cref="GUICheckBox"/>
    internal class GUIListBox : GUIWindow
    {
        /// <summary>
        /// Make the list box unselectable
        /// </summary>
        [Category("ListBox")]
        public bool NoSelect
        {
            get { return (this.Style & 0x4000) != 0; }
            set
            {
                int add = 0, remove = 0;

                if (value)
                    add = 0x4000;
                else
                    remove = 0x4000;

                // Only bit 0x4000 changes, and the other list styles are left as they were.
                this.ModifyStyle(add, remove);
            }
        }

        /// <summary>
        /// Allow multiple selection of items
        /// </summary>
        [Category("ListBox")]
        public bool MultiSelect
        {
            get { return (this.Style & 0x0008) != 0; }
            set
            {
                int add = 0, remove = 0;

                if (value)
                    add = 0x0008;
                else
                    remove = 0x0008;

                // Only bit 0x0008 changes, so assigning the same value twice has no further effect.
                this.ModifyStyle(add, remove);
            }
        }

        /// <summary>
        /// Make the listbox private draw
        /// </summary>
        [Category("ListBox")]
        public bool OwnerDrawFixed
        {
            get { return (this.Style & 0x0010) != 0; }
            set
            {
                int add = 0, remove = 0;

                if (value)
                    add = 0x0010;
                else
                    remove = 0x0010;

                // Setting this does not remove 0x0020 from OwnerDrawVariable; callers choose which
                // of the two stays set.
                this.ModifyStyle(add, remove);
            }
        }

        /// <summary>
        /// Make the listbox private draw of variable height
        /// </summary>
        [Category("ListBox")]
        public bool OwnerDrawVariable
        {
            get { return (this.Style & 0x0020) != 0; }
            set
            {
                int add = 0, remove = 0;

                if (value)
                    add = 0x0020;
                else
                    remove = 0x0020;

                // Only one of add or remove is non-zero, so each setter changes its own bit alone.
                // Setting this one does not clear 0x0010, so both owner-draw bits can be set
                // together.
                this.ModifyStyle(add, remove);
            }
        }

        /// <summary>
        /// Ignored. GUIListBox objects do not hold other objects.
        /// </summary>
        public override bool ContainsElement(GUIElement a_pElement)
        {
            // Always false, so a list box is never treated as a parent of other elements; its
            // items are handled through window messages, not child elements.
            return false;
        }
    }
}
