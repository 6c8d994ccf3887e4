// Stands in for the ListViewEx control library: a ListView whose sub-items are edited in place.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ListViewEx
{
	public delegate void SubItemEventHandler(object sender, SubItemEventArgs e);
	public delegate void SubItemEndEditingEventHandler(object sender, SubItemEndEditingEventArgs e);

	public class SubItemEventArgs : EventArgs
	{
		public SubItemEventArgs(ListViewItem a_item, int a_subItem)
		{
			Item = a_item;
			SubItem = a_subItem;
		}

		public ListViewItem Item { get; }
		public int SubItem { get; }
	}

	public class SubItemEndEditingEventArgs : SubItemEventArgs
	{
		public SubItemEndEditingEventArgs(ListViewItem a_item, int a_subItem, string a_displayText, bool a_bCancel)
			: base(a_item, a_subItem)
		{
			DisplayText = a_displayText;
			Cancel = a_bCancel;
		}

		// The cell's text after the edit: the typed text, or the old text when cancelled.
		public string DisplayText { get; }
		public bool Cancel { get; }
	}

	public class ListViewEx : ListView
	{
		private Control m_pEditor;
		private ListViewItem m_pEditItem;
		private int m_iEditSubItem;

		public bool DoubleClickActivation { get; set; }

		public event SubItemEventHandler SubItemClicked;
		public event SubItemEventHandler SubItemBeginEditing;
		public event SubItemEndEditingEventHandler SubItemEndEditing;

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (!DoubleClickActivation)
				RaiseSubItemClicked(e);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			if (DoubleClickActivation)
				RaiseSubItemClicked(e);
		}

		private void RaiseSubItemClicked(MouseEventArgs e)
		{
			ListViewHitTestInfo pHit = HitTest(e.Location);
			if (e.Button == MouseButtons.Left && pHit.SubItem != null)
				SubItemClicked?.Invoke(this, new SubItemEventArgs(pHit.Item, pHit.Item.SubItems.IndexOf(pHit.SubItem)));
		}

		// Puts a_editor over the cell with the cell's text; Enter or leaving the editor keeps the text, Escape drops it.
		public void StartEditing(Control a_editor, ListViewItem a_item, int a_subItem)
		{
			EndEditing(true);
			SubItemBeginEditing?.Invoke(this, new SubItemEventArgs(a_item, a_subItem));

			Rectangle rc = a_item.SubItems[a_subItem].Bounds;
			rc.Width = Columns[a_subItem].Width;
			a_editor.Bounds = a_editor.Parent.RectangleToClient(RectangleToScreen(rc));
			a_editor.Text = a_item.SubItems[a_subItem].Text;
			a_editor.Visible = true;
			a_editor.BringToFront();

			m_pEditor = a_editor;
			m_pEditItem = a_item;
			m_iEditSubItem = a_subItem;
			a_editor.KeyDown += OnEditorKeyDown;
			a_editor.Leave += OnEditorLeave;
			a_editor.Focus();
		}

		private void OnEditorKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
			{
				EndEditing(e.KeyCode == Keys.Enter);
				Focus();
				e.Handled = true;
			}
		}

		private void OnEditorLeave(object sender, EventArgs e)
		{
			EndEditing(true);
		}

		private void EndEditing(bool a_bAccept)
		{
			if (m_pEditor == null)
				return;
			Control pEditor = m_pEditor;
			m_pEditor = null;
			pEditor.KeyDown -= OnEditorKeyDown;
			pEditor.Leave -= OnEditorLeave;

			if (a_bAccept)
				m_pEditItem.SubItems[m_iEditSubItem].Text = pEditor.Text;
			pEditor.Visible = false;
			SubItemEndEditing?.Invoke(this, new SubItemEndEditingEventArgs(m_pEditItem, m_iEditSubItem, m_pEditItem.SubItems[m_iEditSubItem].Text, !a_bAccept));
		}
	}
}
