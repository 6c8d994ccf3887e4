// Stand-in for the engine's info manager (gCInfoManager) with its infos (gCInfo_PS), quests
// (gCQuest_PS) and game events, which are not rebuilt. They belong to the current world and are read
// from and written to its XML file: <GameEvent Name>, <Quest Name> with <Predecessor Name>, and
// <Info Name Folder Owner Quest Type Text ReadOnly> with <Condition Type Value> and
// <Script Command Entity1 Entity2 ID1 ID2> children. All objects live in the native arena.
using System.Runtime.InteropServices;
using System.Xml;

/// <summary>
/// An info: owner (the owning NPC's template name; the info owns the buffer), name, folder path,
/// quest, text, info type, read-only flag, conditions ({data, count, capacity} of (type, value)
/// string pairs) and script lines ({data, count, capacity} of 5 strings: command, entity 1,
/// entity 2, ID 1, ID 2).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 52)]
public struct gCInfo_PS
{
	[FieldOffset(0)] public bCString mOwner;
	[FieldOffset(4)] public bCString m_strName;
	[FieldOffset(8)] public bCString m_strFolder;
	[FieldOffset(12)] public bCString m_strQuest;
	[FieldOffset(16)] public bCString m_strText;
	[FieldOffset(20)] public bCString m_strInfoType;
	[FieldOffset(24)] public int m_bReadOnly;
	[FieldOffset(28)] public int m_pConditions;
	[FieldOffset(32)] public int m_iConditionCount;
	[FieldOffset(40)] public int m_pScript;
	[FieldOffset(44)] public int m_iScriptCount;
}

/// <summary>
/// The world's infos, quests and game events, each a {data, count, capacity} array of 4-byte
/// values (gCInfo_PS*, gCQuest_PS*, bCString).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 36)]
public unsafe struct gCInfoManager
{
	[FieldOffset(0)] public int m_pInfos;
	[FieldOffset(4)] public int m_iInfoCount;
	[FieldOffset(12)] public int m_pQuests;
	[FieldOffset(16)] public int m_iQuestCount;
	[FieldOffset(24)] public int m_pGameEvents;
	[FieldOffset(28)] public int m_iGameEventCount;

	private static gCInfoManager* s_pCurrent;

	/// <summary>
	/// The current world's info manager, or null when no world is open.
	/// </summary>
	public static gCInfoManager* GetInstance()
	{
		return gCWorld.s_pCurrent != null ? s_pCurrent : null;
	}

	public gCInfo_PS* GetInfoAt(int a_iIndex)
	{
		return (gCInfo_PS*)((int*)m_pInfos)[a_iIndex];
	}

	public gCQuest_PS* GetQuestAt(int a_iIndex)
	{
		return (gCQuest_PS*)((int*)m_pQuests)[a_iIndex];
	}

	public bCString* GetGameEventAt(int a_iIndex)
	{
		return (bCString*)m_pGameEvents + a_iIndex;
	}

	private static void AppendText(int* a_pArray, string a_strText)
	{
		bCString strText;
		*(int*)&strText = 0;
		Module1.SetText(&strText, a_strText);
		gCWorld.Append(a_pArray, *(int*)&strText);
	}

	/// <summary>
	/// A new empty info at the end of the manager's infos.
	/// </summary>
	public static gCInfo_PS* AddInfo(gCInfoManager* a_pManager)
	{
		gCInfo_PS* pInfo = (gCInfo_PS*)bCMemoryAdmin.Alloc((uint)sizeof(gCInfo_PS));
		gCWorld.Append(&a_pManager->m_pInfos, (int)pInfo);
		return pInfo;
	}

	public static void AddCondition(gCInfo_PS* a_pInfo, string a_strType, string a_strValue)
	{
		bCString* pPair = (bCString*)bCMemoryAdmin.Alloc(8);
		Module1.SetText(pPair, a_strType);
		Module1.SetText(pPair + 1, a_strValue);
		gCWorld.Append(&a_pInfo->m_pConditions, (int)pPair);
	}

