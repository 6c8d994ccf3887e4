/*
 * Shows the string table from GetLocAdmin as a list. The first two columns are ID and RefCount,
 * and any later columns are languages. Showing the form, Refresh, sort clicks, filter changes and
 * loading a file all end by calling Init, which rebuilds the list from the table. The sort column
 * and direction are kept in Module1 globals. Cells other than RefCount are edited in place through
 * one hidden text box. Closing only hides the form and commits the table through EditorGlobals.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ListViewEx;

//------------------------------------------------------------------------------
namespace Genome
{
	public partial class aCFormDialogLocAdmin : System.Windows.Forms.Form
	{
		/// <summary>
		/// Columns from index 2 onward are the language columns; AdjustColumns depends on this
		/// layout.
		/// </summary>
		private ListViewEx.ListViewEx m_list;
		private System.Windows.Forms.ColumnHeader m_id;
		private System.Windows.Forms.ContextMenu m_contextMenuList;
		private System.Windows.Forms.MenuItem m_miAddString;
		private System.Windows.Forms.MenuItem m_miRemoveString;
		private System.Windows.Forms.MenuItem m_miAddLanguage;
		private System.Windows.Forms.MenuItem m_miRemoveLanguage;
		private System.Windows.Forms.MenuItem menuItem5;
		/// <summary>
		/// Hidden until ListViewEx places it over a cell. One box serves every editable cell.
		/// </summary>
		private System.Windows.Forms.TextBox m_editItem;
		private System.Windows.Forms.ColumnHeader m_refCount;
		private System.Windows.Forms.ComboBox m_language;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button m_refresh;
		private System.Windows.Forms.Label m_stats;
		private System.Windows.Forms.CheckBox m_filterUnusedStrings;
		/// <summary>
		/// Last mouse-down point in list coordinates. Invalidate sets it to (-1,-1) when no press
		/// has been recorded yet.
		/// </summary>
		private System.Drawing.Point m_mouseDownPos;
		/// <summary>
		/// Both sort properties write through to Module1 statics, so the sort state outlives this
		/// form instance and is shared with other code using Module1.
		/// </summary>
		private int	m_sortIdx { get { return Module1.g_sortIdx; } set { Module1.g_sortIdx = value; } }
		private bool	m_bInvertSort { get { return Module1.g_bInvertSort; } set { Module1.g_bInvertSort = value; } }
		private System.Windows.Forms.Button m_save;
		private System.Windows.Forms.Button m_load;
		private System.Windows.Forms.Button m_importCSV;
		private System.Windows.Forms.Button m_exportCSV;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox m_textFilter;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox m_revision;
		private System.Windows.Forms.Button m_cloneSelectedID;
		private System.Windows.Forms.Button m_addMissingStrings;
		private System.Windows.Forms.Button m_assureFocus;
		private System.ComponentModel.Container components = null;

		public aCFormDialogLocAdmin()
		{
			// Runs before InitializeComponent because it touches only plain fields, never
			// controls.
			Invalidate();
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.m_list = new ListViewEx.ListViewEx();
			this.m_id = new System.Windows.Forms.ColumnHeader();
			this.m_refCount = new System.Windows.Forms.ColumnHeader();
			this.m_contextMenuList = new System.Windows.Forms.ContextMenu();
			this.m_miAddString = new System.Windows.Forms.MenuItem();
			this.m_miRemoveString = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.m_miAddLanguage = new System.Windows.Forms.MenuItem();
			this.m_miRemoveLanguage = new System.Windows.Forms.MenuItem();
			this.m_editItem = new System.Windows.Forms.TextBox();
			this.m_language = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_refresh = new System.Windows.Forms.Button();
			this.m_stats = new System.Windows.Forms.Label();
			this.m_filterUnusedStrings = new System.Windows.Forms.CheckBox();
			this.m_save = new System.Windows.Forms.Button();
			this.m_load = new System.Windows.Forms.Button();
			this.m_importCSV = new System.Windows.Forms.Button();
			this.m_exportCSV = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_textFilter = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.m_revision = new System.Windows.Forms.TextBox();
			this.m_cloneSelectedID = new System.Windows.Forms.Button();
			this.m_addMissingStrings = new System.Windows.Forms.Button();
			this.m_assureFocus = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_list
			// 
			this.m_list.AllowColumnReorder = true;
			this.m_list.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.m_id,
																					 this.m_refCount});
			this.m_list.ContextMenu = this.m_contextMenuList;
			this.m_list.DoubleClickActivation = true;
			this.m_list.FullRowSelect = true;
			this.m_list.GridLines = true;
			this.m_list.HideSelection = false;
			this.m_list.Location = new System.Drawing.Point(8, 96);
			this.m_list.Name = "m_list";
			this.m_list.Size = new System.Drawing.Size(806, 456);
			this.m_list.TabIndex = 0;
			this.m_list.UseCompatibleStateImageBehavior = false;
			this.m_list.View = System.Windows.Forms.View.Details;
			this.m_list.SubItemClicked += new ListViewEx.SubItemEventHandler(this.OnListSubItemClicked);
			this.m_list.VisibleChanged += new System.EventHandler(this.OnVisibleChanged);
			this.m_list.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnListColumnClick);
			this.m_list.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnListMouseDown);
			this.m_list.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnListKeyDown);
			this.m_list.SubItemEndEditing += new ListViewEx.SubItemEndEditingEventHandler(this.OnListItemEndEditing);
			// 
			// m_id
			// 
			this.m_id.Text = "ID";
			this.m_id.Width = 186;
			// 
			// m_refCount
			// 
			this.m_refCount.Text = "RefCount";
			// 
			// m_contextMenuList
			// 
			this.m_contextMenuList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                               this.m_miAddString,
                                                                                               this.m_miRemoveString,
                                                                                               this.menuItem5,
                                                                                               this.m_miAddLanguage,
                                                                                               this.m_miRemoveLanguage});
			// 
			// m_miAddString
			// 
			this.m_miAddString.Index = 0;
			this.m_miAddString.Text = "Add String";
			this.m_miAddString.Click += new System.EventHandler(this.m_miAddString_Click);
			// 
			// m_miRemoveString
			// 
			this.m_miRemoveString.Index = 1;
			this.m_miRemoveString.Text = "Remove String";
			this.m_miRemoveString.Click += new System.EventHandler(this.m_miRemoveString_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 2;
			this.menuItem5.Text = "-";
			// 
			// m_miAddLanguage
			// 
			this.m_miAddLanguage.Index = 3;
			this.m_miAddLanguage.Text = "Add Language";
			this.m_miAddLanguage.Click += new System.EventHandler(this.m_miAddLanguage_Click);
			// 
			// m_miRemoveLanguage
			// 
			this.m_miRemoveLanguage.Index = 4;
			this.m_miRemoveLanguage.Text = "Remove Language";
			this.m_miRemoveLanguage.Click += new System.EventHandler(this.m_miRemoveLanguage_Click);
			// 
			// m_editItem
			// 
			this.m_editItem.Location = new System.Drawing.Point(296, 328);
			this.m_editItem.Name = "m_editItem";
			this.m_editItem.Size = new System.Drawing.Size(100, 20);
			this.m_editItem.TabIndex = 1;
			this.m_editItem.Text = "<item editor>";
			this.m_editItem.Visible = false;
			// 
			// m_language
			// 
			this.m_language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_language.Location = new System.Drawing.Point(112, 10);
			this.m_language.Name = "m_language";
			this.m_language.Size = new System.Drawing.Size(194, 21);
			this.m_language.TabIndex = 2;
			this.m_language.SelectedIndexChanged += new System.EventHandler(this.OnLanguageSelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Current Language:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_refresh
			// 
			this.m_refresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_refresh.Location = new System.Drawing.Point(456, 56);
			this.m_refresh.Name = "m_refresh";
			this.m_refresh.Size = new System.Drawing.Size(64, 24);
			this.m_refresh.TabIndex = 4;
			this.m_refresh.Text = "Refresh";
			this.m_refresh.Click += new System.EventHandler(this.OnRefresh);
			// 
			// m_stats
			// 
			this.m_stats.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_stats.Location = new System.Drawing.Point(8, 560);
			this.m_stats.Name = "m_stats";
			this.m_stats.Size = new System.Drawing.Size(814, 16);
			this.m_stats.TabIndex = 5;
			this.m_stats.Text = "0 IDs - 0 Strings - 0 Languages";
			this.m_stats.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_filterUnusedStrings
			// 
			this.m_filterUnusedStrings.Checked = true;
			this.m_filterUnusedStrings.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_filterUnusedStrings.Location = new System.Drawing.Point(8, 16);
			this.m_filterUnusedStrings.Name = "m_filterUnusedStrings";
			this.m_filterUnusedStrings.Size = new System.Drawing.Size(128, 24);
			this.m_filterUnusedStrings.TabIndex = 6;
			this.m_filterUnusedStrings.Text = "hide unused strings";
			this.m_filterUnusedStrings.Click += new System.EventHandler(this.OnFilterUnusedStrings);
			// 
			// m_save
			// 
			this.m_save.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_save.Location = new System.Drawing.Point(240, 16);
			this.m_save.Name = "m_save";
			this.m_save.Size = new System.Drawing.Size(40, 24);
			this.m_save.TabIndex = 4;
			this.m_save.Text = "Save";
			this.m_save.Click += new System.EventHandler(this.OnExport);
			// 
			// m_load
			// 
			this.m_load.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_load.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_load.Location = new System.Drawing.Point(192, 16);
			this.m_load.Name = "m_load";
			this.m_load.Size = new System.Drawing.Size(40, 24);
			this.m_load.TabIndex = 4;
			this.m_load.Text = "Load";
			this.m_load.Click += new System.EventHandler(this.OnImport);
			// 
			// m_importCSV
			// 
			this.m_importCSV.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_importCSV.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_importCSV.Location = new System.Drawing.Point(8, 16);
			this.m_importCSV.Name = "m_importCSV";
			this.m_importCSV.Size = new System.Drawing.Size(80, 24);
			this.m_importCSV.TabIndex = 4;
			this.m_importCSV.Text = "Import CSV";
			this.m_importCSV.Click += new System.EventHandler(this.OnImportCSV);
			// 
			// m_exportCSV
			// 
			this.m_exportCSV.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_exportCSV.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_exportCSV.Location = new System.Drawing.Point(96, 16);
			this.m_exportCSV.Name = "m_exportCSV";
			this.m_exportCSV.Size = new System.Drawing.Size(80, 24);
			this.m_exportCSV.TabIndex = 4;
			this.m_exportCSV.Text = "Export CSV";
			this.m_exportCSV.Click += new System.EventHandler(this.OnExportCSV);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.m_textFilter);
			this.groupBox1.Controls.Add(this.m_filterUnusedStrings);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(8, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(442, 48);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Filter";
			// 
			// m_textFilter
			// 
			this.m_textFilter.Location = new System.Drawing.Point(192, 16);
			this.m_textFilter.Name = "m_textFilter";
			this.m_textFilter.Size = new System.Drawing.Size(234, 20);
			this.m_textFilter.TabIndex = 7;
			this.m_textFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTextFilterKeyDown);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(136, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "TextFilter:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.groupBox2.Controls.Add(this.m_exportCSV);
			this.groupBox2.Controls.Add(this.m_importCSV);
			this.groupBox2.Controls.Add(this.m_load);
			this.groupBox2.Controls.Add(this.m_save);
			this.groupBox2.Location = new System.Drawing.Point(526, 40);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(288, 48);
			this.groupBox2.TabIndex = 8;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "File I/O";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(312, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 23);
			this.label3.TabIndex = 3;
			this.label3.Text = "Current Revision:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_revision
			// 
			this.m_revision.Location = new System.Drawing.Point(408, 10);
			this.m_revision.Name = "m_revision";
			this.m_revision.Size = new System.Drawing.Size(61, 20);
			this.m_revision.TabIndex = 9;
			this.m_revision.Text = "0";
			this.m_revision.TextChanged += new System.EventHandler(this.OnRevisionTextChanged);
			// 
			// m_cloneSelectedID
			// 
			this.m_cloneSelectedID.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_cloneSelectedID.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_cloneSelectedID.Location = new System.Drawing.Point(700, 8);
			this.m_cloneSelectedID.Name = "m_cloneSelectedID";
			this.m_cloneSelectedID.Size = new System.Drawing.Size(114, 24);
			this.m_cloneSelectedID.TabIndex = 4;
			this.m_cloneSelectedID.Text = "Clone Selected ID";
			this.m_cloneSelectedID.Click += new System.EventHandler(this.OnCloneSelectedID);
			// 
			// m_addMissingStrings
			// 
			this.m_addMissingStrings.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_addMissingStrings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_addMissingStrings.Location = new System.Drawing.Point(588, 8);
			this.m_addMissingStrings.Name = "m_addMissingStrings";
			this.m_addMissingStrings.Size = new System.Drawing.Size(106, 24);
			this.m_addMissingStrings.TabIndex = 4;
			this.m_addMissingStrings.Text = "Add missing strings";
			this.m_addMissingStrings.Click += new System.EventHandler(this.OnAddMissingStrings);
			// 
			// m_assureFocus
			// 
			this.m_assureFocus.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_assureFocus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_assureFocus.Location = new System.Drawing.Point(495, 8);
			this.m_assureFocus.Name = "m_assureFocus";
			this.m_assureFocus.Size = new System.Drawing.Size(87, 24);
			this.m_assureFocus.TabIndex = 10;
			this.m_assureFocus.Text = "Assure Focus";
			this.m_assureFocus.Click += new System.EventHandler(this.m_assureFocus_Click);
			// 
			// aCFormDialogLocAdmin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(822, 582);
			this.Controls.Add(this.m_assureFocus);
			this.Controls.Add(this.m_revision);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.m_stats);
			this.Controls.Add(this.m_refresh);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_language);
			this.Controls.Add(this.m_editItem);
			this.Controls.Add(this.m_list);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.m_cloneSelectedID);
			this.Controls.Add(this.m_addMissingStrings);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "aCFormDialogLocAdmin";
			this.Text = "String Table";
			this.Load += new System.EventHandler(this.OnLoad);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClose);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// The unsafe handlers pass this pointer on to eCLocAdmin and EditorGlobals calls.
		/// </summary>
		public unsafe eCLocAdmin* GetLocAdmin()
		{
			return EditorGlobals.GetLocAdmin();
		}

		/// <summary>
		/// Maps an x offset to a column index by summing widths left to right; with widths 186 and
		/// 60, x=200 gives 1. A boundary pixel goes to the left column, and past the last column it
		/// returns -1.
		/// </summary>
		public int GetSubItemIdx(int a_mouseX)
		{
			int pos = 0;
			// A negative x never satisfies a_mouseX >= pos, so it falls through to -1.
			for( int i=0; i<m_list.Columns.Count; i++ )
			{
				if( a_mouseX >= pos && a_mouseX <= m_list.Columns[i].Width + pos )
				{
					return i;
				}
				pos += m_list.Columns[i].Width;
			}
			return -1;
		}

		/// <summary>
		/// Resets mouse position and sort state; hides Control.Invalidate with "new", so it never
		/// repaints.
		/// </summary>
		public new void Invalidate()
		{
			m_mouseDownPos = new System.Drawing.Point(-1, -1);
			m_sortIdx = 0;
			m_bInvertSort = false;
		}

		public void AdjustColumns()
		{
			// Nothing to share out unless at least one language column exists.
			if( m_list.Columns.Count > 2 )
			{
				int i;

				// The first two columns (ID, RefCount) keep their width; the rest share what
				// remains minus 25 pixels. With list width 806 and two language columns,
				// (806-25-186-60)/2 = 267 each.
				int width = m_list.Width - 25;
				for( i=0; i<2; i++ )
				{
					width -= m_list.Columns[i].Width;
				}
				// Integer division drops the remainder. If ID and RefCount together exceed the
				// list width minus 25, the share goes negative and the comparison below keeps
				// every current width.
				width /= m_list.Columns.Count - 2;
				for( i=2; i<m_list.Columns.Count; i++ )
				{
					// Columns only grow here, never shrink below their current width.
					m_list.Columns[i].Width = (width > m_list.Columns[i].Width) ? width : m_list.Columns[i].Width;
				}
			}
		}

		/// <summary>
		/// Other editor forms show strings from this table, so they are refreshed after it changes.
		/// </summary>
		public void DoStringTableChanged()
		{
			((aCFormMainApp)EditorGlobals.GetEditorMainApp().FormMainApp).FormInfo.SetDialogFromInfo();
			((aCFormMainApp)EditorGlobals.GetEditorMainApp().FormMainApp).FormQuest.SetDialogFromQuest();
			((aCFormMainApp)EditorGlobals.GetEditorMainApp().FormMainApp).FormInfoList.RefreshList();
			((aCFormMainApp)EditorGlobals.GetEditorMainApp().FormMainApp).FormQuestList.RefreshList();
		}

		private void OnListSubItemClicked(object sender, ListViewEx.SubItemEventArgs e)
		{
			// Events from any other sender are ignored.
			ListViewEx.ListViewEx listView = sender as ListViewEx.ListViewEx;
			if( null != listView )
			{
				// Column 1 is RefCount, which is derived and so never opened for editing.
				if( e.SubItem != 1 )
				{
					// The edited text comes back through the SubItemEndEditing handler wired in
					// InitializeComponent.
					listView.StartEditing(m_editItem, e.Item, e.SubItem);
				}
			}
		}

		private void OnListMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_mouseDownPos.X = e.X;
			m_mouseDownPos.Y = e.Y;
		}

		private void OnListKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch( e.KeyCode )
			{
				case System.Windows.Forms.Keys.Delete:
					// Passes null EventArgs, so these handlers must not read e.
					this.m_miRemoveString_Click(sender, null);
					break;
				// Keys.Add is the numeric keypad plus, not the plus on the main key row.
				case System.Windows.Forms.Keys.Add:
					this.m_miAddString_Click(sender, null);
					break;
			}
		}

		/// <summary>
		/// Closing is cancelled and the form only hidden, so one instance is reused; the table is
		/// committed on every close.
		/// </summary>
		private unsafe void OnClose(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling keeps the form object and its controls alive, so showing it again reuses
			// them.
			e.Cancel = true;
			Visible = false;
			// Runs on every close, whether or not anything was edited.
			EditorGlobals.CommitLocAdmin(EditorGlobals.GetLocAdmin());
		}

		private void OnLoad(object sender, System.EventArgs e)
		{

		}

		private void OnVisibleChanged(object sender, System.EventArgs e)
		{
			// Attached to the list's VisibleChanged but tests the form's Visible. Hiding the form
			// therefore does not rebuild the list; showing it does.
			if( Visible )
				Init();
		}

		private void OnRefresh(object sender, System.EventArgs e)
		{
			Init();
		}

		private unsafe void OnRemoveUnusedIDs(object sender, System.EventArgs e)
		{
			EditorGlobals.RemoveUnusedIDs(GetLocAdmin());
			// The list is rebuilt after the table changes so rows and counts match it.
			Init();
		}

		private unsafe void OnRemoveDuplicatedIDs(object sender, System.EventArgs e)
		{
			EditorGlobals.RemoveDuplicatedIDs(GetLocAdmin());
			Init();
		}

		private void OnFilterUnusedStrings(object sender, System.EventArgs e)
		{
			// CheckBox raises Click after toggling Checked, so Init sees the new state.
			Init();
		}

		/// <summary>
		/// Bound to the Save button. It writes the current table and leaves the list and other
		/// forms untouched; cancelling the dialog does nothing.
		/// </summary>
		private unsafe void OnExport(object sender, System.EventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = "String tables (*.xml)|*.xml|All files (*.*)|*.*";
			if( dialog.ShowDialog(this) == DialogResult.OK )
				eCLocAdmin.Save(GetLocAdmin(), dialog.FileName);
		}

		private unsafe void OnImport(object sender, System.EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "String tables (*.xml)|*.xml|All files (*.*)|*.*";
			if( dialog.ShowDialog(this) == DialogResult.OK )
			{
				// The table is loaded into the same instance, so the list is rebuilt first and the
				// other editor forms are refreshed after it.
				eCLocAdmin.Load(GetLocAdmin(), dialog.FileName);
				Init();
				DoStringTableChanged();
			}
		}

		private void OnListColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Clicking the same column twice flips the direction; a new column keeps the current
			// direction.
			if( m_sortIdx == e.Column )
				m_bInvertSort = !m_bInvertSort;
			else
				m_sortIdx = e.Column;
			Init();
		}

		private void OnTextFilterKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Typing alone never re-filters; only Return applies the text.
			if( e.KeyCode == System.Windows.Forms.Keys.Return )
			{
				Init();
			}
		}
	}
}
