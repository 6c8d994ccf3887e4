/*
 * Lets the user pick a template entity from the current world, narrowed by the property sets it
 * must carry and by a name substring. On Load, the checked list is filled with every property set
 * class name Module1 knows. The Find button rebuilds the template combobox from the world, using
 * the typed text and the checked sets. OK stores the combobox's selected item in m_pSelected, and
 * Clear stores an empty TemplateEntity. Cancel leaves m_pSelected as it was, and the caller reads
 * the result afterwards through GetSelectedObject.
 */
namespace Genome
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Form dialog for selecting a template entity.
	/// </summary>
	public partial class aCFormDialogTemplateEntitySelector : System.Windows.Forms.Form
	{
		#region Fields
        /// <summary>
        /// Property set.
        /// </summary>
        private class PropertySet
        {
            /// <summary>Property set ID.</summary>
         	public int m_enuPropertySet;
			/// <summary>
			/// Property set name.
			/// </summary>
         	public System.String m_pstrName;
			
			/// <summary>
			/// Converts to a string.
			/// </summary>
			/// <returns>Property set name.</returns>
            public override string ToString()
            {
                // The checked list displays and sorts items by this string (Sorted is true), so
                // they appear in name order; m_enuPropertySet keeps each item's original array
                // index.
                return m_pstrName;
            }
        };
		/// <summary>
		/// Template layer combobox.
		/// </summary>
		private System.Windows.Forms.ComboBox m_pComboBoxTemplateLayer;
		/// <summary>
		/// Template layer label.
		/// </summary>
		private System.Windows.Forms.Label m_pLabelLayer;
		/// <summary>
		/// Label for checkbox list.
		/// </summary>
		private System.Windows.Forms.Label m_pLabelPropertySets;
		/// <summary>
		/// OK button.
		/// </summary>
		private System.Windows.Forms.Button m_pButtonOK;
		/// <summary>
		/// Cancel button.
		/// </summary>
		private System.Windows.Forms.Button m_pButtonCancel;
		/// <summary>
		/// Button to check all property sets.
		/// </summary>
		private System.Windows.Forms.Button m_pButtonEnableAllPropertySets;
		/// <summary>
		/// Button to uncheck all property sets.
		/// </summary>
		private System.Windows.Forms.Button m_pButtonDisableAllPropertySets;
		/// <summary>
		/// List of property set checkboxes.
		/// </summary>
		private System.Windows.Forms.CheckedListBox m_pCheckedListBoxPropertySets;
		/// <summary>
		/// Button to apply property set filters.
		/// </summary>
		private System.Windows.Forms.Button m_pButtonApplyPropertySetFilters;
		/// <summary>
		/// Template entity label.
		/// </summary>
		private System.Windows.Forms.Label m_pLabelTemplateEntity;
		/// <summary>
		/// List of template entities.
		/// </summary>
		private System.Windows.Forms.ComboBox m_pComboBoxTemplateEntity;
		/// <summary>
		/// Button to clear selected entity.
		/// </summary>
		private System.Windows.Forms.Button m_pButtonClear;
		private System.Windows.Forms.CheckBox m_bCheckBoxCacheOnly;
		/// <summary>Property sets checkbox list.</summary>
		unsafe private PropertySetArray* m_pArrCheckedPropertySets;
		/// <summary>Windows forms designer member.</summary>
		private System.ComponentModel.Container components = null;
		/// <summary>Currently selected entity.</summary>
		private TemplateEntity m_pSelected;
		#endregion

		#region Functions
		/// <summary>
		/// Constructor.
		/// </summary>
		public aCFormDialogTemplateEntitySelector()
		{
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
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Windows forms designer generated code.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_pComboBoxTemplateLayer = new System.Windows.Forms.ComboBox();
			this.m_pLabelLayer = new System.Windows.Forms.Label();
			this.m_pLabelPropertySets = new System.Windows.Forms.Label();
			this.m_pButtonOK = new System.Windows.Forms.Button();
			this.m_pButtonCancel = new System.Windows.Forms.Button();
			this.m_pButtonEnableAllPropertySets = new System.Windows.Forms.Button();
			this.m_pButtonDisableAllPropertySets = new System.Windows.Forms.Button();
			this.m_pCheckedListBoxPropertySets = new System.Windows.Forms.CheckedListBox();
			this.m_pButtonApplyPropertySetFilters = new System.Windows.Forms.Button();
			this.m_pLabelTemplateEntity = new System.Windows.Forms.Label();
			this.m_pComboBoxTemplateEntity = new System.Windows.Forms.ComboBox();
			this.m_pButtonClear = new System.Windows.Forms.Button();
			this.m_bCheckBoxCacheOnly = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// m_pComboBoxTemplateLayer
			// 
			this.m_pComboBoxTemplateLayer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_pComboBoxTemplateLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_pComboBoxTemplateLayer.Enabled = false;
			this.m_pComboBoxTemplateLayer.Location = new System.Drawing.Point(88, 10);
			this.m_pComboBoxTemplateLayer.Name = "m_pComboBoxTemplateLayer";
			this.m_pComboBoxTemplateLayer.Size = new System.Drawing.Size(208, 21);
			this.m_pComboBoxTemplateLayer.Sorted = true;
			this.m_pComboBoxTemplateLayer.TabIndex = 1;
			this.m_pComboBoxTemplateLayer.SelectedIndexChanged += new System.EventHandler(this.m_pComboBoxTemplateLayer_SelectedIndexChanged);
			// 
			// m_pLabelLayer
			// 
			this.m_pLabelLayer.Enabled = false;
			this.m_pLabelLayer.Location = new System.Drawing.Point(8, 10);
			this.m_pLabelLayer.Name = "m_pLabelLayer";
			this.m_pLabelLayer.Size = new System.Drawing.Size(48, 21);
			this.m_pLabelLayer.TabIndex = 0;
			this.m_pLabelLayer.Text = "Layer:";
			this.m_pLabelLayer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_pLabelPropertySets
			// 
			this.m_pLabelPropertySets.Location = new System.Drawing.Point(8, 80);
			this.m_pLabelPropertySets.Name = "m_pLabelPropertySets";
			this.m_pLabelPropertySets.Size = new System.Drawing.Size(200, 16);
			this.m_pLabelPropertySets.TabIndex = 4;
			this.m_pLabelPropertySets.Text = "Property Sets:";
			// 
			// m_pButtonOK
			// 
			this.m_pButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_pButtonOK.Location = new System.Drawing.Point(304, 296);
			this.m_pButtonOK.Name = "m_pButtonOK";
			this.m_pButtonOK.Size = new System.Drawing.Size(75, 23);
			this.m_pButtonOK.TabIndex = 7;
			this.m_pButtonOK.Text = "OK";
			this.m_pButtonOK.Click += new System.EventHandler(this.m_pButtonOK_Click);
			// 
			// m_pButtonCancel
			// 
			this.m_pButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_pButtonCancel.Location = new System.Drawing.Point(224, 296);
			this.m_pButtonCancel.Name = "m_pButtonCancel";
			this.m_pButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.m_pButtonCancel.TabIndex = 11;
			this.m_pButtonCancel.Text = "Cancel";
			this.m_pButtonCancel.Click += new System.EventHandler(this.m_pButtonCancel_Click);
			// 
			// m_pButtonEnableAllPropertySets
			// 
			this.m_pButtonEnableAllPropertySets.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_pButtonEnableAllPropertySets.Location = new System.Drawing.Point(224, 72);
			this.m_pButtonEnableAllPropertySets.Name = "m_pButtonEnableAllPropertySets";
			this.m_pButtonEnableAllPropertySets.Size = new System.Drawing.Size(75, 23);
			this.m_pButtonEnableAllPropertySets.TabIndex = 8;
			this.m_pButtonEnableAllPropertySets.Text = "Enable All";
			this.m_pButtonEnableAllPropertySets.Click += new System.EventHandler(this.m_pButtonEnableAllPropertySets_Click);
			// 
			// m_pButtonDisableAllPropertySets
			// 
			this.m_pButtonDisableAllPropertySets.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_pButtonDisableAllPropertySets.Location = new System.Drawing.Point(304, 72);
			this.m_pButtonDisableAllPropertySets.Name = "m_pButtonDisableAllPropertySets";
			this.m_pButtonDisableAllPropertySets.Size = new System.Drawing.Size(75, 23);
			this.m_pButtonDisableAllPropertySets.TabIndex = 9;
			this.m_pButtonDisableAllPropertySets.Text = "Disable All";
			this.m_pButtonDisableAllPropertySets.Click += new System.EventHandler(this.m_pButtonDisableAllPropertySets_Click);
			// 
			// m_pCheckedListBoxPropertySets
			// 
			this.m_pCheckedListBoxPropertySets.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_pCheckedListBoxPropertySets.CheckOnClick = true;
			this.m_pCheckedListBoxPropertySets.Location = new System.Drawing.Point(8, 104);
			this.m_pCheckedListBoxPropertySets.Name = "m_pCheckedListBoxPropertySets";
			this.m_pCheckedListBoxPropertySets.Size = new System.Drawing.Size(368, 184);
			this.m_pCheckedListBoxPropertySets.Sorted = true;
			this.m_pCheckedListBoxPropertySets.TabIndex = 5;
			this.m_pCheckedListBoxPropertySets.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.m_pCheckedListBoxPropertySets_ItemCheck);
			// 
			// m_pButtonApplyPropertySetFilters
			// 
			this.m_pButtonApplyPropertySetFilters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_pButtonApplyPropertySetFilters.Location = new System.Drawing.Point(304, 40);
			this.m_pButtonApplyPropertySetFilters.Name = "m_pButtonApplyPropertySetFilters";
			this.m_pButtonApplyPropertySetFilters.Size = new System.Drawing.Size(75, 23);
			this.m_pButtonApplyPropertySetFilters.TabIndex = 10;
			this.m_pButtonApplyPropertySetFilters.Text = "Find";
			this.m_pButtonApplyPropertySetFilters.Click += new System.EventHandler(this.m_pButtonApplyPropertySetFilters_Click);
			// 
			// m_pLabelTemplateEntity
			// 
			this.m_pLabelTemplateEntity.Location = new System.Drawing.Point(8, 42);
			this.m_pLabelTemplateEntity.Name = "m_pLabelTemplateEntity";
			this.m_pLabelTemplateEntity.Size = new System.Drawing.Size(64, 21);
			this.m_pLabelTemplateEntity.TabIndex = 2;
			this.m_pLabelTemplateEntity.Text = "Template:";
			this.m_pLabelTemplateEntity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_pComboBoxTemplateEntity
			// 
			this.m_pComboBoxTemplateEntity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_pComboBoxTemplateEntity.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.m_pComboBoxTemplateEntity.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.m_pComboBoxTemplateEntity.Location = new System.Drawing.Point(88, 42);
			this.m_pComboBoxTemplateEntity.Name = "m_pComboBoxTemplateEntity";
			this.m_pComboBoxTemplateEntity.Size = new System.Drawing.Size(208, 21);
			this.m_pComboBoxTemplateEntity.Sorted = true;
			this.m_pComboBoxTemplateEntity.TabIndex = 3;
			// 
			// m_pButtonClear
			// 
			this.m_pButtonClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_pButtonClear.Location = new System.Drawing.Point(8, 296);
			this.m_pButtonClear.Name = "m_pButtonClear";
			this.m_pButtonClear.Size = new System.Drawing.Size(75, 23);
			this.m_pButtonClear.TabIndex = 6;
			this.m_pButtonClear.Text = "Clear";
			this.m_pButtonClear.Click += new System.EventHandler(this.m_pButtonClear_Click);
			// 
			// m_bCheckBoxCacheOnly
			// 
			this.m_bCheckBoxCacheOnly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_bCheckBoxCacheOnly.Checked = true;
			this.m_bCheckBoxCacheOnly.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_bCheckBoxCacheOnly.Location = new System.Drawing.Point(304, 16);
			this.m_bCheckBoxCacheOnly.Name = "m_bCheckBoxCacheOnly";
			this.m_bCheckBoxCacheOnly.Size = new System.Drawing.Size(88, 16);
			this.m_bCheckBoxCacheOnly.TabIndex = 12;
			this.m_bCheckBoxCacheOnly.Text = "Cache Only";
			// 
			// aCFormDialogTemplateEntitySelector
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(392, 330);
			this.Controls.Add(this.m_bCheckBoxCacheOnly);
			this.Controls.Add(this.m_pButtonClear);
			this.Controls.Add(this.m_pLabelTemplateEntity);
			this.Controls.Add(this.m_pComboBoxTemplateEntity);
			this.Controls.Add(this.m_pButtonApplyPropertySetFilters);
			this.Controls.Add(this.m_pCheckedListBoxPropertySets);
			this.Controls.Add(this.m_pButtonDisableAllPropertySets);
			this.Controls.Add(this.m_pButtonEnableAllPropertySets);
			this.Controls.Add(this.m_pButtonCancel);
			this.Controls.Add(this.m_pButtonOK);
			this.Controls.Add(this.m_pLabelPropertySets);
			this.Controls.Add(this.m_pLabelLayer);
			this.Controls.Add(this.m_pComboBoxTemplateLayer);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Location = new System.Drawing.Point(8, 32);
			this.Name = "aCFormDialogTemplateEntitySelector";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Select Template Entity";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.aCFormDialogTemplateEntitySelector_Load);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Gets the currently selected entity.
		/// </summary>
		/// <returns>Currently selected entity.</returns>
		public TemplateEntity GetSelectedObject()
		{
			// This returns what OK or Clear stored, or else the value given to SetSelectedObject,
			// because Cancel leaves it untouched. After OK with nothing selected, it is null.
			return m_pSelected;
		}
		
		/// <summary>
		/// Sets the selected entity.
		/// </summary>
		/// <param name="a_pObject">Entity to set.</param>
		public void SetSelectedObject(TemplateEntity a_pObject)
		{
			// This only stores the value that Cancel will leave in place; it does not select
			// anything in the combobox.
			m_pSelected = a_pObject;
		}

		/// <summary>
		/// Gets the currently selected entity.
		/// </summary>
		/// <returns>Currently selected entity.</returns>
		private TemplateEntity GetSelectedTemplateEntity()
		{
			// The as-cast yields null when no list item is selected, even if text has been typed.
			return m_pComboBoxTemplateEntity.SelectedItem as TemplateEntity;
		}

		/// <summary>
		/// Populates the template layer combobox.
		/// </summary>
		private void PopulateTemplateLayers()
		{
		}

		/// <summary>
		/// Populates the property set checkbox list with the property sets the engine knows.
		/// </summary>
		private void PopulatePropertySets()
		{
			// The list is cleared first so that a repeated load does not duplicate entries.
			m_pCheckedListBoxPropertySets.Items.Clear();
			for (int i = 0; i < Module1.s_arrPropertySetClasses.Length; ++i)
			{
				// The index stored is the item's position in s_arrPropertySetClasses, and it stays
				// valid after the list sorts by name.
				PropertySet pPropertySet = new PropertySet();
				pPropertySet.m_enuPropertySet = i;
				pPropertySet.m_pstrName = Module1.s_arrPropertySetClasses[i];
				m_pCheckedListBoxPropertySets.Items.Add(pPropertySet);
			}
		}

		/// <summary>
		/// Populates the template entity combobox with the world's templates that have every
		/// checked property set and whose name contains the text of the combobox.
		/// </summary>
		unsafe private void PopulateTemplateEntities()
		{
			// The text is captured before the item list is rebuilt. IndexOf with an empty string
			// returns 0, so empty text matches every template.
			string strFind = m_pComboBoxTemplateEntity.Text;
			m_pComboBoxTemplateEntity.Items.Clear();
			gCWorld* pWorld = Externals.GetCurrentWorld();
			// With no current world, the combobox is left empty.
			if (pWorld == null)
			{
				return;
			}
			for (int i = 0; i < pWorld->m_iEntityCount; ++i)
			{
				eCEntity* pEntity = pWorld->GetEntityAt(i);
				// Only templates whose name contains the text, with case respected, go on.
				// Example: the text "Sword" matches "It_Sword_01" but not "sword_x".
				if (Module1.GetEntityType(pEntity) != Module1.EntityType_Template || new string(Module1.GetText(&pEntity->m_strName)).IndexOf(strFind) < 0)
				{
					continue;
				}
				// This is an AND over the checked sets. With none checked, bHasAll stays true and
				// every name-matched template is listed. Once it is false, && skips the remaining
				// HasPropertySet calls.
				bool bHasAll = true;
				foreach (PropertySet pPropertySet in m_pCheckedListBoxPropertySets.CheckedItems)
				{
					bHasAll = bHasAll && Module1.HasPropertySet(pEntity, pPropertySet.m_pstrName);
				}
				if (bHasAll)
				{
					// Each rebuild creates fresh wrappers, so a TemplateEntity kept from an
					// earlier list is not one of the current items.
					TemplateEntity pTemplateEntity = new TemplateEntity();
					pTemplateEntity.m_pTemplateEntity = (eCTemplateEntity*)pEntity;
					m_pComboBoxTemplateEntity.Items.Add(pTemplateEntity);
				}
			}
		}

		/// <summary>
		/// Form is about to load.
		/// </summary>
		private void aCFormDialogTemplateEntitySelector_Load(object sender, System.EventArgs e)
		{
			// Only the property sets are loaded here; the template list stays empty until Find is
			// clicked.
			PopulatePropertySets();
		}

		/// <summary>
		/// Template layer has changed.
		/// </summary>
		private void m_pComboBoxTemplateLayer_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This rebuilds the template list from the current text and checked sets; the chosen
			// layer is not passed to PopulateTemplateEntities.
			PopulateTemplateEntities();
		}

		/// <summary>
		/// Enable all property sets.
		/// </summary>
		private void m_pButtonEnableAllPropertySets_Click(object sender, System.EventArgs e)
		{
			int i;
			// SetItemChecked raises ItemCheck, whose handler does nothing, so the template list
			// changes only on the next Find.
			int count = m_pCheckedListBoxPropertySets.Items.Count;
			
			for (i = 0; i < count; ++i)
			{
				m_pCheckedListBoxPropertySets.SetItemChecked(i, true);
			}
		}

		/// <summary>
		/// Disable all property sets.
		/// </summary>
		private void m_pButtonDisableAllPropertySets_Click(object sender, System.EventArgs e)
		{
			int i;
			// Unchecking every item makes the next Find filter by name alone.
			int count = m_pCheckedListBoxPropertySets.Items.Count;
			
			for (i = 0; i < count; ++i)
			{
				m_pCheckedListBoxPropertySets.SetItemChecked(i, false);
			}
		}

		/// <summary>
		/// A property set's filter checkbox was checked or unchecked.
		/// </summary>
		private void m_pCheckedListBoxPropertySets_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
		}

		/// <summary>
		/// OK button was clicked.
		/// </summary>
		private void m_pButtonOK_Click(object sender, System.EventArgs e)
		{
			// This stores null when no item is selected, yet the dialog still returns OK.
			m_pSelected = GetSelectedTemplateEntity();
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Cancel button was clicked.
		/// </summary>
		private void m_pButtonCancel_Click(object sender, System.EventArgs e)
		{
			// m_pSelected is not touched, so GetSelectedObject returns its earlier value.
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Apply filters button was clicked.
		/// </summary>
		private void m_pButtonApplyPropertySetFilters_Click(object sender, System.EventArgs e)
		{
			// The rebuild reflects whatever is checked and typed at the moment of the click.
			PopulateTemplateEntities();
		}

		/// <summary>
		/// Clear button was clicked.
		/// </summary>
		private void m_pButtonClear_Click(object sender, System.EventArgs e)
		{
			// Clear returns OK with a new, empty TemplateEntity, whereas OK with no selection
			// stores null.
			this.m_pSelected = new TemplateEntity();
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}
		#endregion
	}
}
