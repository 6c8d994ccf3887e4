/*
 * Tests the info list window of a main window started on Sample.world, whose three infos sit under
 * Village/Smith and Village/Places. The private tree and handlers are reached by reflection; Lines
 * flattens the tree into slash paths, Find walks such a path back to a node, and the info
 * manager's order and folder paths are checked beside the tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Genome.Tests
{
	public unsafe class InfoListTests
	{
		private static object Field(object a_pObject, string a_strName)
		{
			return a_pObject.GetType().GetField(a_strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(a_pObject);
		}

		private static object Call(object a_pObject, string a_strName, params object[] a_arrArgs)
		{
			// Finds non-public instance methods only and returns the handler's result, null for a
			// void one.
			return a_pObject.GetType().GetMethod(a_strName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(a_pObject, a_arrArgs);
		}

		/// <summary>
		/// The tree as "path/text" lines, depth first.
		/// </summary>
		private static List<string> Lines(TreeNodeCollection a_pNodes, string a_strPath = "")
		{
			List<string> arrLines = new List<string>();
			foreach (TreeNode pNode in a_pNodes)
			{
				arrLines.Add(a_strPath + pNode.Text);
				// Children get the parent's path plus a slash: Village with child Smith gives
				// "Village", then "Village/Smith".
				arrLines.AddRange(Lines(pNode.Nodes, a_strPath + pNode.Text + "/"));
			}
			return arrLines;
		}

		private static TreeView Tree(aCFormInfoList a_pList)
		{
			return (TreeView)Field(a_pList, "m_treeView");
		}

		private static TreeNode Find(aCFormInfoList a_pList, string a_strPath)
		{
			TreeNodeCollection pNodes = Tree(a_pList).Nodes;
			TreeNode pFound = null;
			// Each segment picks the node with that text on the current level, the last one if
			// texts repeat, then descends into its children.
			foreach (string strText in a_strPath.Split('/'))
			{
				foreach (TreeNode pNode in pNodes)
					if (pNode.Text == strText)
						pFound = pNode;
				pNodes = pFound.Nodes;
			}
			return pFound;
		}

		private static string InfoPath(gCInfo_PS* a_pInfo)
		{
			// Reads the info's folder path as a string, such as "Village/Places".
			return new string(Module1.GetText(Externals.GetInfoPathBuffer(a_pInfo)));
		}

		[Fact]
		public void RefreshListShowsTheSampleInfosInTheirFolders()
		{
			aCFormInfoList pList = Program.Start(new[] { "Sample.world" }).FormInfoList;
			Assert.Equal(new[] { "Village", "Village/Smith", "Village/Smith/Smith: Smith_Hello", "Village/Smith/Smith: Smith_Sword",
				"Village/Places", "Village/Places/Well: Well_Look" }, Lines(Tree(pList).Nodes));
		}

		[Fact]
		public void TheFilterKeepsOnlyMatchingInfosAndInvertsOnRequest()
		{
			aCFormInfoList pList = Program.Start(new[] { "Sample.world" }).FormInfoList;
			((TextBox)Field(pList, "m_filter")).Text = "giveitem";
			((ComboBox)Field(pList, "m_cbFilter")).SelectedIndex = 4;
			// Filter text "giveitem" with filter kind 4 leaves only Smith_Sword and the folders
			// above it; no refresh is called, so these edits rebuild the tree themselves.
			Assert.Equal(new[] { "Village", "Village/Smith", "Village/Smith/Smith: Smith_Sword" }, Lines(Tree(pList).Nodes));
			((CheckBox)Field(pList, "m_invertFilter")).Checked = true;
			// Inverted, 5 of the 6 lines remain: every line but Smith_Sword.
			Call(pList, "OnInvertFilter", null, EventArgs.Empty);
			Assert.Equal(5, Lines(Tree(pList).Nodes).Count);
			Assert.DoesNotContain("Village/Smith/Smith: Smith_Sword", Lines(Tree(pList).Nodes));
		}

		[Fact]
		public void MoveDownAndUpSwapInfosInTheInfoManager()
		{
			aCFormInfoList pList = Program.Start(new[] { "Sample.world" }).FormInfoList;
			gCInfoManager* pManager = pList.GetInfoManager();
			gCInfo_PS* pHello = pManager->GetInfoAt(0);
			Tree(pList).SelectedNode = Find(pList, "Village/Smith/Smith: Smith_Hello");
			Call(pList, "OnMIMoveDown", null, EventArgs.Empty);
			// Moving down takes Hello from index 0 to 1 in the manager; the selection follows it
			// and Sword becomes Smith's first child.
			Assert.True(pManager->GetInfoAt(1) == pHello);
			Assert.Equal("Smith: Smith_Hello", Tree(pList).SelectedNode.Text);
			Assert.Equal("Smith: Smith_Sword", Find(pList, "Village/Smith").Nodes[0].Text);
			Call(pList, "OnMIMoveUp", null, EventArgs.Empty);
			Assert.True(pManager->GetInfoAt(0) == pHello);
		}

		[Fact]
		public void AddInfoPutsANewInfoIntoTheSelectedFolder()
		{
			aCFormInfoList pList = Program.Start(new[] { "Sample.world" }).FormInfoList;
			Tree(pList).SelectedNode = Find(pList, "Village/Places");
			gCInfo_PS* pInfo = pList.AddInfo(true);
			// The count goes from 3 to 4 and the new info takes the selected folder's path.
			Assert.Equal(4, pList.GetInfoManager()->m_iInfoCount);
			Assert.Equal("Village/Places", InfoPath(pInfo));
			Assert.Equal("NewInfo4", Tree(pList).SelectedNode.Text);
			Assert.Contains("Village/Places/NewInfo4", Lines(Tree(pList).Nodes));
		}

		[Fact]
		public void RemoveTakesAWritableInfoOutOfItsFolderAndTheManagerButKeepsAReadOnlyOne()
		{
			aCFormInfoList pList = Program.Start(new[] { "Sample.world" }).FormInfoList;
			foreach (string strPath in new[] { "Village/Smith/Smith: Smith_Hello", "Village/Places/Well: Well_Look" })
			{
				// OnMIRemove works on the node the context menu opened on, so that field is set by
				// hand.
				pList.GetType().GetField("m_pContextMenuTreeNode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pList, Find(pList, strPath));
				Call(pList, "OnMIRemove", null, EventArgs.Empty);
			}
			// Only Smith_Hello goes: the count drops from 3 to 2 and Well_Look keeps its place in
			// the tree.
			Assert.Equal(2, pList.GetInfoManager()->m_iInfoCount);
			Assert.Equal(new[] { "Village", "Village/Smith", "Village/Smith/Smith: Smith_Sword", "Village/Places", "Village/Places/Well: Well_Look" },
				Lines(Tree(pList).Nodes));
		}

		[Fact]
		public void DraggingOntoAFolderMovesOnlyWritableNodesAndNeverIntoThemselves()
		{
			aCFormInfoList pList = Program.Start(new[] { "Sample.world" }).FormInfoList;
			gCInfoManager* pManager = pList.GetInfoManager();
			// Village onto its own child Smith and Well_Look onto Smith are both expected to
			// change nothing; the info at index 2 keeps Village/Places.
			Call(pList, "MoveNode", Find(pList, "Village"), Find(pList, "Village/Smith"));
			Call(pList, "MoveNode", Find(pList, "Village/Places/Well: Well_Look"), Find(pList, "Village/Smith"));
			Assert.Equal("Village/Places", InfoPath(pManager->GetInfoAt(2)));
			// A null target moves Smith to the top, so both its infos now have the path "Smith".
			Call(pList, "MoveNode", Find(pList, "Village/Smith"), null);
			Assert.Equal("Smith", InfoPath(pManager->GetInfoAt(0)));
			Assert.Equal("Smith", InfoPath(pManager->GetInfoAt(1)));
		}

		[Fact]
		public void APlayerKnowsConditionEnteredInThePromptIsOnTheInfoAfterSaveAndReopen()
		{
			string strFile = Path.GetTempFileName();
			File.Copy("Sample.world", strFile, true);
			aCFormMainApp pForm = Program.Start(new[] { strFile });
			pForm.FormInfo.SetInfo(pForm.FormInfoList.GetInfoManager()->GetInfoAt(0));
			// The prompt is modal, so this timer finds it by its title, types the name into its
			// text box and clicks OK.
			System.Windows.Forms.Timer pTimer = new System.Windows.Forms.Timer { Interval = 100 };
			pTimer.Tick += delegate
			{
				foreach (Form pOpen in Application.OpenForms)
					if (pOpen.Modal && pOpen.Text == "Enter Game Event")
					{
						pTimer.Stop();
						// The string indexer searches direct children by Name only.
						pOpen.Controls["m_textBoxFolder"].Text = "SawTheWell";
						((Button)pOpen.Controls["m_buttonOK"]).PerformClick();
						return;
					}
			};
			pTimer.Start();
			Call(pForm.FormInfo, "OnAddCondPlayerKnows", null, EventArgs.Empty);
			pForm.SaveWorld();
			pForm.OpenWorld(strFile);
			gCInfo_PS* pInfo = pForm.FormInfoList.GetInfoManager()->GetInfoAt(0);
			Assert.Equal(1, pInfo->m_iConditionCount);
			bCString* pCondition = gCInfoManager.GetConditionAt(pInfo, 0);
			// The condition is two bCStrings in a row, read back after save and reopen as
			// "PlayerKnows SawTheWell".
			Assert.Equal("PlayerKnows SawTheWell", new string(Module1.GetText(pCondition)) + " " + new string(Module1.GetText(pCondition + 1)));
			pForm.CloseWorld();
		}
	}
}
