// Stand-in for the engine's component base (eCEngineComponentBase) and its calls into the editor
// admin (eCEditorAdmin), which are not rebuilt. The byte at +20 is the component's active flag: the
// base initialization sets it, the editor admin's shutdown clears it. The engine loop is
// Application.Run: the admin is called back once when the main form is shown (fcm) and each time
// the render window paints (fcg, fch); at shutdown it stops (fci) and the app destroys its main
// form (ffs) and frees the form's handle (fgi).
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
		Module1.fcj(s_pInstance);
		a_pFormMainApp.Shown += delegate { Module1.fcm(s_pInstance); };
		a_pFormMainApp.FormViewAdmin.CurrentRenderWindow.Paint += delegate
		{
			Module1.fcg(s_pInstance);
			Module1.fch(s_pInstance);
		};
	}

	public static void Shutdown()
	{
		Module1.fci(s_pInstance);
		Module1.ffs(aCEditorMainApp.Instance());
		Module1.fgi((lq*)&aCEditorMainApp.Instance()->m_hFormMainApp);
	}
}

internal unsafe partial class Module1
{
	internal static void hyj(eCEngineComponentBase* a_pComponent)
	{
		a_pComponent->m_bActive = 1;
	}

	internal static void hyk(eCEngineComponentBase* a_pComponent)
	{
	}
}
