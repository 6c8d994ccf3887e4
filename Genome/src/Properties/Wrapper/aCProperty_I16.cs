/*
 * Wraps a native 16-bit signed value, reached through the pointer given to the constructor, as an
 * editor property that reads back as a boxed short. Reads need the 2-byte buffer that Create
 * allocates; until then GetValue returns null. Every type or value query first registers this
 * wrapper with the main form's property-set admin as the property being edited. Destroy frees what
 * the wrapper allocated, while Invalidate only forgets the pointers.
 */
using System;
using System.Runtime.InteropServices;
using MagicLibrary;

namespace Genome.Properties.Wrapper {
    public class aCProperty_I16 : aCPropertyBase {

		protected unsafe PropertyAccessorI16* m_pAccessorObject;
		/// <summary>
		/// Points at the live value; Destroy only clears this pointer and never deletes it.
		/// </summary>
		protected unsafe short* m_pi16Object;
		protected unsafe short* m_pi16Buffer;

		public unsafe aCProperty_I16(short* a_pi16Object)
		{
			m_pi16Object = a_pi16Object;
		}

        public override unsafe Type GetType() {
			aCEditorMainApp* pEditorMainApp = Module1.GetEditorMainApp();
			object formMainApp;
			if (pEditorMainApp == null) {
				formMainApp = null;
			} else {
				// The main form is reached through m_hFormMainApp, a GCHandle whose 32-bit value
				// sits 4416 bytes into the native editor app object; the int read only holds a full
				// handle in a 32-bit process.
				IntPtr handle = new IntPtr(pEditorMainApp->m_hFormMainApp);
				formMainApp = GCHandle.FromIntPtr(handle).Target;
			}
			((aCFormMainApp)formMainApp).FormPropertySetAdmin.SetCurrentEditedProperty(this);
			return typeof(short);
        }

        public override unsafe object GetValue() {
			if (m_pi16Buffer == null) {
				return null;
			}
			aCEditorMainApp* pEditorMainApp = Module1.GetEditorMainApp();
			object formMainApp;
			if (pEditorMainApp == null) {
				formMainApp = null;
			} else {
				IntPtr handle = new IntPtr(pEditorMainApp->m_hFormMainApp);
				formMainApp = GCHandle.FromIntPtr(handle).Target;
			}
			((aCFormMainApp)formMainApp).FormPropertySetAdmin.SetCurrentEditedProperty(this);
			// A fresh 2-byte native copy is made for each read and freed once the value is read.
			short* pi16Copy = (short*)NativeModule.New(2u);
			short* pi16Result;
			try {
				if (pi16Copy != null) {
					*m_pi16Buffer = *m_pi16Object;
					*pi16Copy = *m_pi16Buffer;
					pi16Result = pi16Copy;
				} else {
					pi16Result = null;
				}
			} catch {
				NativeModule.Delete(pi16Copy);
				throw;
			}
			// The short is read out before the copy is deleted, and boxing it into the returned
			// object keeps it valid after the free.
			short i16Result = *pi16Result;
			NativeModule.Delete(pi16Copy);
			return i16Result;
        }

        protected override unsafe void Destroy() {
			NativeModule.Delete(m_pAccessorObject);
			NativeModule.Delete(m_pi16Buffer);
			m_pAccessorObject = null;
			m_pi16Object = null;
			m_pi16Buffer = null;
        }

        protected override unsafe bool Create() {
            m_pi16Buffer = (short*)NativeModule.New(2u);
            return true;
        }

        protected unsafe void Invalidate() {
			m_pAccessorObject = null;
			m_pi16Object = null;
			m_pi16Buffer = null;
        }

        private unsafe short* NativeValue {
            get {
                return m_pi16Buffer;
            }
        }


        public void Release() {
            GC.SuppressFinalize(this);
            Destroy();
        }


    }
}
