/*
 * Modal dialog that asks for a file path and hands it back through the public strResult field. The
 * path can be typed, or picked with the browse button, which copies the chosen file name into the
 * edit box. OK and Return both run OnButtonOK, which copies the box into strResult, sets
 * DialogResult to OK and closes the form. The Cancel button's DialogResult is Cancel, so WinForms
 * closes the modal form without touching strResult.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Genome
{
	/// <summary>
	/// Dialog asking for the path of a new sound sample.
	/// </summary>
	public class aCFormDialogSoundEditorCreateSample : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_buttonBrowsePath;
		private System.Windows.Forms.Button m_buttonCancel;
		private System.Windows.Forms.TextBox m_editPath;
		private System.Windows.Forms.Label m_labelName;
		private System.Windows.Forms.Button m_buttonOK;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Only OnButtonOK sets this field, so it stays null after Cancel or closing the window.
		/// </summary>
		public string strResult;

		public aCFormDialogSoundEditorCreateSample()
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
			this.m_buttonBrowsePath = new System.Windows.Forms.Button();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_editPath = new System.Windows.Forms.TextBox();
			this.m_labelName = new System.Windows.Forms.Label();
			this.m_buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_buttonBrowsePath
			// 
			this.m_buttonBrowsePath.Location = new System.Drawing.Point(344, 16);
			this.m_buttonBrowsePath.Name = "m_buttonBrowsePath";
			this.m_buttonBrowsePath.Size = new System.Drawing.Size(24, 21);
			this.m_buttonBrowsePath.TabIndex = 15;
			this.m_buttonBrowsePath.Text = "...";
			this.m_buttonBrowsePath.Click += new System.EventHandler(this.OnButtonBrowse);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.Location = new System.Drawing.Point(248, 48);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(56, 21);
			this.m_buttonCancel.TabIndex = 14;
			this.m_buttonCancel.Text = "Cancel";
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// m_editPath
			// 
			this.m_editPath.Location = new System.Drawing.Point(120, 16);
			this.m_editPath.Name = "m_editPath";
			this.m_editPath.Size = new System.Drawing.Size(216, 20);
			this.m_editPath.TabIndex = 13;
			this.m_editPath.Text = "";
			this.m_editPath.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownEdit);
			// 
			// m_labelName
			// 
			this.m_labelName.Location = new System.Drawing.Point(8, 16);
			this.m_labelName.Name = "m_labelName";
			this.m_labelName.Size = new System.Drawing.Size(100, 21);
			this.m_labelName.TabIndex = 12;
			this.m_labelName.Text = "Path";
			this.m_labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.Location = new System.Drawing.Point(312, 48);
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.Size = new System.Drawing.Size(56, 21);
			this.m_buttonOK.TabIndex = 9;
			this.m_buttonOK.Text = "OK";
			this.m_buttonOK.Click += new System.EventHandler(this.OnButtonOK);
			// 
			// aCFormDialogSoundEditorCreateSample
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(378, 80);
			this.Controls.Add(this.m_buttonBrowsePath);
			this.Controls.Add(this.m_buttonCancel);
			this.Controls.Add(this.m_editPath);
			this.Controls.Add(this.m_labelName);
			this.Controls.Add(this.m_buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "aCFormDialogSoundEditorCreateSample";
			this.Text = "New Sample";
			this.ResumeLayout(false);

		}
		#endregion

		//////////////////////////////////////////////////////////////////////////
		private void OnButtonOK(object sender, System.EventArgs e)
		{
			// The path is taken as typed and is not checked for existence.
			this.strResult = this.m_editPath.Text;
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}
		//////////////////////////////////////////////////////////////////////////
		private void OnButtonBrowse(object sender, System.EventArgs e)
		{
			// No filter or start folder is set, so the user can pick any file.
			System.Windows.Forms.OpenFileDialog pDialog = new System.Windows.Forms.OpenFileDialog();
			// Passing this form as owner keeps the file dialog above it. If the user cancels, the
			// edit box keeps its old text.
			if (pDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				this.m_editPath.Text = pDialog.FileName;
			}
		}
		//////////////////////////////////////////////////////////////////////////
		private void OnKeyDownEdit(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Return acts as a click on OK, so the path can be confirmed without the mouse.
			if (e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				this.OnButtonOK(sender, e);
			}
		}
	}
}
