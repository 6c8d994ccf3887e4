// Stand-in for the engine's box math (bCBox and the shapes it is tested against), which is not
// rebuilt. A bCMatrix is 16 row-major floats applied to row vectors (translation in 12..14); a
// plane keeps the points with dot(normal, p) = distance, its front side is dot(normal, p) >=
// distance; a frustum is six planes facing inwards.
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct bCBox
{
	public bCVector m_vecMin;
	public bCVector m_vecMax;
}

[StructLayout(LayoutKind.Sequential)]
public struct bCPlane
{
	public bCVector m_vecNormal;
	public float m_fDistance;
}

[StructLayout(LayoutKind.Sequential)]
public struct bCSphere
{
	public bCVector m_vecCenter;
	public float m_fRadius;
}

[StructLayout(LayoutKind.Sequential)]
public struct bCUnitedRay
{
	public bCVector m_vecOrigin;
	public bCVector m_vecDirection;
}

[StructLayout(LayoutKind.Sequential)]
public struct bCTriangle
{
	public bCVector m_vecA;
	public bCVector m_vecB;
	public bCVector m_vecC;
}

[StructLayout(LayoutKind.Sequential, Size = 96)]
public struct bCFrustum
{
}

internal unsafe partial class Module1
{
	/// <summary>
	/// Replaces the box by the box around its eight corners transformed by the matrix.
	/// </summary>
	internal static void BoxTransform(bCBox* a_pBox, bCMatrix* a_pMatrix)
	{
		float* m = (float*)a_pMatrix;
		float* pMin = (float*)&a_pBox->m_vecMin;
		float* pMax = (float*)&a_pBox->m_vecMax;
		float* arrMin = stackalloc float[3];
		float* arrMax = stackalloc float[3];
		for (int j = 0; j < 3; j++)
		{
			arrMin[j] = arrMax[j] = m[12 + j];
			for (int i = 0; i < 3; i++)
			{
				float fA = pMin[i] * m[i * 4 + j], fB = pMax[i] * m[i * 4 + j];
				arrMin[j] += Math.Min(fA, fB);
				arrMax[j] += Math.Max(fA, fB);
			}
		}
		for (int j = 0; j < 3; j++)
		{
			pMin[j] = arrMin[j];
			pMax[j] = arrMax[j];
		}
	}

	internal static void BoxTranslate(bCBox* a_pBox, bCVector* a_pTranslation)
	{
		for (int i = 0; i < 3; i++)
		{
			((float*)&a_pBox->m_vecMin)[i] += ((float*)a_pTranslation)[i];
			((float*)&a_pBox->m_vecMax)[i] += ((float*)a_pTranslation)[i];
		}
	}

	internal static bool BoxIntersects(bCBox* a_pBox, bCVector* a_pPoint)
	{
		for (int i = 0; i < 3; i++)
			if (((float*)a_pPoint)[i] < ((float*)&a_pBox->m_vecMin)[i] || ((float*)a_pPoint)[i] > ((float*)&a_pBox->m_vecMax)[i])
				return false;
		return true;
	}

	internal static bool BoxIntersects(bCBox* a_pBox, bCBox* a_pOther)
	{
		for (int i = 0; i < 3; i++)
			if (((float*)&a_pOther->m_vecMax)[i] < ((float*)&a_pBox->m_vecMin)[i] || ((float*)&a_pOther->m_vecMin)[i] > ((float*)&a_pBox->m_vecMax)[i])
				return false;
		return true;
	}

	internal static bool BoxIntersects(bCBox* a_pBox, bCSphere* a_pSphere)
	{
		float fDistance = 0;
		for (int i = 0; i < 3; i++)
		{
			float fCenter = ((float*)&a_pSphere->m_vecCenter)[i];
			float fClosest = Math.Max(((float*)&a_pBox->m_vecMin)[i], Math.Min(fCenter, ((float*)&a_pBox->m_vecMax)[i]));
			fDistance += (fCenter - fClosest) * (fCenter - fClosest);
		}
		return fDistance <= a_pSphere->m_fRadius * a_pSphere->m_fRadius;
	}

	/// <summary>
	/// The lowest and highest dot(normal, corner) over the box's corners.
	/// </summary>
	private static void ProjectBox(bCBox* a_pBox, float* a_pNormal, out float a_fLow, out float a_fHigh)
	{
		a_fLow = a_fHigh = 0;
		for (int i = 0; i < 3; i++)
		{
			float fA = ((float*)&a_pBox->m_vecMin)[i] * a_pNormal[i], fB = ((float*)&a_pBox->m_vecMax)[i] * a_pNormal[i];
			a_fLow += Math.Min(fA, fB);
			a_fHigh += Math.Max(fA, fB);
		}
	}

