/*
 * A resizable, always-on-top tool window whose one panel fills the client area and hosts a
 * property inspector. The constructor builds the panel, and Create must be called afterwards to
 * make the inspector, turn off its help panel and toolbar, and attach it to that panel.
 */
using System.ComponentModel;

namespace Genome
{
	public class aCFormDialogPropertySetEditor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel m_panelPropertySet;
		
		/// <summary>
		/// Stays null until Create runs.
		/// </summary>
		public aCPropertyInspector m_pPropertyInspector;
		private System.ComponentModel.Container components = null;

		public aCFormDialogPropertySetEditor()
		{
			//
			// Required for Windows Form Designer support
			//
			this.Invalidate();
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_panelPropertySet = new System.Windows.Forms.Panel();

			this.SuspendLayout();
			this.m_panelPropertySet.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelPropertySet.Location = new System.Drawing.Point(0, 0);
			this.m_panelPropertySet.Name = "m_panelPropertySet";
			this.m_panelPropertySet.Size = new System.Drawing.Size(512, 478);
			this.m_panelPropertySet.TabIndex = 0;

			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(512, 478);
			this.Controls.Add(this.m_panelPropertySet);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "aCFormDialogPropertySetEditor";
			this.Text = "PropertySet Editor";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Relies on m_panelPropertySet, which exists only once the constructor has run
		/// InitializeComponent.
		/// </summary>
		public void Create()
		{
			m_pPropertyInspector = new aCPropertyInspector();
			m_pPropertyInspector.EnableHelpPanel(false);
			m_pPropertyInspector.EnableToolBar(false);
			m_pPropertyInspector.AttachControl(this.m_panelPropertySet);
		}


	}
}
