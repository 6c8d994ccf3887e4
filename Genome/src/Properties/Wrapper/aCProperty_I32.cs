/*
 * Presents a native 32-bit signed int, given by pointer at construction, to the editor as a
 * property whose value comes back boxed as int. Create must run before reading, because GetValue
 * returns null while the 4-byte buffer is missing. Asking for either the type or the value marks
 * this wrapper as the main form's currently edited property. Release suppresses finalization and
 * then frees the accessor and buffer through Destroy.
 */
using System;
using System.Runtime.InteropServices;
using MagicLibrary;

namespace Genome.Properties.Wrapper
{
    public class aCProperty_I32 : aCPropertyBase
    {

		protected unsafe PropertyAccessorI32* m_pAccessorObject;
		protected unsafe int* m_pi32Object;
		protected unsafe int* m_pi32Buffer;

		public unsafe aCProperty_I32(int* a_pi32Object)
		{
			m_pi32Object = a_pi32Object;
		}

		public override unsafe Type GetType()
		{
			aCEditorMainApp* pEditorMainApp = Module1.GetEditorMainApp();
			object formMainApp;
			if (pEditorMainApp == null)
			{
				formMainApp = null;
			}
			else
			{
				// m_hFormMainApp (offset 4416) holds the main form's GCHandle as a 32-bit int.
				IntPtr handle = new IntPtr(pEditorMainApp->m_hFormMainApp);
				formMainApp = GCHandle.FromIntPtr(handle).Target;
			}
			((aCFormMainApp)formMainApp).FormPropertySetAdmin.SetCurrentEditedProperty(this);
			return typeof(int);
		}

		public override unsafe object GetValue()
		{
			if (m_pi32Buffer == null)
			{
				return null;
			}
			aCEditorMainApp* pEditorMainApp = Module1.GetEditorMainApp();
			object formMainApp;
			if (pEditorMainApp == null)
			{
				formMainApp = null;
			}
			else
			{
				IntPtr handle = new IntPtr(pEditorMainApp->m_hFormMainApp);
				formMainApp = GCHandle.FromIntPtr(handle).Target;
			}
			((aCFormMainApp)formMainApp).FormPropertySetAdmin.SetCurrentEditedProperty(this);
			// Another 4-byte native copy per read, freed once the value is read.
			int* pi32Copy = (int*)NativeModule.New(4u);
			int* pi32Result;
			try
			{
				if (pi32Copy != null)
				{
					*m_pi32Buffer = *m_pi32Object;
					*pi32Copy = *m_pi32Buffer;
					pi32Result = pi32Copy;
				}
				else
				{
					pi32Result = null;
				}
			}
			catch
			{
				NativeModule.Delete(pi32Copy);
				throw;
			}
			int i32Result = *pi32Result;
			NativeModule.Delete(pi32Copy);
			return i32Result;
		}

        protected override unsafe void Destroy()
        {
            NativeModule.Delete(m_pAccessorObject);
            NativeModule.Delete(m_pi32Buffer);
            m_pAccessorObject = null;
            m_pi32Object = null;
            m_pi32Buffer = null;
        }

        protected override unsafe bool Create()
        {
            m_pi32Buffer = (int*)NativeModule.New(4u);
            return true;
        }

        protected unsafe void Invalidate()
        {
            // Nothing is deleted here; the three pointers are only set to null, so GetValue
            // returns null afterwards until Create runs again.
            m_pAccessorObject = null;
            m_pi32Object = null;
            m_pi32Buffer = null;
        }

        private unsafe int* NativeValue
        {
            get
            {
                return m_pi32Buffer;
            }
        }


        public void Release() {
            // Finalization is suppressed before Destroy frees the accessor and buffer, so the
            // runtime will not call this object's finalizer later.
            GC.SuppressFinalize(this);
            Destroy();
        }



    }
}
