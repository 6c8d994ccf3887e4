namespace Genome {
	using System;

	public abstract partial class aCInsertModeBase {
		/// <summary>
		/// The insert types of the default insert mode, in the order of its insert classes.
		/// </summary>
		public enum aEInsertType {
			aEInsertType_Default = 0,
			aEInsertType_CollisionCircle = 1,
			aEInsertType_DynamicCollisionCircle = 2,
			aEInsertType_Path = 3,
			aEInsertType_NavZone = 4,
			aEInsertType_NegZone = 5,
			aEInsertType_PrefPath = 6,
			aEInsertType_FreePoint = 7,
			aEInsertType_Label = 8,
			aEInsertType_PlayerStart = 9,
			aEInsertType_Spawnpoint = 10
		}

		/// <summary>
		/// Copies the mode state; the list of entity original infos stays with its owner.
		/// </summary>
		protected virtual unsafe int CopyFrom(aCInsertModeBase a_Source) {
			m_pMovingEntity = a_Source.m_pMovingEntity;
			m_enumClipboardMode = a_Source.m_enumClipboardMode;
			m_bEntityOriginalIsPickable = a_Source.m_bEntityOriginalIsPickable;
			m_bRotateAxisByMouse = a_Source.m_bRotateAxisByMouse;
			m_bTranslateAxisByMouse = a_Source.m_bTranslateAxisByMouse;
			m_bTranslateHeightByMouse = a_Source.m_bTranslateHeightByMouse;
			m_bErrorOccured = a_Source.m_bErrorOccured;
			m_bForceEntityMovingFlag = a_Source.m_bForceEntityMovingFlag;
			m_enumCurrentInsertType = a_Source.m_enumCurrentInsertType;
			m_enumCurrentPropertySetType = a_Source.m_enumCurrentPropertySetType;
			return 1;
		}
	}
}
