using System;
using System.Windows.Forms;

namespace Genome
{
    /// <summary>
    /// Linking: the first joint entity picked (through SelectDummyEntityEvent) is the first joint,
    /// the next one the second; a left mouse-up then links them.
    /// </summary>
    public partial class aCShapeInsertMode
    {
        public override unsafe void GetPropertySetTypes(PropertySetArray* a_arrPSetTypes)
        {
            gCWorld.Append((int*)a_arrPSetTypes, Array.IndexOf(Module1.s_arrPropertySetClasses, "eCJoint_PS"));
        }

        /// <summary>
        /// Keeps the picked entity as the first joint, with its position, or as the second.
        /// </summary>
        public unsafe void OnSelectEntity(Object a_pSender, aCSelectEntityEventArgs a_pArgs)
        {
            if (null == m_pFirstJointEntity)
            {
                m_pFirstJointEntity = a_pArgs.m_pSelectedEntity;
                *m_pFirstJointPickedPosition = *(bCVector*)((float*)&m_pFirstJointEntity->m_matWorld + 12);
            }
            else
            {
                m_pSecondJointEntity = a_pArgs.m_pSelectedEntity;
            }
        }

        /// <summary>
        /// Links the first joint to the second, if one was picked, and starts over.
        /// </summary>
        public unsafe void CompleteLink()
        {
            if (null != m_pSecondJointEntity)
            {
                MW.GetInstanceEditor().GetPhysicsSystem(CurrentPSType).AddLink(m_pFirstJointEntity, m_pSecondJointEntity);
            }
            m_pFirstJointEntity = null;
            m_pSecondJointEntity = null;
            ((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).FormPhysicsAdmin.InitListViewCurrentEntity();
        }
    }
}
