using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Crownwood.Magic.Docking;
using Genome;
using lorneNor;

namespace Genome
{
	/// <summary>
	/// Summary description for aCFormGUIToolboxProperties.
	/// </summary>
	public class aCFormGUIToolboxProperties : System.Windows.Forms.Form
	{
		public	 System.Windows.Forms.PropertyGrid	m_pPropertyGrid;
		private System.ComponentModel.IContainer 	components;

		protected Content					m_pDockingContent;
		protected aCFormGUIEditor			m_pGUIEditor;

		//
		// Code Model: Construction / destruction
		//

		public aCFormGUIToolboxProperties()
		{
			this._Invalidate();				// Init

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
		// Code Model: Construction / Destruction
		//

		public bool Create()
		{
			//
			// One-time object creation
			//

			components = new System.ComponentModel.Container();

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

		public void _Invalidate()
		{
			//
			// Initialise local member data
			//

			m_pDockingContent					= null;
			m_pGUIEditor						= null;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_pPropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.SuspendLayout();
			// 
			// m_pPropertyGrid
			// 
			this.m_pPropertyGrid.CommandsVisibleIfAvailable = true;
			this.m_pPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pPropertyGrid.LargeButtons = false;
			this.m_pPropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.m_pPropertyGrid.Location = new System.Drawing.Point(0, 0);
			this.m_pPropertyGrid.Name = "m_pPropertyGrid";
			this.m_pPropertyGrid.Size = new System.Drawing.Size(299, 342);
			this.m_pPropertyGrid.TabIndex = 0;
			this.m_pPropertyGrid.Text = "PropertyGrid";
			this.m_pPropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.m_pPropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.m_pPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.m_pPropertyGrid_PropertyValueChanged);
			// 
			// aCFormGUIToolboxProperties
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(299, 342);
			this.Controls.Add(this.m_pPropertyGrid);
			this.Name = "aCFormGUIToolboxProperties";
			this.Text = "GUI Properties";
			this.Load += new System.EventHandler(this.aCFormGUIToolboxProperties_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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

		public GUIWindow SelectedControl
		{
			get
			{
				// Yields null when nothing is selected or the selected object is not a GUIWindow.
				return m_pPropertyGrid.SelectedObject as GUIWindow;
			}

			set
			{
				m_pPropertyGrid.SelectedObject						= value;
			}
		}

		public GUIContext GUIContext
		{
			get
			{
				// Null until GUIEditor is assigned, so change notices are dropped before the
				// editor is wired in.
				return m_pGUIEditor != null ? m_pGUIEditor.Context : null;
			}
		}

		//
		// Event Handling
		//

		public void aCFormGUIToolboxProperties_Load(object sender, System.EventArgs e)
		{

		}

		public void m_pPropertyGrid_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			// Setting SelectedObject again to the same object makes the grid rebuild its rows, so
			// values that depend on the edited one are shown fresh.
			m_pPropertyGrid.SelectedObject					= m_pPropertyGrid.SelectedObject;

			// And notify the rest of the editor to repaint / reset etc.
			if( this.GUIContext != null )
			{
				this.GUIContext.RaiseValueChanged( this, m_pPropertyGrid.SelectedObject, e );
			}
		}
	}
}
