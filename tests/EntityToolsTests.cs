/*
 * Drives the editor's entity tools under xUnit: each test gets a main window started on
 * Sample.world and reaches private controls and handlers by reflection. Events records selection
 * events as lines such as "select Smith", Tree flattens a TreeView into one string, and
 * RunWithDialog runs a menu handler while a timer works the modal dialog it opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Genome.Tests
{
	public unsafe class EntityToolsTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test starts its own window on
		/// Sample.world.
		/// </summary>
		private readonly aCFormMainApp m_pForm = Program.Start(new[] { "Sample.world" });

		/// <summary>
		/// Records only events raised after this call and never detaches, so tests call it just
		/// before the steps they check; selecting Smith after a clear adds "clear", then "select
		/// Smith".
		/// </summary>
		private List<string> Events()
		{
			List<string> arrEvents = new List<string>();
			m_pForm.ClearSelectionEvent += delegate { arrEvents.Add("clear"); };
			m_pForm.SelectEntityEvent += (s, e) => arrEvents.Add("select " + new string(Module1.GetText(&e.m_pSelectedEntity->m_strName)));
			m_pForm.UnselectEntityEvent += (s, e) => arrEvents.Add("unselect " + new string(Module1.GetText(&e.m_pSelectedEntity->m_strName)));
			return arrEvents;
		}

		/// <summary>
		/// A field name that is not found makes GetField return null, so the test then fails with a
		/// NullReferenceException.
		/// </summary>
		private static T Field<T>(object a_pObject, string a_strName)
		{
			return (T)a_pObject.GetType().GetField(a_strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(a_pObject);
		}

		/// <summary>
		/// DeclaredOnly finds only methods declared on the runtime type itself; an exception thrown
		/// in the handler arrives wrapped in a TargetInvocationException.
		/// </summary>
		private static void Call(object a_pObject, string a_strName, params object[] a_arrArgs)
		{
			a_pObject.GetType().GetMethod(a_strName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Invoke(a_pObject, a_arrArgs);
		}

		private static List<string> Items(ComboBox a_pComboBox)
		{
			List<string> arrItems = new List<string>();
			foreach (object pItem in a_pComboBox.Items)
				arrItems.Add(pItem.ToString());
			return arrItems;
		}

		[Fact]
		public void FindListsTheTemplatesWithEveryCheckedPropertySetAndTheText()
		{
			aCFormDialogTemplateEntitySelector pDialog = new aCFormDialogTemplateEntitySelector();
			// Load has to run first, since it fills the property-set list and the template box
			// read below.
			Call(pDialog, "aCFormDialogTemplateEntitySelector_Load", pDialog, EventArgs.Empty);
			CheckedListBox pPropertySets = Field<CheckedListBox>(pDialog, "m_pCheckedListBoxPropertySets");
			ComboBox pTemplates = Field<ComboBox>(pDialog, "m_pComboBoxTemplateEntity");
			// With no text and no property set checked, templates are listed but Chest is not;
			// Superset allows further templates.
			Call(pDialog, "m_pButtonApplyPropertySetFilters_Click", null, EventArgs.Empty);
			Assert.Superset(new HashSet<string> { "Tpl_Barrel", "Tpl_Guard" }, new HashSet<string>(Items(pTemplates)));
			Assert.DoesNotContain("Chest", Items(pTemplates));
			pTemplates.Text = "Barrel";
			Call(pDialog, "m_pButtonApplyPropertySetFilters_Click", null, EventArgs.Empty);
			Assert.Equal(new[] { "Tpl_Barrel" }, Items(pTemplates));
			pTemplates.Text = "";
			// Items are matched by their text; with eCAnimation_PS checked, Tpl_Guard stays and
			// Tpl_Barrel goes.
			pPropertySets.SetItemChecked(pPropertySets.Items.IndexOf(pPropertySets.Items.Cast<object>().First(o => o.ToString() == "eCAnimation_PS")), true);
			Call(pDialog, "m_pButtonApplyPropertySetFilters_Click", null, EventArgs.Empty);
			Assert.Contains("Tpl_Guard", Items(pTemplates));
			Assert.DoesNotContain("Tpl_Barrel", Items(pTemplates));
			pTemplates.SelectedIndex = Items(pTemplates).IndexOf("Tpl_Guard");
			Call(pDialog, "m_pButtonOK_Click", null, EventArgs.Empty);
			Assert.Equal("Tpl_Guard", pDialog.GetSelectedObject().ToString());
		}

		/// <summary>
		/// Each node is its text plus its children in parentheses when it has any; a root A with
		/// children B and C gives "A(B C)".
		/// </summary>
		private static string Tree(TreeNodeCollection a_pNodes)
		{
			List<string> arrNodes = new List<string>();
			foreach (TreeNode pNode in a_pNodes)
				arrNodes.Add(pNode.Text + (pNode.Nodes.Count > 0 ? "(" + Tree(pNode.Nodes) + ")" : ""));
			return string.Join(" ", arrNodes);
		}

		/// <summary>
		/// Depth first; returns the first TreeView met, or null when there is none.
		/// </summary>
		private static TreeView FindTree(Control a_pControl)
		{
			foreach (Control pChild in a_pControl.Controls)
				if ((pChild as TreeView ?? FindTree(pChild)) is TreeView pTree)
					return pTree;
			return null;
		}

		[Fact]
		public void TheProjectExplorerFollowsTheWorldAndGoesWithTheWindow()
		{
			TreeView pTree = FindTree(m_pForm);
			// The spaces require Tpl_Guard as a whole name between two siblings, not as part of a
			// longer one.
			Assert.StartsWith("Sample.world(Village(Smith It_Sword It_Apple Well) ", Tree(pTree.Nodes));
			Assert.Contains(" Tpl_Guard ", Tree(pTree.Nodes));
			m_pForm.CloseWorld();
			Assert.Equal(0, pTree.Nodes.Count);
			m_pForm.OpenWorld("Sample.world");
			pTree.ContextMenu.MenuItems[0].PerformClick();
			Assert.Equal(1, pTree.Nodes.Count);
			m_pForm.Destroy();
			Assert.Null(FindTree(m_pForm));
		}

		[Fact]
		public void TheEntityListShowsTheWorldsTreeAndSearchSelectsTheNextMatch()
		{
			// The dialog is built before the world opens, so its filled tree shows that it follows
			// OpenWorld.
			aCFormDialogEntityList pList = new aCFormDialogEntityList();
			m_pForm.OpenWorld("Sample.world");
			TreeView pTree = Field<TreeView>(pList, "m_tv");
			Assert.StartsWith("Village(Smith It_Sword It_Apple Well) ", Tree(pTree.Nodes));
			Assert.Contains(" Tpl_Guard ", Tree(pTree.Nodes));

			pList.Show();
			List<string> arrEvents = Events();
			Field<TextBox>(pList, "m_search").Text = "It_";
			// Each Enter clears and selects the next name matching "It_": It_Sword, then It_Apple,
			// then back to It_Sword after the last match.
			Call(pList, "OnSearchKeyDown", null, new KeyEventArgs(Keys.Enter));
			Call(pList, "OnSearchKeyDown", null, new KeyEventArgs(Keys.Enter));
			Call(pList, "OnSearchKeyDown", null, new KeyEventArgs(Keys.Enter));
			Assert.Equal(new[] { "clear", "select It_Sword", "clear", "select It_Apple", "clear", "select It_Sword" }, arrEvents);

			pList.Hide();
			m_pForm.CloseWorld();
			Assert.Equal(0, pTree.Nodes.Count);
		}

		[Fact]
		public void SelectEntityListsTheFilteredEntitiesAndReturnsTheDoubleClickedOne()
		{
			aCFormDialogEntitySelector pDialog = new aCFormDialogEntitySelector();
			ListBox pList = Field<ListBox>(pDialog, "m_listEntities");
			pDialog.m_filterNPCs.Checked = true;
			pDialog.UpdateListBox();
			Assert.Contains("Smith", pList.Items.Cast<string>());
			Assert.All(pList.Items.Cast<string>(), n => Assert.True(Module1.HasPropertySet(eCPropertySetValues.FindEntity(n), "gCNPC_PS")));
			pDialog.m_filterStaticEntities.Checked = true;
			pDialog.m_filterTemplates.Checked = true;
			pDialog.UpdateListBox();
			Assert.Superset(new HashSet<string> { "Smith", "Tpl_Barrel", "Chest" }, new HashSet<string>(pList.Items.Cast<string>()));
			Assert.DoesNotContain("It_Apple", pList.Items.Cast<string>());

			pList.SelectedIndex = pList.Items.IndexOf("Chest");
			// The pointers are compared with ==, since pointer types cannot be type arguments of
			// Assert.Equal.
			Call(pDialog, "OnListDoubleClick", null, EventArgs.Empty);
			Assert.Equal(DialogResult.OK, pDialog.DialogResult);
			Assert.True(pDialog.m_pCurrentEntity == eCPropertySetValues.FindEntity("Chest"));
			pDialog.DialogResult = DialogResult.Cancel;
			// Closing with Cancel resets m_pCurrentEntity to null.
			Call(pDialog, "OnClosing", null, new CancelEventArgs());
			Assert.True(pDialog.m_pCurrentEntity == null);
			pDialog.Destroy();
		}

		/// <summary>
		/// Runs the main window's menu handler; the modal dialog it shows is handled by a_pDialog.
		/// </summary>
		private void RunWithDialog(string a_strHandler, Action<Form> a_pDialog)
		{
			// A modal dialog blocks this thread until it closes, but its message loop still runs
			// WinForms timers, so a tick finds the modal form and passes it on. Stopping first
			// keeps the next tick from catching it again; the callback must close the dialog, and
			// the Stop after the call covers a handler that showed none.
			System.Windows.Forms.Timer pTimer = new System.Windows.Forms.Timer { Interval = 50 };
			pTimer.Tick += delegate
			{
				foreach (Form pOpen in Application.OpenForms)
					if (pOpen.Modal)
					{
						pTimer.Stop();
						a_pDialog(pOpen);
						return;
					}
			};
			pTimer.Start();
			Call(m_pForm, a_strHandler, null, EventArgs.Empty);
			pTimer.Stop();
		}

		[Fact]
		public void SelectInRangeSelectsTheEntitiesInRangeOfTheCameraByTheirSavedPositionsAndRefusesARangeThatIsNoNumber()
		{
			string strFile = System.IO.Path.GetTempFileName();
			// A is at the origin and B 5000 along x; saving and reopening makes the positions come
			// from the file, and the camera is then put on B.
			System.IO.File.WriteAllText(strFile, "<World><Entity Name=\"A\" Position=\"0 0 0\" /><Entity Name=\"B\" Position=\"5000 0 0\" /></World>");
			m_pForm.OpenWorld(strFile);
			m_pForm.SaveWorld();
			m_pForm.OpenWorld(strFile);
			m_pForm.FormViewAdmin.CurrentRenderWindow.CameraPosition = new bCVector { x = 5000, y = 0, z = 0 };
			List<string> arrEvents = Events();
			List<string> arrRefused = new List<string>();
			RunWithDialog("OnSelectInRange", pDialog =>
			{
				Call(pDialog, "OnGetCamPos", null, EventArgs.Empty);
				Field<TextBox>(pDialog, "m_range").Text = "";
				// An empty range must bring up a second modal form; this timer skips the range
				// dialog itself and closes that form.
				System.Windows.Forms.Timer pTimer = new System.Windows.Forms.Timer { Interval = 50 };
				pTimer.Tick += delegate
				{
					foreach (Form pOpen in Application.OpenForms)
						if (pOpen.Modal && pOpen != pDialog)
						{
							pTimer.Stop();
							pOpen.Close();
							return;
						}
				};
				pTimer.Start();
				Field<Button>(pDialog, "m_btOK").PerformClick();
				// A stopped timer means the second form appeared; DialogResult None means the
				// range dialog stayed open.
				arrRefused.Add(pTimer.Enabled + " " + pDialog.DialogResult);
				Field<TextBox>(pDialog, "m_range").Text = "10";
				// Range 10 selects only B, 0 from the camera; A is 5000 away.
				Field<Button>(pDialog, "m_btOK").PerformClick();
			});
			Assert.Equal(new[] { "False None" }, arrRefused);
			Assert.Equal(new[] { "clear", "select B" }, arrEvents);
			System.IO.File.Delete(strFile);
		}

		[Fact]
		public void SelectByEntityTypeSelectsTheTemplates()
		{
			List<string> arrEvents = Events();
			RunWithDialog("OnSelectByEntityType", pDialog =>
			{
				// Index 2 is the type that selects templates.
				Field<ComboBox>(pDialog, "m_type").SelectedIndex = 2;
				Field<Button>(pDialog, "m_btOK").PerformClick();
			});
			Assert.Contains("select Tpl_Guard", arrEvents);
			Assert.DoesNotContain("select Chest", arrEvents);
		}

		private static aCFormNewTemplate NewTemplate(string a_strName, string a_strTab)
		{
			aCFormNewTemplate pForm = new aCFormNewTemplate();
			Field<TextBox>(pForm, "m_pTextBoxTemplateName").Text = a_strName;
			TabControl pTabs = Field<TabControl>(pForm, "m_pTabControlComponents");
			pTabs.SelectedTab = pTabs.TabPages.Cast<TabPage>().First(t => t.Text == a_strTab);
			return pForm;
		}

		[Fact]
		public void ANewTemplateIsListedAndKeepsItsInsertTypeThroughSaveAndOpen()
		{
			aCFormNewTemplate pForm = NewTemplate("Tpl_Empty", "Empty");
			Assert.Contains("PlayerStart", Items(Field<ComboBox>(pForm, "m_pComboBoxInsertTypes")));
			// Tpl_Empty exists before the save below, so the file reopened later holds it.
			pForm.m_pButtonCreateNewTemplate_Click(null, EventArgs.Empty);
			aCFormDialogTemplateEntitySelector pDialog = new aCFormDialogTemplateEntitySelector();
			Field<ComboBox>(pDialog, "m_pComboBoxTemplateEntity").Text = "Empty";
			Call(pDialog, "m_pButtonApplyPropertySetFilters_Click", null, EventArgs.Empty);
			Assert.Equal(new[] { "Tpl_Empty" }, Items(Field<ComboBox>(pDialog, "m_pComboBoxTemplateEntity")));

			string strFile = System.IO.Path.GetTempFileName();
			gCWorld.Save(Externals.GetCurrentWorld(), strFile);
			m_pForm.OpenWorld(strFile);
			RunWithDialog("OnNewTemplate", pDialog =>
			{
				Field<TextBox>(pDialog, "m_pTextBoxTemplateName").Text = "Tpl_Spawn";
				TabControl pTabs = Field<TabControl>(pDialog, "m_pTabControlComponents");
				pTabs.SelectedTab = pTabs.TabPages.Cast<TabPage>().First(t => t.Text == "Labels");
				CheckedListBox pLabels = Field<CheckedListBox>(pDialog, "m_pCheckedListBoxLabel");
				pLabels.SetItemChecked(pLabels.Items.IndexOf("PlayerStart"), true);
				// The label and the insert type are both PlayerStart; the callback gets a Form, so
				// the create handler is reached through a cast.
				Field<ComboBox>(pDialog, "m_pComboBoxInsertTypes").SelectedItem = "PlayerStart";
				((aCFormNewTemplate)pDialog).m_pButtonCreateNewTemplate_Click(null, EventArgs.Empty);
			});
			Assert.Contains(" Tpl_Spawn", Tree(FindTree(m_pForm).Nodes));
			// With 12 entities in the world, the status bar would have to end in ": 12 entities".
			Assert.EndsWith(": " + Externals.GetCurrentWorld()->m_iEntityCount + " entities", Field<StatusBar>(m_pForm, "m_statusBar").Text);
			m_pForm.SaveWorld();
			m_pForm.OpenWorld(strFile);
			Assert.Equal(Module1.EntityType_Template, Module1.GetEntityType(eCPropertySetValues.FindEntity("Tpl_Spawn")));
			Assert.Equal((int)aCInsertModeBase.aEInsertType.aEInsertType_PlayerStart, eCPropertySetValues.FindEntity("Tpl_Spawn")->m_enuInsertType);
			Assert.True(Module1.HasPropertySet(eCPropertySetValues.FindEntity("Tpl_Spawn"), "gCPlayerStart_PS"));
			Assert.Equal(0, eCPropertySetValues.FindEntity("Tpl_Empty")->m_iPropertySetCount);
			System.IO.File.Delete(strFile);
		}

		[Fact]
		public void WithoutAWorldTheToolsThatChangeItShowNoDialog()
		{
			m_pForm.CloseWorld();
			List<string> arrShown = new List<string>();
			// The callback would log and close any dialog, so an empty list means none of the
			// three handlers opened one.
			foreach (string strHandler in new[] { "OnNewTemplate", "OnSelectByEntityType", "OnSelectInRange" })
				RunWithDialog(strHandler, pDialog => { arrShown.Add(pDialog.Text); pDialog.Close(); });
			Assert.Empty(arrShown);
		}

		[Fact]
		public void AMultiSelectionOfASelectedEntityTakesItOut()
		{
			List<string> arrEvents = Events();
			// Multi-selecting an already selected entity unselects it; doing so once more selects
			// it again.
			m_pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Smith"), false);
			m_pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Well"), true);
			m_pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Smith"), true);
			m_pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Smith"), true);
			Assert.Equal(new[] { "clear", "select Smith", "select Well", "unselect Smith", "select Smith" }, arrEvents);
		}
	}
}
