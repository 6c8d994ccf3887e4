/*
 * Lists the active world's quests in a tree, sorted by the native quest comparison, and passes the
 * picked quest to the main form's quest form. The tree is rebuilt when a world activates. It is
 * emptied, along with the quest form, when the world deactivates. Each node keeps its quest's
 * address in Tag as an int.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Genome
{
	/// <summary>
	/// The world's quests, each after the quests it follows; selecting one shows it in the quest
	/// form.
	/// </summary>
	public class aCFormQuestList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TreeView m_treeView;
		private System.ComponentModel.Container components = null;

		public aCFormQuestList()
		{
			InitializeComponent();
			// The main form must exist before this form is built, because both world events are
			// hooked here.
			aCFormMainApp MainForm = aCApplication.MainForm;
			MainForm.WorldActivateEvent += new WorldActivatedEventHandler(OnWorldActivate);
			MainForm.WorldDeactivateEvent += new WorldDeactivatedEventHandler(OnWorldDeactivate);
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
			this.m_treeView = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			// 
			// m_treeView
			// 
			this.m_treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_treeView.HideSelection = false;
			this.m_treeView.Name = "m_treeView";
			this.m_treeView.TabIndex = 0;
			this.m_treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnTVAfterSelect);
			// 
			// aCFormQuestList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.Controls.Add(this.m_treeView);
			this.Name = "aCFormQuestList";
			this.Text = "Quest List";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Writes the folder path of the node ("a/b": the texts of its parents) into the string.
		/// </summary>
		unsafe public static void GetPathForTreeNode(TreeNode a_pNode, bCString* a_pPath)
		{
			string strPath = "";
			// The walk starts at the parent, so the node's own text is left out. A node under b
			// under a gives "a/b", and a top-level node gives an empty string.
			for (TreeNode pParent = a_pNode.Parent; null != pParent; pParent = pParent.Parent)
			{
				strPath = strPath.Length > 0 ? pParent.Text + "/" + strPath : pParent.Text;
			}
			Module1.SetText(a_pPath, strPath);
		}

		/// <summary>
		/// Lists the world's quests, sorted so that a quest comes after the quests it follows.
		/// </summary>
		unsafe public void RefreshList()
		{
			m_treeView.Nodes.Clear();
			gCInfoManager* pManager = gCInfoManager.GetInstance();
			if (null == pManager)
			{
				return;
			}
			// Quest pointers are held as ints and handed to the comparison by address. With no
			// info manager the tree stays empty.
			int[] arrQuests = new int[pManager->m_iQuestCount];
			for (int i = 0; i < arrQuests.Length; ++i)
			{
				arrQuests[i] = (int) pManager->GetQuestAt(i);
			}
			Array.Sort(arrQuests, (a, b) => Module1.CompareQuests(&a, &b));
			foreach (int pQuest in arrQuests)
			{
				TreeNode pNode = new TreeNode(new string(Module1.GetText(Module1.QuestGetName((gCQuest_PS*) pQuest))));
				pNode.Tag = pQuest;
				m_treeView.Nodes.Add(pNode);
			}
		}

		unsafe private void OnTVAfterSelect(object sender, TreeViewEventArgs e)
		{
			aCApplication.MainForm.FormQuest.SetQuest((gCQuest_PS*) (int) e.Node.Tag);
		}

		private void OnWorldActivate(object a_pSender, EventArgs a_pArgs)
		{
			this.RefreshList();
		}

		unsafe private void OnWorldDeactivate(object a_pSender, EventArgs a_pArgs)
		{
			// The quest form is emptied before the nodes that supplied its quest address are
			// cleared.
			aCApplication.MainForm.FormQuest.SetQuest(null);
			m_treeView.Nodes.Clear();
		}
	}
}
