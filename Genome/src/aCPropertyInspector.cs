using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Genome.Properties.Wrapper;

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
			SelectView( null );
		}

		/// <summary>
		/// Shows the properties of one property object, under its class name.
		/// </summary>
		public unsafe void SelectPropertyObject( void* a_pPropertyObject )
		{
			aCPropertyObjectView pView = new aCPropertyObjectView();
			pView.AddPropertyObject( a_pPropertyObject, null );
			SelectView( pView );
		}

		/// <summary>
		/// Shows the property sets of the entity, each under its class name.
		/// </summary>
		public unsafe void SelectEntityPropertySets( eCEntity* a_pEntity )
		{
			aCPropertyObjectView pView = new aCPropertyObjectView();
			for( int i = 0; i < a_pEntity->m_iPropertySetCount; ++i )
			{
				pView.AddPropertyObject( (void*)((int*)a_pEntity->m_pPropertySets)[i], null );
			}
			SelectView( pView );
		}

		/// <summary>
		/// Shows the view in the grid and releases the one shown before.
		/// </summary>
		internal void SelectView( aCPropertyObjectView a_pView )
		{
			aCPropertyObjectView pOldView = m_pPropertyGrid.SelectedObject as aCPropertyObjectView;
			m_pPropertyGrid.SelectedObject = a_pView;
			if( null != pOldView )
			{
				pOldView.Release();
			}
		}
	}

	/// <summary>
	/// What the grid shows: one descriptor per property of the property objects added. A numeric
	/// property is read into a native value, which its wrapper shows.
	/// </summary>
	internal class aCPropertyObjectView : CustomTypeDescriptor
	{
		private PropertyDescriptorCollection m_pProperties = new PropertyDescriptorCollection(null);
		private ArrayList m_arrWrappers = new ArrayList();
		private ArrayList m_arrNativeValues = new ArrayList();

		/// <summary>
		/// Adds the object's properties under a_strCategory, or under its class name when null.
		/// </summary>
		public unsafe void AddPropertyObject( void* a_pPropertyObject, string a_strCategory )
		{
			eCEntityPropertySet* pObject = (eCEntityPropertySet*)a_pPropertyObject;
			string strClassName = new string( Module1.GetText( &pObject->m_strClassName ) );
			if( null == a_strCategory )
			{
				a_strCategory = strClassName;
			}
			for( int i = 0; i < pObject->m_iPropertyCount; ++i )
			{
				bCString* pPair = (bCString*)((int*)pObject->m_pProperties)[i];
				string strName = new string( Module1.GetText( pPair ) );
				string strType = eCPropertySetClasses.GetPropertyType( strClassName, strName );
				void* pValue = null;
				aCPropertyBase pWrapper = null;
				if( "U32" == strType )
				{
					PropertyAccessorU32* pAccessor = (PropertyAccessorU32*)NativeModule.New( (uint)sizeof(PropertyAccessorU32) );
					pValue = NativeModule.GetAccessorValue( pAccessor );
					eCPropertySetClasses.LoadValue( pPair + 1, pValue, strType );
					pWrapper = new aCProperty_U32( pAccessor );
				}
				else if( "String" != strType )
				{
					pValue = NativeModule.New( 8u );
					m_arrNativeValues.Add( (long)pValue );
					eCPropertySetClasses.LoadValue( pPair + 1, pValue, strType );
					pWrapper = CreateWrapper( strType, pValue );
				}
				AddProperty( strName, a_strCategory, pPair + 1, pWrapper, pValue );
			}
		}

		/// <summary>
		/// The entity's own properties: its name and its flags word.
		/// </summary>
		public unsafe void AddEntity( eCEntity* a_pEntity, string a_strCategory )
		{
			AddProperty( "Name", a_strCategory, &a_pEntity->m_strName, null, null );
			AddProperty( "Flags", a_strCategory, null, new aCProperty_I32( &a_pEntity->m_enuFlags ), &a_pEntity->m_enuFlags );
		}

		private unsafe void AddProperty( string a_strName, string a_strCategory, bCString* a_pText, aCPropertyBase a_pWrapper, void* a_pValue )
		{
			if( null != a_pWrapper )
			{
				m_arrWrappers.Add( a_pWrapper );
			}
			// the grid finds a row's descriptor by its name, so a repeated name gets its own
			string strKey = null == m_pProperties[a_strName] ? a_strName : a_strName + "#" + m_pProperties.Count;
			m_pProperties.Add( new aCPropertyDescriptor( strKey, a_strName, a_strCategory, a_pText, a_pWrapper, a_pValue ) );
		}

		private static unsafe aCPropertyBase CreateWrapper( string a_strType, void* a_pValue )
		{
			switch( a_strType )
			{
				case "Enum": return new aCProperty_Enum( (UInt32*)a_pValue );
				case "I8": return new aCProperty_I8( (SByte*)a_pValue );
				case "U8": return new aCProperty_U8( (Byte*)a_pValue );
				case "I16": return new aCProperty_I16( (short*)a_pValue );
				case "U16": return new aCProperty_U16( (ushort*)a_pValue );
				case "I32": return new aCProperty_I32( (int*)a_pValue );
				case "I64": return new aCProperty_I64( (Int64*)a_pValue );
				default: return new aCProperty_U64( (UInt64*)a_pValue );
			}
		}

		/// <summary>
		/// Releases the wrappers and frees the native values.
		/// </summary>
		public unsafe void Release()
		{
			foreach( aCPropertyBase pWrapper in m_arrWrappers )
			{
				((object)pWrapper).GetType().GetMethod( "Release" ).Invoke( pWrapper, null );
			}
			foreach( long pValue in m_arrNativeValues )
			{
				NativeModule.Delete( (void*)pValue );
			}
			m_arrWrappers.Clear();
			m_arrNativeValues.Clear();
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
	/// One property: its value text in the property object and, for a numeric one, the wrapper
	/// that shows its native value.
	/// </summary>
	internal unsafe class aCPropertyDescriptor : PropertyDescriptor
	{
		private bCString* m_pText;
		private aCPropertyBase m_pWrapper;
		private void* m_pValue;

		public aCPropertyDescriptor( string a_strKey, string a_strName, string a_strCategory, bCString* a_pText, aCPropertyBase a_pWrapper, void* a_pValue )
			: base( a_strKey, new Attribute[] { new CategoryAttribute( a_strCategory ), new DisplayNameAttribute( a_strName ) } )
		{
			m_pText = a_pText;
			m_pWrapper = a_pWrapper;
			m_pValue = a_pValue;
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
			get { return null != m_pWrapper ? m_pWrapper.GetType() : typeof(string); }
		}

		public override object GetValue( object a_pComponent )
		{
			return null != m_pWrapper ? m_pWrapper.GetValue() : new string( Module1.GetText( m_pText ) );
		}

		/// <summary>
		/// A number goes into the native value and, as text, into the property object.
		/// </summary>
		public override void SetValue( object a_pComponent, object a_pValue )
		{
			if( null != m_pWrapper )
			{
				eCPropertySetClasses.StoreValue( m_pText, m_pValue, a_pValue );
			}
			else
			{
				Module1.SetText( m_pText, Convert.ToString( a_pValue, CultureInfo.InvariantCulture ) );
			}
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
