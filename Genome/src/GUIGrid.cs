/*
 * Holds the editor's grid settings: a background colour, a virtual resolution, a grid size, and
 * three switches for drawing the scale, snapping and showing the grid. Each property reads and
 * writes its public field directly, so the fields and properties always agree.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using PropertyGridEx;

namespace Genome
{
    /// <summary>
    /// The converter lets a property grid show a GUIGrid as an expandable node that lists these
    /// properties.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))] 
	public class GUIGrid
    {
        public Color            m_colBackground;
        public Point            m_ptVirtualResolution,
                                m_ptGridSize;
        /// <summary>
        /// The three switches start off, and the colour and points keep their type defaults until
        /// they are set.
        /// </summary>
        public bool             m_bDrawScale    = false,
                                m_bSnap         = false,
                                m_bShow         = false;

        //----------------
        public Point VirtualResolution
        {
            get{ return m_ptVirtualResolution; }
            set{ m_ptVirtualResolution = value; } 
        }

        public Color BackgroundColor
        {
            get{ return m_colBackground; }
            set{ m_colBackground = value; } 
        }

        public Point GridSize
        {
            get{ return m_ptGridSize; }
            set{ m_ptGridSize = value; } 
        }

        public bool DrawScale
        {
            [return: MarshalAs(UnmanagedType.U1)] get{ return m_bDrawScale; }
            [param: MarshalAs(UnmanagedType.U1)] set{ m_bDrawScale = value; } 
        }

        public bool SnapToGrid
        {
            [return: MarshalAs(UnmanagedType.U1)] get{ return m_bSnap; }
            [param: MarshalAs(UnmanagedType.U1)] set{ m_bSnap = value; } 
        }

        public bool ShowGrid
        {
            [return: MarshalAs(UnmanagedType.U1)] get{ return m_bShow; }
            [param: MarshalAs(UnmanagedType.U1)] set{ m_bShow = value; } 
        }
	}
}