	/// <summary>
	/// True when the plane passes through the box.
	/// </summary>
	internal static bool BoxIntersects(bCBox* a_pBox, bCPlane* a_pPlane)
	{
		float fLow, fHigh;
		ProjectBox(a_pBox, (float*)&a_pPlane->m_vecNormal, out fLow, out fHigh);
		return fLow <= a_pPlane->m_fDistance && a_pPlane->m_fDistance <= fHigh;
	}

	/// <summary>
	/// True unless the box lies wholly behind one of the six planes.
	/// </summary>
	internal static bool BoxIntersects(bCBox* a_pBox, bCFrustum* a_pFrustum)
	{
		for (bCPlane* pPlane = (bCPlane*)a_pFrustum; pPlane < (bCPlane*)a_pFrustum + 6; pPlane++)
		{
			float fLow, fHigh;
			ProjectBox(a_pBox, (float*)&pPlane->m_vecNormal, out fLow, out fHigh);
			if (fHigh < pPlane->m_fDistance)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Slab test; a_pDistance gets the distance along the ray where it enters the box.
	/// </summary>
	internal static bool BoxIntersects(bCBox* a_pBox, bCUnitedRay* a_pRay, float* a_pDistance)
	{
		float fNear = 0, fFar = float.MaxValue;
		for (int i = 0; i < 3; i++)
		{
			float fOrigin = ((float*)&a_pRay->m_vecOrigin)[i], fDirection = ((float*)&a_pRay->m_vecDirection)[i];
			float fMin = ((float*)&a_pBox->m_vecMin)[i], fMax = ((float*)&a_pBox->m_vecMax)[i];
			if (fDirection == 0)
			{
				if (fOrigin < fMin || fOrigin > fMax)
					return false;
				continue;
			}
			float fA = (fMin - fOrigin) / fDirection, fB = (fMax - fOrigin) / fDirection;
			fNear = Math.Max(fNear, Math.Min(fA, fB));
			fFar = Math.Min(fFar, Math.Max(fA, fB));
			if (fNear > fFar)
				return false;
		}
		*a_pDistance = fNear;
		return true;
	}

	/// <summary>
	/// Separating axis test over the box axes, the triangle's normal and the nine edge crossings.
	/// </summary>
	internal static bool BoxIntersects(bCBox* a_pBox, bCTriangle* a_pTriangle)
	{
		float* v = (float*)a_pTriangle;
		float* arrEdges = stackalloc float[9];
		for (int e = 0; e < 3; e++)
			for (int i = 0; i < 3; i++)
				arrEdges[e * 3 + i] = v[(e + 1) % 3 * 3 + i] - v[e * 3 + i];
		float* arrAxes = stackalloc float[13 * 3];
		for (int a = 0; a < 3; a++)
			for (int i = 0; i < 3; i++)
				arrAxes[a * 3 + i] = a == i ? 1 : 0;
		Cross(arrEdges, arrEdges + 3, arrAxes + 9);
		for (int a = 0; a < 3; a++)
			for (int e = 0; e < 3; e++)
				Cross(arrAxes + a * 3, arrEdges + e * 3, arrAxes + 12 + (a * 3 + e) * 3);
		for (float* pAxis = arrAxes; pAxis < arrAxes + 13 * 3; pAxis += 3)
		{
			float fLow, fHigh;
			ProjectBox(a_pBox, pAxis, out fLow, out fHigh);
			float fTriLow = float.MaxValue, fTriHigh = float.MinValue;
			for (int k = 0; k < 3; k++)
			{
				float fDot = v[k * 3] * pAxis[0] + v[k * 3 + 1] * pAxis[1] + v[k * 3 + 2] * pAxis[2];
				fTriLow = Math.Min(fTriLow, fDot);
				fTriHigh = Math.Max(fTriHigh, fDot);
			}
			if (fTriHigh < fLow || fTriLow > fHigh)
				return false;
		}
		return true;
	}

	private static void Cross(float* a_pA, float* a_pB, float* a_pResult)
	{
		a_pResult[0] = a_pA[1] * a_pB[2] - a_pA[2] * a_pB[1];
		a_pResult[1] = a_pA[2] * a_pB[0] - a_pA[0] * a_pB[2];
		a_pResult[2] = a_pA[0] * a_pB[1] - a_pA[1] * a_pB[0];
	}
}
