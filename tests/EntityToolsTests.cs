using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Genome.Tests
{
	public unsafe class EntityToolsTests
	{
		private readonly aCFormMainApp m_pForm = Program.Start(new[] { "Sample.world" });

		private static eCEntity* Entity(string a_strName)
		{
			gCWorld* pWorld = Externals.GetCurrentWorld();
			for (int i = 0; i < pWorld->m_iEntityCount; i++)
				if (new string(Module1.GetText(&pWorld->GetEntityAt(i)->m_strName)) == a_strName)
					return pWorld->GetEntityAt(i);
			return null;
		}

		private List<string> Events()
		{
			List<string> arrEvents = new List<string>();
			m_pForm.ClearSelectionEvent += delegate { arrEvents.Add("clear"); };
			m_pForm.SelectEntityEvent += (s, e) => arrEvents.Add("select " + new string(Module1.GetText(&e.m_pSelectedEntity->m_strName)));
			m_pForm.UnselectEntityEvent += (s, e) => arrEvents.Add("unselect " + new string(Module1.GetText(&e.m_pSelectedEntity->m_strName)));
			return arrEvents;
		}

		private static T Field<T>(object a_pObject, string a_strName)
		{
			return (T)a_pObject.GetType().GetField(a_strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(a_pObject);
		}

		private static void Call(object a_pObject, string a_strName, params object[] a_arrArgs)
		{
			a_pObject.GetType().GetMethod(a_strName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(a_pObject, a_arrArgs);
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
			Call(pDialog, "aCFormDialogTemplateEntitySelector_Load", pDialog, EventArgs.Empty);
			CheckedListBox pPropertySets = Field<CheckedListBox>(pDialog, "m_pCheckedListBoxPropertySets");
			ComboBox pTemplates = Field<ComboBox>(pDialog, "m_pComboBoxTemplateEntity");
			Call(pDialog, "m_pButtonApplyPropertySetFilters_Click", null, EventArgs.Empty);
			Assert.Superset(new HashSet<string> { "Tpl_Barrel", "Tpl_Guard" }, new HashSet<string>(Items(pTemplates)));
			Assert.DoesNotContain("Chest", Items(pTemplates));
			pTemplates.Text = "Barrel";
			Call(pDialog, "m_pButtonApplyPropertySetFilters_Click", null, EventArgs.Empty);
			Assert.Equal(new[] { "Tpl_Barrel" }, Items(pTemplates));
			pTemplates.Text = "";
			pPropertySets.SetItemChecked(pPropertySets.Items.IndexOf(pPropertySets.Items.Cast<object>().First(o => o.ToString() == "eCAnimation_PS")), true);
			Call(pDialog, "m_pButtonApplyPropertySetFilters_Click", null, EventArgs.Empty);
			Assert.Contains("Tpl_Guard", Items(pTemplates));
			Assert.DoesNotContain("Tpl_Barrel", Items(pTemplates));
			pTemplates.SelectedIndex = Items(pTemplates).IndexOf("Tpl_Guard");
			Call(pDialog, "m_pButtonOK_Click", null, EventArgs.Empty);
			Assert.Equal("Tpl_Guard", pDialog.GetSelectedObject().ToString());
		}

		private static string Tree(TreeNodeCollection a_pNodes)
		{
			List<string> arrNodes = new List<string>();
			foreach (TreeNode pNode in a_pNodes)
				arrNodes.Add(pNode.Text + (pNode.Nodes.Count > 0 ? "(" + Tree(pNode.Nodes) + ")" : ""));
			return string.Join(" ", arrNodes);
		}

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
			aCFormDialogEntityList pList = new aCFormDialogEntityList();
			m_pForm.OpenWorld("Sample.world");
			TreeView pTree = Field<TreeView>(pList, "m_tv");
			Assert.StartsWith("Village(Smith It_Sword It_Apple Well) ", Tree(pTree.Nodes));
			Assert.Contains(" Tpl_Guard ", Tree(pTree.Nodes));

			pList.Show();
			List<string> arrEvents = Events();
			Field<TextBox>(pList, "m_search").Text = "It_";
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
			Assert.All(pList.Items.Cast<string>(), n => Assert.True(Module1.HasPropertySet(Entity(n), "gCNPC_PS")));
			pDialog.m_filterStaticEntities.Checked = true;
			pDialog.m_filterTemplates.Checked = true;
			pDialog.UpdateListBox();
			Assert.Superset(new HashSet<string> { "Smith", "Tpl_Barrel", "Chest" }, new HashSet<string>(pList.Items.Cast<string>()));
			Assert.DoesNotContain("It_Apple", pList.Items.Cast<string>());

			pList.SelectedIndex = pList.Items.IndexOf("Chest");
			Call(pDialog, "OnListDoubleClick", null, EventArgs.Empty);
			Assert.Equal(DialogResult.OK, pDialog.DialogResult);
			Assert.True(pDialog.m_pCurrentEntity == Entity("Chest"));
			pDialog.Destroy();
		}

		[Fact]
		public void AMultiSelectionOfASelectedEntityTakesItOut()
		{
			List<string> arrEvents = Events();
			m_pForm.DoSelectEntity(Entity("Smith"), false);
			m_pForm.DoSelectEntity(Entity("Well"), true);
			m_pForm.DoSelectEntity(Entity("Smith"), true);
			m_pForm.DoSelectEntity(Entity("Smith"), true);
			Assert.Equal(new[] { "clear", "select Smith", "select Well", "unselect Smith", "select Smith" }, arrEvents);
		}
	}
}