	public static bCString* GetConditionAt(gCInfo_PS* a_pInfo, int a_iIndex)
	{
		return (bCString*)((int*)a_pInfo->m_pConditions)[a_iIndex];
	}

	public static void RemoveConditionAt(gCInfo_PS* a_pInfo, int a_iIndex)
	{
		bCString* pPair = GetConditionAt(a_pInfo, a_iIndex);
		Module1.StringDestruct(pPair);
		Module1.StringDestruct(pPair + 1);
		bCMemoryAdmin.Free(pPair);
		int* pSlots = (int*)a_pInfo->m_pConditions;
		for (int i = a_iIndex + 1; i < a_pInfo->m_iConditionCount; i++)
			pSlots[i - 1] = pSlots[i];
		a_pInfo->m_iConditionCount--;
	}

	/// <summary>
	/// The script line's five strings.
	/// </summary>
	public static bCString* GetScriptLineAt(gCInfo_PS* a_pInfo, int a_iIndex)
	{
		return (bCString*)((int*)a_pInfo->m_pScript)[a_iIndex];
	}

	/// <summary>
	/// Takes the info out of the manager and frees it.
	/// </summary>
	public static void RemoveInfo(gCInfoManager* a_pManager, gCInfo_PS* a_pInfo)
	{
		Module1.ListRemove((EntityPointerArray*)&a_pManager->m_pInfos, (eCEntity**)&a_pInfo);
		FreeInfo(a_pInfo);
	}

	private static void FreeInfo(gCInfo_PS* a_pInfo)
	{
		while (a_pInfo->m_iConditionCount > 0)
			RemoveConditionAt(a_pInfo, 0);
		for (int i = 0; i < a_pInfo->m_iScriptCount; i++)
		{
			bCString* pLine = GetScriptLineAt(a_pInfo, i);
			for (int j = 0; j < 5; j++)
				Module1.StringDestruct(pLine + j);
			bCMemoryAdmin.Free(pLine);
		}
		for (int j = 0; j < 6; j++)
			Module1.StringDestruct((bCString*)a_pInfo + j);
		bCMemoryAdmin.Free((void*)a_pInfo->m_pConditions);
		bCMemoryAdmin.Free((void*)a_pInfo->m_pScript);
		bCMemoryAdmin.Free(a_pInfo);
	}

	private static void Free(gCInfoManager* a_pManager)
	{
		for (int i = 0; i < a_pManager->m_iInfoCount; i++)
			FreeInfo(a_pManager->GetInfoAt(i));
		for (int i = 0; i < a_pManager->m_iQuestCount; i++)
		{
			gCQuest_PS* pQuest = a_pManager->GetQuestAt(i);
			Module1.StringDestruct(&pQuest->m_strName);
			int* pPredecessors = (int*)&pQuest->m_arrPredecessors;
			for (int j = 0; j < pPredecessors[1]; j++)
				Module1.StringDestruct((bCString*)pPredecessors[0] + j);
			bCMemoryAdmin.Free((void*)pPredecessors[0]);
			bCMemoryAdmin.Free(pQuest);
		}
		for (int i = 0; i < a_pManager->m_iGameEventCount; i++)
			Module1.StringDestruct(a_pManager->GetGameEventAt(i));
		bCMemoryAdmin.Free((void*)a_pManager->m_pInfos);
		bCMemoryAdmin.Free((void*)a_pManager->m_pQuests);
		bCMemoryAdmin.Free((void*)a_pManager->m_pGameEvents);
		bCMemoryAdmin.Free(a_pManager);
	}

	private static string Text(bCString* a_pString)
	{
		return new string(Module1.GetText(a_pString));
	}

