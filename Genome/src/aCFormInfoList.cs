/*
 * Shows the infos of the info manager singleton as a tree in a dockable form, and lets the user
 * filter, sort, add, remove, reorder, check out, regroup and validate them. Info nodes carry the
 * info pointer in Tag as a long, while folder nodes have a null Tag; RefreshList rebuilds the
 * folders from each info's path and is called on every filter, sort and reorder change. User
 * selections push the info into the main form's info form, and dropping a node on a folder
 * rewrites the paths of the infos under it through UpdateInfoPaths. Two node fields link the
 * events: a left mouse down picks the drag node that mouse move uses, and a right click, menu
 * popup or Delete sets the node that Remove, Check Out and Create Folder act on. Create ties the
 * list to world activation and Destroy unties it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Genome
{
	public partial class aCFormInfoList : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu m_contextMenu;
		private System.Windows.Forms.MenuItem m_miAdd;
		private System.Windows.Forms.TreeView m_treeView;
		private System.Windows.Forms.MenuItem m_miMoveUp;
		private System.Windows.Forms.MenuItem m_miMoveDown;
		private System.Windows.Forms.MenuItem m_miSep1;
		private System.Windows.Forms.ImageList m_ilTreeView;
		private System.Windows.Forms.MenuItem m_miCheckOut;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem m_miCreateFolder;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem m_miValidate;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.TextBox m_filter;
		private System.Windows.Forms.RadioButton m_sortNPC;
		private System.Windows.Forms.RadioButton m_sortQuest;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel m_panelFilter;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ComboBox m_cbFilter;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox m_invertFilter;
		private System.Windows.Forms.MenuItem m_miGameEvents;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem m_miRemove;
		/// <summary>
		/// Set and read through DockContent; this class only stores it and clears it in
		/// _Invalidate.
		/// </summary>
		protected Crownwood.Magic.Docking.Content			m_pDockingContent;
		/// <summary>
		/// Drag source picked by a left mouse down; it stays null for read-only nodes and empty
		/// space, and is cleared on mouse up and when a drag ends.
		/// </summary>
		protected TreeNode									m_pDragDropTreeNode;
		/// <summary>
		/// Node that the context menu or the Delete key acts on, taken from the right-click
		/// position, the popup position or the selection; null when no node was there.
		/// </summary>
		protected TreeNode									m_pContextMenuTreeNode;

		public aCFormInfoList()
		{
			//
			// Required for Windows Form Designer support
			//
			this._Invalidate();
			// The controls must exist before Create runs, because setting the filter kind there
			// fires OnFilterChanged and so RefreshList on the tree.
			InitializeComponent();
			this.Create();
		}

		/// <summary>
		/// The constructor already calls this, so a second call would add each world handler again
		/// and run each refresh twice.
		/// </summary>
		public bool Create()
		{
			aCFormMainApp pMainForm = aCApplication.MainForm;
			pMainForm.WorldActivateEvent += new WorldActivatedEventHandler(OnWorldActivate);
			pMainForm.WorldDeactivateEvent += new WorldDeactivatedEventHandler(OnWorldDeactivate);
			// Selecting the first filter kind here; OnFilterChanged refreshes when the kind changes.
			m_cbFilter.SelectedIndex = 0;
			// Always true; nothing here reports failure.
			return true;
		}

		/// <summary>
		/// Unhooks the world handlers before closing so that no world event reaches the closed
		/// form, then clears the node and docking references.
		/// </summary>
		public void Destroy()
		{
			aCFormMainApp pMainForm = aCApplication.MainForm;
			// A new delegate still removes the handler, because delegates compare equal by target
			// and method.
			pMainForm.WorldActivateEvent -= new WorldActivatedEventHandler(OnWorldActivate);
			pMainForm.WorldDeactivateEvent -= new WorldDeactivatedEventHandler(OnWorldDeactivate);
			this.Close();
			this._Invalidate();
		}

		public void _Invalidate()
		{
			m_pDockingContent				= null;
			m_pContextMenuTreeNode			= null;
			m_pDragDropTreeNode				= null;
		}

		#region Windows Controls
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(aCFormInfoList));
			this.m_contextMenu = new System.Windows.Forms.ContextMenu();
			this.m_miAdd = new System.Windows.Forms.MenuItem();
			this.m_miRemove = new System.Windows.Forms.MenuItem();
			this.m_miSep1 = new System.Windows.Forms.MenuItem();
			this.m_miMoveUp = new System.Windows.Forms.MenuItem();
			this.m_miMoveDown = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.m_miCheckOut = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.m_miCreateFolder = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.m_miValidate = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.m_miGameEvents = new System.Windows.Forms.MenuItem();
			this.m_treeView = new System.Windows.Forms.TreeView();
			this.m_ilTreeView = new System.Windows.Forms.ImageList(this.components);
			this.m_sortNPC = new System.Windows.Forms.RadioButton();
			this.m_sortQuest = new System.Windows.Forms.RadioButton();
			this.m_filter = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_panelFilter = new System.Windows.Forms.Panel();
			this.m_invertFilter = new System.Windows.Forms.CheckBox();
			this.m_cbFilter = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_panelFilter.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_contextMenu
			// 
			this.m_contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.m_miAdd,
																						  this.m_miRemove,
																						  this.m_miSep1,
																						  this.m_miMoveUp,
																						  this.m_miMoveDown,
																						  this.menuItem2,
																						  this.m_miCheckOut,
																						  this.menuItem3,
																						  this.m_miCreateFolder,
																						  this.menuItem4,
																						  this.m_miValidate,
																						  this.menuItem1,
																						  this.m_miGameEvents});
			this.m_contextMenu.Popup += new System.EventHandler(this.OnCMPopup);
			// 
			// m_miAdd
			// 
			this.m_miAdd.Index = 0;
			this.m_miAdd.Text = "Add";
			this.m_miAdd.Click += new System.EventHandler(this.OnMIAdd);
			// 
			// m_miRemove
			// 
			this.m_miRemove.Index = 1;
			this.m_miRemove.Text = "Remove";
			this.m_miRemove.Click += new System.EventHandler(this.OnMIRemove);
			// 
			// m_miSep1
			// 
			this.m_miSep1.Index = 2;
			this.m_miSep1.Text = "-";
			// 
			// m_miMoveUp
			// 
			this.m_miMoveUp.Index = 3;
			this.m_miMoveUp.Text = "Move Up";
			this.m_miMoveUp.Click += new System.EventHandler(this.OnMIMoveUp);
			// 
			// m_miMoveDown
			// 
			this.m_miMoveDown.Index = 4;
			this.m_miMoveDown.Text = "Move Down";
			this.m_miMoveDown.Click += new System.EventHandler(this.OnMIMoveDown);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 5;
			this.menuItem2.Text = "-";
			// 
			// m_miCheckOut
			// 
			this.m_miCheckOut.Index = 6;
			this.m_miCheckOut.Text = "Check Out";
			this.m_miCheckOut.Click += new System.EventHandler(this.OnMICheckOut);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 7;
			this.menuItem3.Text = "-";
			// 
			// m_miCreateFolder
			// 
			this.m_miCreateFolder.Index = 8;
			this.m_miCreateFolder.Text = "Create Folder";
			this.m_miCreateFolder.Click += new System.EventHandler(this.OnMICreateFolder);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 9;
			this.menuItem4.Text = "-";
			// 
			// m_miValidate
			// 
			this.m_miValidate.Index = 10;
			this.m_miValidate.Text = "Validate";
			this.m_miValidate.Click += new System.EventHandler(this.OnMIValidate);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 11;
			this.menuItem1.Text = "-";
			// 
			// m_miGameEvents
			// 
			this.m_miGameEvents.Index = 12;
			this.m_miGameEvents.Text = "Game Events...";
			this.m_miGameEvents.Click += new System.EventHandler(this.OnMIGameEvents);
			// 
			// m_treeView
			// 
			this.m_treeView.AllowDrop = true;
			this.m_treeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.m_treeView.ContextMenu = this.m_contextMenu;
			this.m_treeView.FullRowSelect = true;
			this.m_treeView.HideSelection = false;
			this.m_treeView.ImageIndex = 1;
			this.m_treeView.ImageList = this.m_ilTreeView;
			this.m_treeView.Location = new System.Drawing.Point(0, 24);
			this.m_treeView.Name = "m_treeView";
			this.m_treeView.SelectedImageIndex = 1;
			this.m_treeView.Size = new System.Drawing.Size(856, 472);
			this.m_treeView.TabIndex = 2;
			this.m_treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTVKeyDown);
			this.m_treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTVMouseDown);
			this.m_treeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnTVMouseUp);
			this.m_treeView.DragOver += new System.Windows.Forms.DragEventHandler(this.OnTVDragOver);
			this.m_treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnTVAfterSelect);
			this.m_treeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnTVBeforeSelect);
			this.m_treeView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnTVMouseMove);
			// 
			// m_ilTreeView
			// 
			this.m_ilTreeView.ImageSize = new System.Drawing.Size(16, 16);
			this.m_ilTreeView.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16) });
			this.m_ilTreeView.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// m_sortNPC
			// 
			this.m_sortNPC.Checked = true;
			this.m_sortNPC.Location = new System.Drawing.Point(34, 0);
			this.m_sortNPC.Name = "m_sortNPC";
			this.m_sortNPC.Size = new System.Drawing.Size(48, 24);
			this.m_sortNPC.TabIndex = 3;
			this.m_sortNPC.TabStop = true;
			this.m_sortNPC.Text = "NPC";
			this.m_sortNPC.Click += new System.EventHandler(this.OnSortChanged);
			// 
			// m_sortQuest
			// 
			this.m_sortQuest.Location = new System.Drawing.Point(82, 0);
			this.m_sortQuest.Name = "m_sortQuest";
			this.m_sortQuest.Size = new System.Drawing.Size(56, 24);
			this.m_sortQuest.TabIndex = 3;
			this.m_sortQuest.Text = "Quest";
			this.m_sortQuest.Click += new System.EventHandler(this.OnSortChanged);
			// 
			// m_filter
			// 
			this.m_filter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_filter.Location = new System.Drawing.Point(0, 28);
			this.m_filter.Name = "m_filter";
			this.m_filter.Size = new System.Drawing.Size(856, 20);
			this.m_filter.TabIndex = 4;
			this.m_filter.Text = "-";
			this.m_filter.TextChanged += new System.EventHandler(this.OnFilterTextChanged);
			this.m_filter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFilterTextKeyDown);
			// 
			// label1
			// 
			label1.Location = new System.Drawing.Point(2, 0);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(32, 23);
			label1.TabIndex = 5;
			label1.Text = "Sort:";
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_panelFilter
			// 
			this.m_panelFilter.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.m_invertFilter,
																						this.m_cbFilter,
																						this.m_filter,
																						this.label2});
			this.m_panelFilter.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelFilter.Location = new System.Drawing.Point(0, 0);
			this.m_panelFilter.Name = "m_panelFilter";
			this.m_panelFilter.Size = new System.Drawing.Size(856, 48);
			this.m_panelFilter.TabIndex = 6;
			// 
			// m_invertFilter
			// 
			this.m_invertFilter.Location = new System.Drawing.Point(193, 3);
			this.m_invertFilter.Name = "m_invertFilter";
			this.m_invertFilter.Size = new System.Drawing.Size(80, 24);
			this.m_invertFilter.TabIndex = 6;
			this.m_invertFilter.Text = "Invert Filter";
			this.m_invertFilter.Click += new System.EventHandler(this.OnInvertFilter);
			// 
			// m_cbFilter
			// 
			this.m_cbFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cbFilter.Items.AddRange(new object[] {
															"NPC",
															"Quest",
															"Game Event",
															"Text",
															"Command",
															"Entity 1",
															"Entity 2",
															"ID 1",
															"ID 2",
															"Info Type",
															"Condition Type"});
			this.m_cbFilter.Location = new System.Drawing.Point(40, 4);
			this.m_cbFilter.Name = "m_cbFilter";
			this.m_cbFilter.Size = new System.Drawing.Size(144, 21);
			this.m_cbFilter.TabIndex = 5;
			this.m_cbFilter.SelectedIndexChanged += new System.EventHandler(this.OnFilterChanged);
			// 
			// label2
			// 
			label2.Location = new System.Drawing.Point(1, 2);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(40, 23);
			label2.TabIndex = 5;
			label2.Text = "Filter:";
			label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.m_treeView,
																				 label1,
																				 this.m_sortNPC,
																				 this.m_sortQuest});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 48);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(856, 494);
			this.panel1.TabIndex = 7;
			// 
			// aCFormInfoList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(856, 542);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.m_panelFilter);
			this.Name = "aCFormInfoList";
			this.Text = "Info List";
			this.m_panelFilter.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion Windows Codegen
		#region Windows Dispose
		/// <summary>
		/// components holds only the tree's image list; the base form disposes the controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) if(components != null) components.Dispose();
			base.Dispose( disposing );
		}
		#endregion Windows Dispose


		#region Event Handlers
		unsafe protected void OnWorldActivate(System.Object a_pSender, System.EventArgs a_pArgs)
		{
			// The tree is always emptied, but it is rebuilt only when both the info manager and a
			// current world exist, so activating without a world leaves the list empty.
			m_treeView.Nodes.Clear();
			if (null != this.GetInfoManager() && null != Externals.GetCurrentWorld())
			{
				this.RefreshList();
			}
		}

		unsafe protected void OnWorldDeactivate(System.Object a_pSender, System.EventArgs a_pArgs)
		{
			// The info form is cleared first so that it no longer shows an info of the world being
			// left.
			aCApplication.MainForm.FormInfo.SetInfo(null);
			m_treeView.Nodes.Clear();
		}
		#endregion Event Handlers
		#region Accessors
		public Crownwood.Magic.Docking.Content DockContent
		{
			get { return m_pDockingContent; }
			set	{ m_pDockingContent = value; }
		}
		#endregion Accessors
		unsafe public void SelectInfo(gCInfo_PS* a_pInfo)
		{
			// The search goes by pointer, so an info hidden by the filter is not found and nothing
			// changes.
			TreeNode pTreeNode = this.GetNodeForInfo(a_pInfo, m_treeView.Nodes);
			
			if (null != pTreeNode)
			{
				m_treeView.SelectedNode = pTreeNode;
				pTreeNode.EnsureVisible();
				// A selection set in code reaches the tree handlers as TreeViewAction.Unknown,
				// which they ignore, so these calls pass ByKeyboard to get the info into the info
				// form. Because SelectedNode is already the new node, the BeforeSelect call
				// refreshes the new node's text.
				this.OnTVBeforeSelect(this, new TreeViewCancelEventArgs(pTreeNode, false, TreeViewAction.ByKeyboard));
				this.OnTVAfterSelect(this, new TreeViewEventArgs(pTreeNode, TreeViewAction.ByKeyboard));
			}
		}

		unsafe private void SetInfoForNode(TreeNode a_pNode, gCInfo_PS* a_pInfo)
		{
			// A non-null Tag is what marks an info node; folder nodes keep a null Tag, and
			// GetFolderNode, AddInfo, MoveNode and Create Folder rely on that.
			a_pNode.Tag = (long) a_pInfo;
		}

		unsafe private gCInfo_PS* GetInfoForNode(TreeNode a_pNode)
		{
			// Returns null both for no node and for folder nodes.
			if (null != a_pNode && null != a_pNode.Tag)
			{
				return (gCInfo_PS*) (long) a_pNode.Tag;
			}
			return null;
		}

		/// <summary>
		/// Depth-first search in tree order, where each node is checked before its children and the
		/// first match wins. A null info returns at once; without that check it would match the
		/// first folder, whose Tag also yields null.
		/// </summary>
		unsafe private TreeNode GetNodeForInfo(gCInfo_PS* a_pInfo, TreeNodeCollection a_pCollection)
		{
			if (0 == (int) a_pInfo)
			{
				return null;
			}
			
			for (int iNode = 0; iNode < a_pCollection.Count; ++iNode)
			{
				if (this.GetInfoForNode(a_pCollection[iNode]) == a_pInfo)
				{
					return a_pCollection[iNode];
				}
				else
				{
					TreeNode pChildNode = this.GetNodeForInfo(a_pInfo, a_pCollection[iNode].Nodes);
					if (pChildNode != null)
					{
						return pChildNode;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Removes only the tree node and leaves the info manager untouched. Returns false when the
		/// info has no node, for example when the filter hides it.
		/// </summary>
		unsafe private bool RemoveInfo(gCInfo_PS* a_pInfo)
		{
			TreeNode pTreeNode = this.GetNodeForInfo(a_pInfo, m_treeView.Nodes);

			if (null == pTreeNode)
			{
				return false;
			}
			pTreeNode.Remove();
			return true;
		}

		/// <summary>
		/// For each info node in the subtree, aCFormQuestList.GetPathForTreeNode computes a path
		/// from the node's place in the tree and writes it into the info's path buffer, and the
		/// node text is refreshed. Folder nodes are only descended into. Call this after a node has
		/// been placed where it belongs.
		/// </summary>
		unsafe private void UpdateInfoPaths(TreeNode a_pNode)
		{
			gCInfo_PS* pInfo = this.GetInfoForNode(a_pNode);
			if (null != pInfo)
			{
				aCFormQuestList.GetPathForTreeNode(a_pNode, Externals.GetInfoPathBuffer(pInfo));
				this.SaveInfo(pInfo);
			}

			for (int i = 0; i < a_pNode.Nodes.Count; ++i)
			{
				this.UpdateInfoPaths(a_pNode.Nodes[i]);
			}
		}

		#region Event Table
		unsafe private void OnTVAfterSelect(object sender, TreeViewEventArgs e)
		{
			// Only user selections of info nodes reach the info form; selecting a folder, or
			// selecting in code, leaves the info form showing the previous info.
			if (m_treeView.SelectedNode != null)
			{
				if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
				{
					gCInfo_PS* pInfo = this.GetInfoForNode(m_treeView.SelectedNode);
					if (null != pInfo)
					{
						aCApplication.MainForm.FormInfo.SetInfo(pInfo);
					}
				}
			}
		}

		private void OnTVDragOver(object sender, DragEventArgs e)
		{
			// Only a drag started in this tree sets an effect; other drags keep the default None.
			if (m_pDragDropTreeNode != null)
			{
				// Control.MousePosition is in screen coordinates; PointToClient turns it into tree
				// coordinates for GetNodeAt, which yields null over empty space.
				Point MousePosClient = new Point(Control.MousePosition.X, Control.MousePosition.Y);
				Point MousePosTreeView = m_treeView.PointToClient(MousePosClient);
				TreeNode pTreeNodeOver = m_treeView.GetNodeAt(MousePosTreeView);

				e.Effect = DragDropEffects.Move;
				TreeNode pTreeNodeCheck = m_pDragDropTreeNode;
				// For a top-level node, both its Parent and the node under empty space are null,
				// so dropping it on empty space is refused as well. Dropping onto an info node or
				// into the node's own subtree passes here and is refused later by MoveNode.
				if (pTreeNodeOver == pTreeNodeCheck)
				{
					// Cant drag the node onto itself
					e.Effect = DragDropEffects.None;
				} 
				else if (pTreeNodeCheck.Parent == pTreeNodeOver)
				{
					// Cant drag the node onto its parent
					e.Effect = DragDropEffects.None;
				}

			}
		}

		private void OnTVMouseDown(object sender, MouseEventArgs e)
		{
			// Null when the click is not on a node.
			TreeNode pTreeNodeSelected = m_treeView.GetNodeAt(e.X, e.Y);

			if (e.Button == MouseButtons.Left)
			{
				// Clicking the node that is already selected raises no selection events, so the
				// handlers are called directly to push its info to the info form again.
				if (pTreeNodeSelected == m_treeView.SelectedNode)
				{
					OnTVBeforeSelect(sender, new TreeViewCancelEventArgs(pTreeNodeSelected, false, TreeViewAction.ByKeyboard));
					OnTVAfterSelect(sender, new TreeViewEventArgs(pTreeNodeSelected, TreeViewAction.ByKeyboard));
				}

				// IsTreeNodeReadOnly counts null as read-only, so a click on empty space also
				// clears the drag node.
				if (IsTreeNodeReadOnly(pTreeNodeSelected))
				{
					m_pDragDropTreeNode = null;
				}
				else
				{
					m_pDragDropTreeNode = pTreeNodeSelected;
				}
			}
			else if (e.Button == MouseButtons.Right)
			{
				// Kept for the context menu, though OnCMPopup resets it from the mouse position
				// when the menu opens.
				m_pContextMenuTreeNode = pTreeNodeSelected;
			}
		}

		unsafe private void OnTVMouseMove(object sender, MouseEventArgs e)
		{
			// Any move with the left button held starts the drag at once; there is no minimum
			// distance.
			if ((e.Button & MouseButtons.Left) != 0)
			{
				TreeNode pDragDropNode = m_pDragDropTreeNode;
				if (pDragDropNode != null)
				{
					// This selection is set in code, so it does not update the info form.
					m_treeView.SelectedNode = pDragDropNode;
					// DoDragDrop blocks until the drop or cancel, so the move below runs after the
					// drag ends, at the node under the cursor then, and only when the drop took the
					// Move effect that OnTVDragOver gives; the panel has no DragDrop handler.
					DragDropEffects enuEffect = DoDragDrop(m_pDragDropTreeNode, DragDropEffects.Move);
				
					Point MousePosClient = new Point(Control.MousePosition.X, Control.MousePosition.Y);
					Point MousePosTreeView = m_treeView.PointToClient(MousePosClient);
					TreeNode pTreeNodeOver = m_treeView.GetNodeAt(MousePosTreeView);

					// The pointer is taken before the move so the dragged info can be selected
					// again afterwards; for a folder it is null, and the selection ends up empty.
					gCInfo_PS* pInfo = this.GetInfoForNode(m_pDragDropTreeNode);
					if (DragDropEffects.Move == enuEffect)
					{
						this.MoveNode(m_pDragDropTreeNode, pTreeNodeOver);
					}

					m_treeView.SelectedNode = this.GetNodeForInfo(pInfo, m_treeView.Nodes);
					// Clearing it ends the drag, so further moves start nothing until the next
					// left mouse down.
					m_pDragDropTreeNode = null;
				}
			}
		}


		private void OnTVMouseUp(object sender, MouseEventArgs e)
		{
			// A click without a drag leaves no drag node behind.
			m_pDragDropTreeNode = null;
		}

		private void OnTVKeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+Up and Ctrl+Down move the selected info among its siblings.
			if (e.Control)
			{
				switch (e.KeyCode)
				{
					case Keys.Up:
						OnMIMoveUp(m_treeView, null);
						break;
					case Keys.Down:
						OnMIMoveDown(m_treeView, null);
						break;
				}				
			}
			else
			{
				switch (e.KeyCode)
				{
					case Keys.Delete:
					case Keys.Subtract:
						// OnMIRemove acts on the context-menu node, so the selection is copied
						// there first; Delete and numpad minus both remove.
						m_pContextMenuTreeNode = m_treeView.SelectedNode;
						OnMIRemove(m_treeView, null);
						break;
					case Keys.Add:
						// Numpad plus adds an info to the folder of the selection.
						OnMIAdd(m_treeView, null);
						break;
				}
			}
		}

		unsafe private void OnMIAdd(object sender, System.EventArgs e)
		{
			this.AddInfo(true);
		}

		unsafe private void OnMIMoveUp(object sender, System.EventArgs e)
		{
			// Only manipulate info's if the info manager in non-read only mode
			if (m_treeView.SelectedNode != null && !IsTreeNodeReadOnly(m_treeView.SelectedNode))
			{
				gCInfo_PS* pInfoSelected = this.GetInfoForNode(m_treeView.SelectedNode);
				
				if (null != pInfoSelected)
				{
					// Find siblings
					TreeNodeCollection pCollection;
					if (m_treeView.SelectedNode.Parent != null)
					{
						pCollection = m_treeView.SelectedNode.Parent.Nodes;
					}
					else
					{
						pCollection = m_treeView.Nodes;
					}

					// Starts at 1 because the first sibling has nothing above it, and stops once
					// the selected node is found. A folder or a read-only info above blocks the
					// move.
					for (int iNode = 1; iNode < pCollection.Count; ++iNode)
					{
						if (m_treeView.SelectedNode == pCollection[iNode])
						{
							if (!IsTreeNodeReadOnly(pCollection[iNode - 1]))
							{
								gCInfo_PS* pInfoAbove = this.GetInfoForNode(pCollection[iNode - 1]);
								if (null != pInfoAbove)
								{
									// SwitchInfo swaps the two entries in the info manager, and
									// the list is then rebuilt from it. RefreshList orders by sort
									// key and keeps manager order only among equal keys, so the
									// swap shows in the tree only when both infos have the same
									// key.
									if (true == Externals.SwitchInfo(this.GetInfoManager(), Externals.GetInfoEntry(pInfoSelected), Externals.GetInfoEntry(pInfoAbove)))
									{
										this.RefreshList();
									}
								}
							}
							break;
						}
					}
				}
			}
		}

		unsafe private void OnMIMoveDown(object sender, System.EventArgs e)
		{
			// Only manipulate info's if the info manager in non-read only mode
			if (m_treeView.SelectedNode != null && !IsTreeNodeReadOnly(m_treeView.SelectedNode))
			{
				gCInfo_PS* pInfoSelected = this.GetInfoForNode(m_treeView.SelectedNode);
				
				if (null != pInfoSelected)
				{
					// Find siblings
					TreeNodeCollection pCollection;
					if (m_treeView.SelectedNode.Parent != null)
					{
						pCollection = m_treeView.SelectedNode.Parent.Nodes;
					}
					else
					{
						pCollection = m_treeView.Nodes;
					}

					// Stops one short of the end because the last sibling has nothing below it;
					// otherwise this works like OnMIMoveUp, using the next sibling.
					for (int iNode = 0; iNode < pCollection.Count - 1; ++iNode)
					{
						if (m_treeView.SelectedNode == pCollection[iNode])
						{
							if (!IsTreeNodeReadOnly(pCollection[iNode + 1]))
							{
								gCInfo_PS* pInfoBelow = this.GetInfoForNode(pCollection[iNode + 1]);
								if (null != pInfoBelow)
								{
									if (true == Externals.SwitchInfo(this.GetInfoManager(), Externals.GetInfoEntry(pInfoSelected), Externals.GetInfoEntry(pInfoBelow)))
									{
										this.RefreshList();
									}
								}
							}
							break;
						}
					}
				}
			}
		}

		private void OnCMPopup(object sender, System.EventArgs e)
		{
			// The popup can also open from the keyboard, so the node comes from the current mouse
			// position and replaces the one from the right click; it is null over empty space.
			Point MousePosClient = new Point(Control.MousePosition.X, Control.MousePosition.Y);
			Point MousePosTreeView = m_treeView.PointToClient(MousePosClient);
			m_pContextMenuTreeNode = m_treeView.GetNodeAt(MousePosTreeView);
		}

		unsafe private void OnMIGameEvents(object sender, System.EventArgs e)
		{
			// The dialog is modal and owned by this form, so the list waits until it closes.
			aCFormDialogGameEvents pDialog = new aCFormDialogGameEvents();
			pDialog.Owner = this;
			pDialog.ShowDialog();
		}
		#endregion Event Table

		//
		// Sorters
		//
		unsafe private void OnSortChanged(object sender, System.EventArgs e)
		{
			RefreshList();
		}

		unsafe private void OnFilterTextChanged(object sender, System.EventArgs e)
		{
		}

		unsafe private void OnFilterTextKeyDown(object sender, KeyEventArgs e)
		{
			// The filter text takes effect only on Enter; typing alone does not refresh the list.
			if (e.KeyCode == Keys.Enter)
			{
				RefreshList();
			}
		}

		unsafe private void OnFilterChanged(object sender, System.EventArgs e)
		{
			RefreshList();
		}

		unsafe private void OnInvertFilter(object sender, System.EventArgs e)
		{
			RefreshList();
		}

		//
		// Info manager
		//
		unsafe public gCInfoManager* GetInfoManager()
		{
			// May return null; callers check before using it.
			return gCInfoManager.GetInstance();
		}

		/// <summary>
		/// Rebuilds the tree from the info manager: the infos that pass the filter, sorted by NPC or
		/// quest (manager order within equal keys), under folder nodes built from their paths. The
		/// selected info stays selected.
		/// </summary>
		unsafe public void RefreshList()
		{
			// Read before the tree is cleared, because the nodes that hold it are discarded below.
			gCInfo_PS* pInfoSelected = this.GetInfoForNode(m_treeView.SelectedNode);
			m_treeView.BeginUpdate();
			// Everything is rebuilt from the info manager, so folders that hold no shown info,
			// such as ones made with Create Folder and left empty, disappear.
			m_treeView.Nodes.Clear();
			gCInfoManager* pManager = this.GetInfoManager();
			if (null != pManager)
			{
				InfoPointerArray* pInfos = (InfoPointerArray*) &pManager->m_pInfos;
				System.Collections.Generic.List<int> arrInfos = new System.Collections.Generic.List<int>();
				for (int iInfo = 0; iInfo < Module1.GetInfoCount(pInfos); ++iInfo)
				{
					// The slots are 4 bytes wide, so they are read as ints.
					int pInfo = *(int*) Module1.GetInfoAt(pInfos, iInfo);
					// Infos outside the filter get no node, so later lookups by pointer find
					// nothing for them.
					if (this.IsInfoInFilter((gCInfo_PS*) pInfo))
					{
						arrInfos.Add(pInfo);
					}
				}
				// OrderBy is a stable sort, so infos with equal keys keep manager order.
				// OrdinalIgnoreCase makes "anna" and "Anna" equal, so the keys "bob", "Anna",
				// "anna" come out as "Anna", "anna", "bob".
				foreach (int pInfo in System.Linq.Enumerable.OrderBy(arrInfos, p => this.GetSortKey((gCInfo_PS*) p), StringComparer.OrdinalIgnoreCase))
				{
					// Folders are created on demand from the path and, like info nodes, are
					// appended in the order they are first needed.
					TreeNodeCollection pCollection = this.GetFolderNode(new string(Module1.GetText(Externals.GetInfoPathBuffer((gCInfo_PS*) pInfo))), true);
					// Image 1 marks infos and image 0 folders, as in GetFolderNode and Create
					// Folder.
					TreeNode pNode = new TreeNode(this.GetTextForInfo((gCInfo_PS*) pInfo), 1, 1);
					this.SetInfoForNode(pNode, (gCInfo_PS*) pInfo);
					pCollection.Add(pNode);
				}
			}
			m_treeView.ExpandAll();
			// If the filter now hides the previous info, the tree ends with no selection; because
			// this is set in code, the info form is left as it was.
			m_treeView.SelectedNode = this.GetNodeForInfo(pInfoSelected, m_treeView.Nodes);
			m_treeView.EndUpdate();
		}

		unsafe private string GetSortKey(gCInfo_PS* a_pInfo)
		{
			// The Quest radio button picks the quest as the key; otherwise the owner is used.
			return new string(Module1.GetText(m_sortQuest.Checked ? &a_pInfo->m_strQuest : &a_pInfo->mOwner));
		}

		unsafe private string GetTextForInfo(gCInfo_PS* a_pInfo)
		{
			string strKey = this.GetSortKey(a_pInfo);
			string strName = new string(Module1.GetText(&a_pInfo->m_strName));
			// For example, owner "Bob" and name "Greeting" give "Bob: Greeting"; an empty key
			// leaves only the name.
			return strKey.Length > 0 ? strKey + ": " + strName : strName;
		}

		/// <summary>
		/// The nodes below the folder of the given path ("a/b"), made on the way when a_bCreate.
		/// </summary>
		private TreeNodeCollection GetFolderNode(string a_strPath, bool a_bCreate)
		{
			TreeNodeCollection pCollection = m_treeView.Nodes;
			// Empty parts are dropped, so "" and "/" give the top level, and "a//b" is the same as
			// "a/b".
			foreach (string strFolder in a_strPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				TreeNode pFolder = null;
				foreach (TreeNode pNode in pCollection)
				{
					// Only folder nodes match, by case-sensitive text; when several folders have
					// the same name, the loop keeps the last one.
					if (null == pNode.Tag && pNode.Text == strFolder)
					{
						pFolder = pNode;
					}
				}
				if (null == pFolder)
				{
					pFolder = new TreeNode(strFolder, 0, 0);
					pCollection.Add(pFolder);
				}
				pCollection = pFolder.Nodes;
			}
			return pCollection;
		}

		/// <summary>
		/// True when a field of the filter kind contains the filter text ("-" or empty: every info),
		/// the other way round when Invert Filter is checked.
		/// </summary>
		unsafe private bool IsInfoInFilter(gCInfo_PS* a_pInfo)
		{
			string strFilter = m_filter.Text;
			if (strFilter.Length == 0 || strFilter == "-")
			{
				return true;
			}
			System.Collections.Generic.List<string> arrFields = new System.Collections.Generic.List<string>();
			// Each filter kind collects the strings to search; an info that yields none, for
			// example one with no conditions, never matches.
			switch (m_cbFilter.SelectedIndex)
			{
				// The case numbers follow the order of the filter combo box items.
				case 0: arrFields.Add(new string(Module1.GetText(&a_pInfo->mOwner))); break;
				case 1: arrFields.Add(new string(Module1.GetText(&a_pInfo->m_strQuest))); break;
				case 3: arrFields.Add(new string(Module1.GetText(&a_pInfo->m_strText))); break;
				case 9: arrFields.Add(new string(Module1.GetText(&a_pInfo->m_strInfoType))); break;
				// Game Event takes the string after each PlayerKnows condition, while Condition
				// Type takes every condition string itself.
				case 2:
				case 10:
					for (int i = 0; i < a_pInfo->m_iConditionCount; ++i)
					{
						bCString* pCondition = gCInfoManager.GetConditionAt(a_pInfo, i);
						if (m_cbFilter.SelectedIndex == 10)
						{
							arrFields.Add(new string(Module1.GetText(pCondition)));
						}
						else if (new string(Module1.GetText(pCondition)) == "PlayerKnows")
						{
							arrFields.Add(new string(Module1.GetText(pCondition + 1)));
						}
					}
					break;
				default:
					// Command, Entity 1, Entity 2, ID 1, ID 2: the fields of the script lines
					for (int i = 0; i < a_pInfo->m_iScriptCount; ++i)
					{
						// The combo index picks a string of each script line: Command (4) reads
						// offset 0, Entity 1 reads offset 1, and so on up to ID 2 (8) at offset 4,
						// so "ID 1" (7) reads offset 3.
						arrFields.Add(new string(Module1.GetText(gCInfoManager.GetScriptLineAt(a_pInfo, i) + m_cbFilter.SelectedIndex - 4)));
					}
					break;
			}
			// Case-insensitive substring search, so the filter "bob" matches the owner "Bobby".
			bool bMatch = arrFields.Exists(str => str.IndexOf(strFilter, StringComparison.OrdinalIgnoreCase) >= 0);
			// Comparing with != flips the result when Invert Filter is checked: a match then hides
			// the info, and a miss shows it.
			return bMatch != m_invertFilter.Checked;
		}

		/// <summary>
		/// A new info in the info manager. When a_bSelect, it goes into the selected folder and is
		/// shown selected in the list and in the info form.
		/// </summary>
		unsafe public gCInfo_PS* AddInfo(bool a_bSelect)
		{
			gCInfoManager* pManager = this.GetInfoManager();
			if (null == pManager)
			{
				return null;
			}
			gCInfo_PS* pInfo = gCInfoManager.AddInfo(pManager);
			// The number is the manager's m_iInfoCount as read after the add.
			Module1.SetText(&pInfo->m_strName, "NewInfo" + pManager->m_iInfoCount);
			if (a_bSelect)
			{
				TreeNode pFolder = m_treeView.SelectedNode;
				// If the selection is an info node, its parent folder is used instead, which is
				// null at the top level.
				if (null != pFolder && null != pFolder.Tag)
				{
					pFolder = pFolder.Parent;
				}
				// The temporary node only gives UpdateInfoPaths a position to build the path from;
				// RefreshList then discards it and builds the real node from that path.
				TreeNode pNode = new TreeNode();
				this.SetInfoForNode(pNode, pInfo);
				(null == pFolder ? m_treeView.Nodes : pFolder.Nodes).Add(pNode);
				this.UpdateInfoPaths(pNode);
				this.RefreshList();
				// Selects the new info and pushes it to the info form; if the filter hides it,
				// nothing is selected.
				this.SelectInfo(pInfo);
			}
			// Without a_bSelect the info gets no path and no node, and the list shows it only
			// after the next RefreshList.
			return pInfo;
		}

		unsafe public void SaveInfo(gCInfo_PS* a_pInfo)
		{
			TreeNode pNode = this.GetNodeForInfo(a_pInfo, m_treeView.Nodes);
			if (null != pNode)
			{
				// Only the node text is refreshed from the info; nothing is written back into the
				// info, and an info without a node is skipped.
				pNode.Text = this.GetTextForInfo(a_pInfo);
			}
		}

		/// <summary>
		/// Moves the node into the folder node it was dropped on (no node: the top level) and
		/// rewrites the paths of the infos it holds.
		/// </summary>
		private void MoveNode(TreeNode a_pNode, TreeNode a_pTarget)
		{
			// No move onto the node itself, into its current folder, or of a node that is or holds
			// a read-only info.
			if (null == a_pNode || a_pNode == a_pTarget || a_pNode.Parent == a_pTarget || IsTreeNodeReadOnly(a_pNode))
			{
				return;
			}
			// The target and each of its ancestors must be folders and must not be the moved node,
			// which blocks dropping onto an info and dropping a folder into its own subtree.
			for (TreeNode pParent = a_pTarget; null != pParent; pParent = pParent.Parent)
			{
				if (null != pParent.Tag || pParent == a_pNode)
				{
					return;
				}
			}
			// A null target means empty space, so the node goes to the top level.
			a_pNode.Remove();
			(null == a_pTarget ? m_treeView.Nodes : a_pTarget.Nodes).Add(a_pNode);
			// The moved node's infos get paths from their new place; for example, infos in folder
			// x dropped on folder a now take their paths from a and x above them.
			this.UpdateInfoPaths(a_pNode);
		}

		/// <summary>
		/// No node, a read-only info, or a folder that holds one.
		/// </summary>
		unsafe private bool IsTreeNodeReadOnly(TreeNode a_pNode)
		{
			if (null == a_pNode)
			{
				// Null counts as read-only, so handlers that check this also refuse to act on no
				// node.
				return true;
			}
			gCInfo_PS* pInfo = this.GetInfoForNode(a_pNode);
			if (null != pInfo)
			{
				// Any non-zero flag means read-only.
				return pInfo->m_bReadOnly != 0;
			}
			// A folder is read-only when any info below it is; an empty folder is not.
			foreach (TreeNode pChild in a_pNode.Nodes)
			{
				if (IsTreeNodeReadOnly(pChild))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The info being left by a user's selection is saved.
		/// </summary>
		unsafe private void OnTVBeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			// On a real selection change this is still the node being left, and its text is
			// refreshed from the info, which the info form may have changed.
			gCInfo_PS* pInfo = this.GetInfoForNode(m_treeView.SelectedNode);
			if (null != pInfo && (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard))
			{
				this.SaveInfo(pInfo);
			}
		}

		unsafe private void OnMIRemove(object sender, System.EventArgs e)
		{
			gCInfo_PS* pInfo = this.GetInfoForNode(m_pContextMenuTreeNode);
			// Folders and read-only infos are not removed.
			if (null != pInfo && !IsTreeNodeReadOnly(m_pContextMenuTreeNode))
			{
				// The info form is cleared before the info leaves the manager so that it no longer
				// refers to it, and the node is removed while the pointer still identifies it.
				aCApplication.MainForm.FormInfo.SetInfo(null);
				this.RemoveInfo(pInfo);
				gCInfoManager.RemoveInfo(this.GetInfoManager(), pInfo);
			}
		}

		unsafe private void OnMICheckOut(object sender, System.EventArgs e)
		{
			gCInfo_PS* pInfo = this.GetInfoForNode(m_pContextMenuTreeNode);
			if (null != pInfo)
			{
				// Clears the read-only flag on the info itself, then refreshes the node text and
				// the info form to show the change.
				pInfo->m_bReadOnly = 0;
				this.SaveInfo(pInfo);
				aCApplication.MainForm.FormInfo.SetDialogFromInfo();
			}
		}

		/// <summary>
		/// Adds the entered folder (slashes make sub folders) below the folder of the node the menu
		/// was opened on; it keeps no info until one is dragged onto it.
		/// </summary>
		private void OnMICreateFolder(object sender, System.EventArgs e)
		{
			aCFormDialogSectorAdminCreateFolder pDialog = new aCFormDialogSectorAdminCreateFolder();
			if (pDialog.ShowDialog(this) == DialogResult.OK && null != pDialog.strResult)
			{
				// If the menu was opened on an info node, its folder is used; with no node, the
				// new folders go to the top level.
				TreeNode pFolder = m_pContextMenuTreeNode;
				if (null != pFolder && null != pFolder.Tag)
				{
					pFolder = pFolder.Parent;
				}
				TreeNodeCollection pCollection = null == pFolder ? m_treeView.Nodes : pFolder.Nodes;
				// Each part nests in the previous one, so "a/b" makes a with b inside it. A folder
				// with the same name is added again rather than reused, unlike in GetFolderNode.
				foreach (string strFolder in pDialog.strResult.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
				{
					TreeNode pNode = new TreeNode(strFolder, 0, 0);
					pCollection.Add(pNode);
					// Expands the parents so the new folder is visible.
					pNode.EnsureVisible();
					pCollection = pNode.Nodes;
				}
			}
		}

		/// <summary>
		/// Lists the infos whose owner is no entity of the world, or whose quest or PlayerKnows game
		/// event the world does not hold.
		/// </summary>
		unsafe private void OnMIValidate(object sender, System.EventArgs e)
		{
			gCInfoManager* pManager = this.GetInfoManager();
			gCWorld* pWorld = Externals.GetCurrentWorld();
			// Without a manager or a world, nothing is checked and no message is shown.
			if (null == pManager || null == pWorld)
			{
				return;
			}
			// Each name carries a kind prefix so that kinds never mix: the entity "Bob" gives "NPC
			// Bob", which does not satisfy "Quest Bob".
			System.Collections.Generic.List<string> arrKnown = new System.Collections.Generic.List<string>();
			for (int i = 0; i < pWorld->m_iEntityCount; ++i)
			{
				arrKnown.Add("NPC " + new string(Module1.GetText(&pWorld->GetEntityAt(i)->m_strName)));
			}
			for (int i = 0; i < pManager->m_iQuestCount; ++i)
			{
				arrKnown.Add("Quest " + new string(Module1.GetText(&pManager->GetQuestAt(i)->m_strName)));
			}
			for (int i = 0; i < pManager->m_iGameEventCount; ++i)
			{
				arrKnown.Add("Game Event " + new string(Module1.GetText(pManager->GetGameEventAt(i))));
			}
			string strReport = "";
			for (int i = 0; i < pManager->m_iInfoCount; ++i)
			{
				gCInfo_PS* pInfo = pManager->GetInfoAt(i);
				System.Collections.Generic.List<string> arrNeeded = new System.Collections.Generic.List<string>();
				// The owner is always checked and the quest only when it is set, plus one game
				// event for each PlayerKnows condition, taken from the string after it as in the
				// filter.
				arrNeeded.Add("NPC " + new string(Module1.GetText(&pInfo->mOwner)));
				if (!Module1.StringIsEmpty(&pInfo->m_strQuest))
				{
					arrNeeded.Add("Quest " + new string(Module1.GetText(&pInfo->m_strQuest)));
				}
				for (int j = 0; j < pInfo->m_iConditionCount; ++j)
				{
					bCString* pCondition = gCInfoManager.GetConditionAt(pInfo, j);
					if (new string(Module1.GetText(pCondition)) == "PlayerKnows")
					{
						arrNeeded.Add("Game Event " + new string(Module1.GetText(pCondition + 1)));
					}
				}
				foreach (string strNeeded in arrNeeded)
				{
					if (!arrKnown.Contains(strNeeded))
					{
						// Writes one line per unknown reference, so an info can appear several
						// times in the report.
						strReport += new string(Module1.GetText(&pInfo->m_strName)) + ": unknown " + strNeeded + "\n";
					}
				}
			}
			// When nothing is unknown, a single confirmation is shown instead.
			MessageBox.Show(this, strReport.Length > 0 ? strReport : "All infos are valid.", "Validate");
		}

	}
}
