/*
 * Exercises the native array helpers directly on raw memory. Each test lays out an array header by
 * hand, calls an append, reserve, set-count or remove routine, and checks the header words and
 * slot contents through pointer offsets. The larger arrays start with the data pointer, followed
 * by the count and the capacity. The small arrays start with a 16-bit capacity and a 16-bit count,
 * followed by the data pointer at byte 4.
 */
using System.Collections.Generic;
using Xunit;

namespace Genome.Tests
{
	/// <summary>
	/// The growth and remove rules of the native arrays in Module1.ProjectExplorerAndStringArrays.cs and Module1.EditorAdminAndArrays.cs.
	/// </summary>
	public unsafe class Module1ArrayTests
	{
		[Fact]
		public void SmallArrayAppendGrowsByFourThenSixteenThenAQuarterAndKeepsTheItems()
		{
			FoundPickElementSmallArray* pArray = (FoundPickElementSmallArray*)bCMemoryAdmin.Alloc(8);
			// Each appended element is 32 bytes, and byte 28 of each one holds the loop index so
			// that the stored copies can be checked afterwards.
			byte* pItem = stackalloc byte[32];
			List<int> arrCapacities = new List<int>();
			for (int i = 0; i < 100; i++)
			{
				*(int*)(pItem + 28) = i;
				Assert.Equal(i, Module1.AddFoundPickElement(pArray, (aCPickingSupporter.aSFoundPickElement*)pItem));
				if (arrCapacities.Count == 0 || arrCapacities[arrCapacities.Count - 1] != *(ushort*)pArray)
					arrCapacities.Add(*(ushort*)pArray);
			}
			// The capacity grows by four up to 12, then by sixteen up to 76, then by a quarter of
			// itself: 76 + 19 = 95 and 95 + 23 = 118.
			Assert.Equal(new[] { 4, 8, 12, 28, 44, 60, 76, 95, 118 }, arrCapacities);
			for (int i = 0; i < 100; i++)
				Assert.Equal(i, *(int*)(*(int*)((byte*)pArray + 4) + i * 32 + 28));
		}

		[Fact]
		public void ArrayAppendReservesAnEighthAtLeastEightAndSetsUpTheNewAndTheDroppedSlots()
		{
			StringArray* pStrings = Module1.StringArrayConstruct((StringArray*)bCMemoryAdmin.Alloc(12));
			bCString strText;
			for (int i = 0; i < 10; i++)
			{
				Module1.StringConstruct(&strText);
				Module1.SetText(&strText, "s" + i);
				Module1.StringArrayAdd(pStrings, &strText);
				// The first add reserves nine slots, and only the tenth add grows the array, to
				// 18.
				Assert.Equal(i < 9 ? 9 : 18, *(int*)((byte*)pStrings + 8));
			}
			for (int i = 0; i < 10; i++)
				Assert.Equal("s" + i, new string(Module1.GetText(Module1.StringListAt((StringList*)pStrings, i))));
			// Shrinking to two elements leaves the first word of the dropped slot 2 at zero.
			Module1.StringArraySetCount(pStrings, 2, 0);
			Assert.Equal(new[] { 2, 0 }, new[] { *(int*)((byte*)pStrings + 4), *(int*)Module1.StringListAt((StringList*)pStrings, 2) });
			// Reserve(40, 5) sets the capacity to 45, the sum of its two arguments.
			Module1.StringArrayReserve(pStrings, 40, 5);
			Assert.Equal(45, *(int*)((byte*)pStrings + 8));

			InsertTypeArray* pTypes = (InsertTypeArray*)bCMemoryAdmin.Alloc(12);
			for (int i = 0; i < 3; i++)
				*(int*)((byte*)Module1.InsertTypeArrayAdd(pTypes) + 36) = 7;
			Assert.Equal(new[] { 3, 9 }, new[] { *(int*)((byte*)pTypes + 4), *(int*)((byte*)pTypes + 8) });
			int* pData = (int*)*(int*)pTypes;
			// Slots are 17 ints each. After three adds that each write 7 to int 9, the fourth,
			// still unused slot already holds 1 there, so new slots are set up when they are
			// reserved.
			Assert.Equal(new[] { 7, 7, 7, 1 }, new[] { pData[9], pData[17 + 9], pData[34 + 9], pData[51 + 9] });
			pData[34 + 4] = 5;
			Module1.InsertTypeArraySetCount(pTypes, 2, 0);
			// Dropping slot 2 resets it: int 4 goes back from 5 to 0 and int 9 back to 1.
			Assert.Equal(new[] { 2, 0, 1 }, new[] { *(int*)((byte*)pTypes + 4), pData[34 + 4], pData[34 + 9] });
		}

		[Fact]
		public void RemoveAtShiftsTheTailDownOneSlot()
		{
			UntypedList* pList = (UntypedList*)bCMemoryAdmin.Alloc(12);
			int* pData = (int*)bCMemoryAdmin.Alloc(16);
			for (int i = 0; i < 4; i++)
				pData[i] = 10 * (i + 1);
			*(int*)pList = (int)pData;
			*(int*)((byte*)pList + 4) = 4;
			Module1.ListRemoveAt(pList, 1);
			Module1.ListRemoveAt(pList, 3);
			Module1.ListRemoveAt(pList, -1);
			// Removing index 1 of [10, 20, 30, 40] shifts 30 and 40 down and leaves a count of 3.
			// Indexes 3 and -1 are then out of range and change nothing.
			Assert.Equal(new[] { 3, 10, 30, 40 }, new[] { *(int*)((byte*)pList + 4), pData[0], pData[1], pData[2] });

			EntityPointerSmallArray* pSmall = (EntityPointerSmallArray*)bCMemoryAdmin.Alloc(8);
			for (ushort i = 0; i < 5; i++)
			{
				// Grow is called before each write, and the count, kept in the second ushort, is
				// set by hand afterwards.
				Module1.SmallArrayGrow(pSmall);
				*(int*)Module1.GetEntityAt(pSmall, i) = i + 1;
				*((ushort*)pSmall + 1) = (ushort)(i + 1);
			}
			Module1.SmallArrayRemoveAt(pSmall, 1);
			// Removing index 1 from the entries 1 to 5 leaves 1, 3, 4, 5 and a count of four.
			Assert.Equal(new[] { 4, 1, 3, 4, 5 }, new[] { (int)Module1.SmallArrayCount(pSmall), *(int*)Module1.GetEntityAt(pSmall, 0), *(int*)Module1.GetEntityAt(pSmall, 1), *(int*)Module1.GetEntityAt(pSmall, 2), *(int*)Module1.GetEntityAt(pSmall, 3) });
		}
	}
}
