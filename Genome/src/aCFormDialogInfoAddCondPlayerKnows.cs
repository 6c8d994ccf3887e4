/*
 * A small fixed tool window with one text box and an OK button. Pressing OK, or Return in the box,
 * copies the text into strResult, sets DialogResult to OK and closes the form. Any other way of
 * closing leaves strResult unassigned.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GenomeControls;


//------------------------------------------------------------------------------
namespace Genome
{
	/// <summary>
	/// Single-line prompt for a game event name; the caller reads strResult after a DialogResult of
	/// OK.
	/// </summary>
	public class aCFormDialogInfoAddCondPlayerKnows : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox m_textBoxFolder;
		private System.Windows.Forms.Button m_buttonOK;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Null on a fresh instance until OK or Return is used. Closing with the window's own close
		/// box therefore leaves it null.
		/// </summary>
		public String strResult;

		public aCFormDialogInfoAddCondPlayerKnows()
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
			this.m_textBoxFolder = new System.Windows.Forms.TextBox();
			this.m_buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_textBoxFolder
			// 
			this.m_textBoxFolder.Location = new System.Drawing.Point(8, 8);
			this.m_textBoxFolder.Name = "m_textBoxFolder";
			this.m_textBoxFolder.Size = new System.Drawing.Size(208, 20);
			this.m_textBoxFolder.TabIndex = 0;
			this.m_textBoxFolder.Text = "";
			this.m_textBoxFolder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownEdit);
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_buttonOK.Location = new System.Drawing.Point(224, 8);
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.Size = new System.Drawing.Size(56, 24);
			this.m_buttonOK.TabIndex = 2;
			this.m_buttonOK.Text = "OK";
			this.m_buttonOK.Click += new System.EventHandler(this.OnButtonOK);
			// 
			// aCFormDialogInfoAddCondPlayerKnows
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(290, 40);
			this.Controls.Add(this.m_buttonOK);
			this.Controls.Add(this.m_textBoxFolder);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "aCFormDialogInfoAddCondPlayerKnows";
			this.Text = "Enter Game Event";
			this.ResumeLayout(false);
		}

		private void	OnButtonOK( object sender, System.EventArgs e )
		{
			// strResult is set before closing so it is readable once ShowDialog returns; it may be
			// empty.
			this.strResult = this.m_textBoxFolder.Text;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void OnKeyDownEdit(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyCode excludes modifiers, so Shift+Return or Ctrl+Return also confirm.
			Keys key = e.KeyCode;
			// Return confirms the same way as the OK button.
			if( key == System.Windows.Forms.Keys.Return )
			{
				// The key arguments are passed on as plain EventArgs; OnButtonOK reads neither
				// argument.
				OnButtonOK( sender, e );
			}
		}
	}
}
