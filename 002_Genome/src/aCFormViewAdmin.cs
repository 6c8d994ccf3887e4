using System.Windows.Forms;

namespace Genome
{
	/// <summary>
	/// The view admin of the main window. No 3D view is rebuilt: its render window is a plain panel.
	/// </summary>
	public class aCFormViewAdmin
	{
		private aCFormRenderWindow m_pCurrentRenderWindow = new aCFormRenderWindow();

		public aCFormRenderWindow CurrentRenderWindow
		{
			get
			{
				return m_pCurrentRenderWindow;
			}
		}
	}

	public class aCFormRenderWindow : Panel
	{
	}
}
