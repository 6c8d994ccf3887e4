/*
 * Drives the item tab of the main window against the sample world. Each test starts the program,
 * selects an entity through the main form, and then reads or writes the tab's private controls and
 * handlers by reflection. Edits made through those handlers are checked in one of two ways: in the
 * native item property set directly, or after the world is saved and reopened. Together they cover
 * the path from control to native data to file and back.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Genome.Tests
{
	public unsafe class ItemEditorTests
	{
		/// <summary>
		/// Reads a private instance field by name. A misspelt name makes GetField return null, so
		/// the test fails with a NullReferenceException rather than an assertion.
		/// </summary>
		private static T Field<T>(aCFormItem a_pForm, string a_strName)
		{
			return (T)typeof(aCFormItem).GetField(a_strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(a_pForm);
		}

		/// <summary>
		/// Invokes a private handler the way the form's own controls would, passing the sender and
		/// the event arguments in that order.
		/// </summary>
		private static void Call(aCFormItem a_pForm, string a_strName, params object[] a_arrArgs)
		{
			typeof(aCFormItem).GetMethod(a_strName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(a_pForm, a_arrArgs);
		}

		[Fact]
		public void SelectingAnItemFillsTheItemTabFromItsPropertySet()
		{
			aCFormMainApp pMain = Program.Start(new[] { "Sample.world" });
			aCFormItem pForm = pMain.FormItem;
			pMain.DoSelectEntity(eCPropertySetValues.FindEntity("It_Sword"), false);
			Assert.True(pForm.Enabled);
			Assert.Equal("Sword", Field<TextBox>(pForm, "m_name").Text);
			Assert.Equal("Weapon", Field<ComboBox>(pForm, "m_category").Text);
			Assert.Equal("120", Field<TextBox>(pForm, "m_goldValue").Text);
			Assert.True(Field<CheckBox>(pForm, "m_sharp").Checked);
			Assert.False(Field<CheckBox>(pForm, "m_worn").Checked);
			// Sub-item 3 of the first script row holds the fourth field of the sword's first
			// script line, which appears in the property set tests as PlaySound|Self||Sword_Draw|.
			Assert.Equal("Sword_Draw", Field<ListView>(pForm, "m_listScript").Items[0].SubItems[3].Text);
		}

		[Fact]
		public void AScriptLineAddedAndEditedInTheListIsInTheItemsScript()
		{
			aCFormMainApp pMain = Program.Start(new[] { "Sample.world" });
			aCFormItem pForm = pMain.FormItem;
			pMain.DoSelectEntity(eCPropertySetValues.FindEntity("It_Apple"), false);
			ListViewEx.ListViewEx pList = Field<ListViewEx.ListViewEx>(pForm, "m_listScript");
			// The add handler appends a row after the apple's one existing line, so the new row is
			// index 1. Its text is set first, and only then is the end-editing handler called;
			// that call is what carries column 2 into the native script entry.
			Call(pForm, "OnMIScriptListAdd", pList, EventArgs.Empty);
			pList.Items[1].SubItems[2].Text = "Smith";
			Call(pForm, "OnScriptSubItemEndEditing", pList, new ListViewEx.SubItemEndEditingEventArgs(pList.Items[1], 2, "Smith", false));

			gCItem_PS* pItem = gCItem_PS.GetItem(eCPropertySetValues.FindEntity("It_Apple"));
			// A size of two shows that the added row reached the native array without replacing
			// the existing HealEntity line. Column 2 of the row lands in sEntityName2.
			Assert.Equal(2, pItem->m_Script.m_Size);
			Assert.Equal("HealEntity", new string(Module1.GetText(&pItem->m_Script.m_pData[0].sCommand)));
			Assert.Equal("Smith", new string(Module1.GetText(&pItem->m_Script.m_pData[1].sEntityName2)));
		}

		[Fact]
		public void AnEditSurvivesSaveSaveWorldAndReopening()
		{
			// The world is copied to a temporary file so that saving leaves Sample.world unchanged
			// for the other tests.
			string strFile = Path.GetTempFileName();
			File.Copy("Sample.world", strFile, true);
			aCFormMainApp pMain = Program.Start(new[] { strFile });
			aCFormItem pForm = pMain.FormItem;
			pMain.DoSelectEntity(eCPropertySetValues.FindEntity("It_Sword"), false);
			Field<TextBox>(pForm, "m_name").Text = "Old Sword";
			Field<CheckBox>(pForm, "m_sharp").Checked = false;
			// Unchecking the box only changes the control. Calling its click handler lets the form
			// react, and after reopening the forged box is expected to be checked as well.
			Call(pForm, "OnButtonClicked", Field<CheckBox>(pForm, "m_sharp"), EventArgs.Empty);
			Field<ComboBox>(pForm, "m_damageType").SelectedIndex = 2;
			// The save button writes the tab into the entity. SaveWorld then writes the world to
			// the temporary file and OpenWorld reloads it, so the asserts below read values that
			// went through the file.
			Call(pForm, "OnButtonClicked", Field<Button>(pForm, "m_save"), EventArgs.Empty);
			pMain.SaveWorld();
			pMain.OpenWorld(strFile);

			pMain.DoSelectEntity(eCPropertySetValues.FindEntity("It_Sword"), false);
			Assert.Equal("Old Sword", Field<TextBox>(pForm, "m_name").Text);
			Assert.False(Field<CheckBox>(pForm, "m_sharp").Checked);
			Assert.True(Field<CheckBox>(pForm, "m_forged").Checked);
			Assert.Equal("Blunt", Field<ComboBox>(pForm, "m_damageType").Text);
		}

		[Fact]
		public void AnEntityWithoutItemClearsAndDisablesTheEditor()
		{
			aCFormMainApp pMain = Program.Start(new[] { "Sample.world" });
			aCFormItem pForm = pMain.FormItem;
			pMain.DoSelectEntity(eCPropertySetValues.FindEntity("It_Sword"), false);
			// Selecting the well, which has no item property set, with the second argument true
			// leaves the tab disabled, its fields empty and no script rows.
			pMain.DoSelectEntity(eCPropertySetValues.FindEntity("Well"), true);
			Assert.False(pForm.Enabled);
			Assert.Equal("", Field<TextBox>(pForm, "m_name").Text);
			Assert.Equal(0, Field<ListView>(pForm, "m_listScript").Items.Count);
		}
	}
}
