using System;
using System.Drawing;
using System.Windows.Forms;

namespace Genome {
	/// <summary>
	/// The node of one shader element in the shader material editor: the class name, one row per
	/// input with its connector on the left, the output connector at the right of the title and the
	/// preview. Dragging the node moves it and selects it; dragging from an input connector starts a
	/// connection that the editor's panel finishes.
	/// </summary>
	public class aCFormShaderNode : System.Windows.Forms.UserControl
	{
		protected const int c_iTitleHeight = 16;
		protected const int c_iRowHeight = 16;
		protected const int c_iPreviewSize = 32;

		protected aCFormShaderMaterialEditor		m_pShaderMaterialEditor;
		protected unsafe eCShaderEllementBase*		m_pShaderEllement;
		protected Bitmap							m_pPreview;
		protected bool								m_bMoving;
		protected Point								m_ptMoveStart;

		private System.ComponentModel.Container components = null;

		public aCFormShaderNode(aCFormShaderMaterialEditor a_pShaderMaterialEditor)
		{
			m_pShaderMaterialEditor = a_pShaderMaterialEditor;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (m_pPreview != null)
				{
					m_pPreview.Dispose();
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
			this.SuspendLayout();
			// 
			// aCFormShaderNode
			// 
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Name = "aCFormShaderNode";
			this.Size = new System.Drawing.Size(176, 52);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.aCFormShaderNode_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.aCFormShaderNode_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.aCFormShaderNode_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.aCFormShaderNode_MouseUp);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The node takes the height its inputs need, its place from the element's rectangle and
		/// writes its own rectangle back into the element; its preview is drawn on the next tick.
		/// </summary>
		public unsafe void SetShaderEllement(eCShaderEllementBase* a_pShaderEllement)
		{
			m_pShaderEllement = a_pShaderEllement;
			// a new node has no preview yet
			m_pShaderEllement->SetPreviewDirty(true);
			this.Height = c_iTitleHeight + Math.Max(a_pShaderEllement->GetNumInputs() * c_iRowHeight, c_iPreviewSize + 4) + 2;
			m_pShaderMaterialEditor.SetShaderNodeLayoutFromEllement(this);
			m_pShaderMaterialEditor.OnShaderMoved(this);
		}
		public unsafe eCShaderEllementBase* GetShaderEllement() {
			return(m_pShaderEllement);
		}

		/// <summary>
		/// Where the connection of an input ends, in the coordinates of the editor's panel.
		/// </summary>
		public Point GetInputPoint(int a_iInput) {
			return(new Point(this.Left, this.Top + c_iTitleHeight + a_iInput * c_iRowHeight + c_iRowHeight / 2));
		}
		/// <summary>
		/// Where the connections of the output start, in the coordinates of the editor's panel.
		/// </summary>
		public Point GetOutputPoint() {
			return(new Point(this.Right, this.Top + c_iTitleHeight / 2));
		}

		/// <summary>
		/// Draws the element's preview at the time in seconds and clears its dirty flag.
		/// </summary>
		public unsafe void UpdatePreview(float a_fTime) {
			if (null == m_pPreview) {
				m_pPreview = new Bitmap(c_iPreviewSize, c_iPreviewSize);
			}
			m_pShaderEllement->RenderPreview(m_pPreview, a_fTime);
			m_pShaderEllement->SetPreviewDirty(false);
			this.Invalidate();
		}

		private unsafe void aCFormShaderNode_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			bool	bSelected = m_pShaderMaterialEditor.GetSelectedShaderNode() == this;
			e.Graphics.FillRectangle(bSelected ? SystemBrushes.Highlight : SystemBrushes.ControlDark, 0, 0, this.Width, c_iTitleHeight);
			e.Graphics.DrawString(m_pShaderEllement->GetClassName(), this.Font, bSelected ? SystemBrushes.HighlightText : SystemBrushes.ControlLightLight, 2, 1);
			if (m_pShaderEllement->GetClass().m_iOutput != 0) {
				e.Graphics.FillRectangle(SystemBrushes.ControlText, this.Width - 9, 4, 7, 7);
			}
			int	i;
			for (i=0; i<m_pShaderEllement->GetNumInputs(); i++) {
				int	iTop = c_iTitleHeight + i * c_iRowHeight;
				e.Graphics.FillRectangle(SystemBrushes.ControlText, 0, iTop + 4, 7, 7);
				e.Graphics.DrawString(m_pShaderEllement->GetInputName(i), this.Font, SystemBrushes.ControlText, 10, iTop + 1);
			}
			if (null != m_pPreview) {
				e.Graphics.DrawImage(m_pPreview, this.Width - c_iPreviewSize - 4, c_iTitleHeight + 2);
			}
		}

		/// <summary>
		/// On an input connector a connection drag begins; elsewhere the node is selected and moved.
		/// </summary>
		private unsafe void aCFormShaderNode_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) {
				int	iInput = (e.Y - c_iTitleHeight) / c_iRowHeight;
				if (e.X < 10 && e.Y >= c_iTitleHeight && iInput < m_pShaderEllement->GetNumInputs()) {
					m_pShaderMaterialEditor.BeginDrag(this, iInput);
				} else {
					m_pShaderMaterialEditor.SetSelectedShaderNode(this);
					m_bMoving = true;
					m_ptMoveStart = e.Location;
				}
			}
		}

		private void aCFormShaderNode_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_bMoving) {
				this.Location = new Point(this.Left + e.X - m_ptMoveStart.X, this.Top + e.Y - m_ptMoveStart.Y);
				m_pShaderMaterialEditor.OnShaderMoved(this);
			}
		}

		private void aCFormShaderNode_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bMoving = false;
		}
	}
}
