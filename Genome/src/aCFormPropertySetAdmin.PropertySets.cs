using System;
using System.Windows.Forms;

namespace Genome
{
	public partial class aCFormPropertySetAdmin
	{
		/// <summary>
		/// One collapsed element per property set, in the entity's order below the native entity
		/// properties, and one combo box entry each.
		/// </summary>
		protected unsafe void AddPropertySetsToControl( eCEntity* a_Entity )
		{
			m_pLabelEntityInfo.Text = new string( Module1.GetText( &a_Entity->m_strName ) );
			for( int i = 0; i < a_Entity->m_iPropertySetCount; ++i )
			{
				eCEntityPropertySet* pPropertySet = (eCEntityPropertySet*)((int*)a_Entity->m_pPropertySets)[i];
				m_pComboBoxPreferences.Items.Add( new string( Module1.GetText( &pPropertySet->m_strClassName ) ) );
				aCPanelPropertySetElement pPanelPropertySetElement = new aCPanelPropertySetElement();
				pPanelPropertySetElement.Height = 614;
				pPanelPropertySetElement.Dock   = System.Windows.Forms.DockStyle.Top;
				pPanelPropertySetElement.SetPropertySet( pPropertySet );
				pPanelPropertySetElement.Collapse();
				// docked from the last control to the first, so the newest goes first
				m_pScrollablePanelList.Controls.Add( pPanelPropertySetElement );
				m_pScrollablePanelList.Controls.SetChildIndex( pPanelPropertySetElement, 0 );
			}
			AddEntityPropertiesToControl( a_Entity );
		}

		/// <summary>
		/// Jumps to the chosen set: its element opens and scrolls into view.
		/// </summary>
		private void m_pComboBoxPreferences_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			string strName = m_pComboBoxPreferences.Text;
			for( int i = 0; i < m_pScrollablePanelList.Controls.Count; ++i )
			{
				aCPanelPropertySetElement pElem = m_pScrollablePanelList.Controls[i] as aCPanelPropertySetElement;
				if( null != pElem && pElem.Text == strName )
				{
					pElem.Expand();
					m_pScrollablePanelList.ScrollControlIntoView( pElem );
					break;
				}
			}
		}
	}
}
