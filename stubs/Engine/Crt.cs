// Stand-in for the C runtime functions that the decompiled code calls.
internal unsafe partial class Module1
{
	internal static void* memmove(void* a_pTarget, void* a_pSource, uint a_uSize)
	{
		System.Buffer.MemoryCopy(a_pSource, a_pTarget, a_uSize, a_uSize);
		return a_pTarget;
	}

	internal static void* memmove(int a_pTarget, int a_pSource, uint a_uSize)
	{
		return memmove((void*)a_pTarget, (void*)a_pSource, a_uSize);
	}

	internal static int toupper(int a_iChar)
	{
		// Only ASCII letters change here, whatever the C locale.
		return a_iChar >= 'a' && a_iChar <= 'z' ? a_iChar - 32 : a_iChar;
	}

	internal static int tolower(int a_iChar)
	{
		return a_iChar >= 'A' && a_iChar <= 'Z' ? a_iChar + 32 : a_iChar;
	}
}
