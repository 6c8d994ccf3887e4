/*
 * Runs the editor's collision-circle insert mode, whose name depends on InsertType, and reports
 * itself busy only while a circle is being scaled. StartScaling and EndScaling bracket a scale:
 * they set the busy flag, hide and later restore the render window's cursor, and toggle
 * IsEntityMoving on the window's default insert mode. UpdateCircles commits placement through that
 * default mode's DoInsert. CancelCircles clears its clipboard mode, deletes the recorded new shape
 * from the physics system and ends scaling. Both finish by resetting the placement fields to the
 * defaults that the constructors, Destroy and _Invalidate write.
 */
using System;
using System.Windows.Forms;
using MagicLibrary;
using MWCommon;
using MWControls;

namespace Genome
{
    public partial class aCCircleInsertMode : aCInsertModeBase
    {
        /// <summary>
        /// Placement state; UpdateCircles, CancelCircles and every reset set it back to false.
        /// </summary>
        private bool m_bIsPlacingCircles;
        /// <summary>
        /// True between StartScaling and EndScaling; IsBusy reports it.
        /// </summary>
        private bool m_bIsScalingCircle;
        /// <summary>
        /// Cursor visibility read from the current render window when scaling starts.
        /// </summary>
        private bool m_bCursorVisibleBeforeScaling;
        /// <summary>
        /// Defaults to true on construction and on every reset, and is exposed through
        /// OptionScaleOnPlaceCircle.
        /// </summary>
        private bool m_bOptionScaleOnPlaceCircle;
        private unsafe eCEntity* m_pCircleEntity;
        /// <summary>
        /// Index of the shape added for the new circle, or -1 for none; CancelCircles deletes the
        /// shape at this index only when it is not -1.
        /// </summary>
        private int m_iNewCircleIndex;


        public override String GetName() 
        {
            // The dynamic variant is told apart only by comparing InsertType with the
            // dynamic-collision-circle value; any other type gets the plain name.
            if (InsertType == (int)aEInsertType.aEInsertType_DynamicCollisionCircle)
                return "InsertType: Dyn. CollisionCircle";
            
            return "InsertType: CollisionCircle";
        }


        public override bool IsBusy() 
        {
            return m_bIsScalingCircle;
        }

        public override void Process() { }


