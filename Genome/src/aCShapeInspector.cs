using System.Windows.Forms;


namespace Genome
{
 	public class aCShapeInspector : aCPropertyInspector
	{
		/// <summary>
		/// The selected entity used to view/modify entity properties
		/// </summary>
		unsafe public void SetEntity( eCEntity* a_pEntity )
		{
			// Changing the entity drops the shape selection, so the panel never edits a shape
			// picked under the previous entity; call SetShape after SetEntity.
			eCEntityProxy.sm_RefEntity( m_pentSelectedEntity, a_pEntity );
			m_pSelectedShape = null;
			ShowShapes();
		}
		
		/// <summary>
		/// The selected shape used to view/modify shape properties
		/// </summary>
		unsafe public void SetShape( eCCollisionShape* a_pShape )
		{
			m_pSelectedShape = a_pShape;
			ShowShapes();
		}

		/// <summary>
		/// Shows the selected shape, or every collision shape of the entity while none is selected.
		/// </summary>
		unsafe private void ShowShapes()
		{
			aCPropertyObjectView pView = new aCPropertyObjectView();
			eCEntity* pEntity = Module1.EntityProxyGetEntity( m_pentSelectedEntity );
			eCCollisionShape* pShape;
			for( int i = 0; null != pEntity && null != ( pShape = eCPropertySetClasses.GetCollisionShape( pEntity, i ) ); ++i )
			{
				if( null == m_pSelectedShape || pShape == m_pSelectedShape )
				{
					pView.AddPropertyObject( pShape, "Shape " + ( i + 1 ) );
				}
			}
			SelectView( pView );
		}

		/// <summary>
		/// The entity proxy lives as long as the inspector.
		/// </summary>
		unsafe protected override void Create()
		{
			m_pentSelectedEntity = (eCEntityProxy*)bCMemoryAdmin.Alloc( (uint)sizeof( eCEntityProxy ) );
		}

		unsafe protected override void Destroy()
		{
			base.Destroy();
			bCMemoryAdmin.Free( m_pentSelectedEntity );
			m_pentSelectedEntity = null;
		}

		/// <summary>
		///	Local member cleanup
		/// </summary>
		unsafe protected void _Invalidate()
		{
			m_pSelectedShape				= null;
		}
		
		virtual protected int CopyFrom( aCShapeInspector a_Source )
		{
			return 1;
		}

		unsafe public aCShapeInspector()
			: base( )
		{
			bool fSucceeded = false;
			
			try
			{
				m_pSelectedShape = null;
				Create();
				fSucceeded = true;
			}
			finally
			{
				// Create threw before finishing, so the half-built inspector is torn down here;
				// the exception still propagates to the caller.
				if ( !fSucceeded )
			    {
					Destroy();
				}
			}
		}
		
		unsafe public aCShapeInspector( aCShapeInspector a_Source )
			: base( )
		{
			bool fSucceeded = false;
			
			try
			{
				m_pSelectedShape = null;
				Create();
				// Runs after Create, so copied state lands on a fully created inspector; any throw
				// here also triggers Destroy.
				CopyFrom( a_Source );
				fSucceeded = true;
			}
			finally
			{
				if ( !fSucceeded )
				{
					Destroy();
				}
			}
		}

		unsafe private eCEntityProxy* m_pentSelectedEntity;
		unsafe private eCCollisionShape* m_pSelectedShape;
	}
}
