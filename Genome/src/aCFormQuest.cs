/*
 * Shows one quest read-only: SetQuest stores a native quest pointer and fills the name box and the
 * list of quests it follows from that quest. A null pointer empties both the name and the list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Genome
{
	/// <summary>
	/// Shows the quest selected in the quest list: its name and the quests it follows.
	/// </summary>
	public class aCFormQuest : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_labelName;
		private System.Windows.Forms.TextBox m_name;
		private System.Windows.Forms.Label m_labelPredecessors;
		private System.Windows.Forms.ListBox m_predecessors;
		private System.ComponentModel.Container components = null;
		unsafe protected gCQuest_PS* m_pQuest;

		public aCFormQuest()
		{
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
			this.m_labelName = new System.Windows.Forms.Label();
			this.m_name = new System.Windows.Forms.TextBox();
			this.m_labelPredecessors = new System.Windows.Forms.Label();
			this.m_predecessors = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// m_labelName
			// 
			this.m_labelName.Location = new System.Drawing.Point(8, 8);
			this.m_labelName.Name = "m_labelName";
			this.m_labelName.Size = new System.Drawing.Size(64, 20);
			this.m_labelName.Text = "Name:";
			// 
			// m_name
			// 
			this.m_name.Location = new System.Drawing.Point(72, 8);
			this.m_name.Name = "m_name";
			this.m_name.ReadOnly = true;
			this.m_name.Size = new System.Drawing.Size(208, 20);
			this.m_name.TabIndex = 0;
			// 
			// m_labelPredecessors
			// 
			this.m_labelPredecessors.Location = new System.Drawing.Point(8, 36);
			this.m_labelPredecessors.Name = "m_labelPredecessors";
			this.m_labelPredecessors.Size = new System.Drawing.Size(64, 20);
			this.m_labelPredecessors.Text = "Follows:";
			// 
			// m_predecessors
			// 
			this.m_predecessors.Location = new System.Drawing.Point(72, 36);
			this.m_predecessors.Name = "m_predecessors";
			this.m_predecessors.Size = new System.Drawing.Size(208, 95);
			this.m_predecessors.TabIndex = 1;
			// 
			// aCFormQuest
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(290, 140);
			this.Controls.Add(this.m_labelName);
			this.Controls.Add(this.m_name);
			this.Controls.Add(this.m_labelPredecessors);
			this.Controls.Add(this.m_predecessors);
			this.Name = "aCFormQuest";
			this.Text = "Quest";
			this.ResumeLayout(false);
		}

		unsafe public void SetQuest(gCQuest_PS* a_pQuest)
		{
			m_pQuest = a_pQuest;
			// The pointer is stored first because SetDialogFromQuest reads the field, not the
			// argument.
			this.SetDialogFromQuest();
		}

		unsafe public void SetDialogFromQuest()
		{
			m_predecessors.Items.Clear();
			if (null == m_pQuest)
			{
				m_name.Text = "";
				return;
			}
			m_name.Text = new string(Module1.GetText(Module1.QuestGetName(m_pQuest)));
			// The predecessor block is read as two ints: [0] is the address of a bCString array
			// and [1] is its count. With a count of 2, the list gets the string at that address
			// and the one a bCString further on.
			int* pPredecessors = (int*) Module1.QuestGetPredecessors(m_pQuest);
			for (int i = 0; i < pPredecessors[1]; ++i)
			{
				m_predecessors.Items.Add(new string(Module1.GetText((bCString*) pPredecessors[0] + i)));
			}
		}
	}
}
