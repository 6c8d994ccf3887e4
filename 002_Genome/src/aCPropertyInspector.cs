using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Genome
{
	/// <summary>
	/// A property grid inside a host control. It shows the properties of one native property object
	/// (laid out as eCEntityPropertySet: the class name bCString at +0, then {data, count, capacity}
	/// of (name, value) bCString pairs at +4) and writes an edit in the grid back into that object.
	/// </summary>
	public class aCPropertyInspector : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PropertyGrid m_pPropertyGrid;
		private System.ComponentModel.Container components = null;

		public aCPropertyInspector()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.m_pPropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.SuspendLayout();
			this.m_pPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pPropertyGrid.Location = new System.Drawing.Point(0, 0);
			this.m_pPropertyGrid.Name = "m_pPropertyGrid";
			this.m_pPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.m_pPropertyGrid.Size = new System.Drawing.Size(300, 300);
			this.m_pPropertyGrid.TabIndex = 0;
			this.Controls.Add(this.m_pPropertyGrid);
			this.Name = "aCPropertyInspector";
			this.Size = new System.Drawing.Size(300, 300);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The grid is built by the constructor; a derived inspector creates its own native members
		/// here.
		/// </summary>
		protected virtual void Create()
		{
		}

		protected virtual void Destroy()
		{
			ClearEditor();
		}

		public void EnableHelpPanel( bool a_bEnable )
		{
			m_pPropertyGrid.HelpVisible = a_bEnable;
		}

		public void EnableToolBar( bool a_bEnable )
		{
			m_pPropertyGrid.ToolbarVisible = a_bEnable;
		}

		/// <summary>
		/// Puts the inspector into the given control, filling it.
		/// </summary>
		public void AttachControl( Control a_pParent )
		{
			this.Dock = DockStyle.Fill;
			a_pParent.Controls.Add( this );
		}

		public PropertyGrid GetAccessToPropertyGrid()
		{
			return m_pPropertyGrid;
		}

		public void ClearEditor()
		{
			m_pPropertyGrid.SelectedObject = null;
		}

		/// <summary>
		/// Shows the properties of one property object, under its class name.
		/// </summary>
		public unsafe void SelectPropertyObject( void* a_pPropertyObject )
		{
			aCPropertyObjectView pView = new aCPropertyObjectView();
			pView.AddPropertyObject( a_pPropertyObject, null );
			m_pPropertyGrid.SelectedObject = pView;
		}
	}

	/// <summary>
	/// What the grid shows: one descriptor per property of the property objects added.
	/// </summary>
	internal class aCPropertyObjectView : CustomTypeDescriptor
	{
		private PropertyDescriptorCollection m_pProperties = new PropertyDescriptorCollection(null);

		/// <summary>
		/// Adds the object's properties under a_strCategory, or under its class name when null.
		/// </summary>
		public unsafe void AddPropertyObject( void* a_pPropertyObject, string a_strCategory )
		{
			eCEntityPropertySet* pObject = (eCEntityPropertySet*)a_pPropertyObject;
			if( null == a_strCategory )
			{
				a_strCategory = new string( Module1.GetText( &pObject->m_strClassName ) );
			}
			for( int i = 0; i < pObject->m_iPropertyCount; ++i )
			{
				bCString* pPair = (bCString*)((int*)pObject->m_pProperties)[i];
				m_pProperties.Add( new aCPropertyDescriptor( new string( Module1.GetText( pPair ) ), a_strCategory, pPair + 1 ) );
			}
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			return m_pProperties;
		}

		public override PropertyDescriptorCollection GetProperties( Attribute[] a_arrAttributes )
		{
			return m_pProperties;
		}

		public override object GetPropertyOwner( PropertyDescriptor a_pDescriptor )
		{
			return this;
		}
	}

	/// <summary>
	/// One property: its value text in the property object.
	/// </summary>
	internal unsafe class aCPropertyDescriptor : PropertyDescriptor
	{
		private bCString* m_pText;

		public aCPropertyDescriptor( string a_strName, string a_strCategory, bCString* a_pText )
			: base( a_strName, new Attribute[] { new CategoryAttribute( a_strCategory ) } )
		{
			m_pText = a_pText;
		}

		public override Type ComponentType
		{
			get { return typeof(aCPropertyObjectView); }
		}

		public override bool IsReadOnly
		{
			get { return false; }
		}

		public override Type PropertyType
		{
			get { return typeof(string); }
		}

		public override object GetValue( object a_pComponent )
		{
			return new string( Module1.GetText( m_pText ) );
		}

		public override void SetValue( object a_pComponent, object a_pValue )
		{
			Module1.SetText( m_pText, Convert.ToString( a_pValue, CultureInfo.InvariantCulture ) );
			OnValueChanged( a_pComponent, EventArgs.Empty );
		}

		public override bool CanResetValue( object a_pComponent )
		{
			return false;
		}

		public override void ResetValue( object a_pComponent )
		{
		}

		public override bool ShouldSerializeValue( object a_pComponent )
		{
			return false;
		}
	}
}
