using System;
using System.Windows.Forms;

//------------------------------------------------------------------------------
namespace Genome
{
	/// <summary>
	/// The string table's list: filled from the engine's table, and the user's changes written back
	/// to it.
	/// </summary>
	public partial class aCFormDialogLocAdmin
	{
		/// <summary>
		/// Rebuilds the language columns and box, the revision and the rows (ID, RefCount, one text
		/// per language) that pass the filters, sorted by the clicked column.
		/// </summary>
		public unsafe void Init()
		{
			eCLocAdmin* pLocAdmin = GetLocAdmin();
			int i, j;
			m_list.BeginUpdate();
			m_list.Items.Clear();
			// The columns stay (a column click comes here while the list still uses the column);
			// they are renamed, added or taken away to match the languages.
			while( m_list.Columns.Count > pLocAdmin->m_iLanguageCount + 2 )
				m_list.Columns.RemoveAt(m_list.Columns.Count - 1);
			m_language.Items.Clear();
			for( i=0; i<pLocAdmin->m_iLanguageCount; i++ )
			{
				if( i + 2 < m_list.Columns.Count )
					m_list.Columns[i + 2].Text = eCLocAdmin.GetLanguage(pLocAdmin, i);
				else
					m_list.Columns.Add(eCLocAdmin.GetLanguage(pLocAdmin, i), 100);
				m_language.Items.Add(eCLocAdmin.GetLanguage(pLocAdmin, i));
			}
			if( pLocAdmin->m_iCurrentLanguage < m_language.Items.Count )
				m_language.SelectedIndex = pLocAdmin->m_iCurrentLanguage;
			m_revision.Text = pLocAdmin->m_iRevision.ToString();
			AdjustColumns();

			StringTableRowArray rows = default;
			int iStrings = 0;
			for( i=0; i<pLocAdmin->m_iEntryCount; i++ )
			{
				UnicodeStringArray* pEntry = eCLocAdmin.GetEntry(pLocAdmin, i);
				int iRefCount = eCLocAdmin.GetRefCount(pLocAdmin, i);
				bool bMatch = m_textFilter.Text.Length == 0;
				for( j=0; j<=pLocAdmin->m_iLanguageCount; j++ )
				{
					if( j > 0 && eCLocAdmin.GetText(pEntry, j).Length > 0 )
						iStrings++;
					bMatch |= eCLocAdmin.GetText(pEntry, j).IndexOf(m_textFilter.Text, StringComparison.OrdinalIgnoreCase) >= 0;
				}
				if( !bMatch || (m_filterUnusedStrings.Checked && iRefCount == 0) )
					continue;
				UnicodeStringArray row = default;
				eCLocAdmin.AppendText(&row, eCLocAdmin.GetText(pEntry, 0));
				eCLocAdmin.AppendText(&row, iRefCount.ToString());
				for( j=1; j<=pLocAdmin->m_iLanguageCount; j++ )
					eCLocAdmin.AppendText(&row, eCLocAdmin.GetText(pEntry, j));
				Module1.RowArrayAdd(&rows, &row);
				Module1.UnicodeStringArrayDestroy(&row);
			}
			Module1.qsort((void*)*(int*)&rows, (uint)*((int*)&rows + 1), 12, &Module1.g_SortStringsCbk);
			for( i=0; i<*((int*)&rows + 1); i++ )
			{
				UnicodeStringArray* pRow = Module1.GetRowAt((StringTableRowList*)&rows, i);
				ListViewItem item = new ListViewItem(eCLocAdmin.GetText(pRow, 0));
				// The ID the row was listed under, to find its entry when a cell (the ID too) is edited.
				item.Tag = item.Text;
				for( j=1; j<*((int*)pRow + 1); j++ )
					item.SubItems.Add(eCLocAdmin.GetText(pRow, j));
				m_list.Items.Add(item);
			}
			Module1.RowArrayDestroy(&rows);
			m_stats.Text = pLocAdmin->m_iEntryCount + " IDs - " + iStrings + " Strings - " + pLocAdmin->m_iLanguageCount + " Languages";
			m_list.EndUpdate();
		}

		/// <summary>
		/// Asks for the new ID ("Enter String").
		/// </summary>
		private unsafe void m_miAddString_Click(object sender, System.EventArgs e)
		{
			aCFormDialogLocAdminEditCell dialog = new aCFormDialogLocAdminEditCell();
			if( dialog.ShowDialog(this) == DialogResult.OK )
			{
				eCLocAdmin.AddID(GetLocAdmin(), dialog.strResult, null);
				Init();
				DoStringTableChanged();
			}
		}

