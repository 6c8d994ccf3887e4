/*
 * Edits the inventory property set of the entity selected in the editor's world, using two list
 * panels: one for stacks (item, quality, amount, slot) and one for slots with their default items.
 * Create subscribes to the main form's world and selection events, and each handler calls
 * SetInventory to point the panel at an entity's gCInventory_PS or at nothing. Destroy must later
 * remove those subscriptions and free the native template id array. Data flows from the property
 * set's "Stack" and "Slot" string values into the list views. Every add, remove or default-item
 * change writes the whole list back as ';'-joined strings.
 */
namespace Genome
{
    using MWControls;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class aCFormInventory : Form
    {
        private IContainer components;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private Button m_stackRemove;
        private Button m_stackAdd;
        private ComboBox m_stackItem;
        private ListView m_stackList;
        private NumericUpDown m_stackQ;
        private NumericUpDown m_stackAmount;
        private GroupBox m_gbSlots;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader9;
        private ComboBox m_slotDefItem;
        private ListView m_slotList;
        private ComboBox m_stackSlot;
        private GroupBox m_gbStack;
        protected Crownwood.Magic.Docking.Content m_pDockingContent;
        /// <summary>
        /// The entity currently shown, or null. OnDeselectEntity compares against it so that
        /// deselecting some other entity leaves the panel as it is.
        /// </summary>
        protected unsafe eCEntity* m_pEntity;
        /// <summary>
        /// The entity's inventory property set, or null when no entity is shown or the entity has
        /// none. While it is null, both group boxes are disabled and the list/inventory sync
        /// methods return false without doing anything.
        /// </summary>
        protected unsafe gCInventory_PS* m_pInventory;
        /// <summary>
        /// Native array of item template ids that parallels the entries of the item combo last
        /// filled. It is allocated on first use in InitItemComboBox and released in Destroy.
        /// </summary>
        protected unsafe ItemTemplateIDArray* m_parrItemTemplateIDs;

        public aCFormInventory()
        {
            // Clears the docking content reference before any controls exist. Create then runs
            // last, so the lists it clears in SetInventory have already been built.
            this._Invalidate();
            this.InitializeComponent();
            this.Create();
        }

        /// <summary>
        /// Finds the managed main form through the native editor app. It returns null when there is
        /// no app object.
        /// </summary>
        private static unsafe aCFormMainApp GetMainForm()
        {
            aCEditorMainApp* pMainApp = Module1.GetEditorMainApp();
            if (pMainApp == null)
            {
                return null;
            }
            // The native app object keeps a GCHandle to the managed main form in m_hFormMainApp;
            // it is read as a 32-bit value, so this layout assumes a 32-bit process.
            GCHandle hMainForm = (GCHandle)new IntPtr(pMainApp->m_hFormMainApp);
            return (aCFormMainApp)hMainForm.Target;
        }

        public unsafe void Destroy()
        {
            // The unsubscriptions come first, so no world or selection event can reach
            // SetInventory while the native array is being freed and the form closed.
            aCFormMainApp pMainForm = GetMainForm();
            pMainForm.WorldActivateEvent -= new WorldActivatedEventHandler(this.OnWorldActivate);
            pMainForm.WorldDeactivateEvent -= new WorldDeactivatedEventHandler(this.OnWorldDeactivate);
            pMainForm.SelectEntityEvent -= new SelectEntityEventHandler(this.OnSelectEntity);
            pMainForm.UnselectEntityEvent -= new UnselectEntityEventHandler(this.OnDeselectEntity);
            pMainForm.ClearSelectionEvent -= new ClearSelectionEventHandler(this.OnClearSelection);
            // The template ID array is released with two calls, the second freeing its memory
            // through the allocator returned by GetMemoryAdmin; the null check skips both when it
            // was never allocated.
            if (this.m_parrItemTemplateIDs != null)
            {
                Module1.ItemTemplateIDArrayDestruct(this.m_parrItemTemplateIDs);
                Module1.FreeMemory(Module1.GetMemoryAdmin(), (void*)this.m_parrItemTemplateIDs);
            }
            this.Close();
            // Drops the docking content reference once the form is closed. DockContent reads back
            // null afterwards.
            this._Invalidate();
        }

        public void _Invalidate()
        {
            this.m_pDockingContent = null;
        }

        /// <summary>
        /// Builds and lays out both group boxes and wires their events. Selection changes and
        /// clicks on each list both route to the same handler, and every combo is refilled only
        /// when it drops down.
        /// </summary>
        private unsafe void InitializeComponent()
        {
            this.m_gbStack = new GroupBox();
            this.m_stackQ = new NumericUpDown();
            this.m_stackAdd = new Button();
            this.m_stackList = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.m_stackRemove = new Button();
            this.m_stackItem = new ComboBox();
            this.m_stackAmount = new NumericUpDown();
            this.m_stackSlot = new ComboBox();
            this.m_gbSlots = new GroupBox();
            this.m_slotList = new ListView();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader9 = new ColumnHeader();
            this.m_slotDefItem = new ComboBox();
            this.m_gbStack.SuspendLayout();
            this.m_stackQ.BeginInit();
            this.m_stackAmount.BeginInit();
            this.m_gbSlots.SuspendLayout();
            base.SuspendLayout();
            this.m_gbStack.Controls.Add(this.m_stackQ);
            this.m_gbStack.Controls.Add(this.m_stackAdd);
            this.m_gbStack.Controls.Add(this.m_stackList);
            this.m_gbStack.Controls.Add(this.m_stackRemove);
            this.m_gbStack.Controls.Add(this.m_stackItem);
            this.m_gbStack.Controls.Add(this.m_stackAmount);
            this.m_gbStack.Controls.Add(this.m_stackSlot);
            this.m_gbStack.Location = new Point(8, 8);
            this.m_gbStack.Name = "m_gbStack";
            this.m_gbStack.Size = new Size(0x128, 0xc0);
            this.m_gbStack.TabIndex = 1;
            this.m_gbStack.TabStop = false;
            this.m_gbStack.Text = "Stack";
            this.m_stackQ.Location = new Point(0x60, 160);
            this.m_stackQ.Name = "m_stackQ";
            this.m_stackQ.Size = new Size(40, 20);
            this.m_stackQ.TabIndex = 3;
            this.m_stackAdd.FlatStyle = FlatStyle.Flat;
            this.m_stackAdd.Location = new Point(0xf8, 160);
            this.m_stackAdd.Name = "m_stackAdd";
            this.m_stackAdd.Size = new Size(0x10, 0x10);
            this.m_stackAdd.TabIndex = 1;
            this.m_stackAdd.Text = "+";
            this.m_stackAdd.Click += new EventHandler(this.OnStackAdd);
            ColumnHeader[] columnHeaders3 = new ColumnHeader[4];
            columnHeaders3[0] = this.columnHeader1;
            columnHeaders3[1] = this.columnHeader2;
            columnHeaders3[2] = this.columnHeader3;
            columnHeaders3[3] = this.columnHeader4;
            this.m_stackList.Columns.AddRange(columnHeaders3);
            this.m_stackList.FullRowSelect = true;
            this.m_stackList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.m_stackList.Location = new Point(8, 0x10);
            this.m_stackList.Name = "m_stackList";
            this.m_stackList.Size = new Size(280, 0x88);
            this.m_stackList.TabIndex = 0;
            this.m_stackList.View = View.Details;
            this.m_stackList.Click += new EventHandler(this.OnStackListClick);
            this.m_stackList.SelectedIndexChanged += new EventHandler(this.OnStackListSelChanged);
            this.columnHeader1.Text = "Item";
            this.columnHeader1.Width = 0x4b;
            this.columnHeader2.Text = "Q";
            this.columnHeader2.Width = 0x2d;
            this.columnHeader3.Text = "Amount";
            this.columnHeader3.Width = 0x3b;
            this.columnHeader4.Text = "Slot";
            this.m_stackRemove.FlatStyle = FlatStyle.Flat;
            this.m_stackRemove.Location = new Point(0x110, 160);
            this.m_stackRemove.Name = "m_stackRemove";
            this.m_stackRemove.Size = new Size(0x10, 0x10);
            this.m_stackRemove.TabIndex = 1;
            this.m_stackRemove.Text = "-";
            this.m_stackRemove.Click += new EventHandler(this.OnStackRemove);
            this.m_stackItem.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_stackItem.DropDownWidth = 300;
            this.m_stackItem.Location = new Point(8, 160);
            this.m_stackItem.Name = "m_stackItem";
            this.m_stackItem.Size = new Size(80, 0x15);
            this.m_stackItem.TabIndex = 2;
            this.m_stackItem.DropDown += new EventHandler(this.OnStackItemDropDown);
            this.m_stackAmount.Location = new Point(0x90, 160);
            this.m_stackAmount.Name = "m_stackAmount";
            this.m_stackAmount.Size = new Size(40, 20);
            this.m_stackAmount.TabIndex = 3;
            this.m_stackAmount.Text = "1";
            this.m_stackSlot.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_stackSlot.DropDownWidth = 300;
            this.m_stackSlot.Location = new Point(0xb8, 160);
            this.m_stackSlot.Name = "m_stackSlot";
            this.m_stackSlot.Size = new Size(0x38, 0x15);
            this.m_stackSlot.TabIndex = 2;
            this.m_stackSlot.DropDown += new EventHandler(this.OnStackSlotDropDown);
            this.m_gbSlots.Controls.Add(this.m_slotList);
            this.m_gbSlots.Controls.Add(this.m_slotDefItem);
            this.m_gbSlots.Location = new Point(0x138, 8);
            this.m_gbSlots.Name = "m_gbSlots";
            this.m_gbSlots.Size = new Size(0x120, 0xc0);
            this.m_gbSlots.TabIndex = 2;
            this.m_gbSlots.TabStop = false;
            this.m_gbSlots.Text = "Slots";
            ColumnHeader[] columnHeaders = new ColumnHeader[2];
            columnHeaders[0] = this.columnHeader5;
            columnHeaders[1] = this.columnHeader9;
            this.m_slotList.Columns.AddRange(columnHeaders);
            this.m_slotList.FullRowSelect = true;
            this.m_slotList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.m_slotList.Location = new Point(8, 0x10);
            this.m_slotList.Name = "m_slotList";
            this.m_slotList.Size = new Size(0x110, 0x88);
            this.m_slotList.TabIndex = 0;
            this.m_slotList.View = View.Details;
            this.m_slotList.Click += new EventHandler(this.OnSlotListClick);
            this.m_slotList.SelectedIndexChanged += new EventHandler(this.OnSlotListSelChange);
            this.columnHeader5.Text = "Slot";
            this.columnHeader5.Width = 0x59;
            this.columnHeader9.Text = "Def. Item";
            this.columnHeader9.Width = 0x9b;
            this.m_slotDefItem.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_slotDefItem.DropDownWidth = 300;
            this.m_slotDefItem.Location = new Point(0x60, 160);
            this.m_slotDefItem.Name = "m_slotDefItem";
            this.m_slotDefItem.Size = new Size(160, 0x15);
            this.m_slotDefItem.TabIndex = 2;
            this.m_slotDefItem.DropDown += new EventHandler(this.OnSlotDefItemDropDown);
            this.m_slotDefItem.SelectionChangeCommitted += new EventHandler(this.OnSlotDefItemSelChangeCommitted);
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(0x260, 0xce);
            base.Controls.Add(this.m_gbSlots);
            base.Controls.Add(this.m_gbStack);
            this.Location = new Point(0x90, 0x88);
            this.Name = "aCFormInventory";
            this.Text = "Inventory Editor";
            this.m_gbStack.ResumeLayout(false);
            this.m_stackQ.EndInit();
            this.m_stackAmount.EndInit();
            this.m_gbSlots.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Disposes the designer container when one exists, then lets the base form release its own
        /// controls.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected unsafe void OnWorldActivate(object a_pSender, EventArgs a_pArgs)
        {
            // A world switch leaves no valid entity, so the panel is emptied and disabled.
            this.SetInventory(null);
        }

        protected unsafe void OnWorldDeactivate(object a_pSender, EventArgs a_pArgs)
        {
            this.SetInventory(null);
        }

        protected unsafe void OnSelectEntity(object a_pSender, aCSelectEntityEventArgs a_pArgs)
        {
            this.SetInventory(a_pArgs.m_pSelectedEntity);
        }

        protected unsafe void OnDeselectEntity(object a_pSender, aCSelectEntityEventArgs a_pArgs)
        {
            // Only the entity this panel shows matters. Deselecting any other entity is ignored.
            if (a_pArgs.m_pSelectedEntity == this.m_pEntity)
            {
                this.SetInventory(null);
            }
        }

        protected unsafe void OnClearSelection(object a_pSender, EventArgs a_pArgs)
        {
            this.SetInventory(null);
        }

        public unsafe Crownwood.Magic.Docking.Content DockContent
        {
            get
            {
                return this.m_pDockingContent;
            }
            set
            {
                this.m_pDockingContent = value;
            }
        }

        [return: MarshalAs(UnmanagedType.I1)]
        private bool SetDialogFromInventory()
        {
            // Slots are filled before stacks. Both return false without touching the lists when
            // there is no inventory, which is why SetInventory clears the lists itself.
            this.InventoryToSlotList();
            this.InventoryToStackList();
            return true;
        }

        [return: MarshalAs(UnmanagedType.I1)]
        private bool SetInventoryFromDialog()
        {
            // Only the stack list is written back here. Slot defaults are written directly by
            // OnSlotDefItemSelChangeCommitted.
            this.StackListToInventory();
            return true;
        }

        private void RemoveSelectedItems(ListView a_pList)
        {
            if (a_pList.SelectedItems.Count > 0)
            {
                // Always removes element 0 of the live SelectedItems collection, which shrinks
                // after each removal. Indexing by a loop counter would skip items.
                do
                {
                    a_pList.Items.Remove(a_pList.SelectedItems[0]);
                }
                while (a_pList.SelectedItems.Count > 0);
            }
        }

        [return: MarshalAs(UnmanagedType.I1)]
        private unsafe bool InventoryToSlotList()
        {
            if (this.m_pInventory == null)
            {
                return false;
            }
            // Cleared here as well as in SetInventory, so a refresh on its own does not duplicate
            // rows.
            this.m_slotList.Items.Clear();
            this.FillSlotList();
            return true;
        }

        /// <summary>
        /// Subscribes the five main-form events that Destroy removes.
        /// </summary>
        public unsafe void Create()
        {
            // Requires the editor app and main form to exist when the form is constructed, because
            // the events are added without a null check.
            aCFormMainApp pMainForm = GetMainForm();
            pMainForm.WorldActivateEvent += new WorldActivatedEventHandler(this.OnWorldActivate);
            pMainForm.WorldDeactivateEvent += new WorldDeactivatedEventHandler(this.OnWorldDeactivate);
            pMainForm.SelectEntityEvent += new SelectEntityEventHandler(this.OnSelectEntity);
            pMainForm.UnselectEntityEvent += new UnselectEntityEventHandler(this.OnDeselectEntity);
            pMainForm.ClearSelectionEvent += new ClearSelectionEventHandler(this.OnClearSelection);
            // Starts with no entity, so both groups begin empty and disabled.
            this.SetInventory(null);
        }

        /// <summary>
        /// Shows the entity's inventory; an entity without one (or none) empties and disables the
        /// panel.
        /// </summary>
        public unsafe void SetInventory(eCEntity* a_pEntity)
        {
            this.m_pEntity = a_pEntity;
            // The property set is looked up by name on each call. Passing null skips the lookup
            // and leaves the inventory null.
            this.m_pInventory = (a_pEntity == null) ? null : (gCInventory_PS*)eCPropertySetValues.GetPropertySet(a_pEntity, "gCInventory_PS");
            this.m_stackList.Items.Clear();
            this.m_slotList.Items.Clear();
            this.SetDialogFromInventory();
            this.m_gbStack.Enabled = this.m_pInventory != null;
            this.m_gbSlots.Enabled = this.m_pInventory != null;
        }

        /// <summary>
        /// One row per stack: item template, quality, amount, slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        private unsafe bool InventoryToStackList()
        {
            if (this.m_pInventory == null)
            {
                return false;
            }
            this.m_stackList.Items.Clear();
            foreach (string strStack in eCPropertySetValues.GetValues((eCEntityPropertySet*)this.m_pInventory, "Stack"))
            {
                // Appending defaults ensures at least four fields. For example, "Sword" becomes
                // "Sword;0;1;", giving quality 0, amount 1 and an empty slot, while
                // "Sword;3;2;Hand" keeps its own four fields and ignores the padding.
                string[] arrFields = (strStack + ";0;1;").Split(';');
                this.m_stackList.Items.Add(new ListViewItem(new string[] { arrFields[0], arrFields[1], arrFields[2], arrFields[3] }));
            }
            return true;
        }

        [return: MarshalAs(UnmanagedType.I1)]
        private unsafe bool StackListToInventory()
        {
            if (this.m_pInventory == null)
            {
                return false;
            }
            string[] arrStacks = new string[this.m_stackList.Items.Count];
            for (int i = 0; i < arrStacks.Length; i++)
            {
                ListViewItem pItem = this.m_stackList.Items[i];
                // Rebuilds each stack in the same item;quality;amount;slot order that
                // InventoryToStackList reads, and replaces the whole "Stack" value on every call.
                arrStacks[i] = pItem.Text + ";" + pItem.SubItems[1].Text + ";" + pItem.SubItems[2].Text + ";" + pItem.SubItems[3].Text;
            }
            eCPropertySetValues.SetValues((eCEntityPropertySet*)this.m_pInventory, "Stack", arrStacks);
            return true;
        }

        /// <summary>
        /// One row per slot with its default item, read from the inventory's "Slot" entries.
        /// </summary>
        private unsafe void FillSlotList()
        {
            // The list of entries is read once and scanned for each slot type below.
            List<string> arrSlots = eCPropertySetValues.GetValues((eCEntityPropertySet*)this.m_pInventory, "Slot");
            // The first slot type, "None", is no slot.
            for (int i = 1; i < eCPropertySetValues.s_arrSlots.Length; i++)
            {
                string strSlot = eCPropertySetValues.s_arrSlots[i];
                string strDefItem = "";
                foreach (string strEntry in arrSlots)
                {
                    // Matching on the slot name plus ';' keeps "Hand" from matching an entry for a
                    // longer name that begins with it. If several entries match, the last one
                    // wins; for example, "Hand;Sword" yields default item "Sword".
                    if (strEntry.StartsWith(strSlot + ";"))
                    {
                        strDefItem = strEntry.Substring(strSlot.Length + 1);
                    }
                }
                this.m_slotList.Items.Add(new ListViewItem(new string[] { strSlot, strDefItem }));
            }
        }

        /// <summary>
        /// Fills the combo with the world's item templates; m_parrItemTemplateIDs holds their ids
        /// in the same order. a_bNone puts an empty entry first (a slot without a default item).
        /// </summary>
        private unsafe void InitItemComboBox(ComboBox a_pComboBox, bool a_bNone)
        {
            if (this.m_parrItemTemplateIDs == null)
            {
                // Allocated once and reused across refills until Destroy frees it.
                this.m_parrItemTemplateIDs = (ItemTemplateIDArray*)Module1.@new(12);
            }
            // The array is emptied before every refill so its ids stay in step with the combo
            // entries added below.
            Module1.ItemTemplateIDArrayDestruct(this.m_parrItemTemplateIDs);
            ((int*)this.m_parrItemTemplateIDs)[1] = 0;
            ((int*)this.m_parrItemTemplateIDs)[2] = 0;
            a_pComboBox.Items.Clear();
            if (a_bNone)
            {
                // With the empty entry first, combo entry k corresponds to id k-1 in the array.
                a_pComboBox.Items.Add("");
            }
            gCWorld* pWorld = Externals.GetCurrentWorld();
            // A null world skips the loop, leaving only the optional empty entry.
            for (int i = 0; pWorld != null && i < pWorld->m_iEntityCount; i++)
            {
                eCEntity* pEntity = pWorld->GetEntityAt(i);
                if (eCPropertySetValues.GetPropertySet(pEntity, "gCItem_PS") != null)
                {
                    a_pComboBox.Items.Add(new string(Module1.GetText(&pEntity->m_strName)));
                    // Stores the entity pointer, cast to int, as the id, in the same order as the
                    // name just added to the combo.
                    gCWorld.Append((int*)this.m_parrItemTemplateIDs, (int)pEntity);
                }
            }
        }

        private void InitSlotComboBox(ComboBox a_pComboBox)
        {
            a_pComboBox.Items.Clear();
            a_pComboBox.Items.AddRange(eCPropertySetValues.s_arrSlots);
        }

        /// <summary>
        /// Adds a stack of the chosen item; without a chosen item nothing is added.
        /// </summary>
        private void OnStackAdd(object sender, EventArgs e)
        {
            // The row's item column comes from the combo text. The slot text may still be empty
            // when no slot has been chosen.
            if (this.m_stackItem.SelectedIndex < 0)
            {
                return;
            }
            this.m_stackList.Items.Add(new ListViewItem(new string[] { this.m_stackItem.Text, this.m_stackQ.Value.ToString(), this.m_stackAmount.Value.ToString(), this.m_stackSlot.Text }));
            // Writes the full list back immediately, so the property set always matches the list
            // view.
            this.SetInventoryFromDialog();
        }

        private void OnStackRemove(object sender, EventArgs e)
        {
            this.RemoveSelectedItems(this.m_stackList);
            // With nothing selected, nothing is removed, but the unchanged list is still written
            // back.
            this.SetInventoryFromDialog();
        }

        /// <summary>
        /// Shows the selected stack in the edit controls below the list.
        /// </summary>
        private void OnStackListSelChanged(object sender, EventArgs e)
        {
            if (this.m_stackList.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem pItem = this.m_stackList.SelectedItems[0];
            // The combo is refilled before the lookup so the row's item name can be found. IndexOf
            // returns -1 for an unknown name, which leaves the combo without a selection.
            this.InitItemComboBox(this.m_stackItem, false);
            this.m_stackItem.SelectedIndex = this.m_stackItem.Items.IndexOf(pItem.Text);
            // Both quality and amount must parse as decimals and fall within the control's Minimum
            // and Maximum. Since InitializeComponent sets no range, the defaults of 0 to 100
            // apply, and a value outside that range throws.
            this.m_stackQ.Value = decimal.Parse(pItem.SubItems[1].Text);
            this.m_stackAmount.Value = decimal.Parse(pItem.SubItems[2].Text);
            this.InitSlotComboBox(this.m_stackSlot);
            this.m_stackSlot.SelectedIndex = this.m_stackSlot.Items.IndexOf(pItem.SubItems[3].Text);
        }

        private void OnSlotListSelChange(object sender, EventArgs e)
        {
            if (this.m_slotList.SelectedItems.Count == 0)
            {
                return;
            }
            this.InitItemComboBox(this.m_slotDefItem, true);
            // An empty default item matches the leading empty entry, so a slot without a default
            // shows that blank choice.
            this.m_slotDefItem.SelectedIndex = this.m_slotDefItem.Items.IndexOf(this.m_slotList.SelectedItems[0].SubItems[1].Text);
        }

        /// <summary>
        /// The chosen default item becomes the selected slot's default item in the inventory.
        /// </summary>
        private unsafe void OnSlotDefItemSelChangeCommitted(object sender, EventArgs e)
        {
            if (this.m_pInventory == null || this.m_slotList.SelectedItems.Count == 0)
            {
                return;
            }
            // Updates the row before rebuilding, so the new choice is included in the entries
            // written below.
            this.m_slotList.SelectedItems[0].SubItems[1].Text = this.m_slotDefItem.Text;
            List<string> arrSlots = new List<string>();
            foreach (ListViewItem pItem in this.m_slotList.Items)
            {
                // Slots whose default item is empty are left out. Choosing the blank entry
                // therefore removes that slot's entry from the inventory.
                if (pItem.SubItems[1].Text != "")
                {
                    arrSlots.Add(pItem.Text + ";" + pItem.SubItems[1].Text);
                }
            }
            eCPropertySetValues.SetValues((eCEntityPropertySet*)this.m_pInventory, "Slot", arrSlots);
        }

        private void OnStackListClick(object sender, EventArgs e)
        {
            // A click re-runs the selection handler, so clicking the already selected row reloads
            // the edit controls.
            this.OnStackListSelChanged(sender, e);
        }

        private void OnSlotListClick(object sender, EventArgs e)
        {
            this.OnSlotListSelChange(sender, e);
        }

        private void OnStackItemDropDown(object sender, EventArgs e)
        {
            // Refilling on every drop-down picks up item templates added to the world since the
            // last fill.
            this.InitItemComboBox(sender as ComboBox, false);
        }

        private void OnSlotDefItemDropDown(object sender, EventArgs e)
        {
            this.InitItemComboBox(sender as ComboBox, true);
        }

        private void OnStackSlotDropDown(object sender, EventArgs e)
        {
            // Slot choices come from the full slot type list, including the first entry that
            // FillSlotList skips.
            this.InitSlotComboBox(sender as ComboBox);
        }
    }
}
