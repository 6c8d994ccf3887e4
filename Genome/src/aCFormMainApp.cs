/*
 * The editor's main window drives the engine's world and fans its changes out to tool windows
 * through events. OpenWorld, CloseWorld, DoSelectEntity, DoClearSelection and DoDeleteEntity
 * change engine state or the selection and raise the matching events, so tool windows follow
 * without calling each other. The selection is a list of entity pointers kept here. Most tool
 * windows are made on first use and then kept, hidden rather than closed. The startup order is the
 * constructor, then Create once the native app holds the form. The shutdown order is Destroy,
 * which closes the world and frees the native project explorer and group manager, then
 * DisposeForm.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Genome
{
	/// <summary>
	/// The event signatures raised by the main window; Select, Unselect and SelectDummy share
	/// aCSelectEntityEventArgs, which carries the entity and, for the first two, the
	/// multi-selection flag.
	/// </summary>
	public delegate void WorldActivatedEventHandler(object a_pSender, EventArgs a_pArgs);
	public delegate void WorldDeactivatedEventHandler(object a_pSender, EventArgs a_pArgs);
	public delegate void SelectEntityEventHandler(object a_pSender, aCSelectEntityEventArgs a_pArgs);
	public delegate void UnselectEntityEventHandler(object a_pSender, aCSelectEntityEventArgs a_pArgs);
	public delegate void SelectDummyEntityEventHandler(object a_pSender, aCSelectEntityEventArgs a_pArgs);
	public delegate void ClearSelectionEventHandler(object a_pSender, EventArgs a_pArgs);
	public delegate void DeleteEntityEventHandler(object a_pSender, aCDeleteEntityEventArgs a_pArgs);
	public delegate void ActiveSectorChangedEventHandler(object a_pSender, aCActiveSectorChangedEventArgs a_pArgs);
	public delegate void PickingCompletedEventHandler(object a_pSender, aCPickingCompletedEventArgs a_pArgs);

	/// <summary>
	/// The editor's main window: opens, saves and closes the world through the engine and tells the
	/// tool windows about it through its events.
	/// </summary>
	public class aCFormMainApp : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu m_mainMenu;
		private System.Windows.Forms.MenuItem m_miFile;
		private System.Windows.Forms.MenuItem m_miOpenWorld;
		private System.Windows.Forms.MenuItem m_miSaveWorld;
		private System.Windows.Forms.MenuItem m_miCloseWorld;
		private System.Windows.Forms.MenuItem m_miEdit;
		private System.Windows.Forms.MenuItem m_miSelectEntity;
		private System.Windows.Forms.MenuItem m_miSelectTemplate;
		private System.Windows.Forms.MenuItem m_miNewTemplate;
		private System.Windows.Forms.MenuItem m_miSelectByEntityType;
		private System.Windows.Forms.MenuItem m_miSelectInRange;
		private System.Windows.Forms.MenuItem m_miGroupSelection;
		private System.Windows.Forms.MenuItem m_miSelectGroup;
		private System.Windows.Forms.MenuItem m_miView;
		private System.Windows.Forms.MenuItem m_miEntityList;
		private System.Windows.Forms.MenuItem m_miPropertySets;
		private System.Windows.Forms.MenuItem m_miPropertySetEditor;
		private System.Windows.Forms.MenuItem m_miShapeInspector;
		private System.Windows.Forms.MenuItem m_miItemEditor;
		private System.Windows.Forms.MenuItem m_miInfoList;
		private System.Windows.Forms.MenuItem m_miInfoEditor;
		private System.Windows.Forms.MenuItem m_miQuestList;
		private System.Windows.Forms.MenuItem m_miQuest;
		private System.Windows.Forms.MenuItem m_miNPCEditor;
		private System.Windows.Forms.MenuItem m_miInventoryEditor;
		private System.Windows.Forms.MenuItem m_miPhysicsAdmin;
		private System.Windows.Forms.MenuItem m_miWorld;
		private System.Windows.Forms.MenuItem m_miNewSectorFolder;
		private System.Windows.Forms.MenuItem m_miNewSoundSample;
		private System.Windows.Forms.MenuItem m_miMode;
		private System.Windows.Forms.MenuItem m_miModeDefault;
		private System.Windows.Forms.MenuItem m_miModeCircle;
		private System.Windows.Forms.MenuItem m_miModeDynamicCircle;
		private System.Windows.Forms.MenuItem m_miModeShape;
		private System.Windows.Forms.MenuItem m_miStringTable;
		private System.Windows.Forms.MenuItem m_miShaderMaterialEditor;
		private System.Windows.Forms.MenuItem m_miGUIEditor;
		private System.Windows.Forms.MenuItem m_miGUIProperties;
		private System.Windows.Forms.MenuItem m_miTools;
		private System.Windows.Forms.MenuItem m_miGUIImageCompiler;
		private System.Windows.Forms.StatusBar m_statusBar;
		/// <summary>
		/// Holds the render window, whose InsertMode and ViewMode decide where a pick goes in
		/// DoSelectEntity; it is created in InitializeComponent.
		/// </summary>
		private aCFormViewAdmin m_pFormViewAdmin;
		private aCFormConfigAdmin m_pFormConfigAdmin = new aCFormConfigAdmin();
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Each event is raised synchronously, behind a null check, so its handlers finish before
		/// the raising method goes on to its next step.
		/// </summary>
		public event WorldActivatedEventHandler WorldActivateEvent;
		public event WorldDeactivatedEventHandler WorldDeactivateEvent;
		public event SelectEntityEventHandler SelectEntityEvent;
		public event UnselectEntityEventHandler UnselectEntityEvent;
		public event SelectDummyEntityEventHandler SelectDummyEntityEvent;
		public event ClearSelectionEventHandler ClearSelectionEvent;
		public event DeleteEntityEventHandler DeleteEntityEvent;
		public event ActiveSectorChangedEventHandler ActiveSectorChangedEvent;
		public event PickingCompletedEventHandler PickingCompletedEvent;
		public event EventHandler RenderViewsEvent;
		public event EventHandler RenderAlphaViewsEvent;
		public event EventHandler AppInitializedEvent;

		public aCFormMainApp()
		{
			// The designer code runs first because it creates m_pFormViewAdmin and adds the render
			// window and status bar; only then is the left panel of the project explorer added,
			// and the render window is created for this form last.
			InitializeComponent();
			CreateProjectExplorer();
			m_pFormViewAdmin.CurrentRenderWindow.Create(this);
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Both circle mode items are wired to OnModeCircle, which tells them apart by sender. The
		/// status bar starts as "No world", the same text CloseWorld restores.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_mainMenu = new System.Windows.Forms.MainMenu();
			this.m_miFile = new System.Windows.Forms.MenuItem();
			this.m_miOpenWorld = new System.Windows.Forms.MenuItem();
			this.m_miSaveWorld = new System.Windows.Forms.MenuItem();
			this.m_miCloseWorld = new System.Windows.Forms.MenuItem();
			this.m_miEdit = new System.Windows.Forms.MenuItem();
			this.m_miSelectEntity = new System.Windows.Forms.MenuItem();
			this.m_miSelectTemplate = new System.Windows.Forms.MenuItem();
			this.m_miNewTemplate = new System.Windows.Forms.MenuItem();
			this.m_miSelectByEntityType = new System.Windows.Forms.MenuItem();
			this.m_miSelectInRange = new System.Windows.Forms.MenuItem();
			this.m_miGroupSelection = new System.Windows.Forms.MenuItem();
			this.m_miSelectGroup = new System.Windows.Forms.MenuItem();
			this.m_miView = new System.Windows.Forms.MenuItem();
			this.m_miEntityList = new System.Windows.Forms.MenuItem();
			this.m_miPropertySets = new System.Windows.Forms.MenuItem();
			this.m_miPropertySetEditor = new System.Windows.Forms.MenuItem();
			this.m_miShapeInspector = new System.Windows.Forms.MenuItem();
			this.m_miItemEditor = new System.Windows.Forms.MenuItem();
			this.m_miInfoList = new System.Windows.Forms.MenuItem();
			this.m_miInfoEditor = new System.Windows.Forms.MenuItem();
			this.m_miQuestList = new System.Windows.Forms.MenuItem();
			this.m_miQuest = new System.Windows.Forms.MenuItem();
			this.m_miNPCEditor = new System.Windows.Forms.MenuItem();
			this.m_miInventoryEditor = new System.Windows.Forms.MenuItem();
			this.m_miPhysicsAdmin = new System.Windows.Forms.MenuItem();
			this.m_miWorld = new System.Windows.Forms.MenuItem();
			this.m_miNewSectorFolder = new System.Windows.Forms.MenuItem();
			this.m_miNewSoundSample = new System.Windows.Forms.MenuItem();
			this.m_miMode = new System.Windows.Forms.MenuItem();
			this.m_miModeDefault = new System.Windows.Forms.MenuItem();
			this.m_miModeCircle = new System.Windows.Forms.MenuItem();
			this.m_miModeDynamicCircle = new System.Windows.Forms.MenuItem();
			this.m_miModeShape = new System.Windows.Forms.MenuItem();
			this.m_miStringTable = new System.Windows.Forms.MenuItem();
			this.m_miShaderMaterialEditor = new System.Windows.Forms.MenuItem();
			this.m_miGUIEditor = new System.Windows.Forms.MenuItem();
			this.m_miGUIProperties = new System.Windows.Forms.MenuItem();
			this.m_miTools = new System.Windows.Forms.MenuItem();
			this.m_miGUIImageCompiler = new System.Windows.Forms.MenuItem();
			this.m_statusBar = new System.Windows.Forms.StatusBar();
			this.m_pFormViewAdmin = new aCFormViewAdmin();
			this.SuspendLayout();
			// 
			// m_mainMenu
			// 
			this.m_mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.m_miFile,
																					   this.m_miEdit,
																					   this.m_miView,
																					   this.m_miWorld,
																					   this.m_miMode,
																					   this.m_miTools});
			// 
			// m_miFile
			// 
			this.m_miFile.Index = 0;
			this.m_miFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.m_miOpenWorld,
																					 this.m_miSaveWorld,
																					 this.m_miCloseWorld});
			this.m_miFile.Text = "&File";
			// 
			// m_miOpenWorld
			// 
			this.m_miOpenWorld.Index = 0;
			this.m_miOpenWorld.Text = "&Open World...";
			this.m_miOpenWorld.Click += new System.EventHandler(this.OnOpenWorld);
			// 
			// m_miSaveWorld
			// 
			this.m_miSaveWorld.Index = 1;
			this.m_miSaveWorld.Text = "&Save World";
			this.m_miSaveWorld.Click += new System.EventHandler(this.OnSaveWorld);
			// 
			// m_miCloseWorld
			// 
			this.m_miCloseWorld.Index = 2;
			this.m_miCloseWorld.Text = "&Close World";
			this.m_miCloseWorld.Click += new System.EventHandler(this.OnCloseWorld);
			// 
			// m_miEdit
			// 
			this.m_miEdit.Index = 1;
			this.m_miEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.m_miSelectEntity,
																					 this.m_miSelectTemplate,
																					 this.m_miNewTemplate,
																					 this.m_miSelectByEntityType,
																					 this.m_miSelectInRange,
																					 this.m_miGroupSelection,
																					 this.m_miSelectGroup});
			this.m_miEdit.Text = "&Edit";
			// 
			// m_miSelectEntity
			// 
			this.m_miSelectEntity.Index = 0;
			this.m_miSelectEntity.Text = "Select &Entity...";
			this.m_miSelectEntity.Click += new System.EventHandler(this.OnSelectEntityDialog);
			// 
			// m_miSelectTemplate
			// 
			this.m_miSelectTemplate.Index = 1;
			this.m_miSelectTemplate.Text = "Select &Template...";
			this.m_miSelectTemplate.Click += new System.EventHandler(this.OnSelectTemplate);
			// 
			// m_miNewTemplate
			// 
			this.m_miNewTemplate.Index = 2;
			this.m_miNewTemplate.Text = "&New Template...";
			this.m_miNewTemplate.Click += new System.EventHandler(this.OnNewTemplate);
			// 
			// m_miSelectByEntityType
			// 
			this.m_miSelectByEntityType.Index = 3;
			this.m_miSelectByEntityType.Text = "Select by Entity T&ype...";
			this.m_miSelectByEntityType.Click += new System.EventHandler(this.OnSelectByEntityType);
			// 
			// m_miSelectInRange
			// 
			this.m_miSelectInRange.Index = 4;
			this.m_miSelectInRange.Text = "Select in &Range...";
			this.m_miSelectInRange.Click += new System.EventHandler(this.OnSelectInRange);
			// 
			// m_miGroupSelection
			// 
			this.m_miGroupSelection.Index = 5;
			this.m_miGroupSelection.Text = "&Group Selection";
			this.m_miGroupSelection.Click += new System.EventHandler(this.OnGroupSelection);
			// 
			// m_miSelectGroup
			// 
			this.m_miSelectGroup.Index = 6;
			this.m_miSelectGroup.Text = "Select Gr&oup";
			this.m_miSelectGroup.Click += new System.EventHandler(this.OnSelectGroup);
			// 
			// m_miView
			// 
			this.m_miView.Index = 2;
			this.m_miView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.m_miEntityList,
																					 this.m_miPropertySets,
																					 this.m_miPropertySetEditor,
																					 this.m_miShapeInspector,
																					 this.m_miItemEditor,
																					 this.m_miInfoList,
																					 this.m_miInfoEditor,
																					 this.m_miQuestList,
																					 this.m_miQuest,
																					 this.m_miNPCEditor,
																					 this.m_miInventoryEditor,
																					 this.m_miPhysicsAdmin});
			this.m_miView.Text = "&View";
			// 
			// m_miEntityList
			// 
			this.m_miEntityList.Index = 0;
			this.m_miEntityList.Text = "&Entity List";
			this.m_miEntityList.Click += new System.EventHandler(this.OnViewEntityList);
			// 
			// m_miPropertySets
			// 
			this.m_miPropertySets.Index = 1;
			this.m_miPropertySets.Text = "&Property Sets";
			this.m_miPropertySets.Click += new System.EventHandler(this.OnViewPropertySets);
			// 
			// m_miPropertySetEditor
			// 
			this.m_miPropertySetEditor.Index = 2;
			this.m_miPropertySetEditor.Text = "PropertySet E&ditor";
			this.m_miPropertySetEditor.Click += new System.EventHandler(this.OnViewPropertySetEditor);
			// 
			// m_miShapeInspector
			// 
			this.m_miShapeInspector.Index = 3;
			this.m_miShapeInspector.Text = "&Shape Inspector";
			this.m_miShapeInspector.Click += new System.EventHandler(this.OnViewShapeInspector);
			// 
			// m_miItemEditor
			// 
			this.m_miItemEditor.Index = 4;
			this.m_miItemEditor.Text = "&Item Editor";
			this.m_miItemEditor.Click += new System.EventHandler(this.OnViewItemEditor);
			// 
			// m_miInfoList
			// 
			this.m_miInfoList.Index = 5;
			this.m_miInfoList.Text = "In&fo List";
			this.m_miInfoList.Click += new System.EventHandler(this.OnViewInfoList);
			// 
			// m_miInfoEditor
			// 
			this.m_miInfoEditor.Index = 6;
			this.m_miInfoEditor.Text = "Info Edi&tor";
			this.m_miInfoEditor.Click += new System.EventHandler(this.OnViewInfoEditor);
			// 
			// m_miQuestList
			// 
			this.m_miQuestList.Index = 7;
			this.m_miQuestList.Text = "&Quest List";
			this.m_miQuestList.Click += new System.EventHandler(this.OnViewQuestList);
			// 
			// m_miQuest
			// 
			this.m_miQuest.Index = 8;
			this.m_miQuest.Text = "Q&uest";
			this.m_miQuest.Click += new System.EventHandler(this.OnViewQuest);
			// 
			// m_miNPCEditor
			// 
			this.m_miNPCEditor.Index = 9;
			this.m_miNPCEditor.Text = "&NPC Editor";
			this.m_miNPCEditor.Click += new System.EventHandler(this.OnViewNPCEditor);
			// 
			// m_miInventoryEditor
			// 
			this.m_miInventoryEditor.Index = 10;
			this.m_miInventoryEditor.Text = "In&ventory Editor";
			this.m_miInventoryEditor.Click += new System.EventHandler(this.OnViewInventoryEditor);
			// 
			// m_miPhysicsAdmin
			// 
			this.m_miPhysicsAdmin.Index = 11;
			this.m_miPhysicsAdmin.Text = "P&hysics Admin";
			this.m_miPhysicsAdmin.Click += new System.EventHandler(this.OnViewPhysicsAdmin);
			// 
			// m_miWorld
			// 
			this.m_miWorld.Index = 3;
			this.m_miWorld.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.m_miNewSectorFolder,
																					 this.m_miNewSoundSample});
			this.m_miWorld.Text = "&World";
			// 
			// m_miNewSectorFolder
			// 
			this.m_miNewSectorFolder.Index = 0;
			this.m_miNewSectorFolder.Text = "New Sector &Folder...";
			this.m_miNewSectorFolder.Click += new System.EventHandler(this.OnNewSectorFolder);
			// 
			// m_miNewSoundSample
			// 
			this.m_miNewSoundSample.Index = 1;
			this.m_miNewSoundSample.Text = "New Sound &Sample...";
			this.m_miNewSoundSample.Click += new System.EventHandler(this.OnNewSoundSample);
			// 
			// m_miMode
			// 
			this.m_miMode.Index = 4;
			this.m_miMode.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.m_miModeDefault,
																					 this.m_miModeCircle,
																					 this.m_miModeDynamicCircle,
																					 this.m_miModeShape});
			this.m_miMode.Text = "&Mode";
			// 
			// m_miModeDefault
			// 
			this.m_miModeDefault.Index = 0;
			this.m_miModeDefault.Text = "&Default";
			this.m_miModeDefault.Click += new System.EventHandler(this.OnModeDefault);
			// 
			// m_miModeCircle
			// 
			this.m_miModeCircle.Index = 1;
			this.m_miModeCircle.Text = "&Collision Circle";
			this.m_miModeCircle.Click += new System.EventHandler(this.OnModeCircle);
			// 
			// m_miModeDynamicCircle
			// 
			this.m_miModeDynamicCircle.Index = 2;
			this.m_miModeDynamicCircle.Text = "D&ynamic Collision Circle";
			this.m_miModeDynamicCircle.Click += new System.EventHandler(this.OnModeCircle);
			// 
			// m_miModeShape
			// 
			this.m_miModeShape.Index = 3;
			this.m_miModeShape.Text = "&Shape";
			this.m_miModeShape.Click += new System.EventHandler(this.OnModeShape);
			// 
			// m_miStringTable
			// 
			this.m_miStringTable.Index = 1;
			this.m_miStringTable.Text = "&String Table...";
			this.m_miStringTable.Click += new System.EventHandler(this.OnStringTable);
			// 
			// m_miShaderMaterialEditor
			// 
			this.m_miShaderMaterialEditor.Index = 2;
			this.m_miShaderMaterialEditor.Text = "S&hader Material Editor";
			this.m_miShaderMaterialEditor.Click += new System.EventHandler(this.OnShaderMaterialEditor);
			// 
			// m_miGUIEditor
			// 
			this.m_miGUIEditor.Index = 3;
			this.m_miGUIEditor.Text = "GUI &Editor";
			this.m_miGUIEditor.Click += new System.EventHandler(this.OnGUIEditor);
			// 
			// m_miGUIProperties
			// 
			this.m_miGUIProperties.Index = 4;
			this.m_miGUIProperties.Text = "GUI &Properties";
			this.m_miGUIProperties.Click += new System.EventHandler(this.OnGUIProperties);
			// 
			// m_miTools
			// 
			this.m_miTools.Index = 5;
			this.m_miTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.m_miGUIImageCompiler,
																					  this.m_miStringTable,
																					  this.m_miShaderMaterialEditor,
																					  this.m_miGUIEditor,
																					  this.m_miGUIProperties});
			this.m_miTools.Text = "&Tools";
			// 
			// m_miGUIImageCompiler
			// 
			this.m_miGUIImageCompiler.Index = 0;
			this.m_miGUIImageCompiler.Text = "&GUI Image Compiler";
			this.m_miGUIImageCompiler.Click += new System.EventHandler(this.OnGUIImageCompiler);
			// 
			// m_statusBar
			// 
			this.m_statusBar.Location = new System.Drawing.Point(0, 529);
			this.m_statusBar.Name = "m_statusBar";
			this.m_statusBar.Size = new System.Drawing.Size(792, 22);
			this.m_statusBar.TabIndex = 1;
			this.m_statusBar.Text = "No world";
			// 
			// m_pFormViewAdmin.CurrentRenderWindow
			// 
			this.m_pFormViewAdmin.CurrentRenderWindow.BackColor = System.Drawing.Color.DimGray;
			this.m_pFormViewAdmin.CurrentRenderWindow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pFormViewAdmin.CurrentRenderWindow.Name = "m_pRenderWindow";
			this.m_pFormViewAdmin.CurrentRenderWindow.TabIndex = 0;
			// 
			// aCFormMainApp
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 551);
			this.Controls.Add(this.m_pFormViewAdmin.CurrentRenderWindow);
			this.Controls.Add(this.m_statusBar);
			this.Menu = this.m_mainMenu;
			this.Name = "aCFormMainApp";
			this.Text = "Genome";
			this.ResumeLayout(false);
		}
		#endregion

		public aCFormViewAdmin FormViewAdmin
		{
			get
			{
				return m_pFormViewAdmin;
			}
		}

		public aCFormConfigAdmin FormConfigAdmin
		{
			get
			{
				return m_pFormConfigAdmin;
			}
		}

		/// <summary>
		/// Raising happens here because a C# event can only be invoked from inside its own class;
		/// with no handler attached nothing happens.
		/// </summary>
		public void DoRenderViewsEvent()
		{
			if (RenderViewsEvent != null)
			{
				RenderViewsEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Same pattern as DoRenderViewsEvent, for RenderAlphaViewsEvent.
		/// </summary>
		public void DoRenderAlphaViewsEvent()
		{
			if (RenderAlphaViewsEvent != null)
			{
				RenderAlphaViewsEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Same pattern, for AppInitializedEvent.
		/// </summary>
		public void DoAppInitializedEvent()
		{
			if (AppInitializedEvent != null)
			{
				AppInitializedEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The app's destroy step: the tools hear of the world's close before the window goes.
		/// </summary>
		public void Destroy()
		{
			// The world is closed first, so its deactivation and selection events reach handlers
			// while the project explorer and group manager still exist.
			CloseWorld();
			DestroyProjectExplorer();
			m_pGroupManager.Destroy();
		}

		/// <summary>
		/// The final step of the app's destroy: the window is disposed.
		/// </summary>
		public void DisposeForm()
		{
			Dispose();
		}

		/// <summary>
		/// Creates the tool windows once the native app holds this form, since their constructors
		/// reach the form there.
		/// </summary>
		public void Create()
		{
			// Until this runs, FormInventory, FormPropertySetAdmin and FormNPC return null; the
			// property-set admin is told of the engine right after it is built.
			m_pFormInventory = new aCFormInventory();
			m_pFormPropertySetAdmin = new aCFormPropertySetAdmin();
			m_pFormPropertySetAdmin.OnEngineCreated();
			m_pFormNPC = new aCFormNPC();
			m_pGroupManager.Create();
		}

		/// <summary>
		/// Shows a tool window as an owned top-level window; closing it only hides it.
		/// </summary>
		private void ShowToolWindow(Form a_pForm)
		{
			// Show(this) sets Owner, so a null owner marks the first showing and the closing
			// handler is attached only once.
			if (a_pForm.Owner == null)
			{
				a_pForm.FormClosing += new FormClosingEventHandler(OnToolWindowClosing);
			}
			if (!a_pForm.Visible)
			{
				a_pForm.Show(this);
			}
			a_pForm.Activate();
		}

		private void OnToolWindowClosing(object sender, FormClosingEventArgs e)
		{
			// Only a user's close is turned into a hide; closes for any other reason, such as the
			// owner or the app closing, go ahead.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				((Form)sender).Hide();
			}
		}

		public unsafe void OpenWorld(string a_strFileName)
		{
			// Any open world is closed before the new one is opened, so tools get its deactivation
			// first.
			CloseWorld();
			try
			{
				gCWorld.Open(a_strFileName);
			}
			catch (Exception pException)
			{
				// After a failed open the old world is already gone: the editor stays without a
				// world, and no activate event is raised.
				MessageBox.Show(this, a_strFileName + " could not be opened: " + pException.Message, "Open World");
				return;
			}
			// ShowWorldStatus needs a current world, which only a successful open guarantees here.
			ShowWorldStatus();
			this.Text = "Genome - " + System.IO.Path.GetFileName(a_strFileName);
			// Raised last, after the status and title are set; the project explorer's refresh
			// handler from CreateProjectExplorer runs here too.
			if (WorldActivateEvent != null)
			{
				WorldActivateEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The tools hear of the close while the world still exists (the selection is cleared and
		/// no sector stays active), then the engine frees it.
		/// </summary>
		public unsafe void CloseWorld()
		{
			// Without a world nothing is raised, so the calls from OpenWorld and Destroy do
			// nothing when no world is open.
			if (Externals.GetCurrentWorld() == null)
			{
				return;
			}
			if (WorldDeactivateEvent != null)
			{
				WorldDeactivateEvent(this, EventArgs.Empty);
			}
			DoClearSelection();
			if (ActiveSectorChangedEvent != null)
			{
				ActiveSectorChangedEvent(this, new aCActiveSectorChangedEventArgs());
			}
			// The engine frees the world only after every handler has run; then the explorer is
			// refreshed to show no world, and the status and title return to their start texts.
			gCWorld.Close();
			Module1.ProjectExplorerRefresh(m_pProjectExplorer);
			m_statusBar.Text = "No world";
			this.Text = "Genome";
		}

		/// <summary>
		/// The current selection: the selected entities' pointers.
		/// </summary>
		private System.Collections.Generic.List<long> m_arrSelectedEntities = new System.Collections.Generic.List<long>();

		/// <summary>
		/// A single selection first clears the current one; a multi-selection adds to it, or takes
		/// out an entity that is already selected.
		/// </summary>
		public unsafe void DoSelectEntity(eCEntity* a_pEntity, bool a_bIsMultiSelection)
		{
			// While the shape mode is active, a pick goes to it instead of the selection.
			if (m_pFormViewAdmin.CurrentRenderWindow.InsertMode is aCShapeInsertMode)
			{
				// The entity goes to the shape mode as a dummy and the selection is left
				// untouched.
				if (SelectDummyEntityEvent != null)
				{
					SelectDummyEntityEvent(this, new aCSelectEntityEventArgs(a_pEntity));
				}
				return;
			}
			// While a tool waits for a pick, the picked entity goes to it instead of the selection.
			if (m_pFormViewAdmin.CurrentRenderWindow.ViewMode.PickOnlyDontSelect)
			{
				// The flag is reset before the event, so only one pick is handed over per request.
				m_pFormViewAdmin.CurrentRenderWindow.ViewMode.PickOnlyDontSelect = false;
				aCPickingCompletedEventArgs pArgs = new aCPickingCompletedEventArgs();
				// The picked-entities array is allocated in engine memory and filled with this
				// single entity. After the handlers return, both the buffer whose pointer is held
				// in its first int and the array itself are freed, so handlers must not keep the
				// pointer.
				pArgs.m_parrPickedEntities = (PointerArray*)bCMemoryAdmin.Alloc(12);
				gCWorld.Append((int*)pArgs.m_parrPickedEntities, (int)a_pEntity);
				if (PickingCompletedEvent != null)
				{
					PickingCompletedEvent(this, pArgs);
				}
				bCMemoryAdmin.Free((void*)*(int*)pArgs.m_parrPickedEntities);
				bCMemoryAdmin.Free(pArgs.m_parrPickedEntities);
				return;
			}
			// Example: with {A, B} selected, a single pick of C gives ClearSelection, then Select
			// C, leaving {C}; a multi pick of B gives Unselect B, leaving {A}; a multi pick of C
			// leaves {A, B, C}. Because of this, a pointer is never in the list twice.
			if (!a_bIsMultiSelection)
			{
				DoClearSelection();
			}
			else if (m_arrSelectedEntities.Remove((long)a_pEntity))
			{
				if (UnselectEntityEvent != null)
				{
					UnselectEntityEvent(this, new aCSelectEntityEventArgs(a_pEntity, a_bIsMultiSelection));
				}
				return;
			}
			m_arrSelectedEntities.Add((long)a_pEntity);
			if (SelectEntityEvent != null)
			{
				SelectEntityEvent(this, new aCSelectEntityEventArgs(a_pEntity, a_bIsMultiSelection));
			}
		}

		public void DoClearSelection()
		{
			// The list is emptied before the event is raised, and each selected entity gets no
			// separate unselect event.
			m_arrSelectedEntities.Clear();
			if (ClearSelectionEvent != null)
			{
				ClearSelectionEvent(this, EventArgs.Empty);
			}
		}

		private void OnOpenWorld(object sender, System.EventArgs e)
		{
			OpenFileDialog pDialog = new OpenFileDialog();
			// Lists .world files first, with a fallback to all files.
			pDialog.Filter = "World files (*.world)|*.world|All files (*.*)|*.*";
			if (pDialog.ShowDialog(this) == DialogResult.OK)
			{
				OpenWorld(pDialog.FileName);
			}
		}

		/// <summary>
		/// Writes the world back to the file it was opened from.
		/// </summary>
		public unsafe void SaveWorld()
		{
			// With no world this does nothing; the target name is read from the engine's world on
			// each call.
			gCWorld* pWorld = Externals.GetCurrentWorld();
			if (pWorld != null)
			{
				gCWorld.Save(pWorld, new string(Module1.GetText(&pWorld->m_strFileName)));
			}
		}

		/// <summary>
		/// The tools hear of the deletion while the entity still exists, then the engine removes it.
		/// </summary>
		public unsafe void DoDeleteEntity(eCEntity* a_pEntity)
		{
			// Handlers run while the entity still exists; the pointer is then dropped from the
			// selection without an unselect event, and the engine deletes it last.
			if (DeleteEntityEvent != null)
			{
				DeleteEntityEvent(this, new aCDeleteEntityEventArgs(a_pEntity));
			}
			m_arrSelectedEntities.Remove((long)a_pEntity);
			gCWorld.DeleteEntity(a_pEntity);
		}

		private void OnSaveWorld(object sender, System.EventArgs e)
		{
			SaveWorld();
		}

		private void OnCloseWorld(object sender, System.EventArgs e)
		{
			CloseWorld();
		}

		private void OnGUIImageCompiler(object sender, System.EventArgs e)
		{
			// A new preview window is made on each click and is not kept.
			new aCFormGUIToolboxPreview().Show(this);
		}
		/// <summary>
		/// The chosen entity becomes the selection.
		/// </summary>
		private unsafe void OnSelectEntityDialog(object sender, System.EventArgs e)
		{
			aCFormDialogEntitySelector pDialog = new aCFormDialogEntitySelector();
			// Both filters are set and the list is filled before the dialog shows; Destroy and
			// Dispose run whatever the result.
			pDialog.m_filterStaticEntities.Checked = true;
			pDialog.m_filterDynamicEntities.Checked = true;
			pDialog.UpdateListBox();
			if (pDialog.ShowDialog(this) == DialogResult.OK && pDialog.m_pCurrentEntity != null)
			{
				DoSelectEntity(pDialog.m_pCurrentEntity, false);
			}
			pDialog.Destroy();
			pDialog.Dispose();
		}

		/// <summary>
		/// The chosen template becomes the selection.
		/// </summary>
		private unsafe void OnSelectTemplate(object sender, System.EventArgs e)
		{
			aCFormDialogTemplateEntitySelector pDialog = new aCFormDialogTemplateEntitySelector();
			// A chosen object without a template entity is ignored; otherwise the template entity
			// is selected as an eCEntity through the single-select path, replacing the selection.
			if (pDialog.ShowDialog(this) == DialogResult.OK && pDialog.GetSelectedObject() != null && pDialog.GetSelectedObject().m_pTemplateEntity != null)
			{
				DoSelectEntity((eCEntity*)pDialog.GetSelectedObject().m_pTemplateEntity, false);
			}
			pDialog.Dispose();
		}

		/// <summary>
		/// The new template goes into the open world, and shows in the explorer and the status bar.
		/// </summary>
		private unsafe void OnNewTemplate(object sender, System.EventArgs e)
		{
			// Without a world the dialog is not shown at all.
			if (Externals.GetCurrentWorld() == null)
			{
				return;
			}
			aCFormNewTemplate pFormNewTemplate = new aCFormNewTemplate();
			pFormNewTemplate.ShowDialog(this);
			pFormNewTemplate.Dispose();
			// The explorer and status are refreshed after the dialog whether it was confirmed or
			// cancelled.
			Module1.ProjectExplorerRefresh(m_pProjectExplorer);
			ShowWorldStatus();
		}

		private unsafe void ShowWorldStatus()
		{
			// The world pointer is used without a null check, so callers must have an open world;
			// the text reads, for example, "x.world: 120 entities".
			gCWorld* pWorld = Externals.GetCurrentWorld();
			m_statusBar.Text = new string(Module1.GetText(&pWorld->m_strFileName)) + ": " + pWorld->m_iEntityCount + " entities";
		}

		/// <summary>
		/// The per-entity test that SelectWhere uses to choose entities.
		/// </summary>
		private unsafe delegate bool aCEntityTest(eCEntity* a_pEntity);

		/// <summary>
		/// The selection becomes the world's entities that pass the test, each selected through the
		/// logical editor's Select operation.
		/// </summary>
		private unsafe void SelectWhere(aCEntityTest a_pTest)
		{
			// Like ShowWorldStatus, this needs an open world; the two callers check for one first.
			gCWorld* pWorld = Externals.GetCurrentWorld();
			// One Select operation is allocated, applied to every entity that passes the test,
			// then deleted once the loop ends.
			aCLEOperation_Select* pSelect = (aCLEOperation_Select*)Module1.@new((uint)sizeof(aCLEOperation_Select));
			// The selection is emptied before the loop, so only entities passing the test are
			// selected afterwards.
			DoClearSelection();
			for (int i = 0; i < pWorld->m_iEntityCount; i++)
			{
				if (a_pTest(pWorld->GetEntityAt(i)))
				{
					Module1.Apply(pSelect, pWorld->GetEntityAt(i));
				}
			}
			Module1.delete(pSelect);
		}

		private unsafe void OnSelectByEntityType(object sender, System.EventArgs e)
		{
			if (Externals.GetCurrentWorld() == null)
			{
				return;
			}
			// The dialog edits the condition through m_pCond; the delegate captures pCond and is
			// only used inside SelectWhere, before the condition is deleted on either outcome.
			aCLECondition_IsEntityType* pCond = Module1.Construct((aCLECondition_IsEntityType*)Module1.@new((uint)sizeof(aCLECondition_IsEntityType)));
			aCFormDialogLEC_IsEntityType pDialog = new aCFormDialogLEC_IsEntityType();
			pDialog.m_pCond = pCond;
			if (pDialog.ShowDialog(this) == DialogResult.OK)
			{
				SelectWhere(delegate(eCEntity* a_pEntity) { return Module1.Test(pCond, a_pEntity); });
			}
			pDialog.Dispose();
			Module1.delete(pCond);
		}

		private unsafe void OnSelectInRange(object sender, System.EventArgs e)
		{
			if (Externals.GetCurrentWorld() == null)
			{
				return;
			}
			// Same flow as OnSelectByEntityType, with a range condition.
			aCLECondition_IsInRange* pCond = Module1.Construct((aCLECondition_IsInRange*)Module1.@new((uint)sizeof(aCLECondition_IsInRange)));
			aCFormDialogLEC_IsInRange pDialog = new aCFormDialogLEC_IsInRange();
			pDialog.m_pCond = pCond;
			if (pDialog.ShowDialog(this) == DialogResult.OK)
			{
				SelectWhere(delegate(eCEntity* a_pEntity) { return Module1.Test(pCond, a_pEntity); });
			}
			pDialog.Dispose();
			Module1.delete(pCond);
		}

		/// <summary>
		/// Made with the form; Create and Destroy start and end its use.
		/// </summary>
		private aCGroupManager m_pGroupManager = new aCGroupManager();

		public aCGroupManager GroupManager
		{
			get
			{
				return m_pGroupManager;
			}
		}

		private void OnGroupSelection(object sender, System.EventArgs e)
		{
			m_pGroupManager.GroupSelection();
		}

		private void OnSelectGroup(object sender, System.EventArgs e)
		{
			m_pGroupManager.SelectGroup();
		}

		/// <summary>
		/// The native project explorer, allocated in CreateProjectExplorer and freed in
		/// DestroyProjectExplorer.
		/// </summary>
		private unsafe aCProjectExplorer* m_pProjectExplorer;

		/// <summary>
		/// The project explorer, in a panel docked at the left; every slot of it holds a GCHandle
		/// before it is created. It shows the world that is activated, and none once it is closed.
		/// </summary>
		private unsafe void CreateProjectExplorer()
		{
			Panel pPanel = new Panel();
			pPanel.Dock = DockStyle.Left;
			pPanel.Width = 170;
			this.Controls.Add(pPanel);
			m_pProjectExplorer = (aCProjectExplorer*)Module1.@new((uint)sizeof(aCProjectExplorer));
			// Offsets 4, 8, 12, 16, 20 and 24 give six slots, each given a handle to null;
			// DestroyProjectExplorer frees the same six offsets.
			for (int iSlot = 4; iSlot <= 24; iSlot += 4)
			{
				*(int*)((byte*)m_pProjectExplorer + iSlot) = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToInt32();
			}
			Module1.ProjectExplorerCreate(m_pProjectExplorer, pPanel);
			// Activation triggers a refresh here, while CloseWorld refreshes the explorer itself
			// after the engine close.
			WorldActivateEvent += delegate { Module1.ProjectExplorerRefresh(m_pProjectExplorer); };
		}

		private unsafe void DestroyProjectExplorer()
		{
			// The explorer is destroyed before its six slots are freed, and its memory is deleted
			// last.
			Module1.ProjectExplorerDestroy(m_pProjectExplorer);
			Module1.FreeImageListRoot((ImageListRoot*)((byte*)m_pProjectExplorer + 4));
			Module1.FreeSecondRoot((SecondRoot*)((byte*)m_pProjectExplorer + 8));
			Module1.FreeMenuFunctorRoot((MenuFunctorRoot*)((byte*)m_pProjectExplorer + 12));
			Module1.FreeTreeItemRoot((TreeItemRoot*)((byte*)m_pProjectExplorer + 16));
			Module1.FreePanelRoot((PanelRoot*)((byte*)m_pProjectExplorer + 20));
			Module1.FreeParentRoot((ParentRoot*)((byte*)m_pProjectExplorer + 24));
			Module1.delete(m_pProjectExplorer);
		}

		private aCFormDialogEntityList m_pFormEntityList;

		/// <summary>
		/// The entity list is made once, showing the open world, and hidden when closed.
		/// </summary>
		private void OnViewEntityList(object sender, System.EventArgs e)
		{
			if (m_pFormEntityList == null)
			{
				m_pFormEntityList = new aCFormDialogEntityList();
				// The new list is activated directly, so it loads the world open at that moment;
				// later clicks only show it again.
				m_pFormEntityList.OnWorldActivate(this, EventArgs.Empty);
			}
			m_pFormEntityList.Show(this);
		}

		private aCFormPropertySetAdmin m_pFormPropertySetAdmin;
		private aCFormDialogPropertySetEditor m_pFormPropertySetEditor;
		private Form m_pFormShapeInspector;
		private aCShapeInspector m_pShapeInspector;

		public aCFormPropertySetAdmin FormPropertySetAdmin
		{
			get
			{
				return m_pFormPropertySetAdmin;
			}
		}

		private void OnViewPropertySets(object sender, System.EventArgs e)
		{
			ShowToolWindow(m_pFormPropertySetAdmin);
		}

		/// <summary>
		/// The PropertySet Editor shows the property sets of the entity the property-set panel shows.
		/// </summary>
		private unsafe void OnViewPropertySetEditor(object sender, System.EventArgs e)
		{
			if (m_pFormPropertySetEditor == null)
			{
				// Made once; its inspector is cleared whenever a world is deactivated.
				m_pFormPropertySetEditor = new aCFormDialogPropertySetEditor();
				m_pFormPropertySetEditor.Create();
				WorldDeactivateEvent += delegate { m_pFormPropertySetEditor.m_pPropertyInspector.ClearEditor(); };
			}
			// Each use reloads the editor from the property-set admin's current entity, or clears
			// it when there is none.
			if (m_pFormPropertySetAdmin.SelectedEntity != null)
			{
				m_pFormPropertySetEditor.m_pPropertyInspector.SelectEntityPropertySets(m_pFormPropertySetAdmin.SelectedEntity);
			}
			else
			{
				m_pFormPropertySetEditor.m_pPropertyInspector.ClearEditor();
			}
			ShowToolWindow(m_pFormPropertySetEditor);
		}

		/// <summary>
		/// The shape inspector shows the collision shapes of the entity the property-set panel shows.
		/// </summary>
		private unsafe void OnViewShapeInspector(object sender, System.EventArgs e)
		{
			if (m_pFormShapeInspector == null)
			{
				// A plain tool-window form hosts the inspector control; deactivating a world
				// resets it to no entity.
				m_pFormShapeInspector = new Form();
				m_pFormShapeInspector.Text = "Shape Inspector";
				m_pFormShapeInspector.FormBorderStyle = FormBorderStyle.SizableToolWindow;
				m_pShapeInspector = new aCShapeInspector();
				m_pShapeInspector.AttachControl(m_pFormShapeInspector);
				WorldDeactivateEvent += delegate { m_pShapeInspector.SetEntity(null); };
			}
			// Every use of the menu item resets the inspector to the property-set admin's entity,
			// which may be null.
			m_pShapeInspector.SetEntity(m_pFormPropertySetAdmin.SelectedEntity);
			ShowToolWindow(m_pFormShapeInspector);
		}

		private aCFormItem m_pFormItem;

		/// <summary>
		/// The Item Editor, made on first use, showing the last selected entity.
		/// </summary>
		public unsafe aCFormItem FormItem
		{
			get
			{
				if (m_pFormItem == null)
				{
					m_pFormItem = new aCFormItem();
					if (m_arrSelectedEntities.Count > 0)
					{
						// The last element is the most recently added, so with {A, B} selected the
						// editor shows B; SetItem disables the form for an entity without an item
						// property set.
						m_pFormItem.SetItem((eCEntity*)m_arrSelectedEntities[m_arrSelectedEntities.Count - 1]);
					}
				}
				return m_pFormItem;
			}
		}

		private void OnViewItemEditor(object sender, System.EventArgs e)
		{
			ShowToolWindow(FormItem);
		}

		private aCFormInfoList m_pFormInfoList;
		private aCFormInfo m_pFormInfo;
		private aCFormQuestList m_pFormQuestList;
		private aCFormQuest m_pFormQuest;

		/// <summary>
		/// The info list, made on first use (filled from the open world then) and hidden, not
		/// disposed, when closed.
		/// </summary>
		public aCFormInfoList FormInfoList
		{
			get
			{
				if (m_pFormInfoList == null)
				{
					m_pFormInfoList = new aCFormInfoList();
					// The lists are filled once at creation; the info and quest editors below are
					// made without any fill.
					m_pFormInfoList.RefreshList();
				}
				return m_pFormInfoList;
			}
		}

		public aCFormInfo FormInfo
		{
			get
			{
				if (m_pFormInfo == null)
				{
					m_pFormInfo = new aCFormInfo();
				}
				return m_pFormInfo;
			}
		}

		public aCFormQuestList FormQuestList
		{
			get
			{
				if (m_pFormQuestList == null)
				{
					m_pFormQuestList = new aCFormQuestList();
					m_pFormQuestList.RefreshList();
				}
				return m_pFormQuestList;
			}
		}

		public aCFormQuest FormQuest
		{
			get
			{
				if (m_pFormQuest == null)
				{
					m_pFormQuest = new aCFormQuest();
				}
				return m_pFormQuest;
			}
		}

		private void OnViewInfoList(object sender, System.EventArgs e)
		{
			ShowToolWindow(FormInfoList);
		}

		private void OnViewInfoEditor(object sender, System.EventArgs e)
		{
			ShowToolWindow(FormInfo);
		}

		private void OnViewQuestList(object sender, System.EventArgs e)
		{
			ShowToolWindow(FormQuestList);
		}

		private void OnViewQuest(object sender, System.EventArgs e)
		{
			ShowToolWindow(FormQuest);
		}

		private aCFormNPC m_pFormNPC;

		public aCFormNPC FormNPC
		{
			get
			{
				// Null until Create has run.
				return m_pFormNPC;
			}
		}

		private void OnViewNPCEditor(object sender, System.EventArgs e)
		{
			ShowToolWindow(m_pFormNPC);
		}

		private aCFormInventory m_pFormInventory;

		public aCFormInventory FormInventory
		{
			get
			{
				// Null until Create has run.
				return m_pFormInventory;
			}
		}

		private void OnViewInventoryEditor(object sender, System.EventArgs e)
		{
			ShowToolWindow(m_pFormInventory);
		}

		/// <summary>
		/// The folder (slashes make sub folders) becomes one of the world's sector folders.
		/// </summary>
		private unsafe void OnNewSectorFolder(object sender, System.EventArgs e)
		{
			if (Externals.GetCurrentWorld() == null)
			{
				return;
			}
			aCFormDialogSectorAdminCreateFolder pDialog = new aCFormDialogSectorAdminCreateFolder();
			if (pDialog.ShowDialog(this) == DialogResult.OK)
			{
				// The dialog's result string is passed unchanged to the world resources.
				gCWorldResources.AddSectorFolder(pDialog.strResult);
			}
		}

		/// <summary>
		/// The path becomes one of the world's sound samples.
		/// </summary>
		private unsafe void OnNewSoundSample(object sender, System.EventArgs e)
		{
			if (Externals.GetCurrentWorld() == null)
			{
				return;
			}
			aCFormDialogSoundEditorCreateSample pDialog = new aCFormDialogSoundEditorCreateSample();
			if (pDialog.ShowDialog(this) == DialogResult.OK)
			{
				// Same flow as OnNewSectorFolder, for a sound sample.
				gCWorldResources.AddSoundSample(pDialog.strResult);
			}
		}

		/// <summary>
		/// Made on the first use of their menu items and then reused.
		/// </summary>
		private aCCircleInsertMode m_pCircleInsertMode;
		private aCShapeInsertMode m_pShapeInsertMode;
		private aCFormPhysicsAdmin m_pFormPhysicsAdmin;

		public aCFormPhysicsAdmin FormPhysicsAdmin
		{
			get
			{
				if (m_pFormPhysicsAdmin == null)
				{
					m_pFormPhysicsAdmin = new aCFormPhysicsAdmin();
					// Subscribed only once, when the window is made; after that, each new
					// selection refreshes its list.
					SelectEntityEvent += delegate { m_pFormPhysicsAdmin.InitListViewCurrentEntity(); };
				}
				return m_pFormPhysicsAdmin;
			}
		}

		private void OnViewPhysicsAdmin(object sender, System.EventArgs e)
		{
			// The list is refreshed before the window is shown, so it matches the current
			// selection.
			FormPhysicsAdmin.InitListViewCurrentEntity();
			FormPhysicsAdmin.Show(this);
		}

		private void SetInsertMode(aCInsertModeBase a_pInsertMode, System.Windows.Forms.MenuItem a_miMode)
		{
			m_pFormViewAdmin.CurrentRenderWindow.InsertMode = a_pInsertMode;
			// Exactly one item in the Mode menu ends up checked: the one matching the new mode.
			foreach (System.Windows.Forms.MenuItem miMode in m_miMode.MenuItems)
			{
				miMode.Checked = (miMode == a_miMode);
			}
		}

		private void OnModeDefault(object sender, System.EventArgs e)
		{
			SetInsertMode(m_pFormViewAdmin.CurrentRenderWindow.DefaultInsertMode, m_miModeDefault);
		}

		private void OnModeCircle(object sender, System.EventArgs e)
		{
			if (m_pCircleInsertMode == null)
			{
				m_pCircleInsertMode = new aCCircleInsertMode();
			}
			// Both circle menu items share one mode object: choosing Dynamic Collision Circle
			// switches its insert type to the dynamic circle and checks that item, while Collision
			// Circle switches it back.
			m_pCircleInsertMode.InsertType = (int)(sender == m_miModeDynamicCircle ? aCInsertModeBase.aEInsertType.aEInsertType_DynamicCollisionCircle : aCInsertModeBase.aEInsertType.aEInsertType_CollisionCircle);
			SetInsertMode(m_pCircleInsertMode, (System.Windows.Forms.MenuItem)sender);
		}

		private void OnModeShape(object sender, System.EventArgs e)
		{
			if (m_pShapeInsertMode == null)
			{
				m_pShapeInsertMode = new aCShapeInsertMode();
			}
			SetInsertMode(m_pShapeInsertMode, m_miModeShape);
		}

		private aCFormDialogLocAdmin m_pFormLocAdmin;

		/// <summary>
		/// One string table window is kept: closing it only hides it.
		/// </summary>
		private void OnStringTable(object sender, System.EventArgs e)
		{
			// Kept in a field and shown again on later clicks, rather than rebuilt.
			if (m_pFormLocAdmin == null)
			{
				m_pFormLocAdmin = new aCFormDialogLocAdmin();
			}
			m_pFormLocAdmin.Show(this);
		}

		private aCFormShaderMaterialEditor m_pFormShaderMaterialEditor;

		public aCFormShaderMaterialEditor FormShaderMaterialEditor
		{
			get { return m_pFormShaderMaterialEditor; }
		}

		/// <summary>
		/// One editor is kept: closing it hides it with its materials.
		/// </summary>
		private void OnShaderMaterialEditor(object sender, System.EventArgs e)
		{
			if (m_pFormShaderMaterialEditor == null)
			{
				m_pFormShaderMaterialEditor = new aCFormShaderMaterialEditor();
			}
			// Through ShowToolWindow, a user's close only hides the editor.
			ShowToolWindow(m_pFormShaderMaterialEditor);
		}

		private aCFormGUIEditor m_pFormGUIEditor;

		public aCFormGUIEditor FormGUIEditor
		{
			get
			{
				if (m_pFormGUIEditor == null)
					m_pFormGUIEditor = new aCFormGUIEditor();
				return m_pFormGUIEditor;
			}
		}

		public aCFormGUIToolboxProperties FormGUIProperties
		{
			// The properties window belongs to the GUI editor, so reading this creates the editor
			// if it does not exist yet.
			get { return FormGUIEditor.FormProperties; }
		}

		private void OnGUIEditor(object sender, System.EventArgs e)
		{
			FormGUIEditor.Show(this);
		}

		private void OnGUIProperties(object sender, System.EventArgs e)
		{
			FormGUIProperties.Show(this);
		}
	}
}