	/// <summary>
	/// Replaces the previous world's infos, quests and game events with those of the world file.
	/// </summary>
	public static void Load(XmlElement a_xmlWorld)
	{
		if (s_pCurrent != null)
			Free(s_pCurrent);
		gCInfoManager* pManager = (gCInfoManager*)bCMemoryAdmin.Alloc((uint)sizeof(gCInfoManager));
		foreach (XmlElement xmlEvent in a_xmlWorld.SelectNodes("GameEvent"))
			AppendText(&pManager->m_pGameEvents, xmlEvent.GetAttribute("Name"));
		foreach (XmlElement xmlQuest in a_xmlWorld.SelectNodes("Quest"))
		{
			gCQuest_PS* pQuest = (gCQuest_PS*)bCMemoryAdmin.Alloc((uint)sizeof(gCQuest_PS));
			Module1.SetText(&pQuest->m_strName, xmlQuest.GetAttribute("Name"));
			foreach (XmlElement xmlPredecessor in xmlQuest.SelectNodes("Predecessor"))
				AppendText((int*)&pQuest->m_arrPredecessors, xmlPredecessor.GetAttribute("Name"));
			gCWorld.Append(&pManager->m_pQuests, (int)pQuest);
		}
		foreach (XmlElement xmlInfo in a_xmlWorld.SelectNodes("Info"))
		{
			gCInfo_PS* pInfo = AddInfo(pManager);
			Module1.SetText(&pInfo->mOwner, xmlInfo.GetAttribute("Owner"));
			Module1.SetText(&pInfo->m_strName, xmlInfo.GetAttribute("Name"));
			Module1.SetText(&pInfo->m_strFolder, xmlInfo.GetAttribute("Folder"));
			Module1.SetText(&pInfo->m_strQuest, xmlInfo.GetAttribute("Quest"));
			Module1.SetText(&pInfo->m_strText, xmlInfo.GetAttribute("Text"));
			Module1.SetText(&pInfo->m_strInfoType, xmlInfo.GetAttribute("Type"));
			pInfo->m_bReadOnly = xmlInfo.GetAttribute("ReadOnly") == "1" ? 1 : 0;
			foreach (XmlElement xmlCondition in xmlInfo.SelectNodes("Condition"))
				AddCondition(pInfo, xmlCondition.GetAttribute("Type"), xmlCondition.GetAttribute("Value"));
			foreach (XmlElement xmlLine in xmlInfo.SelectNodes("Script"))
			{
				bCString* pLine = (bCString*)bCMemoryAdmin.Alloc(20);
				Module1.SetText(pLine, xmlLine.GetAttribute("Command"));
				Module1.SetText(pLine + 1, xmlLine.GetAttribute("Entity1"));
				Module1.SetText(pLine + 2, xmlLine.GetAttribute("Entity2"));
				Module1.SetText(pLine + 3, xmlLine.GetAttribute("ID1"));
				Module1.SetText(pLine + 4, xmlLine.GetAttribute("ID2"));
				gCWorld.Append(&pInfo->m_pScript, (int)pLine);
			}
		}
		s_pCurrent = pManager;
	}

