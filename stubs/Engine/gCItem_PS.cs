// Stand-in for the engine's item property set (gCItem_PS), which is not rebuilt: the item's texts,
// numbers, flags, map coordinates, map texts and script lines in the native arena. A world keeps
// them as the (name, value) pairs of the entity's "gCItem_PS" property set: LoadItems builds every
// item of a world from its pairs, Save writes an item back into them, and the world file stores the
// pairs. The lists of categories, use types, damage types and skills stand in for the engine's.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public unsafe struct gCItem_PS
{
	/// <summary>
	/// A script line: command, two entity names and two IDs.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 20)]
	public struct SScriptLine
	{
		public bCString sCommand;
		public bCString sEntityName1;
		public bCString sEntityName2;
		public bCString sID1;
		public bCString sID2;
	}

	/// <summary>
	/// A text on the map at a position.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	public struct SMapText
	{
		public bCString sText;
		public int iPosX;
		public int iPosY;
		public int iPosZ;
	}

	public struct SScriptLineArray
	{
		public SScriptLine* m_pData;
		public int m_Size;
	}

	public struct SMapTextArray
	{
		public SMapText* m_pData;
		public int m_Size;
	}

	// texts, in the order of s_arrTextNames
	public bCString m_strName;
	public bCString m_strFocusName;
	public bCString m_strDescription;
	public bCString m_strInventoryVisual;
	public bCString m_strVisualMesh;
	public bCString m_strOnUseScript;
	public bCString m_strWorldItem;
	public bCString m_strInventoryItem;
	public bCString m_strSkill;
	public bCString m_strSpell;
	public bCString m_strArmorSet;
	public bCString m_strReqAttrib1;
	public bCString m_strReqAttrib2;
	public bCString m_strReqAttrib3;
	public bCString m_strReqAttrib4;
	public bCString m_strReqSkill1;
	public bCString m_strReqSkill2;
	public bCString m_strModAttrib1;
	public bCString m_strModAttrib2;
	public bCString m_strModAttrib3;
	public bCString m_strModAttrib4;
	public bCString m_strModAttrib5;
	public bCString m_strModAttrib6;
	public bCString m_strModSkill1;
	public bCString m_strModSkill2;
	public bCString m_strBookScreenVisual;
	public bCString m_strBookFont;
	public bCString m_strBookHeader;
	public bCString m_strBookTextLeft;
	public bCString m_strBookTextRight;
	public bCString m_strLetterScreenVisual;
	public bCString m_strLetterFont;
	public bCString m_strLetterHeader;
	public bCString m_strLetterText;
	public bCString m_strMapScreenVisual;
	public bCString m_strMapFont;
	// numbers, in the order of s_arrNumberNames; the first three index Categories, UseTypes and
	// DamageTypes, the operators index the lists of the editor's operator combos
	public int m_enuCategory;
	public int m_enuUseType;
	public int m_enuDamageType;
	public int m_iGoldValue;
	public int m_iDamageAmount;
	public int m_enuReqAttribOp1;
	public int m_enuReqAttribOp2;
	public int m_enuReqAttribOp3;
	public int m_enuReqAttribOp4;
	public int m_iReqAttribValue1;
	public int m_iReqAttribValue2;
	public int m_iReqAttribValue3;
	public int m_iReqAttribValue4;
	public int m_enuModAttribOp1;
	public int m_enuModAttribOp2;
	public int m_enuModAttribOp3;
	public int m_enuModAttribOp4;
	public int m_enuModAttribOp5;
	public int m_enuModAttribOp6;
	public int m_iModAttribValue1;
	public int m_iModAttribValue2;
	public int m_iModAttribValue3;
	public int m_iModAttribValue4;
	public int m_iModAttribValue5;
	public int m_iModAttribValue6;
	public int m_bMissionItem;
	public int m_bPermanent;
	// one bit per entry of Qualities
	public int m_enuQuality;
	public bCVector m_vecMapLevelCoords1;
	public bCVector m_vecMapLevelCoords2;
	public SMapTextArray m_MapTexts;
	public SScriptLineArray m_Script;
	public eCEntityPropertySet* m_pPropertySet;

	public static readonly string[] Categories = { "None", "Weapon", "Armor", "Food", "Potion", "Document", "Key", "Misc" };
	public static readonly string[] UseTypes = { "None", "Equip", "Eat", "Drink", "Read", "Apply" };
	public static readonly string[] DamageTypes = { "None", "Blade", "Blunt", "Missile", "Fire", "Ice", "Magic" };
	public static readonly string[] Qualities = { "Diseased", "Poisoned", "Frozen", "Sharp", "Blessed", "Forged", "Burning", "Worn" };
	public static readonly string[] Skills = { "OneHanded", "TwoHanded", "Bow", "Smithing", "Alchemy", "Reading", "Lockpicking", "Magic" };

	private static readonly string[] s_arrTextNames = { "Name", "FocusName", "Description", "InventoryVisual", "VisualMesh", "OnUseScript",
		"WorldItem", "InventoryItem", "Skill", "Spell", "ArmorSet", "ReqAttrib1", "ReqAttrib2", "ReqAttrib3", "ReqAttrib4", "ReqSkill1", "ReqSkill2",
		"ModAttrib1", "ModAttrib2", "ModAttrib3", "ModAttrib4", "ModAttrib5", "ModAttrib6", "ModSkill1", "ModSkill2",
		"BookScreenVisual", "BookFont", "BookHeader", "BookTextLeft", "BookTextRight", "LetterScreenVisual", "LetterFont", "LetterHeader", "LetterText",
		"MapScreenVisual", "MapFont" };
	private static readonly string[] s_arrNumberNames = { "Category", "UseType", "DamageType", "GoldValue", "DamageAmount",
		"ReqAttribOp1", "ReqAttribOp2", "ReqAttribOp3", "ReqAttribOp4", "ReqAttribValue1", "ReqAttribValue2", "ReqAttribValue3", "ReqAttribValue4",
		"ModAttribOp1", "ModAttribOp2", "ModAttribOp3", "ModAttribOp4", "ModAttribOp5", "ModAttribOp6",
		"ModAttribValue1", "ModAttribValue2", "ModAttribValue3", "ModAttribValue4", "ModAttribValue5", "ModAttribValue6", "MissionItem", "Permanent" };
	private static readonly string[][] s_arrEnumNames = { Categories, UseTypes, DamageTypes };
	private static readonly string[] s_arrCoordNames = { "MapLevelX1", "MapLevelY1", "MapLevelZ1", "MapLevelX2", "MapLevelY2", "MapLevelZ2" };

	// the items of the current world, by their property set
	private static readonly Dictionary<int, int> s_mapItems = new Dictionary<int, int>();

	/// <summary>
	/// The item property set of the entity, or null when it has none. A set that came into the
	/// world after it was loaded is built from its pairs on first use.
	/// </summary>
	public static gCItem_PS* GetItem(eCEntity* a_pEntity)
	{
		bCString strClass;
		Module1.StringConstruct(&strClass);
		Module1.SetText(&strClass, "gCItem_PS");
		eCEntityPropertySet* pSet = Module1.EntityGetPropertySet(a_pEntity, &strClass);
		Module1.StringDestruct(&strClass);
		if (pSet == null)
			return null;
		int pItem;
		if (!s_mapItems.TryGetValue((int)pSet, out pItem))
			s_mapItems[(int)pSet] = pItem = (int)NewItem(pSet);
		return (gCItem_PS*)pItem;
	}

	/// <summary>
	/// Builds the items of a freshly loaded world from their property sets; the items of the world
	/// before are freed.
	/// </summary>
	internal static void LoadItems(gCWorld* a_pWorld)
	{
		foreach (int pItem in s_mapItems.Values)
			Free((gCItem_PS*)pItem);
		s_mapItems.Clear();
		for (int i = 0; i < a_pWorld->m_iEntityCount; i++)
			GetItem(a_pWorld->GetEntityAt(i));
	}

	private static gCItem_PS* NewItem(eCEntityPropertySet* a_pSet)
	{
		gCItem_PS* pItem = (gCItem_PS*)bCMemoryAdmin.Alloc((uint)sizeof(gCItem_PS));
		pItem->m_pPropertySet = a_pSet;
		for (int j = 0; j < a_pSet->m_iPropertyCount; j++)
		{
			bCString* pPair = (bCString*)((int*)a_pSet->m_pProperties)[j];
			pItem->SetProperty(new string(Module1.GetText(pPair)), new string(Module1.GetText(pPair + 1)));
		}
		return pItem;
	}

	private void SetProperty(string a_strName, string a_strValue)
	{
		fixed (gCItem_PS* pThis = &this)
		{
			int iIndex;
			if ((iIndex = Array.IndexOf(s_arrTextNames, a_strName)) >= 0)
				Module1.SetText(&pThis->m_strName + iIndex, a_strValue);
			else if ((iIndex = Array.IndexOf(s_arrNumberNames, a_strName)) >= 0)
				(&pThis->m_enuCategory)[iIndex] = iIndex < s_arrEnumNames.Length ? Array.IndexOf(s_arrEnumNames[iIndex], a_strValue) : int.Parse(a_strValue);
			else if ((iIndex = Array.IndexOf(s_arrCoordNames, a_strName)) >= 0)
				(&pThis->m_vecMapLevelCoords1.x)[iIndex] = float.Parse(a_strValue, CultureInfo.InvariantCulture);
			else if (a_strName == "Quality")
			{
				foreach (string strQuality in a_strValue.Split(','))
					pThis->m_enuQuality |= 1 << Array.IndexOf(Qualities, strQuality.Trim());
			}
			else if (a_strName == "MapText")
			{
				string[] arrParts = a_strValue.Split(new[] { '|' }, 4);
				ResizeMapTexts(pThis, pThis->m_MapTexts.m_Size + 1);
				SMapText* pText = pThis->m_MapTexts.m_pData + pThis->m_MapTexts.m_Size - 1;
				pText->iPosX = int.Parse(arrParts[0]);
				pText->iPosY = int.Parse(arrParts[1]);
				pText->iPosZ = int.Parse(arrParts[2]);
				Module1.SetText(&pText->sText, arrParts[3]);
			}
			else if (a_strName == "Script")
			{
				string[] arrParts = a_strValue.Split('|');
				ResizeScript(pThis, pThis->m_Script.m_Size + 1);
				for (int i = 0; i < 5; i++)
					Module1.SetText(&pThis->m_Script.m_pData[pThis->m_Script.m_Size - 1].sCommand + i, arrParts[i]);
			}
		}
	}

	/// <summary>
	/// Writes the item into the pairs of its property set, so that saving the world stores it.
	/// Texts that are empty and numbers that are 0 are left out.
	/// </summary>
	public static void Save(gCItem_PS* a_pItem)
	{
		eCEntityPropertySet* pSet = a_pItem->m_pPropertySet;
		for (int j = 0; j < pSet->m_iPropertyCount; j++)
		{
			bCString* pPair = (bCString*)((int*)pSet->m_pProperties)[j];
			Module1.StringDestruct(pPair);
			Module1.StringDestruct(pPair + 1);
			bCMemoryAdmin.Free(pPair);
		}
		pSet->m_iPropertyCount = 0;
		for (int i = 0; i < s_arrTextNames.Length; i++)
			if (!Module1.StringIsEmpty(&a_pItem->m_strName + i))
				AddProperty(pSet, s_arrTextNames[i], new string(Module1.GetText(&a_pItem->m_strName + i)));
		for (int i = 0; i < s_arrNumberNames.Length; i++)
		{
			int iValue = (&a_pItem->m_enuCategory)[i];
			if (iValue != 0)
				AddProperty(pSet, s_arrNumberNames[i], i < s_arrEnumNames.Length ? s_arrEnumNames[i][iValue] : iValue.ToString());
		}
		for (int i = 0; i < s_arrCoordNames.Length; i++)
			if ((&a_pItem->m_vecMapLevelCoords1.x)[i] != 0)
				AddProperty(pSet, s_arrCoordNames[i], (&a_pItem->m_vecMapLevelCoords1.x)[i].ToString(CultureInfo.InvariantCulture));
		List<string> arrQualities = new List<string>();
		for (int i = 0; i < Qualities.Length; i++)
			if ((a_pItem->m_enuQuality & 1 << i) != 0)
				arrQualities.Add(Qualities[i]);
		if (arrQualities.Count > 0)
			AddProperty(pSet, "Quality", string.Join(", ", arrQualities));
		for (int i = 0; i < a_pItem->m_MapTexts.m_Size; i++)
		{
			SMapText* pText = a_pItem->m_MapTexts.m_pData + i;
			AddProperty(pSet, "MapText", pText->iPosX + "|" + pText->iPosY + "|" + pText->iPosZ + "|" + new string(Module1.GetText(&pText->sText)));
		}
		for (int i = 0; i < a_pItem->m_Script.m_Size; i++)
		{
			string[] arrParts = new string[5];
			for (int j = 0; j < 5; j++)
				arrParts[j] = new string(Module1.GetText(&a_pItem->m_Script.m_pData[i].sCommand + j));
			AddProperty(pSet, "Script", string.Join("|", arrParts));
		}
	}

	private static void AddProperty(eCEntityPropertySet* a_pSet, string a_strName, string a_strValue)
	{
		bCString* pPair = (bCString*)bCMemoryAdmin.Alloc(8);
		Module1.SetText(pPair, a_strName);
		Module1.SetText(pPair + 1, a_strValue);
		gCWorld.Append(&a_pSet->m_pProperties, (int)pPair);
	}

	/// <summary>
	/// Gives the script a_iSize lines: the first lines stay, new lines are empty.
	/// </summary>
	public static void ResizeScript(gCItem_PS* a_pItem, int a_iSize)
	{
		for (int i = a_iSize * 5; i < a_pItem->m_Script.m_Size * 5; i++)
			Module1.StringDestruct(&a_pItem->m_Script.m_pData->sCommand + i);
		a_pItem->m_Script.m_pData = (SScriptLine*)bCMemoryAdmin.Realloc(a_pItem->m_Script.m_pData, (uint)(a_iSize * sizeof(SScriptLine)));
		a_pItem->m_Script.m_Size = a_iSize;
	}

	/// <summary>
	/// Gives the map a_iSize texts: the first texts stay, new texts are empty.
	/// </summary>
	public static void ResizeMapTexts(gCItem_PS* a_pItem, int a_iSize)
	{
		for (int i = a_iSize; i < a_pItem->m_MapTexts.m_Size; i++)
			Module1.StringDestruct(&a_pItem->m_MapTexts.m_pData[i].sText);
		a_pItem->m_MapTexts.m_pData = (SMapText*)bCMemoryAdmin.Realloc(a_pItem->m_MapTexts.m_pData, (uint)(a_iSize * sizeof(SMapText)));
		a_pItem->m_MapTexts.m_Size = a_iSize;
	}

	private static void Free(gCItem_PS* a_pItem)
	{
		for (int i = 0; i < s_arrTextNames.Length; i++)
			Module1.StringDestruct(&a_pItem->m_strName + i);
		ResizeScript(a_pItem, 0);
		ResizeMapTexts(a_pItem, 0);
		bCMemoryAdmin.Free(a_pItem);
	}
}
