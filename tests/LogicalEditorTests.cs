/*
 * Checks logical-editor conditions and operations on hand-built native blocks. Conditions are
 * tested against entities of the sample world, and one condition is written to a stream whose
 * bytes are read back. Operations change entity flags or go through the main form, whose select
 * and delete events record what happened. The form field starts the program once for each test,
 * since xUnit builds a new instance per test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Genome.Tests
{
	public unsafe class LogicalEditorTests
	{
		private readonly aCFormMainApp m_pForm = Program.Start(new[] { "Sample.world" });

		/// <summary>
		/// A ContainsPS condition: mode at +8, the property set names at +12.
		/// </summary>
		private static aCLECondition_ContainsPS* ContainsPS(int a_iMode, params string[] a_arrNames)
		{
			// The block is 24 bytes. Int 2 holds the mode, int 3 points to the name strings (4
			// bytes each), and ints 4 and 5 both get the number of names.
			int* pCondition = (int*)bCMemoryAdmin.Alloc(24);
			pCondition[2] = a_iMode;
			pCondition[3] = (int)bCMemoryAdmin.Alloc((uint)a_arrNames.Length * 4);
			pCondition[4] = pCondition[5] = a_arrNames.Length;
			for (int i = 0; i < a_arrNames.Length; i++)
				Module1.SetText((bCString*)pCondition[3] + i, a_arrNames[i]);
			return (aCLECondition_ContainsPS*)pCondition;
		}

		[Fact]
		public void ConditionsTestTheEntity()
		{
			// Mode 0 needs the entity to have every named set: Smith has the NPC and inventory
			// sets but not the item set. Mode 1 holds for Smith, who lacks gCItem_PS, and fails
			// for It_Apple, which has it.
			Assert.True(Module1.Test(ContainsPS(0, "gCNPC_PS", "gCInventory_PS"), eCPropertySetValues.FindEntity("Smith")));
			Assert.False(Module1.Test(ContainsPS(0, "gCNPC_PS", "gCItem_PS"), eCPropertySetValues.FindEntity("Smith")));
			Assert.True(Module1.Test(ContainsPS(1, "gCItem_PS"), eCPropertySetValues.FindEntity("Smith")));
			Assert.False(Module1.Test(ContainsPS(1, "gCItem_PS"), eCPropertySetValues.FindEntity("It_Apple")));
			// An 8-byte block serves as the children condition. Village has children and Well has
			// none.
			Assert.True(Module1.Test((aCLECondition_HasChildren*)bCMemoryAdmin.Alloc(8), eCPropertySetValues.FindEntity("Village")));
			Assert.False(Module1.Test((aCLECondition_HasChildren*)bCMemoryAdmin.Alloc(8), eCPropertySetValues.FindEntity("Well")));
		}

		[Fact]
		public void WriteStoresVersionFieldsAndFlagsInOrder()
		{
			aCLECondition_ContainsPS* pCondition = ContainsPS(1, "gCNPC_PS");
			((byte*)pCondition)[5] = 1;
			MemoryStream pBytes = new MemoryStream();
			bCOStream* pStream = bCOStream.Create(pBytes);
			Module1.Write(pCondition, pStream);
			bCOStream.Destroy(pStream);
			BinaryReader pReader = new BinaryReader(new MemoryStream(pBytes.ToArray()));
			Assert.Equal(1, pReader.ReadUInt16());
			Assert.Equal(1, pReader.ReadByte());
			Assert.Equal(1u, pReader.ReadUInt32());
			Assert.Equal("gCNPC_PS", new string(pReader.ReadChars(pReader.ReadUInt16())));
			Assert.Equal(1u, pReader.ReadUInt32());
			Assert.Equal(1, pReader.ReadUInt16());
			// ReadBytes(3) giving back only two bytes also proves that the stream ends right after
			// them.
			Assert.Equal(new byte[] { 0, 1 }, pReader.ReadBytes(3));
		}

		[Fact]
		public void OperationsChangeTheWorldThroughTheMainForm()
		{
			// The operation's eight modes start 8 bytes into a 40-byte block, so the cast back to
			// the operation subtracts two ints.
			int* pModes = (int*)bCMemoryAdmin.Alloc(40) + 2;
			int[] arrModes = { 1, 0, 2, 2, 1, 2, 2, 1 };
			for (int i = 0; i < 8; i++)
				pModes[i] = arrModes[i];
			eCEntity* pWell = eCPropertySetValues.FindEntity("Well");
			// Before the operation only bits 27 and 4 are set. Afterwards those two remain, and
			// bits 28, 13, 3 and 2 have been added by the eight modes.
			pWell->m_enuFlags = 1 << 27 | 1 << 4;
			Module1.Apply((aCLEOperation_ModifyEntityFlags*)(pModes - 2), pWell);
			Assert.Equal(1 << 28 | 1 << 27 | 1 << 13 | 1 << 4 | 1 << 3 | 1 << 2, pWell->m_enuFlags);

			List<string> arrEvents = new List<string>();
			m_pForm.SelectEntityEvent += (s, e) => arrEvents.Add("select " + new string(Module1.GetText(&e.m_pSelectedEntity->m_strName)));
			m_pForm.DeleteEntityEvent += (s, e) => arrEvents.Add("delete " + new string(Module1.GetText(&e.m_pDeletedEntity->m_strName)));
			Assert.True(Module1.Apply((aCLEOperation_Select*)bCMemoryAdmin.Alloc(8), eCPropertySetValues.FindEntity("It_Apple")));
			int iCount = Externals.GetCurrentWorld()->m_iEntityCount;
			Assert.True(Module1.Apply((aCLEOperation_Delete*)bCMemoryAdmin.Alloc(8), eCPropertySetValues.FindEntity("Village")));
			Assert.Equal(new[] { "select It_Apple", "delete Village" }, arrEvents);
			// Deleting Village lowers the world's entity count by five in this one call.
			Assert.Equal(iCount - 5, Externals.GetCurrentWorld()->m_iEntityCount);
		}
	}
}
