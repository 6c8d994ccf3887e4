// Stand-in for the engine's entity types, template entities and property-set classes
// (eCTemplateEntity, the entity's type, the classes an entity's property sets can have), which are
// not rebuilt. The type of an entity (0 dynamic, 1 spatial, 2 template) is kept in bits 6 and 7 of
// the stand-in's flags word (see eCEntity.cs), so it is loaded and saved with the flags.
using System.Runtime.InteropServices;

/// <summary>
/// A template entity: a stand-in entity of type 2, in the world with the other entities.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 104)] public struct eCTemplateEntity { }

/// <summary>
/// {data, count, capacity} of 4-byte entity pointers.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct EntityPointerArray { }

/// <summary>
/// {data, count, capacity} of 4-byte property-set class ids.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct PropertySetArray { }

internal unsafe partial class Module1
{
	internal const int EntityType_Dynamic = 0;
	internal const int EntityType_Spatial = 1;
	internal const int EntityType_Template = 2;

	/// <summary>
	/// The property-set classes the engine knows; a class's id is its index.
	/// </summary>
	internal static readonly string[] s_arrPropertySetClasses = {
		"eCMesh_PS", "eCAnimation_PS", "eCParticle_PS", "gCSector_PS", "gCNPC_PS", "gCInventory_PS",
		"gCItem_PS", "gCInteraction_PS", "gCEnclave_PS", "gCTreasureSet_PS",
		"gCFreePoint_PS", "gCLabel_PS", "gCPlayerStart_PS", "gCSpawnpoint_PS",
		"gCCollisionCircle_PS", "gCDynamicCollisionCircle_PS", "gCPath_PS", "gCNavZone_PS", "gCNegZone_PS", "gCPrefPath_PS",
		"eCCollisionShape_PS", "eCJoint_PS", "gCDamage_PS" };

	internal static int GetEntityType(eCEntity* a_pEntity)
	{
		return (a_pEntity->m_enuFlags >> 6) & 3;
	}

	/// <summary>
	/// True if the entity has a property set of that class.
	/// </summary>
	internal static bool HasPropertySet(eCEntity* a_pEntity, string a_strClassName)
	{
		for (int i = 0; i < a_pEntity->m_iPropertySetCount; i++)
			if (new string(GetText(&((eCEntityPropertySet*)((int*)a_pEntity->m_pPropertySets)[i])->m_strClassName)) == a_strClassName)
				return true;
		return false;
	}

	/// <summary>
	/// A new top-level entity of the given type, appended to the current world.
	/// </summary>
	internal static eCEntity* CreateEntity(string a_strName, int a_enuType)
	{
		eCEntity* pEntity = (eCEntity*)bCMemoryAdmin.Alloc((uint)sizeof(eCEntity));
		SetText(&pEntity->m_strName, a_strName);
		pEntity->m_enuFlags = a_enuType << 6;
		for (int i = 0; i < 4; i++)
			((float*)&pEntity->m_matWorld)[i * 5] = 1.0f;
		gCWorld.Append(&Externals.GetCurrentWorld()->m_pEntities, (int)pEntity);
		return pEntity;
	}

	/// <summary>
	/// Adds a property set of the class with (name, value) pairs to the entity.
	/// </summary>
	internal static eCEntityPropertySet* AddPropertySet(eCEntity* a_pEntity, string a_strClassName, params string[] a_arrNamesAndValues)
	{
		eCEntityPropertySet* pSet = (eCEntityPropertySet*)bCMemoryAdmin.Alloc((uint)sizeof(eCEntityPropertySet));
		SetText(&pSet->m_strClassName, a_strClassName);
		for (int i = 0; i + 1 < a_arrNamesAndValues.Length; i += 2)
		{
			bCString* pPair = (bCString*)bCMemoryAdmin.Alloc(8);
			SetText(pPair, a_arrNamesAndValues[i]);
			SetText(pPair + 1, a_arrNamesAndValues[i + 1]);
			gCWorld.Append(&pSet->m_pProperties, (int)pPair);
		}
		gCWorld.Append(&a_pEntity->m_pPropertySets, (int)pSet);
		return pSet;
	}

	internal static gCWorld* pWorld()
	{
		return Externals.GetCurrentWorld();
	}

	internal static sbyte* GetStringText(bCString* a_pString)
	{
		return GetText(a_pString);
	}
}
