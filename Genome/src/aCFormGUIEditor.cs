/*
 * The controls list and the GUI Properties window are linked through one GUIContext. A selected
 * row hands its control to the properties window. A value change raised through Context refreshes
 * the row holding the changed control. Closing either window only hides it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Genome
{
	public delegate void GUIValueChangedEventHandler( object a_pSender, object a_pSelectedObject, PropertyValueChangedEventArgs a_pArgs );

	/// <summary>
	/// What the GUI designer's windows share: the notice that a control's value has changed.
	/// </summary>
	public class GUIContext
	{
		public event GUIValueChangedEventHandler	ValueChanged;

		public void RaiseValueChanged( object a_pSender, object a_pSelectedObject, PropertyValueChangedEventArgs a_pArgs )
		{
			if( ValueChanged != null )
				ValueChanged( a_pSender, a_pSelectedObject, a_pArgs );
		}
	}

	/// <summary>
	/// The GUI designer: holds one control of each GUI type and lists them with their style; the
	/// selected one shows in its GUI Properties window.
	/// </summary>
	public class aCFormGUIEditor : System.Windows.Forms.Form
	{
		public	 System.Windows.Forms.ListView				m_pListViewControls;
		private System.Windows.Forms.ColumnHeader			m_pColumnHeaderControl;
		private System.Windows.Forms.ColumnHeader			m_pColumnHeaderStyle;
		private System.Windows.Forms.ColumnHeader			m_pColumnHeaderState;

		protected GUIContext					m_pContext;
		protected aCFormGUIToolboxProperties	m_pFormProperties;

		public aCFormGUIEditor()
		{
			InitializeComponent();

			m_pContext						= new GUIContext();
			m_pContext.ValueChanged			+= new GUIValueChangedEventHandler( this.OnValueChanged );
			m_pFormProperties				= new aCFormGUIToolboxProperties();
			m_pFormProperties.GUIEditor		= this;
			// The properties window's Closing goes to the same handler, so it is hidden rather
			// than disposed.
			m_pFormProperties.Closing		+= new CancelEventHandler( this.OnClosing );

			// One instance of each GUI control type. Each row's Tag holds its instance, so
			// selection and value changes can find their way back to the row.
			GUIWindow[]	arrControls	= { new GUIButton(), new GUIStatic(), new GUIEdit(), new GUIListBox(), new GUIListCtrl(), new GUICheckBox(),
										new GUIRadioButton(), new GUIScrollBar(), new GUITrackBar(), new GUIProgressBar(), new GUIAnimateCtrl() };
			foreach( GUIWindow pControl in arrControls )
			{
				ListViewItem	pItem	= new ListViewItem( new string[] { pControl.GetType().Name, "", "" } );
				pItem.Tag				= pControl;
				m_pListViewControls.Items.Add( pItem );
				// Fills the Style and State cells that the row was created with as empty strings.
				this.UpdateItem( pItem );
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.m_pListViewControls = new System.Windows.Forms.ListView();
			this.m_pColumnHeaderControl = new System.Windows.Forms.ColumnHeader();
			this.m_pColumnHeaderStyle = new System.Windows.Forms.ColumnHeader();
			this.m_pColumnHeaderState = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// m_pListViewControls
			// 
			this.m_pListViewControls.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.m_pColumnHeaderControl,
																							   this.m_pColumnHeaderStyle,
																							   this.m_pColumnHeaderState});
			this.m_pListViewControls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pListViewControls.FullRowSelect = true;
			this.m_pListViewControls.HideSelection = false;
			this.m_pListViewControls.MultiSelect = false;
			this.m_pListViewControls.Name = "m_pListViewControls";
			this.m_pListViewControls.Size = new System.Drawing.Size(360, 262);
			this.m_pListViewControls.TabIndex = 0;
			this.m_pListViewControls.View = System.Windows.Forms.View.Details;
			this.m_pListViewControls.SelectedIndexChanged += new System.EventHandler(this.m_pListViewControls_SelectedIndexChanged);
			// 
			// m_pColumnHeaderControl
			// 
			this.m_pColumnHeaderControl.Text = "Control";
			this.m_pColumnHeaderControl.Width = 150;
			// 
			// m_pColumnHeaderStyle
			// 
			this.m_pColumnHeaderStyle.Text = "Style";
			this.m_pColumnHeaderStyle.Width = 100;
			// 
			// m_pColumnHeaderState
			// 
			this.m_pColumnHeaderState.Text = "State";
			this.m_pColumnHeaderState.Width = 80;
			// 
			// aCFormGUIEditor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(360, 262);
			this.Controls.Add(this.m_pListViewControls);
			this.Name = "aCFormGUIEditor";
			this.Text = "GUI Editor";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.ResumeLayout(false);
		}
		#endregion

		public GUIContext Context
		{
			get
			{
				return m_pContext;
			}
		}

		public aCFormGUIToolboxProperties FormProperties
		{
			get
			{
				return m_pFormProperties;
			}
		}

		private void UpdateItem( ListViewItem a_pItem )
		{
			GUIWindow	pControl	= (GUIWindow)a_pItem.Tag;
			// X4 pads to at least four hex digits: style 1 shows as 0x0001, and 0x10000 shows all
			// five digits.
			a_pItem.SubItems[1].Text	= "0x" + pControl.Style.ToString( "X4" );
			a_pItem.SubItems[2].Text	= pControl.State.ToString();
		}

		private void m_pListViewControls_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// When no row is selected, the properties window gets null.
			m_pFormProperties.SelectedControl	= m_pListViewControls.SelectedItems.Count > 0 ? (GUIWindow)m_pListViewControls.SelectedItems[0].Tag : null;
		}

		private void OnValueChanged( object a_pSender, object a_pSelectedObject, PropertyValueChangedEventArgs a_pArgs )
		{
			// Rows are matched by reference, so only the row tagged with that very control object
			// is refreshed.
			foreach( ListViewItem pItem in m_pListViewControls.Items )
				if( pItem.Tag == a_pSelectedObject )
					this.UpdateItem( pItem );
		}

		/// <summary>
		/// The editor and its GUI Properties window are only hidden, so the main window shows them again.
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling keeps the form and the controls' edited styles and states alive for the
			// next time it is shown.
			e.Cancel					= true;
			((Form)sender).Visible		= false;
		}
	}
}
