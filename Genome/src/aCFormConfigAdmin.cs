using System.Windows.Forms;

namespace Genome
{
	/// <summary>
	/// The main window's configuration admin window.
	/// </summary>
	public class aCFormConfigAdmin : Form
	{
		public aCFormConfigAdmin()
		{
			this.Name = "aCFormConfigAdmin";
			this.Text = "Config Admin";
		}
	}
}
