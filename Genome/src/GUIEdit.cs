namespace Genome
{
    /// <summary>
    /// <para>
    /// Edit object
    /// </para>
    /// <para>
    /// See <see cref="ContainsElement"/> if you want to derive from this class
    /// </para>
    /// <para>
    /// You can control the edit by performing PostMessage() operations on the native window. The messages are identical to the common Windows Edit control.
    /// <example>
    /// <code>
    /// <para>
    /// GUIScene a_pScene = new GUIScene();
    /// GUIEdit a_pEdit = new GUIEdit();
    /// a_pScene.AddElement(a_pEdit);
    /// </para>
    /// <para>
    /// a_pEdit.PostMessage(EM.SETSEL, position);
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
    /// <seealso cref="GUILabel"/>
    /// <seealso cref="GUIListBox"/>
    /// <seealso cref="GUIRadioButton"/>
    /// <seealso cref="GUIScrollBar"/>
    /// <seealso cref="GUITrackBar"/>
    /// <seealso cref="GUICheckBox"/>
    internal class GUIEdit : GUIWindow
    {
        /// <summary>
        /// Ignored. GUIEdit objects do not hold other objects.
        /// </summary>
        public override bool ContainsElement(GUIElement a_pElement)
        {
            // Always false, so the scene never treats an edit as a parent of other elements. A
            // derived class that holds children must override this again, as the class summary
            // points out.
            return false;
        }
    }
}
