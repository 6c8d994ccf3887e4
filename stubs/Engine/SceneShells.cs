// Stand-in shells for the engine's scene objects that the editor keeps pointers to
// (eCDynamicEntity, eCCollisionShape) and the bCMatrix destructor, which are not rebuilt.

public struct eCDynamicEntity { }
public struct eCCollisionShape { }

internal unsafe partial class Module1
{
	/// <summary>
	/// bCMatrix destructor: a matrix is 16 floats and owns nothing.
	/// </summary>
	internal static void MatrixDestruct(bCMatrix* a_pMatrix)
	{
	}
}
