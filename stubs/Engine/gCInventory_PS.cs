// Stand-in for the engine's NPC and inventory property sets (gCNPC_PS, gCInventory_PS) and their
// value tables, which are not rebuilt. Both are property sets of gCWorld.cs: their values are
// (name, value) pairs, a name may repeat (one "Stack", "Slot", "TeachAttribute", "TeachPerk" or
// "DailyRoutine" pair per entry) and list entries keep their fields in one value, split by ';'.
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// An inventory: the property set of class gCInventory_PS (layout of eCEntityPropertySet).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct gCInventory_PS { }
/// <summary>
/// An array of item template ids {data, count, capacity}: the template entities' addresses.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct ItemTemplateIDArray { }

public static unsafe class eCPropertySetValues
{
	public static readonly string[] s_arrGenders = { "Male", "Female" };
	public static readonly string[] s_arrSpecies = { "Human", "Animal", "Monster" };
	public static readonly string[] s_arrTradeCategories = { "None", "Smith", "Alchemist", "Trader", "Hunter" };
	public static readonly string[] s_arrTypes = { "Normal", "Boss", "Companion" };
	public static readonly string[] s_arrClasses = { "None", "Warrior", "Mage", "Ranger" };
	public static readonly string[] s_arrPoliticalAlignments = { "None", "Town", "Outlaws", "Guards" };
	public static readonly string[] s_arrSlots = { "None", "Weapon", "Shield", "Armor", "Helmet", "Amulet", "Ring" };

	public static List<string> GetValues(eCEntityPropertySet* a_pSet, string a_strName)
	{
		List<string> arrValues = new List<string>();
		for (int i = 0; i < a_pSet->m_iPropertyCount; i++)
		{
			bCString* pPair = (bCString*)((int*)a_pSet->m_pProperties)[i];
			if (new string(Module1.GetText(pPair)) == a_strName)
				arrValues.Add(new string(Module1.GetText(pPair + 1)));
		}
		return arrValues;
	}

	public static string GetValue(eCEntityPropertySet* a_pSet, string a_strName)
	{
		List<string> arrValues = GetValues(a_pSet, a_strName);
		return arrValues.Count > 0 ? arrValues[0] : "";
	}

	/// <summary>
	/// Replaces every pair of that name with one pair per value, appended after the others.
	/// </summary>
	public static void SetValues(eCEntityPropertySet* a_pSet, string a_strName, IEnumerable<string> a_arrValues)
	{
		int iKept = 0;
		for (int i = 0; i < a_pSet->m_iPropertyCount; i++)
		{
			bCString* pPair = (bCString*)((int*)a_pSet->m_pProperties)[i];
			if (new string(Module1.GetText(pPair)) != a_strName)
			{
				((int*)a_pSet->m_pProperties)[iKept++] = (int)pPair;
				continue;
			}
			Module1.StringDestruct(pPair);
			Module1.StringDestruct(pPair + 1);
			bCMemoryAdmin.Free(pPair);
		}
		a_pSet->m_iPropertyCount = iKept;
		foreach (string strValue in a_arrValues)
		{
			bCString* pPair = (bCString*)bCMemoryAdmin.Alloc(8);
			Module1.SetText(pPair, a_strName);
			Module1.SetText(pPair + 1, strValue);
			gCWorld.Append(&a_pSet->m_pProperties, (int)pPair);
		}
	}

	public static void SetValue(eCEntityPropertySet* a_pSet, string a_strName, string a_strValue)
	{
		SetValues(a_pSet, a_strName, new[] { a_strValue });
	}

	/// <summary>
	/// The first entity of the current world with that name, or null.
	/// </summary>
	public static eCEntity* FindEntity(string a_strName)
	{
		gCWorld* pWorld = Externals.GetCurrentWorld();
		for (int i = 0; pWorld != null && a_strName != "" && i < pWorld->m_iEntityCount; i++)
			if (new string(Module1.GetText(&pWorld->GetEntityAt(i)->m_strName)) == a_strName)
				return pWorld->GetEntityAt(i);
		return null;
	}

	public static eCEntityPropertySet* GetPropertySet(eCEntity* a_pEntity, string a_strClassName)
	{
		bCString strClassName;
		Module1.SetText(&strClassName, a_strClassName);
		eCEntityPropertySet* pSet = Module1.EntityGetPropertySet(a_pEntity, &strClassName);
		Module1.StringDestruct(&strClassName);
		return pSet;
	}
}

internal unsafe partial class Module1
{
	/// <summary>
	/// Item template id array destructor: frees the ids.
	/// </summary>
	internal static void ItemTemplateIDArrayDestruct(ItemTemplateIDArray* a_pArray)
	{
		bCMemoryAdmin.Free((void*)*(int*)a_pArray);
		*(int*)a_pArray = 0;
	}
}
