/*
 * Shows either one property set or an entity's native properties as a collapsible panel. A title
 * button toggles between the full height and the title bar's height, and a property inspector
 * fills the space below it. For a real set, the Remove button takes the set off the entity, out of
 * the property-set admin's combo box and off the parent panel, and then disposes the control.
 */
using System;
using System.Windows.Forms;

namespace Genome
{
	/// <summary>
	/// One collapsible element of the property-set panel: a title bar with the set's class name,
	/// which opens and closes the element, a Remove button, and a property inspector of the set.
	/// </summary>
	public class aCPanelPropertySetElement : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel m_pPanelTitle;
		private System.Windows.Forms.Button m_pButtonTitle;
		private System.Windows.Forms.Button m_pButtonRemove;
		private System.Windows.Forms.Panel m_pPanelInspector;
		private System.ComponentModel.Container components = null;

		private aCPropertyInspector m_pPropertyInspector;
		private unsafe eCEntityPropertySet* m_pPropertySet;
		private int m_iExpandedHeight;

		public aCPanelPropertySetElement()
		{
			InitializeComponent();
			m_pPropertyInspector = new aCPropertyInspector();
			m_pPropertyInspector.EnableHelpPanel(false);
			m_pPropertyInspector.EnableToolBar(false);
			// The inspector draws into the panel below the title, with its help panel and toolbar
			// turned off.
			m_pPropertyInspector.AttachControl(m_pPanelInspector);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The inspector's editor is cleared before the child controls are disposed.
				m_pPropertyInspector.ClearEditor();
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.m_pPanelTitle = new System.Windows.Forms.Panel();
			this.m_pButtonTitle = new System.Windows.Forms.Button();
			this.m_pButtonRemove = new System.Windows.Forms.Button();
			this.m_pPanelInspector = new System.Windows.Forms.Panel();
			this.m_pPanelTitle.SuspendLayout();
			this.SuspendLayout();
			this.m_pPanelTitle.Controls.Add(this.m_pButtonTitle);
			this.m_pPanelTitle.Controls.Add(this.m_pButtonRemove);
			this.m_pPanelTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_pPanelTitle.Name = "m_pPanelTitle";
			this.m_pPanelTitle.Size = new System.Drawing.Size(300, 22);
			this.m_pPanelTitle.TabIndex = 0;
			this.m_pButtonTitle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pButtonTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_pButtonTitle.Name = "m_pButtonTitle";
			this.m_pButtonTitle.TabIndex = 0;
			this.m_pButtonTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_pButtonTitle.UseMnemonic = false;
			this.m_pButtonTitle.Click += new System.EventHandler(this.OnTitleClick);
			this.m_pButtonRemove.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_pButtonRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_pButtonRemove.Name = "m_pButtonRemove";
			this.m_pButtonRemove.Size = new System.Drawing.Size(64, 22);
			this.m_pButtonRemove.TabIndex = 1;
			this.m_pButtonRemove.Text = "&Remove";
			this.m_pButtonRemove.Click += new System.EventHandler(this.OnRemoveClick);
			this.m_pPanelInspector.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pPanelInspector.Name = "m_pPanelInspector";
			this.m_pPanelInspector.TabIndex = 1;
			this.Controls.Add(this.m_pPanelInspector);
			this.Controls.Add(this.m_pPanelTitle);
			this.Name = "aCPanelPropertySetElement";
			this.Size = new System.Drawing.Size(300, 200);
			this.m_pPanelTitle.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public aCPropertyInspector AccessPropertyInspector()
		{
			return m_pPropertyInspector;
		}

		/// <summary>
		/// The native entity properties: they cannot be removed.
		/// </summary>
		public unsafe void SetPropertySet( eCEntity* a_pEntity )
		{
			// No set is stored and Remove is hidden, so OnRemoveClick cannot be reached for the
			// native properties.
			m_pPropertySet = null;
			this.Text = "Native Entity Properties";
			m_pButtonTitle.Text = this.Text;
			m_pButtonRemove.Visible = false;
			aCPropertyObjectView pView = new aCPropertyObjectView();
			pView.AddEntity( a_pEntity, this.Text );
			m_pPropertyInspector.SelectView( pView );
		}

		public unsafe void SetPropertySet( eCEntityPropertySet* a_pPropertySet )
		{
			m_pPropertySet = a_pPropertySet;
			this.Text = new string( Module1.GetText( &a_pPropertySet->m_strClassName ) );
			m_pButtonTitle.Text = this.Text;
			m_pPropertyInspector.SelectPropertyObject( a_pPropertySet );
		}

		/// <summary>
		/// Only the title bar stays; Expand gives back the height from before.
		/// </summary>
		public void Collapse()
		{
			// Any height above the title bar's counts as expanded: at 200 it saves 200 and shrinks
			// to the title's 22, and Expand then restores 200.
			if( this.Height > m_pPanelTitle.Height )
			{
				m_iExpandedHeight = this.Height;
				this.Height = m_pPanelTitle.Height;
			}
		}

		public void Expand()
		{
			// Only a collapsed element grows, back to the height saved by its last Collapse.
			if( this.Height == m_pPanelTitle.Height )
			{
				this.Height = m_iExpandedHeight;
			}
		}

		private void OnTitleClick( object sender, System.EventArgs e )
		{
			if( this.Height == m_pPanelTitle.Height )
			{
				Expand();
			}
			else
			{
				Collapse();
			}
		}

		/// <summary>
		/// Takes the set off the panel's entity, out of the combo box and off the panel.
		/// </summary>
		private unsafe void OnRemoveClick( object sender, System.EventArgs e )
		{
			aCFormPropertySetAdmin pFormPropertySetAdmin = aCEditorMainApp.Instance()->GetFormMainApp().FormPropertySetAdmin;
			// The editor lets go of the set first, and the combo box entry is found by the set's
			// class name while the set still exists. The set is then removed from the entity.
			m_pPropertyInspector.ClearEditor();
			pFormPropertySetAdmin.RemovePropertySetFromComboBox( &m_pPropertySet->m_strClassName );
			eCPropertySetClasses.RemovePropertySet( pFormPropertySetAdmin.SelectedEntity, m_pPropertySet );
			m_pPropertySet = null;
			// The control leaves its parent before it is disposed.
			this.Parent.Controls.Remove( this );
			this.Dispose();
		}
	}
}
