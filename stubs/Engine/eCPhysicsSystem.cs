// Stand-in for the engine's physics systems (eCPhysicsSystem, one per property-set class id of
// eCTemplateEntity.cs, handed out by the editor instance MW.GetInstanceEditor), the global allocator
// (MW.GlobalAllocMem, MW.GlobalFreeMem) and bCVector's native constructor and destructor, which are
// not rebuilt. A physics system keeps its data in the entity's property set of its class (see
// gCWorld.cs): collision circles are "Circle" properties holding the radius
// (gCCollisionCircle_PS, gCDynamicCollisionCircle_PS), joint links are "Link" properties holding
// the linked entity's name (eCJoint_PS).
using System.Globalization;

public enum MWTypes
{
	False = 0,
	True = 1
}

public partial struct bCVector
{
	public static readonly int cSizeOf = 12;

	public static unsafe bCVector* Constructor(bCVector* a_pVector)
	{
		*a_pVector = new bCVector();
		return a_pVector;
	}

	public static unsafe void Destructor(bCVector* a_pVector, MWTypes a_enuFlags)
	{
	}
}

public unsafe class eCEditor
{
	public eCPhysicsSystem GetPhysicsSystem(int a_enuPropertySetType)
	{
		return new eCPhysicsSystem(Module1.s_arrPropertySetClasses[a_enuPropertySetType]);
	}
}

public unsafe class eCPhysicsSystem
{
	private string m_strClassName;

	public eCPhysicsSystem(string a_strClassName)
	{
		m_strClassName = a_strClassName;
	}

	/// <summary>
	/// The entity's property set of this system, created when a_bCreate is set and it is missing.
	/// </summary>
	public eCEntityPropertySet* GetPropertySet(eCEntity* a_pEntity, bool a_bCreate)
	{
		bCString strClassName = new bCString();
		Module1.SetText(&strClassName, m_strClassName);
		eCEntityPropertySet* pSet = Module1.EntityGetPropertySet(a_pEntity, &strClassName);
		Module1.StringDestruct(&strClassName);
		if (pSet == null && a_bCreate)
		{
			pSet = (eCEntityPropertySet*)bCMemoryAdmin.Alloc((uint)sizeof(eCEntityPropertySet));
			Module1.SetText(&pSet->m_strClassName, m_strClassName);
			gCWorld.Append(&a_pEntity->m_pPropertySets, (int)pSet);
		}
		return pSet;
	}

	public int GetShapeCount(eCEntity* a_pEntity)
	{
		eCEntityPropertySet* pSet = GetPropertySet(a_pEntity, false);
		return pSet == null ? 0 : pSet->m_iPropertyCount;
	}

	private bCString* GetShape(eCEntity* a_pEntity, int a_iIndex)
	{
		return (bCString*)((int*)GetPropertySet(a_pEntity, false)->m_pProperties)[a_iIndex];
	}

	/// <summary>
	/// Adds a (name, value) property to the entity's set and returns its index.
	/// </summary>
	private int AddShape(eCEntity* a_pEntity, string a_strName, string a_strValue)
	{
		eCEntityPropertySet* pSet = GetPropertySet(a_pEntity, true);
		bCString* pPair = (bCString*)bCMemoryAdmin.Alloc(8);
		Module1.SetText(pPair, a_strName);
		Module1.SetText(pPair + 1, a_strValue);
		gCWorld.Append(&pSet->m_pProperties, (int)pPair);
		return pSet->m_iPropertyCount - 1;
	}

	public int AddCircle(eCEntity* a_pEntity, float a_fRadius)
	{
		return AddShape(a_pEntity, "Circle", a_fRadius.ToString(CultureInfo.InvariantCulture));
	}

	public float GetCircleRadius(eCEntity* a_pEntity, int a_iIndex)
	{
		return float.Parse(new string(Module1.GetText(GetShape(a_pEntity, a_iIndex) + 1)), CultureInfo.InvariantCulture);
	}

	public void SetCircleRadius(eCEntity* a_pEntity, int a_iIndex, float a_fRadius)
	{
		Module1.SetText(GetShape(a_pEntity, a_iIndex) + 1, a_fRadius.ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Links a_pEntity to a_pOther: a "Link" property holding the other entity's name.
	/// </summary>
	public int AddLink(eCEntity* a_pEntity, eCEntity* a_pOther)
	{
		return AddShape(a_pEntity, "Link", new string(Module1.GetText(&a_pOther->m_strName)));
	}

	/// <summary>
	/// The name and value of the entity's shape a_iIndex.
	/// </summary>
	public string GetShapeName(eCEntity* a_pEntity, int a_iIndex)
	{
		return new string(Module1.GetText(GetShape(a_pEntity, a_iIndex)));
	}

	public string GetShapeValue(eCEntity* a_pEntity, int a_iIndex)
	{
		return new string(Module1.GetText(GetShape(a_pEntity, a_iIndex) + 1));
	}

	/// <summary>
	/// Removes and frees the entity's shape a_iIndex; the later shapes move down one place.
	/// </summary>
	public void DelShape(eCEntity* a_pEntity, int a_iIndex)
	{
		eCEntityPropertySet* pSet = GetPropertySet(a_pEntity, false);
		bCString* pPair = GetShape(a_pEntity, a_iIndex);
		Module1.StringDestruct(pPair);
		Module1.StringDestruct(pPair + 1);
		bCMemoryAdmin.Free(pPair);
		int* pShapes = (int*)pSet->m_pProperties;
		for (int i = a_iIndex; i < pSet->m_iPropertyCount - 1; i++)
			pShapes[i] = pShapes[i + 1];
		pSet->m_iPropertyCount--;
	}
}

public static unsafe partial class MW
{
	private static eCEditor s_pEditor = new eCEditor();

	public static eCEditor GetInstanceEditor()
	{
		return s_pEditor;
	}

	public static void* GlobalAllocMem(uint a_uSize)
	{
		return bCMemoryAdmin.Alloc(a_uSize);
	}

	public static void GlobalFreeMem(void* a_pBlock)
	{
		bCMemoryAdmin.Free(a_pBlock);
	}
}
