/*
 * Manages a list of image groups and compiles them, with a toolbar on top, a list of groups on the
 * left, a property grid for the selected group on the right, and a status bar with a progress bar.
 * Every toolbar button works through one GUIImageGroupContext, which is created in Create and
 * holds the group list and its Modified flag. Each list row keeps its group in Tag, which links
 * the view, the property grid and the context. Populate rebuilds the whole view after New or Open
 * succeeds, while add, delete and property edits patch single rows. After each action
 * UpdateControls re-derives the toolbar state, and OnCompile shows compile progress counts in the
 * status bar.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using Crownwood.Magic.Docking;
using Genome;

namespace Genome
{
	/// <summary>
	/// Summary description for aCFormGUIToolboxPreview.
	/// </summary>
	public partial class aCFormGUIToolboxPreview : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel m_pPanelTop;
		private System.Windows.Forms.Panel m_pPanelBottom;
		private System.Windows.Forms.StatusStrip m_pStatusStrip;
		private System.Windows.Forms.ToolStripStatusLabel m_pToolStripStatusLabel;
		private System.Windows.Forms.ToolStripProgressBar m_pToolStripProgressBar;
		private System.Windows.Forms.Splitter m_pSplitterBottom;
		private System.Windows.Forms.Panel m_pPanelBottomLeft;
		private System.Windows.Forms.Panel m_pPanelBottomRight;
		private System.Windows.Forms.PropertyGrid m_pPropertyGridImageGroup;
		private System.Windows.Forms.ListView m_pListViewImageGroups;
		private System.Windows.Forms.ToolStrip m_pToolStrip;
		private System.Windows.Forms.ToolStripButton m_pToolStripButtonNewList;
		private System.Windows.Forms.ToolStripButton m_pToolStripButtonSaveList;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton m_pToolStripButtonSaveListAs;
		private System.Windows.Forms.ToolStripButton m_pToolStripButtonAddGroup;
		private System.Windows.Forms.ToolStripButton m_pToolStripButtonDeleteGroup;
		private System.Windows.Forms.ToolStripButton m_pToolStripButtonOpenList;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton m_pToolStripButtonCompileGroup;
		private System.Windows.Forms.ToolStripButton m_pToolStripButtonCompileList;
		private System.Windows.Forms.ColumnHeader m_pColumnHeaderGroupName;
		private System.Windows.Forms.ColumnHeader m_pColumnHeaderGroupPath;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		//
		// Interface Data
		//

		private Content		m_pDockingContent;
		private aCFormGUIEditor		m_pGUIEditor;
		/// <summary>
		/// Shared by every toolbar handler and by UpdateControls; it is set only in Create and
		/// nulled by _Invalidate, and it has no public setter.
		/// </summary>
		private GUIImageGroupContext	m_pImageGroupContext;


		//
		// Code Model: Construction / destruction
		//

		public aCFormGUIToolboxPreview()
		{
			// _Invalidate runs before InitializeComponent so every reference field starts null;
			// Create then builds the image group context, so ImageGroupContext is never null after
			// construction.
			this._Invalidate(); // Init

			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();

			//
			// Enhanced initialisation and creation
			//

			this.Create();
		}

		//
		// Construction/Destruction
		//

		public bool Create()
		{
			//
			// One-time object creation
			//

			components = new System.ComponentModel.Container();
			// The view is not filled here; rows appear only after New or Open returns true and
			// Populate runs, or after Add Group.
			m_pImageGroupContext = new GUIImageGroupContext();

			//
			// Success
			//

			return true;
		}

		public void Destroy()
		{
			//
			// Close any open window
			//

			this.Close();

			//
			// Now invalidate the object data
			//

			this._Invalidate();
		}

		/// <summary>
		/// Only drops references; Destroy calls it after Close, and once it has run, UpdateControls
		/// and the toolbar handlers would dereference a null ImageGroupContext.
		/// </summary>
		public void _Invalidate()
		{
			//
			// Initialise local member data
			//

			m_pDockingContent					= null;
			m_pGUIEditor						= null;
			m_pImageGroupContext				= null;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aCFormGUIToolboxPreview));
			this.m_pPanelTop = new System.Windows.Forms.Panel();
			this.m_pToolStrip = new System.Windows.Forms.ToolStrip();
			this.m_pToolStripButtonNewList = new System.Windows.Forms.ToolStripButton();
			this.m_pToolStripButtonOpenList = new System.Windows.Forms.ToolStripButton();
			this.m_pToolStripButtonSaveList = new System.Windows.Forms.ToolStripButton();
			this.m_pToolStripButtonSaveListAs = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.m_pToolStripButtonAddGroup = new System.Windows.Forms.ToolStripButton();
			this.m_pToolStripButtonDeleteGroup = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.m_pToolStripButtonCompileGroup = new System.Windows.Forms.ToolStripButton();
			this.m_pToolStripButtonCompileList = new System.Windows.Forms.ToolStripButton();
			this.m_pPanelBottom = new System.Windows.Forms.Panel();
			this.m_pPanelBottomRight = new System.Windows.Forms.Panel();
			this.m_pPropertyGridImageGroup = new System.Windows.Forms.PropertyGrid();
			this.m_pSplitterBottom = new System.Windows.Forms.Splitter();
			this.m_pPanelBottomLeft = new System.Windows.Forms.Panel();
			this.m_pListViewImageGroups = new System.Windows.Forms.ListView();
			this.m_pColumnHeaderGroupName = new System.Windows.Forms.ColumnHeader();
			this.m_pColumnHeaderGroupPath = new System.Windows.Forms.ColumnHeader();
			this.m_pStatusStrip = new System.Windows.Forms.StatusStrip();
			this.m_pToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.m_pToolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.m_pPanelTop.SuspendLayout();
			this.m_pToolStrip.SuspendLayout();
			this.m_pPanelBottom.SuspendLayout();
			this.m_pPanelBottomRight.SuspendLayout();
			this.m_pPanelBottomLeft.SuspendLayout();
			this.m_pStatusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_pPanelTop
			// 
			this.m_pPanelTop.Controls.Add(this.m_pToolStrip);
			this.m_pPanelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_pPanelTop.Location = new System.Drawing.Point(0, 0);
			this.m_pPanelTop.Name = "m_pPanelTop";
			this.m_pPanelTop.Size = new System.Drawing.Size(577, 27);
			this.m_pPanelTop.TabIndex = 1;
			// 
			// m_pToolStrip
			// 
			this.m_pToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_pToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_pToolStripButtonNewList,
            this.m_pToolStripButtonOpenList,
            this.m_pToolStripButtonSaveList,
            this.m_pToolStripButtonSaveListAs,
            this.toolStripSeparator1,
            this.m_pToolStripButtonAddGroup,
            this.m_pToolStripButtonDeleteGroup,
            this.toolStripSeparator2,
            this.m_pToolStripButtonCompileGroup,
            this.m_pToolStripButtonCompileList});
			this.m_pToolStrip.Location = new System.Drawing.Point(0, 0);
			this.m_pToolStrip.Name = "m_pToolStrip";
			this.m_pToolStrip.Size = new System.Drawing.Size(577, 25);
			this.m_pToolStrip.TabIndex = 0;
			this.m_pToolStrip.Text = "m_pToolStripMain";
			// 
			// m_pToolStripButtonNewList
			// 
			this.m_pToolStripButtonNewList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_pToolStripButtonNewList.Image = ((System.Drawing.Image)(resources.GetObject("m_pToolStripButtonNewList.Image")));
			this.m_pToolStripButtonNewList.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_pToolStripButtonNewList.Name = "m_pToolStripButtonNewList";
			this.m_pToolStripButtonNewList.Size = new System.Drawing.Size(23, 22);
			this.m_pToolStripButtonNewList.Text = "New List";
			this.m_pToolStripButtonNewList.Click += new System.EventHandler(this.m_pToolStripButtonNewList_Click);
			// 
			// m_pToolStripButtonOpenList
			// 
			this.m_pToolStripButtonOpenList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_pToolStripButtonOpenList.Image = ((System.Drawing.Image)(resources.GetObject("m_pToolStripButtonOpenList.Image")));
			this.m_pToolStripButtonOpenList.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_pToolStripButtonOpenList.Name = "m_pToolStripButtonOpenList";
			this.m_pToolStripButtonOpenList.Size = new System.Drawing.Size(23, 22);
			this.m_pToolStripButtonOpenList.Text = "Open List";
			this.m_pToolStripButtonOpenList.Click += new System.EventHandler(this.m_pToolStripButtonOpenList_Click);
			// 
			// m_pToolStripButtonSaveList
			// 
			this.m_pToolStripButtonSaveList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_pToolStripButtonSaveList.Image = ((System.Drawing.Image)(resources.GetObject("m_pToolStripButtonSaveList.Image")));
			this.m_pToolStripButtonSaveList.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_pToolStripButtonSaveList.Name = "m_pToolStripButtonSaveList";
			this.m_pToolStripButtonSaveList.Size = new System.Drawing.Size(23, 22);
			this.m_pToolStripButtonSaveList.Text = "Save List";
			this.m_pToolStripButtonSaveList.Click += new System.EventHandler(this.m_pToolStripButtonSaveList_Click);
			// 
			// m_pToolStripButtonSaveListAs
			// 
			this.m_pToolStripButtonSaveListAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_pToolStripButtonSaveListAs.Image = ((System.Drawing.Image)(resources.GetObject("m_pToolStripButtonSaveListAs.Image")));
			this.m_pToolStripButtonSaveListAs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_pToolStripButtonSaveListAs.Name = "m_pToolStripButtonSaveListAs";
			this.m_pToolStripButtonSaveListAs.Size = new System.Drawing.Size(23, 22);
			this.m_pToolStripButtonSaveListAs.Text = "Save List As";
			this.m_pToolStripButtonSaveListAs.Click += new System.EventHandler(this.m_pToolStripButtonSaveListAs_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// m_pToolStripButtonAddGroup
			// 
			this.m_pToolStripButtonAddGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_pToolStripButtonAddGroup.Image = ((System.Drawing.Image)(resources.GetObject("m_pToolStripButtonAddGroup.Image")));
			this.m_pToolStripButtonAddGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_pToolStripButtonAddGroup.Name = "m_pToolStripButtonAddGroup";
			this.m_pToolStripButtonAddGroup.Size = new System.Drawing.Size(23, 22);
			this.m_pToolStripButtonAddGroup.Text = "Add Group";
			this.m_pToolStripButtonAddGroup.Click += new System.EventHandler(this.m_pToolStripButtonAddGroup_Click);
			// 
			// m_pToolStripButtonDeleteGroup
			// 
			this.m_pToolStripButtonDeleteGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_pToolStripButtonDeleteGroup.Image = ((System.Drawing.Image)(resources.GetObject("m_pToolStripButtonDeleteGroup.Image")));
			this.m_pToolStripButtonDeleteGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_pToolStripButtonDeleteGroup.Name = "m_pToolStripButtonDeleteGroup";
			this.m_pToolStripButtonDeleteGroup.Size = new System.Drawing.Size(23, 22);
			this.m_pToolStripButtonDeleteGroup.Text = "Delete Group";
			this.m_pToolStripButtonDeleteGroup.Click += new System.EventHandler(this.m_pToolStripButtonDeleteGroup_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// m_pToolStripButtonCompileGroup
			// 
			this.m_pToolStripButtonCompileGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_pToolStripButtonCompileGroup.Image = ((System.Drawing.Image)(resources.GetObject("m_pToolStripButtonCompileGroup.Image")));
			this.m_pToolStripButtonCompileGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_pToolStripButtonCompileGroup.Name = "m_pToolStripButtonCompileGroup";
			this.m_pToolStripButtonCompileGroup.Size = new System.Drawing.Size(23, 22);
			this.m_pToolStripButtonCompileGroup.Text = "Compile Group";
			this.m_pToolStripButtonCompileGroup.Click += new System.EventHandler(this.m_pToolStripButtonCompileGroup_Click);
			// 
			// m_pToolStripButtonCompileList
			// 
			this.m_pToolStripButtonCompileList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_pToolStripButtonCompileList.Image = ((System.Drawing.Image)(resources.GetObject("m_pToolStripButtonCompileList.Image")));
			this.m_pToolStripButtonCompileList.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_pToolStripButtonCompileList.Name = "m_pToolStripButtonCompileList";
			this.m_pToolStripButtonCompileList.Size = new System.Drawing.Size(23, 22);
			this.m_pToolStripButtonCompileList.Text = "Compile List";
			this.m_pToolStripButtonCompileList.Click += new System.EventHandler(this.m_pToolStripButtonCompileList_Click);
			// 
			// m_pPanelBottom
			// 
			this.m_pPanelBottom.Controls.Add(this.m_pPanelBottomRight);
			this.m_pPanelBottom.Controls.Add(this.m_pSplitterBottom);
			this.m_pPanelBottom.Controls.Add(this.m_pPanelBottomLeft);
			this.m_pPanelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pPanelBottom.Location = new System.Drawing.Point(0, 27);
			this.m_pPanelBottom.Name = "m_pPanelBottom";
			this.m_pPanelBottom.Size = new System.Drawing.Size(577, 526);
			this.m_pPanelBottom.TabIndex = 2;
			// 
			// m_pPanelBottomRight
			// 
			this.m_pPanelBottomRight.Controls.Add(this.m_pPropertyGridImageGroup);
			this.m_pPanelBottomRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pPanelBottomRight.Location = new System.Drawing.Point(312, 0);
			this.m_pPanelBottomRight.Name = "m_pPanelBottomRight";
			this.m_pPanelBottomRight.Size = new System.Drawing.Size(265, 526);
			this.m_pPanelBottomRight.TabIndex = 2;
			// 
			// m_pPropertyGridImageGroup
			// 
			this.m_pPropertyGridImageGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pPropertyGridImageGroup.Location = new System.Drawing.Point(0, 0);
			this.m_pPropertyGridImageGroup.Name = "m_pPropertyGridImageGroup";
			this.m_pPropertyGridImageGroup.Size = new System.Drawing.Size(265, 526);
			this.m_pPropertyGridImageGroup.TabIndex = 0;
			this.m_pPropertyGridImageGroup.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.m_pPropertyGridImageGroup_PropertyValueChanged);
			// 
			// m_pSplitterBottom
			// 
			this.m_pSplitterBottom.Location = new System.Drawing.Point(309, 0);
			this.m_pSplitterBottom.Name = "m_pSplitterBottom";
			this.m_pSplitterBottom.Size = new System.Drawing.Size(3, 526);
			this.m_pSplitterBottom.TabIndex = 1;
			this.m_pSplitterBottom.TabStop = false;
			// 
			// m_pPanelBottomLeft
			// 
			this.m_pPanelBottomLeft.Controls.Add(this.m_pListViewImageGroups);
			this.m_pPanelBottomLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_pPanelBottomLeft.Location = new System.Drawing.Point(0, 0);
			this.m_pPanelBottomLeft.Name = "m_pPanelBottomLeft";
			this.m_pPanelBottomLeft.Size = new System.Drawing.Size(309, 526);
			this.m_pPanelBottomLeft.TabIndex = 0;
			// 
			// m_pListViewImageGroups
			// 
			this.m_pListViewImageGroups.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_pColumnHeaderGroupName,
            this.m_pColumnHeaderGroupPath});
			this.m_pListViewImageGroups.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pListViewImageGroups.FullRowSelect = true;
			this.m_pListViewImageGroups.GridLines = true;
			this.m_pListViewImageGroups.Location = new System.Drawing.Point(0, 0);
			this.m_pListViewImageGroups.MultiSelect = false;
			this.m_pListViewImageGroups.Name = "m_pListViewImageGroups";
			this.m_pListViewImageGroups.Size = new System.Drawing.Size(309, 526);
			this.m_pListViewImageGroups.TabIndex = 0;
			this.m_pListViewImageGroups.UseCompatibleStateImageBehavior = false;
			this.m_pListViewImageGroups.View = System.Windows.Forms.View.Details;
			this.m_pListViewImageGroups.SelectedIndexChanged += new System.EventHandler(this.m_pListViewImageGroups_SelectedIndexChanged);
			// 
			// m_pColumnHeaderGroupName
			// 
			this.m_pColumnHeaderGroupName.Text = "Name";
			this.m_pColumnHeaderGroupName.Width = 76;
			// 
			// m_pColumnHeaderGroupPath
			// 
			this.m_pColumnHeaderGroupPath.Text = "Path";
			this.m_pColumnHeaderGroupPath.Width = 220;
			// 
			// m_pStatusStrip
			// 
			this.m_pStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_pToolStripStatusLabel,
            this.m_pToolStripProgressBar});
			this.m_pStatusStrip.Location = new System.Drawing.Point(0, 531);
			this.m_pStatusStrip.Name = "m_pStatusStrip";
			this.m_pStatusStrip.Size = new System.Drawing.Size(577, 22);
			this.m_pStatusStrip.TabIndex = 3;
			this.m_pStatusStrip.Text = "statusStrip1";
			// 
			// m_pToolStripStatusLabel
			// 
			this.m_pToolStripStatusLabel.AutoSize = false;
			this.m_pToolStripStatusLabel.Name = "m_pToolStripStatusLabel";
			this.m_pToolStripStatusLabel.Size = new System.Drawing.Size(360, 17);
			this.m_pToolStripStatusLabel.Spring = true;
			this.m_pToolStripStatusLabel.Text = "Ready";
			this.m_pToolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_pToolStripProgressBar
			// 
			this.m_pToolStripProgressBar.Name = "m_pToolStripProgressBar";
			this.m_pToolStripProgressBar.Size = new System.Drawing.Size(200, 16);
			// 
			// aCFormGUIToolboxPreview
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(577, 553);
			this.Controls.Add(this.m_pStatusStrip);
			this.Controls.Add(this.m_pPanelBottom);
			this.Controls.Add(this.m_pPanelTop);
			this.Name = "aCFormGUIToolboxPreview";
			this.Text = "GUI Image Compiler";
			this.Load += new System.EventHandler(this.aCFormGUIToolboxPreview_Load);
			this.m_pPanelTop.ResumeLayout(false);
			this.m_pPanelTop.PerformLayout();
			this.m_pToolStrip.ResumeLayout(false);
			this.m_pToolStrip.PerformLayout();
			this.m_pPanelBottom.ResumeLayout(false);
			this.m_pPanelBottomRight.ResumeLayout(false);
			this.m_pPanelBottomLeft.ResumeLayout(false);
			this.m_pStatusStrip.ResumeLayout(false);
			this.m_pStatusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is assigned in Create, not in InitializeComponent, so the null check
			// covers a form disposed before Create has run.
			if( disposing )
			{
				// Destroy any components we have created here first then signal the
				// system-one to dispose of its resources.
				if( components != null )
					components.Dispose();
			}

			base.Dispose( disposing );
		}


		//
		// Interface: Properties
		//

		public Content DockContent
		{
			get
			{
				return m_pDockingContent;
			}

			set
			{
				m_pDockingContent = value;
			}
		}

		public aCFormGUIEditor GUIEditor
		{
			get
			{
				return m_pGUIEditor;
			}

			set
			{
				m_pGUIEditor = value;
			}
		}

		/// <summary>
		/// Read-only, so the context can be replaced only by Create.
		/// </summary>
		public GUIImageGroupContext ImageGroupContext
		{
			get
			{
				return m_pImageGroupContext;
			}
		}

		/// <summary>
		/// Null after _Invalidate; Populate checks for this and leaves the view empty.
		/// </summary>
		public GUIImageGroupList ImageGroupList
		{
			get
			{
				if( this.ImageGroupContext != null )
				{
					return this.ImageGroupContext.ImageGroupList;
				}

				return null;
			}
		}

		//
		// Interface: Operations
		//

		protected void Populate()
		{
			// Clear everything
			m_pPropertyGridImageGroup.SelectedObject	= null;
			// The grid is cleared before the items so it never shows a group whose row was just
			// removed.
			m_pListViewImageGroups.Items.Clear();

			// List
			GUIImageGroupList	pList	= this.ImageGroupList;
			if( null != pList )
			{                
				int	iCount	= pList.Count;
				// Each group is appended with index -1, so row order follows list order.
				for( int	i	= 0; i < iCount; ++i )
				{
					// Obtain entry
					GUIImageGroup	pImageGroup	= pList[i] as GUIImageGroup;
					// Entries that are not GUIImageGroup are skipped, so the view can hold fewer
					// rows than the list count.
					if( null != pImageGroup )
					{
						// Insert
						this.InsertGroup( -1, pImageGroup );
					}
				}
			}

			// Update toolbar availability etc.
			this.UpdateControls();
		}

		/// <summary>
		/// Save is enabled only while the context reports Modified, and Delete Group and Compile
		/// Group need a selected row; New, Open, Save As, Add Group and Compile List are never
		/// disabled here.
		/// </summary>
		protected void UpdateControls()
		{
			// Update Toolbar availability
			m_pToolStripButtonSaveList.Enabled					= this.ImageGroupContext.Modified;

			// Selection drives two of the three states, which is why the selection-change handler
			// calls this method.
			GUIImageGroup	pGroup	= this.GetSelectedGroup();
			m_pToolStripButtonDeleteGroup.Enabled				= null != pGroup;
			m_pToolStripButtonCompileGroup.Enabled				= null != pGroup;
		}

		//
		// Interface: Helpers
		//

		protected GUIImageGroup GetSelectedGroup()
		{
			if( m_pListViewImageGroups.SelectedItems.Count > 0 )
			{
				// MultiSelect is off, so the first selected item is the only one.
				return m_pListViewImageGroups.SelectedItems[0].Tag as GUIImageGroup;
			}

			// Also reached right after a delete, when no row is selected.
			return null;
		}

		/// <summary>
		/// A negative index appends; otherwise the item goes in at that position. Returns the
		/// resolved index, e.g. -1 on a list of 3 gives 3.
		/// </summary>
		protected int InsertGroup( int a_iIndex, GUIImageGroup pGroup )
		{
			// Add new list entry
			ListViewItem	pListItem	= new ListViewItem();
			{
				// GetSelectedGroup and the property-change handler read the group back from Tag,
				// so each row must carry its group.
				pListItem.Tag		= pGroup;
				// The new item already holds the Name sub-item at index 0; inserting at 1 makes
				// the Path column exist so UpdateGroup can write SubItems[1] without an index
				// error.
				pListItem.SubItems.Insert( 1, new ListViewItem.ListViewSubItem() );	// 'Path'
			}

			// Insert item
			if( a_iIndex < 0 )
			{
				// Keep the item returned by Add or Insert so Index is read from the item actually
				// placed in the list.
				pListItem	= m_pListViewImageGroups.Items.Add( pListItem );
			}
			else
			{
				pListItem	= m_pListViewImageGroups.Items.Insert( a_iIndex, pListItem );
			}

			// Resolved index
			int	iIndex	= pListItem.Index;

			// Update to reflect any changes
			this.UpdateGroup( iIndex, pGroup );

			// Resolved index
			return iIndex;
		}

		/// <summary>
		/// Returns false and changes nothing when the index is outside 0..Count-1 or the group is
		/// null, so a stale index is ignored.
		/// </summary>
		protected bool UpdateGroup( int a_iIndex, GUIImageGroup pGroup )
		{
			// Check for not out of range
			if( a_iIndex >= 0 && a_iIndex < m_pListViewImageGroups.Items.Count )
			{
				// Obtain list item
				ListViewItem	pListItem	= m_pListViewImageGroups.Items[a_iIndex];

				// Supported
				if( null != pListItem && null != pGroup )
				{
					// Column 0 is Name and column 1 is Path, matching the two column headers in
					// order.
					for( int	i	= 0; i < 2; ++i )
					{
						switch( i )
						{
							// Name
							case 0:
							{
								// i is 0 in this case, so this writes the Name column.
								pListItem.SubItems[i].Text		= pGroup.Name;
								break;
							}

							// Path
							case 1:
							{
								pListItem.SubItems[1].Text		= pGroup.ImagePath;
								break;
							}
						}
					}

					// True only when both columns were written.
					return true;
				}
				// Reached when the row's Tag is not a GUIImageGroup, because the caller then
				// passes a null group.
				return false;
			}
			return false;
		}

		//
		// Event Handling
		//
		private void aCFormGUIToolboxPreview_Load(object sender, System.EventArgs e)
		{
		}

		private void m_pToolStripButtonNewList_Click(object sender, System.EventArgs e)
		{
			// The view is rebuilt only when New returns true, so a failed or cancelled New leaves
			// both the rows and the toolbar as they were.
			if( this.ImageGroupContext.New() )
			{
				this.Populate();
			}
		}

		private void m_pToolStripButtonOpenList_Click(object sender, System.EventArgs e)
		{
			if( this.ImageGroupContext.Open() )
			{
				this.Populate();
			}
		}

		private void m_pToolStripButtonSaveList_Click(object sender, System.EventArgs e)
		{
			// The result of Save is not checked; UpdateControls re-reads Modified, so the Save
			// button turns off once the context clears the flag.
			this.ImageGroupContext.Save();
			this.UpdateControls();
		}

		private void m_pToolStripButtonSaveListAs_Click(object sender, System.EventArgs e)
		{
			this.ImageGroupContext.SaveAs();
			this.UpdateControls();
		}

		private void m_pToolStripButtonAddGroup_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog	pDialog	= new FolderBrowserDialog();
			// The dialog is modal and owned by this form; on cancel nothing is added, but the
			// toolbar state is still refreshed.
			if( DialogResult.OK == pDialog.ShowDialog( this ) )
			{
				// Add to list and view, then select it
				int	iIndex	= this.InsertGroup( -1, this.ImageGroupContext.AddGroup( pDialog.SelectedPath ) );
				// Selecting the new row raises SelectedIndexChanged, which loads the group into
				// the property grid and updates the toolbar.
				m_pListViewImageGroups.Items[iIndex].Selected		= true;
			}

			this.UpdateControls();
		}

		private void m_pToolStripButtonDeleteGroup_Click(object sender, System.EventArgs e)
		{
			GUIImageGroup	pGroup	= this.GetSelectedGroup();
			if( null != pGroup )
			{
				// Delete from list
				if( this.ImageGroupContext.DeleteGroup( pGroup.Name ) )
				{
					// Remove from view
					m_pListViewImageGroups.Items.Remove( m_pListViewImageGroups.SelectedItems[0] );
				}
			}

			this.UpdateControls();
		}

		private void m_pToolStripButtonCompileGroup_Click(object sender, System.EventArgs e)
		{
			GUIImageGroup	pGroup	= this.GetSelectedGroup();
			if( null != pGroup )
			{
				// A single group is wrapped in a one-element array so it goes through the same
				// Compile call as the whole list; the form itself is passed as the second
				// argument.
				bool	bResult	= this.ImageGroupContext.Compile( new GUIImageGroup[] { pGroup }, this );
				// Only the label text changes; the progress bar keeps the last value OnCompile
				// set.
				m_pToolStripStatusLabel.Text						= bResult ? "Compiled" : "Compile failed: a group has no images";
			}
		}

		private void m_pToolStripButtonCompileList_Click(object sender, System.EventArgs e)
		{
			// Passes every entry of ImageGroupList to Compile in list order.
			bool	bResult	= this.ImageGroupContext.Compile( this.ImageGroupList.ToArray(), this );
			m_pToolStripStatusLabel.Text							= bResult ? "Compiled" : "Compile failed: a group has no images";
		}

		private void m_pListViewImageGroups_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GUIImageGroup	pGroup	= this.GetSelectedGroup();

			// A null group clears the grid, so no group is shown for editing while nothing is
			// selected.
			m_pPropertyGridImageGroup.SelectedObject				= pGroup;
			this.UpdateControls();
		}

		private void m_pPropertyGridImageGroup_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			// Only refreshes the row when exactly one item is selected; the list is still marked
			// modified even if none is.
			if( 1 == m_pListViewImageGroups.SelectedIndices.Count )
			{
				// Obtain selected list item/group
				int				iIndex	= m_pListViewImageGroups.SelectedIndices[0];
				// With exactly one row selected, SelectedIndices[0] and SelectedItems[0] refer to
				// the same row, so the index and the group match.
				GUIImageGroup	pGroup	= m_pListViewImageGroups.SelectedItems[0].Tag as GUIImageGroup;

				// Update list
				this.UpdateGroup( iIndex, pGroup );
			}

			// List has changed
			this.ImageGroupContext.SetModified();

			// Update controls
			this.UpdateControls();
		}

		/// <summary>
		/// Compiler progress (Module1.ReportImageCompileProgress): pass is the group, item the
		/// images packed so far.
		/// </summary>
		public void OnCompile( int a_iPass, int a_iPassCount, int a_iItem, int a_iItemCount )
		{
			// The pass number is shown starting at 1 and the item number as given, so pass 0 of 3
			// at item 5 of 10 reads "group 1 of 3: image 5 of 10".
			m_pToolStripStatusLabel.Text							= String.Format( "Compiling group {0} of {1}: image {2} of {3}", a_iPass + 1, a_iPassCount, a_iItem, a_iItemCount );
			// Maximum is set before Value so that Value stays in range; for example, if the
			// previous group had 4 images, setting Value to 5 first would throw because 5 is above
			// the old Maximum.
			m_pToolStripProgressBar.Maximum							= a_iItemCount;
			m_pToolStripProgressBar.Value							= a_iItem;
			// Refresh repaints the strip at once, so the progress shows even while the click
			// handler that started Compile is still running on the UI thread.
			m_pStatusStrip.Refresh();
		}
	}
}
