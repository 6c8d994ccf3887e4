using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Genome.Tests
{
	public unsafe class NPCInventoryTests
	{
		private static T Field<T>(object a_pForm, string a_strName)
		{
			return (T)a_pForm.GetType().GetField(a_strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(a_pForm);
		}

		private static void Call(object a_pForm, string a_strName, object a_pSender = null)
		{
			a_pForm.GetType().GetMethod(a_strName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(a_pForm, new object[] { a_pSender, EventArgs.Empty });
		}

		[Fact]
		public void AStackAddedToTheSelectedNPCsInventoryIsThereAfterSaveAndReopen()
		{
			string strFile = Path.GetTempFileName();
			File.Copy("Sample.world", strFile, true);
			aCFormMainApp pForm = Program.Start(new[] { strFile });
			aCFormInventory pInventory = pForm.FormInventory;
			pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Smith"), false);
			ListView pStacks = Field<ListView>(pInventory, "m_stackList");
			Assert.Equal("Weapon", pStacks.Items[0].SubItems[3].Text);

			Call(pInventory, "OnStackAdd");
			Assert.Equal(2, pStacks.Items.Count);

			ComboBox pItem = Field<ComboBox>(pInventory, "m_stackItem");
			Call(pInventory, "OnStackItemDropDown", pItem);
			pItem.SelectedIndex = pItem.Items.IndexOf("It_Apple");
			Field<NumericUpDown>(pInventory, "m_stackAmount").Value = 7;
			Call(pInventory, "OnStackAdd");
			pForm.SaveWorld();
			pForm.OpenWorld(strFile);
			eCEntityPropertySet* pSet = eCPropertySetValues.GetPropertySet(eCPropertySetValues.FindEntity("Smith"), "gCInventory_PS");
			Assert.Equal("It_Apple;0;7;", eCPropertySetValues.GetValues(pSet, "Stack")[2]);
			pForm.CloseWorld();
		}
	}
}
