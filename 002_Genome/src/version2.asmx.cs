using Genome;
using System.Windows.Forms;

namespace Genome
{
	public class TemplateEntity
	{
		/// <summary>
		/// Raw native pointer, null until assigned; nothing here frees it.
		/// </summary>
		public unsafe eCTemplateEntity* m_pTemplateEntity=null;
	}
}
