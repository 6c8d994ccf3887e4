/*
 * Names the list control's view types for the property grid. The static constructor builds one
 * table that pairs the values 0 to 3 with text pointers obtained through Module1 and a bCString.
 * GetStandardValues offers those values as a drop-down, ConvertTo shows each value as its name,
 * and ConvertFrom turns a chosen name back into its value. Both lookups scan the table in order,
 * so the first match wins.
 */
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
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanConvertTo( ITypeDescriptorContext a_pContext, Type a_pType )
        {
            // Only string conversion is handled here, and every other type is left to
            // ExpandableObjectConverter.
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

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool GetStandardValuesSupported( ITypeDescriptorContext a_pContext )
        {
            // Returning true makes the grid show the standard values as a drop-down list.
            return true;
        }

        public override StandardValuesCollection GetStandardValues( ITypeDescriptorContext a_pContext )
        {
            // The values go in table order, 0 to 3, and the grid displays each one through
            // ConvertTo.
            object[] arrValues = new object[m_pPairs.Length];
            for( int i = 0; i < m_pPairs.Length; i++ )
                arrValues[i] = m_pPairs[i].m_i32Value;

            return new StandardValuesCollection( arrValues );
        }

        /// <summary>
        /// A value of the table gives its name.
        /// </summary>
        unsafe public override object ConvertTo( ITypeDescriptorContext a_pContext, System.Globalization.CultureInfo a_pCulture, object a_pValue, Type a_pType )
        {
            // Each match builds a new string from the null-terminated bytes; an int that is not in
            // the table, such as 7, falls through to the base converter.
            if( a_pType == typeof( string ) && a_pValue is int )
                foreach( Pair pPair in m_pPairs )
                    if( pPair.m_i32Value == (int)a_pValue )
                        return new string( pPair.m_pstrText );

            return base.ConvertTo( a_pContext,a_pCulture,a_pValue,a_pType );
        }

        /// <summary>
        /// A name of the table gives its value.
        /// </summary>
        unsafe public override object ConvertFrom( ITypeDescriptorContext a_pContext, System.Globalization.CultureInfo a_pCulture, object a_pValue )
        {
            if( a_pValue is string )
                foreach( Pair pPair in m_pPairs )
                    if( new string( pPair.m_pstrText ) == (string)a_pValue )
                        return pPair.m_i32Value;

            return base.ConvertFrom( a_pContext,a_pCulture,a_pValue );
        }

        //---------------------------------------------
        private struct Pair
        {
            public int      m_i32Value;
            unsafe public sbyte*    m_pstrText;
        }

        //---------------------------------------------
        private static Pair[]         m_pPairs;

        /// <summary>
        /// The list control's view types, with their names in the engine's memory.
        /// </summary>
        unsafe static aCTypeConverter_ListCtrlType()
        {
            string[] arrNames = { "Icon", "Report", "SmallIcon", "List" };
            m_pPairs = new Pair[arrNames.Length];
            for( int i = 0; i < arrNames.Length; i++ )
            {
                bCString strText = default( bCString );
                Module1.SetText( &strText,arrNames[i] );
                // The value is the name's index, so Icon is 0, Report is 1, SmallIcon is 2 and
                // List is 3.
                m_pPairs[i].m_i32Value = i;
                m_pPairs[i].m_pstrText = Module1.GetText( &strText );
            }
        }
    }
}