        protected unsafe void StartScaling() 
        {
            m_bIsScalingCircle = true;

            // Stored before HideCursor runs, so it holds the visibility from before the scale
            // began.
            m_bCursorVisibleBeforeScaling = ((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).FormViewAdmin.CurrentRenderWindow.ViewMode.CursorVisible;
            ((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).FormViewAdmin.CurrentRenderWindow.ViewMode.HideCursor();

            ((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).FormViewAdmin.CurrentRenderWindow.DefaultInsertMode.IsEntityMoving = true;
        }


        protected unsafe void EndScaling() 
        {
            m_bIsScalingCircle = false;
            // The cursor is shown again only outside free-look mode, so in free look it stays
            // hidden after the scale ends.
            if (((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).FormViewAdmin.CurrentRenderWindow.Mode != aCFormViewMode.aEViewMode.aEViewMode_FreeLook)
            {
                ((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).FormViewAdmin.CurrentRenderWindow.ViewMode.ShowCursor();
            }

            ((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).FormViewAdmin.CurrentRenderWindow.DefaultInsertMode.IsEntityMoving = false;
        }


        /// <summary>
        /// Runs the base teardown first, then puts each field back to the same defaults the
        /// constructors write.
        /// </summary>
        public override unsafe void Destroy() 
	    {
            base.Destroy();
            
            m_bIsPlacingCircles = false;
            m_bIsScalingCircle = false;
            m_pCircleEntity = null;
            m_iNewCircleIndex = -1;
            m_bCursorVisibleBeforeScaling = false;
            m_bOptionScaleOnPlaceCircle = true;
	    }

        /// <summary>
        /// Calls the base first, then _Invalidate, so the mode starts from default field values
        /// and keeps the base's list; the result is always true.
        /// </summary>
        public override bool Create()
        {
            base.Create();


            _Invalidate();


            return true;
        }

        /// <summary>
        /// Resets the same fields to the same values as Destroy but without calling the base;
        /// Create uses it after the base setup.
        /// </summary>
        protected unsafe void _Invalidate()
        {
            m_bIsPlacingCircles = false;
            m_bIsScalingCircle = false;
            m_pCircleEntity = null;
            m_iNewCircleIndex = -1;
            m_bCursorVisibleBeforeScaling = false;
            m_bOptionScaleOnPlaceCircle = true;
        }

        /// <summary>
        /// Commits the placement through the render window's default insert mode, then clears
        /// placement state; the scaling flag and cursor are left as they are.
        /// </summary>
        unsafe protected void UpdateCircles()
        {
            ((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).FormViewAdmin.CurrentRenderWindow.DefaultInsertMode.DoInsert();

            m_bIsPlacingCircles = false;
            m_pCircleEntity = null;
            m_iNewCircleIndex = -1;
        }

        unsafe protected void CancelCircles()
        {
            int l_iIndex;

            ((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).FormViewAdmin.CurrentRenderWindow.DefaultInsertMode.SetClipboardMode(aCInsertModeBase.aEClipboardMode.aEClipboardMode_None, null, 0, true);

            // The shape to delete is looked up on the render window's current property entity.
            eCEntity* l_pEntity = ((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).FormViewAdmin.CurrentRenderWindow.ViewMode.PropertyEntity;

            l_iIndex = m_iNewCircleIndex;
            // With the default index -1 no shape is deleted, so cancelling before a circle was
            // added only ends scaling and clears state.
            if (-1 != l_iIndex)
            {
                MW.GetInstanceEditor().GetPhysicsSystem(CurrentPSType).DelShape(l_pEntity, l_iIndex);
            }


            // EndScaling runs even if no scale was started, so every cancel clears IsEntityMoving
            // and shows the cursor outside free look.
            EndScaling();


            m_bIsPlacingCircles = false;
            m_pCircleEntity = null;
            m_iNewCircleIndex = -1;
        }

        /// <summary>
        /// Writes the defaults and then calls Create, which runs the base setup and resets the same
        /// fields again through _Invalidate.
        /// </summary>
        public unsafe aCCircleInsertMode()
        {
		    try 
            {
                m_bIsPlacingCircles = false;
                m_bIsScalingCircle = false;
                m_pCircleEntity = null;
                m_iNewCircleIndex = -1;
                m_bCursorVisibleBeforeScaling = false;
                m_bOptionScaleOnPlaceCircle = true;


                Create();
		    }
		    finally 
            {
		    }
        }

        /// <summary>
        /// Writes the defaults, then CopyFrom fills the mode from the source; Create is not called
        /// here.
        /// </summary>
        public unsafe aCCircleInsertMode(aCCircleInsertMode a_Source)
        {

		    try 
            {
                m_bIsPlacingCircles = false;
                m_bIsScalingCircle = false;
                m_pCircleEntity = null;
                m_iNewCircleIndex = -1;
                m_bCursorVisibleBeforeScaling = false;
                m_bOptionScaleOnPlaceCircle = true;


                CopyFrom(a_Source);
		    }
		    finally 
            {
            }
        }


        public override void OnChangeInsertModeExit()
        {
        }


        public override void OnChangeInsertModeEnter()
        {
        }


        /// <summary>
        /// Mouse-up is handled entirely by the default insert mode of the current render window.
        /// </summary>
        public override unsafe void OnMouseUp(Object a_pSender, MouseEventArgs a_pMouseArgs)
        {
            ((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).FormViewAdmin.CurrentRenderWindow.DefaultInsertMode.OnMouseUp(a_pSender, a_pMouseArgs);
        }


        public override unsafe void OnMouseWheel(Object a_pSender, MouseEventArgs a_pEvent)
        {
            if (Module1.GetEditorMainApp() != null)
            {
                aCFormMainApp l_pMainApp = (aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp();
            }
        }

        public override void OnKeyUp(Object sender, KeyEventArgs a_pEvent)
        {
        }

        public override void OnKeyPress(Object sender, KeyPressEventArgs a_pEvent)
        {
            // Marking every key press handled stops it from being processed further.
            a_pEvent.Handled = true;
        }

        /// <summary>
        /// Reads and writes the flag with no side effects; Destroy and _Invalidate set it back to
        /// true.
        /// </summary>
        public bool OptionScaleOnPlaceCircle
        {
            get {
                return m_bOptionScaleOnPlaceCircle;
            }
            set {
                m_bOptionScaleOnPlaceCircle = value;
            }
        }
    }
}
