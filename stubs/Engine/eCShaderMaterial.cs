// Stand-in for the engine's shader materials (eCResourceShaderMaterial_PS, eCShaderBase with its end
// modules, eCShaderEllementBase with its typed properties) and for the renderer's preview of one
// element, which are not rebuilt: the preview is a blank bitmap. An element is
// a property object laid out as a property set (class name, then (name, value text) pairs), so the
// property inspector shows and edits it; its class gives each property a type. A material
// file (*.xshmat) is plain XML: <ShaderMaterial> with one <Ellement Class Rect> per element, the
// shader first, then its end modules; each holds <Property Name Value> and <Input Name Source>,
// Source being the index of the linked element in the file. All objects live in the native arena.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Xml;

public enum eEShaderBlendMode { Solid, Masked, AlphaBlend, Additive }
public enum eEColorSrcCombineType { Add, Subtract, Multiply, Min, Max }

[StructLayout(LayoutKind.Sequential, Size = 4)] public struct eCGfxVertexDecl { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct eCGfxMaterial { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct eCGfxVisual { }

/// <summary>
/// One class of shader element: what it puts out (0 nothing: a shader, 1 a color, 2 tex coords), its
/// inputs (one named TexCoord takes tex coords, every other one a color) and its properties, typed
/// by their default values.
/// </summary>
internal sealed class eCShaderEllementClass
{
	public string m_strName;
	public int m_iOutput;
	public string[] m_arrInputs;
	public string[] m_arrProperties;
	public object[] m_arrDefaults;

	public eCShaderEllementClass(string a_strName, int a_iOutput, string[] a_arrInputs, string[] a_arrProperties, object[] a_arrDefaults)
	{
		m_strName = a_strName;
		m_iOutput = a_iOutput;
		m_arrInputs = a_arrInputs;
		m_arrProperties = a_arrProperties;
		m_arrDefaults = a_arrDefaults;
	}

	private static readonly string[] s_arrShaderProperties = { "BlendMode", "TwoSided" };
	private static readonly object[] s_arrShaderDefaults = { eEShaderBlendMode.Solid, false };
	private static readonly string[] s_arrNone = new string[0];
	private static readonly string[] s_arrTexCoord = { "TexCoord" };

	public static readonly eCShaderEllementClass[] s_arrClasses = {
		new eCShaderEllementClass("eCShaderDefault", 0, new[] { "Diffuse", "Opacity", "SelfIllumination", "Specular", "Normal" }, s_arrShaderProperties, s_arrShaderDefaults),
		new eCShaderEllementClass("eCShaderWater", 0, new[] { "Diffuse", "Opacity", "Reflection", "Normal" }, s_arrShaderProperties, s_arrShaderDefaults),
		new eCShaderEllementClass("eCShaderParticle", 0, new[] { "Diffuse", "Opacity" }, s_arrShaderProperties, s_arrShaderDefaults),
		new eCShaderEllementClass("eCShaderSkin", 0, new[] { "Diffuse", "Specular", "Normal", "SubSurface" }, s_arrShaderProperties, s_arrShaderDefaults),
		new eCShaderEllementClass("eCShaderLeaf", 0, new[] { "Diffuse", "Opacity", "Normal", "Translucency" }, s_arrShaderProperties, s_arrShaderDefaults),
		new eCShaderEllementClass("eCColorSrcTextureMap", 1, s_arrTexCoord, new[] { "ImageFilePath" }, new object[] { "" }),
		new eCShaderEllementClass("eCColorSrcConstantColor", 1, s_arrNone, new[] { "Color" }, new object[] { Color.White }),
		new eCShaderEllementClass("eCColorSrcCombiner", 1, new[] { "Color1", "Color2" }, new[] { "CombineType" }, new object[] { eEColorSrcCombineType.Multiply }),
		new eCShaderEllementClass("eCColorSrcBlend", 1, new[] { "Color1", "Color2" }, new[] { "BlendFactor" }, new object[] { 0.5f }),
		new eCShaderEllementClass("eCColorSrcMask", 1, new[] { "Color", "Mask" }, new[] { "Invert" }, new object[] { false }),
		new eCShaderEllementClass("eCColorSrcVertexColor", 1, s_arrNone, s_arrNone, new object[0]),
		new eCShaderEllementClass("eCColorSrcEnvironmentMap", 1, s_arrNone, new[] { "ImageFilePath" }, new object[] { "" }),
		new eCShaderEllementClass("eCColorSrcSkydomeMap", 1, s_arrNone, new[] { "ImageFilePath" }, new object[] { "" }),
		new eCShaderEllementClass("eCTexCoordSrcScale", 2, s_arrTexCoord, new[] { "ScaleU", "ScaleV" }, new object[] { 1.0f, 1.0f }),
		new eCShaderEllementClass("eCTexCoordSrcBumpOffset", 2, new[] { "TexCoord", "Height" }, new[] { "HeightScale" }, new object[] { 0.05f }),
		new eCShaderEllementClass("eCTexCoordSrcUVColor", 2, new[] { "Color" }, s_arrNone, new object[0]),
		new eCShaderEllementClass("eCTexCoordSrcScroller", 2, s_arrTexCoord, new[] { "SpeedU", "SpeedV" }, new object[] { 0.1f, 0.0f }),
		new eCShaderEllementClass("eCTexCoordSrcRotator", 2, s_arrTexCoord, new[] { "Speed", "CenterU", "CenterV" }, new object[] { 0.1f, 0.5f, 0.5f }),
		new eCShaderEllementClass("eCTexCoordSrcOscillator", 2, s_arrTexCoord, new[] { "AmplitudeU", "AmplitudeV", "Frequency" }, new object[] { 0.1f, 0.0f, 1.0f }),
	};

	public static int Find(string a_strName)
	{
		return Array.FindIndex(s_arrClasses, a_pClass => a_pClass.m_strName == a_strName);
	}
}

/// <summary>
/// A shader element: as a property set, its class name and {data, count, capacity} of (name, value
/// text) bCString pairs, one per property of its class in order; then the rectangle of its node in
/// the editor, a preview-dirty flag, its class index and the elements linked to its inputs.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 60)]
public unsafe struct eCShaderEllementBase
{
	[FieldOffset(0)] public bCString m_strClassName;
	[FieldOffset(4)] public int m_pProperties;
	[FieldOffset(8)] public int m_iPropertyCount;
	[FieldOffset(16)] public int m_iLeft;
	[FieldOffset(20)] public int m_iTop;
	[FieldOffset(24)] public int m_iRight;
	[FieldOffset(28)] public int m_iBottom;
	[FieldOffset(32)] public int m_bPreviewDirty;
	[FieldOffset(36)] public int m_iClass;
	[FieldOffset(40)] public fixed int m_arrInputs[5];

	internal eCShaderEllementClass GetClass()
	{
		return eCShaderEllementClass.s_arrClasses[m_iClass];
	}

	public static eCShaderEllementBase* Create(string a_strClassName)
	{
		int iClass = eCShaderEllementClass.Find(a_strClassName);
		// a shader is an element followed by its end modules
		eCShaderEllementBase* pEllement = (eCShaderEllementBase*)bCMemoryAdmin.Alloc((uint)(eCShaderEllementClass.s_arrClasses[iClass].m_iOutput == 0 ? sizeof(eCShaderBase) : sizeof(eCShaderEllementBase)));
		pEllement->m_iClass = iClass;
		pEllement->m_bPreviewDirty = 1;
		Module1.SetText(&pEllement->m_strClassName, a_strClassName);
		for (int i = 0; i < pEllement->GetClass().m_arrProperties.Length; i++)
		{
			bCString* pPair = (bCString*)bCMemoryAdmin.Alloc(8);
			Module1.SetText(pPair, pEllement->GetClass().m_arrProperties[i]);
			gCWorld.Append(&pEllement->m_pProperties, (int)pPair);
			pEllement->SetProperty(i, pEllement->GetClass().m_arrDefaults[i]);
		}
		return pEllement;
	}

	public static void Free(eCShaderEllementBase* a_pEllement)
	{
		for (int i = 0; i < a_pEllement->m_iPropertyCount; i++)
		{
			Module1.StringDestruct(a_pEllement->GetPropertyPair(i));
			Module1.StringDestruct(a_pEllement->GetPropertyPair(i) + 1);
			bCMemoryAdmin.Free(a_pEllement->GetPropertyPair(i));
		}
		bCMemoryAdmin.Free((void*)a_pEllement->m_pProperties);
		Module1.StringDestruct(&a_pEllement->m_strClassName);
		bCMemoryAdmin.Free(a_pEllement);
	}

	public string GetClassName()
	{
		return GetClass().m_strName;
	}

	public void SetViewportRect(int a_iLeft, int a_iTop, int a_iRight, int a_iBottom)
	{
		m_iLeft = a_iLeft;
		m_iTop = a_iTop;
		m_iRight = a_iRight;
		m_iBottom = a_iBottom;
	}

	public Rectangle GetViewportRect()
	{
		return Rectangle.FromLTRB(m_iLeft, m_iTop, m_iRight, m_iBottom);
	}

	public bool IsPreviewDirty()
	{
		return m_bPreviewDirty != 0;
	}

	public void SetPreviewDirty(bool a_bDirty)
	{
		m_bPreviewDirty = a_bDirty ? 1 : 0;
	}

	/// <summary>
	/// Scroller, rotator and oscillator change with time.
	/// </summary>
	public bool IsAnimated()
	{
		return m_iClass >= eCShaderEllementClass.Find("eCTexCoordSrcScroller");
	}

	public int GetNumInputs()
	{
		return GetClass().m_arrInputs.Length;
	}

	public string GetInputName(int a_iInput)
	{
		return GetClass().m_arrInputs[a_iInput];
	}

	public eCShaderEllementBase* GetInput(int a_iInput)
	{
		return (eCShaderEllementBase*)m_arrInputs[a_iInput];
	}

	/// <summary>
	/// Links a source to an input; null unlinks it. A shader is no source, a source must put out
	/// what the input takes, and it must not already depend on this element (no loops).
	/// </summary>
	public bool SetInput(int a_iInput, eCShaderEllementBase* a_pSource)
	{
		fixed (eCShaderEllementBase* pThis = &this)
		{
			if (a_pSource != null && (a_pSource->GetClass().m_iOutput != (GetInputName(a_iInput) == "TexCoord" ? 2 : 1) || a_pSource->DependsOn(pThis)))
				return false;
		}
		m_arrInputs[a_iInput] = (int)a_pSource;
		return true;
	}

	private bool DependsOn(eCShaderEllementBase* a_pEllement)
	{
		fixed (eCShaderEllementBase* pThis = &this)
		{
			if (pThis == a_pEllement)
				return true;
		}
		for (int i = 0; i < GetNumInputs(); i++)
			if (GetInput(i) != null && GetInput(i)->DependsOn(a_pEllement))
				return true;
		return false;
	}

	private bCString* GetPropertyPair(int a_iProperty)
	{
		return (bCString*)((int*)m_pProperties)[a_iProperty];
	}

	public string GetPropertyText(int a_iProperty)
	{
		return new string(Module1.GetText(GetPropertyPair(a_iProperty) + 1));
	}

	public void SetPropertyText(int a_iProperty, string a_strText)
	{
		Module1.SetText(GetPropertyPair(a_iProperty) + 1, a_strText);
	}

	public void SetProperty(int a_iProperty, object a_pValue)
	{
		SetPropertyText(a_iProperty, TypeDescriptor.GetConverter(a_pValue.GetType()).ConvertToInvariantString(a_pValue));
	}

	/// <summary>
	/// Stands in for the renderer's preview of the element, which is not rebuilt: the bitmap is
	/// left a plain blank.
	/// </summary>
	public void RenderPreview(Bitmap a_pBitmap, float a_fTime)
	{
		using (Graphics pGraphics = Graphics.FromImage(a_pBitmap))
			pGraphics.Clear(Color.White);
	}
}

/// <summary>
/// A shader: an element (its inputs take the material's colors) followed by the {data, count,
/// capacity} array of its end modules, the elements that belong to it.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 72)]
public unsafe struct eCShaderBase
{
	[FieldOffset(0)] public eCShaderEllementBase m_Ellement;
	[FieldOffset(60)] public int m_pEndModules;
	[FieldOffset(64)] public int m_iEndModuleCount;
	[FieldOffset(68)] public int m_iEndModuleCapacity;

	public static eCShaderBase* Create(string a_strClassName)
	{
		return (eCShaderBase*)eCShaderEllementBase.Create(a_strClassName);
	}

	public static void Free(eCShaderBase* a_pShader)
	{
		for (int i = 0; i < a_pShader->GetNumEndModules(); i++)
			eCShaderEllementBase.Free(a_pShader->GetEndModule(i));
		bCMemoryAdmin.Free((void*)a_pShader->m_pEndModules);
		eCShaderEllementBase.Free(&a_pShader->m_Ellement);
	}

	public int GetNumEndModules()
	{
		return m_iEndModuleCount;
	}

	public eCShaderEllementBase* GetEndModule(int a_iIndex)
	{
		return (eCShaderEllementBase*)((int*)m_pEndModules)[a_iIndex];
	}

	public eCShaderEllementBase* AddEndModule(string a_strClassName)
	{
		eCShaderEllementBase* pEllement = eCShaderEllementBase.Create(a_strClassName);
		fixed (int* pArray = &m_pEndModules)
		{
			gCWorld.Append(pArray, (int)pEllement);
		}
		return pEllement;
	}

	/// <summary>
	/// Takes over the end modules of another shader, its node rectangle and the links of its inputs
	/// that this shader has by the same name; the other shader is left without end modules.
	/// </summary>
	public void TakeEndModules(eCShaderBase* a_pShader)
	{
		fixed (int* pArray = &m_pEndModules)
		{
			for (int i = 0; i < 3; i++)
			{
				pArray[i] = (&a_pShader->m_pEndModules)[i];
				(&a_pShader->m_pEndModules)[i] = 0;
			}
		}
		m_Ellement.SetViewportRect(a_pShader->m_Ellement.m_iLeft, a_pShader->m_Ellement.m_iTop, a_pShader->m_Ellement.m_iRight, a_pShader->m_Ellement.m_iBottom);
		for (int i = 0; i < m_Ellement.GetNumInputs(); i++)
		{
			int iInput = Array.IndexOf(a_pShader->m_Ellement.GetClass().m_arrInputs, m_Ellement.GetInputName(i));
			if (iInput >= 0)
				m_Ellement.SetInput(i, a_pShader->m_Ellement.GetInput(iInput));
		}
	}
}

/// <summary>
/// A shader material resource: its shader and the file it was loaded from or saved to.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
public unsafe struct eCResourceShaderMaterial_PS
{
	[FieldOffset(0)] public int m_pShader;
	[FieldOffset(4)] public bCString m_strFileName;

	/// <summary>
	/// A new material holds a default shader.
	/// </summary>
	public static eCResourceShaderMaterial_PS* Create()
	{
		eCResourceShaderMaterial_PS* pMaterial = (eCResourceShaderMaterial_PS*)bCMemoryAdmin.Alloc((uint)sizeof(eCResourceShaderMaterial_PS));
		pMaterial->m_pShader = (int)eCShaderBase.Create("eCShaderDefault");
		return pMaterial;
	}

	public eCShaderBase* GetShader()
	{
		return (eCShaderBase*)m_pShader;
	}

	/// <summary>
	/// Replaces the shader; the old one is freed.
	/// </summary>
	public void SetShader(eCShaderBase* a_pShader)
	{
		eCShaderBase.Free(GetShader());
		m_pShader = (int)a_pShader;
	}

	public string GetFileName()
	{
		fixed (bCString* pFileName = &m_strFileName)
		{
			return new string(Module1.GetText(pFileName));
		}
	}

	/// <summary>
	/// Reads a material file; null if the file is no material (not XML, another root element or an
	/// element class the engine does not know).
	/// </summary>
	public static eCResourceShaderMaterial_PS* Load(string a_strFileName)
	{
		XmlDocument xmlMaterial = new XmlDocument();
		try
		{
			xmlMaterial.Load(a_strFileName);
		}
		catch (XmlException)
		{
			return null;
		}
		XmlNodeList arrNodes = xmlMaterial.DocumentElement.SelectNodes("Ellement");
		if (xmlMaterial.DocumentElement.Name != "ShaderMaterial" || arrNodes.Count == 0)
			return null;
		foreach (XmlElement xmlEllement in arrNodes)
			if (eCShaderEllementClass.Find(xmlEllement.GetAttribute("Class")) < 0)
				return null;
		eCResourceShaderMaterial_PS* pMaterial = (eCResourceShaderMaterial_PS*)bCMemoryAdmin.Alloc((uint)sizeof(eCResourceShaderMaterial_PS));
		eCShaderBase* pShader = eCShaderBase.Create(((XmlElement)arrNodes[0]).GetAttribute("Class"));
		pMaterial->m_pShader = (int)pShader;
		eCShaderEllementBase*[] arrEllements = new eCShaderEllementBase*[arrNodes.Count];
		arrEllements[0] = &pShader->m_Ellement;
		for (int i = 1; i < arrNodes.Count; i++)
			arrEllements[i] = pShader->AddEndModule(((XmlElement)arrNodes[i]).GetAttribute("Class"));
		for (int i = 0; i < arrNodes.Count; i++)
		{
			eCShaderEllementBase* pEllement = arrEllements[i];
			int[] arrRect = Array.ConvertAll(((XmlElement)arrNodes[i]).GetAttribute("Rect").Split(' '), int.Parse);
			pEllement->SetViewportRect(arrRect[0], arrRect[1], arrRect[2], arrRect[3]);
			foreach (XmlElement xmlProperty in arrNodes[i].SelectNodes("Property"))
			{
				pEllement->SetPropertyText(Array.IndexOf(pEllement->GetClass().m_arrProperties, xmlProperty.GetAttribute("Name")), xmlProperty.GetAttribute("Value"));
			}
			foreach (XmlElement xmlInput in arrNodes[i].SelectNodes("Input"))
				pEllement->SetInput(Array.IndexOf(pEllement->GetClass().m_arrInputs, xmlInput.GetAttribute("Name")), arrEllements[int.Parse(xmlInput.GetAttribute("Source"))]);
		}
		Module1.SetText(&pMaterial->m_strFileName, a_strFileName);
		return pMaterial;
	}

	public void Save(string a_strFileName)
	{
		eCShaderBase* pShader = GetShader();
		List<int> arrEllements = new List<int> { (int)pShader };
		for (int i = 0; i < pShader->GetNumEndModules(); i++)
			arrEllements.Add((int)pShader->GetEndModule(i));
		XmlDocument xmlMaterial = new XmlDocument();
		xmlMaterial.AppendChild(xmlMaterial.CreateElement("ShaderMaterial"));
		foreach (int iEllement in arrEllements)
		{
			eCShaderEllementBase* pEllement = (eCShaderEllementBase*)iEllement;
			XmlElement xmlEllement = xmlMaterial.CreateElement("Ellement");
			xmlEllement.SetAttribute("Class", pEllement->GetClassName());
			xmlEllement.SetAttribute("Rect", pEllement->m_iLeft + " " + pEllement->m_iTop + " " + pEllement->m_iRight + " " + pEllement->m_iBottom);
			for (int i = 0; i < pEllement->GetClass().m_arrProperties.Length; i++)
			{
				XmlElement xmlProperty = xmlMaterial.CreateElement("Property");
				xmlProperty.SetAttribute("Name", pEllement->GetClass().m_arrProperties[i]);
				xmlProperty.SetAttribute("Value", pEllement->GetPropertyText(i));
				xmlEllement.AppendChild(xmlProperty);
			}
			for (int i = 0; i < pEllement->GetNumInputs(); i++)
				if (pEllement->GetInput(i) != null)
				{
					XmlElement xmlInput = xmlMaterial.CreateElement("Input");
					xmlInput.SetAttribute("Name", pEllement->GetInputName(i));
					xmlInput.SetAttribute("Source", arrEllements.IndexOf((int)pEllement->GetInput(i)).ToString());
					xmlEllement.AppendChild(xmlInput);
				}
			xmlMaterial.DocumentElement.AppendChild(xmlEllement);
		}
		xmlMaterial.Save(a_strFileName);
		fixed (bCString* pFileName = &m_strFileName)
		{
			Module1.SetText(pFileName, a_strFileName);
		}
	}
}
