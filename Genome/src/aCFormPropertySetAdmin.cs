/*
 * Shows the property sets of the currently selected engine entity as a list of collapsible panels,
 * and keeps that list in step with the main application's selection and world events. The
 * constructor clears state, builds the controls, then calls Create, which makes the property-set
 * dialog and subscribes the handlers; Destroy undoes the subscriptions. Each handler goes through
 * SetEntity, which tears down and rebuilds the panel list and records the raw entity pointer that
 * later events compare against. SetReadOnly then enables or disables the add button and every
 * panel's property grid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Crownwood.Magic.Docking;
using System.IO;
using Crownwood.Magic.Controls;
using System.Runtime.InteropServices;

using GenomeCLI;
using Genome.Properties.Wrapper;
using GenomeToolsCLI;

namespace Genome
{
	public partial class aCFormPropertySetAdmin : System.Windows.Forms.Form
	{
		/// <summary>
		/// Copies each edge through the engine rectangle's setters, so the pointer must be valid.
		/// For example, Rectangle(10, 20, 30, 40) gives Left 10, Bottom 60, Right 40, Top 20,
		/// because Bottom is Y plus Height.
		/// </summary>
		public unsafe void ConvertNetToGE3Rect(bCRect* a_rectGE3, ref System.Drawing.Rectangle a_Rect)
		{
			a_rectGE3->Left( a_Rect.Left );
			a_rectGE3->Bottom( a_Rect.Bottom );
			a_rectGE3->Right( a_Rect.Right );
			a_rectGE3->Top( a_Rect.Top );
		}

		/// <summary>
		/// _Invalidate nulls the dialog first, so Create always builds a fresh one. Create also
		/// needs the editor main app and its main form to exist already, because it subscribes to
		/// their events.
		/// </summary>
		public aCFormPropertySetAdmin()
		{
			_Invalidate();
			InitializeComponent();
			Create();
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
			base.Dispose(disposing);
		}

		#region membervariables
		#region protected
		protected Crownwood.Magic.Docking.Content		m_pDockingContent;
		private System.Windows.Forms.Panel				m_pPanelEntityPropertySet;
		private System.Windows.Forms.Panel				m_pPanelTitle;
		
		private System.Windows.Forms.ComboBox			m_pComboBoxPreferences;
		private System.Windows.Forms.ImageList			m_pImageListPS;
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button				m_buttonAddProperty;
		private System.Windows.Forms.Label				m_pLabelEntityInfo;
		private System.Windows.Forms.Panel				m_pPanelPropertyEditor;
		private GenomeControls.Controls.ScrollablePanel	m_pScrollablePanelList;

		private Genome.Properties.Wrapper.aCPropertyBase m_pCurrentEditedProperty;
		private unsafe bCPropertyObjectBase*			m_pCurrentEditedPropertyObject;
		private aCFormPropertySets						m_pDialogPropertySets;

		/// <summary>
		/// Holds the last value passed to SetReadOnly.
		/// </summary>
		private bool									m_bIsReadOnly;
		/// <summary>
		/// Raw pointer to the entity whose properties are shown. Selection handlers compare against
		/// it to skip reselection and to react to unselection.
		/// </summary>
		protected unsafe eCEntity*						m_pSelectedEntity;
		#endregion
		#endregion

		public void SetCurrentEditedProperty( aCPropertyBase a_pPropertyWrapper )
		{
			m_pCurrentEditedProperty = a_pPropertyWrapper;
		}
		public aCPropertyBase GetCurrentEditedProperty()
		{
			return m_pCurrentEditedProperty;
		}

		#region accessor
		protected unsafe void _Invalidate()
		{
			m_pDockingContent		 = null;
			m_pSelectedEntity		 = null;
			m_pCurrentEditedProperty = null;
			m_pDialogPropertySets	 = null;
			m_bIsReadOnly			 = false;
		}
		#endregion

		#region operations
		/// <summary>
		/// Removing a newly built delegate works because delegate removal matches on target and
		/// method. The final _Invalidate nulls the dialog, so a later Create builds a new one.
		/// </summary>
		public virtual unsafe void Destroy()
		{
			aCFormMainApp pFormMainApp = aCEditorMainApp.Instance()->GetFormMainApp();
			pFormMainApp.ClearSelectionEvent	-= new ClearSelectionEventHandler( OnClearSelection );
			pFormMainApp.SelectEntityEvent		-= new SelectEntityEventHandler	 ( OnSelectedEntity	 );
			pFormMainApp.UnselectEntityEvent	-= new UnselectEntityEventHandler( OnUnselectedEntity );
			pFormMainApp.WorldActivateEvent		-= new WorldActivatedEventHandler( OnWorldActivate ); 
			pFormMainApp.WorldDeactivateEvent	-= new WorldDeactivatedEventHandler( OnWorldDeactivate );
			_Invalidate();
		}

		/// <summary>
		/// Each call adds another subscription to every event, so Create and Destroy must be called
		/// in pairs.
		/// </summary>
		public virtual unsafe void Create()
		{
			// Create the dialog for choosing of a property
			if( null == m_pDialogPropertySets )
			{
				m_pDialogPropertySets = new aCFormPropertySets();
			}

			aCFormMainApp pFormMainApp = aCEditorMainApp.Instance()->GetFormMainApp();
			pFormMainApp.ClearSelectionEvent	+= new ClearSelectionEventHandler( OnClearSelection );
			pFormMainApp.SelectEntityEvent		+= new SelectEntityEventHandler	 ( OnSelectedEntity	 );
			pFormMainApp.UnselectEntityEvent	+= new UnselectEntityEventHandler( OnUnselectedEntity );
			pFormMainApp.WorldActivateEvent		+= new WorldActivatedEventHandler( OnWorldActivate ); 
			pFormMainApp.WorldDeactivateEvent	+= new WorldDeactivatedEventHandler( OnWorldDeactivate );
		}
		#endregion

		#region Implementation
		/// <summary>
		/// The title panel is docked to the top: the label sits at its top, the combo box at its
		/// bottom and the add button fills the space between. The editor panel fills the rest and
		/// hosts the scrollable list.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(aCFormPropertySetAdmin));
			this.m_pImageListPS = new System.Windows.Forms.ImageList(this.components);
			this.m_pPanelEntityPropertySet = new System.Windows.Forms.Panel();
			this.m_pPanelPropertyEditor = new System.Windows.Forms.Panel();
			this.m_pScrollablePanelList = new GenomeControls.Controls.ScrollablePanel();
			this.m_pPanelTitle = new System.Windows.Forms.Panel();
			this.m_buttonAddProperty = new System.Windows.Forms.Button();
			this.m_pLabelEntityInfo = new System.Windows.Forms.Label();
			this.m_pComboBoxPreferences = new System.Windows.Forms.ComboBox();
			this.m_pPanelEntityPropertySet.SuspendLayout();
			this.m_pPanelPropertyEditor.SuspendLayout();
			this.m_pPanelTitle.SuspendLayout();
			this.SuspendLayout();
			this.m_pImageListPS.ImageSize = new System.Drawing.Size(16, 16);
			this.m_pImageListPS.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_pImageListPS.ImageStream")));
			this.m_pImageListPS.TransparentColor = System.Drawing.Color.Transparent;
			this.m_pPanelEntityPropertySet.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_pPanelEntityPropertySet.Controls.Add(this.m_pPanelPropertyEditor);
			this.m_pPanelEntityPropertySet.Controls.Add(this.m_pPanelTitle);
			this.m_pPanelEntityPropertySet.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pPanelEntityPropertySet.Location = new System.Drawing.Point(0, 0);
			this.m_pPanelEntityPropertySet.Name = "m_pPanelEntityPropertySet";
			this.m_pPanelEntityPropertySet.Size = new System.Drawing.Size(528, 534);
			this.m_pPanelEntityPropertySet.TabIndex = 1;
			this.m_pPanelPropertyEditor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_pPanelPropertyEditor.Controls.Add(this.m_pScrollablePanelList);
			this.m_pPanelPropertyEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pPanelPropertyEditor.Location = new System.Drawing.Point(0, 88);
			this.m_pPanelPropertyEditor.Name = "m_pPanelPropertyEditor";
			this.m_pPanelPropertyEditor.Size = new System.Drawing.Size(524, 442);
			this.m_pPanelPropertyEditor.TabIndex = 2;
			this.m_pScrollablePanelList.AutoScroll = true;
			this.m_pScrollablePanelList.AutoScrollHorizontalMaximum = 100;
			this.m_pScrollablePanelList.AutoScrollHorizontalMinimum = 0;
			this.m_pScrollablePanelList.AutoScrollHPos = 0;
			this.m_pScrollablePanelList.AutoScrollVerticalMaximum = 100;
			this.m_pScrollablePanelList.AutoScrollVerticalMinimum = 0;
			this.m_pScrollablePanelList.AutoScrollVPos = 0;
			this.m_pScrollablePanelList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pScrollablePanelList.EnableAutoScrollHorizontal = false;
			this.m_pScrollablePanelList.EnableAutoScrollVertical = true;
			this.m_pScrollablePanelList.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_pScrollablePanelList.Location = new System.Drawing.Point(0, 0);
			this.m_pScrollablePanelList.Name = "m_pScrollablePanelList";
			this.m_pScrollablePanelList.Size = new System.Drawing.Size(522, 440);
			this.m_pScrollablePanelList.TabIndex = 2;
			this.m_pScrollablePanelList.VisibleAutoScrollHorizontal = false;
			this.m_pScrollablePanelList.VisibleAutoScrollVertical = true;
			this.m_pScrollablePanelList.ScrollVertical += new System.Windows.Forms.ScrollEventHandler(this.m_pScrollablePanelList_ScrollVertical);
			this.m_pPanelTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_pPanelTitle.Controls.Add(this.m_buttonAddProperty);
			this.m_pPanelTitle.Controls.Add(this.m_pLabelEntityInfo);
			this.m_pPanelTitle.Controls.Add(this.m_pComboBoxPreferences);
			this.m_pPanelTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_pPanelTitle.Location = new System.Drawing.Point(0, 0);
			this.m_pPanelTitle.Name = "m_pPanelTitle";
			this.m_pPanelTitle.Size = new System.Drawing.Size(524, 88);
			this.m_pPanelTitle.TabIndex = 0;
			this.m_buttonAddProperty.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_buttonAddProperty.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_buttonAddProperty.Location = new System.Drawing.Point(0, 32);
			this.m_buttonAddProperty.Name = "m_buttonAddProperty";
			this.m_buttonAddProperty.Size = new System.Drawing.Size(522, 33);
			this.m_buttonAddProperty.TabIndex = 3;
			this.m_buttonAddProperty.Text = "&Add Property";
			this.m_buttonAddProperty.Click += new System.EventHandler(this.OnAddProperty);
			this.m_pLabelEntityInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_pLabelEntityInfo.Location = new System.Drawing.Point(0, 0);
			this.m_pLabelEntityInfo.Name = "m_pLabelEntityInfo";
			this.m_pLabelEntityInfo.Size = new System.Drawing.Size(522, 32);
			this.m_pLabelEntityInfo.TabIndex = 2;
			this.m_pComboBoxPreferences.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_pComboBoxPreferences.Location = new System.Drawing.Point(0, 65);
			this.m_pComboBoxPreferences.Name = "m_pComboBoxPreferences";
			this.m_pComboBoxPreferences.Size = new System.Drawing.Size(522, 21);
			this.m_pComboBoxPreferences.TabIndex = 1;
			this.m_pComboBoxPreferences.SelectedIndexChanged += new System.EventHandler(this.m_pComboBoxPreferences_SelectedIndexChanged);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(528, 534);
			this.Controls.Add(this.m_pPanelEntityPropertySet);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "aCFormPropertySetAdmin";
			this.ShowInTaskbar = false;
			this.Text = "ge_formPropertysetEditor";
			this.m_pPanelEntityPropertySet.ResumeLayout(false);
			this.m_pPanelPropertyEditor.ResumeLayout(false);
			this.m_pPanelTitle.ResumeLayout(false);
			this.Resize += new System.EventHandler(this.OnResize);
			this.ResumeLayout(false);
		}
		#region accessors
		public Crownwood.Magic.Docking.Content DockContent
		{
			set
			{
				m_pDockingContent = value;
			}

			get
			{
				return m_pDockingContent;
			}
		}

		public unsafe eCEntity* SelectedEntity
		{
			get
			{
				return m_pSelectedEntity;
			}
		}
		/// <summary>
		/// Set-only and separate from SetEntity, so assigning here changes the tracked pointer
		/// without rebuilding any panels.
		/// </summary>
		public unsafe eCEntity* SelectedEntityDangerous
		{
			set
			{
				m_pSelectedEntity = value;
			}
		}

		public aCFormPropertySets DialogPropertySets
		{
			get
			{
				return m_pDialogPropertySets;
			}
		}
		#endregion

		#region operations
		/// <summary>
		/// Requires m_pDialogPropertySets to be non-null, which holds after the constructor but not
		/// after Destroy.
		/// </summary>
		public void OnEngineCreated()
		{
			m_pDialogPropertySets.Create();
		}

		protected void RemovePropertySets()
		{
			// Iterates over a copy, because disposing a child control removes it from its parent's
			// Controls collection, which would change the collection during enumeration.
			foreach( Control pPanel in new System.Collections.ArrayList( m_pScrollablePanelList.Controls ) )
			{
				pPanel.Dispose();
			}
			m_pScrollablePanelList.Controls.Clear();
			m_pLabelEntityInfo.Text = "";
			m_pComboBoxPreferences.Items.Clear();
			m_pScrollablePanelList.Invalidate();
		}
		protected unsafe void RemovePropertySet( eCEntityPropertySet* a_EntityPropertySet )
		{
		}

		/// <summary>
		/// The combo entry is inserted at index 0, so it stays first whatever is added later. The
		/// panel starts collapsed at a stored height of 614 and docks to the top of the list.
		/// </summary>
		protected unsafe void AddEntityPropertiesToControl( eCEntity* a_Entity )
		{
			m_pComboBoxPreferences.Items.Insert(0, "Native Entity Properties");
			aCPanelPropertySetElement pPanelPropertySetElement = new aCPanelPropertySetElement();
			
			pPanelPropertySetElement.Height = 614;
			pPanelPropertySetElement.Dock   = System.Windows.Forms.DockStyle.Top;
			
			pPanelPropertySetElement.SetPropertySet( a_Entity );
			pPanelPropertySetElement.Collapse();
			
			m_pScrollablePanelList.Controls.Add( pPanelPropertySetElement );
		}

		public void SetReadOnly( [MarshalAs(UnmanagedType.U1)] bool a_bEnable )
		{
			m_bIsReadOnly = a_bEnable;
			
			// The local holds the opposite of read-only: SetReadOnly(true) disables the add button
			// and each property grid. Only panels already in the list are touched, which is why
			// callers run SetEntity before SetReadOnly.
			bool bIsReadOnly = !a_bEnable;
			m_buttonAddProperty.Enabled = bIsReadOnly;
			for( int i=0; i < m_pScrollablePanelList.Controls.Count; ++i )
			{
				aCPanelPropertySetElement pPanelPropertySetElement = m_pScrollablePanelList.Controls[i] as aCPanelPropertySetElement;
				if( null != pPanelPropertySetElement )
				{
					pPanelPropertySetElement.AccessPropertyInspector().GetAccessToPropertyGrid().Enabled = bIsReadOnly;
				}
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsReadOnly()
		{
			return m_bIsReadOnly;
		}

		public unsafe void SetEntity( eCEntity* a_pEntity )
		{
			// When nothing is shown and nothing is given, this does nothing. Otherwise the list is
			// rebuilt, even for the same entity. Layout stays suspended during the rebuild so
			// panels are not laid out one at a time, and ResumeLayout(false) does not force an
			// immediate layout pass.
			if( null != m_pSelectedEntity || null != a_pEntity ) //an entity was selected or a new one is given.
			{
				// suspend layout
				this.SuspendLayout();
				
				// remove previous stuff
				RemovePropertySets();
				
				// add objects to the list
				if( null != a_pEntity )
				{
					AddPropertySetsToControl( a_pEntity );
				}

				// save selected entity
				m_pSelectedEntity = a_pEntity;
				
				// resume layout
				this.ResumeLayout(false);
			}
		}

		public unsafe void RemovePropertySetFromComboBox( bCString* a_propertySetClassName )
		{
			string strName = new string( a_propertySetClassName->Get() );

			// find correct property set in list
			for( int i=0; i < m_pComboBoxPreferences.Items.Count; ++i ){
				// The comparison is case-sensitive and uses the current culture. Only the first
				// matching entry is removed.
				if( 0 == String.Compare( m_pComboBoxPreferences.GetItemText(m_pComboBoxPreferences.Items[i]), strName ) )
				{
					m_pComboBoxPreferences.Items.Remove( m_pComboBoxPreferences.Items[i] );
					break;
				}
			}
		}
		#endregion
		#endregion

		private void m_pScrollablePanelList_ScrollVertical(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			// Copies the scroll bar's new value into the panel's stored vertical position so the
			// two stay in step.
			m_pScrollablePanelList.AutoScrollVPos = e.NewValue;
		}

		private void OnResize(object sender, System.EventArgs e)
		{
			for( int i=0; i < m_pScrollablePanelList.Controls.Count; ++i )
			{
			    aCPanelPropertySetElement pElem = m_pScrollablePanelList.Controls[i] as aCPanelPropertySetElement;
			    if( null != pElem )
			    {
				    // Shrinking the height by one and restoring it (614, then 613, then 614) makes
				    // each panel lay itself out again for the new width.
				    int iCurrentHeight = pElem.Height;
				    pElem.Height	   = iCurrentHeight - 1;
				    pElem.Height	   = iCurrentHeight;
			    }
			}
		}

		private unsafe void OnClearSelection( object a_pSender, System.EventArgs a_pArgs )
		{
			// remove all panels and reset the tags
			SetEntity(null);
		}

		private unsafe void OnSelectedEntity( object a_pSender, aCSelectEntityEventArgs a_pArgs )
		{
			// Selection is followed only while the default insert mode has no clipboard operation;
			// otherwise the panel keeps what it shows.
			if( aCInsertModeBase.aEClipboardMode.aEClipboardMode_None == 
				aCEditorMainApp.Instance()->GetFormMainApp().FormViewAdmin.CurrentRenderWindow.DefaultInsertMode.ClipboardMode )
			{
				if( null != a_pArgs )
				{
					eCEntity* pEntity = a_pArgs.m_pSelectedEntity;
					// Reselecting the shown entity, or any multi-selection, leaves the list as it
					// is.
					if( m_pSelectedEntity != pEntity && false == a_pArgs.m_bIsMultiSelection )
					{
						SetEntity( pEntity );
						SetReadOnly( false );
					}
				}
				else
				{
					// Null event arguments are treated as an empty selection.
					SetEntity( null );
				}
			}
		}

		private unsafe void OnUnselectedEntity( object a_pSender, aCSelectEntityEventArgs a_pArgs )
		{
			eCEntity* pEntity = a_pArgs.m_pSelectedEntity;
			// Only the entity on display clears the panel; unselecting any other entity is
			// ignored.
			if( m_pSelectedEntity == pEntity )
			{
				SetEntity(null);
			}
		}
		
		private void OnAddProperty(object a_pSender, System.EventArgs a_pArgs)
		{
			// Show opens the dialog without blocking this form.
			m_pDialogPropertySets.Show();
		}

		private void OnWorldActivate( object a_pSender, System.EventArgs a_pArgs )
		{
		}

		private unsafe void OnWorldDeactivate( object a_pSender, System.EventArgs a_pArgs )
		{
			// While no world is active, the panel stays empty and read-only until the next single
			// selection in default mode turns editing back on.
			SetEntity(null);
			SetReadOnly(true);
		}

		/// <summary>
		/// Dispose(false) skips the components container and only runs the base disposal, after the
		/// finalizer has been suppressed.
		/// </summary>
		public void FinalizeImmediately(){
			GC.SuppressFinalize(this);
			Dispose(false);
		}
	}
}
