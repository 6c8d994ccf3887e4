using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using PropertyGridEx;

namespace Genome
{
    /// <summary>
    /// custom type converter
    /// </summary>
    public class aCTypeConverter_ListCtrlType : ExpandableObjectConverter
    {
        /// <summary>
        /// Strings convert both ways, so the property grid can show this value as text and also
        /// parse typed text.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanConvertTo( ITypeDescriptorContext a_pContext, Type a_pType )
        {
            if( a_pType == typeof( string ) )
                return true;

            return base.CanConvertTo( a_pContext,a_pType );
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanConvertFrom( ITypeDescriptorContext a_pContext, Type a_pType )
        {
            if( a_pType == typeof( string ) )
                return true;

            return base.CanConvertFrom( a_pContext,a_pType );
        }

        /// <summary>
        /// Always true, so the grid offers a drop-down of standard values for this type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool GetStandardValuesSupported( ITypeDescriptorContext a_pContext )
        {
            return true;
        }

        //---------------------------------------------
        private struct Pair
        {
            public int      m_i32Value;
            unsafe public sbyte*    m_pstrText;
        }

        //---------------------------------------------
        private static Pair[]         m_pPairs;
    }
}
