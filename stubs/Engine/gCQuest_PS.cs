// Stand-in for the engine's quest property set (gCQuest_PS), which is not rebuilt: its name and the
// names of the quests it follows (a bCString array {data, count, capacity}).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 16)]
public struct gCQuest_PS
{
	[FieldOffset(0)] public bCString m_strName;
	[FieldOffset(4)] public StringList m_arrPredecessors;
}

internal unsafe partial class Module1
{
	internal static bCString* QuestGetName(gCQuest_PS* a_pQuest)
	{
		return &a_pQuest->m_strName;
	}

	internal static StringList* QuestGetPredecessors(gCQuest_PS* a_pQuest)
	{
		return &a_pQuest->m_arrPredecessors;
	}
}
