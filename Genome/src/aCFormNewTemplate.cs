/*
 * Builds a template entity in the editor's world from a dialog. The user enters a template name
 * and an insert type in the bottom panel, then picks a tab that decides which property sets the
 * template gets. The create button switches on the selected tab index to one Create method. Each
 * Create method calls CreateTemplate, adds its property sets through Module1 and closes the form.
 * The constructor fills the insert-type list by querying the main application's current render
 * window, which GetFormMainApp reaches, and the "..." buttons fill the read-only file boxes
 * through an open-file dialog.
 */
namespace Genome
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Crownwood.Magic.Docking;
    
    
    /// <summary>
    ///A form to create a new template
    ///</summary>
    public partial class aCFormNewTemplate : Form
    {
        
        /// <summary>
        /// Docking content hosting this form, set from outside through DockContent and cleared
        /// again by _Invalidate.
        /// </summary>
        private Content m_pDockingContent;
        
        private TabPage m_pTabPageEmpty;
        
        private Label m_pLabelEmptyText;
        
        private CheckedListBox m_pCheckedListBoxLabel;
        
        private CheckedListBox m_pCheckedListBoxNavigation;
        
        private Label m_pLabelTemplateName;
        
        private TextBox m_pTextBoxTemplateName;
        
        private Label m_pLabelInsertType;
        
        private ComboBox m_pComboBoxInsertTypes;
        
        private TabControl m_pTabControlComponents;
        
        private Panel m_pPanelButtonDown;
        
        private Button m_pButtonCreateNewTemplate;
        
        private Button m_pButtonCancelTemplateCreation;
        
        private TabPage m_pTabPageMesh;
        
        private TabPage m_pTabPageNavigation;
        
        private TabPage m_pTabPageAnimation;
        
        private TabPage m_pTabPageLabels;
        
        private Label m_pLabelMeshName;
        
        private TextBox m_pTextBoxMeshName;
        
        private Button m_pButtonMeshNameDialog;
        
        private Label m_pLabelAnimationActor;
        
        private Button m_pButtonAnimationActorDialog;
        
        private TextBox m_pTextBoxAnimationActor;
        
        private Button m_pButtonAnimationMotionDialog;
        
        private TextBox m_pTextBoxAnimationPrimaryMotion;
        
        /// <summary>
        /// Caption of the primary motion box on the Animation tab.
        /// </summary>
        private Label label1;
        
        private Container components = null;
        
        public aCFormNewTemplate() : 
                base()
        {
            // _Invalidate runs before the controls exist. Create must run after
            // InitializeComponent, because it fills the combo box that InitializeComponent
            // constructs.
            _Invalidate();
            InitializeComponent();
            // Create the dialog
            Create();
        }
        
        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal; the base call handles the child
            // controls.
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// The tab pages are added in the order Mesh, Labels, Navigation, Animation, Empty. That
        /// order, not the pages' TabIndex values, gives the SelectedIndex values the create
        /// button's switch depends on.
        /// </summary>
        private void InitializeComponent()
        {
            m_pTabControlComponents = new TabControl();
            m_pTabPageMesh = new TabPage();
            m_pButtonMeshNameDialog = new Button();
            m_pTextBoxMeshName = new TextBox();
            m_pLabelMeshName = new Label();
            m_pTabPageAnimation = new TabPage();
            m_pButtonAnimationMotionDialog = new Button();
            m_pTextBoxAnimationPrimaryMotion = new TextBox();
            label1 = new Label();
            m_pButtonAnimationActorDialog = new Button();
            m_pTextBoxAnimationActor = new TextBox();
            m_pLabelAnimationActor = new Label();
            m_pTabPageNavigation = new TabPage();
            m_pCheckedListBoxNavigation = new CheckedListBox();
            m_pTabPageLabels = new TabPage();
            m_pCheckedListBoxLabel = new CheckedListBox();
            m_pPanelButtonDown = new Panel();
            m_pComboBoxInsertTypes = new ComboBox();
            m_pLabelInsertType = new Label();
            m_pTextBoxTemplateName = new TextBox();
            m_pLabelTemplateName = new Label();
            m_pButtonCancelTemplateCreation = new Button();
            m_pButtonCreateNewTemplate = new Button();
            m_pTabPageEmpty = new TabPage();
            m_pLabelEmptyText = new Label();
            m_pTabControlComponents.SuspendLayout();
            m_pTabPageMesh.SuspendLayout();
            m_pTabPageAnimation.SuspendLayout();
            m_pTabPageNavigation.SuspendLayout();
            m_pTabPageLabels.SuspendLayout();
            m_pPanelButtonDown.SuspendLayout();
            m_pTabPageEmpty.SuspendLayout();
            SuspendLayout();
            // 
            // m_pTabControlComponents
            // 
            m_pTabControlComponents.Appearance = TabAppearance.FlatButtons;
            m_pTabControlComponents.Controls.Add(m_pTabPageMesh);
            m_pTabControlComponents.Controls.Add(m_pTabPageLabels);
            m_pTabControlComponents.Controls.Add(m_pTabPageNavigation);
            m_pTabControlComponents.Controls.Add(m_pTabPageAnimation);
            m_pTabControlComponents.Controls.Add(m_pTabPageEmpty);
            m_pTabControlComponents.Dock = DockStyle.Fill;
            m_pTabControlComponents.Location = new System.Drawing.Point(0, 0);
            m_pTabControlComponents.Name = "m_pTabControlComponents";
            m_pTabControlComponents.SelectedIndex = 0;
            m_pTabControlComponents.Size = new System.Drawing.Size(512, 334);
            m_pTabControlComponents.TabIndex = 0;
            // 
            // m_pTabPageMesh
            // 
            m_pTabPageMesh.Controls.Add(m_pButtonMeshNameDialog);
            m_pTabPageMesh.Controls.Add(m_pTextBoxMeshName);
            m_pTabPageMesh.Controls.Add(m_pLabelMeshName);
            m_pTabPageMesh.Location = new System.Drawing.Point(4, 25);
            m_pTabPageMesh.Name = "m_pTabPageMesh";
            m_pTabPageMesh.Size = new System.Drawing.Size(504, 305);
            m_pTabPageMesh.TabIndex = 0;
            m_pTabPageMesh.Text = "Mesh";
            // 
            // m_pButtonMeshNameDialog
            // 
            m_pButtonMeshNameDialog.FlatStyle = FlatStyle.Flat;
            m_pButtonMeshNameDialog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_pButtonMeshNameDialog.Location = new System.Drawing.Point(328, 14);
            m_pButtonMeshNameDialog.Name = "m_pButtonMeshNameDialog";
            m_pButtonMeshNameDialog.Size = new System.Drawing.Size(40, 20);
            m_pButtonMeshNameDialog.TabIndex = 2;
            m_pButtonMeshNameDialog.Text = "...";
            m_pButtonMeshNameDialog.Click += new System.EventHandler(this.m_pButtonMeshNameDialog_Click);
            // 
            // m_pTextBoxMeshName
            // 
            m_pTextBoxMeshName.BorderStyle = BorderStyle.FixedSingle;
            m_pTextBoxMeshName.Location = new System.Drawing.Point(88, 14);
            m_pTextBoxMeshName.Name = "m_pTextBoxMeshName";
            m_pTextBoxMeshName.ReadOnly = true;
            m_pTextBoxMeshName.Size = new System.Drawing.Size(240, 20);
            m_pTextBoxMeshName.TabIndex = 1;
            m_pTextBoxMeshName.Text = "";
            // 
            // m_pLabelMeshName
            // 
            m_pLabelMeshName.AutoSize = true;
            m_pLabelMeshName.Location = new System.Drawing.Point(16, 16);
            m_pLabelMeshName.Name = "m_pLabelMeshName";
            m_pLabelMeshName.Size = new System.Drawing.Size(63, 16);
            m_pLabelMeshName.TabIndex = 0;
            m_pLabelMeshName.Text = "Meshname:";
            // 
            // m_pTabPageAnimation
            // 
            m_pTabPageAnimation.Controls.Add(m_pButtonAnimationMotionDialog);
            m_pTabPageAnimation.Controls.Add(m_pTextBoxAnimationPrimaryMotion);
            m_pTabPageAnimation.Controls.Add(label1);
            m_pTabPageAnimation.Controls.Add(m_pButtonAnimationActorDialog);
            m_pTabPageAnimation.Controls.Add(m_pTextBoxAnimationActor);
            m_pTabPageAnimation.Controls.Add(m_pLabelAnimationActor);
            m_pTabPageAnimation.Location = new System.Drawing.Point(4, 25);
            m_pTabPageAnimation.Name = "m_pTabPageAnimation";
            m_pTabPageAnimation.Size = new System.Drawing.Size(504, 305);
            m_pTabPageAnimation.TabIndex = 2;
            m_pTabPageAnimation.Text = "Animation";
            // 
            // m_pButtonAnimationMotionDialog
            // 
            m_pButtonAnimationMotionDialog.FlatStyle = FlatStyle.Flat;
            m_pButtonAnimationMotionDialog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_pButtonAnimationMotionDialog.Location = new System.Drawing.Point(352, 64);
            m_pButtonAnimationMotionDialog.Name = "m_pButtonAnimationMotionDialog";
            m_pButtonAnimationMotionDialog.Size = new System.Drawing.Size(40, 20);
            m_pButtonAnimationMotionDialog.TabIndex = 8;
            m_pButtonAnimationMotionDialog.Text = "...";
            m_pButtonAnimationMotionDialog.Click += new System.EventHandler(this.m_pButtonAnimationMotionDialog_Click);
            // 
            // m_pTextBoxAnimationPrimaryMotion
            // 
            m_pTextBoxAnimationPrimaryMotion.BorderStyle = BorderStyle.FixedSingle;
            m_pTextBoxAnimationPrimaryMotion.Location = new System.Drawing.Point(112, 64);
            m_pTextBoxAnimationPrimaryMotion.Name = "m_pTextBoxAnimationPrimaryMotion";
            m_pTextBoxAnimationPrimaryMotion.ReadOnly = true;
            m_pTextBoxAnimationPrimaryMotion.Size = new System.Drawing.Size(240, 20);
            m_pTextBoxAnimationPrimaryMotion.TabIndex = 7;
            m_pTextBoxAnimationPrimaryMotion.Text = "";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(16, 64);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(83, 16);
            label1.TabIndex = 6;
            label1.Text = "Primary Motion:";
            // 
            // m_pButtonAnimationActorDialog
            // 
            m_pButtonAnimationActorDialog.FlatStyle = FlatStyle.Flat;
            m_pButtonAnimationActorDialog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_pButtonAnimationActorDialog.Location = new System.Drawing.Point(352, 24);
            m_pButtonAnimationActorDialog.Name = "m_pButtonAnimationActorDialog";
            m_pButtonAnimationActorDialog.Size = new System.Drawing.Size(40, 20);
            m_pButtonAnimationActorDialog.TabIndex = 5;
            m_pButtonAnimationActorDialog.Text = "...";
            m_pButtonAnimationActorDialog.Click += new System.EventHandler(this.m_pButtonAnimationActorDialog_Click);
            // 
            // m_pTextBoxAnimationActor
            // 
            m_pTextBoxAnimationActor.BorderStyle = BorderStyle.FixedSingle;
            m_pTextBoxAnimationActor.Location = new System.Drawing.Point(112, 24);
            m_pTextBoxAnimationActor.Name = "m_pTextBoxAnimationActor";
            m_pTextBoxAnimationActor.ReadOnly = true;
            m_pTextBoxAnimationActor.Size = new System.Drawing.Size(240, 20);
            m_pTextBoxAnimationActor.TabIndex = 4;
            m_pTextBoxAnimationActor.Text = "";
            // 
            // m_pLabelAnimationActor
            // 
            m_pLabelAnimationActor.AutoSize = true;
            m_pLabelAnimationActor.Location = new System.Drawing.Point(16, 24);
            m_pLabelAnimationActor.Name = "m_pLabelAnimationActor";
            m_pLabelAnimationActor.Size = new System.Drawing.Size(34, 16);
            m_pLabelAnimationActor.TabIndex = 3;
            m_pLabelAnimationActor.Text = "Actor:";
            // 
            // m_pTabPageNavigation
            // 
            m_pTabPageNavigation.Controls.Add(m_pCheckedListBoxNavigation);
            m_pTabPageNavigation.Location = new System.Drawing.Point(4, 25);
            m_pTabPageNavigation.Name = "m_pTabPageNavigation";
            m_pTabPageNavigation.Size = new System.Drawing.Size(504, 305);
            m_pTabPageNavigation.TabIndex = 1;
            m_pTabPageNavigation.Text = "Navigation";
            // 
            // m_pCheckedListBoxNavigation
            // 
            m_pCheckedListBoxNavigation.BackColor = System.Drawing.SystemColors.Control;
            m_pCheckedListBoxNavigation.CheckOnClick = true;
            m_pCheckedListBoxNavigation.Items.AddRange(new object[] {
                    "CollisionCircle",
                    "Dynamic CollisionCircle",
                    "Path",
                    "Nav Zone",
                    "Neg Zone",
                    "PrefPath"});
            m_pCheckedListBoxNavigation.Location = new System.Drawing.Point(8, 8);
            m_pCheckedListBoxNavigation.Name = "m_pCheckedListBoxNavigation";
            m_pCheckedListBoxNavigation.Size = new System.Drawing.Size(232, 199);
            m_pCheckedListBoxNavigation.TabIndex = 1;
            m_pCheckedListBoxNavigation.ThreeDCheckBoxes = true;
            // 
            // m_pTabPageLabels
            // 
            m_pTabPageLabels.Controls.Add(m_pCheckedListBoxLabel);
            m_pTabPageLabels.Location = new System.Drawing.Point(4, 25);
            m_pTabPageLabels.Name = "m_pTabPageLabels";
            m_pTabPageLabels.Size = new System.Drawing.Size(504, 305);
            m_pTabPageLabels.TabIndex = 3;
            m_pTabPageLabels.Text = "Labels";
            // 
            // m_pCheckedListBoxLabel
            // 
            m_pCheckedListBoxLabel.BackColor = System.Drawing.SystemColors.Control;
            m_pCheckedListBoxLabel.CheckOnClick = true;
            m_pCheckedListBoxLabel.Items.AddRange(new object[] {
                    "FreePoint",
                    "Label",
                    "PlayerStart",
                    "Spawnpoint"});
            m_pCheckedListBoxLabel.Location = new System.Drawing.Point(0, 0);
            m_pCheckedListBoxLabel.Name = "m_pCheckedListBoxLabel";
            m_pCheckedListBoxLabel.Size = new System.Drawing.Size(208, 184);
            m_pCheckedListBoxLabel.TabIndex = 2;
            m_pCheckedListBoxLabel.ThreeDCheckBoxes = true;
            // 
            // m_pPanelButtonDown
            // 
            m_pPanelButtonDown.Controls.Add(m_pComboBoxInsertTypes);
            m_pPanelButtonDown.Controls.Add(m_pLabelInsertType);
            m_pPanelButtonDown.Controls.Add(m_pTextBoxTemplateName);
            m_pPanelButtonDown.Controls.Add(m_pLabelTemplateName);
            m_pPanelButtonDown.Controls.Add(m_pButtonCancelTemplateCreation);
            m_pPanelButtonDown.Controls.Add(m_pButtonCreateNewTemplate);
            m_pPanelButtonDown.Dock = DockStyle.Bottom;
            m_pPanelButtonDown.Location = new System.Drawing.Point(0, 246);
            m_pPanelButtonDown.Name = "m_pPanelButtonDown";
            m_pPanelButtonDown.Size = new System.Drawing.Size(512, 88);
            m_pPanelButtonDown.TabIndex = 2;
            // 
            // m_pComboBoxInsertTypes
            // 
            m_pComboBoxInsertTypes.DropDownStyle = ComboBoxStyle.DropDownList;
            m_pComboBoxInsertTypes.Location = new System.Drawing.Point(128, 48);
            m_pComboBoxInsertTypes.Name = "m_pComboBoxInsertTypes";
            m_pComboBoxInsertTypes.Size = new System.Drawing.Size(184, 21);
            m_pComboBoxInsertTypes.TabIndex = 5;
            // 
            // m_pLabelInsertType
            // 
            m_pLabelInsertType.Location = new System.Drawing.Point(8, 48);
            m_pLabelInsertType.Name = "m_pLabelInsertType";
            m_pLabelInsertType.Size = new System.Drawing.Size(104, 16);
            m_pLabelInsertType.TabIndex = 4;
            m_pLabelInsertType.Text = "InsertType:";
            // 
            // m_pTextBoxTemplateName
            // 
            m_pTextBoxTemplateName.Location = new System.Drawing.Point(128, 16);
            m_pTextBoxTemplateName.Name = "m_pTextBoxTemplateName";
            m_pTextBoxTemplateName.Size = new System.Drawing.Size(184, 20);
            m_pTextBoxTemplateName.TabIndex = 3;
            m_pTextBoxTemplateName.Text = "";
            // 
            // m_pLabelTemplateName
            // 
            m_pLabelTemplateName.Location = new System.Drawing.Point(8, 24);
            m_pLabelTemplateName.Name = "m_pLabelTemplateName";
            m_pLabelTemplateName.Size = new System.Drawing.Size(104, 16);
            m_pLabelTemplateName.TabIndex = 2;
            m_pLabelTemplateName.Text = "Name of template:";
            // 
            // m_pButtonCancelTemplateCreation
            // 
            m_pButtonCancelTemplateCreation.FlatStyle = FlatStyle.Flat;
            m_pButtonCancelTemplateCreation.Location = new System.Drawing.Point(344, 48);
            m_pButtonCancelTemplateCreation.Name = "m_pButtonCancelTemplateCreation";
            m_pButtonCancelTemplateCreation.Size = new System.Drawing.Size(152, 32);
            m_pButtonCancelTemplateCreation.TabIndex = 1;
            m_pButtonCancelTemplateCreation.Text = "&Cancel template";
            m_pButtonCancelTemplateCreation.Click += new System.EventHandler(this.m_pButtonCancelTemplateCreation_Click);
            // 
            // m_pButtonCreateNewTemplate
            // 
            m_pButtonCreateNewTemplate.FlatStyle = FlatStyle.Flat;
            m_pButtonCreateNewTemplate.Location = new System.Drawing.Point(344, 8);
            m_pButtonCreateNewTemplate.Name = "m_pButtonCreateNewTemplate";
            m_pButtonCreateNewTemplate.Size = new System.Drawing.Size(152, 32);
            m_pButtonCreateNewTemplate.TabIndex = 0;
            m_pButtonCreateNewTemplate.Text = "Create &new template";
            m_pButtonCreateNewTemplate.Click += new System.EventHandler(this.m_pButtonCreateNewTemplate_Click);
            // 
            // m_pTabPageEmpty
            // 
            m_pTabPageEmpty.Controls.Add(m_pLabelEmptyText);
            m_pTabPageEmpty.Location = new System.Drawing.Point(4, 25);
            m_pTabPageEmpty.Name = "m_pTabPageEmpty";
            m_pTabPageEmpty.Size = new System.Drawing.Size(504, 305);
            m_pTabPageEmpty.TabIndex = 4;
            m_pTabPageEmpty.Text = "Empty";
            // 
            // m_pLabelEmptyText
            // 
            m_pLabelEmptyText.Location = new System.Drawing.Point(120, 80);
            m_pLabelEmptyText.Name = "m_pLabelEmptyText";
            m_pLabelEmptyText.Size = new System.Drawing.Size(248, 24);
            m_pLabelEmptyText.TabIndex = 0;
            m_pLabelEmptyText.Text = "Create empty entity without propertysets";
            m_pLabelEmptyText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // aCFormNewTemplate
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(512, 334);
            Controls.Add(m_pPanelButtonDown);
            Controls.Add(m_pTabControlComponents);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "aCFormNewTemplate";
            ShowInTaskbar = false;
            Text = "Create a new template";
            m_pTabControlComponents.ResumeLayout(false);
            m_pTabPageMesh.ResumeLayout(false);
            m_pTabPageAnimation.ResumeLayout(false);
            m_pTabPageNavigation.ResumeLayout(false);
            m_pTabPageLabels.ResumeLayout(false);
            m_pPanelButtonDown.ResumeLayout(false);
            m_pTabPageEmpty.ResumeLayout(false);
            ResumeLayout(false);
        }
        
        public virtual void Destroy()
        {
        }
        
        private static unsafe aCFormMainApp GetFormMainApp()
        {
            // When no native editor main app exists, this yields null instead of a form.
            aCEditorMainApp* pEditorMainApp = Module1.GetEditorMainApp();
            if (pEditorMainApp == null)
            {
                return null;
            }
            // The stored value is a GCHandle to the managed main form, turned back into its object
            // here. m_hFormMainApp holds only its lower 32 bits.
            IntPtr hFormMainApp = new IntPtr(pEditorMainApp->m_hFormMainApp);
            return (aCFormMainApp)GCHandle.FromIntPtr(hFormMainApp).Target;
        }
        
        /// <summary>
        ///Shows and releases the cursor of the current render window and fills the list of
        ///insert types.
        ///</summary>
        public unsafe bool Create()
        {
            // Shows the current render window's cursor and lifts its clipping so the mouse can
            // reach this dialog.
            GetFormMainApp().FormViewAdmin.CurrentRenderWindow.ViewMode.ShowCursor();
            GetFormMainApp().FormViewAdmin.CurrentRenderWindow.ViewMode.UnclipCursor();
            m_pComboBoxInsertTypes.Items.Clear();
            // Queries insert classes for type numbers 0 to 10. A type without an insert class is
            // left out. Each class that is found adds the text of the bCString at byte offset 4
            // inside it.
            for (int iCurrentInsertType = 0; iCurrentInsertType < 11; ++iCurrentInsertType)
            {
                aCInsertType* pInsertType;
                pInsertType = GetFormMainApp().FormViewAdmin.CurrentRenderWindow.DefaultInsertMode.GetInsertClassFromType((ushort)iCurrentInsertType);
                if (pInsertType != null)
                {
                    m_pComboBoxInsertTypes.Items.Add(new string(Module1.GetStringText((bCString*)((byte*)pInsertType + 4))));
                }
            }
            // Setting index 0 needs at least one item; on an empty list WinForms throws
            // ArgumentOutOfRangeException.
            m_pComboBoxInsertTypes.SelectedIndex = 0;
            return true;
        }
        
        public void _Invalidate()
        {
            m_pDockingContent = null;
        }
        
        public Content DockContent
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
        ///This method handles click events on the create-new-template button.
        ///</summary>
        public void m_pButtonCreateNewTemplate_Click(object sender, EventArgs e)
        {
            // Cases follow the tab order: 0 Mesh, 1 Labels, 2 Navigation, 3 Animation, 4 Empty.
            // Any other index does nothing and leaves the dialog open.
            switch (m_pTabControlComponents.SelectedIndex)
            {
                case 0:
                    CreateMesh();
                    break;
                case 1:
                    CreateLabel();
                    break;
                case 2:
                    CreateNavigation();
                    break;
                case 3:
                    CreateAnimation();
                    break;
                case 4:
                    CreateEmpty();
                    break;
            }
        }
        
        /// <summary>
        ///A template entity with the given name and the chosen insert type (the combo lists the
        ///insert types in order) in the world, without property sets yet.
        ///</summary>
        private unsafe eCEntity* CreateTemplate()
        {
            eCEntity* pTemplate = Module1.CreateEntity(m_pTextBoxTemplateName.Text, Module1.EntityType_Template);
            // The combo's selected position is stored directly as the insert type, so position 2
            // gives m_enuInsertType 2.
            pTemplate->m_enuInsertType = m_pComboBoxInsertTypes.SelectedIndex;
            return pTemplate;
        }
        
        private unsafe void CreateMesh()
        {
            // The mesh name goes in as shown; if nothing was picked, the box is still empty.
            Module1.AddPropertySet(CreateTemplate(), "eCMesh_PS", "MeshFile", m_pTextBoxMeshName.Text);
            Close();
        }
        
        /// <summary>
        ///One property set for each checked label kind.
        ///</summary>
        private unsafe void CreateLabel()
        {
            eCEntity* pTemplate = CreateTemplate();
            // For example, checking "PlayerStart" adds "gCPlayerStart_PS". With nothing checked,
            // the template is still created, with no property sets.
            foreach (string strKind in m_pCheckedListBoxLabel.CheckedItems)
            {
                Module1.AddPropertySet(pTemplate, "gC" + strKind.Replace(" ", "") + "_PS");
            }
            Close();
        }
        
        /// <summary>
        ///One property set for each checked navigation kind.
        ///</summary>
        private unsafe void CreateNavigation()
        {
            eCEntity* pTemplate = CreateTemplate();
            foreach (string strKind in m_pCheckedListBoxNavigation.CheckedItems)
            {
                // Spaces are stripped first, so "Dynamic CollisionCircle" becomes
                // "gCDynamicCollisionCircle_PS" and "Nav Zone" becomes "gCNavZone_PS".
                Module1.AddPropertySet(pTemplate, "gC" + strKind.Replace(" ", "") + "_PS");
            }
            Close();
        }
        
        private unsafe void CreateAnimation()
        {
            // Adds one eCAnimation_PS carrying both the Actor and PrimaryMotion values, each the
            // picked file name or empty.
            Module1.AddPropertySet(CreateTemplate(), "eCAnimation_PS", "Actor", m_pTextBoxAnimationActor.Text, "PrimaryMotion", m_pTextBoxAnimationPrimaryMotion.Text);
            Close();
        }
        
        private unsafe void CreateEmpty()
        {
            // The returned pointer is not needed here; the template gets only its name and insert
            // type.
            CreateTemplate();
            Close();
        }
        
        /// <summary>
        ///The name of a file the user picks, or the old text if none is picked.
        ///</summary>
        private string PickFileName(string a_strTitle, string a_strOld)
        {
            OpenFileDialog pDialog = new OpenFileDialog();
            pDialog.Title = a_strTitle;
            pDialog.Filter = "All files (*.*)|*.*";
            // Only the file name part is kept, so a file picked in any folder yields something
            // like "hero.xact" without its directory. Cancelling the dialog returns a_strOld
            // unchanged.
            string strName = pDialog.ShowDialog(this) == DialogResult.OK ? System.IO.Path.GetFileName(pDialog.FileName) : a_strOld;
            pDialog.Dispose();
            return strName;
        }
        
        private void m_pButtonMeshNameDialog_Click(object sender, EventArgs e)
        {
            // The text box is read-only, so this button is the only way to set the mesh name.
            m_pTextBoxMeshName.Text = PickFileName("Mesh", m_pTextBoxMeshName.Text);
        }
        
        private void m_pButtonAnimationMotionDialog_Click(object sender, EventArgs e)
        {
            // Same pattern as the mesh button, filling the primary motion box.
            m_pTextBoxAnimationPrimaryMotion.Text = PickFileName("Primary Motion", m_pTextBoxAnimationPrimaryMotion.Text);
        }
        
        private void m_pButtonAnimationActorDialog_Click(object sender, EventArgs e)
        {
            // Same pattern again, filling the actor box.
            m_pTextBoxAnimationActor.Text = PickFileName("Actor", m_pTextBoxAnimationActor.Text);
        }
        
        public void m_pButtonCancelTemplateCreation_Click(object sender, EventArgs e)
        {
            // Closes the dialog without creating any entity.
            Close();
        }
    }
}
