using System;
using System.Windows.Forms;

namespace Genome
{
	/// <summary>
	/// The view admin of the main window. No 3D view is rebuilt: its render window is a plain panel.
	/// </summary>
	public class aCFormViewAdmin
	{
		private aCFormRenderWindow m_pCurrentRenderWindow = new aCFormRenderWindow();

		public aCFormRenderWindow CurrentRenderWindow
		{
			get
			{
				return m_pCurrentRenderWindow;
			}
		}
	}

	/// <summary>
	/// The view mode of a render window: the cursor, pick-only state and the entity whose
	/// properties the view edits (the selected entity).
	/// </summary>
	public class aCFormViewMode
	{
		public enum aEViewMode
		{
			aEViewMode_Default = 0,
			aEViewMode_FreeLook = 1
		}

		private bool m_bCursorVisible = true;
		private bool m_bPickOnlyDontSelect;
		private unsafe eCEntity* m_pPropertyEntity;

		public bool CursorVisible
		{
			get
			{
				return m_bCursorVisible;
			}
		}

		public void ShowCursor()
		{
			if (!m_bCursorVisible)
			{
				Module1.ShowCursor(1);
				m_bCursorVisible = true;
			}
		}

		public void HideCursor()
		{
			if (m_bCursorVisible)
			{
				Module1.ShowCursor(0);
				m_bCursorVisible = false;
			}
		}

		public void UnclipCursor()
		{
			Module1.ClipCursor(0);
		}

		/// <summary>
		/// When set, the next pick reports the picked entity instead of changing the selection.
		/// </summary>
		public bool PickOnlyDontSelect
		{
			get
			{
				return m_bPickOnlyDontSelect;
			}
			set
			{
				m_bPickOnlyDontSelect = value;
			}
		}

		public unsafe eCEntity* PropertyEntity
		{
			get
			{
				return m_pPropertyEntity;
			}
			set
			{
				m_pPropertyEntity = value;
			}
		}
	}

	/// <summary>
	/// The render window: a plain panel (nothing is drawn) that keeps a camera position and the
	/// view mode, and forwards mouse and keys to the active insert mode. Modes switch through
	/// their Enter/Exit.
	/// </summary>
	public class aCFormRenderWindow : Panel
	{
		private aCFormViewMode m_pViewMode = new aCFormViewMode();
		private aCFormViewMode.aEViewMode m_enumMode = aCFormViewMode.aEViewMode.aEViewMode_Default;
		private aCInsertModeBase m_pDefaultInsertMode = new aCDefaultInsertMode();
		private aCInsertModeBase m_pInsertMode;
		private bCVector m_vecCameraPosition;

		public aCFormRenderWindow()
		{
			this.SetStyle(ControlStyles.Selectable, true);
			m_pInsertMode = m_pDefaultInsertMode;
		}

		/// <summary>
		/// The view edits the selected entity's properties; closing the world clears the selection.
		/// </summary>
		public void Create(aCFormMainApp a_pFormMainApp)
		{
			a_pFormMainApp.SelectEntityEvent += new SelectEntityEventHandler(OnSelectEntity);
			a_pFormMainApp.ClearSelectionEvent += new ClearSelectionEventHandler(OnClearSelection);
		}

		private unsafe void OnSelectEntity(object a_pSender, aCSelectEntityEventArgs a_pArgs)
		{
			m_pViewMode.PropertyEntity = a_pArgs.m_pSelectedEntity;
		}

		private unsafe void OnClearSelection(object a_pSender, EventArgs a_pArgs)
		{
			m_pViewMode.PropertyEntity = null;
		}

		public aCFormViewMode ViewMode
		{
			get
			{
				return m_pViewMode;
			}
		}

		public aCFormViewMode.aEViewMode Mode
		{
			get
			{
				return m_enumMode;
			}
			set
			{
				m_enumMode = value;
			}
		}

		public aCInsertModeBase DefaultInsertMode
		{
			get
			{
				return m_pDefaultInsertMode;
			}
		}

		/// <summary>
		/// The active insert mode; setting it leaves the old mode and enters the new one, which
		/// works on the first property-set type it places.
		/// </summary>
		public aCInsertModeBase InsertMode
		{
			get
			{
				return m_pInsertMode;
			}
			set
			{
				m_pInsertMode.OnChangeInsertModeExit();
				m_pInsertMode = value;
				unsafe
				{
					PropertySetArray arrPSetTypes = new PropertySetArray();
					m_pInsertMode.GetPropertySetTypes(&arrPSetTypes);
					if (((int*)&arrPSetTypes)[1] > 0)
					{
						m_pInsertMode.CurrentPSType = *(int*)((int*)&arrPSetTypes)[0];
					}
					bCMemoryAdmin.Free((void*)((int*)&arrPSetTypes)[0]);
				}
				m_pInsertMode.OnChangeInsertModeEnter();
			}
		}

		public bCVector CameraPosition
		{
			get
			{
				return m_vecCameraPosition;
			}
			set
			{
				m_vecCameraPosition = value;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.Focus();
			base.OnMouseDown(e);
			m_pInsertMode.OnMouseDown(this, e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			m_pInsertMode.OnMouseMove(this, e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			m_pInsertMode.OnMouseUp(this, e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			m_pInsertMode.OnMouseWheel(this, e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			m_pInsertMode.OnKeyDown(this, e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			m_pInsertMode.OnKeyUp(this, e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			m_pInsertMode.OnKeyPress(this, e);
		}
	}
}
