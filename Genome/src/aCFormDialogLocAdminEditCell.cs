/*
 * Collects one string in a small fixed tool window with a text box and an OK button. Clicking OK
 * or pressing Return in the box copies the box text into strResult, sets DialogResult to OK and
 * closes the window. Callers read strResult once ShowDialog returns OK.
 */
namespace Genome {
  using System;
  using System.Drawing;
  using System.Windows.Forms;

  public class aCFormDialogLocAdminEditCell : System.Windows.Forms.Form {
    private System.Windows.Forms.TextBox m_textBoxFolder;
    private System.Windows.Forms.Button m_buttonOK;
    private System.ComponentModel.Container components;

    /// <summary>
    /// Stays null unless OK or Return was used, so check DialogResult first.
    /// </summary>
    public string strResult;

    public aCFormDialogLocAdminEditCell() {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing) {
      if(disposing) {
        if(components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

	#region Windows Form Designer generated code

    private void InitializeComponent() {
      this.m_textBoxFolder = new System.Windows.Forms.TextBox();
      this.m_buttonOK = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // m_textBoxFolder
      // 
      this.m_textBoxFolder.Dock = System.Windows.Forms.DockStyle.Left;
      this.m_textBoxFolder.Location = new System.Drawing.Point(0, 0);
      this.m_textBoxFolder.Name = "m_textBoxFolder";
      this.m_textBoxFolder.Size = new System.Drawing.Size(320, 20);
      this.m_textBoxFolder.TabIndex = 0;
      this.m_textBoxFolder.Text = "";
      this.m_textBoxFolder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownEdit);
      // 
      // m_buttonOK
      // 
      this.m_buttonOK.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_buttonOK.Location = new System.Drawing.Point(320, 0);
      this.m_buttonOK.Name = "m_buttonOK";
      this.m_buttonOK.Size = new System.Drawing.Size(34, 24);
      this.m_buttonOK.TabIndex = 2;
      this.m_buttonOK.Text = "OK";
      this.m_buttonOK.Click += new System.EventHandler(this.OnButtonOK);
      // 
      // aCFormDialogLocAdminEditCell
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(354, 24);
      this.Controls.Add(this.m_buttonOK);
      this.Controls.Add(this.m_textBoxFolder);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "aCFormDialogLocAdminEditCell";
      this.Text = "Enter String";
      this.ResumeLayout(false);

    }
    #endregion

    private void OnButtonOK(object sender, System.EventArgs e) {
      this.strResult = m_textBoxFolder.Text;
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    private void OnKeyDownEdit(object sender, System.Windows.Forms.KeyEventArgs e) {
      // Return reuses the OK handler, so both ways of confirming fill strResult the same way.
      if (e.KeyCode == Keys.Return) {
        this.OnButtonOK(sender, e);
      }
    }

  }
}
