/*
 * Modal dialog that asks for one line of text (a folder name) and hands it back through the public
 * strResult field. Clicking OK and pressing Return in the text box both run OnButtonOK, which
 * copies the text, sets DialogResult to OK and closes the form. The caller should read strResult
 * only after ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Genome
{
	/// <summary>
	/// Dialog asking for the name of a new sector folder.
	/// </summary>
	public class aCFormDialogSectorAdminCreateFolder : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox m_textBoxFolder;
		private System.Windows.Forms.Label m_labelDescription;
		private System.Windows.Forms.Button m_buttonOK;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Only OnButtonOK sets this field, so it stays null if the form is closed any other way.
		/// An empty text box gives an empty string.
		/// </summary>
		public string strResult;

		public aCFormDialogSectorAdminCreateFolder()
		{
			InitializeComponent();
		}
		//////////////////////////////////////////////////////////////////////////
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		//////////////////////////////////////////////////////////////////////////
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_textBoxFolder = new System.Windows.Forms.TextBox();
			this.m_labelDescription = new System.Windows.Forms.Label();
			this.m_buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_textBoxFolder
			// 
			this.m_textBoxFolder.Location = new System.Drawing.Point(8, 8);
			this.m_textBoxFolder.Name = "m_textBoxFolder";
			this.m_textBoxFolder.Size = new System.Drawing.Size(328, 20);
			this.m_textBoxFolder.TabIndex = 0;
			this.m_textBoxFolder.Text = "";
			this.m_textBoxFolder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownEdit);
			// 
			// m_labelDescription
			// 
			this.m_labelDescription.Location = new System.Drawing.Point(8, 40);
			this.m_labelDescription.Name = "m_labelDescription";
			this.m_labelDescription.Size = new System.Drawing.Size(336, 16);
			this.m_labelDescription.TabIndex = 1;
			this.m_labelDescription.Text = "To create multiple sub folders, use slashes (e.g. folder/subFolder)";
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_buttonOK.Location = new System.Drawing.Point(344, 8);
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.Size = new System.Drawing.Size(56, 56);
			this.m_buttonOK.TabIndex = 2;
			this.m_buttonOK.Text = "OK";
			this.m_buttonOK.Click += new System.EventHandler(this.OnButtonOK);
			// 
			// aCFormDialogSectorAdminCreateFolder
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(410, 72);
			this.Controls.Add(this.m_buttonOK);
			this.Controls.Add(this.m_labelDescription);
			this.Controls.Add(this.m_textBoxFolder);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "aCFormDialogSectorAdminCreateFolder";
			this.Text = "Enter Folder Name";
			this.ResumeLayout(false);

		}
		#endregion

		//////////////////////////////////////////////////////////////////////////
		private void OnButtonOK(object sender, System.EventArgs e)
		{
			// No trimming or checking happens here, so an empty or slash-separated name is passed
			// on as typed.
			strResult = m_textBoxFolder.Text;
			// ShowDialog returns this value to the caller, and Close ends the modal loop.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}
		//////////////////////////////////////////////////////////////////////////
		private void OnKeyDownEdit(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Return acts as a click on OK.
			if (e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				this.OnButtonOK(sender, e);
			}
		}
	}
}
