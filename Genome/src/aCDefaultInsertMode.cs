using System;
using System.Windows.Forms;

namespace Genome
{
	/// <summary>
	/// The render window's default insert mode: it holds the insert classes (one aCInsertType per
	/// insert type, named), the clipboard mode and the moving state that DoInsert ends.
	/// </summary>
	public partial class aCDefaultInsertMode : aCInsertModeBase
	{
		private static readonly string[] s_arrInsertTypeNames = new string[] {
			"Default", "CollisionCircle", "Dynamic CollisionCircle", "Path", "Nav Zone", "Neg Zone",
			"PrefPath", "FreePoint", "Label", "PlayerStart", "Spawnpoint" };

		protected unsafe InsertTypeArray* m_parrInsertTypes;

		public override string GetName()
		{
			return "InsertType: " + s_arrInsertTypeNames[InsertType];
		}

		public override unsafe void GetPropertySetTypes(PropertySetArray* a_arrPSetTypes)
		{
		}

		public override void OnChangeInsertModeExit()
		{
		}

		public override void OnChangeInsertModeEnter()
		{
		}

		public override unsafe aCInsertType* GetInsertClassFromType(ushort a_u16InsertType)
		{
			if (m_parrInsertTypes == null || a_u16InsertType >= *(int*)((byte*)m_parrInsertTypes + 4))
				return null;
			return (aCInsertType*)(*(int*)m_parrInsertTypes + a_u16InsertType * 68);
		}

		public override unsafe aCInsertType* GetInsertClassFromType(int a_enumInsertType)
		{
			return GetInsertClassFromType((ushort)a_enumInsertType);
		}

		public override unsafe aCInsertType* GetInsertClassFromString(string a_pString)
		{
			return GetInsertClassFromType(Array.IndexOf(s_arrInsertTypeNames, a_pString));
		}

		/// <summary>
		/// Takes the clipboard mode and insert type; the entities are not kept.
		/// </summary>
		public override unsafe void SetClipboardMode(aEClipboardMode a_enuMode, DynamicEntityPointerSmallArray* a_parrEntities, int a_enuInsertType, bool a_bOriginalsAreInWorld)
		{
			m_enumClipboardMode = a_enuMode;
			SetInsertType(a_enuInsertType);
		}

		/// <summary>
		/// Ends the placement: nothing moves any more and the clipboard is empty.
		/// </summary>
		public override unsafe void DoInsert()
		{
			m_pMovingEntity = null;
			m_bForceEntityMovingFlag = false;
			m_enumClipboardMode = aEClipboardMode.aEClipboardMode_None;
		}

		public override unsafe void Destroy()
		{
			if (m_parrInsertTypes != null)
			{
				Module1.InsertTypeArrayDelete(m_parrInsertTypes);
				m_parrInsertTypes = null;
			}
			base.Destroy();
		}

		public override unsafe bool Create()
		{
			base.Create();
			m_parrInsertTypes = (InsertTypeArray*)Module1.@new(12u);
			((int*)m_parrInsertTypes)[0] = 0;
			((int*)m_parrInsertTypes)[1] = 0;
			((int*)m_parrInsertTypes)[2] = 0;
			for (int i = 0; i < s_arrInsertTypeNames.Length; i++)
			{
				Module1.SetText((bCString*)((byte*)Module1.InsertTypeArrayAdd(m_parrInsertTypes) + 4), s_arrInsertTypeNames[i]);
			}
			return true;
		}

		public aCDefaultInsertMode()
		{
			Create();
		}
	}
}
