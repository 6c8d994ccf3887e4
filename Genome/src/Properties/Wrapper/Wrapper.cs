/*
 * Wraps native values of five widths: a 32-bit enum value, signed and unsigned 8-bit values, and
 * signed and unsigned 64-bit values. Each wrapper hands its value to the property panel as a boxed
 * managed value. The constructor stores a pointer to the native value, and Create allocates a
 * native scratch buffer of the same size. GetValue copies the value into that buffer, then into a
 * temporary native copy, and boxes the result. Destroy frees what the wrapper owns and clears its
 * pointers, while Invalidate clears them without freeing. Until Create has run, or after Destroy
 * or Invalidate, GetValue returns null.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Genome.Properties.STCP;

namespace Genome.Properties.Wrapper
{
    /// <summary>
    /// Reports its value as System.UInt32. Unlike the integer wrappers below, it also registers
    /// itself with the main form's property set admin as the current edited property each time the
    /// panel asks for its type or value.
    /// </summary>
    public class aCProperty_Enum : aCPropertyBase
    {
        /// <summary>
        /// Destroy and Invalidate only clear this pointer; nothing in this class reads it or frees
        /// it.
        /// </summary>
        unsafe protected bCObjectRefBase* m_pObject;
        /// <summary>
        /// Points at the native value, which this class does not free; Destroy and Invalidate only
        /// null the pointer.
        /// </summary>
        unsafe protected UInt32* m_pu32Object;
        /// <summary>
        /// A 4-byte scratch buffer allocated by Create and freed by Destroy. GetValue also uses it
        /// as its liveness test, since it is null whenever the wrapper is not set up.
        /// </summary>
        unsafe protected UInt32* m_pu32Buffer;

        /// <summary>
        /// Create resets this to null; no other code in this class reads or writes it.
        /// </summary>
        protected string m_pstrPropertyName;

        /// <summary>
        /// Binds the wrapper to the native value it shows.
        /// </summary>
        unsafe public aCProperty_Enum(UInt32* a_pu32Object)
        {
            m_pu32Object = a_pu32Object;
        }

        unsafe public override System.Type GetType()
        {
            aCFormMainApp pFormMainApp = null;
            aCEditorMainApp* pEditorMainApp = Module1.GetEditorMainApp();
            if (pEditorMainApp != null)
            {
                // The native editor app stores the form's GCHandle as an integer. FromIntPtr turns
                // it back into a handle, and Target is cast to the managed main form.
                pFormMainApp = (aCFormMainApp)GCHandle.FromIntPtr(new IntPtr(pEditorMainApp->m_hFormMainApp)).Target;
            }
            pFormMainApp.FormPropertySetAdmin.SetCurrentEditedProperty(this);

            // Type.GetType resolves a core type by its full name, so this gives the same Type as
            // typeof(UInt32).
            return System.Type.GetType("System.UInt32");
        }

        unsafe public override object GetValue()
        {
            // m_pu32Buffer is null before Create and after Destroy or Invalidate, so the panel gets
            // null instead of a value.
            if (m_pu32Buffer == null)
            {
                return null;
            }

            aCFormMainApp pFormMainApp = null;
            aCEditorMainApp* pEditorMainApp = Module1.GetEditorMainApp();
            if (pEditorMainApp != null)
            {
                pFormMainApp = (aCFormMainApp)GCHandle.FromIntPtr(new IntPtr(pEditorMainApp->m_hFormMainApp)).Target;
            }
            pFormMainApp.FormPropertySetAdmin.SetCurrentEditedProperty(this);

            // Allocates a temporary 4-byte native copy. The finally block deletes it on every path
            // out of the try.
            UInt32* pu32Copy = (UInt32*)NativeModule.New(4u);
            try
            {
                // The value moves from the native object to m_pu32Buffer, which NativeValue reads
                // back, then to pu32Copy, and is then boxed. For example, a native value of 3
                // makes the buffer 3 and the copy 3, and the panel receives a boxed 3u.
                if (pu32Copy != null)
                {
                    *m_pu32Buffer = *m_pu32Object;
                    *pu32Copy = *NativeValue;

                    // The copy is dereferenced and boxed before finally runs, so the returned
                    // object holds its own value and not freed native memory.
                    return *pu32Copy;
                }

                return *((UInt32*)0);
            }
            finally
            {
                NativeModule.Delete(pu32Copy);
            }
        }

        /// <summary>
        /// Frees only the buffer allocated by Create, then clears all three pointers, so a later
        /// GetValue returns null.
        /// </summary>
        unsafe protected override void Destroy()
        {
            NativeModule.Delete(m_pu32Buffer);

            m_pObject = (bCObjectRefBase*)0;
            m_pu32Object = (UInt32*)0;
            m_pu32Buffer = (UInt32*)0;
        }

        /// <summary>
        /// Marshals the bool result as a single byte for native callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe protected override bool Create()
        {
            // Create returns true whatever New returns. If the allocation yields null, GetValue
            // keeps returning null.
            m_pu32Buffer = (UInt32*)NativeModule.New(4u);
            m_pstrPropertyName = null;

            return true;
        }

        /// <summary>
        /// Clears the same pointers as Destroy but calls no Delete, so GetValue returns null
        /// afterwards.
        /// </summary>
        unsafe protected void Invalidate()
        {
            m_pObject = (bCObjectRefBase*)0;
            m_pu32Object = (UInt32*)0;
            m_pu32Buffer = (UInt32*)0;
        }

        /// <summary>
        /// Reads through the buffer, so in GetValue it yields the value copied from m_pu32Object
        /// just before.
        /// </summary>
        unsafe private UInt32* NativeValue
        {
            get
            {
                return m_pu32Buffer;
            }
        }

        /// <summary>
        /// First stops the runtime from queueing this object for finalization. It then runs
        /// Finalize by reflection, which is needed because Object.Finalize is protected, hence the
        /// NonPublic flag.
        /// </summary>
        public void Release()
        {
            System.GC.SuppressFinalize(this);
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
        }
    }
    
    /// <summary>
    /// Exposes a native signed 8-bit value, reported to the panel as System.SByte.
    /// </summary>
    public class aCProperty_I8 : aCPropertyBase
    {
        /// <summary>
        /// Destroy deletes this pointer along with the buffer, yet nothing in this class allocates
        /// or sets it.
        /// </summary>
        unsafe protected aCAccessor_I8* m_pAccessorObject;
        unsafe protected SByte* m_pi8Object;
        unsafe protected SByte* m_pi8Buffer;

        /// <summary>
        /// Only stores the pointer. Create must run before GetValue can return anything but null.
        /// </summary>
        unsafe public aCProperty_I8(SByte* a_pi8Object)
        {
            m_pi8Object = a_pi8Object;
        }

        /// <summary>
        /// Returns typeof(SByte) by name. Unlike the enum wrapper, it registers nothing with the
        /// main form.
        /// </summary>
        public override System.Type GetType()
        {
            return System.Type.GetType("System.SByte");
        }

        unsafe public override object GetValue()
        {
            if (m_pi8Buffer == null)
            {
                return null;
            }

            // One byte, matching sizeof(sbyte).
            SByte* pi8Copy = (SByte*)NativeModule.New(1u);
            try
            {
                if (pi8Copy != null)
                {
                    *m_pi8Buffer = *m_pi8Object;
                    *pi8Copy = *NativeValue;

                    // Boxes as SByte, matching GetType. A native value of -5 reaches the panel as
                    // (sbyte)-5.
                    return *pi8Copy;
                }

                return *((SByte*)0);
            }
            finally
            {
                NativeModule.Delete(pi8Copy);
            }
        }

        unsafe protected override void Destroy()
        {
            // Frees the accessor and then the buffer, and only after that clears the pointers, so
            // neither Delete sees an already-cleared field.
            NativeModule.Delete(m_pAccessorObject);
            NativeModule.Delete(m_pi8Buffer);

            m_pAccessorObject = (aCAccessor_I8*)0;
            m_pi8Object = (SByte*)0;
            m_pi8Buffer = (SByte*)0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe protected override bool Create()
        {
            m_pi8Buffer = (SByte*)NativeModule.New(1u);

            return true;
        }

        unsafe protected void Invalidate()
        {
            m_pAccessorObject = (aCAccessor_I8*)0;
            m_pi8Object = (SByte*)0;
            m_pi8Buffer = (SByte*)0;
        }

        unsafe private SByte* NativeValue
        {
            get
            {
                return m_pi8Buffer;
            }
        }

        public void Release()
        {
            System.GC.SuppressFinalize(this);
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
        }
    }

    /// <summary>
    /// Exposes a native unsigned 8-bit value, reported to the panel as System.Byte.
    /// </summary>
    public class aCProperty_U8 : aCPropertyBase
    {
        unsafe protected aCAccessor_U8* m_pAccessorObject;
        unsafe protected Byte* m_pu8Object;
        unsafe protected Byte* m_pu8Buffer;

        /// <summary>
        /// Stores the pointer without allocating. The buffer appears only when Create runs.
        /// </summary>
        unsafe public aCProperty_U8(Byte* a_pu8Object)
        {
            m_pu8Object = a_pu8Object;
        }

        public override System.Type GetType()
        {
            return System.Type.GetType("System.Byte");
        }

        unsafe public override object GetValue()
        {
            if (m_pu8Buffer == null)
            {
                return null;
            }

            // One byte, matching sizeof(byte); it is deleted in finally.
            Byte* pu8Copy = (Byte*)NativeModule.New(1u);
            try
            {
                if (pu8Copy != null)
                {
                    *m_pu8Buffer = *m_pu8Object;
                    *pu8Copy = *NativeValue;

                    // Boxes as Byte. A native value of 200 reaches the panel as (byte)200.
                    return *pu8Copy;
                }

                return *((Byte*)0);
            }
            finally
            {
                NativeModule.Delete(pu8Copy);
            }
        }

        unsafe protected override void Destroy()
        {
            // Releases the accessor and the buffer. m_pu8Object is only cleared, because this
            // class does not own it.
            NativeModule.Delete(m_pAccessorObject);
            NativeModule.Delete(m_pu8Buffer);

            m_pAccessorObject = (aCAccessor_U8*)0;
            m_pu8Object = (Byte*)0;
            m_pu8Buffer = (Byte*)0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe protected override bool Create()
        {
            m_pu8Buffer = (Byte*)NativeModule.New(1u);

            return true;
        }

        unsafe protected void Invalidate()
        {
            m_pAccessorObject = (aCAccessor_U8*)0;
            m_pu8Object = (Byte*)0;
            m_pu8Buffer = (Byte*)0;
        }

        unsafe private Byte* NativeValue
        {
            get
            {
                return m_pu8Buffer;
            }
        }

        public void Release()
        {
            System.GC.SuppressFinalize(this);
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
        }
    }

    
    /// <summary>
    /// Exposes a native signed 64-bit value, reported to the panel as System.Int64.
    /// </summary>
    public class aCProperty_I64 : aCPropertyBase
    {
        unsafe protected aCAccessor_I64* m_pAccessorObject;
        unsafe protected Int64* m_pi64Object;
        unsafe protected Int64* m_pi64Buffer;

        unsafe public aCProperty_I64(Int64* a_pi64Object)
        {
            m_pi64Object = a_pi64Object;
        }

        public override System.Type GetType()
        {
            return System.Type.GetType("System.Int64");
        }

        unsafe public override object GetValue()
        {
            if (m_pi64Buffer == null)
            {
                return null;
            }

            // Eight bytes, matching sizeof(long).
            Int64* pi64Copy = (Int64*)NativeModule.New(8u);
            try
            {
                if (pi64Copy != null)
                {
                    *m_pi64Buffer = *m_pi64Object;
                    *pi64Copy = *NativeValue;

                    // Boxes as Int64. A native value of -1 reaches the panel as -1L.
                    return *pi64Copy;
                }

                return *((Int64*)0);
            }
            finally
            {
                NativeModule.Delete(pi64Copy);
            }
        }

        unsafe protected override void Destroy()
        {
            NativeModule.Delete(m_pAccessorObject);
            NativeModule.Delete(m_pi64Buffer);

            m_pAccessorObject = (aCAccessor_I64*)0;
            m_pi64Object = (Int64*)0;
            m_pi64Buffer = (Int64*)0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe protected override bool Create()
        {
            // Allocates the 8-byte buffer that GetValue checks before reading m_pi64Object.
            m_pi64Buffer = (Int64*)NativeModule.New(8u);

            return true;
        }

        unsafe protected void Invalidate()
        {
            m_pAccessorObject = (aCAccessor_I64*)0;
            m_pi64Object = (Int64*)0;
            m_pi64Buffer = (Int64*)0;
        }

        unsafe private Int64* NativeValue
        {
            get
            {
                return m_pi64Buffer;
            }
        }

        public void Release()
        {
            System.GC.SuppressFinalize(this);
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
        }
    }
    
    /// <summary>
    /// Exposes a native unsigned 64-bit value, reported to the panel as System.UInt64.
    /// </summary>
    public class aCProperty_U64 : aCPropertyBase
    {
        unsafe protected aCAccessor_U64* m_pAccessorObject;
        unsafe protected UInt64* m_pu64Object;
        unsafe protected UInt64* m_pu64Buffer;

        unsafe public aCProperty_U64(UInt64* a_pu64Object)
        {
            m_pu64Object = a_pu64Object;
        }

        public override System.Type GetType()
        {
            return System.Type.GetType("System.UInt64");
        }

        unsafe public override object GetValue()
        {
            if (m_pu64Buffer == null)
            {
                return null;
            }

            // Eight bytes, matching sizeof(ulong).
            UInt64* pu64Copy = (UInt64*)NativeModule.New(8u);
            try
            {
                if (pu64Copy != null)
                {
                    *m_pu64Buffer = *m_pu64Object;
                    *pu64Copy = *NativeValue;

                    // Boxes as UInt64. A native value of 10 reaches the panel as 10UL.
                    return *pu64Copy;
                }

                return *((UInt64*)0);
            }
            finally
            {
                NativeModule.Delete(pu64Copy);
            }
        }

        unsafe protected override void Destroy()
        {
            // Same order as the other wrappers: the accessor and the buffer are deleted before the
            // fields are nulled.
            NativeModule.Delete(m_pAccessorObject);
            NativeModule.Delete(m_pu64Buffer);

            m_pAccessorObject = (aCAccessor_U64*)0;
            m_pu64Object = (UInt64*)0;
            m_pu64Buffer = (UInt64*)0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe protected override bool Create()
        {
            m_pu64Buffer = (UInt64*)NativeModule.New(8u);

            return true;
        }

        unsafe protected void Invalidate()
        {
            m_pAccessorObject = (aCAccessor_U64*)0;
            m_pu64Object = (UInt64*)0;
            m_pu64Buffer = (UInt64*)0;
        }

        unsafe private UInt64* NativeValue
        {
            get
            {
                return m_pu64Buffer;
            }
        }

        public void Release()
        {
            System.GC.SuppressFinalize(this);
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
        }
    }

}
