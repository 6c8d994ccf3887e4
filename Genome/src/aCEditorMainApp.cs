using System;
using System.Runtime.InteropServices;
using Genome;

/// <summary>
/// The native editor application: one block of the native arena whose int at +4416 is the GCHandle
/// of the managed main form.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4420)]
public unsafe struct aCEditorMainApp
{
	[FieldOffset(4416)] public int m_hFormMainApp;

	private static aCEditorMainApp* s_pInstance;

	public static aCEditorMainApp* Instance()
	{
		if (s_pInstance == null)
			s_pInstance = (aCEditorMainApp*)bCMemoryAdmin.Alloc((uint)sizeof(aCEditorMainApp));
		return s_pInstance;
	}

	public static aCFormMainApp VirtualInstance
	{
		get { return Instance()->GetFormMainApp(); }
	}

	public object GetMainApp()
	{
		return m_hFormMainApp == 0 ? null : GCHandle.FromIntPtr(new IntPtr(m_hFormMainApp)).Target;
	}

	public object FormMainApp
	{
		get { return GetMainApp(); }
	}

	public aCFormMainApp GetFormMainApp()
	{
		return (aCFormMainApp)GetMainApp();
	}
}

internal unsafe partial class Module1
{
	internal static aCEditorMainApp* GetEditorMainApp()
	{
		return aCEditorMainApp.Instance();
	}
}

public static unsafe class EditorGlobals
{
	public static aCEditorMainApp GetEditorMainApp()
	{
		return *aCEditorMainApp.Instance();
	}

	public static eCLocAdmin* GetLocAdmin()
	{
		return eCLocAdmin.GetInstance();
	}

	/// <summary>
	/// The editor edits the engine's table in place: the committed table becomes the engine's own.
	/// </summary>
	public static void CommitLocAdmin(eCLocAdmin* a_pLocAdmin)
	{
		eCLocAdmin.s_pCurrent = a_pLocAdmin;
	}

	public static void RemoveUnusedIDs(eCLocAdmin* a_pLocAdmin)
	{
		eCLocAdmin.RemoveUnusedIDs(a_pLocAdmin);
	}

	public static void RemoveDuplicatedIDs(eCLocAdmin* a_pLocAdmin)
	{
		eCLocAdmin.RemoveDuplicatedIDs(a_pLocAdmin);
	}
}

public static unsafe class aCApplication
{
	public static aCFormMainApp MainForm
	{
		get { return aCEditorMainApp.Instance()->GetFormMainApp(); }
	}
}
