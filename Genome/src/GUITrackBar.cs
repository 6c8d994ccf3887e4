namespace Genome
{
    /// <summary>
    /// <para>
    /// TrackBar object
    /// </para>
    /// <para>
    /// See <see cref="ContainsElement"/> if you want to derive from this class
    /// </para>
    /// <para>
    /// You can control the trackbar by performing PostMessage() operations on the native window. The messages are identical to the common Windows TrackBar control.
    /// <example>
    /// <code>
    /// <para>
    /// GUIScene a_pScene = new GUIScene();
    /// GUITrackBar a_pTrackBar = new GUITrackBar();
    /// a_pScene.AddElement(a_pTrackBar);
    /// </para>
    /// <para>
    /// a_pTrackBar.PostMessage(TBM.GETPOS);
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
    /// <seealso cref="GUICheckBox"/>
    internal class GUITrackBar : GUIWindow
    {
        /// <summary>
        /// Ignored. GUITrackBar objects do not hold other objects.
        /// </summary>
        public override bool ContainsElement(GUIElement a_pElement)
        {
            // Always false, so the scene never treats a track bar as a parent of other elements.
            // Its state is driven through window messages, and a derived class that holds children
            // must override this.
            return false;
        }
    }
}
