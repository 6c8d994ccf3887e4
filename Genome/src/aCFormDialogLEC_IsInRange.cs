/*
 * A dialog that edits an IsInRange condition through the raw pointer m_pCond, which holds four
 * floats at byte offsets 8, 12, 16 and 20: X, Y, Z, then range. On Load those floats fill the text
 * boxes. Get CamPos fills only the position boxes from the camera. OK writes all four back, and
 * only if every box parses. Cancel leaves memory untouched.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Genome
{
	public partial class aCFormDialogLEC_IsInRange : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox m_posX;
		private System.Windows.Forms.TextBox m_posY;
		private System.Windows.Forms.TextBox m_posZ;
		private System.Windows.Forms.Button m_btOK;
		private System.Windows.Forms.Button m_btCancel;
		/// <summary>
		/// Points at a condition the caller owns; Dispose never frees it.
		/// </summary>
		unsafe public aCLECondition_IsInRange* m_pCond;
		private System.Windows.Forms.TextBox m_range;
		private System.Windows.Forms.Button m_btGetCamPos;
		private System.ComponentModel.Container components;

		unsafe public aCFormDialogLEC_IsInRange()
		{
			// Callers must set m_pCond after construction and before showing the dialog.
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
			this.m_range = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_posX = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_posY = new System.Windows.Forms.TextBox();
			this.m_posZ = new System.Windows.Forms.TextBox();
			this.m_btOK = new System.Windows.Forms.Button();
			this.m_btCancel = new System.Windows.Forms.Button();
			this.m_btGetCamPos = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_range
			// 
			this.m_range.Location = new System.Drawing.Point(72, 36);
			this.m_range.Name = "m_range";
			this.m_range.Size = new System.Drawing.Size(56, 20);
			this.m_range.TabIndex = 0;
			this.m_range.Text = "100";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 39);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Range (cm)";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_posX
			// 
			this.m_posX.Location = new System.Drawing.Point(208, 8);
			this.m_posX.Name = "m_posX";
			this.m_posX.Size = new System.Drawing.Size(48, 20);
			this.m_posX.TabIndex = 0;
			this.m_posX.Text = "0";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(130, 11);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 69);
			this.label2.TabIndex = 1;
			this.label2.Text = "from position";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_posY
			// 
			this.m_posY.Location = new System.Drawing.Point(208, 32);
			this.m_posY.Name = "m_posY";
			this.m_posY.Size = new System.Drawing.Size(48, 20);
			this.m_posY.TabIndex = 0;
			this.m_posY.Text = "0";
			// 
			// m_posZ
			// 
			this.m_posZ.Location = new System.Drawing.Point(208, 56);
			this.m_posZ.Name = "m_posZ";
			this.m_posZ.Size = new System.Drawing.Size(48, 20);
			this.m_posZ.TabIndex = 0;
			this.m_posZ.Text = "0";
			// 
			// m_btOK
			// 
			this.m_btOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btOK.Location = new System.Drawing.Point(424, 48);
			this.m_btOK.Name = "m_btOK";
			this.m_btOK.Size = new System.Drawing.Size(56, 23);
			this.m_btOK.TabIndex = 2;
			this.m_btOK.Text = "&OK";
			this.m_btOK.Click += new System.EventHandler(this.OnOK);
			// 
			// m_btCancel
			// 
			this.m_btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btCancel.Location = new System.Drawing.Point(424, 16);
			this.m_btCancel.Name = "m_btCancel";
			this.m_btCancel.Size = new System.Drawing.Size(56, 23);
			this.m_btCancel.TabIndex = 2;
			this.m_btCancel.Text = "&Cancel";
			this.m_btCancel.Click += new System.EventHandler(this.OnCancel);
			// 
			// m_btGetCamPos
			// 
			this.m_btGetCamPos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btGetCamPos.Location = new System.Drawing.Point(264, 32);
			this.m_btGetCamPos.Name = "m_btGetCamPos";
			this.m_btGetCamPos.Size = new System.Drawing.Size(80, 23);
			this.m_btGetCamPos.TabIndex = 2;
			this.m_btGetCamPos.Text = "Get CamPos";
			this.m_btGetCamPos.Click += new System.EventHandler(this.OnGetCamPos);
			// 
			// aCFormDialogLEC_IsInRange
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(488, 86);
			this.Controls.Add(this.m_btOK);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_range);
			this.Controls.Add(this.m_posX);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_posY);
			this.Controls.Add(this.m_posZ);
			this.Controls.Add(this.m_btCancel);
			this.Controls.Add(this.m_btGetCamPos);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Location = new System.Drawing.Point(248, 104);
			this.Name = "aCFormDialogLEC_IsInRange";
			this.Text = "Logical Editor - Edit Condition - IsInRange";
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}
		#endregion
	
		/// <summary>
		/// Shows the condition's range and position.
		/// </summary>
		unsafe private void OnLoad(object sender, System.EventArgs e)
		{
			// ToString and the float.TryParse in OnOK both use the current culture, so values
			// shown here parse back unchanged.
			m_posX.Text	= (*(float*)((byte*)m_pCond+8)).ToString();
			m_posY.Text	= (*(float*)((byte*)m_pCond+12)).ToString();
			m_posZ.Text	= (*(float*)((byte*)m_pCond+16)).ToString();
			m_range.Text	= (*(float*)((byte*)m_pCond+20)).ToString();
		}

		/// <summary>
		/// Writes the position and range into the condition and closes with OK; a field that is
		/// not a number is named and the dialog stays open.
		/// </summary>
		unsafe private void OnOK(object sender, System.EventArgs e)
		{
			// This order must match the offsets read in OnLoad, because index i is written to
			// offset 8+i*4.
			TextBox[] arrFields	= { m_posX, m_posY, m_posZ, m_range };
			float[] arrValues	= new float[4];
			for (int i = 0; i < 4; i++)
			{
				// Every field is parsed before anything is written, so one bad entry leaves the
				// whole condition unchanged.
				if (!float.TryParse(arrFields[i].Text, out arrValues[i]))
				{
					MessageBox.Show(this, "\"" + arrFields[i].Text + "\" is not a number.", this.Text);
					return;
				}
			}
			// For example, i=0 writes offset 8 (X), and i=3 writes 8+12=20, the range.
			for (int i = 0; i < 4; i++)
			{
				*(float*)((byte*)m_pCond+8+i*4)	= arrValues[i];
			}
			// On a modal form, setting DialogResult closes it.
			this.DialogResult	= DialogResult.OK;
		}

		/// <summary>
		/// The position becomes the camera position of the current render window.
		/// </summary>
		unsafe private void OnGetCamPos(object sender, System.EventArgs e)
		{
			// Only the text boxes change here; the condition itself is updated only when OK is
			// pressed.
			bCVector vecCamPos	= ((aCFormMainApp)Module1.GetEditorMainApp()->GetMainApp()).FormViewAdmin.CurrentRenderWindow.CameraPosition;
			m_posX.Text	= vecCamPos.x.ToString();
			m_posY.Text	= vecCamPos.y.ToString();
			m_posZ.Text	= vecCamPos.z.ToString();
		}

		/// <summary>
		/// Shown modally, the button's DialogResult closes the form; nothing is written, so the
		/// condition keeps its values.
		/// </summary>
		private void OnCancel(object sender, System.EventArgs e)
		{
		
		}
	}
}
