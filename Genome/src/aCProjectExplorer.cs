using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// The native project explorer (see Module1.ProjectExplorerCreate): GCHandles of its image list
/// (+4), a second root (+8), menu functor (+12), tree item (+16), panel (+20) and parent control
/// (+24); two ints (+28, +32) and four bCStrings (+36 .. +48).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 52)]
public struct aCProjectExplorer
{
}

namespace Genome
{
	/// <summary>
	/// The explorer's tree view, filling the explorer's panel.
	/// </summary>
	public unsafe class aCDelegateTreeItem
	{
		public TreeView m_pNetTreeView = new TreeView();

		public aCDelegateTreeItem(aCProjectExplorer* a_pExplorer)
		{
			m_pNetTreeView.Dock = DockStyle.Fill;
		}

		public void AttachMenu(aCDelegateMenuItemFunctor a_pFunctor)
		{
			m_pNetTreeView.ContextMenu = new ContextMenu(new MenuItem[] { new MenuItem("Refresh", new System.EventHandler(a_pFunctor.Invoke)) });
		}
	}

	/// <summary>
	/// What the explorer's menu items do: refresh the explorer.
	/// </summary>
	public unsafe class aCDelegateMenuItemFunctor
	{
		private aCProjectExplorer* m_pExplorer;

		public aCDelegateMenuItemFunctor(aCProjectExplorer* a_pExplorer)
		{
			m_pExplorer = a_pExplorer;
		}

		public void Invoke(object sender, System.EventArgs e)
		{
			Module1.ProjectExplorerRefresh(m_pExplorer);
		}
	}
}
