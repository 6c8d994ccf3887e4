/*
 * Defines an abstract base for editor insert modes that place, clone and move dynamic entities in
 * response to Windows Forms mouse and keyboard events. It holds the state the modes share: the
 * entity being moved, the clipboard mode, the mouse-drag flags, the current insert and
 * property-set types, an error flag, and a natively allocated array of original entity info.
 * Create allocates that array after calling Destroy to free any earlier one. Destroy frees it and
 * resets the tracked fields through _Invalidate, so Create comes before use and Destroy after it.
 * Most hooks here do nothing or return null or false until a subclass overrides them.
 */
namespace Genome {
    using System;
    using System.Windows.Forms;
using System.Runtime.InteropServices;

    public abstract partial class aCInsertModeBase {
        /// <summary>
        /// The values 0 to 4 are set explicitly, and None (0) is the value _Invalidate restores.
        /// </summary>
        public enum aEClipboardMode {
            aEClipboardMode_Move_Keep_Hierachy = 4,
            aEClipboardMode_Move = 3,
            aEClipboardMode_Cut = 2,
            aEClipboardMode_Copy = 1,
            aEClipboardMode_None = 0
        }

		/// <summary>
		/// This is a raw native pointer, and this class never frees it: _Invalidate only sets it to
		/// null.
		/// </summary>
		protected unsafe eCDynamicEntity* m_pMovingEntity;
		protected aEClipboardMode m_enumClipboardMode;
		/// <summary>
		/// Create allocates this array and Destroy frees it, so it is null before Create and after
		/// Destroy.
		/// </summary>
		protected unsafe EntityOriginalInfoArray* m_parrEntityOriginalInfos;
		protected bool m_bEntityOriginalIsPickable;

		protected bool m_bRotateAxisByMouse;
		protected bool m_bTranslateAxisByMouse;
        protected bool m_bTranslateHeightByMouse;
		protected bool m_bErrorOccured;
		protected bool m_bForceEntityMovingFlag;

		protected int m_enumCurrentInsertType;
		protected int m_enumCurrentPropertySetType;

        public abstract unsafe void GetPropertySetTypes(PropertySetArray* a_arrPSetTypes);
		public abstract string GetName();
		public abstract void OnChangeInsertModeExit();
		public abstract void OnChangeInsertModeEnter();

		protected virtual unsafe eCDynamicEntity* CloneEntityFromTemplate() {
			return null;
		}
		[return: MarshalAs(UnmanagedType.U1)]
        protected virtual  unsafe  bool CloneEntitiesFromWorld(DynamicEntityPointerSmallArray* a_parrEntities) {
			return false;
		}
		[return: MarshalAs(UnmanagedType.U1)]
        protected virtual  unsafe  bool CloneEntities(DynamicEntityPointerSmallArray* a_parrEntitiesIn, DynamicEntityPointerSmallArray* a_parrEntitiesOut)
		{
			return false;
		}
        protected virtual  unsafe  eCDynamicEntity* CreateHelperParent(DynamicEntityPointerSmallArray* a_parrEntities) {
			return null;
		}
		/// <summary>
		/// The shorter overloads forward to the four-argument form, defaulting entities to null,
		/// insert type to 0 and originals-in-world to true.
		/// </summary>
		public  unsafe void  SetClipboardMode(aEClipboardMode a_enuMode) {
			SetClipboardMode(a_enuMode, null, 0, true);
		}
        public  unsafe void  SetClipboardMode(aEClipboardMode a_enuMode, DynamicEntityPointerSmallArray* a_parrEntities) {
			SetClipboardMode(a_enuMode, a_parrEntities, 0, true);
		}
        public  unsafe void  SetClipboardMode(aEClipboardMode a_enuMode, DynamicEntityPointerSmallArray* a_parrEntities , int a_enuInsertType )
		{
			SetClipboardMode(a_enuMode, a_parrEntities, a_enuInsertType, true);
		}
        /// <summary>
        /// The base version ignores every argument, so without an override the clipboard mode stays
        /// unchanged; the ClipboardMode setter assigns it directly instead.
        /// </summary>
        public virtual  unsafe void  SetClipboardMode(aEClipboardMode a_enuMode, DynamicEntityPointerSmallArray* a_parrEntities , int a_enuInsertType ,[MarshalAs(UnmanagedType.U1)] bool a_bOriginalsAreInWorld)
		{
		}
		public virtual void SetInsertType(int a_enuType) {
			this.m_enumCurrentInsertType = a_enuType;
		}

