/*
 * Tests the localization dialog and the string table behind it. Each test starts the editor on a
 * temporary copy of Sample.world, so edits and saves leave the sample file unchanged. Private
 * handlers and the m_list field are reached by reflection. Results are read back through the
 * static eCLocAdmin calls. AnswerPrompt must be armed before the call that opens a prompt, because
 * that call blocks until the prompt is closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Genome.Tests
{
	public unsafe class StringTableTests
	{
		private static aCFormMainApp StartOnCopy(out string a_strFile)
		{
			a_strFile = Path.GetTempFileName();
			File.Copy("Sample.world", a_strFile, true);
			return Program.Start(new[] { a_strFile });
		}

		/// <summary>
		/// Looks up the method by name among public and non-public instance methods. The null, null
		/// passed by callers arrive as a two-element argument array that fills a handler's sender
		/// and event arguments.
		/// </summary>
		private static object Call(object a_pForm, string a_strName, params object[] a_arrArgs)
		{
			return a_pForm.GetType().GetMethod(a_strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(a_pForm, a_arrArgs);
		}

		private static ListView List(aCFormDialogLocAdmin a_pForm)
		{
			return (ListView)typeof(aCFormDialogLocAdmin).GetField("m_list", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(a_pForm);
		}

		private static List<string> Column(aCFormDialogLocAdmin a_pForm, int a_iColumn)
		{
			List<string> arrTexts = new List<string>();
			foreach (ListViewItem item in List(a_pForm).Items)
				arrTexts.Add(item.SubItems[a_iColumn].Text);
			return arrTexts;
		}

		/// <summary>
		/// In these tests the text index runs one above the language index: language 0, english, is
		/// read at index 1, and the next language at index 2.
		/// </summary>
		private static string Text(string a_strID, int a_iIndex)
		{
			eCLocAdmin* pLocAdmin = EditorGlobals.GetLocAdmin();
			return eCLocAdmin.GetText(eCLocAdmin.GetEntry(pLocAdmin, eCLocAdmin.FindID(pLocAdmin, a_strID)), a_iIndex);
		}

		/// <summary>
		/// Types the text into the next modal prompt and presses its OK button.
		/// </summary>
		private static void AnswerPrompt(string a_strText)
		{
			// Polls every 100 ms and stops at the first modal form. It writes the text into every
			// TextBox on that form and then clicks its OK button.
			Timer pTimer = new Timer { Interval = 100 };
			pTimer.Tick += delegate
			{
				foreach (Form pOpen in Application.OpenForms)
					if (pOpen.Modal)
					{
						pTimer.Stop();
						foreach (Control pControl in pOpen.Controls)
							if (pControl is TextBox)
								pControl.Text = a_strText;
						foreach (Control pControl in pOpen.Controls)
							if (pControl is Button && pControl.Text == "OK")
								((Button)pControl).PerformClick();
						return;
					}
			};
			pTimer.Start();
		}

		[Fact]
		public void InitListsTheUsedIDsOfTheSampleTableWithTheirTexts()
		{
			// The path is discarded because only the loaded string table is needed.
			StartOnCopy(out _);
			aCFormDialogLocAdmin pForm = new aCFormDialogLocAdmin();
			pForm.Init();
			Assert.Equal(new[] { "Food", "SMITH_HELLO_00", "SMITH_SWORD_00" }, Column(pForm, 0));
			// Each sample ID is used once, and column 1 shows that count.
			Assert.Equal(new[] { "1", "1", "1" }, Column(pForm, 1));
			Assert.Equal(new[] { "Nahrung", "Hallo, Fremder.", "Hast du mein Schwert gesehen?" }, Column(pForm, 3));
			Assert.Equal("german", List(pForm).Columns[3].Text);
		}

		[Fact]
		public void ClickingAColumnSortsByItAndClickingItAgainInvertsTheOrder()
		{
			StartOnCopy(out _);
			aCFormDialogLocAdmin pForm = new aCFormDialogLocAdmin();
			pForm.Init();
			// The first click on the german column sorts it ascending, and a second click on the
			// same column reverses the order.
			Call(pForm, "OnListColumnClick", List(pForm), new ColumnClickEventArgs(3));
			Assert.Equal(new[] { "Hallo, Fremder.", "Hast du mein Schwert gesehen?", "Nahrung" }, Column(pForm, 3));
			Call(pForm, "OnListColumnClick", List(pForm), new ColumnClickEventArgs(3));
			Assert.Equal(new[] { "Nahrung", "Hast du mein Schwert gesehen?", "Hallo, Fremder." }, Column(pForm, 3));
		}

		[Fact]
		public void AnInPlaceEditWritesTheCellAndARenamedIDStaysTheRowsEntry()
		{
			StartOnCopy(out _);
			aCFormDialogLocAdmin pForm = new aCFormDialogLocAdmin();
			pForm.Init();
			ListViewItem item = List(pForm).Items[1];
			// The ID is renamed first. The second edit, made through the same row, must then reach
			// the renamed entry and not a new one.
			Call(pForm, "OnListItemEndEditing", List(pForm), new ListViewEx.SubItemEndEditingEventArgs(item, 0, "SMITH_HELLO_01", false));
			Call(pForm, "OnListItemEndEditing", List(pForm), new ListViewEx.SubItemEndEditingEventArgs(item, 3, "Sei gegruesst.", false));
			Assert.Equal(-1, eCLocAdmin.FindID(EditorGlobals.GetLocAdmin(), "SMITH_HELLO_00"));
			Assert.Equal("Sei gegruesst.", Text("SMITH_HELLO_01", 2));
			// The edit to the german text leaves the english text of the renamed entry unchanged.
			Assert.Equal("Hello, stranger.", Text("SMITH_HELLO_01", 1));
		}

		[Fact]
		public void AddLanguageAsksForItsNameAndRemoveLanguageTakesTheColumnUnderTheMouse()
		{
			StartOnCopy(out _);
			aCFormDialogLocAdmin pForm = new aCFormDialogLocAdmin();
			pForm.Init();
			AnswerPrompt("french");
			// The new language becomes column 4, and existing entries get an empty text at index
			// 3.
			Call(pForm, "m_miAddLanguage_Click", null, null);
			Assert.Equal("french", List(pForm).Columns[4].Text);
			Assert.Equal("", Text("Food", 3));

			// x = 600 lies in the german column (ID 186, RefCount 60, english 267 wide).
			Call(pForm, "OnListMouseDown", List(pForm), new MouseEventArgs(MouseButtons.Right, 1, 600, 10, 0));
			// Removing german leaves english and french, so french moves down to text index 2.
			Call(pForm, "m_miRemoveLanguage_Click", null, null);
			eCLocAdmin* pLocAdmin = EditorGlobals.GetLocAdmin();
			Assert.Equal(new[] { "english", "french" }, new[] { eCLocAdmin.GetLanguage(pLocAdmin, 0), eCLocAdmin.GetLanguage(pLocAdmin, 1) });
			Assert.Equal(2, pLocAdmin->m_iLanguageCount);
			Assert.Equal(new[] { "Food", "" }, new[] { Text("Food", 1), Text("Food", 2) });
		}

		[Fact]
		public void ACSVExportImportedAgainGivesTheSameTable()
		{
			StartOnCopy(out _);
			eCLocAdmin* pLocAdmin = EditorGlobals.GetLocAdmin();
			// The quote, comma and CRLF in this text force CSV quoting and escaping, which the
			// round-trip must undo exactly.
			eCLocAdmin.SetText(eCLocAdmin.GetEntry(pLocAdmin, 0), 1, "A \"sharp\", long\r\nsword");
			System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
			// The table is serialized to XML before and after, so any change in IDs, languages or
			// texts makes the two strings differ.
			string strBefore = eCLocAdmin.Write(pLocAdmin, xmlDocument).OuterXml;
			string strFile = Path.GetTempFileName();
			eCLocAdmin.ExportCSV(pLocAdmin, strFile);
			eCLocAdmin.ImportCSV(pLocAdmin, strFile);
			Assert.Equal(strBefore, eCLocAdmin.Write(pLocAdmin, xmlDocument).OuterXml);
		}

		[Fact]
		public void ANewSectorFolderWithItsParentAndANewSoundSampleAreInTheWorldAfterSaveWorldAndReopen()
		{
			string strFile;
			aCFormMainApp pForm = StartOnCopy(out strFile);
			// The prompt answers with a nested path. The test expects the parent folder "Valley"
			// to be created before "Valley/Farm".
			AnswerPrompt("Valley/Farm");
			Call(pForm, "OnNewSectorFolder", null, null);
			AnswerPrompt("Sounds/Anvil.wav");
			Call(pForm, "OnNewSoundSample", null, null);
			// Saving and reopening the same copy checks that the new folders and sample are
			// written to the file, not only held in memory.
			pForm.SaveWorld();
			pForm.OpenWorld(strFile);
			Assert.Equal(new[] { "Valley", "Valley/Farm" }, new[] { gCWorldResources.GetAt(gCWorldResources.s_pSectorFolders, 0), gCWorldResources.GetAt(gCWorldResources.s_pSectorFolders, 1) });
			Assert.Equal(2, gCWorldResources.s_pSectorFolders[1]);
			Assert.Equal("Sounds/Anvil.wav", gCWorldResources.GetAt(gCWorldResources.s_pSoundSamples, 0));
			Assert.Equal(4, EditorGlobals.GetLocAdmin()->m_iEntryCount);
		}
	}
}
