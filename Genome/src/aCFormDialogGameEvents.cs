/*
 * Fills the list box once, during construction, with the info manager's game event names. The
 * dialog only shows them and closes through OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Genome
{
	/// <summary>
	/// Lists the world's game events.
	/// </summary>
	public class aCFormDialogGameEvents : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox m_listGameEvents;
		private System.Windows.Forms.Button m_buttonOK;
		private System.ComponentModel.Container components = null;

		public aCFormDialogGameEvents()
		{
			InitializeComponent();
			this.FillList();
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
			this.m_listGameEvents = new System.Windows.Forms.ListBox();
			this.m_buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_listGameEvents
			// 
			this.m_listGameEvents.Location = new System.Drawing.Point(8, 8);
			this.m_listGameEvents.Name = "m_listGameEvents";
			this.m_listGameEvents.Size = new System.Drawing.Size(208, 186);
			this.m_listGameEvents.Sorted = true;
			this.m_listGameEvents.TabIndex = 0;
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_buttonOK.Location = new System.Drawing.Point(160, 200);
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.Size = new System.Drawing.Size(56, 24);
			this.m_buttonOK.TabIndex = 1;
			this.m_buttonOK.Text = "OK";
			// 
			// aCFormDialogGameEvents
			// 
			this.AcceptButton = this.m_buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(224, 232);
			this.Controls.Add(this.m_listGameEvents);
			this.Controls.Add(this.m_buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "aCFormDialogGameEvents";
			this.Text = "Game Events";
			this.ResumeLayout(false);
		}

		unsafe private void FillList()
		{
			gCInfoManager* pManager = gCInfoManager.GetInstance();
			if (null == pManager)
			{
				return;
			}
			// With no info manager the list stays empty. The list's Sorted flag orders the names
			// alphabetically, not by their index.
			for (int i = 0; i < pManager->m_iGameEventCount; ++i)
			{
				m_listGameEvents.Items.Add(new string(Module1.GetText(pManager->GetGameEventAt(i))));
			}
		}
	}
}
