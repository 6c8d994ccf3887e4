using System.ComponentModel;
using System.Drawing.Design;

namespace Genome
{
	/// <summary>
	/// An element of a GUI scene.
	/// </summary>
	public abstract class GUIElement
	{
		/// <summary>
		/// Whether a_pElement is held by this element; a plain element holds none.
		/// </summary>
		public virtual bool ContainsElement( GUIElement a_pElement )
		{
			return false;
		}
	}

	/// <summary>
	/// A window of the GUI: the style bits its controls' style properties switch, and its state.
	/// </summary>
	public abstract class GUIWindow : GUIElement
	{
		protected int		m_i32Style;

		/// <summary>
		/// The grid shows the style through the controls' switches (and a property named like their
		/// category "Style" would hide that category in Mono's grid).
		/// </summary>
		[Browsable(false)]
		public int Style
		{
			get{ return m_i32Style; }
		}

		/// <summary>
		/// Toggled by a push button when clicked.
		/// </summary>
		public bool State { get; set; }

		/// <summary>
		/// Clears the bits of a_i32Remove, then sets those of a_i32Add.
		/// </summary>
		protected void ModifyStyle( int a_i32Add, int a_i32Remove )
		{
			m_i32Style	= ( m_i32Style & ~a_i32Remove ) | a_i32Add;
		}
	}

	/// <summary>
	/// A bitmap resource of the GUI, known by its id.
	/// </summary>
	public class GUIBitmap : GUIResource
	{
		/// <summary>
		/// Releases the bitmap: it holds nothing but its id here.
		/// </summary>
		protected void Finalize()
		{
			m_pstrID	= null;
		}
	}

	/// <summary>
	/// The grid's editor of video properties.
	/// </summary>
	public class GUITypeEditorVideo : UITypeEditor
	{
	}
}