	/// <summary>
	/// Writes the current world's infos, quests and game events into the world file's root.
	/// </summary>
	public static void Save(XmlElement a_xmlWorld)
	{
		gCInfoManager* pManager = GetInstance();
		if (pManager == null)
			return;
		XmlDocument xmlDocument = a_xmlWorld.OwnerDocument;
		for (int i = 0; i < pManager->m_iGameEventCount; i++)
		{
			XmlElement xmlEvent = (XmlElement)a_xmlWorld.AppendChild(xmlDocument.CreateElement("GameEvent"));
			xmlEvent.SetAttribute("Name", Text(pManager->GetGameEventAt(i)));
		}
		for (int i = 0; i < pManager->m_iQuestCount; i++)
		{
			gCQuest_PS* pQuest = pManager->GetQuestAt(i);
			XmlElement xmlQuest = (XmlElement)a_xmlWorld.AppendChild(xmlDocument.CreateElement("Quest"));
			xmlQuest.SetAttribute("Name", Text(&pQuest->m_strName));
			int* pPredecessors = (int*)&pQuest->m_arrPredecessors;
			for (int j = 0; j < pPredecessors[1]; j++)
				((XmlElement)xmlQuest.AppendChild(xmlDocument.CreateElement("Predecessor"))).SetAttribute("Name", Text((bCString*)pPredecessors[0] + j));
		}
		for (int i = 0; i < pManager->m_iInfoCount; i++)
		{
			gCInfo_PS* pInfo = pManager->GetInfoAt(i);
			XmlElement xmlInfo = (XmlElement)a_xmlWorld.AppendChild(xmlDocument.CreateElement("Info"));
			xmlInfo.SetAttribute("Name", Text(&pInfo->m_strName));
			xmlInfo.SetAttribute("Folder", Text(&pInfo->m_strFolder));
			xmlInfo.SetAttribute("Owner", Text(&pInfo->mOwner));
			xmlInfo.SetAttribute("Quest", Text(&pInfo->m_strQuest));
			xmlInfo.SetAttribute("Type", Text(&pInfo->m_strInfoType));
			xmlInfo.SetAttribute("Text", Text(&pInfo->m_strText));
			if (pInfo->m_bReadOnly != 0)
				xmlInfo.SetAttribute("ReadOnly", "1");
			for (int j = 0; j < pInfo->m_iConditionCount; j++)
			{
				bCString* pPair = GetConditionAt(pInfo, j);
				XmlElement xmlCondition = (XmlElement)xmlInfo.AppendChild(xmlDocument.CreateElement("Condition"));
				xmlCondition.SetAttribute("Type", Text(pPair));
				xmlCondition.SetAttribute("Value", Text(pPair + 1));
			}
			for (int j = 0; j < pInfo->m_iScriptCount; j++)
			{
				bCString* pLine = GetScriptLineAt(pInfo, j);
				XmlElement xmlLine = (XmlElement)xmlInfo.AppendChild(xmlDocument.CreateElement("Script"));
				xmlLine.SetAttribute("Command", Text(pLine));
				xmlLine.SetAttribute("Entity1", Text(pLine + 1));
				xmlLine.SetAttribute("Entity2", Text(pLine + 2));
				xmlLine.SetAttribute("ID1", Text(pLine + 3));
				xmlLine.SetAttribute("ID2", Text(pLine + 4));
			}
		}
	}
}

public static unsafe partial class Externals
{
	/// <summary>
	/// The info's folder path string.
	/// </summary>
	public static bCString* GetInfoPathBuffer(gCInfo_PS* a_pInfo)
	{
		return &a_pInfo->m_strFolder;
	}

	/// <summary>
	/// The info's slot in the current info manager's infos, or null.
	/// </summary>
	public static gCInfo_PS** GetInfoEntry(gCInfo_PS* a_pInfo)
	{
		gCInfoManager* pManager = gCInfoManager.GetInstance();
		if (pManager == null)
			return null;
		for (int i = 0; i < pManager->m_iInfoCount; i++)
			if (pManager->GetInfoAt(i) == a_pInfo)
				return (gCInfo_PS**)(pManager->m_pInfos + i * 4);
		return null;
	}

	/// <summary>
	/// Swaps the infos of two 4-byte slots of the manager's infos.
	/// </summary>
	public static bool SwitchInfo(gCInfoManager* a_pManager, gCInfo_PS** a_pEntry1, gCInfo_PS** a_pEntry2)
	{
		if (a_pManager == null || a_pEntry1 == null || a_pEntry2 == null)
			return false;
		int pInfo = *(int*)a_pEntry1;
		*(int*)a_pEntry1 = *(int*)a_pEntry2;
		*(int*)a_pEntry2 = pInfo;
		return true;
	}
}
