// Stand-in for the engine's world, entities and property sets (gCWorld, eCEntity,
// eCEntityPropertySet), which are not rebuilt. A world is read from and written back to one plain
// XML file: nested <Entity Name Flags Position InsertType> elements with <PropertySet Class> children holding
// <Property Name Value> pairs. All objects live in the native arena; pointers are kept as ints.
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml;

/// <summary>
/// An entity: its name, parent, children, property sets, flags word (see eCEntity.cs), world
/// matrix and, for a template, the insert type it was made with.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 104)]
public unsafe struct eCEntity
{
	[FieldOffset(0)] public bCString m_strName;
	[FieldOffset(4)] public int m_pParent;
	// child entities and property sets: {data, count, capacity}, 4-byte pointers
	[FieldOffset(8)] public int m_pChildren;
	[FieldOffset(12)] public int m_iChildCount;
	[FieldOffset(20)] public int m_pPropertySets;
	[FieldOffset(24)] public int m_iPropertySetCount;
	[FieldOffset(32)] public int m_enuFlags;
	[FieldOffset(36)] public bCMatrix m_matWorld;
	[FieldOffset(100)] public int m_enuInsertType;

	public eCEntity* ParentEntity()
	{
		return (eCEntity*)m_pParent;
	}

	/// <summary>
	/// The key of the entity's template: a new string holding the entity's name.
	/// </summary>
	public bCString m_hTemplateKey
	{
		get
		{
			bCString strKey;
			fixed (bCString* pName = &m_strName)
				Module1.StringCopyConstruct(&strKey, pName);
			return strKey;
		}
	}
}

/// <summary>
/// A property set: its class name and {data, count, capacity} of (name, value) string pairs.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct eCEntityPropertySet
{
	[FieldOffset(0)] public bCString m_strClassName;
	[FieldOffset(4)] public int m_pProperties;
	[FieldOffset(8)] public int m_iPropertyCount;
}

