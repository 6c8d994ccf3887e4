// Stand-in for the engine's component base (eCEngineComponentBase) and its calls into the editor
// admin (eCEditorAdmin), which are not rebuilt. The byte at +20 is the component's active flag: the
// base initialization sets it, the editor admin's shutdown clears it. The engine loop is
// Application.Run: the admin is called back once when the main form is shown
// (EditorAdminAppInitialized) and each time the render window paints (EditorAdminRenderViews,
// EditorAdminRenderAlphaViews); at shutdown it stops (EditorAdminShutdown) and the app destroys its
// main form (MainAppDestroyForm) and frees the form's handle (FreeFormMainAppRoot).
using System.Runtime.InteropServices;
using Genome;

[StructLayout(LayoutKind.Explicit, Size = 24)]
public struct eCEngineComponentBase
{
	[FieldOffset(20)] public byte m_bActive;
}

[StructLayout(LayoutKind.Explicit, Size = 24)]
public unsafe struct eCEditorAdmin
{
	[FieldOffset(20)] public byte m_bActive;

	private static eCEditorAdmin* s_pInstance;

	public static void Start(aCFormMainApp a_pFormMainApp)
	{
		s_pInstance = (eCEditorAdmin*)bCMemoryAdmin.Alloc((uint)sizeof(eCEditorAdmin));
		Module1.EditorAdminInitialize(s_pInstance);
		a_pFormMainApp.Shown += delegate { Module1.EditorAdminAppInitialized(s_pInstance); };
		a_pFormMainApp.FormViewAdmin.CurrentRenderWindow.Paint += delegate
		{
			Module1.EditorAdminRenderViews(s_pInstance);
			Module1.EditorAdminRenderAlphaViews(s_pInstance);
		};
	}

	public static void Shutdown()
	{
		Module1.EditorAdminShutdown(s_pInstance);
		Module1.MainAppDestroyForm(aCEditorMainApp.Instance());
		Module1.FreeFormMainAppRoot((FormMainAppRoot*)&aCEditorMainApp.Instance()->m_hFormMainApp);
	}
}

internal unsafe partial class Module1
{
	internal static void EngineComponentInitialize(eCEngineComponentBase* a_pComponent)
	{
		a_pComponent->m_bActive = 1;
	}

	internal static void EngineComponentShutdown(eCEngineComponentBase* a_pComponent)
	{
	}
}
