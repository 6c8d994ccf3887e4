// Stand-in for the engine's application and window base (eCApplication, gCGameApp, eCWindow) that
// the editor app's overrides call, which is not rebuilt. Its loop, rendering and window steps are
// replaced by Application.Run, so each of them has no work left.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)] public struct eCApplication { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct gCGameApp { }

public struct eCWindow
{
	/// <summary>
	/// The create description; the word at +4 is kept by the app.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)] public struct eSCreate { }
}

internal unsafe partial class Module1
{
	internal static void ifl(eCApplication* a_pApp) { }
	internal static void ApplicationShutdown(eCApplication* a_pApp) { }
	internal static void ieq(eCApplication* a_pApp) { }
	internal static void ApplicationUpdate(eCApplication* a_pApp) { }
	internal static void ien(eCApplication* a_pApp) { }
	internal static void iey(gCGameApp* a_pApp) { }
	internal static void* GameAppGetDevice(gCGameApp* a_pApp) { return null; }
	internal static void iex(void* a_pDevice) { }
	internal static void* fgn() { return null; }
	internal static void* ModuleGetDevice(void* a_pModule) { return null; }
	internal static void DeviceClear(void* a_pDevice, int a_iFlags, uint a_u32Color, float a_fDepth, uint a_u32Stencil) { }
	internal static void* ApplicationGetInstance() { return null; }

	/// <summary>
	/// The application's state as queried before its idle step: the Application.Run loop is always running.
	/// </summary>
	internal static bool ApplicationIsRunning(void* a_pApp) { return true; }
}
