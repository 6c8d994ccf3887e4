/*
 * Exposes a native unsigned 16-bit value, supplied by pointer to the constructor, as an editor
 * property that reads back as a boxed ushort. A read refreshes the 2-byte buffer from Create with
 * the live value, then returns it through a short-lived native copy. Type and value requests both
 * tell the main form's property-set admin that this wrapper is now being edited. Destroy frees the
 * accessor and buffer; Invalidate drops the pointers without freeing anything.
 */
using System;
using System.Runtime.InteropServices;
using MagicLibrary;

namespace Genome.Properties.Wrapper
{
    public class aCProperty_U16 : aCPropertyBase
    {

		protected unsafe PropertyAccessorU16* m_pAccessorObject;
		protected unsafe ushort* m_pu16Object;
		protected unsafe ushort* m_pu16Buffer;

		public unsafe aCProperty_U16(ushort* a_pu16Object)
		{
			m_pu16Object = a_pu16Object;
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
				// m_hFormMainApp (offset 4416) holds the GCHandle to the managed main
				// form, read as a 32-bit int.
				IntPtr handle = new IntPtr(pEditorMainApp->m_hFormMainApp);
				formMainApp = GCHandle.FromIntPtr(handle).Target;
			}
			((aCFormMainApp)formMainApp).FormPropertySetAdmin.SetCurrentEditedProperty(this);
			return typeof(ushort);
		}

		public override unsafe object GetValue()
		{
			// A buffer from Create is the precondition for reading; before Create or after Destroy
			// or Invalidate the property reports no value.
			if (m_pu16Buffer == null)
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
			// Each read allocates another 2-byte native copy, deleted once the value is read.
			ushort* pu16Copy = (ushort*)NativeModule.New(2u);
			ushort* pu16Result;
			try
			{
				if (pu16Copy != null)
				{
					*m_pu16Buffer = *m_pu16Object;
					*pu16Copy = *m_pu16Buffer;
					pu16Result = pu16Copy;
				}
				else
				{
					pu16Result = null;
				}
			}
			catch
			{
				NativeModule.Delete(pu16Copy);
				throw;
			}
			// The ushort is taken out of native memory before the copy is deleted; the returned
			// box holds its own value.
			ushort u16Result = *pu16Result;
			NativeModule.Delete(pu16Copy);
			return u16Result;
		}

        /// <summary>
        /// Frees the accessor and the buffer from Create; m_pu16Object is only cleared because it
        /// was passed in through the constructor.
        /// </summary>
        protected override unsafe void Destroy()
        {
            NativeModule.Delete(m_pAccessorObject);
            NativeModule.Delete(m_pu16Buffer);
            m_pAccessorObject = null;
            m_pu16Buffer = null;
            m_pu16Object = null;
        }

        protected override unsafe bool Create()
        {
            m_pu16Buffer = (ushort*)NativeModule.New(2u);
            return true;
        }

        protected unsafe void Invalidate()
        {
            m_pAccessorObject = null;
            m_pu16Buffer = null;
            m_pu16Object = null;
        }

        /// <summary>
        /// Unlike the other wrappers, this buffer pointer is public; after a read it holds the
        /// value staged by the most recent GetValue.
        /// </summary>
        public unsafe ushort* NativeValue
        {
            get
            {
                return m_pu16Buffer;
            }
        }


        public void Release()
        {
            GC.SuppressFinalize(this);
            Destroy();
        }


    }
}
