/*
 * Presents a native unsigned 32-bit value to the editor as a property, reaching it through an
 * accessor object rather than a raw pointer. The accessor is kept for the wrapper's lifetime and
 * asked for the value pointer on every read. Each read copies the value into a temporary 4-byte
 * native block and returns it boxed as uint. Both type and value queries first make this wrapper
 * the main form's currently edited property. Create's buffer is never filled by the reads.
 */
using System;
using System.Runtime.InteropServices;
using MagicLibrary;

namespace Genome.Properties.Wrapper {

    public class aCProperty_U32 : aCPropertyBase {

        protected unsafe PropertyAccessorU32* m_pAccessorObject;
        protected unsafe uint* m_pu32Object;
        protected unsafe uint* m_pu32Buffer;

        /// <summary>
        /// Binds the wrapper to the accessor it reads the value through; the wrapper owns it.
        /// </summary>
        public unsafe aCProperty_U32(PropertyAccessorU32* a_pAccessorObject)
        {
            m_pAccessorObject = a_pAccessorObject;
            // m_pu32Object is cached from the accessor once here, but GetValue asks the accessor
            // again on every read instead of using this pointer.
            m_pu32Object = NativeModule.GetAccessorValue(a_pAccessorObject);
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
                // The 32-bit int m_hFormMainApp (offset 4416) is turned into a GCHandle for
                // the main form.
                IntPtr handle = new IntPtr(pEditorMainApp->m_hFormMainApp);
                formMainApp = GCHandle.FromIntPtr(handle).Target;
            }
            ((aCFormMainApp)formMainApp).FormPropertySetAdmin.SetCurrentEditedProperty(this);
            return typeof(uint);
        }

        public override unsafe object GetValue()
        {
            // The check is on the accessor rather than the buffer, so reads work without Create
            // having run; Destroy and Invalidate both null the accessor, after which null is
            // returned.
            if (m_pAccessorObject == null) {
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
            // A 4-byte native copy is allocated per read and released once the value is read.
            uint* pu32Copy = (uint*)NativeModule.New(4u);
            uint* pu32Result;
            try
            {
                if (pu32Copy != null)
                {
                    // The value pointer is fetched fresh from the accessor each time and copied
                    // straight into the per-read copy; m_pu32Buffer is never written here.
                    uint* pu32Value = NativeModule.GetAccessorValue(m_pAccessorObject);
                    *pu32Copy = *pu32Value;
                    pu32Result = pu32Copy;
                }
                else
                {
                    pu32Result = null;
                }
            }
            catch
            {
                NativeModule.Delete(pu32Copy);
                throw;
            }
            uint u32Result = *pu32Result;
            NativeModule.Delete(pu32Copy);
            return u32Result;
        }

        protected override unsafe void Destroy() {
            NativeModule.Delete(m_pAccessorObject);
            NativeModule.Delete(m_pu32Buffer);
            m_pAccessorObject = null;
			m_pu32Object = null;
            m_pu32Buffer = null;
        }

        /// <summary>
        /// Returns true without checking the allocation; within this class the buffer is read only
        /// through NativeValue, since GetValue does not use it.
        /// </summary>
        protected override unsafe bool Create() {
            m_pu32Buffer = (uint*)NativeModule.New(4u);
            return true;
        }

        protected unsafe void Invalidate() {
			m_pAccessorObject = null;
			m_pu32Object = null;
            m_pu32Buffer = null;
        }

        private unsafe uint* NativeValue
        {
            get
            {
                return m_pu32Buffer;
            }
        }


        public void Release() {
            GC.SuppressFinalize(this);
            Destroy();
        }


    }
}
