/*
 * A Windows Forms editor for pixel-shader materials. Each new or loaded material is listed in a
 * combo box. Selecting one shows its shader, and the shader's end modules, as node controls on a
 * scrollable panel, and the paint handler draws the input links between them. The user adds
 * elements from a context menu, links inputs by dragging, and edits the selected element in a
 * property inspector. A 40 ms timer refreshes the nodes' previews, and every edit, link or
 * animation marks the affected previews and everything downstream of them dirty.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Crownwood.Magic.Docking;

namespace Genome {
	public partial class aCFormShaderMaterialEditor : Form
	{
		/// <summary>
		/// Held only for the DockContent property; no other code in the form uses it.
		/// </summary>
		protected Crownwood.Magic.Docking.Content			m_pDockingContent;

		/// <summary>
		/// Material selected in the combo box, or null until one is selected. Saving, creating a
		/// new shader and adding elements all dereference it or its shader.
		/// </summary>
		protected unsafe eCResourceShaderMaterial_PS*		m_pMaterialResource;
		/// <summary>
		/// Shader shown on the panel, as stored in the selected material. The panel's first node is
		/// the shader itself and each later node is one end module.
		/// </summary>
		protected unsafe eCShaderBase*						m_pShader;

		/// <summary>
		/// Node whose input is being dragged to make a link. A non-null value is what IsInDrag
		/// reports as an active drag.
		/// </summary>
		protected aCFormShaderNode							m_pDragShaderNodeForm;
		/// <summary>
		/// Index of the input on the dragged node that the finished drag will set.
		/// </summary>
		protected int										m_iDragProxyIndex;

		protected unsafe eCGfxVertexDecl*					m_pPreviewVertexDecl;
		protected unsafe eCGfxMaterial*						m_pPreviewMaterial;
		protected unsafe eCGfxVisual*						m_pPreviewShape;

		/// <summary>
		/// Built in Create, so it is null between _Invalidate and Create.
		/// </summary>
		protected aCPropertyInspector						m_pPropertyInspector;
		/// <summary>
		/// Changed only through SetSelectedShaderNode, which keeps the inspector and the node
		/// highlights in step with it.
		/// </summary>
		protected aCFormShaderNode							m_pSelectedNode;
		/// <summary>
		/// Not owned by the components container, so Dispose frees it separately.
		/// </summary>
		protected System.Windows.Forms.Timer				m_pRunTimer;

		/// <summary>
		/// Holds one aCFormShaderNode per shader element and paints the link lines. Scans over its
		/// Controls are how every method here finds the nodes.
		/// </summary>
		private System.Windows.Forms.Panel m_paShaderEllements;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel m_paPropertyInspector;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.Button m_buNew;
		private System.Windows.Forms.Button m_buLoad;
		private System.Windows.Forms.Button m_buSave;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Panel m_paMain;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.MenuItem menuItem17;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.MenuItem menuItem18;
		private System.Windows.Forms.MenuItem menuItem19;
		private System.Windows.Forms.MenuItem menuItem24;
		private System.Windows.Forms.MenuItem menuItem21;
		private System.Windows.Forms.MenuItem menuItem22;
		private System.Windows.Forms.ComboBox m_cbMaterial;
		private System.Windows.Forms.MenuItem menuItemShaderSkin;
		private System.Windows.Forms.MenuItem menuItemShaderLeaf;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// _Invalidate runs first so every pointer field starts null. Create must follow
		/// InitializeComponent because it attaches the inspector to m_paPropertyInspector.
		/// </summary>
		public aCFormShaderMaterialEditor()
		{
			_Invalidate();

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Create();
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
				// The run timer is created in Create rather than by the designer, so it is not in
				// components and must be disposed here.
				if (m_pRunTimer != null)
				{
					m_pRunTimer.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aCFormShaderMaterialEditor));
			this.m_paShaderEllements = new System.Windows.Forms.Panel();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem24 = new System.Windows.Forms.MenuItem();
			this.menuItem22 = new System.Windows.Forms.MenuItem();
			this.menuItemShaderSkin = new System.Windows.Forms.MenuItem();
			this.menuItemShaderLeaf = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.menuItem21 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem17 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuItem18 = new System.Windows.Forms.MenuItem();
			this.menuItem19 = new System.Windows.Forms.MenuItem();
			this.m_buNew = new System.Windows.Forms.Button();
			this.m_paMain = new System.Windows.Forms.Panel();
			this.m_paPropertyInspector = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.m_buLoad = new System.Windows.Forms.Button();
			this.m_buSave = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.button5 = new System.Windows.Forms.Button();
			this.button6 = new System.Windows.Forms.Button();
			this.m_cbMaterial = new System.Windows.Forms.ComboBox();
			this.m_paMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_paShaderEllements
			// 
			this.m_paShaderEllements.AutoScroll = true;
			this.m_paShaderEllements.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_paShaderEllements.ContextMenu = this.contextMenu1;
			this.m_paShaderEllements.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_paShaderEllements.Location = new System.Drawing.Point(0, 0);
			this.m_paShaderEllements.Name = "m_paShaderEllements";
			this.m_paShaderEllements.Size = new System.Drawing.Size(680, 320);
			this.m_paShaderEllements.TabIndex = 0;
			this.m_paShaderEllements.Paint += new System.Windows.Forms.PaintEventHandler(this.m_paShaderEllements_Paint);
			this.m_paShaderEllements.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_paShaderEllements_MouseMove);
			this.m_paShaderEllements.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_paShaderEllements_DragDrop);
			this.m_paShaderEllements.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_paShaderEllements_MouseUp);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItem1});
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem2,
																					  this.menuItem4,
																					  this.menuItem9});
			this.menuItem1.Text = "New";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem3,
																					  this.menuItem24,
																					  this.menuItem22,
																					  this.menuItemShaderSkin,
																					  this.menuItemShaderLeaf});
			this.menuItem2.Text = "Shader";
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 0;
			this.menuItem3.Text = "Default";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem24
			// 
			this.menuItem24.Index = 1;
			this.menuItem24.Text = "Water";
			this.menuItem24.Click += new System.EventHandler(this.menuItem24_Click);
			// 
			// menuItem22
			// 
			this.menuItem22.Index = 2;
			this.menuItem22.Text = "Particle";
			this.menuItem22.Click += new System.EventHandler(this.menuItem22_Click);
			// 
			// menuItemShaderSkin
			// 
			this.menuItemShaderSkin.Index = 3;
			this.menuItemShaderSkin.Text = "Skin";
			this.menuItemShaderSkin.Click += new System.EventHandler(this.menuItemShaderSkin_Click);
			// 
			// menuItemShaderLeaf
			// 
			this.menuItemShaderLeaf.Index = 4;
			this.menuItemShaderLeaf.Text = "Leaf";
			this.menuItemShaderLeaf.Click += new System.EventHandler(this.menuItemShaderLeaf_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem5,
																					  this.menuItem8,
																					  this.menuItem6,
																					  this.menuItem7,
																					  this.menuItem13,
																					  this.menuItem14,
																					  this.menuItem15,
																					  this.menuItem21});
			this.menuItem4.Text = "Color Source";
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 0;
			this.menuItem5.Text = "Texture Map";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 1;
			this.menuItem8.Text = "Constant Color";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 2;
			this.menuItem6.Text = "Combiner";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 3;
			this.menuItem7.Text = "Blend";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 4;
			this.menuItem13.Text = "Mask";
			this.menuItem13.Click += new System.EventHandler(this.menuItem13_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Index = 5;
			this.menuItem14.Text = "Vertex Color";
			this.menuItem14.Click += new System.EventHandler(this.menuItem14_Click);
			// 
			// menuItem15
			// 
			this.menuItem15.Index = 6;
			this.menuItem15.Text = "Environment Map";
			this.menuItem15.Click += new System.EventHandler(this.menuItem15_Click);
			// 
			// menuItem21
			// 
			this.menuItem21.Index = 7;
			this.menuItem21.Text = "Skydome Map";
			this.menuItem21.Click += new System.EventHandler(this.menuItem21_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 2;
			this.menuItem9.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem17,
																					  this.menuItem10,
																					  this.menuItem12,
																					  this.menuItem11,
																					  this.menuItem18,
																					  this.menuItem19});
			this.menuItem9.Text = "Tex Coord Source";
			// 
			// menuItem17
			// 
			this.menuItem17.Index = 0;
			this.menuItem17.Text = "Scale";
			this.menuItem17.Click += new System.EventHandler(this.menuItem17_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 1;
			this.menuItem10.Text = "Bump Offset";
			this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 2;
			this.menuItem12.Text = "UV Color";
			this.menuItem12.Click += new System.EventHandler(this.menuItem12_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 3;
			this.menuItem11.Text = "Scroller";
			this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
			// 
			// menuItem18
			// 
			this.menuItem18.Index = 4;
			this.menuItem18.Text = "Rotator";
			this.menuItem18.Click += new System.EventHandler(this.menuItem18_Click);
			// 
			// menuItem19
			// 
			this.menuItem19.Index = 5;
			this.menuItem19.Text = "Oscillator";
			this.menuItem19.Click += new System.EventHandler(this.menuItem19_Click);
			// 
			// m_buNew
			// 
			this.m_buNew.Location = new System.Drawing.Point(8, 4);
			this.m_buNew.Name = "m_buNew";
			this.m_buNew.Size = new System.Drawing.Size(40, 23);
			this.m_buNew.TabIndex = 1;
			this.m_buNew.Text = "New";
			this.m_buNew.Click += new System.EventHandler(this.m_buNew_Click);
			// 
			// m_paMain
			// 
			this.m_paMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_paMain.Controls.Add(this.m_paPropertyInspector);
			this.m_paMain.Controls.Add(this.splitter1);
			this.m_paMain.Controls.Add(this.m_paShaderEllements);
			this.m_paMain.Enabled = false;
			this.m_paMain.Location = new System.Drawing.Point(8, 64);
			this.m_paMain.Name = "m_paMain";
			this.m_paMain.Size = new System.Drawing.Size(680, 408);
			this.m_paMain.TabIndex = 5;
			// 
			// m_paPropertyInspector
			// 
			this.m_paPropertyInspector.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_paPropertyInspector.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_paPropertyInspector.Location = new System.Drawing.Point(0, 323);
			this.m_paPropertyInspector.Name = "m_paPropertyInspector";
			this.m_paPropertyInspector.Size = new System.Drawing.Size(680, 85);
			this.m_paPropertyInspector.TabIndex = 2;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 320);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(680, 3);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// m_buLoad
			// 
			this.m_buLoad.Location = new System.Drawing.Point(56, 4);
			this.m_buLoad.Name = "m_buLoad";
			this.m_buLoad.Size = new System.Drawing.Size(40, 23);
			this.m_buLoad.TabIndex = 6;
			this.m_buLoad.Text = "Load";
			this.m_buLoad.Click += new System.EventHandler(this.m_buLoad_Click);
			// 
			// m_buSave
			// 
			this.m_buSave.Location = new System.Drawing.Point(104, 4);
			this.m_buSave.Name = "m_buSave";
			this.m_buSave.Size = new System.Drawing.Size(40, 23);
			this.m_buSave.TabIndex = 7;
			this.m_buSave.Text = "Save";
			this.m_buSave.Click += new System.EventHandler(this.m_buSave_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "Material (*.xshmat)|*.xshmat|All|*.*";
			this.openFileDialog1.Title = "Open Material";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.Filter = "Material (*.xshmat)|*.xshmat|All|*.*";
			this.saveFileDialog1.Title = "Save Material";
			// 
			// button5
			// 
			this.button5.Location = new System.Drawing.Point(184, 4);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(72, 23);
			this.button5.TabIndex = 12;
			this.button5.Text = "Arrange";
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// button6
			// 
			this.button6.Location = new System.Drawing.Point(268, 4);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(92, 23);
			this.button6.TabIndex = 13;
			this.button6.Text = "Reload Images";
			this.button6.Click += new System.EventHandler(this.button6_Click);
			// 
			// m_cbMaterial
			// 
			this.m_cbMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_cbMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cbMaterial.Location = new System.Drawing.Point(8, 40);
			this.m_cbMaterial.Name = "m_cbMaterial";
			this.m_cbMaterial.Size = new System.Drawing.Size(680, 21);
			this.m_cbMaterial.TabIndex = 14;
			this.m_cbMaterial.SelectedIndexChanged += new System.EventHandler(this.m_cbMaterial_SelectedIndexChanged);
			// 
			// aCFormShaderMaterialEditor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(696, 477);
			this.Controls.Add(this.m_cbMaterial);
			this.Controls.Add(this.button6);
			this.Controls.Add(this.button5);
			this.Controls.Add(this.m_buSave);
			this.Controls.Add(this.m_buLoad);
			this.Controls.Add(this.m_paMain);
			this.Controls.Add(this.m_buNew);
			this.Name = "aCFormShaderMaterialEditor";
			this.Text = "ge_formShaderMaterialEditor";
			this.m_paMain.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Only sets the references to null; nothing they point at is freed or disposed.
		/// </summary>
		protected unsafe void _Invalidate() {
			m_pMaterialResource = null;
			m_pShader = null;
			m_pDragShaderNodeForm = null;
			m_iDragProxyIndex = 0;
			m_pPreviewShape = null;
			m_pPreviewVertexDecl = null;
			m_pPreviewMaterial = null;

			m_pPropertyInspector = null;
			m_pSelectedNode = null;
			m_pRunTimer = null;
		}

		/// <summary>
		/// Builds the property inspector and the preview timer. Hooking PropertyValueChanged makes
		/// every edit in the grid mark the selected element's preview chain dirty.
		/// </summary>
		public virtual void Create() {
			System.Windows.Forms.Form		pForm = this;
			pForm.Dock = DockStyle.Fill;

			aCPropertyInspector				pPropertyInspector = new aCPropertyInspector();
			m_pPropertyInspector = pPropertyInspector;
			pPropertyInspector.EnableHelpPanel(false);
			pPropertyInspector.EnableToolBar(false);
			m_pPropertyInspector.AttachControl(m_paPropertyInspector);
			m_pPropertyInspector.GetAccessToPropertyGrid().PropertyValueChanged += new PropertyValueChangedEventHandler(OnPropertyChangedValue);

			System.Windows.Forms.Timer		pRunTimer = new System.Windows.Forms.Timer();
			m_pRunTimer = pRunTimer;
			pRunTimer.Enabled = true;
			// 40 ms gives about 25 ticks a second, and each tick may redraw previews.
			pRunTimer.Interval = 40;
			pRunTimer.Tick+=new EventHandler(OnRunTimer_Tick);
		}
		public Crownwood.Magic.Docking.Content DockContent {
			get { return m_pDockingContent; }
			set { m_pDockingContent = value; }
		}

		/// <summary>
		/// Rebuilds the panel for a shader. It removes and disposes every existing node, clears the
		/// inspector, and then adds a node for the shader followed by one per end module, in
		/// end-module order. A null shader leaves the panel empty.
		/// </summary>
		public unsafe void SetShader(eCShaderBase* a_pShaderEllement) {
			// clear old
			if (m_paShaderEllements.Controls.Count > 0) {
				// Removes controls one at a time from the front until none are left, and
				// disposes each removed control.
				do {
					Control pNode = m_paShaderEllements.Controls[0];
					m_paShaderEllements.Controls.RemoveAt(0);
					pNode.Dispose();
				} while (m_paShaderEllements.Controls.Count > 0);
			}
			m_pPropertyInspector.ClearEditor();

			m_pShader = a_pShaderEllement;
			if (null != a_pShaderEllement) {
				aCFormShaderNode	pFormShaderNode = new aCFormShaderNode(this);
				// The shader itself gets a node, first in the panel, with its pointer viewed as an
				// element. This is why the arrange code can treat the shader as the root of the
				// link tree.
				pFormShaderNode.SetShaderEllement((eCShaderEllementBase*)m_pShader);
				m_paShaderEllements.Controls.Add(pFormShaderNode);

				int	i;
				for (i=0; i<m_pShader->GetNumEndModules(); i++) {
					pFormShaderNode = new aCFormShaderNode(this);
					pFormShaderNode.SetShaderEllement(m_pShader->GetEndModule(i));
					m_paShaderEllements.Controls.Add(pFormShaderNode);
				}
			}
		}
		public unsafe eCShaderBase* GetShader() {
			return(m_pShader);
		}

		/// <summary>
		/// Capturing the mouse sends the move and up events to the panel even when the cursor is
		/// over a child node, which lets MouseUp finish the drag.
		/// </summary>
		public void BeginDrag(aCFormShaderNode a_pShaderNodeForm, int a_iProxyIndex) {
			m_pDragShaderNodeForm = a_pShaderNodeForm;
			m_iDragProxyIndex = a_iProxyIndex;
			m_paShaderEllements.Capture = true;
		}
		/// <summary>
		/// Invalidating erases the red drag line that the paint handler draws while IsInDrag is
		/// true.
		/// </summary>
		public void EndDrag() {
			m_pDragShaderNodeForm = null;
			m_iDragProxyIndex = 0;
			m_paShaderEllements.Capture = false;
			m_paShaderEllements.Invalidate();
		}
		public bool IsInDrag() {
			return(m_pDragShaderNodeForm != null ? true : false);
		}

		/// <summary>
		/// Stores the node's bounds in its element in content coordinates. AutoScrollPosition is
		/// negative when the panel is scrolled, so subtracting it adds the scroll distance. For
		/// example, scrolled 100 down gives Y = -100, and a node at Top 20 is stored at 120.
		/// </summary>
		public unsafe void OnShaderMoved(aCFormShaderNode a_pShaderNode) {
			{
				System.Drawing.Point	ptScrollOffset = m_paShaderEllements.AutoScrollPosition;
				a_pShaderNode.GetShaderEllement()->SetViewportRect(a_pShaderNode.Left - ptScrollOffset.X, a_pShaderNode.Top - ptScrollOffset.Y, a_pShaderNode.Right - ptScrollOffset.X, a_pShaderNode.Bottom - ptScrollOffset.Y);
			}
			m_paShaderEllements.Invalidate();
		}

		/// <summary>
		/// Linear search by pointer equality. It returns null when no node shows that element, so
		/// an input without a shown source draws no line.
		/// </summary>
		public unsafe aCFormShaderNode FindShaderNodeOf(eCShaderEllementBase* a_pShaderEllement) {
			int	i;
			for (i=0; i<m_paShaderEllements.Controls.Count; i++) {
				aCFormShaderNode	pShaderNodeForm = m_paShaderEllements.Controls[i] as aCFormShaderNode;
				if (null != pShaderNodeForm) {
					if (pShaderNodeForm.GetShaderEllement() == a_pShaderEllement) {
						return(pShaderNodeForm);
					}
				}
			}
			return(null);
		}

		public unsafe void SetSelectedShaderNode(aCFormShaderNode a_pFormShaderNode)
		{
			// Reselecting the current node does nothing. Otherwise the inspector switches to the
			// new element, or clears for null, and both the new and the old node repaint so their
			// highlight changes.
			if (m_pSelectedNode != a_pFormShaderNode) {
				aCFormShaderNode oldFormShaderNode = m_pSelectedNode;
				m_pSelectedNode = a_pFormShaderNode;
				if (null != a_pFormShaderNode) {
					m_pPropertyInspector.SelectPropertyObject(a_pFormShaderNode.GetShaderEllement());
					m_pSelectedNode.Invalidate(true);
				} else {
					m_pPropertyInspector.ClearEditor();
				}
				if (null != oldFormShaderNode) {
					oldFormShaderNode.Invalidate(true);
				}
			}
		}

		public aCFormShaderNode GetSelectedShaderNode()
		{
			return(m_pSelectedNode);
		}

		private void m_paShaderEllements_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
		}

		private void m_paShaderEllements_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Repainting on every move while dragging makes the red line follow the cursor.
			if (m_pDragShaderNodeForm != null) {
				m_paShaderEllements.Invalidate();
			}
		}

		/// <summary>
		/// The inspector only ever shows the selected node's element, so a changed value is taken
		/// to belong to that element. Its preview and every preview downstream are marked dirty.
		/// </summary>
		private unsafe void OnPropertyChangedValue(object a_pSender, System.Windows.Forms.PropertyValueChangedEventArgs a_pEvent)
		{
			aCFormShaderNode	pSelectedNode = m_pSelectedNode;
			if (null != pSelectedNode) {
				SetPreviewDirtyRecurse(pSelectedNode.GetShaderEllement());
			}
		}

		private unsafe void button5_Click(object sender, System.EventArgs e)
		{
			eCShaderBase*		pShader = m_pShader;
			if (null != pShader) {
				// The arrange step writes new rectangles into the elements only, and the loop
				// below then moves each node to its element's rectangle.
				ArrangeShaderEllementTreeO(pShader);
				int	i;
				for (i=0; i<m_paShaderEllements.Controls.Count; i++) {
					aCFormShaderNode	pShaderNodeForm = m_paShaderEllements.Controls[i] as aCFormShaderNode;
					if (null != pShaderNodeForm) {
						SetShaderNodeLayoutFromEllement(pShaderNodeForm);
					}
				}
			}
			m_paShaderEllements.Invalidate();
		}

		// the materials that are new or loaded, in the order of m_cbMaterial
		protected System.Collections.Generic.List<int>		m_arrMaterials = new System.Collections.Generic.List<int>();
		// where the context menu was opened: a new element's node goes there
		protected System.Drawing.Point						m_ptNewEllement;

		private unsafe void m_buNew_Click(object sender, System.EventArgs e)
		{
			// A new material has no file name yet, so AddMaterial lists it as "(new)".
			AddMaterial(eCResourceShaderMaterial_PS.Create());
		}

		private void m_buLoad_Click(object sender, System.EventArgs e)
		{
			if (openFileDialog1.ShowDialog(this) == DialogResult.OK) {
				LoadMaterial(openFileDialog1.FileName);
			}
		}

		private unsafe void m_buSave_Click(object sender, System.EventArgs e)
		{
			// With no material selected there is nothing to save, and no dialog is shown.
			// Otherwise the dialog opens at the material's current file name.
			if (null != m_pMaterialResource) {
				saveFileDialog1.FileName = m_pMaterialResource->GetFileName();
				if (saveFileDialog1.ShowDialog(this) == DialogResult.OK) {
					SaveMaterial(saveFileDialog1.FileName);
				}
			}
		}

		/// <summary>
		/// A file that is no material is reported and changes nothing.
		/// </summary>
		public unsafe bool LoadMaterial(string a_strFileName) {
			// A null result means the file could not be loaded as a shader material.
			eCResourceShaderMaterial_PS*	pMaterial = eCResourceShaderMaterial_PS.Load(a_strFileName);
			if (null == pMaterial) {
				MessageBox.Show(this, a_strFileName + " is no shader material.", "Open Material", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return(false);
			}
			AddMaterial(pMaterial);
			return(true);
		}

		/// <summary>
		/// Requires a selected material. After writing the file, the combo entry at the selected
		/// index is renamed to the new path, because that entry belongs to m_pMaterialResource.
		/// </summary>
		public unsafe void SaveMaterial(string a_strFileName) {
			m_pMaterialResource->Save(a_strFileName);
			m_cbMaterial.Items[m_cbMaterial.SelectedIndex] = a_strFileName;
		}

		/// <summary>
		/// Adds the material to the combo and selects it, which shows its shader.
		/// </summary>
		protected unsafe void AddMaterial(eCResourceShaderMaterial_PS* a_pMaterial) {
			// The pointer is kept as an int at the same index as its combo item, which is how the
			// selection handler finds it again.
			m_arrMaterials.Add((int)a_pMaterial);
			m_cbMaterial.Items.Add(a_pMaterial->GetFileName() != "" ? a_pMaterial->GetFileName() : "(new)");
			// Selecting the new last item raises SelectedIndexChanged, and that handler makes the
			// material current and builds its shader on the panel.
			m_cbMaterial.SelectedIndex = m_cbMaterial.Items.Count - 1;
		}

		private unsafe void m_cbMaterial_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Reselecting the material that is already current does not rebuild the panel. The
			// designer left m_paMain disabled, so editing only becomes possible once some material
			// is selected.
			if (m_cbMaterial.SelectedIndex >= 0 && m_pMaterialResource != (eCResourceShaderMaterial_PS*)m_arrMaterials[m_cbMaterial.SelectedIndex]) {
				m_pMaterialResource = (eCResourceShaderMaterial_PS*)m_arrMaterials[m_cbMaterial.SelectedIndex];
				SetShader(m_pMaterialResource->GetShader());
				m_paMain.Enabled = true;
			}
		}

		/// <summary>
		/// The material's shader is replaced by a new one of the class; it takes over the end
		/// modules of the old one.
		/// </summary>
		protected unsafe void NewShader(string a_strClassName) {
			// The new shader takes the old shader's end modules, so the existing elements survive
			// a change of shader class. The panel is rebuilt from the new shader afterwards.
			eCShaderBase*	pShader = eCShaderBase.Create(a_strClassName);
			pShader->TakeEndModules(m_pShader);
			m_pMaterialResource->SetShader(pShader);
			SetShader(pShader);
		}

		/// <summary>
		/// Adds a new element of the class to the shader; its node goes where the panel was
		/// right-clicked and is selected.
		/// </summary>
		protected unsafe void NewShaderEllement(string a_strClassName) {
			// The element is created as a new end module of the current shader. Its node is placed
			// where the context menu opened.
			aCFormShaderNode	pFormShaderNode = new aCFormShaderNode(this);
			pFormShaderNode.SetShaderEllement(m_pShader->AddEndModule(a_strClassName));
			pFormShaderNode.Location = m_ptNewEllement;
			// Called before the node joins the panel, so the element's rectangle is stored from
			// the assigned Location and the node's size.
			OnShaderMoved(pFormShaderNode);
			m_paShaderEllements.Controls.Add(pFormShaderNode);
			// Selecting the new node shows its properties in the inspector straight away.
			SetSelectedShaderNode(pFormShaderNode);
		}

		/// <summary>
		/// Each shader menu entry passes one class name to NewShader.
		/// </summary>
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			NewShader("eCShaderDefault");
		}

		private void menuItem24_Click(object sender, System.EventArgs e)
		{
			NewShader("eCShaderWater");
		}

		private void menuItem22_Click(object sender, System.EventArgs e)
		{
			NewShader("eCShaderParticle");
		}

		private void menuItemShaderSkin_Click(object sender, System.EventArgs e)
		{
			NewShader("eCShaderSkin");
		}

		private void menuItemShaderLeaf_Click(object sender, System.EventArgs e)
		{
			NewShader("eCShaderLeaf");
		}

		/// <summary>
		/// Each color-source and tex-coord entry passes one class name to NewShaderEllement.
		/// </summary>
		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			NewShaderEllement("eCColorSrcTextureMap");
		}

		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			NewShaderEllement("eCColorSrcConstantColor");
		}

		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			NewShaderEllement("eCColorSrcCombiner");
		}

		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			NewShaderEllement("eCColorSrcBlend");
		}

		private void menuItem13_Click(object sender, System.EventArgs e)
		{
			NewShaderEllement("eCColorSrcMask");
		}

		private void menuItem14_Click(object sender, System.EventArgs e)
		{
			NewShaderEllement("eCColorSrcVertexColor");
		}

		private void menuItem15_Click(object sender, System.EventArgs e)
		{
			NewShaderEllement("eCColorSrcEnvironmentMap");
		}

		private void menuItem21_Click(object sender, System.EventArgs e)
		{
			NewShaderEllement("eCColorSrcSkydomeMap");
		}

		private void menuItem17_Click(object sender, System.EventArgs e)
		{
			NewShaderEllement("eCTexCoordSrcScale");
		}

		private void menuItem10_Click(object sender, System.EventArgs e)
		{
			NewShaderEllement("eCTexCoordSrcBumpOffset");
		}

		private void menuItem12_Click(object sender, System.EventArgs e)
		{
			NewShaderEllement("eCTexCoordSrcUVColor");
		}

		private void menuItem11_Click(object sender, System.EventArgs e)
		{
			NewShaderEllement("eCTexCoordSrcScroller");
		}

		private void menuItem18_Click(object sender, System.EventArgs e)
		{
			NewShaderEllement("eCTexCoordSrcRotator");
		}

		private void menuItem19_Click(object sender, System.EventArgs e)
		{
			NewShaderEllement("eCTexCoordSrcOscillator");
		}

		/// <summary>
		/// Reload Images: every preview is drawn again.
		/// </summary>
		private unsafe void button6_Click(object sender, System.EventArgs e)
		{
			// Only marks the previews dirty; the next timer tick redraws them while the form is
			// visible.
			int	i;
			for (i=0; i<m_paShaderEllements.Controls.Count; i++) {
				aCFormShaderNode	pShaderNodeForm = m_paShaderEllements.Controls[i] as aCFormShaderNode;
				if (null != pShaderNodeForm) {
					pShaderNodeForm.GetShaderEllement()->SetPreviewDirty(true);
				}
			}
		}

		/// <summary>
		/// Draws a line from each linked source's output to the input it feeds, and while a
		/// connection is dragged, one from the dragged input to the cursor.
		/// </summary>
		private unsafe void m_paShaderEllements_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// For every node and each of its inputs, a line runs from the source node's output
			// point to the input point with that index.
			int	i, j;
			for (i=0; i<m_paShaderEllements.Controls.Count; i++) {
				aCFormShaderNode	pShaderNodeForm = m_paShaderEllements.Controls[i] as aCFormShaderNode;
				if (null != pShaderNodeForm) {
					eCShaderEllementBase*	pShaderEllement = pShaderNodeForm.GetShaderEllement();
					for (j=0; j<pShaderEllement->GetNumInputs(); j++) {
						aCFormShaderNode	pSourceNodeForm = FindShaderNodeOf(pShaderEllement->GetInput(j));
						if (null != pSourceNodeForm) {
							e.Graphics.DrawLine(SystemPens.ControlText, pSourceNodeForm.GetOutputPoint(), pShaderNodeForm.GetInputPoint(j));
						}
					}
				}
			}
			if (IsInDrag()) {
				// Goes from the dragged input to the cursor, converted into the panel's client
				// coordinates.
				e.Graphics.DrawLine(Pens.Red, m_pDragShaderNodeForm.GetInputPoint(m_iDragProxyIndex), m_paShaderEllements.PointToClient(Control.MousePosition));
			}
		}

		/// <summary>
		/// The end of a connection drag links the dragged input to the element under the cursor,
		/// or unlinks it over the empty panel; a link the element refuses is dropped.
		/// </summary>
		private unsafe void m_paShaderEllements_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (IsInDrag()) {
				// The panel holds the capture, so e.Location is in panel coordinates. A release
				// over empty panel gives a null target, and SetInput receives null, which clears
				// that input.
				aCFormShaderNode		pTargetNodeForm = m_paShaderEllements.GetChildAtPoint(e.Location) as aCFormShaderNode;
				eCShaderEllementBase*	pShaderEllement = m_pDragShaderNodeForm.GetShaderEllement();
				// Only a link that SetInput accepts marks previews dirty. The drag ends either
				// way.
				if (pShaderEllement->SetInput(m_iDragProxyIndex, null != pTargetNodeForm ? pTargetNodeForm.GetShaderEllement() : null)) {
					SetPreviewDirtyRecurse(pShaderEllement);
				}
				EndDrag();
			}
		}

		/// <summary>
		/// Keeps the point where the panel was right-clicked for the next new element.
		/// </summary>
		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// Mouse position when the menu opens, in panel client coordinates. NewShaderEllement
			// places the next node at this point.
			m_ptNewEllement = m_paShaderEllements.PointToClient(Control.MousePosition);
		}

		/// <summary>
		/// Animated elements and those fed by them get a new preview on every tick; otherwise only
		/// dirty previews are drawn again, and nothing while the window is hidden.
		/// </summary>
		private unsafe void OnRunTimer_Tick(object sender, EventArgs e)
		{
			if (this.Visible) {
				// The mask keeps the low 24 bits of the millisecond count, so the time runs from 0
				// to about 16777.2 seconds and returns to 0 roughly every 4.66 hours.
				float	fTime = (Environment.TickCount & 0xFFFFFF) / 1000.0f;
				int		i;
				// First pass: each animated element, and everything it feeds, is marked dirty.
				// Running this before the update pass refreshes downstream previews in the same
				// tick.
				for (i=0; i<m_paShaderEllements.Controls.Count; i++) {
					aCFormShaderNode	pShaderNodeForm = m_paShaderEllements.Controls[i] as aCFormShaderNode;
					if (null != pShaderNodeForm && pShaderNodeForm.GetShaderEllement()->IsAnimated()) {
						SetPreviewDirtyRecurse(pShaderNodeForm.GetShaderEllement());
					}
				}
				// Second pass: only previews that are dirty now are redrawn, all with the same
				// time value.
				for (i=0; i<m_paShaderEllements.Controls.Count; i++) {
					aCFormShaderNode	pShaderNodeForm = m_paShaderEllements.Controls[i] as aCFormShaderNode;
					if (null != pShaderNodeForm && pShaderNodeForm.GetShaderEllement()->IsPreviewDirty()) {
						pShaderNodeForm.UpdatePreview(fTime);
					}
				}
			}
		}

		/// <summary>
		/// Marks the element's preview dirty and those of all elements it feeds, up to the shader.
		/// </summary>
		private unsafe void SetPreviewDirtyRecurse(eCShaderEllementBase* a_pShaderEllement)
		{
			// After marking the element, every element with an input equal to it is marked
			// recursively. An element that takes this one on two inputs is visited twice.
			a_pShaderEllement->SetPreviewDirty(true);
			int	i, j;
			for (i=0; i<m_paShaderEllements.Controls.Count; i++) {
				aCFormShaderNode	pShaderNodeForm = m_paShaderEllements.Controls[i] as aCFormShaderNode;
				if (null != pShaderNodeForm) {
					eCShaderEllementBase*	pShaderEllement = pShaderNodeForm.GetShaderEllement();
					for (j=0; j<pShaderEllement->GetNumInputs(); j++) {
						if (pShaderEllement->GetInput(j) == a_pShaderEllement) {
							SetPreviewDirtyRecurse(pShaderEllement);
						}
					}
				}
			}
		}

		/// <summary>
		/// Lays the elements out in columns by their distance from the shader along the links,
		/// the shader in the rightmost column and its sources to the left of it; elements that feed
		/// nothing get a column of their own at the left. Each keeps its size.
		/// </summary>
		private unsafe void ArrangeShaderEllementTreeO(eCShaderBase* a_pShader)
		{
			// Maps each element pointer to its column. Column 0 is the shader, and a larger number
			// means further upstream.
			System.Collections.Generic.Dictionary<int, int>	mapColumns = new System.Collections.Generic.Dictionary<int, int>();
			void SetColumn(eCShaderEllementBase* a_pShaderEllement, int a_iColumn) {
				int	iColumn;
				// A column is only ever raised, so each element ends in the column of its longest
				// path from the shader. For example, if B feeds both A and the shader, it first
				// gets 1 directly and then 2 through A, which is in column 1.
				if (!mapColumns.TryGetValue((int)a_pShaderEllement, out iColumn) || iColumn < a_iColumn) {
					mapColumns[(int)a_pShaderEllement] = a_iColumn;
					for (int k=0; k<a_pShaderEllement->GetNumInputs(); k++) {
						if (null != a_pShaderEllement->GetInput(k)) {
							SetColumn(a_pShaderEllement->GetInput(k), a_iColumn + 1);
						}
					}
				}
			}
			SetColumn(&a_pShader->m_Ellement, 0);
			// The shader is always in the map, so Max has values. End modules that feed nothing go
			// one column past the deepest linked one.
			int	iUnlinkedColumn = System.Linq.Enumerable.Max(mapColumns.Values) + 1;
			// All columns share the width of the widest element, counting the shader and every end
			// module.
			int	iColumnWidth = a_pShader->m_Ellement.GetViewportRect().Width;
			int	i;
			for (i=0; i<a_pShader->GetNumEndModules(); i++) {
				if (!mapColumns.ContainsKey((int)a_pShader->GetEndModule(i))) {
					mapColumns[(int)a_pShader->GetEndModule(i)] = iUnlinkedColumn;
				}
				iColumnWidth = Math.Max(iColumnWidth, a_pShader->GetEndModule(i)->GetViewportRect().Width);
			}
			int	iLastColumn = System.Linq.Enumerable.Max(mapColumns.Values);
			int[]	arrColumnTops = new int[iLastColumn + 1];
			foreach (System.Collections.Generic.KeyValuePair<int, int> pColumn in mapColumns) {
				eCShaderEllementBase*	pShaderEllement = (eCShaderEllementBase*)pColumn.Key;
				System.Drawing.Rectangle	rcEllement = pShaderEllement->GetViewportRect();
				// Columns are counted from the right with a 40-pixel gap. With a last column of 2
				// and a width of 100, the shader gets 8 + 2 * 140 = 288 and column 2 gets 8.
				int	iLeft = 8 + (iLastColumn - pColumn.Value) * (iColumnWidth + 40);
				int	iTop = 8 + arrColumnTops[pColumn.Value];
				pShaderEllement->SetViewportRect(iLeft, iTop, iLeft + rcEllement.Width, iTop + rcEllement.Height);
				// Elements stack down their column with 8 pixels between them. Heights of 50 and
				// 60 give tops of 8 and 66, and a third element would start at 134.
				arrColumnTops[pColumn.Value] += rcEllement.Height + 8;
			}
		}

		/// <summary>
		/// Places the node where its element's rectangle says, in the scrolled panel.
		/// </summary>
		internal unsafe void SetShaderNodeLayoutFromEllement(aCFormShaderNode a_pShaderNode)
		{
			// Reverses OnShaderMoved by adding the negative scroll offset back. It uses only the
			// stored left and top, and keeps the node's own size.
			System.Drawing.Point	ptScrollOffset = m_paShaderEllements.AutoScrollPosition;
			eCShaderEllementBase*	pShaderEllement = a_pShaderNode.GetShaderEllement();
			a_pShaderNode.Location = new System.Drawing.Point(pShaderEllement->m_iLeft + ptScrollOffset.X, pShaderEllement->m_iTop + ptScrollOffset.Y);
		}
	}
}
