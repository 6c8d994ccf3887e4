using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Genome
{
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
		private System.Windows.Forms.MenuItem m_miTools;
		private System.Windows.Forms.MenuItem m_miGUIImageCompiler;
		private System.Windows.Forms.StatusBar m_statusBar;
		private aCFormViewAdmin m_pFormViewAdmin;
		private aCFormConfigAdmin m_pFormConfigAdmin = new aCFormConfigAdmin();
		private System.ComponentModel.Container components = null;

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
			InitializeComponent();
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
		private void InitializeComponent()
		{
			this.m_mainMenu = new System.Windows.Forms.MainMenu();
			this.m_miFile = new System.Windows.Forms.MenuItem();
			this.m_miOpenWorld = new System.Windows.Forms.MenuItem();
			this.m_miSaveWorld = new System.Windows.Forms.MenuItem();
			this.m_miCloseWorld = new System.Windows.Forms.MenuItem();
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
			// m_miTools
			// 
			this.m_miTools.Index = 1;
			this.m_miTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.m_miGUIImageCompiler});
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

		public void DoRenderViewsEvent()
		{
			if (RenderViewsEvent != null)
			{
				RenderViewsEvent(this, EventArgs.Empty);
			}
		}

		public void DoRenderAlphaViewsEvent()
		{
			if (RenderAlphaViewsEvent != null)
			{
				RenderAlphaViewsEvent(this, EventArgs.Empty);
			}
		}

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
			CloseWorld();
		}

		/// <summary>
		/// The final step of the app's destroy: the window is disposed.
		/// </summary>
		public void kcy()
		{
			Dispose();
		}

		public unsafe void OpenWorld(string a_strFileName)
		{
			CloseWorld();
			gCWorld* pWorld;
			try
			{
				pWorld = gCWorld.Open(a_strFileName);
			}
			catch (Exception pException)
			{
				MessageBox.Show(this, a_strFileName + " could not be opened: " + pException.Message, "Open World");
				return;
			}
			m_statusBar.Text = a_strFileName + ": " + pWorld->m_iEntityCount + " entities";
			this.Text = "Genome - " + System.IO.Path.GetFileName(a_strFileName);
			if (WorldActivateEvent != null)
			{
				WorldActivateEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The tools hear of the close while the world still exists, then the engine frees it.
		/// </summary>
		public unsafe void CloseWorld()
		{
			if (Externals.GetCurrentWorld() == null)
			{
				return;
			}
			if (WorldDeactivateEvent != null)
			{
				WorldDeactivateEvent(this, EventArgs.Empty);
			}
			gCWorld.Close();
			m_statusBar.Text = "No world";
			this.Text = "Genome";
		}

		/// <summary>
		/// A single selection first clears the current one; a multi-selection adds to it.
		/// </summary>
		public unsafe void DoSelectEntity(eCEntity* a_pEntity, bool a_bIsMultiSelection)
		{
			if (!a_bIsMultiSelection && ClearSelectionEvent != null)
			{
				ClearSelectionEvent(this, EventArgs.Empty);
			}
			if (SelectEntityEvent != null)
			{
				SelectEntityEvent(this, new aCSelectEntityEventArgs(a_pEntity, a_bIsMultiSelection));
			}
		}

		private void OnOpenWorld(object sender, System.EventArgs e)
		{
			OpenFileDialog pDialog = new OpenFileDialog();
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
			if (DeleteEntityEvent != null)
			{
				DeleteEntityEvent(this, new aCDeleteEntityEventArgs(a_pEntity));
			}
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
			new aCFormGUIToolboxPreview().Show(this);
		}
	}
}
