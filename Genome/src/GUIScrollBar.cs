namespace Genome
{
    /// <summary>
    /// <para>
    /// ScrollBar object
    /// </para>
    /// <para>
    /// See <see cref="ContainsElement"/> if you want to derive from this class
    /// </para>
    /// <para>
    /// You can control the scrollbar by performing PostMessage() operations on the native window. The messages are identical to the common Windows ScrollBar control.
    /// <example>
    /// <code>
    /// <para>
    /// GUIScene a_pScene = new GUIScene();
    /// GUIScrollBar a_pScrollBar = new GUIScrollBar();
    /// a_pScene.AddElement(a_pScrollBar);
    /// </para>
    /// <para>
    /// a_pScrollBar.PostMessage(SBM.SETSCROLLINFO, position);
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
    /// <seealso cref="GUITrackBar"/>
    /// <seealso cref="GUICheckBox"/>
    internal class GUIScrollBar : GUIWindow
    {
        /// <summary>
        /// Ignored. GUIScrollBar objects do not hold other objects.
        /// </summary>
        public override bool ContainsElement(GUIElement a_pElement)
        {
            // Always false, so the scene never treats a scroll bar as a parent of other elements.
            // Position and range go through window messages, as the class summary shows, not child
            // elements.
            return false;
        }
    }
}
