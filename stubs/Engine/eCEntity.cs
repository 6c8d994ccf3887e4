// Stand-in for the engine's entity functions (eCEntity, eCEntityProxy, eCNode), which are not
// rebuilt. They work on the stand-in entities of gCWorld.cs. The flags word holds, besides the bits
// the editor code sets itself (1, 13, 27, 28): bit 2 as set by hmi, bit 3 "hidden" (hms sets
// visibility), bit 4 as set by hmt, bit 5 as set by hmm.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)] public struct eSEntityFlags { }
[StructLayout(LayoutKind.Sequential, Size = 100)] public struct eCNode { }

internal unsafe partial class Module1
{
	internal static void hsa(eCEntityProxy* a_pProxy, eCEntity* a_pEntity)
	{
		a_pProxy->m_pEntity = (int)a_pEntity;
	}

	internal static eCEntity* kim(eCEntityProxy* a_pProxy)
	{
		return (eCEntity*)a_pProxy->m_pEntity;
	}

	internal static eCEntity* htn(eCEntityProxy* a_pProxy)
	{
		return kim(a_pProxy);
	}

	internal static bCMatrix* htp(eCEntity* a_pEntity)
	{
		return &a_pEntity->m_matWorld;
	}

	internal static bCMatrix* ihg(bCMatrix* a_pMatrix, bCMatrix* a_pSource)
	{
		*a_pMatrix = *a_pSource;
		return a_pMatrix;
	}

	/// <summary>
	/// The entity's property set of the given class, or null.
	/// </summary>
	internal static eCEntityPropertySet* kip(eCEntity* a_pEntity, bCString* a_pClassName)
	{
		for (int i = 0; i < a_pEntity->m_iPropertySetCount; i++)
		{
			eCEntityPropertySet* pSet = (eCEntityPropertySet*)((int*)a_pEntity->m_pPropertySets)[i];
			if (hiq(&pSet->m_strClassName, a_pClassName))
				return pSet;
		}
		return null;
	}

	internal static int hkc(eCNode* a_pNode)
	{
		return ((eCEntity*)a_pNode)->m_iChildCount;
	}

	internal static eSEntityFlags* hnb(eCEntity* a_pEntity)
	{
		return (eSEntityFlags*)&a_pEntity->m_enuFlags;
	}

	private static void SetEntityFlag(eCEntity* a_pEntity, int a_iBit, bool a_bValue)
	{
		a_pEntity->m_enuFlags = a_bValue ? a_pEntity->m_enuFlags | (1 << a_iBit) : a_pEntity->m_enuFlags & ~(1 << a_iBit);
	}

	internal static void hmi(eCEntity* a_pEntity, bool a_bValue)
	{
		SetEntityFlag(a_pEntity, 2, a_bValue);
	}

	/// <summary>
	/// Shows (true) or hides (false) the entity.
	/// </summary>
	internal static void hms(eCEntity* a_pEntity, bool a_bVisible)
	{
		SetEntityFlag(a_pEntity, 3, !a_bVisible);
	}

	internal static void hmt(eCEntity* a_pEntity, bool a_bValue)
	{
		SetEntityFlag(a_pEntity, 4, a_bValue);
	}

	internal static void hmm(eCEntity* a_pEntity, bool a_bValue)
	{
		SetEntityFlag(a_pEntity, 5, a_bValue);
	}
}
