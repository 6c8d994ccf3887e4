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
			Assert.Equal(new[] { "It_Book", "It_Letter", "It_Map", "Tpl_Barrel", "Tpl_Guard" }, Items(pTemplates));
			pTemplates.Text = "Barrel";
			Call(pDialog, "m_pButtonApplyPropertySetFilters_Click", null, EventArgs.Empty);
			Assert.Equal(new[] { "Tpl_Barrel" }, Items(pTemplates));
			pTemplates.Text = "";
			pPropertySets.SetItemChecked(pPropertySets.Items.IndexOf(pPropertySets.Items.Cast<object>().First(o => o.ToString() == "eCAnimation_PS")), true);
			Call(pDialog, "m_pButtonApplyPropertySetFilters_Click", null, EventArgs.Empty);
			Assert.Equal(new[] { "Tpl_Guard" }, Items(pTemplates));
			pTemplates.SelectedIndex = 0;
			Call(pDialog, "m_pButtonOK_Click", null, EventArgs.Empty);
			Assert.Equal("Tpl_Guard", pDialog.GetSelectedObject().ToString());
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
