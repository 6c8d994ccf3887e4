/*
 * Keeps three vectors in unmanaged memory (selected entities, groups and selected groups) and
 * clears them in response to editor selection and world events. The constructor only nulls the
 * pointers, so Create must run before any of these events fire, because the handlers dereference
 * the pointers without null checks. Destroy empties and frees each vector, unsubscribes the same
 * handlers Create subscribed, and nulls the pointers again, so calling Create afterwards gives a
 * fresh state.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using MagicLibrary;

using unsigned = System.UInt32;
using uint8_t = System.Byte;
using uint16_t = System.UInt16;
using uint32_t = System.UInt32;
using uint64_t = System.UInt64;
using int16_t = System.Int16;
using int32_t = System.Int32;
using int64_t = System.Int64;

namespace Genome
{
    public unsafe partial class aCGroupManager
    {
        /// <summary>
        /// Points to a block from AllocHGlobal that this object owns; it is set by Create, freed by
        /// Destroy and null outside that span.
        /// </summary>
        protected aCEntityVector* m_arrSelectedEntities;
        protected aCGroupVector* m_arrGroups;
        protected aCGroupVector* m_arrSelectedGroups;

        /// <summary>
        /// Reset to false by _Invalidate; nothing in this file sets it to true.
        /// </summary>
        protected bool m_bSelectingGroup;

        #region Event Listeners
        public void OnClearSelection(Object sender, EventArgs e)
        {
            // Only the entity selection is emptied; groups and selected groups stay as they are.
            if (m_arrSelectedEntities->Length > 0)
                m_arrSelectedEntities->Clear();
        }

        /// <summary>
        /// Switching worlds empties all three vectors so no entries from the previous world
        /// survive; the Length checks skip Clear on vectors that are already empty.
        /// </summary>
        public void OnWorldActivate(Object sender, EventArgs e)
        {
            if (m_arrSelectedEntities->Length > 0)
                m_arrSelectedEntities->Clear();
            if (m_arrGroups->Length > 0)
                m_arrGroups->Clear();
            if (m_arrSelectedGroups->Length > 0)
                m_arrSelectedGroups->Clear();
        }
        public void OnWorldDeactivate(Object sender, EventArgs e)
        {
            if (m_arrSelectedEntities->Length > 0)
                m_arrSelectedEntities->Clear();
            if (m_arrGroups->Length > 0)
                m_arrGroups->Clear();
            if (m_arrSelectedGroups->Length > 0)
                m_arrSelectedGroups->Clear();
        }
        #endregion

        #region Initialization and Invalidate

        /// <summary>
        /// Each block is null-checked, and _Invalidate nulls the pointers at the end, so a second
        /// Destroy frees nothing twice.
        /// </summary>
        public virtual void Destroy()
        {
            if(m_arrSelectedEntities != null)
            {
                // The vector is cleared before its block is freed, since FreeHGlobal only releases
                // the raw memory and runs no cleanup of its contents.
                if (m_arrSelectedEntities->Length > 0)
                    m_arrSelectedEntities->Clear();

                Marshal.FreeHGlobal((IntPtr)m_arrSelectedEntities);
            }

            if(m_arrGroups != null)
            {
                if (m_arrGroups->Length > 0)
                    m_arrGroups->Clear();

                Marshal.FreeHGlobal((IntPtr)m_arrGroups);
            }

            if(m_arrSelectedGroups != null)
            {
                if (m_arrSelectedGroups->Length > 0)
                    m_arrSelectedGroups->Clear();

                Marshal.FreeHGlobal((IntPtr)m_arrSelectedGroups);
            }

            // Removing a newly built delegate works because delegate removal matches on target and
            // method, not on the delegate instance.
            aCEditorMainApp.VirtualInstance.SelectEntityEvent -= new SelectEntityEventHandler(OnSelectEntity);
            aCEditorMainApp.VirtualInstance.UnselectEntityEvent -= new UnselectEntityEventHandler(OnDeselectEntity);

            aCEditorMainApp.VirtualInstance.ClearSelectionEvent -= new ClearSelectionEventHandler(OnClearSelection);
            aCEditorMainApp.VirtualInstance.WorldActivateEvent -= new WorldActivatedEventHandler(OnWorldActivate);
            aCEditorMainApp.VirtualInstance.WorldDeactivateEvent -= new WorldDeactivatedEventHandler(OnWorldDeactivate);

            // With the pointers nulled, any handler still called after this would dereference
            // null.
            _Invalidate();
        }

        public virtual bool Create()
        {
            // AllocHGlobal returns uninitialized memory, so a default vector is written into each
            // block before use; failure throws OutOfMemoryException instead of returning null.
            m_arrSelectedEntities = (aCEntityVector*)Marshal.AllocHGlobal(sizeof(aCEntityVector));
            *m_arrSelectedEntities = new aCEntityVector();
            m_arrGroups = (aCGroupVector*)Marshal.AllocHGlobal(sizeof(aCGroupVector));
            *m_arrGroups = new aCGroupVector();
            m_arrSelectedGroups = (aCGroupVector*)Marshal.AllocHGlobal(sizeof(aCGroupVector));
            *m_arrSelectedGroups = new aCGroupVector();

            // Handlers are attached only after all three vectors exist, so no handler runs against
            // an unallocated pointer.
            aCEditorMainApp.VirtualInstance.SelectEntityEvent += new SelectEntityEventHandler(OnSelectEntity);
            aCEditorMainApp.VirtualInstance.UnselectEntityEvent += new UnselectEntityEventHandler(OnDeselectEntity);

            aCEditorMainApp.VirtualInstance.ClearSelectionEvent += new ClearSelectionEventHandler(OnClearSelection);
            aCEditorMainApp.VirtualInstance.WorldActivateEvent += new WorldActivatedEventHandler(OnWorldActivate);
            aCEditorMainApp.VirtualInstance.WorldDeactivateEvent += new WorldDeactivatedEventHandler(OnWorldDeactivate);

            return true;
        }
        protected void _Invalidate()
        {
            m_arrGroups = null;
            m_arrSelectedEntities = null;
            m_arrSelectedGroups = null;

            m_bSelectingGroup = false;
        }

        /// <summary>
        /// Nothing is allocated or subscribed here; Create does that separately.
        /// </summary>
        public aCGroupManager()
        {
            _Invalidate();
        }
        #endregion
    }
};
