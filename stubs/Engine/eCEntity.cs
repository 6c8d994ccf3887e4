// Stand-in for the engine's entity functions (eCEntity, eCEntityProxy, eCNode), which are not
// rebuilt. They work on the stand-in entities of gCWorld.cs. The flags word holds, besides the bits
// the editor code sets itself (1, 13, 27, 28): bit 2 as set by EntitySetFlagBit2, bit 3 "hidden"
// (EntitySetVisible sets visibility), bit 4 as set by EntitySetFlagBit4, bit 5 as set by
// EntitySetFlagBit5.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)] public struct eSEntityFlags { }
[StructLayout(LayoutKind.Sequential, Size = 100)] public struct eCNode { }

internal unsafe partial class Module1
{
	internal static void EntityProxySetEntity(eCEntityProxy* a_pProxy, eCEntity* a_pEntity)
	{
		a_pProxy->m_pEntity = (int)a_pEntity;
	}

	internal static eCEntity* EntityProxyGetEntity(eCEntityProxy* a_pProxy)
	{
		return (eCEntity*)a_pProxy->m_pEntity;
	}

	internal static bCMatrix* EntityGetWorldMatrix(eCEntity* a_pEntity)
	{
		return &a_pEntity->m_matWorld;
	}

	internal static bCMatrix* MatrixAssign(bCMatrix* a_pMatrix, bCMatrix* a_pSource)
	{
		*a_pMatrix = *a_pSource;
		return a_pMatrix;
	}

	/// <summary>
	/// The entity's property set of the given class, or null.
	/// </summary>
	internal static eCEntityPropertySet* EntityGetPropertySet(eCEntity* a_pEntity, bCString* a_pClassName)
	{
		for (int i = 0; i < a_pEntity->m_iPropertySetCount; i++)
		{
			eCEntityPropertySet* pSet = (eCEntityPropertySet*)((int*)a_pEntity->m_pPropertySets)[i];
			if (StringIsEqual(&pSet->m_strClassName, a_pClassName))
				return pSet;
		}
		return null;
	}

	internal static int NodeGetChildCount(eCNode* a_pNode)
	{
		return ((eCEntity*)a_pNode)->m_iChildCount;
	}

	internal static eSEntityFlags* EntityGetFlags(eCEntity* a_pEntity)
	{
		return (eSEntityFlags*)&a_pEntity->m_enuFlags;
	}

	private static void SetEntityFlag(eCEntity* a_pEntity, int a_iBit, bool a_bValue)
	{
		a_pEntity->m_enuFlags = a_bValue ? a_pEntity->m_enuFlags | (1 << a_iBit) : a_pEntity->m_enuFlags & ~(1 << a_iBit);
	}

	internal static void EntitySetFlagBit2(eCEntity* a_pEntity, bool a_bValue)
	{
		SetEntityFlag(a_pEntity, 2, a_bValue);
	}

	/// <summary>
	/// Shows (true) or hides (false) the entity.
	/// </summary>
	internal static void EntitySetVisible(eCEntity* a_pEntity, bool a_bVisible)
	{
		SetEntityFlag(a_pEntity, 3, !a_bVisible);
	}

	internal static void EntitySetFlagBit4(eCEntity* a_pEntity, bool a_bValue)
	{
		SetEntityFlag(a_pEntity, 4, a_bValue);
	}

	internal static void EntitySetFlagBit5(eCEntity* a_pEntity, bool a_bValue)
	{
		SetEntityFlag(a_pEntity, 5, a_bValue);
	}
}
