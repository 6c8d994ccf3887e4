/*
 * Dialog that asks for the name of a new language in one text box. Clicking OK or pressing Return
 * in the box both go through OnButtonOK, which copies the typed text into strResult, marks the
 * dialog result as OK and closes the form.
 */
using System;

using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Genome
{
	public class aCFormDialogLocAdminCreateLanguage : System.Windows.Forms.Form
	{
        private System.Windows.Forms.TextBox m_textBoxFolder;
        private System.Windows.Forms.Button m_buttonOK;
        private System.Windows.Forms.Label m_labelExample;

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Filled by OnButtonOK with the raw text box contents, which may be empty or untrimmed;
        /// nothing here checks the name.
        /// </summary>
        public string strResult = null;

		public aCFormDialogLocAdminCreateLanguage()
		{
			InitializeComponent();
		}
        		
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


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_textBoxFolder  = new System.Windows.Forms.TextBox();
            this.m_buttonOK       = new System.Windows.Forms.Button();
            this.m_labelExample   = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.m_textBoxFolder.Location = new System.Drawing.Point(8, 8);
            this.m_textBoxFolder.Name = "m_textBoxFolder";
            this.m_textBoxFolder.Size = new System.Drawing.Size(328, 20);
            this.m_textBoxFolder.TabIndex = 0;
            this.m_textBoxFolder.Text = "";
            this.m_textBoxFolder.KeyDown += new KeyEventHandler(this.OnKeyDownEdit);

            this.m_buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonOK.Location = new System.Drawing.Point(344, 8);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new System.Drawing.Size(56, 48);
            this.m_buttonOK.TabIndex = 2;
            this.m_buttonOK.Text = "OK";
            this.m_buttonOK.Click += new System.EventHandler(this.OnButtonOK);

            this.m_labelExample.Location = new System.Drawing.Point(8, 32);
            this.m_labelExample.Name = "m_labelExample";
            this.m_labelExample.Size = new System.Drawing.Size(328, 23);
            this.m_labelExample.TabIndex = 3;
            this.m_labelExample.Text = "e.g. \"english\", \"german\", \"dutch\" etc...";
            this.m_labelExample.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(410, 64);
            this.Controls.Add(this.m_labelExample);
            this.Controls.Add(this.m_buttonOK);
            this.Controls.Add(this.m_textBoxFolder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "aCFormDialogLocAdminCreateLanguage";
            this.Text = "Enter Name of new language";
            this.ResumeLayout(false);
		}
		#endregion
        private void OnButtonOK(object sender, System.EventArgs e)
        {
            strResult = m_textBoxFolder.Text;
            // This is what a ShowDialog caller sees as the outcome.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void OnKeyDownEdit(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Return does exactly what the OK button does; KeyEventArgs is passed on as plain
                // EventArgs.
                OnButtonOK(sender, e);
            }
        }


	}
}