/// <summary>
/// The world: every entity, parents before their children, and the file it came from.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct gCWorld
{
	[FieldOffset(0)] public int m_pEntities;
	[FieldOffset(4)] public int m_iEntityCount;
	[FieldOffset(12)] public bCString m_strFileName;

	internal static gCWorld* s_pCurrent;

	public eCEntity* GetEntityAt(int a_iIndex)
	{
		return (eCEntity*)((int*)m_pEntities)[a_iIndex];
	}

	/// <summary>
	/// Appends to a {data, count, capacity} array of 4-byte values, doubling the capacity.
	/// </summary>
	internal static void Append(int* a_pArray, int a_iValue)
	{
		if (a_pArray[1] == a_pArray[2])
		{
			a_pArray[2] = a_pArray[2] == 0 ? 4 : a_pArray[2] * 2;
			a_pArray[0] = (int)bCMemoryAdmin.Realloc((void*)a_pArray[0], (uint)a_pArray[2] * 4);
		}
		((int*)a_pArray[0])[a_pArray[1]++] = a_iValue;
	}

	public static gCWorld* Open(string a_strFileName)
	{
		XmlDocument xmlWorld = new XmlDocument();
		xmlWorld.Load(a_strFileName);
		Close();
		gCWorld* pWorld = (gCWorld*)bCMemoryAdmin.Alloc((uint)sizeof(gCWorld));
		Module1.SetText(&pWorld->m_strFileName, a_strFileName);
		foreach (XmlNode xmlNode in xmlWorld.DocumentElement.SelectNodes("Entity"))
			LoadEntity(pWorld, (XmlElement)xmlNode, null);
		gCInfoManager.Load(xmlWorld.DocumentElement);
		gCItem_PS.LoadItems(pWorld);
		gCWorldResources.Load(xmlWorld.DocumentElement);
		return s_pCurrent = pWorld;
	}

	private static void LoadEntity(gCWorld* a_pWorld, XmlElement a_xmlEntity, eCEntity* a_pParent)
	{
		eCEntity* pEntity = (eCEntity*)bCMemoryAdmin.Alloc((uint)sizeof(eCEntity));
		Module1.SetText(&pEntity->m_strName, a_xmlEntity.GetAttribute("Name"));
		pEntity->m_enuFlags = a_xmlEntity.HasAttribute("Flags") ? int.Parse(a_xmlEntity.GetAttribute("Flags")) : 0;
		pEntity->m_enuInsertType = a_xmlEntity.HasAttribute("InsertType") ? int.Parse(a_xmlEntity.GetAttribute("InsertType")) : 0;
		pEntity->m_pParent = (int)a_pParent;
		for (int i = 0; i < 4; i++)
			((float*)&pEntity->m_matWorld)[i * 5] = 1.0f;
		// the position "x y z" is the translation of the world matrix
		string[] arrPosition = a_xmlEntity.GetAttribute("Position").Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < arrPosition.Length; i++)
			((float*)&pEntity->m_matWorld)[12 + i] = float.Parse(arrPosition[i], CultureInfo.InvariantCulture);
		Append(&a_pWorld->m_pEntities, (int)pEntity);
		if (a_pParent != null)
			Append(&a_pParent->m_pChildren, (int)pEntity);
		foreach (XmlNode xmlNode in a_xmlEntity.SelectNodes("PropertySet"))
		{
			eCEntityPropertySet* pSet = (eCEntityPropertySet*)bCMemoryAdmin.Alloc((uint)sizeof(eCEntityPropertySet));
			Module1.SetText(&pSet->m_strClassName, ((XmlElement)xmlNode).GetAttribute("Class"));
			foreach (XmlElement xmlProperty in xmlNode.SelectNodes("Property"))
			{
				bCString* pPair = (bCString*)bCMemoryAdmin.Alloc(8);
				Module1.SetText(pPair, xmlProperty.GetAttribute("Name"));
				Module1.SetText(pPair + 1, xmlProperty.GetAttribute("Value"));
				Append(&pSet->m_pProperties, (int)pPair);
			}
			Append(&pEntity->m_pPropertySets, (int)pSet);
		}
		foreach (XmlNode xmlNode in a_xmlEntity.SelectNodes("Entity"))
			LoadEntity(a_pWorld, (XmlElement)xmlNode, pEntity);
	}

	public static void Save(gCWorld* a_pWorld, string a_strFileName)
	{
		XmlDocument xmlWorld = new XmlDocument();
		xmlWorld.AppendChild(xmlWorld.CreateElement("World"));
		for (int i = 0; i < a_pWorld->m_iEntityCount; i++)
			if (a_pWorld->GetEntityAt(i)->m_pParent == 0)
				SaveEntity(xmlWorld.DocumentElement, a_pWorld->GetEntityAt(i));
		gCInfoManager.Save(xmlWorld.DocumentElement);
		gCWorldResources.Save(xmlWorld.DocumentElement);
		xmlWorld.Save(a_strFileName);
		Module1.SetText(&a_pWorld->m_strFileName, a_strFileName);
	}

	private static void SaveEntity(XmlElement a_xmlParent, eCEntity* a_pEntity)
	{
		XmlElement xmlEntity = a_xmlParent.OwnerDocument.CreateElement("Entity");
		xmlEntity.SetAttribute("Name", new string(Module1.GetText(&a_pEntity->m_strName)));
		if (a_pEntity->m_enuFlags != 0)
			xmlEntity.SetAttribute("Flags", a_pEntity->m_enuFlags.ToString());
		float* pPosition = (float*)&a_pEntity->m_matWorld + 12;
		if (pPosition[0] != 0 || pPosition[1] != 0 || pPosition[2] != 0)
			xmlEntity.SetAttribute("Position", string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", pPosition[0], pPosition[1], pPosition[2]));
		if (a_pEntity->m_enuInsertType != 0)
			xmlEntity.SetAttribute("InsertType", a_pEntity->m_enuInsertType.ToString());
		for (int i = 0; i < a_pEntity->m_iPropertySetCount; i++)
		{
			eCEntityPropertySet* pSet = (eCEntityPropertySet*)((int*)a_pEntity->m_pPropertySets)[i];
			XmlElement xmlSet = a_xmlParent.OwnerDocument.CreateElement("PropertySet");
			xmlSet.SetAttribute("Class", new string(Module1.GetText(&pSet->m_strClassName)));
			for (int j = 0; j < pSet->m_iPropertyCount; j++)
			{
				bCString* pPair = (bCString*)((int*)pSet->m_pProperties)[j];
				XmlElement xmlProperty = a_xmlParent.OwnerDocument.CreateElement("Property");
				xmlProperty.SetAttribute("Name", new string(Module1.GetText(pPair)));
				xmlProperty.SetAttribute("Value", new string(Module1.GetText(pPair + 1)));
				xmlSet.AppendChild(xmlProperty);
			}
			xmlEntity.AppendChild(xmlSet);
		}
		for (int i = 0; i < a_pEntity->m_iChildCount; i++)
			SaveEntity(xmlEntity, (eCEntity*)((int*)a_pEntity->m_pChildren)[i]);
		a_xmlParent.AppendChild(xmlEntity);
	}

	/// <summary>
	/// Removes the entity with all its children from the current world and frees them.
	/// </summary>
	public static void DeleteEntity(eCEntity* a_pEntity)
	{
		while (a_pEntity->m_iChildCount > 0)
			DeleteEntity((eCEntity*)((int*)a_pEntity->m_pChildren)[a_pEntity->m_iChildCount - 1]);
		if (a_pEntity->m_pParent != 0)
			Module1.ListRemove((EntityPointerArray*)&((eCEntity*)a_pEntity->m_pParent)->m_pChildren, &a_pEntity);
		Module1.ListRemove((EntityPointerArray*)&s_pCurrent->m_pEntities, &a_pEntity);
		FreeEntity(a_pEntity);
	}

	private static void FreeEntity(eCEntity* a_pEntity)
	{
		for (int j = 0; j < a_pEntity->m_iPropertySetCount; j++)
		{
			eCEntityPropertySet* pSet = (eCEntityPropertySet*)((int*)a_pEntity->m_pPropertySets)[j];
			for (int k = 0; k < pSet->m_iPropertyCount; k++)
			{
				bCString* pPair = (bCString*)((int*)pSet->m_pProperties)[k];
				Module1.StringDestruct(pPair);
				Module1.StringDestruct(pPair + 1);
				bCMemoryAdmin.Free(pPair);
			}
			Module1.StringDestruct(&pSet->m_strClassName);
			bCMemoryAdmin.Free((void*)pSet->m_pProperties);
			bCMemoryAdmin.Free(pSet);
		}
		Module1.StringDestruct(&a_pEntity->m_strName);
		bCMemoryAdmin.Free((void*)a_pEntity->m_pChildren);
		bCMemoryAdmin.Free((void*)a_pEntity->m_pPropertySets);
		bCMemoryAdmin.Free(a_pEntity);
	}

	/// <summary>
	/// Frees the current world with all its entities.
	/// </summary>
	public static void Close()
	{
		gCWorld* pWorld = s_pCurrent;
		if (pWorld == null)
			return;
		s_pCurrent = null;
		for (int i = 0; i < pWorld->m_iEntityCount; i++)
			FreeEntity(pWorld->GetEntityAt(i));
		Module1.StringDestruct(&pWorld->m_strFileName);
		bCMemoryAdmin.Free((void*)pWorld->m_pEntities);
		bCMemoryAdmin.Free(pWorld);
	}
}

public static unsafe partial class Externals
{
	public static gCWorld* GetCurrentWorld()
	{
		return gCWorld.s_pCurrent;
	}
}
