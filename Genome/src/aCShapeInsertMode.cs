/*
 * Runs the editor's physics insert mode, which owns one natively allocated vector for the first
 * joint's picked position. Create lets the base set up first and then allocates and constructs
 * that vector. Destroy destructs and frees it before the base teardown and nulls all three
 * pointers. Entering the mode subscribes OnSelectEntity to the main app's dummy-entity selection
 * event, and leaving it unsubscribes and refreshes the physics list view, so enter and exit must
 * come in pairs. A left mouse-up completes a link once a first joint entity is set.
 */
using System;
using System.Windows.Forms;
using MWCommon;
using MagicLibrary;
using MWControls;

namespace Genome
{
    public partial class aCShapeInsertMode : aCInsertModeBase
    {
        /// <summary>
        /// When set, a left mouse-up calls CompleteLink.
        /// </summary>
        unsafe protected eCEntity* m_pFirstJointEntity;
        unsafe protected eCEntity* m_pSecondJointEntity;
        /// <summary>
        /// Native memory owned by this mode: allocated in Create and released in Destroy.
        /// </summary>
        unsafe protected bCVector* m_pFirstJointPickedPosition;

        public override String GetName()
        {
            return "InsertType: Physics";
        }

        public override bool IsBusy()
        {
            return false;
        }

        /// <summary>
        /// The vector is destructed and its memory freed before base.Destroy, then the pointers are
        /// nulled so a repeated Destroy finds null and frees nothing.
        /// </summary>
        public override unsafe void Destroy()
        {
            bCVector* l_pPickedPosition;
            l_pPickedPosition = m_pFirstJointPickedPosition;
            if (null != l_pPickedPosition) {
                bCVector.Destructor(l_pPickedPosition, MWTypes.True);
                MW.GlobalFreeMem(l_pPickedPosition);
            }
            base.Destroy();

            m_pFirstJointEntity = null;
            m_pSecondJointEntity = null;
            m_pFirstJointPickedPosition = null;
	    }

        public override unsafe bool Create()
        {
            // Base setup runs first, since it calls Destroy, which would free the vector.
            base.Create();

            bool l_bOk = false;
            // If the allocation returns null, the field stays null and Destroy later skips it.
            bCVector* l_pVectorMemory = (bCVector*)MW.GlobalAllocMem((uint)bCVector.cSizeOf);
            try {
                if (l_pVectorMemory != null) {
                    m_pFirstJointPickedPosition = bCVector.Constructor(l_pVectorMemory);
                }
                else {
                    m_pFirstJointPickedPosition = null;
                }
                // Reached only if the constructor call returned; if it throws, the finally block
                // frees the raw memory.
                l_bOk = true;
            }
            finally {
                if (!l_bOk) {
                    MW.GlobalFreeMem(l_pVectorMemory);
                }
            }
            // Returns true even when the allocation failed.
            return true;
        }

        /// <summary>
        /// Only nulls the pointers; unlike Destroy it frees nothing.
        /// </summary>
        protected unsafe void _Invalidate()
        {
            m_pFirstJointEntity = null;
            m_pSecondJointEntity = null;
            m_pFirstJointPickedPosition = null;
        }

        public unsafe aCShapeInsertMode() 
        {
		    try 
            {
                m_pFirstJointEntity = null;
                m_pSecondJointEntity = null;
                m_pFirstJointPickedPosition = null;

                // Create allocates the picked-position vector, so a mode built this way owns one.
                Create();
		    }
		    finally 
            {
            }
        }
        
        public unsafe aCShapeInsertMode(aCShapeInsertMode a_Source)
		{
		    try 
            {
			    m_pFirstJointEntity = null;
                m_pSecondJointEntity = null;
                m_pFirstJointPickedPosition = null;

                // CopyFrom fills the mode from the source; this constructor allocates no vector
                // itself because Create is not called.
                CopyFrom(a_Source);
		    }
		    finally 
            {
		    }
	    }

        /// <summary>
        /// Removes the handler added on enter; a delegate built anew for the same method and target
        /// compares equal, so the removal matches it.
        /// </summary>
        public override unsafe void OnChangeInsertModeExit()
        {
            ((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).SelectDummyEntityEvent -= new SelectDummyEntityEventHandler(this.OnSelectEntity);
            ((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).FormPhysicsAdmin.InitListViewCurrentEntity();
        }


        public override unsafe void OnChangeInsertModeEnter()
        {
            ((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).SelectDummyEntityEvent += new SelectDummyEntityEventHandler(this.OnSelectEntity);
        }

        public override unsafe void OnMouseMove(Object a_pSender, MouseEventArgs a_pMouseArgs)
        {
        }

        public override unsafe void OnMouseDown(Object a_pSender, MouseEventArgs a_pMouseArgs)
        {
        }

        public override unsafe void OnMouseUp(Object a_pSender, MouseEventArgs a_pMouseArgs)
        {
            // Needs both the left button and a chosen first joint entity; any other button, or no
            // first entity, does nothing.
            if (MouseButtons.Left == a_pMouseArgs.Button && null != m_pFirstJointEntity)
            {
                CompleteLink();
            }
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
            // Every key press is marked handled so it is not processed further.
            a_pEvent.Handled = true;
        }
    }
}
