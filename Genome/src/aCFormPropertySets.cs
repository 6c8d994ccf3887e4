/*
 * Offers, in a topmost dialog, the property-set classes the admin form's selected entity lacks,
 * adds the chosen one with its class defaults, and then hides. Create must run before the dialog
 * is first shown, since until then the class array is empty and so is the list. Each time the
 * dialog becomes visible, the list is rebuilt against the current entity. Add or a double-click
 * adds the selection and hands the entity back to the admin form, while Cancel and the user's
 * close only hide the dialog.
 */
using System;
using System.Windows.Forms;

namespace Genome
{
	/// <summary>
	/// The "Add Property" dialog of the property-set panel: lists the property-set classes the
	/// panel's entity does not have yet; the chosen one is added to the entity and the panel.
	/// </summary>
	public class aCFormPropertySets : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox m_pListBoxPropertySets;
		private System.Windows.Forms.Button m_pButtonAdd;
		private System.Windows.Forms.Button m_pButtonCancel;
		private System.Windows.Forms.Panel m_pPanelButtons;
		private System.ComponentModel.Container components = null;

		private string[] m_arrClassNames = new string[0];

		public aCFormPropertySets()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.m_pListBoxPropertySets = new System.Windows.Forms.ListBox();
			this.m_pButtonAdd = new System.Windows.Forms.Button();
			this.m_pButtonCancel = new System.Windows.Forms.Button();
			this.m_pPanelButtons = new System.Windows.Forms.Panel();
			this.m_pPanelButtons.SuspendLayout();
			this.SuspendLayout();
			this.m_pListBoxPropertySets.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pListBoxPropertySets.Name = "m_pListBoxPropertySets";
			this.m_pListBoxPropertySets.Sorted = true;
			this.m_pListBoxPropertySets.TabIndex = 0;
			this.m_pListBoxPropertySets.DoubleClick += new System.EventHandler(this.OnAdd);
			this.m_pButtonAdd.Location = new System.Drawing.Point(8, 6);
			this.m_pButtonAdd.Name = "m_pButtonAdd";
			this.m_pButtonAdd.Size = new System.Drawing.Size(75, 23);
			this.m_pButtonAdd.TabIndex = 1;
			this.m_pButtonAdd.Text = "&Add";
			this.m_pButtonAdd.Click += new System.EventHandler(this.OnAdd);
			this.m_pButtonCancel.Location = new System.Drawing.Point(91, 6);
			this.m_pButtonCancel.Name = "m_pButtonCancel";
			this.m_pButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.m_pButtonCancel.TabIndex = 2;
			this.m_pButtonCancel.Text = "&Cancel";
			this.m_pButtonCancel.Click += new System.EventHandler(this.OnCancel);
			this.m_pPanelButtons.Controls.Add(this.m_pButtonAdd);
			this.m_pPanelButtons.Controls.Add(this.m_pButtonCancel);
			this.m_pPanelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_pPanelButtons.Name = "m_pPanelButtons";
			this.m_pPanelButtons.Size = new System.Drawing.Size(240, 36);
			this.m_pPanelButtons.TabIndex = 3;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(240, 300);
			this.Controls.Add(this.m_pListBoxPropertySets);
			this.Controls.Add(this.m_pPanelButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "aCFormPropertySets";
			this.ShowInTaskbar = false;
			this.Text = "Add Property Set";
			this.TopMost = true;
			this.m_pPanelButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Takes the property-set classes from the engine.
		/// </summary>
		public void Create()
		{
			m_arrClassNames = Module1.s_arrPropertySetClasses;
		}

		private aCFormPropertySetAdmin FormPropertySetAdmin
		{
			get
			{
				return aCApplication.MainForm.FormPropertySetAdmin;
			}
		}

		/// <summary>
		/// Each time the dialog is shown, it lists the classes the entity does not have.
		/// </summary>
		protected override unsafe void OnVisibleChanged( EventArgs e )
		{
			base.OnVisibleChanged( e );
			if( this.Visible )
			{
				m_pListBoxPropertySets.Items.Clear();
				eCEntity* pEntity = FormPropertySetAdmin.SelectedEntity;
				// With no selected entity the loop does not run and the list stays empty.
				for( int i = 0; null != pEntity && i < m_arrClassNames.Length; ++i )
				{
					if( !Module1.HasPropertySet( pEntity, m_arrClassNames[i] ) )
					{
						m_pListBoxPropertySets.Items.Add( m_arrClassNames[i] );
					}
				}
			}
		}

		private unsafe void OnAdd( object sender, System.EventArgs e )
		{
			if( null != m_pListBoxPropertySets.SelectedItem )
			{
				eCEntity* pEntity = FormPropertySetAdmin.SelectedEntity;
				string strClassName = (string)m_pListBoxPropertySets.SelectedItem;
				Module1.AddPropertySet( pEntity, strClassName, eCPropertySetClasses.GetDefaults( strClassName ) );
				FormPropertySetAdmin.SetEntity( pEntity );
			}
			// Hides even with no selection, so Add with nothing picked acts as Cancel.
			Hide();
		}

		private void OnCancel( object sender, System.EventArgs e )
		{
			Hide();
		}

		protected override void OnFormClosing( FormClosingEventArgs e )
		{
			if( e.CloseReason == CloseReason.UserClosing )
			{
				// Only the user's close is cancelled, and other close reasons proceed.
				e.Cancel = true;
				Hide();
			}
		}
	}
}
