using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Genome
{
	public class aCFormDialogLEC_IsEntityType : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_btOK;
		private System.Windows.Forms.Button m_btCancel;
		/// <summary>
		/// Condition being edited; the caller must assign it before the form loads, as OnLoad and
		/// OnOK dereference it.
		/// </summary>
		unsafe public aCLECondition_IsEntityType* m_pCond;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox m_type;
		private System.ComponentModel.Container components;

		unsafe public aCFormDialogLEC_IsEntityType()
		{
			m_pCond	= null;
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
			this.m_btOK = new System.Windows.Forms.Button();
			this.m_btCancel = new System.Windows.Forms.Button();
			this.m_type = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_btOK
			// 
			this.m_btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btOK.Location = new System.Drawing.Point(168, 8);
			this.m_btOK.Name = "m_btOK";
			this.m_btOK.Size = new System.Drawing.Size(32, 23);
			this.m_btOK.TabIndex = 2;
			this.m_btOK.Text = "&OK";
			this.m_btOK.Click += new System.EventHandler(this.OnOK);
			// 
			// m_btCancel
			// 
			this.m_btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btCancel.Location = new System.Drawing.Point(208, 8);
			this.m_btCancel.Name = "m_btCancel";
			this.m_btCancel.Size = new System.Drawing.Size(56, 23);
			this.m_btCancel.TabIndex = 2;
			this.m_btCancel.Text = "&Cancel";
			this.m_btCancel.Click += new System.EventHandler(this.OnCancel);
			// 
			// m_type
			// 
			this.m_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_type.Items.AddRange(new object[] {
														"Dynamic Entity",
														"Spatial Entity",
														"Template Entity"});
			this.m_type.Location = new System.Drawing.Point(40, 8);
			this.m_type.Name = "m_type";
			this.m_type.Size = new System.Drawing.Size(121, 21);
			this.m_type.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 23);
			this.label1.TabIndex = 4;
			this.label1.Text = "Type";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// aCFormDialogLEC_IsEntityType
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(272, 38);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_type);
			this.Controls.Add(this.m_btOK);
			this.Controls.Add(this.m_btCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Location = new System.Drawing.Point(248, 104);
			this.Name = "aCFormDialogLEC_IsEntityType";
			this.Text = "Logical Editor - Edit Condition - IsEntityType";
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}
		#endregion
	
		/// <summary>
		/// Reads the int 8 bytes into the condition as the combo index, so 0, 1 or 2 selects the
		/// listed types in order.
		/// </summary>
		unsafe private void OnLoad(object sender, System.EventArgs e)
		{
			 m_type.SelectedIndex = *(int*)((byte*)m_pCond+8);
		}
		
		/// <summary>
		/// Cancel's DialogResult closes the dialog, so the condition stays unwritten.
		/// </summary>
		private void OnCancel(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Writes the chosen index back to the same offset OnLoad read.
		/// </summary>
		unsafe private void OnOK(object sender, System.EventArgs e)
		{
			*(int*)((byte*)m_pCond+8) = m_type.SelectedIndex;
		}
	}
}
