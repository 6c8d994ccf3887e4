/*
 * The handlers share state with the rest of the class. A click creates a circle on the view's
 * property entity and stores that entity, the circle's index and the click point.
 * m_bIsScalingCircle then decides whether a mouse move resizes that circle and whether the next
 * left click commits it or creates another. m_bIsPlacingCircles decides whether Escape has
 * anything to cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Genome
{
    /// <summary>
    /// Placing: a left click puts a circle on the view's property entity; with scale-on-place the
    /// mouse then scales it (radius = distance from the click) until the next left click commits
    /// it; Escape cancels the circle in progress.
    /// </summary>
    public partial class aCCircleInsertMode
    {
        /// <summary>
        /// The click point in mouse coordinates. The radius is the pixel distance from it: a click
        /// at (100,100) and a move to (103,104) give dx 3, dy 4, radius 5.
        /// </summary>
        private Point m_pntScaleOrigin;

        public override unsafe void GetPropertySetTypes(PropertySetArray* a_arrPSetTypes)
        {
            // The dynamic collision circle insert type selects gCDynamicCollisionCircle_PS and
            // every other type selects gCCollisionCircle_PS. The class's index in
            // Module1.s_arrPropertySetClasses is what gets appended.
            gCWorld.Append((int*)a_arrPSetTypes, Array.IndexOf(Module1.s_arrPropertySetClasses, InsertType == (int)aEInsertType.aEInsertType_DynamicCollisionCircle ? "gCDynamicCollisionCircle_PS" : "gCCollisionCircle_PS"));
        }

        public override unsafe void OnMouseDown(Object a_pSender, MouseEventArgs a_pMouseArgs)
        {
            if (MouseButtons.Left != a_pMouseArgs.Button)
                return;
            // While scaling, a left click commits the scaled circle instead of placing another
            // one.
            if (m_bIsScalingCircle)
            {
                EndScaling();
                UpdateCircles();
                return;
            }
            eCEntity* l_pEntity = ((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).FormViewAdmin.CurrentRenderWindow.ViewMode.PropertyEntity;
            // A view with no property entity ignores the click.
            if (null == l_pEntity)
                return;
            m_bIsPlacingCircles = true;
            m_pCircleEntity = l_pEntity;
            m_pntScaleOrigin = a_pMouseArgs.Location;
            // The circle starts with radius 0. The returned index is how later SetCircleRadius
            // calls find it.
            m_iNewCircleIndex = MW.GetInstanceEditor().GetPhysicsSystem(CurrentPSType).AddCircle(l_pEntity, 0.0f);
            if (m_bOptionScaleOnPlaceCircle)
                StartScaling();
            else
                UpdateCircles();
        }

        public override unsafe void OnMouseMove(Object a_pSender, MouseEventArgs a_pMouseArgs)
        {
            if (!m_bIsScalingCircle)
                return;
            float l_fDX = a_pMouseArgs.X - m_pntScaleOrigin.X;
            float l_fDY = a_pMouseArgs.Y - m_pntScaleOrigin.Y;
            MW.GetInstanceEditor().GetPhysicsSystem(CurrentPSType).SetCircleRadius(m_pCircleEntity, m_iNewCircleIndex, (float)Math.Sqrt(l_fDX * l_fDX + l_fDY * l_fDY));
        }

        public override void OnKeyDown(Object sender, KeyEventArgs a_pEvent)
        {
            // Escape does nothing unless a click has started placing.
            if (Keys.Escape == a_pEvent.KeyCode && m_bIsPlacingCircles)
                CancelCircles();
        }
    }
}
