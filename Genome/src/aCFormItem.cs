/*
 * A docked Windows Forms editor that shows and edits a native engine item through raw pointers,
 * laid out as Stats, Book, Letter, Item, Map and Script tabs. Create subscribes to the main form's
 * world and selection events, and those handlers pass the selected entity, or null on deselect,
 * clear or world deactivation, to SetItem. The Script tab mirrors the item's native script array:
 * ItemToList reads fixed 20-byte lines into the list view, and reorder, remove and key-up edits
 * are written back through ListToItem. Destroy must undo Create's subscriptions before the form
 * closes.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Genome
{
	public partial class aCFormItem : System.Windows.Forms.Form
	{
		/// Required designer variable.
		protected System.ComponentModel.Container components = null;
    /// <summary>
    /// Holds the docking host's content for this form; it is set through DockContent and reset to
    /// null by _Invalidate.
    /// </summary>
    protected Crownwood.Magic.Docking.Content m_pDockingContent = null;

    /// <summary>
    /// Raw native pointers that the GC does not track; null means nothing is shown.
    /// OnDeselectEntity compares m_pEntity by address, and ItemToList reads the script array
    /// through m_pItem.
    /// </summary>
    protected unsafe eCEntity* m_pEntity = null;
		protected unsafe gCItem_PS* m_pItem = null;
    /// <summary>
    /// Reset to false by _Invalidate.
    /// </summary>
    protected bool m_scriptEditTextBoxAllowSelectEntity;
    
    private System.Windows.Forms.TabControl m_tabControl;
    private System.Windows.Forms.TabPage tabPage1;
    private System.Windows.Forms.TabPage tabPage2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.ComboBox m_category;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.GroupBox groupBox6;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.Label label14;
    private System.Windows.Forms.TabPage m_tabPageMap;
    private System.Windows.Forms.TabPage m_tabPageBook;
    private System.Windows.Forms.TabPage m_tabPageLetter;
    private System.Windows.Forms.Label label15;
    private System.Windows.Forms.Label label16;
    private System.Windows.Forms.GroupBox groupBox7;
    private System.Windows.Forms.ColumnHeader columnHeader13;
    private System.Windows.Forms.ColumnHeader columnHeader14;
    private System.Windows.Forms.ColumnHeader columnHeader15;
    private System.Windows.Forms.Label label17;
    private System.Windows.Forms.Label label18;
    private System.Windows.Forms.Label label19;
    private System.Windows.Forms.Label label20;
    private System.Windows.Forms.Label label21;
    private System.Windows.Forms.Label label22;
    private System.Windows.Forms.Label label23;
    private System.Windows.Forms.TextBox m_name;
    private System.Windows.Forms.TextBox m_focusName;
    private System.Windows.Forms.TextBox m_description;
    private System.Windows.Forms.ComboBox m_useType;
    private System.Windows.Forms.Panel m_inventoryVisual;
    private System.Windows.Forms.Label label24;
    private System.Windows.Forms.Label label25;
    private System.Windows.Forms.TextBox m_letterHeader;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.TextBox m_worldItem;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.TextBox m_inventoryItem;
    private System.Windows.Forms.TextBox m_bookHeader;
    private System.Windows.Forms.TextBox m_onUseScript;
    private System.Windows.Forms.ComboBox m_damageType;
    private System.Windows.Forms.TextBox m_mapScreenVisual;
    private System.Windows.Forms.TextBox m_mapFont;
    private System.Windows.Forms.Button m_mapBrowseFont;
    private System.Windows.Forms.TextBox m_mapLevelCoordsX1;
    private System.Windows.Forms.TextBox m_mapLevelCoordsY1;
    private System.Windows.Forms.TextBox m_mapLevelCoordsZ1;
    private System.Windows.Forms.TextBox m_mapLevelCoordsY2;
    private System.Windows.Forms.TextBox m_mapLevelCoordsX2;
    private System.Windows.Forms.TextBox m_mapLevelCoordsZ2;
    private System.Windows.Forms.Button m_mapTextAdd;
    private System.Windows.Forms.NumericUpDown m_mapPosX;
    private System.Windows.Forms.ListView m_mapListTexts;
    private System.Windows.Forms.Button m_mapTextRemove;
    private System.Windows.Forms.NumericUpDown m_mapPosY;
    private System.Windows.Forms.Button m_bookBrowseFont;
    private System.Windows.Forms.TextBox m_bookScreenVisual;
    private System.Windows.Forms.TextBox m_bookFont;
    private System.Windows.Forms.TextBox m_bookTextLeft;
    private System.Windows.Forms.TextBox m_bookTextRight;
    private System.Windows.Forms.Button m_letterBrowseFont;
    private System.Windows.Forms.TextBox m_letterScreenVisual;
    private System.Windows.Forms.TextBox m_letterFont;
    private System.Windows.Forms.TextBox m_letterText;
    private System.Windows.Forms.TextBox m_mapText;
    private System.Windows.Forms.ColumnHeader columnHeader16;
    private System.Windows.Forms.NumericUpDown m_mapPosZ;
    private System.Windows.Forms.TabPage m_tabPageScript;
    /// <summary>
    /// Rows mirror the native script lines, with columns Command, Entity 1, Entity 2, ID 1 and ID
    /// 2; the control raises sub-item click and edit events.
    /// </summary>
    private ListViewEx.ListViewEx m_listScript;
    private System.Windows.Forms.ColumnHeader columnHeader12;
    private System.Windows.Forms.ColumnHeader columnHeader17;
    private System.Windows.Forms.ColumnHeader columnHeader18;
    private System.Windows.Forms.ColumnHeader columnHeader19;
    private System.Windows.Forms.ColumnHeader columnHeader20;
    /// <summary>
    /// Both script edit controls start hidden (Visible is false in InitializeComponent).
    /// </summary>
    private System.Windows.Forms.TextBox m_scriptEditTextBox;
    private System.Windows.Forms.ComboBox m_scriptEditComboBox;
    /// <summary>
    /// Context menu for m_listScript; Add and Remove have Click handlers, and rows can also be
    /// reordered with Ctrl+Up and Ctrl+Down in OnScriptKeyDown.
    /// </summary>
    private System.Windows.Forms.ContextMenu m_menuScriptList;
    private System.Windows.Forms.MenuItem m_menuScriptListAdd;
    private System.Windows.Forms.MenuItem m_menuScriptListRemove;
    private System.Windows.Forms.MenuItem m_menuScriptListUp;
    private System.Windows.Forms.MenuItem m_menuScriptListDown;
    private System.Windows.Forms.MenuItem menuItem5;
    private System.Windows.Forms.Label label26;
    private System.Windows.Forms.Label label27;
    private System.Windows.Forms.TextBox m_skill;
    private System.Windows.Forms.TextBox m_spell;
    private System.Windows.Forms.TextBox m_armorSet;
    private System.Windows.Forms.Label label30;
    private System.Windows.Forms.Label label31;
    private System.Windows.Forms.Label label32;
    private System.Windows.Forms.Label label33;
    private System.Windows.Forms.TextBox m_reqAttrib1;
    private System.Windows.Forms.TextBox m_reqAttrib2;
    private System.Windows.Forms.TextBox m_reqAttrib3;
    private System.Windows.Forms.TextBox m_reqAttrib4;
    private System.Windows.Forms.TextBox m_reqAttribValue1;
    private System.Windows.Forms.TextBox m_reqAttribValue2;
    private System.Windows.Forms.TextBox m_reqAttribValue3;
    private System.Windows.Forms.TextBox m_reqAttribValue4;
    private System.Windows.Forms.TextBox m_reqSkill1;
    private System.Windows.Forms.TextBox m_reqSkill2;
    private System.Windows.Forms.Label label34;
    private System.Windows.Forms.Label label35;
    private System.Windows.Forms.Label label36;
    private System.Windows.Forms.Label label37;
    private System.Windows.Forms.Label label38;
    private System.Windows.Forms.Label label39;
    private System.Windows.Forms.TextBox m_modAttrib4;
    private System.Windows.Forms.TextBox m_modAttrib1;
    private System.Windows.Forms.TextBox m_modAttrib2;
    private System.Windows.Forms.TextBox m_modAttribValue2;
    private System.Windows.Forms.TextBox m_modAttrib3;
    private System.Windows.Forms.TextBox m_modAttribValue1;
    private System.Windows.Forms.TextBox m_modAttribValue4;
    private System.Windows.Forms.TextBox m_modAttribValue3;
    private System.Windows.Forms.Label label40;
    private System.Windows.Forms.TextBox m_modAttribValue5;
    private System.Windows.Forms.TextBox m_modAttribValue6;
    private System.Windows.Forms.Label label41;
    private System.Windows.Forms.TextBox m_modAttrib5;
    private System.Windows.Forms.TextBox m_modAttrib6;
    private System.Windows.Forms.TextBox m_modSkill1;
    private System.Windows.Forms.TextBox m_modSkill2;
    private System.Windows.Forms.Label label42;
    private System.Windows.Forms.Label label43;
    private System.Windows.Forms.CheckBox m_missionItem;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.CheckBox m_poisoned;
    private System.Windows.Forms.CheckBox m_frozen;
    private System.Windows.Forms.CheckBox m_sharp;
    private System.Windows.Forms.CheckBox m_blessed;
    private System.Windows.Forms.CheckBox m_forged;
    private System.Windows.Forms.PictureBox m_picture;
    private System.Windows.Forms.Button m_createCompiledImage;
    private System.Windows.Forms.Label label44;
    private System.Windows.Forms.Label label45;
    private System.Windows.Forms.Label label46;
    private System.Windows.Forms.ComboBox m_modAttribOp1;
    private System.Windows.Forms.ComboBox m_modAttribOp2;
    private System.Windows.Forms.ComboBox m_modAttribOp3;
    private System.Windows.Forms.ComboBox m_modAttribOp4;
    private System.Windows.Forms.ComboBox m_modAttribOp5;
    private System.Windows.Forms.ComboBox m_modAttribOp6;
    private System.Windows.Forms.ComboBox m_reqAttribOp1;
    private System.Windows.Forms.ComboBox m_reqAttribOp2;
    private System.Windows.Forms.ComboBox m_reqAttribOp3;
    private System.Windows.Forms.ComboBox m_reqAttribOp4;
    private System.Windows.Forms.Button m_save;
    private System.Windows.Forms.TextBox m_textInventoryVisual;
    private System.Windows.Forms.TextBox m_visualMesh;
    private System.Windows.Forms.TextBox m_goldValue;
    private System.Windows.Forms.TextBox m_damageAmount;
    private System.Windows.Forms.Label label29;
    private System.Windows.Forms.CheckBox m_diseased;
    private System.Windows.Forms.CheckBox m_burning;
    private System.Windows.Forms.CheckBox m_worn;
    private System.Windows.Forms.CheckBox m_permanent;

		/// <summary>
		/// The order matters: fields are reset, then the controls are built, then Create fills
		/// combo boxes that only exist after InitializeComponent.
		/// </summary>
		public aCFormItem()
		{			
			_Invalidate();
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must stay after InitializeComponent, because Create calls AddRange on m_category,
			// m_useType and m_damageType.
			Create();
		}

    /// <summary>
    /// Reads the editor app pointer from Module1 and turns its stored handle back into the managed
    /// main form with GCHandle.FromIntPtr; each call resolves the handle again.
    /// </summary>
    private static unsafe aCFormMainApp GetMainForm()
    {
      aCEditorMainApp* pApp = Module1.GetEditorMainApp();
      if(pApp==null) return null;
      // m_hFormMainApp is treated as a GCHandle pointer to the managed main form. If the editor app is
      // missing this returns null, and the calls in Create would then throw.
      return (aCFormMainApp)GCHandle.FromIntPtr(new IntPtr(pApp->m_hFormMainApp)).Target;
    }

		/// <summary>
		/// Hooks the five main-form events that drive SetItem, fills the three engine-backed combo
		/// boxes and leaves the form disabled; it returns true on every path that does not throw.
		/// </summary>
		public unsafe bool Create()
		{
			GetMainForm().WorldActivateEvent += new WorldActivatedEventHandler(OnWorldActivate);
			GetMainForm().WorldDeactivateEvent += new WorldDeactivatedEventHandler(OnWorldDeactivate);
			GetMainForm().SelectEntityEvent += new SelectEntityEventHandler(OnSelectEntity);
			GetMainForm().UnselectEntityEvent += new UnselectEntityEventHandler(OnDeselectEntity);
			GetMainForm().ClearSelectionEvent += new ClearSelectionEventHandler(OnClearSelection);

			// The engine's lists of categories, use types and damage types.
			m_category.Items.AddRange(gCItem_PS.Categories);
			m_useType.Items.AddRange(gCItem_PS.UseTypes);
			m_damageType.Items.AddRange(gCItem_PS.DamageTypes);
			
			// The form starts disabled so that nothing can be edited before an item is loaded.
			this.Enabled = false;

			return true;
		}

    /// <summary>
    /// Unsubscribing with new delegate instances works because delegates compare equal when target
    /// and method match. Each line must match a subscription in Create, or the main form keeps this
    /// closed form alive and keeps calling its handlers.
    /// </summary>
    public unsafe void Destroy()
		{
			GetMainForm().WorldActivateEvent -= new WorldActivatedEventHandler(OnWorldActivate);
			GetMainForm().WorldDeactivateEvent -= new WorldDeactivatedEventHandler(OnWorldDeactivate);
			GetMainForm().SelectEntityEvent -= new SelectEntityEventHandler(OnSelectEntity);
			GetMainForm().UnselectEntityEvent -= new UnselectEntityEventHandler(OnDeselectEntity);
			GetMainForm().ClearSelectionEvent -= new ClearSelectionEventHandler(OnClearSelection);

			// Close runs before _Invalidate, so the docking content reference is still set while
			// the form closes.
			this.Close();
			this._Invalidate();
		}

    /// <summary>
    /// Resets only managed state; m_pEntity and m_pItem are left unchanged here.
    /// </summary>
    public void _Invalidate()
    {
      m_pDockingContent = null;
      m_scriptEditTextBoxAllowSelectEntity = false;
    }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		protected void InitializeComponent()
		{
      this.m_tabControl = new System.Windows.Forms.TabControl();
      this.tabPage1 = new System.Windows.Forms.TabPage();
      this.m_modAttribOp1 = new System.Windows.Forms.ComboBox();
      this.label30 = new System.Windows.Forms.Label();
      this.m_reqAttrib1 = new System.Windows.Forms.TextBox();
      this.m_reqAttrib2 = new System.Windows.Forms.TextBox();
      this.label31 = new System.Windows.Forms.Label();
      this.m_reqAttrib3 = new System.Windows.Forms.TextBox();
      this.label32 = new System.Windows.Forms.Label();
      this.m_reqAttrib4 = new System.Windows.Forms.TextBox();
      this.label33 = new System.Windows.Forms.Label();
      this.m_reqAttribValue1 = new System.Windows.Forms.TextBox();
      this.m_reqAttribValue2 = new System.Windows.Forms.TextBox();
      this.m_reqAttribValue3 = new System.Windows.Forms.TextBox();
      this.m_reqAttribValue4 = new System.Windows.Forms.TextBox();
      this.m_reqSkill1 = new System.Windows.Forms.TextBox();
      this.m_reqSkill2 = new System.Windows.Forms.TextBox();
      this.label34 = new System.Windows.Forms.Label();
      this.label35 = new System.Windows.Forms.Label();
      this.m_modAttrib4 = new System.Windows.Forms.TextBox();
      this.m_modAttrib1 = new System.Windows.Forms.TextBox();
      this.m_modAttrib2 = new System.Windows.Forms.TextBox();
      this.label36 = new System.Windows.Forms.Label();
      this.label37 = new System.Windows.Forms.Label();
      this.m_modAttribValue2 = new System.Windows.Forms.TextBox();
      this.m_modAttrib3 = new System.Windows.Forms.TextBox();
      this.label38 = new System.Windows.Forms.Label();
      this.m_modAttribValue1 = new System.Windows.Forms.TextBox();
      this.m_modAttribValue4 = new System.Windows.Forms.TextBox();
      this.m_modAttribValue3 = new System.Windows.Forms.TextBox();
      this.label39 = new System.Windows.Forms.Label();
      this.label40 = new System.Windows.Forms.Label();
      this.m_modAttribValue5 = new System.Windows.Forms.TextBox();
      this.m_modAttribValue6 = new System.Windows.Forms.TextBox();
      this.label41 = new System.Windows.Forms.Label();
      this.m_modAttrib5 = new System.Windows.Forms.TextBox();
      this.m_modAttrib6 = new System.Windows.Forms.TextBox();
      this.m_modSkill1 = new System.Windows.Forms.TextBox();
      this.m_modSkill2 = new System.Windows.Forms.TextBox();
      this.label42 = new System.Windows.Forms.Label();
      this.label43 = new System.Windows.Forms.Label();
      this.label44 = new System.Windows.Forms.Label();
      this.label45 = new System.Windows.Forms.Label();
      this.label46 = new System.Windows.Forms.Label();
      this.m_modAttribOp2 = new System.Windows.Forms.ComboBox();
      this.m_modAttribOp3 = new System.Windows.Forms.ComboBox();
      this.m_modAttribOp4 = new System.Windows.Forms.ComboBox();
      this.m_modAttribOp5 = new System.Windows.Forms.ComboBox();
      this.m_modAttribOp6 = new System.Windows.Forms.ComboBox();
      this.m_reqAttribOp1 = new System.Windows.Forms.ComboBox();
      this.m_reqAttribOp2 = new System.Windows.Forms.ComboBox();
      this.m_reqAttribOp3 = new System.Windows.Forms.ComboBox();
      this.m_reqAttribOp4 = new System.Windows.Forms.ComboBox();
      this.m_tabPageBook = new System.Windows.Forms.TabPage();
      this.m_bookBrowseFont = new System.Windows.Forms.Button();
      this.label20 = new System.Windows.Forms.Label();
      this.m_bookScreenVisual = new System.Windows.Forms.TextBox();
      this.label21 = new System.Windows.Forms.Label();
      this.m_bookFont = new System.Windows.Forms.TextBox();
      this.m_bookTextLeft = new System.Windows.Forms.TextBox();
      this.m_bookTextRight = new System.Windows.Forms.TextBox();
      this.m_bookHeader = new System.Windows.Forms.TextBox();
      this.label24 = new System.Windows.Forms.Label();
      this.m_tabPageLetter = new System.Windows.Forms.TabPage();
      this.m_letterBrowseFont = new System.Windows.Forms.Button();
      this.label22 = new System.Windows.Forms.Label();
      this.m_letterScreenVisual = new System.Windows.Forms.TextBox();
      this.label23 = new System.Windows.Forms.Label();
      this.m_letterFont = new System.Windows.Forms.TextBox();
      this.m_letterText = new System.Windows.Forms.TextBox();
      this.label25 = new System.Windows.Forms.Label();
      this.m_letterHeader = new System.Windows.Forms.TextBox();
      this.tabPage2 = new System.Windows.Forms.TabPage();
      this.m_worn = new System.Windows.Forms.CheckBox();
      this.m_burning = new System.Windows.Forms.CheckBox();
      this.m_createCompiledImage = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.m_diseased = new System.Windows.Forms.CheckBox();
      this.m_poisoned = new System.Windows.Forms.CheckBox();
      this.m_frozen = new System.Windows.Forms.CheckBox();
      this.m_sharp = new System.Windows.Forms.CheckBox();
      this.m_blessed = new System.Windows.Forms.CheckBox();
      this.m_forged = new System.Windows.Forms.CheckBox();
      this.m_missionItem = new System.Windows.Forms.CheckBox();
      this.groupBox6 = new System.Windows.Forms.GroupBox();
      this.label12 = new System.Windows.Forms.Label();
      this.m_damageType = new System.Windows.Forms.ComboBox();
      this.label14 = new System.Windows.Forms.Label();
      this.m_damageAmount = new System.Windows.Forms.TextBox();
      this.m_inventoryVisual = new System.Windows.Forms.Panel();
      this.m_picture = new System.Windows.Forms.PictureBox();
      this.m_category = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.m_name = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.m_focusName = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.m_description = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.m_useType = new System.Windows.Forms.ComboBox();
      this.label7 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.m_onUseScript = new System.Windows.Forms.TextBox();
      this.label8 = new System.Windows.Forms.Label();
      this.m_textInventoryVisual = new System.Windows.Forms.TextBox();
      this.label9 = new System.Windows.Forms.Label();
      this.m_worldItem = new System.Windows.Forms.TextBox();
      this.label10 = new System.Windows.Forms.Label();
      this.m_inventoryItem = new System.Windows.Forms.TextBox();
      this.label26 = new System.Windows.Forms.Label();
      this.m_skill = new System.Windows.Forms.TextBox();
      this.m_spell = new System.Windows.Forms.TextBox();
      this.label27 = new System.Windows.Forms.Label();
      this.m_armorSet = new System.Windows.Forms.TextBox();
      this.label29 = new System.Windows.Forms.Label();
      this.m_visualMesh = new System.Windows.Forms.TextBox();
      this.m_goldValue = new System.Windows.Forms.TextBox();
      this.m_tabPageMap = new System.Windows.Forms.TabPage();
      this.m_mapLevelCoordsX1 = new System.Windows.Forms.TextBox();
      this.groupBox7 = new System.Windows.Forms.GroupBox();
      this.m_mapTextAdd = new System.Windows.Forms.Button();
      this.m_mapPosX = new System.Windows.Forms.NumericUpDown();
      this.m_mapListTexts = new System.Windows.Forms.ListView();
      this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
      this.m_mapTextRemove = new System.Windows.Forms.Button();
      this.m_mapPosY = new System.Windows.Forms.NumericUpDown();
      this.m_mapText = new System.Windows.Forms.TextBox();
      this.m_mapPosZ = new System.Windows.Forms.NumericUpDown();
      this.m_mapBrowseFont = new System.Windows.Forms.Button();
      this.label15 = new System.Windows.Forms.Label();
      this.m_mapScreenVisual = new System.Windows.Forms.TextBox();
      this.label16 = new System.Windows.Forms.Label();
      this.m_mapFont = new System.Windows.Forms.TextBox();
      this.label17 = new System.Windows.Forms.Label();
      this.label18 = new System.Windows.Forms.Label();
      this.m_mapLevelCoordsY1 = new System.Windows.Forms.TextBox();
      this.m_mapLevelCoordsZ1 = new System.Windows.Forms.TextBox();
      this.m_mapLevelCoordsY2 = new System.Windows.Forms.TextBox();
      this.m_mapLevelCoordsX2 = new System.Windows.Forms.TextBox();
      this.label19 = new System.Windows.Forms.Label();
      this.m_mapLevelCoordsZ2 = new System.Windows.Forms.TextBox();
      this.m_tabPageScript = new System.Windows.Forms.TabPage();
      this.m_scriptEditComboBox = new System.Windows.Forms.ComboBox();
      this.m_scriptEditTextBox = new System.Windows.Forms.TextBox();
      this.m_listScript = new ListViewEx.ListViewEx();
      this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
      this.m_save = new System.Windows.Forms.Button();
      this.m_menuScriptList = new System.Windows.Forms.ContextMenu();
      this.m_menuScriptListAdd = new System.Windows.Forms.MenuItem();
      this.m_menuScriptListRemove = new System.Windows.Forms.MenuItem();
      this.menuItem5 = new System.Windows.Forms.MenuItem();
      this.m_menuScriptListUp = new System.Windows.Forms.MenuItem();
      this.m_menuScriptListDown = new System.Windows.Forms.MenuItem();
      this.m_permanent = new System.Windows.Forms.CheckBox();
      this.m_tabControl.SuspendLayout();
      this.tabPage1.SuspendLayout();
      this.m_tabPageBook.SuspendLayout();
      this.m_tabPageLetter.SuspendLayout();
      this.tabPage2.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.groupBox6.SuspendLayout();
      this.m_inventoryVisual.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_picture)).BeginInit();
      this.m_tabPageMap.SuspendLayout();
      this.groupBox7.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_mapPosX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_mapPosY)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_mapPosZ)).BeginInit();
      this.m_tabPageScript.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_tabControl
      // 
      this.m_tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_tabControl.Controls.Add(this.tabPage1);
      this.m_tabControl.Controls.Add(this.m_tabPageBook);
      this.m_tabControl.Controls.Add(this.m_tabPageLetter);
      this.m_tabControl.Controls.Add(this.tabPage2);
      this.m_tabControl.Controls.Add(this.m_tabPageMap);
      this.m_tabControl.Controls.Add(this.m_tabPageScript);
      this.m_tabControl.Location = new System.Drawing.Point(0, 24);
      this.m_tabControl.Name = "m_tabControl";
      this.m_tabControl.SelectedIndex = 0;
      this.m_tabControl.Size = new System.Drawing.Size(560, 430);
      this.m_tabControl.TabIndex = 2;
      // 
      // tabPage1
      // 
      this.tabPage1.Controls.Add(this.m_modAttribOp1);
      this.tabPage1.Controls.Add(this.label30);
      this.tabPage1.Controls.Add(this.m_reqAttrib1);
      this.tabPage1.Controls.Add(this.m_reqAttrib2);
      this.tabPage1.Controls.Add(this.label31);
      this.tabPage1.Controls.Add(this.m_reqAttrib3);
      this.tabPage1.Controls.Add(this.label32);
      this.tabPage1.Controls.Add(this.m_reqAttrib4);
      this.tabPage1.Controls.Add(this.label33);
      this.tabPage1.Controls.Add(this.m_reqAttribValue1);
      this.tabPage1.Controls.Add(this.m_reqAttribValue2);
      this.tabPage1.Controls.Add(this.m_reqAttribValue3);
      this.tabPage1.Controls.Add(this.m_reqAttribValue4);
      this.tabPage1.Controls.Add(this.m_reqSkill1);
      this.tabPage1.Controls.Add(this.m_reqSkill2);
      this.tabPage1.Controls.Add(this.label34);
      this.tabPage1.Controls.Add(this.label35);
      this.tabPage1.Controls.Add(this.m_modAttrib4);
      this.tabPage1.Controls.Add(this.m_modAttrib1);
      this.tabPage1.Controls.Add(this.m_modAttrib2);
      this.tabPage1.Controls.Add(this.label36);
      this.tabPage1.Controls.Add(this.label37);
      this.tabPage1.Controls.Add(this.m_modAttribValue2);
      this.tabPage1.Controls.Add(this.m_modAttrib3);
      this.tabPage1.Controls.Add(this.label38);
      this.tabPage1.Controls.Add(this.m_modAttribValue1);
      this.tabPage1.Controls.Add(this.m_modAttribValue4);
      this.tabPage1.Controls.Add(this.m_modAttribValue3);
      this.tabPage1.Controls.Add(this.label39);
      this.tabPage1.Controls.Add(this.label40);
      this.tabPage1.Controls.Add(this.m_modAttribValue5);
      this.tabPage1.Controls.Add(this.m_modAttribValue6);
      this.tabPage1.Controls.Add(this.label41);
      this.tabPage1.Controls.Add(this.m_modAttrib5);
      this.tabPage1.Controls.Add(this.m_modAttrib6);
      this.tabPage1.Controls.Add(this.m_modSkill1);
      this.tabPage1.Controls.Add(this.m_modSkill2);
      this.tabPage1.Controls.Add(this.label42);
      this.tabPage1.Controls.Add(this.label43);
      this.tabPage1.Controls.Add(this.label44);
      this.tabPage1.Controls.Add(this.label45);
      this.tabPage1.Controls.Add(this.label46);
      this.tabPage1.Controls.Add(this.m_modAttribOp2);
      this.tabPage1.Controls.Add(this.m_modAttribOp3);
      this.tabPage1.Controls.Add(this.m_modAttribOp4);
      this.tabPage1.Controls.Add(this.m_modAttribOp5);
      this.tabPage1.Controls.Add(this.m_modAttribOp6);
      this.tabPage1.Controls.Add(this.m_reqAttribOp1);
      this.tabPage1.Controls.Add(this.m_reqAttribOp2);
      this.tabPage1.Controls.Add(this.m_reqAttribOp3);
      this.tabPage1.Controls.Add(this.m_reqAttribOp4);
      this.tabPage1.Location = new System.Drawing.Point(4, 22);
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.Size = new System.Drawing.Size(552, 404);
      this.tabPage1.TabIndex = 0;
      this.tabPage1.Text = "Stats";
      // 
      // m_modAttribOp1
      // 
      this.m_modAttribOp1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_modAttribOp1.Items.AddRange(new object[] {
                                                        "AddToVal",
                                                        "AddToMax",
                                                        "AddPercentageToVal",
                                                        "AddPercentageToMax",
                                                        "SetToVal",
                                                        "SetToMax",
                                                        "SetValToPercentage",
                                                        "SetMaxToPercentage",
                                                        "SetValToMax"});
      this.m_modAttribOp1.Location = new System.Drawing.Point(232, 128);
      this.m_modAttribOp1.Name = "m_modAttribOp1";
      this.m_modAttribOp1.Size = new System.Drawing.Size(168, 21);
      this.m_modAttribOp1.TabIndex = 2;
      this.m_modAttribOp1.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelChanged);
      // 
      // label30
      // 
      this.label30.Location = new System.Drawing.Point(120, 8);
      this.label30.Name = "label30";
      this.label30.Size = new System.Drawing.Size(56, 16);
      this.label30.TabIndex = 1;
      this.label30.Text = "Attribute";
      this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_reqAttrib1
      // 
      this.m_reqAttrib1.Location = new System.Drawing.Point(120, 24);
      this.m_reqAttrib1.Name = "m_reqAttrib1";
      this.m_reqAttrib1.Size = new System.Drawing.Size(100, 20);
      this.m_reqAttrib1.TabIndex = 0;
      this.m_reqAttrib1.Text = "textBox1";
      this.m_reqAttrib1.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_reqAttrib1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_reqAttrib2
      // 
      this.m_reqAttrib2.Location = new System.Drawing.Point(120, 48);
      this.m_reqAttrib2.Name = "m_reqAttrib2";
      this.m_reqAttrib2.Size = new System.Drawing.Size(100, 20);
      this.m_reqAttrib2.TabIndex = 0;
      this.m_reqAttrib2.Text = "textBox1";
      this.m_reqAttrib2.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_reqAttrib2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // label31
      // 
      this.label31.Location = new System.Drawing.Point(8, 48);
      this.label31.Name = "label31";
      this.label31.Size = new System.Drawing.Size(112, 23);
      this.label31.TabIndex = 1;
      this.label31.Text = "Required Attribute 2";
      this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_reqAttrib3
      // 
      this.m_reqAttrib3.Location = new System.Drawing.Point(120, 72);
      this.m_reqAttrib3.Name = "m_reqAttrib3";
      this.m_reqAttrib3.Size = new System.Drawing.Size(100, 20);
      this.m_reqAttrib3.TabIndex = 0;
      this.m_reqAttrib3.Text = "textBox1";
      this.m_reqAttrib3.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_reqAttrib3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // label32
      // 
      this.label32.Location = new System.Drawing.Point(8, 72);
      this.label32.Name = "label32";
      this.label32.Size = new System.Drawing.Size(112, 23);
      this.label32.TabIndex = 1;
      this.label32.Text = "Required Attribute 3";
      this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_reqAttrib4
      // 
      this.m_reqAttrib4.Location = new System.Drawing.Point(120, 96);
      this.m_reqAttrib4.Name = "m_reqAttrib4";
      this.m_reqAttrib4.Size = new System.Drawing.Size(100, 20);
      this.m_reqAttrib4.TabIndex = 0;
      this.m_reqAttrib4.Text = "textBox1";
      this.m_reqAttrib4.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_reqAttrib4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // label33
      // 
      this.label33.Location = new System.Drawing.Point(8, 96);
      this.label33.Name = "label33";
      this.label33.Size = new System.Drawing.Size(112, 23);
      this.label33.TabIndex = 1;
      this.label33.Text = "Required Attribute 4";
      this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_reqAttribValue1
      // 
      this.m_reqAttribValue1.Location = new System.Drawing.Point(408, 24);
      this.m_reqAttribValue1.Name = "m_reqAttribValue1";
      this.m_reqAttribValue1.Size = new System.Drawing.Size(48, 20);
      this.m_reqAttribValue1.TabIndex = 0;
      this.m_reqAttribValue1.Text = "textBox1";
      this.m_reqAttribValue1.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_reqAttribValue1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_reqAttribValue2
      // 
      this.m_reqAttribValue2.Location = new System.Drawing.Point(408, 48);
      this.m_reqAttribValue2.Name = "m_reqAttribValue2";
      this.m_reqAttribValue2.Size = new System.Drawing.Size(48, 20);
      this.m_reqAttribValue2.TabIndex = 0;
      this.m_reqAttribValue2.Text = "textBox1";
      this.m_reqAttribValue2.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_reqAttribValue2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_reqAttribValue3
      // 
      this.m_reqAttribValue3.Location = new System.Drawing.Point(408, 72);
      this.m_reqAttribValue3.Name = "m_reqAttribValue3";
      this.m_reqAttribValue3.Size = new System.Drawing.Size(48, 20);
      this.m_reqAttribValue3.TabIndex = 0;
      this.m_reqAttribValue3.Text = "textBox1";
      this.m_reqAttribValue3.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_reqAttribValue3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_reqAttribValue4
      // 
      this.m_reqAttribValue4.Location = new System.Drawing.Point(408, 96);
      this.m_reqAttribValue4.Name = "m_reqAttribValue4";
      this.m_reqAttribValue4.Size = new System.Drawing.Size(48, 20);
      this.m_reqAttribValue4.TabIndex = 0;
      this.m_reqAttribValue4.Text = "textBox1";
      this.m_reqAttribValue4.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_reqAttribValue4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_reqSkill1
      // 
      this.m_reqSkill1.Location = new System.Drawing.Point(120, 296);
      this.m_reqSkill1.Name = "m_reqSkill1";
      this.m_reqSkill1.ReadOnly = true;
      this.m_reqSkill1.Size = new System.Drawing.Size(100, 20);
      this.m_reqSkill1.TabIndex = 0;
      this.m_reqSkill1.Text = "textBox1";
      this.m_reqSkill1.DoubleClick += new System.EventHandler(this.OnEditDoubleClick);
      // 
      // m_reqSkill2
      // 
      this.m_reqSkill2.Location = new System.Drawing.Point(120, 320);
      this.m_reqSkill2.Name = "m_reqSkill2";
      this.m_reqSkill2.ReadOnly = true;
      this.m_reqSkill2.Size = new System.Drawing.Size(100, 20);
      this.m_reqSkill2.TabIndex = 0;
      this.m_reqSkill2.Text = "textBox1";
      this.m_reqSkill2.DoubleClick += new System.EventHandler(this.OnEditDoubleClick);
      // 
      // label34
      // 
      this.label34.Location = new System.Drawing.Point(8, 320);
      this.label34.Name = "label34";
      this.label34.Size = new System.Drawing.Size(88, 23);
      this.label34.TabIndex = 1;
      this.label34.Text = "Required Skill 2";
      this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label35
      // 
      this.label35.Location = new System.Drawing.Point(8, 296);
      this.label35.Name = "label35";
      this.label35.Size = new System.Drawing.Size(88, 23);
      this.label35.TabIndex = 1;
      this.label35.Text = "Required Skill 1";
      this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_modAttrib4
      // 
      this.m_modAttrib4.Location = new System.Drawing.Point(120, 200);
      this.m_modAttrib4.Name = "m_modAttrib4";
      this.m_modAttrib4.Size = new System.Drawing.Size(100, 20);
      this.m_modAttrib4.TabIndex = 0;
      this.m_modAttrib4.Text = "textBox1";
      this.m_modAttrib4.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_modAttrib4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_modAttrib1
      // 
      this.m_modAttrib1.Location = new System.Drawing.Point(120, 128);
      this.m_modAttrib1.Name = "m_modAttrib1";
      this.m_modAttrib1.Size = new System.Drawing.Size(100, 20);
      this.m_modAttrib1.TabIndex = 0;
      this.m_modAttrib1.Text = "textBox1";
      this.m_modAttrib1.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_modAttrib1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_modAttrib2
      // 
      this.m_modAttrib2.Location = new System.Drawing.Point(120, 152);
      this.m_modAttrib2.Name = "m_modAttrib2";
      this.m_modAttrib2.Size = new System.Drawing.Size(100, 20);
      this.m_modAttrib2.TabIndex = 0;
      this.m_modAttrib2.Text = "textBox1";
      this.m_modAttrib2.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_modAttrib2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // label36
      // 
      this.label36.Location = new System.Drawing.Point(8, 152);
      this.label36.Name = "label36";
      this.label36.Size = new System.Drawing.Size(96, 23);
      this.label36.TabIndex = 1;
      this.label36.Text = "Modify Attribute 2";
      this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label37
      // 
      this.label37.Location = new System.Drawing.Point(8, 128);
      this.label37.Name = "label37";
      this.label37.Size = new System.Drawing.Size(96, 23);
      this.label37.TabIndex = 1;
      this.label37.Text = "Modify Attribute 1";
      this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_modAttribValue2
      // 
      this.m_modAttribValue2.Location = new System.Drawing.Point(408, 152);
      this.m_modAttribValue2.Name = "m_modAttribValue2";
      this.m_modAttribValue2.Size = new System.Drawing.Size(48, 20);
      this.m_modAttribValue2.TabIndex = 0;
      this.m_modAttribValue2.Text = "textBox1";
      this.m_modAttribValue2.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_modAttribValue2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_modAttrib3
      // 
      this.m_modAttrib3.Location = new System.Drawing.Point(120, 176);
      this.m_modAttrib3.Name = "m_modAttrib3";
      this.m_modAttrib3.Size = new System.Drawing.Size(100, 20);
      this.m_modAttrib3.TabIndex = 0;
      this.m_modAttrib3.Text = "textBox1";
      this.m_modAttrib3.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_modAttrib3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // label38
      // 
      this.label38.Location = new System.Drawing.Point(8, 176);
      this.label38.Name = "label38";
      this.label38.Size = new System.Drawing.Size(96, 23);
      this.label38.TabIndex = 1;
      this.label38.Text = "Modify Attribute 3";
      this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_modAttribValue1
      // 
      this.m_modAttribValue1.Location = new System.Drawing.Point(408, 128);
      this.m_modAttribValue1.Name = "m_modAttribValue1";
      this.m_modAttribValue1.Size = new System.Drawing.Size(48, 20);
      this.m_modAttribValue1.TabIndex = 0;
      this.m_modAttribValue1.Text = "textBox1";
      this.m_modAttribValue1.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_modAttribValue1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_modAttribValue4
      // 
      this.m_modAttribValue4.Location = new System.Drawing.Point(408, 200);
      this.m_modAttribValue4.Name = "m_modAttribValue4";
      this.m_modAttribValue4.Size = new System.Drawing.Size(48, 20);
      this.m_modAttribValue4.TabIndex = 0;
      this.m_modAttribValue4.Text = "textBox1";
      this.m_modAttribValue4.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_modAttribValue4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_modAttribValue3
      // 
      this.m_modAttribValue3.Location = new System.Drawing.Point(408, 176);
      this.m_modAttribValue3.Name = "m_modAttribValue3";
      this.m_modAttribValue3.Size = new System.Drawing.Size(48, 20);
      this.m_modAttribValue3.TabIndex = 0;
      this.m_modAttribValue3.Text = "textBox1";
      this.m_modAttribValue3.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_modAttribValue3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // label39
      // 
      this.label39.Location = new System.Drawing.Point(8, 200);
      this.label39.Name = "label39";
      this.label39.Size = new System.Drawing.Size(96, 23);
      this.label39.TabIndex = 1;
      this.label39.Text = "Modify Attribute 4";
      this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label40
      // 
      this.label40.Location = new System.Drawing.Point(8, 248);
      this.label40.Name = "label40";
      this.label40.Size = new System.Drawing.Size(96, 23);
      this.label40.TabIndex = 1;
      this.label40.Text = "Modify Attribute 6";
      this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_modAttribValue5
      // 
      this.m_modAttribValue5.Location = new System.Drawing.Point(408, 224);
      this.m_modAttribValue5.Name = "m_modAttribValue5";
      this.m_modAttribValue5.Size = new System.Drawing.Size(48, 20);
      this.m_modAttribValue5.TabIndex = 0;
      this.m_modAttribValue5.Text = "textBox1";
      this.m_modAttribValue5.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_modAttribValue5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_modAttribValue6
      // 
      this.m_modAttribValue6.Location = new System.Drawing.Point(408, 248);
      this.m_modAttribValue6.Name = "m_modAttribValue6";
      this.m_modAttribValue6.Size = new System.Drawing.Size(48, 20);
      this.m_modAttribValue6.TabIndex = 0;
      this.m_modAttribValue6.Text = "textBox1";
      this.m_modAttribValue6.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_modAttribValue6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // label41
      // 
      this.label41.Location = new System.Drawing.Point(8, 224);
      this.label41.Name = "label41";
      this.label41.Size = new System.Drawing.Size(96, 23);
      this.label41.TabIndex = 1;
      this.label41.Text = "Modify Attribute 5";
      this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_modAttrib5
      // 
      this.m_modAttrib5.Location = new System.Drawing.Point(120, 224);
      this.m_modAttrib5.Name = "m_modAttrib5";
      this.m_modAttrib5.Size = new System.Drawing.Size(100, 20);
      this.m_modAttrib5.TabIndex = 0;
      this.m_modAttrib5.Text = "textBox1";
      this.m_modAttrib5.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_modAttrib5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_modAttrib6
      // 
      this.m_modAttrib6.Location = new System.Drawing.Point(120, 248);
      this.m_modAttrib6.Name = "m_modAttrib6";
      this.m_modAttrib6.Size = new System.Drawing.Size(100, 20);
      this.m_modAttrib6.TabIndex = 0;
      this.m_modAttrib6.Text = "textBox1";
      this.m_modAttrib6.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_modAttrib6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_modSkill1
      // 
      this.m_modSkill1.Location = new System.Drawing.Point(120, 352);
      this.m_modSkill1.Name = "m_modSkill1";
      this.m_modSkill1.ReadOnly = true;
      this.m_modSkill1.Size = new System.Drawing.Size(100, 20);
      this.m_modSkill1.TabIndex = 0;
      this.m_modSkill1.Text = "textBox1";
      this.m_modSkill1.DoubleClick += new System.EventHandler(this.OnEditDoubleClick);
      // 
      // m_modSkill2
      // 
      this.m_modSkill2.Location = new System.Drawing.Point(120, 376);
      this.m_modSkill2.Name = "m_modSkill2";
      this.m_modSkill2.ReadOnly = true;
      this.m_modSkill2.Size = new System.Drawing.Size(100, 20);
      this.m_modSkill2.TabIndex = 0;
      this.m_modSkill2.Text = "textBox1";
      this.m_modSkill2.DoubleClick += new System.EventHandler(this.OnEditDoubleClick);
      // 
      // label42
      // 
      this.label42.Location = new System.Drawing.Point(8, 376);
      this.label42.Name = "label42";
      this.label42.Size = new System.Drawing.Size(88, 23);
      this.label42.TabIndex = 1;
      this.label42.Text = "Activate Skill 2";
      this.label42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label43
      // 
      this.label43.Location = new System.Drawing.Point(8, 352);
      this.label43.Name = "label43";
      this.label43.Size = new System.Drawing.Size(88, 23);
      this.label43.TabIndex = 1;
      this.label43.Text = "Activate Skill 1";
      this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label44
      // 
      this.label44.Location = new System.Drawing.Point(232, 8);
      this.label44.Name = "label44";
      this.label44.Size = new System.Drawing.Size(56, 16);
      this.label44.TabIndex = 1;
      this.label44.Text = "Operator";
      this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label45
      // 
      this.label45.Location = new System.Drawing.Point(408, 8);
      this.label45.Name = "label45";
      this.label45.Size = new System.Drawing.Size(56, 16);
      this.label45.TabIndex = 1;
      this.label45.Text = "Value";
      this.label45.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label46
      // 
      this.label46.Location = new System.Drawing.Point(8, 24);
      this.label46.Name = "label46";
      this.label46.Size = new System.Drawing.Size(112, 23);
      this.label46.TabIndex = 1;
      this.label46.Text = "Required Attribute 1";
      this.label46.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_modAttribOp2
      // 
      this.m_modAttribOp2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_modAttribOp2.Items.AddRange(new object[] {
                                                        "AddToVal",
                                                        "AddToMax",
                                                        "AddPercentageToVal",
                                                        "AddPercentageToMax",
                                                        "SetToVal",
                                                        "SetToMax",
                                                        "SetValToPercentage",
                                                        "SetMaxToPercentage",
                                                        "SetValToMax"});
      this.m_modAttribOp2.Location = new System.Drawing.Point(232, 152);
      this.m_modAttribOp2.Name = "m_modAttribOp2";
      this.m_modAttribOp2.Size = new System.Drawing.Size(168, 21);
      this.m_modAttribOp2.TabIndex = 2;
      this.m_modAttribOp2.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelChanged);
      // 
      // m_modAttribOp3
      // 
      this.m_modAttribOp3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_modAttribOp3.Items.AddRange(new object[] {
                                                        "AddToVal",
                                                        "AddToMax",
                                                        "AddPercentageToVal",
                                                        "AddPercentageToMax",
                                                        "SetToVal",
                                                        "SetToMax",
                                                        "SetValToPercentage",
                                                        "SetMaxToPercentage",
                                                        "SetValToMax"});
      this.m_modAttribOp3.Location = new System.Drawing.Point(232, 176);
      this.m_modAttribOp3.Name = "m_modAttribOp3";
      this.m_modAttribOp3.Size = new System.Drawing.Size(168, 21);
      this.m_modAttribOp3.TabIndex = 2;
      this.m_modAttribOp3.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelChanged);
      // 
      // m_modAttribOp4
      // 
      this.m_modAttribOp4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_modAttribOp4.Items.AddRange(new object[] {
                                                        "AddToVal",
                                                        "AddToMax",
                                                        "AddPercentageToVal",
                                                        "AddPercentageToMax",
                                                        "SetToVal",
                                                        "SetToMax",
                                                        "SetValToPercentage",
                                                        "SetMaxToPercentage",
                                                        "SetValToMax"});
      this.m_modAttribOp4.Location = new System.Drawing.Point(232, 200);
      this.m_modAttribOp4.Name = "m_modAttribOp4";
      this.m_modAttribOp4.Size = new System.Drawing.Size(168, 21);
      this.m_modAttribOp4.TabIndex = 2;
      this.m_modAttribOp4.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelChanged);
      // 
      // m_modAttribOp5
      // 
      this.m_modAttribOp5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_modAttribOp5.Items.AddRange(new object[] {
                                                        "AddToVal",
                                                        "AddToMax",
                                                        "AddPercentageToVal",
                                                        "AddPercentageToMax",
                                                        "SetToVal",
                                                        "SetToMax",
                                                        "SetValToPercentage",
                                                        "SetMaxToPercentage",
                                                        "SetValToMax"});
      this.m_modAttribOp5.Location = new System.Drawing.Point(232, 224);
      this.m_modAttribOp5.Name = "m_modAttribOp5";
      this.m_modAttribOp5.Size = new System.Drawing.Size(168, 21);
      this.m_modAttribOp5.TabIndex = 2;
      this.m_modAttribOp5.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelChanged);
      // 
      // m_modAttribOp6
      // 
      this.m_modAttribOp6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_modAttribOp6.Items.AddRange(new object[] {
                                                        "AddToVal",
                                                        "AddToMax",
                                                        "AddPercentageToVal",
                                                        "AddPercentageToMax",
                                                        "SetToVal",
                                                        "SetToMax",
                                                        "SetValToPercentage",
                                                        "SetMaxToPercentage",
                                                        "SetValToMax"});
      this.m_modAttribOp6.Location = new System.Drawing.Point(232, 248);
      this.m_modAttribOp6.Name = "m_modAttribOp6";
      this.m_modAttribOp6.Size = new System.Drawing.Size(168, 21);
      this.m_modAttribOp6.TabIndex = 2;
      this.m_modAttribOp6.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelChanged);
      // 
      // m_reqAttribOp1
      // 
      this.m_reqAttribOp1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_reqAttribOp1.Items.AddRange(new object[] {
                                                        "ValGreaterEqual",
                                                        "MaxGreaterEqual"});
      this.m_reqAttribOp1.Location = new System.Drawing.Point(232, 24);
      this.m_reqAttribOp1.Name = "m_reqAttribOp1";
      this.m_reqAttribOp1.Size = new System.Drawing.Size(168, 21);
      this.m_reqAttribOp1.TabIndex = 2;
      this.m_reqAttribOp1.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelChanged);
      // 
      // m_reqAttribOp2
      // 
      this.m_reqAttribOp2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_reqAttribOp2.Items.AddRange(new object[] {
                                                        "ValGreaterEqual",
                                                        "MaxGreaterEqual"});
      this.m_reqAttribOp2.Location = new System.Drawing.Point(232, 48);
      this.m_reqAttribOp2.Name = "m_reqAttribOp2";
      this.m_reqAttribOp2.Size = new System.Drawing.Size(168, 21);
      this.m_reqAttribOp2.TabIndex = 2;
      this.m_reqAttribOp2.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelChanged);
      // 
      // m_reqAttribOp3
      // 
      this.m_reqAttribOp3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_reqAttribOp3.Items.AddRange(new object[] {
                                                        "ValGreaterEqual",
                                                        "MaxGreaterEqual"});
      this.m_reqAttribOp3.Location = new System.Drawing.Point(232, 72);
      this.m_reqAttribOp3.Name = "m_reqAttribOp3";
      this.m_reqAttribOp3.Size = new System.Drawing.Size(168, 21);
      this.m_reqAttribOp3.TabIndex = 2;
      this.m_reqAttribOp3.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelChanged);
      // 
      // m_reqAttribOp4
      // 
      this.m_reqAttribOp4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_reqAttribOp4.Items.AddRange(new object[] {
                                                        "ValGreaterEqual",
                                                        "MaxGreaterEqual"});
      this.m_reqAttribOp4.Location = new System.Drawing.Point(232, 96);
      this.m_reqAttribOp4.Name = "m_reqAttribOp4";
      this.m_reqAttribOp4.Size = new System.Drawing.Size(168, 21);
      this.m_reqAttribOp4.TabIndex = 2;
      this.m_reqAttribOp4.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelChanged);
      // 
      // m_tabPageBook
      // 
      this.m_tabPageBook.Controls.Add(this.m_bookBrowseFont);
      this.m_tabPageBook.Controls.Add(this.label20);
      this.m_tabPageBook.Controls.Add(this.m_bookScreenVisual);
      this.m_tabPageBook.Controls.Add(this.label21);
      this.m_tabPageBook.Controls.Add(this.m_bookFont);
      this.m_tabPageBook.Controls.Add(this.m_bookTextLeft);
      this.m_tabPageBook.Controls.Add(this.m_bookTextRight);
      this.m_tabPageBook.Controls.Add(this.m_bookHeader);
      this.m_tabPageBook.Controls.Add(this.label24);
      this.m_tabPageBook.Location = new System.Drawing.Point(4, 22);
      this.m_tabPageBook.Name = "m_tabPageBook";
      this.m_tabPageBook.Size = new System.Drawing.Size(552, 404);
      this.m_tabPageBook.TabIndex = 3;
      this.m_tabPageBook.Text = "Book";
      // 
      // m_bookBrowseFont
      // 
      this.m_bookBrowseFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_bookBrowseFont.Location = new System.Drawing.Point(520, 32);
      this.m_bookBrowseFont.Name = "m_bookBrowseFont";
      this.m_bookBrowseFont.Size = new System.Drawing.Size(24, 23);
      this.m_bookBrowseFont.TabIndex = 9;
      this.m_bookBrowseFont.Text = "...";
      this.m_bookBrowseFont.Click += new System.EventHandler(this.OnButtonClicked);
      // 
      // label20
      // 
      this.label20.Location = new System.Drawing.Point(8, 8);
      this.label20.Name = "label20";
      this.label20.Size = new System.Drawing.Size(72, 24);
      this.label20.TabIndex = 8;
      this.label20.Text = "ScreenVisual";
      this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_bookScreenVisual
      // 
      this.m_bookScreenVisual.Location = new System.Drawing.Point(88, 8);
      this.m_bookScreenVisual.Name = "m_bookScreenVisual";
      this.m_bookScreenVisual.Size = new System.Drawing.Size(456, 20);
      this.m_bookScreenVisual.TabIndex = 5;
      this.m_bookScreenVisual.Text = "";
      this.m_bookScreenVisual.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_bookScreenVisual.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // label21
      // 
      this.label21.Location = new System.Drawing.Point(8, 32);
      this.label21.Name = "label21";
      this.label21.Size = new System.Drawing.Size(72, 24);
      this.label21.TabIndex = 7;
      this.label21.Text = "Font";
      this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_bookFont
      // 
      this.m_bookFont.Location = new System.Drawing.Point(88, 32);
      this.m_bookFont.Name = "m_bookFont";
      this.m_bookFont.ReadOnly = true;
      this.m_bookFont.Size = new System.Drawing.Size(424, 20);
      this.m_bookFont.TabIndex = 6;
      this.m_bookFont.Text = "";
      // 
      // m_bookTextLeft
      // 
      this.m_bookTextLeft.Location = new System.Drawing.Point(8, 96);
      this.m_bookTextLeft.Multiline = true;
      this.m_bookTextLeft.Name = "m_bookTextLeft";
      this.m_bookTextLeft.Size = new System.Drawing.Size(264, 304);
      this.m_bookTextLeft.TabIndex = 5;
      this.m_bookTextLeft.Text = "";
      this.m_bookTextLeft.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_bookTextLeft.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_bookTextRight
      // 
      this.m_bookTextRight.Location = new System.Drawing.Point(280, 96);
      this.m_bookTextRight.Multiline = true;
      this.m_bookTextRight.Name = "m_bookTextRight";
      this.m_bookTextRight.Size = new System.Drawing.Size(264, 304);
      this.m_bookTextRight.TabIndex = 5;
      this.m_bookTextRight.Text = "";
      this.m_bookTextRight.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_bookTextRight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_bookHeader
      // 
      this.m_bookHeader.Location = new System.Drawing.Point(88, 64);
      this.m_bookHeader.Name = "m_bookHeader";
      this.m_bookHeader.Size = new System.Drawing.Size(456, 20);
      this.m_bookHeader.TabIndex = 5;
      this.m_bookHeader.Text = "";
      this.m_bookHeader.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_bookHeader.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // label24
      // 
      this.label24.Location = new System.Drawing.Point(8, 64);
      this.label24.Name = "label24";
      this.label24.Size = new System.Drawing.Size(72, 24);
      this.label24.TabIndex = 8;
      this.label24.Text = "Header";
      this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_tabPageLetter
      // 
      this.m_tabPageLetter.Controls.Add(this.m_letterBrowseFont);
      this.m_tabPageLetter.Controls.Add(this.label22);
      this.m_tabPageLetter.Controls.Add(this.m_letterScreenVisual);
      this.m_tabPageLetter.Controls.Add(this.label23);
      this.m_tabPageLetter.Controls.Add(this.m_letterFont);
      this.m_tabPageLetter.Controls.Add(this.m_letterText);
      this.m_tabPageLetter.Controls.Add(this.label25);
      this.m_tabPageLetter.Controls.Add(this.m_letterHeader);
      this.m_tabPageLetter.Location = new System.Drawing.Point(4, 22);
      this.m_tabPageLetter.Name = "m_tabPageLetter";
      this.m_tabPageLetter.Size = new System.Drawing.Size(552, 404);
      this.m_tabPageLetter.TabIndex = 4;
      this.m_tabPageLetter.Text = "Letter";
      // 
      // m_letterBrowseFont
      // 
      this.m_letterBrowseFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_letterBrowseFont.Location = new System.Drawing.Point(520, 32);
      this.m_letterBrowseFont.Name = "m_letterBrowseFont";
      this.m_letterBrowseFont.Size = new System.Drawing.Size(24, 23);
      this.m_letterBrowseFont.TabIndex = 15;
      this.m_letterBrowseFont.Text = "...";
      this.m_letterBrowseFont.Click += new System.EventHandler(this.OnButtonClicked);
      // 
      // label22
      // 
      this.label22.Location = new System.Drawing.Point(8, 8);
      this.label22.Name = "label22";
      this.label22.Size = new System.Drawing.Size(72, 24);
      this.label22.TabIndex = 14;
      this.label22.Text = "ScreenVisual";
      this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_letterScreenVisual
      // 
      this.m_letterScreenVisual.Location = new System.Drawing.Point(88, 8);
      this.m_letterScreenVisual.Name = "m_letterScreenVisual";
      this.m_letterScreenVisual.Size = new System.Drawing.Size(456, 20);
      this.m_letterScreenVisual.TabIndex = 10;
      this.m_letterScreenVisual.Text = "";
      this.m_letterScreenVisual.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_letterScreenVisual.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // label23
      // 
      this.label23.Location = new System.Drawing.Point(8, 32);
      this.label23.Name = "label23";
      this.label23.Size = new System.Drawing.Size(72, 24);
      this.label23.TabIndex = 13;
      this.label23.Text = "Font";
      this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_letterFont
      // 
      this.m_letterFont.Location = new System.Drawing.Point(88, 32);
      this.m_letterFont.Name = "m_letterFont";
      this.m_letterFont.ReadOnly = true;
      this.m_letterFont.Size = new System.Drawing.Size(424, 20);
      this.m_letterFont.TabIndex = 12;
      this.m_letterFont.Text = "";
      // 
      // m_letterText
      // 
      this.m_letterText.Location = new System.Drawing.Point(8, 96);
      this.m_letterText.Multiline = true;
      this.m_letterText.Name = "m_letterText";
      this.m_letterText.Size = new System.Drawing.Size(536, 304);
      this.m_letterText.TabIndex = 11;
      this.m_letterText.Text = "";
      this.m_letterText.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_letterText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // label25
      // 
      this.label25.Location = new System.Drawing.Point(8, 64);
      this.label25.Name = "label25";
      this.label25.Size = new System.Drawing.Size(72, 24);
      this.label25.TabIndex = 14;
      this.label25.Text = "Header";
      this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_letterHeader
      // 
      this.m_letterHeader.Location = new System.Drawing.Point(88, 64);
      this.m_letterHeader.Name = "m_letterHeader";
      this.m_letterHeader.Size = new System.Drawing.Size(456, 20);
      this.m_letterHeader.TabIndex = 10;
      this.m_letterHeader.Text = "";
      this.m_letterHeader.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_letterHeader.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // tabPage2
      // 
      this.tabPage2.Controls.Add(this.m_worn);
      this.tabPage2.Controls.Add(this.m_burning);
      this.tabPage2.Controls.Add(this.m_createCompiledImage);
      this.tabPage2.Controls.Add(this.groupBox1);
      this.tabPage2.Controls.Add(this.m_permanent);
      this.tabPage2.Controls.Add(this.m_missionItem);
      this.tabPage2.Controls.Add(this.groupBox6);
      this.tabPage2.Controls.Add(this.m_inventoryVisual);
      this.tabPage2.Controls.Add(this.m_category);
      this.tabPage2.Controls.Add(this.label1);
      this.tabPage2.Controls.Add(this.m_name);
      this.tabPage2.Controls.Add(this.label2);
      this.tabPage2.Controls.Add(this.m_focusName);
      this.tabPage2.Controls.Add(this.label3);
      this.tabPage2.Controls.Add(this.m_description);
      this.tabPage2.Controls.Add(this.label4);
      this.tabPage2.Controls.Add(this.label5);
      this.tabPage2.Controls.Add(this.m_useType);
      this.tabPage2.Controls.Add(this.label7);
      this.tabPage2.Controls.Add(this.label6);
      this.tabPage2.Controls.Add(this.label11);
      this.tabPage2.Controls.Add(this.m_onUseScript);
      this.tabPage2.Controls.Add(this.label8);
      this.tabPage2.Controls.Add(this.m_textInventoryVisual);
      this.tabPage2.Controls.Add(this.label9);
      this.tabPage2.Controls.Add(this.m_worldItem);
      this.tabPage2.Controls.Add(this.label10);
      this.tabPage2.Controls.Add(this.m_inventoryItem);
      this.tabPage2.Controls.Add(this.label26);
      this.tabPage2.Controls.Add(this.m_skill);
      this.tabPage2.Controls.Add(this.m_spell);
      this.tabPage2.Controls.Add(this.label27);
      this.tabPage2.Controls.Add(this.m_armorSet);
      this.tabPage2.Controls.Add(this.label29);
      this.tabPage2.Controls.Add(this.m_visualMesh);
      this.tabPage2.Controls.Add(this.m_goldValue);
      this.tabPage2.Location = new System.Drawing.Point(4, 22);
      this.tabPage2.Name = "tabPage2";
      this.tabPage2.Size = new System.Drawing.Size(552, 404);
      this.tabPage2.TabIndex = 1;
      this.tabPage2.Text = "Item";
      // 
      // m_worn
      // 
      this.m_worn.Location = new System.Drawing.Point(424, 360);
      this.m_worn.Name = "m_worn";
      this.m_worn.Size = new System.Drawing.Size(72, 16);
      this.m_worn.TabIndex = 7;
      this.m_worn.Text = "Worn";
      this.m_worn.Click += new System.EventHandler(this.OnButtonClicked);
      // 
      // m_burning
      // 
      this.m_burning.Location = new System.Drawing.Point(280, 360);
      this.m_burning.Name = "m_burning";
      this.m_burning.Size = new System.Drawing.Size(72, 16);
      this.m_burning.TabIndex = 7;
      this.m_burning.Text = "Burning";
      this.m_burning.Click += new System.EventHandler(this.OnButtonClicked);
      // 
      // m_createCompiledImage
      // 
      this.m_createCompiledImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_createCompiledImage.Location = new System.Drawing.Point(272, 136);
      this.m_createCompiledImage.Name = "m_createCompiledImage";
      this.m_createCompiledImage.Size = new System.Drawing.Size(120, 40);
      this.m_createCompiledImage.TabIndex = 9;
      this.m_createCompiledImage.Text = "Create compiled Image from all Items";
      this.m_createCompiledImage.Click += new System.EventHandler(this.OnCreateCompiledImage);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.m_diseased);
      this.groupBox1.Controls.Add(this.m_poisoned);
      this.groupBox1.Controls.Add(this.m_frozen);
      this.groupBox1.Controls.Add(this.m_sharp);
      this.groupBox1.Controls.Add(this.m_blessed);
      this.groupBox1.Controls.Add(this.m_forged);
      this.groupBox1.Location = new System.Drawing.Point(272, 296);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(272, 87);
      this.groupBox1.TabIndex = 8;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Quality";
      // 
      // m_diseased
      // 
      this.m_diseased.Location = new System.Drawing.Point(152, 48);
      this.m_diseased.Name = "m_diseased";
      this.m_diseased.Size = new System.Drawing.Size(72, 16);
      this.m_diseased.TabIndex = 7;
      this.m_diseased.Text = "Diseased";
      this.m_diseased.Click += new System.EventHandler(this.OnButtonClicked);
      // 
      // m_poisoned
      // 
      this.m_poisoned.Location = new System.Drawing.Point(8, 16);
      this.m_poisoned.Name = "m_poisoned";
      this.m_poisoned.Size = new System.Drawing.Size(72, 16);
      this.m_poisoned.TabIndex = 7;
      this.m_poisoned.Text = "Poisoned";
      this.m_poisoned.Click += new System.EventHandler(this.OnButtonClicked);
      // 
      // m_frozen
      // 
      this.m_frozen.Location = new System.Drawing.Point(152, 16);
      this.m_frozen.Name = "m_frozen";
      this.m_frozen.Size = new System.Drawing.Size(112, 16);
      this.m_frozen.TabIndex = 7;
      this.m_frozen.Text = "Frozen";
      this.m_frozen.Click += new System.EventHandler(this.OnButtonClicked);
      // 
      // m_sharp
      // 
      this.m_sharp.Location = new System.Drawing.Point(8, 32);
      this.m_sharp.Name = "m_sharp";
      this.m_sharp.Size = new System.Drawing.Size(56, 16);
      this.m_sharp.TabIndex = 7;
      this.m_sharp.Text = "Sharp";
      this.m_sharp.Click += new System.EventHandler(this.OnButtonClicked);
      // 
      // m_blessed
      // 
      this.m_blessed.Location = new System.Drawing.Point(152, 32);
      this.m_blessed.Name = "m_blessed";
      this.m_blessed.Size = new System.Drawing.Size(64, 16);
      this.m_blessed.TabIndex = 7;
      this.m_blessed.Text = "Blessed";
      this.m_blessed.Click += new System.EventHandler(this.OnButtonClicked);
      // 
      // m_forged
      // 
      this.m_forged.Location = new System.Drawing.Point(8, 48);
      this.m_forged.Name = "m_forged";
      this.m_forged.Size = new System.Drawing.Size(64, 16);
      this.m_forged.TabIndex = 7;
      this.m_forged.Text = "Forged";
      this.m_forged.Click += new System.EventHandler(this.OnButtonClicked);
      // 
      // m_missionItem
      // 
      this.m_missionItem.Location = new System.Drawing.Point(104, 104);
      this.m_missionItem.Name = "m_missionItem";
      this.m_missionItem.Size = new System.Drawing.Size(88, 24);
      this.m_missionItem.TabIndex = 7;
      this.m_missionItem.Text = "Misson Item";
      this.m_missionItem.Click += new System.EventHandler(this.OnButtonClicked);
      // 
      // groupBox6
      // 
      this.groupBox6.Controls.Add(this.label12);
      this.groupBox6.Controls.Add(this.m_damageType);
      this.groupBox6.Controls.Add(this.label14);
      this.groupBox6.Controls.Add(this.m_damageAmount);
      this.groupBox6.Location = new System.Drawing.Point(272, 8);
      this.groupBox6.Name = "groupBox6";
      this.groupBox6.Size = new System.Drawing.Size(272, 68);
      this.groupBox6.TabIndex = 5;
      this.groupBox6.TabStop = false;
      this.groupBox6.Text = "Damage";
      // 
      // label12
      // 
      this.label12.Location = new System.Drawing.Point(8, 16);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(72, 24);
      this.label12.TabIndex = 1;
      this.label12.Text = "DamageType";
      this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_damageType
      // 
      this.m_damageType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_damageType.Location = new System.Drawing.Point(96, 16);
      this.m_damageType.Name = "m_damageType";
      this.m_damageType.Size = new System.Drawing.Size(168, 21);
      this.m_damageType.TabIndex = 2;
      this.m_damageType.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelChanged);
      // 
      // label14
      // 
      this.label14.Location = new System.Drawing.Point(8, 40);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(88, 24);
      this.label14.TabIndex = 1;
      this.label14.Text = "DamageAmount";
      this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_damageAmount
      // 
      this.m_damageAmount.Location = new System.Drawing.Point(96, 40);
      this.m_damageAmount.Name = "m_damageAmount";
      this.m_damageAmount.Size = new System.Drawing.Size(168, 20);
      this.m_damageAmount.TabIndex = 0;
      this.m_damageAmount.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_damageAmount.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_inventoryVisual
      // 
      this.m_inventoryVisual.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.m_inventoryVisual.Controls.Add(this.m_picture);
      this.m_inventoryVisual.Location = new System.Drawing.Point(400, 136);
      this.m_inventoryVisual.Name = "m_inventoryVisual";
      this.m_inventoryVisual.Size = new System.Drawing.Size(144, 144);
      this.m_inventoryVisual.TabIndex = 3;
      // 
      // m_picture
      // 
      this.m_picture.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_picture.Location = new System.Drawing.Point(0, 0);
      this.m_picture.Name = "m_picture";
      this.m_picture.Size = new System.Drawing.Size(140, 140);
      this.m_picture.TabIndex = 9;
      this.m_picture.TabStop = false;
      this.m_picture.Click += new System.EventHandler(this.OnSelectInventoryVisual);
      // 
      // m_category
      // 
      this.m_category.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_category.Location = new System.Drawing.Point(104, 80);
      this.m_category.Name = "m_category";
      this.m_category.Size = new System.Drawing.Size(160, 21);
      this.m_category.TabIndex = 2;
      this.m_category.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelChanged);
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(8, 8);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(96, 24);
      this.label1.TabIndex = 1;
      this.label1.Text = "Name";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_name
      // 
      this.m_name.Location = new System.Drawing.Point(104, 8);
      this.m_name.Name = "m_name";
      this.m_name.Size = new System.Drawing.Size(160, 20);
      this.m_name.TabIndex = 0;
      this.m_name.Text = "";
      this.m_name.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_name.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(8, 32);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(96, 24);
      this.label2.TabIndex = 1;
      this.label2.Text = "Focus Name";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_focusName
      // 
      this.m_focusName.Location = new System.Drawing.Point(104, 32);
      this.m_focusName.Name = "m_focusName";
      this.m_focusName.Size = new System.Drawing.Size(160, 20);
      this.m_focusName.TabIndex = 0;
      this.m_focusName.Text = "";
      this.m_focusName.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_focusName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(8, 56);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(96, 24);
      this.label3.TabIndex = 1;
      this.label3.Text = "Description";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_description
      // 
      this.m_description.Location = new System.Drawing.Point(104, 56);
      this.m_description.Name = "m_description";
      this.m_description.Size = new System.Drawing.Size(160, 20);
      this.m_description.TabIndex = 0;
      this.m_description.Text = "";
      this.m_description.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_description.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(8, 80);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(96, 24);
      this.label4.TabIndex = 1;
      this.label4.Text = "Category";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(8, 152);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(96, 24);
      this.label5.TabIndex = 1;
      this.label5.Text = "UseType";
      this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_useType
      // 
      this.m_useType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_useType.Location = new System.Drawing.Point(104, 152);
      this.m_useType.Name = "m_useType";
      this.m_useType.Size = new System.Drawing.Size(160, 21);
      this.m_useType.TabIndex = 2;
      this.m_useType.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelChanged);
      // 
      // label7
      // 
      this.label7.Location = new System.Drawing.Point(8, 176);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(96, 24);
      this.label7.TabIndex = 1;
      this.label7.Text = "GoldValue";
      this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label6
      // 
      this.label6.Location = new System.Drawing.Point(272, 112);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(88, 24);
      this.label6.TabIndex = 1;
      this.label6.Text = "Inventory Visual";
      this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label11
      // 
      this.label11.Location = new System.Drawing.Point(8, 224);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(96, 24);
      this.label11.TabIndex = 1;
      this.label11.Text = "OnUseScript";
      this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_onUseScript
      // 
      this.m_onUseScript.Location = new System.Drawing.Point(104, 224);
      this.m_onUseScript.Name = "m_onUseScript";
      this.m_onUseScript.Size = new System.Drawing.Size(160, 20);
      this.m_onUseScript.TabIndex = 0;
      this.m_onUseScript.Text = "";
      this.m_onUseScript.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_onUseScript.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // label8
      // 
      this.label8.Location = new System.Drawing.Point(8, 200);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(96, 24);
      this.label8.TabIndex = 1;
      this.label8.Text = "Visual Mesh";
      this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_textInventoryVisual
      // 
      this.m_textInventoryVisual.Location = new System.Drawing.Point(368, 112);
      this.m_textInventoryVisual.Name = "m_textInventoryVisual";
      this.m_textInventoryVisual.ReadOnly = true;
      this.m_textInventoryVisual.Size = new System.Drawing.Size(176, 20);
      this.m_textInventoryVisual.TabIndex = 0;
      this.m_textInventoryVisual.DoubleClick += new System.EventHandler(this.OnSelectInventoryVisual);
      // 
      // label9
      // 
      this.label9.Location = new System.Drawing.Point(8, 344);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(112, 24);
      this.label9.TabIndex = 1;
      this.label9.Text = "World Item (drop)";
      this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_worldItem
      // 
      this.m_worldItem.Location = new System.Drawing.Point(120, 344);
      this.m_worldItem.Name = "m_worldItem";
      this.m_worldItem.ReadOnly = true;
      this.m_worldItem.Size = new System.Drawing.Size(144, 20);
      this.m_worldItem.TabIndex = 0;
      this.m_worldItem.Text = "";
      this.m_worldItem.DoubleClick += new System.EventHandler(this.OnEditDoubleClick);
      // 
      // label10
      // 
      this.label10.Location = new System.Drawing.Point(8, 368);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(112, 24);
      this.label10.TabIndex = 1;
      this.label10.Text = "Inventory Item (take)";
      this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_inventoryItem
      // 
      this.m_inventoryItem.Location = new System.Drawing.Point(120, 368);
      this.m_inventoryItem.Name = "m_inventoryItem";
      this.m_inventoryItem.ReadOnly = true;
      this.m_inventoryItem.Size = new System.Drawing.Size(144, 20);
      this.m_inventoryItem.TabIndex = 0;
      this.m_inventoryItem.Text = "";
      this.m_inventoryItem.DoubleClick += new System.EventHandler(this.OnEditDoubleClick);
      // 
      // label26
      // 
      this.label26.Location = new System.Drawing.Point(8, 312);
      this.label26.Name = "label26";
      this.label26.Size = new System.Drawing.Size(112, 24);
      this.label26.TabIndex = 1;
      this.label26.Text = "Skill";
      this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_skill
      // 
      this.m_skill.Location = new System.Drawing.Point(120, 312);
      this.m_skill.Name = "m_skill";
      this.m_skill.ReadOnly = true;
      this.m_skill.Size = new System.Drawing.Size(144, 20);
      this.m_skill.TabIndex = 0;
      this.m_skill.Text = "";
      this.m_skill.DoubleClick += new System.EventHandler(this.OnEditDoubleClick);
      // 
      // m_spell
      // 
      this.m_spell.Location = new System.Drawing.Point(120, 288);
      this.m_spell.Name = "m_spell";
      this.m_spell.ReadOnly = true;
      this.m_spell.Size = new System.Drawing.Size(144, 20);
      this.m_spell.TabIndex = 0;
      this.m_spell.Text = "";
      this.m_spell.DoubleClick += new System.EventHandler(this.OnEditDoubleClick);
      // 
      // label27
      // 
      this.label27.Location = new System.Drawing.Point(8, 288);
      this.label27.Name = "label27";
      this.label27.Size = new System.Drawing.Size(112, 24);
      this.label27.TabIndex = 1;
      this.label27.Text = "Spell";
      this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_armorSet
      // 
      this.m_armorSet.Location = new System.Drawing.Point(120, 256);
      this.m_armorSet.Name = "m_armorSet";
      this.m_armorSet.ReadOnly = true;
      this.m_armorSet.Size = new System.Drawing.Size(144, 20);
      this.m_armorSet.TabIndex = 0;
      this.m_armorSet.Text = "";
      this.m_armorSet.DoubleClick += new System.EventHandler(this.OnEditDoubleClick);
      // 
      // label29
      // 
      this.label29.Location = new System.Drawing.Point(8, 256);
      this.label29.Name = "label29";
      this.label29.Size = new System.Drawing.Size(112, 24);
      this.label29.TabIndex = 1;
      this.label29.Text = "Armor-Set";
      this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_visualMesh
      // 
      this.m_visualMesh.Location = new System.Drawing.Point(104, 200);
      this.m_visualMesh.Name = "m_visualMesh";
      this.m_visualMesh.Size = new System.Drawing.Size(160, 20);
      this.m_visualMesh.TabIndex = 0;
      this.m_visualMesh.Text = "";
      this.m_visualMesh.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_visualMesh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_goldValue
      // 
      this.m_goldValue.Location = new System.Drawing.Point(104, 176);
      this.m_goldValue.Name = "m_goldValue";
      this.m_goldValue.Size = new System.Drawing.Size(160, 20);
      this.m_goldValue.TabIndex = 0;
      this.m_goldValue.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_goldValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_tabPageMap
      // 
      this.m_tabPageMap.Controls.Add(this.m_mapLevelCoordsX1);
      this.m_tabPageMap.Controls.Add(this.groupBox7);
      this.m_tabPageMap.Controls.Add(this.m_mapBrowseFont);
      this.m_tabPageMap.Controls.Add(this.label15);
      this.m_tabPageMap.Controls.Add(this.m_mapScreenVisual);
      this.m_tabPageMap.Controls.Add(this.label16);
      this.m_tabPageMap.Controls.Add(this.m_mapFont);
      this.m_tabPageMap.Controls.Add(this.label17);
      this.m_tabPageMap.Controls.Add(this.label18);
      this.m_tabPageMap.Controls.Add(this.m_mapLevelCoordsY1);
      this.m_tabPageMap.Controls.Add(this.m_mapLevelCoordsZ1);
      this.m_tabPageMap.Controls.Add(this.m_mapLevelCoordsY2);
      this.m_tabPageMap.Controls.Add(this.m_mapLevelCoordsX2);
      this.m_tabPageMap.Controls.Add(this.label19);
      this.m_tabPageMap.Controls.Add(this.m_mapLevelCoordsZ2);
      this.m_tabPageMap.Location = new System.Drawing.Point(4, 22);
      this.m_tabPageMap.Name = "m_tabPageMap";
      this.m_tabPageMap.Size = new System.Drawing.Size(552, 404);
      this.m_tabPageMap.TabIndex = 2;
      this.m_tabPageMap.Text = "Map";
      // 
      // m_mapLevelCoordsX1
      // 
      this.m_mapLevelCoordsX1.Location = new System.Drawing.Point(128, 64);
      this.m_mapLevelCoordsX1.Name = "m_mapLevelCoordsX1";
      this.m_mapLevelCoordsX1.Size = new System.Drawing.Size(40, 20);
      this.m_mapLevelCoordsX1.TabIndex = 6;
      this.m_mapLevelCoordsX1.Text = "";
      this.m_mapLevelCoordsX1.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_mapLevelCoordsX1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // groupBox7
      // 
      this.groupBox7.Controls.Add(this.m_mapTextAdd);
      this.groupBox7.Controls.Add(this.m_mapPosX);
      this.groupBox7.Controls.Add(this.m_mapListTexts);
      this.groupBox7.Controls.Add(this.m_mapTextRemove);
      this.groupBox7.Controls.Add(this.m_mapPosY);
      this.groupBox7.Controls.Add(this.m_mapText);
      this.groupBox7.Controls.Add(this.m_mapPosZ);
      this.groupBox7.Location = new System.Drawing.Point(8, 96);
      this.groupBox7.Name = "groupBox7";
      this.groupBox7.Size = new System.Drawing.Size(536, 304);
      this.groupBox7.TabIndex = 5;
      this.groupBox7.TabStop = false;
      this.groupBox7.Text = "Texts";
      // 
      // m_mapTextAdd
      // 
      this.m_mapTextAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_mapTextAdd.Location = new System.Drawing.Point(496, 272);
      this.m_mapTextAdd.Name = "m_mapTextAdd";
      this.m_mapTextAdd.Size = new System.Drawing.Size(16, 16);
      this.m_mapTextAdd.TabIndex = 5;
      this.m_mapTextAdd.Text = "+";
      this.m_mapTextAdd.Click += new System.EventHandler(this.OnButtonClicked);
      // 
      // m_mapPosX
      // 
      this.m_mapPosX.Location = new System.Drawing.Point(320, 272);
      this.m_mapPosX.Name = "m_mapPosX";
      this.m_mapPosX.Size = new System.Drawing.Size(56, 20);
      this.m_mapPosX.TabIndex = 3;
      // 
      // m_mapListTexts
      // 
      this.m_mapListTexts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                     this.columnHeader13,
                                                                                     this.columnHeader14,
                                                                                     this.columnHeader15,
                                                                                     this.columnHeader16});
      this.m_mapListTexts.Location = new System.Drawing.Point(8, 16);
      this.m_mapListTexts.Name = "m_mapListTexts";
      this.m_mapListTexts.Size = new System.Drawing.Size(520, 248);
      this.m_mapListTexts.TabIndex = 1;
      this.m_mapListTexts.UseCompatibleStateImageBehavior = false;
      this.m_mapListTexts.View = System.Windows.Forms.View.Details;
      this.m_mapListTexts.SelectedIndexChanged += new System.EventHandler(this.OnListSelChanged);
      // 
      // columnHeader13
      // 
      this.columnHeader13.Text = "Text";
      this.columnHeader13.Width = 308;
      // 
      // columnHeader14
      // 
      this.columnHeader14.Text = "PosX";
      this.columnHeader14.Width = 57;
      // 
      // columnHeader15
      // 
      this.columnHeader15.Text = "PosY";
      this.columnHeader15.Width = 55;
      // 
      // columnHeader16
      // 
      this.columnHeader16.Text = "PosZ";
      // 
      // m_mapTextRemove
      // 
      this.m_mapTextRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_mapTextRemove.Location = new System.Drawing.Point(512, 272);
      this.m_mapTextRemove.Name = "m_mapTextRemove";
      this.m_mapTextRemove.Size = new System.Drawing.Size(16, 16);
      this.m_mapTextRemove.TabIndex = 5;
      this.m_mapTextRemove.Text = "-";
      this.m_mapTextRemove.Click += new System.EventHandler(this.OnButtonClicked);
      // 
      // m_mapPosY
      // 
      this.m_mapPosY.Location = new System.Drawing.Point(376, 272);
      this.m_mapPosY.Name = "m_mapPosY";
      this.m_mapPosY.Size = new System.Drawing.Size(56, 20);
      this.m_mapPosY.TabIndex = 3;
      // 
      // m_mapText
      // 
      this.m_mapText.Location = new System.Drawing.Point(8, 272);
      this.m_mapText.Name = "m_mapText";
      this.m_mapText.Size = new System.Drawing.Size(312, 20);
      this.m_mapText.TabIndex = 6;
      this.m_mapText.Text = "";
      // 
      // m_mapPosZ
      // 
      this.m_mapPosZ.Location = new System.Drawing.Point(432, 272);
      this.m_mapPosZ.Name = "m_mapPosZ";
      this.m_mapPosZ.Size = new System.Drawing.Size(56, 20);
      this.m_mapPosZ.TabIndex = 3;
      // 
      // m_mapBrowseFont
      // 
      this.m_mapBrowseFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_mapBrowseFont.Location = new System.Drawing.Point(520, 32);
      this.m_mapBrowseFont.Name = "m_mapBrowseFont";
      this.m_mapBrowseFont.Size = new System.Drawing.Size(24, 23);
      this.m_mapBrowseFont.TabIndex = 4;
      this.m_mapBrowseFont.Text = "...";
      this.m_mapBrowseFont.Click += new System.EventHandler(this.OnButtonClicked);
      // 
      // label15
      // 
      this.label15.Location = new System.Drawing.Point(8, 8);
      this.label15.Name = "label15";
      this.label15.Size = new System.Drawing.Size(72, 24);
      this.label15.TabIndex = 3;
      this.label15.Text = "ScreenVisual";
      this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_mapScreenVisual
      // 
      this.m_mapScreenVisual.Location = new System.Drawing.Point(88, 8);
      this.m_mapScreenVisual.Name = "m_mapScreenVisual";
      this.m_mapScreenVisual.Size = new System.Drawing.Size(456, 20);
      this.m_mapScreenVisual.TabIndex = 2;
      this.m_mapScreenVisual.Text = "";
      this.m_mapScreenVisual.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_mapScreenVisual.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // label16
      // 
      this.label16.Location = new System.Drawing.Point(8, 32);
      this.label16.Name = "label16";
      this.label16.Size = new System.Drawing.Size(72, 24);
      this.label16.TabIndex = 3;
      this.label16.Text = "Font";
      this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_mapFont
      // 
      this.m_mapFont.Location = new System.Drawing.Point(88, 32);
      this.m_mapFont.Name = "m_mapFont";
      this.m_mapFont.ReadOnly = true;
      this.m_mapFont.Size = new System.Drawing.Size(424, 20);
      this.m_mapFont.TabIndex = 2;
      this.m_mapFont.Text = "";
      // 
      // label17
      // 
      this.label17.Location = new System.Drawing.Point(8, 64);
      this.label17.Name = "label17";
      this.label17.Size = new System.Drawing.Size(72, 24);
      this.label17.TabIndex = 3;
      this.label17.Text = "LevelCoords";
      this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label18
      // 
      this.label18.Location = new System.Drawing.Point(88, 64);
      this.label18.Name = "label18";
      this.label18.Size = new System.Drawing.Size(32, 24);
      this.label18.TabIndex = 3;
      this.label18.Text = "XYZ1";
      this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_mapLevelCoordsY1
      // 
      this.m_mapLevelCoordsY1.Location = new System.Drawing.Point(176, 64);
      this.m_mapLevelCoordsY1.Name = "m_mapLevelCoordsY1";
      this.m_mapLevelCoordsY1.Size = new System.Drawing.Size(40, 20);
      this.m_mapLevelCoordsY1.TabIndex = 6;
      this.m_mapLevelCoordsY1.Text = "";
      this.m_mapLevelCoordsY1.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_mapLevelCoordsY1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_mapLevelCoordsZ1
      // 
      this.m_mapLevelCoordsZ1.Location = new System.Drawing.Point(224, 64);
      this.m_mapLevelCoordsZ1.Name = "m_mapLevelCoordsZ1";
      this.m_mapLevelCoordsZ1.Size = new System.Drawing.Size(40, 20);
      this.m_mapLevelCoordsZ1.TabIndex = 6;
      this.m_mapLevelCoordsZ1.Text = "";
      this.m_mapLevelCoordsZ1.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_mapLevelCoordsZ1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_mapLevelCoordsY2
      // 
      this.m_mapLevelCoordsY2.Location = new System.Drawing.Point(384, 64);
      this.m_mapLevelCoordsY2.Name = "m_mapLevelCoordsY2";
      this.m_mapLevelCoordsY2.Size = new System.Drawing.Size(40, 20);
      this.m_mapLevelCoordsY2.TabIndex = 6;
      this.m_mapLevelCoordsY2.Text = "";
      this.m_mapLevelCoordsY2.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_mapLevelCoordsY2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_mapLevelCoordsX2
      // 
      this.m_mapLevelCoordsX2.Location = new System.Drawing.Point(336, 64);
      this.m_mapLevelCoordsX2.Name = "m_mapLevelCoordsX2";
      this.m_mapLevelCoordsX2.Size = new System.Drawing.Size(40, 20);
      this.m_mapLevelCoordsX2.TabIndex = 6;
      this.m_mapLevelCoordsX2.Text = "";
      this.m_mapLevelCoordsX2.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_mapLevelCoordsX2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // label19
      // 
      this.label19.Location = new System.Drawing.Point(296, 64);
      this.label19.Name = "label19";
      this.label19.Size = new System.Drawing.Size(32, 24);
      this.label19.TabIndex = 3;
      this.label19.Text = "XYZ2";
      this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_mapLevelCoordsZ2
      // 
      this.m_mapLevelCoordsZ2.Location = new System.Drawing.Point(432, 64);
      this.m_mapLevelCoordsZ2.Name = "m_mapLevelCoordsZ2";
      this.m_mapLevelCoordsZ2.Size = new System.Drawing.Size(40, 20);
      this.m_mapLevelCoordsZ2.TabIndex = 6;
      this.m_mapLevelCoordsZ2.Text = "";
      this.m_mapLevelCoordsZ2.TextChanged += new System.EventHandler(this.OnEditTextChanged);
      this.m_mapLevelCoordsZ2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
      // 
      // m_tabPageScript
      // 
      this.m_tabPageScript.Controls.Add(this.m_scriptEditComboBox);
      this.m_tabPageScript.Controls.Add(this.m_scriptEditTextBox);
      this.m_tabPageScript.Controls.Add(this.m_listScript);
      this.m_tabPageScript.Location = new System.Drawing.Point(4, 22);
      this.m_tabPageScript.Name = "m_tabPageScript";
      this.m_tabPageScript.Size = new System.Drawing.Size(552, 404);
      this.m_tabPageScript.TabIndex = 5;
      this.m_tabPageScript.Text = "Script";
      // 
      // m_scriptEditComboBox
      // 
      this.m_scriptEditComboBox.Location = new System.Drawing.Point(224, 96);
      this.m_scriptEditComboBox.Name = "m_scriptEditComboBox";
      this.m_scriptEditComboBox.Size = new System.Drawing.Size(88, 21);
      this.m_scriptEditComboBox.TabIndex = 2;
      this.m_scriptEditComboBox.Text = "m_scriptEditComboBox";
      this.m_scriptEditComboBox.Visible = false;
      this.m_scriptEditComboBox.DoubleClick += new System.EventHandler(this.OnScriptEditComboBoxDoubleClick);
      // 
      // m_scriptEditTextBox
      // 
      this.m_scriptEditTextBox.Location = new System.Drawing.Point(224, 56);
      this.m_scriptEditTextBox.Name = "m_scriptEditTextBox";
      this.m_scriptEditTextBox.Size = new System.Drawing.Size(88, 20);
      this.m_scriptEditTextBox.TabIndex = 1;
      this.m_scriptEditTextBox.Text = "m_scriptEditText";
      this.m_scriptEditTextBox.Visible = false;
      this.m_scriptEditTextBox.DoubleClick += new System.EventHandler(this.OnScriptEditTextBoxDoubleClick);
      // 
      // m_listScript
      // 
      this.m_listScript.AllowColumnReorder = true;
      this.m_listScript.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_listScript.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                   this.columnHeader12,
                                                                                   this.columnHeader17,
                                                                                   this.columnHeader18,
                                                                                   this.columnHeader19,
                                                                                   this.columnHeader20});
      this.m_listScript.DoubleClickActivation = false;
      this.m_listScript.FullRowSelect = true;
      this.m_listScript.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.m_listScript.Location = new System.Drawing.Point(8, 8);
      this.m_listScript.Name = "m_listScript";
      this.m_listScript.Size = new System.Drawing.Size(536, 384);
      this.m_listScript.TabIndex = 0;
      this.m_listScript.UseCompatibleStateImageBehavior = false;
      this.m_listScript.View = System.Windows.Forms.View.Details;
      this.m_listScript.SubItemClicked += new ListViewEx.SubItemEventHandler(this.OnScriptSubItemClicked);
      this.m_listScript.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnScriptKeyDown);
      this.m_listScript.SubItemBeginEditing += new ListViewEx.SubItemEventHandler(this.OnScriptSubItemBeginEditing);
      this.m_listScript.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnScriptKeyUp);
      this.m_listScript.SubItemEndEditing += new ListViewEx.SubItemEndEditingEventHandler(this.OnScriptSubItemEndEditing);
      this.m_listScript.ContextMenu = this.m_menuScriptList;
      // 
      // columnHeader12
      // 
      this.columnHeader12.Text = "Command";
      this.columnHeader12.Width = 110;
      // 
      // columnHeader17
      // 
      this.columnHeader17.Text = "Entity 1";
      this.columnHeader17.Width = 102;
      // 
      // columnHeader18
      // 
      this.columnHeader18.Text = "Entity 2";
      this.columnHeader18.Width = 92;
      // 
      // columnHeader19
      // 
      this.columnHeader19.Text = "ID 1";
      this.columnHeader19.Width = 106;
      // 
      // columnHeader20
      // 
      this.columnHeader20.Text = "ID 2";
      this.columnHeader20.Width = 105;
      // 
      // m_save
      // 
      this.m_save.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_save.Location = new System.Drawing.Point(0, 0);
      this.m_save.Name = "m_save";
      this.m_save.Size = new System.Drawing.Size(560, 23);
      this.m_save.TabIndex = 9;
      this.m_save.Text = "Save";
      this.m_save.Click += new System.EventHandler(this.OnButtonClicked);
      // 
      // m_menuScriptList
      // 
      this.m_menuScriptList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.m_menuScriptListAdd,
                                                                                     this.m_menuScriptListRemove,
                                                                                     this.menuItem5,
                                                                                     this.m_menuScriptListUp,
                                                                                     this.m_menuScriptListDown});
      // 
      // m_menuScriptListAdd
      // 
      this.m_menuScriptListAdd.Index = 0;
      this.m_menuScriptListAdd.Text = "Add";
      this.m_menuScriptListAdd.Click += new System.EventHandler(this.OnMIScriptListAdd);
      // 
      // m_menuScriptListRemove
      // 
      this.m_menuScriptListRemove.Index = 1;
      this.m_menuScriptListRemove.Text = "Remove";
      this.m_menuScriptListRemove.Click += new System.EventHandler(this.OnMIScriptListRemove);
      // 
      // menuItem5
      // 
      this.menuItem5.Index = 2;
      this.menuItem5.Text = "-";
      // 
      // m_menuScriptListUp
      // 
      this.m_menuScriptListUp.Index = 3;
      this.m_menuScriptListUp.Text = "Up";
      // 
      // m_menuScriptListDown
      // 
      this.m_menuScriptListDown.Index = 4;
      this.m_menuScriptListDown.Text = "Down";
      // 
      // m_permanent
      // 
      this.m_permanent.Location = new System.Drawing.Point(104, 125);
      this.m_permanent.Name = "m_permanent";
      this.m_permanent.Size = new System.Drawing.Size(88, 24);
      this.m_permanent.TabIndex = 7;
      this.m_permanent.Text = "Permanent";
      this.m_permanent.Click += new System.EventHandler(this.OnButtonClicked);
      // 
      // aCFormItem
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(560, 454);
      this.Controls.Add(this.m_tabControl);
      this.Controls.Add(this.m_save);
      this.Name = "aCFormItem";
      this.Text = "Item Editor";
      this.m_tabControl.ResumeLayout(false);
      this.tabPage1.ResumeLayout(false);
      this.tabPage1.PerformLayout();
      this.m_tabPageBook.ResumeLayout(false);
      this.m_tabPageBook.PerformLayout();
      this.m_tabPageLetter.ResumeLayout(false);
      this.m_tabPageLetter.PerformLayout();
      this.tabPage2.ResumeLayout(false);
      this.tabPage2.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox6.ResumeLayout(false);
      this.groupBox6.PerformLayout();
      this.m_inventoryVisual.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.m_picture)).EndInit();
      this.m_tabPageMap.ResumeLayout(false);
      this.m_tabPageMap.PerformLayout();
      this.groupBox7.ResumeLayout(false);
      this.groupBox7.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_mapPosX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_mapPosY)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_mapPosZ)).EndInit();
      this.m_tabPageScript.ResumeLayout(false);
      this.m_tabPageScript.PerformLayout();
      this.ResumeLayout(false);

    }
		#endregion

		/// Clean up any resources being used.
    protected override void Dispose( bool disposing )
    {
      // Managed components are disposed only on the explicit dispose path, not from the finalizer.
      if( disposing )
      {
        if( components != null )
          components.Dispose();
      }

      base.Dispose( disposing );
    }

    /// <summary>
    /// World activation loads nothing; the form waits for a selection event.
    /// </summary>
    protected void OnWorldActivate(Object a_pSender, EventArgs a_pArgs)
		{
		}
		
		protected unsafe void OnWorldDeactivate(Object a_pSender, EventArgs a_pArgs)
		{
      // The world's items go with it.
      SetItem(null);
    }

    /// <summary>
    /// Any selected entity is passed straight to SetItem, replacing whatever is shown.
    /// </summary>
    protected unsafe void OnSelectEntity(Object a_pSender, aCSelectEntityEventArgs a_pArgs)
    {
      SetItem(a_pArgs.m_pSelectedEntity);
    }
    
    protected unsafe void OnDeselectEntity(Object a_pSender, aCSelectEntityEventArgs a_pArgs)
    {
      // Compared by native address, so deselecting some other entity leaves the current item on
      // screen.
      if(a_pArgs.m_pSelectedEntity==m_pEntity)
        SetItem(null);
    }

    protected unsafe void OnClearSelection(Object a_pSender, EventArgs a_pArgs)
    {
      SetItem(null);
    } 

    public Crownwood.Magic.Docking.Content DockContent
    {
      get
      {
        return m_pDockingContent;
      }
      set
      {
        m_pDockingContent = value;
      }
    }

    /// <summary>
    /// Always removes element 0 of SelectedItems, because that collection shrinks after each
    /// removal; for example, with three rows selected the loop runs three times and then stops at
    /// count 0.
    /// </summary>
    private void RemoveSelectedItems(ListView a_pList)
    {
      if(a_pList.SelectedItems.Count>0)
      {
        for(;a_pList.SelectedItems.Count>0;)
          a_pList.Items.Remove(a_pList.SelectedItems[0]);
      }
    }

    /// <summary>
    /// Clears the list first, so a null item leaves it empty; only m_listScript is filled, and any
    /// other list passed in ends up empty.
    /// </summary>
    private unsafe void ItemToList(ListView a_pList)
    {
      a_pList.Items.Clear();
      if(m_pItem==null) return;
     
      if(a_pList==m_listScript)
      {
        // Clears the list a second time; it was already cleared at the top of the method.
        a_pList.Items.Clear();
        ListViewItem pItem;
        for(int i=0, iOffset=0; i<m_pItem->m_Script.m_Size; ++i, iOffset+=20)
        {
          gCItem_PS.SScriptLine* pLine = (gCItem_PS.SScriptLine*)(iOffset+(int)m_pItem->m_Script.m_pData);

          pItem = new ListViewItem();
          // Module1.GetText yields a character pointer, and new string(char*) copies characters up
          // to the first null, so each cell holds a managed copy.
          pItem.Text=new string(Module1.GetText(&pLine->sCommand));
          pItem.SubItems.Add(new string(Module1.GetText(&pLine->sEntityName1)));
          pItem.SubItems.Add(new string(Module1.GetText(&pLine->sEntityName2)));
          pItem.SubItems.Add(new string(Module1.GetText(&pLine->sID1)));
          pItem.SubItems.Add(new string(Module1.GetText(&pLine->sID2)));
          a_pList.Items.Add(pItem);
        }
      }
    }

    /// <summary>
    /// Delete or numpad minus removes every selected row, then ListToItem writes the shortened list
    /// back to the item.
    /// </summary>
    private void OnListKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      switch(e.KeyCode)
      {
        case Keys.Subtract:
        case Keys.Delete:
          RemoveSelectedItems((ListView)sender);
          ListToItem((ListView)sender);
          break;
      }
    }

    /// <summary>
    /// Copies the first selected map text row into the edit fields; sub-items 1 to 3 are the PosX,
    /// PosY and PosZ columns. With no selection, the fields keep their old values.
    /// </summary>
    private void OnListSelChanged(object sender, System.EventArgs e)
    {
      ListView pList = sender as ListView;
      if(null==pList) return;

      if(pList==m_mapListTexts)
      {
        if(pList.SelectedItems.Count>0)
        {
          m_mapText.Text = pList.SelectedItems[0].Text;
          m_mapPosX.Text = pList.SelectedItems[0].SubItems[1].Text;
          m_mapPosY.Text = pList.SelectedItems[0].SubItems[2].Text;
          m_mapPosZ.Text = pList.SelectedItems[0].SubItems[3].Text;
        }
      }
    }
    
    private void OnScriptSubItemBeginEditing(object sender, ListViewEx.SubItemEventArgs e)
    {
    }

    private void OnScriptEditComboBoxDoubleClick(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Ctrl+Up and Ctrl+Down move the first selected script row by one place, Delete or numpad
    /// minus removes rows, numpad plus adds a row, and F2 starts editing column 0 of the first
    /// selected row.
    /// </summary>
    private void OnScriptKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      ListViewEx.ListViewEx pList = sender as ListViewEx.ListViewEx;
      if(null==pList) return;

      switch (e.KeyCode)
      {
        case Keys.Up:
          if(e.Control && pList.SelectedItems.Count>0)
          {
            // Example: with the row at index 2 selected, it is removed and reinserted at index 1;
            // at index 0 nothing moves, but the list is still written back.
            int index = pList.SelectedItems[0].Index;
            if(index>0)
            {
              ListViewItem pListViewItem = pList.SelectedItems[0];
                pList.Items.RemoveAt(index);
                pList.Items.Insert(index-1, pListViewItem);
            }
            // Writes the new row order back into the native script.
            ListToItem(m_listScript);
          }
          break;
        case Keys.Down:
          if(e.Control && pList.SelectedItems.Count>0)
          {
            int index = pList.SelectedItems[0].Index;
            // The last row cannot move down; for example, with 5 rows, index 4 stays in place.
            if(index<pList.Items.Count-1)
            {
              ListViewItem pListViewItem = pList.SelectedItems[0];
              pList.Items.RemoveAt(index);
              pList.Items.Insert(index+1, pListViewItem);
            }
            ListToItem(m_listScript);
          }
          break;
        case Keys.Delete:
        case Keys.Subtract:
          OnMIScriptListRemove(pList, null);
          ListToItem(m_listScript);
          break;
        case Keys.Add:
          OnMIScriptListAdd(pList, null);
          break;
        case Keys.F2:
          if(pList.SelectedItems.Count>0)
            OnScriptSubItemClicked(pList, new ListViewEx.SubItemEventArgs(pList.SelectedItems[0], 0));
          break;
      }
    } 

    /// <summary>
    /// Runs on every key release, so each keyboard change to the list reaches the native item even
    /// when OnScriptKeyDown has no case for that key.
    /// </summary>
    private void OnScriptKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      ListToItem(m_listScript);
    }

    /// <summary>
    /// Removes all selected script rows, then always calls ListToItem, even when nothing was
    /// selected.
    /// </summary>
    private void OnMIScriptListRemove(object sender, System.EventArgs e)
    {
      if(m_listScript.SelectedItems.Count>0)
      {
        for(;m_listScript.SelectedItems.Count>0;)
          m_listScript.Items.Remove(m_listScript.SelectedItems[0]);
      }
      ListToItem(m_listScript);
    }
  }
}
