/*
 * Shows, in a tool window holding one details-view list, the linked-joint values of the property
 * entity of the main app's current render window, and hides rather than closes when the user
 * closes it. InitListViewCurrentEntity must be called to refresh it: it clears the list, then adds
 * one row per shape index that the joint property-set class's physics system reports for that
 * entity.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Genome
{
	/// <summary>
	/// The physics admin: lists the joint links of the view's current entity.
	/// </summary>
	public class aCFormPhysicsAdmin : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView m_lvLinks;
		private System.Windows.Forms.ColumnHeader m_chLink;
		private System.ComponentModel.Container components = null;

		public aCFormPhysicsAdmin()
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.m_lvLinks = new System.Windows.Forms.ListView();
			this.m_chLink = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// m_lvLinks
			// 
			this.m_lvLinks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.m_chLink});
			this.m_lvLinks.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lvLinks.Name = "m_lvLinks";
			this.m_lvLinks.TabIndex = 0;
			this.m_lvLinks.View = System.Windows.Forms.View.Details;
			// 
			// m_chLink
			// 
			this.m_chLink.Text = "Linked Joint";
			this.m_chLink.Width = 200;
			// 
			// aCFormPhysicsAdmin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(240, 200);
			this.Controls.Add(this.m_lvLinks);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "aCFormPhysicsAdmin";
			this.Text = "Physics Admin";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClose);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Fills the list with the links of the view's property entity.
		/// </summary>
		public unsafe void InitListViewCurrentEntity()
		{
			// Cleared before the null check, so having no entity leaves an empty list rather than
			// stale rows.
			m_lvLinks.Items.Clear();
			eCEntity* pEntity = ((aCFormMainApp)aCEditorMainApp.Instance()->GetMainApp()).FormViewAdmin.CurrentRenderWindow.ViewMode.PropertyEntity;
			if (pEntity == null)
			{
				return;
			}
			eCPhysicsSystem pPhysicsSystem = MW.GetInstanceEditor().GetPhysicsSystem(Array.IndexOf(Module1.s_arrPropertySetClasses, "eCJoint_PS"));
			for (int i = 0; i < pPhysicsSystem.GetShapeCount(pEntity); i++)
			{
				m_lvLinks.Items.Add(pPhysicsSystem.GetShapeValue(pEntity, i));
			}
		}

		/// <summary>
		/// Closing by the user hides the window; the main window keeps it.
		/// </summary>
		private void OnClose(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
		}
	}
}