		[return: MarshalAs(UnmanagedType.U1)]
        public virtual  bool IsBusy() {
			return (m_bForceEntityMovingFlag || m_bTranslateAxisByMouse || m_bRotateAxisByMouse);
		}
        public virtual  unsafe aCInsertType* GetInsertClassFromType(ushort a_u16InsertType) {
			return null;
		}
        public virtual  unsafe aCInsertType* GetInsertClassFromType(int a_enumInsertType) {
			return null;
		}
        public virtual  unsafe aCInsertType* GetInsertClassFromString(string a_pString) {
			return null;
		}

        public virtual  void Process() { }
        public virtual  void DoInsert() { }
        /// <summary>
        /// The array is released before _Invalidate nulls the pointer, so a second Destroy finds
        /// null and does not free it again.
        /// </summary>
        public virtual  unsafe void Destroy() {
			EntityOriginalInfoArray* pInfos = m_parrEntityOriginalInfos;
			if (pInfos != null)
			{
				Module1.ReleaseArray(pInfos);
				Module1.delete(pInfos);
			}
            this._Invalidate();
		}
		[return: MarshalAs(UnmanagedType.U1)]
        public virtual  unsafe bool Create() {
			// Calling Create again first frees the previous array, so repeated Create calls do not
			// leak it.
			this.Destroy();
			// Allocates 12 bytes and zeroes them as three ints to form an empty array header; the
			// zeroing is skipped if the allocation returns null.
			EntityOriginalInfoArray* pInfos = (EntityOriginalInfoArray*)Module1.@new(12u);
			if (pInfos != null)
			{
				((int*)pInfos)[0] = 0;
				((int*)pInfos)[1] = 0;
				((int*)pInfos)[2] = 0;
			}
			m_parrEntityOriginalInfos = pInfos;
			return true;
		}

        public aEClipboardMode ClipboardMode {
            get {
                return m_enumClipboardMode;
            }
            set {
                m_enumClipboardMode = value;
            }
        }

        public  bool IsEntityMoving {
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				return (m_bForceEntityMovingFlag || m_bTranslateAxisByMouse || m_bRotateAxisByMouse);
			}
			// The setter changes only the forced flag, so after setting false the getter still
			// returns true while either mouse flag is set.
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				this.m_bForceEntityMovingFlag = value;
			}
		}

        public int InsertType {
            get {
                return m_enumCurrentInsertType;
            }
			// Writes go through the virtual SetInsertType, so an override also sees assignments
			// made through this property.
			set {
				SetInsertType(value);
			}
        }

        public unsafe eCDynamicEntity* MovingEntity {
            get {
                return m_pMovingEntity;
            }
        }

        public int CurrentPSType {
            get {
                return m_enumCurrentPropertySetType;
            }
            set {
                m_enumCurrentPropertySetType = value;
            }
        }

        public  bool ErrorOccured {
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				return this.m_bErrorOccured;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				this.m_bErrorOccured = value;
			}
		}


        public virtual void OnMoveModeChanged() { }
        public virtual void OnMouseMove(object a_pSender, MouseEventArgs a_pMouseArgs) { }
        public virtual void OnMouseDown(object a_pSender, MouseEventArgs a_pMouseArgs) { }
        public virtual void OnMouseUp(object a_pSender, MouseEventArgs a_pMouseArgs) { }
        public virtual void OnMouseWheel(object a_pSender, MouseEventArgs a_pEvent) { }
        public virtual void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs a_pEvent) { }
        public virtual void OnKeyUp(object sender, System.Windows.Forms.KeyEventArgs a_pEvent) { }
        public virtual void OnKeyPress(object sender, KeyPressEventArgs a_pEvent) { }

        public void SuppressFinalizer() {
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Resets fields to their defaults without freeing anything; m_bEntityOriginalIsPickable
		/// and m_bTranslateHeightByMouse keep their current values.
		/// </summary>
		protected unsafe void _Invalidate() {
			m_pMovingEntity = null;
			m_enumClipboardMode = aEClipboardMode.aEClipboardMode_None;
			m_bRotateAxisByMouse = false;
			m_bTranslateAxisByMouse = false;
			m_enumCurrentInsertType = 0;
			m_bErrorOccured = false;
			m_parrEntityOriginalInfos = null;
			m_enumCurrentPropertySetType = 0;
			m_bForceEntityMovingFlag = false;
		}

		public aCInsertModeBase() {
			_Invalidate();
		}

		/// <summary>
		/// State is reset first, so every field starts from its default before CopyFrom runs with
		/// the source.
		/// </summary>
		public aCInsertModeBase(aCInsertModeBase a_Source) {
			_Invalidate();
			this.CopyFrom(a_Source);
		}
    };
}
