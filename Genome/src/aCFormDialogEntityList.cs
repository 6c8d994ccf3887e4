/*
 * Shows the active world's entities as a tree in an always-on-top window and turns tree selection
 * into editor selection. On construction the form subscribes to the main app's world activate and
 * deactivate events: activation rebuilds the tree from the world's entity list, and deactivation
 * empties it. Each node carries its entity's address in Tag, and lookups walk the tree recursively
 * to find the node for an entity. Enter in the search box steps the selection through matching
 * nodes, and closing only hides the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using MagicLibrary;
using MWCommon;

namespace Genome
{
	public partial class aCFormDialogEntityList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox m_search;
		private System.Windows.Forms.TreeView m_tv;
		private System.ComponentModel.Container components = null;

		public aCFormDialogEntityList()
		{
			InitializeComponent();
			// Runs after the controls exist, so a world activation can fill m_tv at once.
			Create();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		unsafe void		Create() {
			((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).WorldActivateEvent	+= 
				new WorldActivatedEventHandler(this.OnWorldActivate);
			((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).WorldDeactivateEvent	+= 
				new WorldDeactivatedEventHandler(this.OnWorldDeactivate);
		}
		/// <summary>
		/// The -= works with new delegates because delegates with the same target and method
		/// compare equal.
		/// </summary>
		unsafe void		Destroy() {
			((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).WorldActivateEvent	-= 
				new WorldActivatedEventHandler(this.OnWorldActivate);
			((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).WorldDeactivateEvent	-= 
				new WorldDeactivatedEventHandler(this.OnWorldDeactivate);
		}

		private void InitializeComponent()
		{
			this.m_tv = new System.Windows.Forms.TreeView();
			this.m_search = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// m_tv
			// 
			this.m_tv.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.m_tv.ImageIndex = -1;
			this.m_tv.Location = new System.Drawing.Point(0, 24);
			this.m_tv.Name = "m_tv";
			this.m_tv.SelectedImageIndex = -1;
			this.m_tv.Size = new System.Drawing.Size(232, 352);
			this.m_tv.TabIndex = 0;
			this.m_tv.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTVKeyDown);
			this.m_tv.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnTVAfterSelect);
			// 
			// m_search
			// 
			this.m_search.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.m_search.Location = new System.Drawing.Point(0, 0);
			this.m_search.Name = "m_search";
			this.m_search.Size = new System.Drawing.Size(232, 20);
			this.m_search.TabIndex = 1;
			this.m_search.Text = "";
			this.m_search.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSearchKeyDown);
			// 
			// aCFormDialogEntityList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(232, 374);
			this.Controls.Add(this.m_search);
			this.Controls.Add(this.m_tv);
			this.Name = "aCFormDialogEntityList";
			this.Text = "Entity List";
			this.TopMost = true;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.ResumeLayout(false);

		}

		public unsafe TreeNode SetEntityForTreeNode(TreeNode a_pTreeNode, eCEntity* a_pEntity) {
			// The pointer is boxed as a long; GetEntityForTreeNode casts it back.
			a_pTreeNode.Tag		= (long)a_pEntity;

			return a_pTreeNode;
		}

		public unsafe TreeNode RegisterEntityForTreeView(eCEntity* a_pEntity) {
			TreeNode hNode;

			// Passing null searches from the tree's root collection.
			hNode	= this.GetTreeNodeForEntity(a_pEntity, null);
			if (null != hNode) {
				// already registered
			
			} else {
				TreeNode hNewNode;

				// Copies the entity's name into a managed string for the node text.
				hNode = hNewNode	= new TreeNode(new string(Module1.GetText(&a_pEntity->m_strName)));
				this.SetEntityForTreeNode(hNewNode, a_pEntity);

				if (null != a_pEntity->ParentEntity()) {
					TreeNode hParent	= this.GetTreeNodeForEntity(a_pEntity->ParentEntity(), null);
					if (null == hParent) {
						// The parent has no node yet, so the new node is returned without being
						// added to the tree.
						Debug.Assert(false);
					} else {
						hParent.Nodes.Add(hNewNode);
					}
				} else {
					this.m_tv.Nodes.Add(hNewNode);
				}
			}
			
			return hNode;
		}

		public unsafe TreeNode GetTreeNodeForEntity(eCEntity* a_pEntity, TreeNodeCollection a_pCollection) {

			if (null == a_pCollection) {
				a_pCollection		= this.m_tv.Nodes;
			}

			// Depth-first pre-order search where the first match wins; a missing entity walks the
			// whole tree.
			for (int i=0; i<a_pCollection.Count; i++) {
				if (GetEntityForTreeNode(a_pCollection[i]) == a_pEntity) {
					return a_pCollection[i];
				} else {
					TreeNode	hFound	= GetTreeNodeForEntity(a_pEntity, a_pCollection[i].Nodes);
					if (null != hFound) {
						return hFound;
					}
				}
			}

			return null;
		}


		/// <summary>
		/// The tree of the world's entities; the world holds parents before their children.
		/// </summary>
		public unsafe void ScanWorld(gCWorld* a_pWorld) {
			// Clearing first keeps a repeated activation from adding nodes twice; a null world
			// leaves the tree empty.
			m_tv.Nodes.Clear();
			if (null == a_pWorld) {
				return;
			}
			for (int i=0; i<a_pWorld->m_iEntityCount; i++) {
				this.RegisterEntityForTreeView(a_pWorld->GetEntityAt(i));
			}
		}

		public unsafe eCEntity* GetEntityForTreeNode(TreeNode a_pTreeNode) {
			return (eCEntity*)(long)a_pTreeNode.Tag;
		}

		/// <summary>
		/// Enter selects the next node after the selected one whose name contains the search text.
		/// </summary>
		private void OnSearchKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Enter) {
				return;
			}
			System.Collections.Generic.List<TreeNode> arrNodes = new System.Collections.Generic.List<TreeNode>();
			CollectNodes(m_tv.Nodes, arrNodes);
			// With no selection IndexOf gives -1, so the scan starts at the first node.
			int iStart = arrNodes.IndexOf(m_tv.SelectedNode);
			// With 5 nodes and node 3 selected, the loop checks 4, 0, 1, 2 and finally 3; an empty
			// list skips the loop.
			for (int i=1; i<=arrNodes.Count; i++) {
				TreeNode hNode = arrNodes[(iStart + i) % arrNodes.Count];
				// The match is case-sensitive, and empty search text matches every node, so Enter
				// then just moves to the next node.
				if (hNode.Text.IndexOf(m_search.Text) >= 0) {
					m_tv.SelectedNode = hNode;
					return;
				}
			}
		}

		private void CollectNodes(TreeNodeCollection a_pCollection, System.Collections.Generic.List<TreeNode> a_arrNodes) {
			// Pre-order, the same top-to-bottom order the tree shows.
			foreach (TreeNode hNode in a_pCollection) {
				a_arrNodes.Add(hNode);
				CollectNodes(hNode.Nodes, a_arrNodes);
			}
		}

		public unsafe void OnWorldActivate(object a_pSender, EventArgs a_pArgs) {
			ScanWorld(Module1.pWorld());
		}
		public void OnWorldDeactivate(object a_pSender, EventArgs a_pArgs) {
			m_tv.Nodes.Clear();
		}
		private void OnTVKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode) {
				default:
					break;
			}
		}
		/// <summary>
		/// The node's entity becomes the selection; with Ctrl it is added to it or taken out.
		/// </summary>
		private unsafe void OnTVAfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).DoSelectEntity(GetEntityForTreeNode(e.Node), (Control.ModifierKeys & Keys.Control) != 0);
		}

		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling keeps the form and its event subscriptions alive, so it can be shown
			// again.
			e.Cancel	= true;
			this.Visible	= false;
		}

	}
}
