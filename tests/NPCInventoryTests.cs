/*
 * Drives the NPC and inventory editors of the main window on the sample world through their
 * private fields and handlers. A selection fills the editors, while picks, dialog choices and
 * stack adds write into the NPC's native property sets. The results are read back from the entity,
 * or after a temporary copy is saved and reopened. Each test closes the world at the end.
 */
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

		/// <summary>
		/// Handlers are called with the given sender and empty event arguments.
		/// </summary>
		private static void Call(object a_pForm, string a_strName, object a_pSender = null)
		{
			a_pForm.GetType().GetMethod(a_strName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(a_pForm, new object[] { a_pSender, EventArgs.Empty });
		}

		[Fact]
		public void SelectingAnNPCFillsTheEditorAndAPickWritesTheGuardPoint()
		{
			aCFormMainApp pForm = Program.Start(new[] { "Sample.world" });
			aCFormNPC pNPC = pForm.FormNPC;
			pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Smith"), false);
			Assert.Equal("Voice_Smith", Field<TextBox>(pNPC, "m_voiceName").Text);
			Assert.Equal("Warrior", Field<ComboBox>(pNPC, "m_class").Text);
			Assert.Equal("Work", Field<ListBox>(pNPC, "m_listRoutines").Items[0]);
			// Raising the protected Control.OnClick on the NPC form is expected to leave the
			// view's pick-only mode off.
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pNPC, new object[] { EventArgs.Empty });
			Assert.False(pForm.FormViewAdmin.CurrentRenderWindow.ViewMode.PickOnlyDontSelect);

			int iSelected = 0;
			pForm.SelectEntityEvent += delegate { iSelected++; };
			// While a guard-point pick is pending, the next selection counts as the pick. No
			// select event is raised, and the entity's name goes into the text box and into the
			// GuardPoint value of Smith's NPC set.
			Call(pNPC, "OnPickGuardPoint");
			pForm.DoSelectEntity(eCPropertySetValues.FindEntity("GuardPost"), false);
			Assert.Equal(0, iSelected);
			Assert.Equal("GuardPost", Field<TextBox>(pNPC, "m_textGuardPoint").Text);
			eCEntityPropertySet* pSet = eCPropertySetValues.GetPropertySet(eCPropertySetValues.FindEntity("Smith"), "gCNPC_PS");
			Assert.Equal("GuardPost", eCPropertySetValues.GetValue(pSet, "GuardPoint"));
			pForm.CloseWorld();
		}

		[Fact]
		public void AfterCloseWorldTheNPCEditorHoldsNoEntityAndReplaceWritesNothing()
		{
			aCFormMainApp pForm = Program.Start(new[] { "Sample.world" });
			aCFormNPC pNPC = pForm.FormNPC;
			pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Smith"), false);
			pForm.CloseWorld();
			// Reflection returns a pointer field as a boxed Pointer, so it has to be unboxed
			// before it can be compared with null.
			Assert.True(Pointer.Unbox(Field<Pointer>(pNPC, "m_pNPC")) == null);
			Assert.Equal("", Field<TextBox>(pNPC, "m_entityName").Text);
			pForm.OpenWorld("Sample.world");
			// With no NPC held after the reopen, the replace handler must leave Smith in the
			// world.
			Call(pNPC, "OnReplace");
			Assert.True(eCPropertySetValues.FindEntity("Smith") != null);
			pForm.CloseWorld();
		}

		[Fact]
		public void AnEnclaveDoubleClickedInTheSelectorIsTheNPCsEnclaveAfterSaveAndReopen()
		{
			string strFile = Path.GetTempFileName();
			File.Copy("Sample.world", strFile, true);
			aCFormMainApp pForm = Program.Start(new[] { strFile });
			aCFormNPC pNPC = pForm.FormNPC;
			pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Smith"), false);
			object[] arrListed = null;
			// OnEditDoubleClick shows the selector modally and does not return until it closes. A
			// timer ticking in that dialog's message loop therefore finds it, copies its list,
			// selects the first entry and double-clicks it.
			Timer pTimer = new Timer { Interval = 100 };
			pTimer.Tick += delegate
			{
				foreach (Form pOpen in Application.OpenForms)
					if (pOpen is aCFormDialogEntitySelector)
					{
						pTimer.Stop();
						ListBox pList = Field<ListBox>(pOpen, "m_listEntities");
						arrListed = new object[pList.Items.Count];
						pList.Items.CopyTo(arrListed, 0);
						pList.SelectedIndex = 0;
						Call(pOpen, "OnListDoubleClick");
						return;
					}
			};
			pTimer.Start();
			Call(pNPC, "OnEditDoubleClick");
			// Only the village enclave is offered in the selector.
			Assert.Equal(new object[] { "Enclave_Village" }, arrListed);
			Call(pNPC, "OnReplace");
			pForm.SaveWorld();
			pForm.OpenWorld(strFile);
			eCEntityPropertySet* pSet = eCPropertySetValues.GetPropertySet(eCPropertySetValues.FindEntity("Smith"), "gCNPC_PS");
			Assert.Equal("Enclave_Village", eCPropertySetValues.GetValue(pSet, "Enclave"));
			pForm.CloseWorld();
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
			// Adding before any item is chosen still adds a row.
			Assert.Equal(2, pStacks.Items.Count);

			ComboBox pItem = Field<ComboBox>(pInventory, "m_stackItem");
			// The drop-down handler fills the item list, so It_Apple can only be found by name
			// after this call.
			Call(pInventory, "OnStackItemDropDown", pItem);
			pItem.SelectedIndex = pItem.Items.IndexOf("It_Apple");
			Field<NumericUpDown>(pInventory, "m_stackAmount").Value = 7;
			Call(pInventory, "OnStackAdd");
			pForm.SaveWorld();
			pForm.OpenWorld(strFile);
			eCEntityPropertySet* pSet = eCPropertySetValues.GetPropertySet(eCPropertySetValues.FindEntity("Smith"), "gCInventory_PS");
			// The apple stack is the third Stack value, at index 2, because the earlier add also
			// created a row.
			Assert.Equal("It_Apple;0;7;", eCPropertySetValues.GetValues(pSet, "Stack")[2]);
			pForm.CloseWorld();
		}
	}
}
