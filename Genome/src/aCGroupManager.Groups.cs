/*
 * Keeps the group manager's selection and groups in native memory. aCEntityVector is a growable
 * list of entity addresses held as ints, and aCGroupVector is a packed array of such lists.
 * GroupSelection copies the selected entities into a new group. SelectGroup selects every member
 * of each group that already has a selected member. While SelectGroup runs, a flag stops
 * OnSelectEntity from dropping the selected groups.
 */
using System;
using System.Runtime.InteropServices;

namespace Genome
{
    /// <summary>
    /// An unmanaged vector of entity pointers (kept as ints), its buffer in the native arena.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct aCEntityVector
    {
        private int m_pData;
        private int m_iLength;
        private int m_iCapacity;

        public int Length
        {
            get { return m_iLength; }
        }

        public eCEntity* this[int a_iIndex]
        {
            // The index must lie in 0 to Length-1, because the buffer is read directly.
            get { return (eCEntity*)((int*)m_pData)[a_iIndex]; }
        }

        public int IndexOf(eCEntity* a_pEntity)
        {
            for (int i = 0; i < m_iLength; i++)
                if (((int*)m_pData)[i] == (int)a_pEntity)
                    return i;
            // Returns -1 when the entity is absent, and also for an empty vector, whose loop never
            // runs. If there are duplicates, the first index is returned.
            return -1;
        }

        public void Add(eCEntity* a_pEntity)
        {
            // The address of the first field is the address of the whole three-field vector, and
            // that is what the native append receives; fixed pins it for the call.
            fixed (int* pThis = &m_pData)
                gCWorld.Append(pThis, (int)a_pEntity);
        }

        public void Remove(eCEntity* a_pEntity)
        {
            int iIndex = IndexOf(a_pEntity);
            if (iIndex < 0)
                return;
            // Shifts the later entries down one place and keeps their order. Only the first match
            // is removed, and the buffer and capacity are left as they are.
            for (int i = iIndex; i < m_iLength - 1; i++)
                ((int*)m_pData)[i] = ((int*)m_pData)[i + 1];
            m_iLength--;
        }

        public void Clear()
        {
            bCMemoryAdmin.Free((void*)m_pData);
            m_pData = 0;
            m_iLength = 0;
            m_iCapacity = 0;
        }
    }

    /// <summary>
    /// An unmanaged vector of groups, each an aCEntityVector held in place; a group added is a copy.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct aCGroupVector
    {
        private aCEntityVector* m_pData;
        private int m_iLength;

        public int Length
        {
            get { return m_iLength; }
        }

        public aCEntityVector* this[int a_iIndex]
        {
            // The pointer points into the buffer, so a later Add that reallocates the buffer can
            // move it.
            get { return m_pData + a_iIndex; }
        }

        public void Add(aCEntityVector* a_pGroup)
        {
            m_pData = (aCEntityVector*)bCMemoryAdmin.Realloc(m_pData, (uint)((m_iLength + 1) * sizeof(aCEntityVector)));
            // The new slot is filled entry by entry, so the group holds its own copy of the
            // entities and the source can be changed or cleared afterwards.
            for (int i = 0; i < a_pGroup->Length; i++)
                m_pData[m_iLength].Add((*a_pGroup)[i]);
            m_iLength++;
        }

        public void Clear()
        {
            // Each group's buffer is freed before the array that holds the groups.
            for (int i = 0; i < m_iLength; i++)
                m_pData[i].Clear();
            bCMemoryAdmin.Free(m_pData);
            m_pData = null;
            m_iLength = 0;
        }
    }

    public unsafe partial class aCGroupManager
    {
        /// <summary>
        /// Keeps the entity as selected; a single selection that is not a group's drops the
        /// selected groups.
        /// </summary>
        public void OnSelectEntity(Object sender, aCSelectEntityEventArgs e)
        {
            if (m_arrSelectedEntities->IndexOf(e.m_pSelectedEntity) < 0)
                m_arrSelectedEntities->Add(e.m_pSelectedEntity);
            if (!m_bSelectingGroup && !e.m_bIsMultiSelection && m_arrSelectedGroups->Length > 0)
                m_arrSelectedGroups->Clear();
        }

        public void OnDeselectEntity(Object sender, aCSelectEntityEventArgs e)
        {
            m_arrSelectedEntities->Remove(e.m_pSelectedEntity);
        }

        /// <summary>
        /// Makes a group of the selected entities.
        /// </summary>
        public void GroupSelection()
        {
            if (m_arrSelectedEntities->Length > 0)
                m_arrGroups->Add(m_arrSelectedEntities);
        }

        /// <summary>
        /// Selects again every entity of each group that holds a selected entity.
        /// </summary>
        public void SelectGroup()
        {
            m_bSelectingGroup = true;
            for (int i = 0; i < m_arrGroups->Length; i++)
            {
                aCEntityVector* pGroup = (*m_arrGroups)[i];
                int j = 0;
                // j stops at the first member that is selected; j equal to Length means no member
                // is selected, and an empty group is skipped the same way. For a group {A,B,C}
                // with only B selected, j stops at 1, the group is added, and A and C are
                // selected.
                while (j < pGroup->Length && m_arrSelectedEntities->IndexOf((*pGroup)[j]) < 0)
                    j++;
                if (j == pGroup->Length)
                    continue;
                m_arrSelectedGroups->Add(pGroup);
                for (j = 0; j < pGroup->Length; j++)
                    if (m_arrSelectedEntities->IndexOf((*pGroup)[j]) < 0)
                        aCEditorMainApp.VirtualInstance.DoSelectEntity((*pGroup)[j], true);
            }
            m_bSelectingGroup = false;
        }
    }
}
