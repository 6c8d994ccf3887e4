/*
 * Checks two Module1 rules on native values: how a name is recapitalised, and how the SID info
 * vector and an array of 4-byte elements grow and shrink.
 */
using Xunit;

namespace Genome.Tests
{
	public unsafe class Module1RulesTests
	{
		[Fact]
		public void NamesGetEachWordCapitalisedAndLoseTheirUnderscores()
		{
			bCString strName;
			Module1.SetText(&strName, "LEVEL_START.point one\tb");
			Module1.CapitalizeWordsRemoveUnderscores(&strName);
			// Underscores are dropped, and each word starts upper case with the rest lower case. A
			// dot, a space or a tab also starts a new word.
			Assert.Equal("LevelStart.Point One\tB", new string(Module1.GetText(&strName)));
		}

		[Fact]
		public void ReserveGrowsByAnEighthUpTo1024OrNotAtAllAndCompactShrinksToTheCount()
		{
			SIDInfoVector vecInfos;
			Module1.InitSIDInfoVector(&vecInfos);
			Module1.ReserveSIDInfos(&vecInfos, 100, 0);
			Module1.ReserveSIDInfos(&vecInfos, 109, 0);
			// The expected capacity is the request plus an eighth of it: 109 + 13 = 122.
			Assert.Equal(122, vecInfos.m_iCapacity);
			Module1.ReserveSIDInfos(&vecInfos, 20000, 0);
			Module1.ReserveSIDInfos(&vecInfos, 20016, 0);
			// Here the eighth is capped at 1024, giving 20016 + 1024 = 21040. A last argument of
			// -1, as below, reserves exactly the request.
			Assert.Equal(21040, vecInfos.m_iCapacity);
			Module1.ReserveSIDInfos(&vecInfos, 21041, -1);
			Assert.Equal(21041, vecInfos.m_iCapacity);

			int* pArray = stackalloc int[3];
			pArray[0] = (int)bCMemoryAdmin.Alloc(40);
			pArray[1] = 2;
			pArray[2] = 10;
			((int*)pArray[0])[1] = 7;
			Module1.CompactArray4((EntityPointerArray*)pArray);
			Assert.Equal(new[] { 2, 2, 7 }, new[] { pArray[1], pArray[2], ((int*)pArray[0])[1] });
			pArray[1] = 0;
			Module1.CompactArray4((EntityPointerArray*)pArray);
			Assert.Equal(new[] { 0, 0, 0 }, new[] { pArray[0], pArray[1], pArray[2] });
		}
	}
}