		private unsafe void m_miRemoveString_Click(object sender, System.EventArgs e)
		{
			foreach( ListViewItem item in m_list.SelectedItems )
				eCLocAdmin.RemoveEntry(GetLocAdmin(), eCLocAdmin.FindID(GetLocAdmin(), (string)item.Tag));
			Init();
			DoStringTableChanged();
		}

		private unsafe void m_miAddLanguage_Click(object sender, System.EventArgs e)
		{
			aCFormDialogLocAdminCreateLanguage dialog = new aCFormDialogLocAdminCreateLanguage();
			if( dialog.ShowDialog(this) == DialogResult.OK )
			{
				eCLocAdmin.AddLanguage(GetLocAdmin(), dialog.strResult);
				Init();
				DoStringTableChanged();
			}
		}

		/// <summary>
		/// Removes the language of the column the mouse was pressed on.
		/// </summary>
		private unsafe void m_miRemoveLanguage_Click(object sender, System.EventArgs e)
		{
			int iColumn = GetSubItemIdx(m_mouseDownPos.X);
			if( iColumn >= 2 )
			{
				eCLocAdmin.RemoveLanguage(GetLocAdmin(), iColumn - 2);
				Init();
				DoStringTableChanged();
			}
		}

		/// <summary>
		/// Writes the cell's text to the entry: column 0 is the ID, then RefCount (never edited),
		/// then one column per language.
		/// </summary>
		private unsafe void OnListItemEndEditing(object sender, ListViewEx.SubItemEndEditingEventArgs e)
		{
			eCLocAdmin* pLocAdmin = GetLocAdmin();
			UnicodeStringArray* pEntry = eCLocAdmin.GetEntry(pLocAdmin, eCLocAdmin.FindID(pLocAdmin, (string)e.Item.Tag));
			eCLocAdmin.SetText(pEntry, (e.SubItem == 0) ? 0 : e.SubItem - 1, e.DisplayText);
			if( e.SubItem == 0 )
				e.Item.Tag = e.DisplayText;
			DoStringTableChanged();
		}

		private unsafe void OnLanguageSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Init selects the current language again; only a change by the user is passed on.
			if( m_language.SelectedIndex != GetLocAdmin()->m_iCurrentLanguage )
			{
				GetLocAdmin()->m_iCurrentLanguage = m_language.SelectedIndex;
				DoStringTableChanged();
			}
		}

		private unsafe void OnImportCSV(object sender, System.EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
			if( dialog.ShowDialog(this) == DialogResult.OK )
			{
				eCLocAdmin.ImportCSV(GetLocAdmin(), dialog.FileName);
				Init();
				DoStringTableChanged();
			}
		}

		private unsafe void OnExportCSV(object sender, System.EventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
			if( dialog.ShowDialog(this) == DialogResult.OK )
				eCLocAdmin.ExportCSV(GetLocAdmin(), dialog.FileName);
		}

		/// <summary>
		/// A text that is no number sets revision 0.
		/// </summary>
		private unsafe void OnRevisionTextChanged(object sender, System.EventArgs e)
		{
			int.TryParse(m_revision.Text, out GetLocAdmin()->m_iRevision);
		}

		/// <summary>
		/// Asks for the new ID and gives it the selected entry's texts.
		/// </summary>
		private unsafe void OnCloneSelectedID(object sender, System.EventArgs e)
		{
			if( m_list.SelectedItems.Count == 0 )
				return;
			aCFormDialogLocAdminEditCell dialog = new aCFormDialogLocAdminEditCell();
			if( dialog.ShowDialog(this) == DialogResult.OK )
			{
				eCLocAdmin* pLocAdmin = GetLocAdmin();
				eCLocAdmin.AddID(pLocAdmin, dialog.strResult, eCLocAdmin.GetEntry(pLocAdmin, eCLocAdmin.FindID(pLocAdmin, (string)m_list.SelectedItems[0].Tag)));
				Init();
				DoStringTableChanged();
			}
		}

		private unsafe void OnAddMissingStrings(object sender, System.EventArgs e)
		{
			eCLocAdmin.AddMissingStrings(GetLocAdmin());
			Init();
			DoStringTableChanged();
		}

		/// <summary>
		/// Brings the window and the list to the front with the selected row in view.
		/// </summary>
		private void m_assureFocus_Click(object sender, System.EventArgs e)
		{
			Activate();
			m_list.Focus();
			if( m_list.SelectedItems.Count > 0 )
				m_list.SelectedItems[0].EnsureVisible();
		}
	}
}
