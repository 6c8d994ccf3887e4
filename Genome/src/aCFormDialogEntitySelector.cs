/*
 * Shows the current world's entities in a list, filtered by a set of checkboxes, so the user can
 * pick one. UpdateListBox rebuilds the list and, in the same pass, a native array of entity
 * pointers, so listbox item n and array entry n refer to the same entity. A double-click maps the
 * selected index back through that array into m_pCurrentEntity and closes with OK. Cancel and any
 * other close clear m_pCurrentEntity. The native array is released only by Destroy, which the
 * owner calls separately from Dispose.
 */
namespace Genome
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Entity selector dialog.
	/// </summary>
	public partial class aCFormDialogEntitySelector : System.Windows.Forms.Form
	{
		#region Fields
		/// <summary>Label to group filter settings.</summary>
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>Listbox of entities.</summary>
		private System.Windows.Forms.ListBox m_listEntities;
		/// <summary>Cancel button.</summary>
		private System.Windows.Forms.Button m_buttonCancel;
		/// <summary>Checkbox to enable template filtering.</summary>
		public System.Windows.Forms.CheckBox m_filterTemplates;
		/// <summary>Checkbox to enable NPC filtering.</summary>
		public System.Windows.Forms.CheckBox m_filterNPCs;
		/// <summary>Checkbox to enable item filtering.</summary>
		public System.Windows.Forms.CheckBox m_filterItems;
		/// <summary>Checkbox to enable interact object filtering.</summary>
		public System.Windows.Forms.CheckBox m_filterInteractObjects;
		/// <summary>Checkbox to enable static entities filtering.</summary>
		public System.Windows.Forms.CheckBox m_filterStaticEntities;
		/// <summary>Checkbox to enable dynamic entities filtering.</summary>
		public System.Windows.Forms.CheckBox m_filterDynamicEntities;
		/// <summary>Checkbox to enable enclave filtering.</summary>
		public System.Windows.Forms.CheckBox m_filterEnclaves;
		/// <summary>Checkbox to enable particle filtering.</summary>
		public System.Windows.Forms.CheckBox m_filterParticles;
		/// <summary>List of all entities.</summary>
		unsafe private EntityPointerArray* m_parrEntities;
		/// <summary>Checkbox to enable treasure set filtering.</summary>
		public System.Windows.Forms.CheckBox m_filterTreasureSets;
		/// <summary>Currently selected entity.</summary>
		unsafe public eCEntity* m_pCurrentEntity;
		/// <summary>Windows forms designer member.</summary>
		private System.ComponentModel.Container components = null;
		#endregion
																

		#region Functions
		/// <summary>
		/// Constructor.
		/// </summary>
		public aCFormDialogEntitySelector()
		{
			// All filter checkboxes start unchecked, so UpdateListBox lists nothing until one of
			// them is checked.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer components are released here; the native array in m_parrEntities
			// is released by Destroy, which this method does not call.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Destructor.
		/// </summary>
		unsafe public virtual void Destroy()
		{
			EntityPointerArray* parrEntities = m_parrEntities;
			if (parrEntities != null)
			{
				// The array header is read as three ints, the first holding the handle of the
				// element buffer returned to the memory admin.
				int* pHeader = (int*)parrEntities;
				uint uiData = (uint)pHeader[0];
				// A zero handle means no element buffer was ever allocated, so only the header
				// block itself is deleted.
				if (0 != uiData)
				{
					Module1.FreeMemory(Module1.GetMemoryAdmin(), uiData);
					// The header is zeroed so that it reads as empty before its memory is
					// returned.
					pHeader[0] = 0;
					pHeader[1] = 0;
					pHeader[2] = 0;
				}
				// This releases the 12-byte header block that UpdateListBox allocated with
				// Module1.@new.
				Module1.delete(parrEntities);
			}
		}

		/// <summary>
		/// Windows forms designer generated code.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_listEntities = new System.Windows.Forms.ListBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_filterTemplates = new System.Windows.Forms.CheckBox();
			this.m_filterNPCs = new System.Windows.Forms.CheckBox();
			this.m_filterItems = new System.Windows.Forms.CheckBox();
			this.m_filterInteractObjects = new System.Windows.Forms.CheckBox();
			this.m_filterStaticEntities = new System.Windows.Forms.CheckBox();
			this.m_filterDynamicEntities = new System.Windows.Forms.CheckBox();
			this.m_filterEnclaves = new System.Windows.Forms.CheckBox();
			this.m_filterParticles = new System.Windows.Forms.CheckBox();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_filterTreasureSets = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_listEntities
			// 
			this.m_listEntities.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_listEntities.Location = new System.Drawing.Point(8, 8);
			this.m_listEntities.Name = "m_listEntities";
			this.m_listEntities.Size = new System.Drawing.Size(216, 212);
			this.m_listEntities.TabIndex = 1;
			this.m_listEntities.DoubleClick += new System.EventHandler(this.OnListDoubleClick);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.m_filterTemplates);
			this.groupBox1.Controls.Add(this.m_filterNPCs);
			this.groupBox1.Controls.Add(this.m_filterItems);
			this.groupBox1.Controls.Add(this.m_filterInteractObjects);
			this.groupBox1.Controls.Add(this.m_filterStaticEntities);
			this.groupBox1.Controls.Add(this.m_filterDynamicEntities);
			this.groupBox1.Controls.Add(this.m_filterEnclaves);
			this.groupBox1.Controls.Add(this.m_filterTreasureSets);
			this.groupBox1.Controls.Add(this.m_filterParticles);
			this.groupBox1.Location = new System.Drawing.Point(232, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(144, 183);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Show";
			// 
			// m_filterTemplates
			// 
			this.m_filterTemplates.Location = new System.Drawing.Point(8, 16);
			this.m_filterTemplates.Name = "m_filterTemplates";
			this.m_filterTemplates.Size = new System.Drawing.Size(128, 16);
			this.m_filterTemplates.TabIndex = 0;
			this.m_filterTemplates.Text = "Templates";
			this.m_filterTemplates.Click += new System.EventHandler(this.OnFilterChanged);
			// 
			// m_filterNPCs
			// 
			this.m_filterNPCs.Location = new System.Drawing.Point(8, 80);
			this.m_filterNPCs.Name = "m_filterNPCs";
			this.m_filterNPCs.Size = new System.Drawing.Size(128, 16);
			this.m_filterNPCs.TabIndex = 0;
			this.m_filterNPCs.Text = "NPCs";
			this.m_filterNPCs.Click += new System.EventHandler(this.OnFilterChanged);
			// 
			// m_filterItems
			// 
			this.m_filterItems.Location = new System.Drawing.Point(8, 96);
			this.m_filterItems.Name = "m_filterItems";
			this.m_filterItems.Size = new System.Drawing.Size(128, 16);
			this.m_filterItems.TabIndex = 0;
			this.m_filterItems.Text = "Items";
			this.m_filterItems.Click += new System.EventHandler(this.OnFilterChanged);
			// 
			// m_filterInteractObjects
			// 
			this.m_filterInteractObjects.Location = new System.Drawing.Point(8, 112);
			this.m_filterInteractObjects.Name = "m_filterInteractObjects";
			this.m_filterInteractObjects.Size = new System.Drawing.Size(128, 16);
			this.m_filterInteractObjects.TabIndex = 0;
			this.m_filterInteractObjects.Text = "Interact Objects";
			this.m_filterInteractObjects.Click += new System.EventHandler(this.OnFilterChanged);
			// 
			// m_filterStaticEntities
			// 
			this.m_filterStaticEntities.Location = new System.Drawing.Point(8, 32);
			this.m_filterStaticEntities.Name = "m_filterStaticEntities";
			this.m_filterStaticEntities.Size = new System.Drawing.Size(128, 16);
			this.m_filterStaticEntities.TabIndex = 0;
			this.m_filterStaticEntities.Text = "Static Entities";
			this.m_filterStaticEntities.Click += new System.EventHandler(this.OnFilterChanged);
			// 
			// m_filterDynamicEntities
			// 
			this.m_filterDynamicEntities.Location = new System.Drawing.Point(8, 48);
			this.m_filterDynamicEntities.Name = "m_filterDynamicEntities";
			this.m_filterDynamicEntities.Size = new System.Drawing.Size(128, 16);
			this.m_filterDynamicEntities.TabIndex = 0;
			this.m_filterDynamicEntities.Text = "Dynamic Entities";
			this.m_filterDynamicEntities.Click += new System.EventHandler(this.OnFilterChanged);
			// 
			// m_filterEnclaves
			// 
			this.m_filterEnclaves.Location = new System.Drawing.Point(8, 128);
			this.m_filterEnclaves.Name = "m_filterEnclaves";
			this.m_filterEnclaves.Size = new System.Drawing.Size(128, 16);
			this.m_filterEnclaves.TabIndex = 0;
			this.m_filterEnclaves.Text = "Enclaves";
			this.m_filterEnclaves.Click += new System.EventHandler(this.OnFilterChanged);
			// 
			// m_filterParticles
			// 
			this.m_filterParticles.Location = new System.Drawing.Point(8, 144);
			this.m_filterParticles.Name = "m_filterParticles";
			this.m_filterParticles.Size = new System.Drawing.Size(128, 16);
			this.m_filterParticles.TabIndex = 0;
			this.m_filterParticles.Text = "Particles";
			this.m_filterParticles.Click += new System.EventHandler(this.OnFilterChanged);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_buttonCancel.Location = new System.Drawing.Point(232, 8);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(144, 23);
			this.m_buttonCancel.TabIndex = 3;
			this.m_buttonCancel.Text = "&Cancel";
			this.m_buttonCancel.Click += new System.EventHandler(this.OnCancel);
			// 
			// m_filterTreasureSets
			// 
			this.m_filterTreasureSets.Location = new System.Drawing.Point(8, 161);
			this.m_filterTreasureSets.Name = "m_filterTreasureSets";
			this.m_filterTreasureSets.Size = new System.Drawing.Size(128, 16);
			this.m_filterTreasureSets.TabIndex = 0;
			this.m_filterTreasureSets.Text = "Treasure Sets";
			this.m_filterTreasureSets.Click += new System.EventHandler(this.OnFilterChanged);
			// 
			// aCFormDialogEntitySelector
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(384, 229);
			this.Controls.Add(this.m_buttonCancel);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.m_listEntities);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Location = new System.Drawing.Point(8, 32);
			this.Name = "aCFormDialogEntitySelector";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Select Entity";
			this.TopMost = true;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Enables all filter checkboxes.
		/// </summary>
		/// <param name="a_bEnable">True to enable, false to disable.</param>
		public void EnableFilters(bool a_bEnable)
		{
			// Only Enabled changes; each checkbox keeps its Checked state, so the listed entities
			// stay the same.
			m_filterDynamicEntities.Enabled = a_bEnable;
			m_filterEnclaves.Enabled = a_bEnable;
			m_filterTreasureSets.Enabled = a_bEnable;
			m_filterInteractObjects.Enabled = a_bEnable;
			m_filterNPCs.Enabled = a_bEnable;
			m_filterItems.Enabled = a_bEnable;
			m_filterStaticEntities.Enabled = a_bEnable;
			m_filterTemplates.Enabled = a_bEnable;
			m_filterParticles.Enabled = a_bEnable;
		}

		/// <summary>
		/// Lists the world's entities that one of the checked filters shows, by the entity's type
		/// and property sets.
		/// </summary>
		unsafe public void UpdateListBox()
		{
			// The three-int header is allocated on first use and reused afterwards; Destroy
			// expects exactly this layout.
			if (m_parrEntities == null)
			{
				m_parrEntities = (EntityPointerArray*)Module1.@new(12u);
			}
			((int*)m_parrEntities)[1] = 0;
			m_listEntities.Items.Clear();
			// With no current world, the loop condition fails at once and the list stays empty.
			gCWorld* pWorld = Externals.GetCurrentWorld();
			for (int i = 0; pWorld != null && i < pWorld->m_iEntityCount; i++)
			{
				eCEntity* pEntity = pWorld->GetEntityAt(i);
				int enuType = Module1.GetEntityType(pEntity);
				// The checked filters are joined by OR, so an entity is added once if any of them
				// matches. The first three filters compare the entity type, and the rest test for
				// a named property set. Example: with only NPCs checked, any entity carrying
				// gCNPC_PS is listed, whatever its type.
				if ((m_filterTemplates.Checked && enuType == Module1.EntityType_Template)
					|| (m_filterStaticEntities.Checked && enuType == Module1.EntityType_Spatial)
					|| (m_filterDynamicEntities.Checked && enuType == Module1.EntityType_Dynamic)
					|| (m_filterNPCs.Checked && Module1.HasPropertySet(pEntity, "gCNPC_PS"))
					|| (m_filterItems.Checked && Module1.HasPropertySet(pEntity, "gCItem_PS"))
					|| (m_filterInteractObjects.Checked && Module1.HasPropertySet(pEntity, "gCInteraction_PS"))
					|| (m_filterEnclaves.Checked && Module1.HasPropertySet(pEntity, "gCEnclave_PS"))
					|| (m_filterParticles.Checked && Module1.HasPropertySet(pEntity, "eCParticle_PS"))
					|| (m_filterTreasureSets.Checked && Module1.HasPropertySet(pEntity, "gCTreasureSet_PS")))
				{
					// The pointer and the name are appended in the same step so that the two index
					// sequences stay aligned.
					gCWorld.Append((int*)m_parrEntities, (int)pEntity);
					m_listEntities.Items.Add(new string(Module1.GetText(&pEntity->m_strName)));
				}
			}
		}

		/// <summary>
		/// An entity of the list was double-clicked: it is returned.
		/// </summary>
		unsafe private void OnListDoubleClick(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when no item is selected, for example after a double-click on
			// empty space.
			if (m_listEntities.SelectedIndex < 0)
			{
				return;
			}
			// The first header int is read as the element buffer and indexed by the listbox
			// selection; this works only because both were filled in the same order.
			m_pCurrentEntity = (eCEntity*)((int*)*(int*)m_parrEntities)[m_listEntities.SelectedIndex];
			// Setting DialogResult closes a modal form; OnClosing then keeps the pointer because
			// the result is OK.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// Closed other than by choosing an entity: none is returned.
		/// </summary>
		unsafe private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Any close without OK, such as the Cancel button or the window's close box, leaves no
			// entity selected.
			if (this.DialogResult != System.Windows.Forms.DialogResult.OK)
			{
				m_pCurrentEntity = null;
			}
		}

		/// <summary>
		/// One of the filters changed.
		/// </summary>
		private void OnFilterChanged(object sender, System.EventArgs e)
		{
			// Every click on any filter checkbox rebuilds the whole list from the world.
			UpdateListBox();
		}
		
		/// <summary>
		/// Cancel button was clicked.
		/// </summary>
		unsafe private void OnCancel(object sender, System.EventArgs e)
		{
			// The button's DialogResult is Cancel, so the form also closes, and OnClosing clears
			// the entity again.
			m_pCurrentEntity = null;
		}
		#endregion
	}
}
