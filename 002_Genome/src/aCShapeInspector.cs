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
		}
		
		/// <summary>
		/// The selected shape used to view/modify shape properties
		/// </summary>
		unsafe public void SetShape( eCCollisionShape* a_pShape )
		{
			m_pSelectedShape = a_pShape;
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
