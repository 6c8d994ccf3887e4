/*
 * Tests that start the editor through Program.Start, drive the main form's OpenWorld, CloseWorld
 * and SaveWorld, and then read the engine's current world through raw pointers to check its
 * entities. Each test starts the app again on a world file. EntityNames turns the world's entity
 * list into names so tests can find entities by name and compare their order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

// The engine stand-in keeps one current world and one editor app, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Genome.Tests
{
	public unsafe class StartTests
	{
		/// <summary>
		/// Reads each entity's name by walking indices 0 to m_iEntityCount - 1, so the list's
		/// positions match GetEntityAt indices and IndexOf on it gives a usable entity index.
		/// </summary>
		private static List<string> EntityNames(gCWorld* a_pWorld)
		{
			List<string> arrNames = new List<string>();
			for (int i = 0; i < a_pWorld->m_iEntityCount; i++)
				arrNames.Add(new string(Module1.GetText(&a_pWorld->GetEntityAt(i)->m_strName)));
			return arrNames;
		}

		[Fact]
		public void StartOpensTheWorldThatTheMainFormInTheAppBlockAnnouncesAndCloses()
		{
			aCFormMainApp pForm = Program.Start(new[] { "Sample.world" });
			// Reads a 32-bit value at a fixed byte offset inside the editor main app, turns it
			// into a GCHandle and expects its target to be the very form that Start returned.
			Assert.Same(pForm, GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)Module1.GetEditorMainApp() + 4416))).Target);
			Assert.Contains("Smith", EntityNames(Externals.GetCurrentWorld()));

			int iActivated = 0, iDeactivated = 0;
			pForm.WorldActivateEvent += delegate { iActivated++; };
			// The assertion inside the handler checks that the old world is still current while
			// deactivation is announced, so listeners can still read it.
			pForm.WorldDeactivateEvent += delegate { iDeactivated++; Assert.True(Externals.GetCurrentWorld() != null); };
			// Reopening while a world is open gives one deactivate for the old world and one
			// activate for the new one, hence 1 and 1.
			pForm.OpenWorld("Sample.world");
			Assert.Equal(new[] { 1, 1 }, new[] { iActivated, iDeactivated });

			gCWorld* pWorld = Externals.GetCurrentWorld();
			eCEntity* pSmith = pWorld->GetEntityAt(EntityNames(pWorld).IndexOf("Smith"));
			Assert.Equal("Village", new string(Module1.GetText(&pSmith->ParentEntity()->m_strName)));

			pForm.CloseWorld();
			// Closing adds a second deactivate and no activate, and the current world pointer must
			// then be null.
			Assert.Equal(2, iDeactivated);
			Assert.True(Externals.GetCurrentWorld() == null);
		}

		[Fact]
		public void AFileThatIsNotAWorldIsReportedAndLeavesNoWorldOpen()
		{
			string strFile = Path.GetTempFileName();
			File.WriteAllText(strFile, "not xml");
			string strMessage = null;
			// OpenWorld blocks on a modal message box, so a 100 ms timer armed beforehand finds
			// the first modal form, keeps its caption and closes it.
			System.Windows.Forms.Timer pTimer = new System.Windows.Forms.Timer { Interval = 100 };
			pTimer.Tick += delegate
			{
				foreach (System.Windows.Forms.Form pOpen in System.Windows.Forms.Application.OpenForms)
					if (pOpen.Modal)
					{
						strMessage = pOpen.Text;
						pOpen.Close();
						pTimer.Stop();
						return;
					}
			};
			pTimer.Start();
			aCFormMainApp pForm = Program.Start(new[] { "Sample.world" });
			pForm.OpenWorld(strFile);
			Assert.Equal("Open World", strMessage);
			Assert.True(Externals.GetCurrentWorld() == null);
		}

		[Fact]
		public void SaveWorldWritesTheOpenWorldBackToItsFile()
		{
			string strFile = Path.GetTempFileName();
			File.Copy("Sample.world", strFile, true);
			aCFormMainApp pForm = Program.Start(new[] { strFile });
			aCLEOperation_Hide* pHide = (aCLEOperation_Hide*)bCMemoryAdmin.Alloc(8);
			Module1.Apply(pHide, Externals.GetCurrentWorld()->GetEntityAt(4));
			pForm.SaveWorld();
			pForm.OpenWorld(strFile);
			gCWorld* pWorld = Externals.GetCurrentWorld();
			// The save and reopen must keep the first five entities in this order, so the file
			// round-trip keeps entity order.
			Assert.Equal(new[] { "Village", "Smith", "It_Sword", "It_Apple", "Well" }, EntityNames(pWorld).GetRange(0, 5));
			Assert.Equal(2, pWorld->GetEntityAt(1)->m_iPropertySetCount);
			Assert.Equal(0, pWorld->GetEntityAt(3)->m_enuFlags);
			Assert.Equal(8, pWorld->GetEntityAt(4)->m_enuFlags);
			pForm.CloseWorld();
		}
	}
}
