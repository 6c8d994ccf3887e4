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

		/// <summary>
		/// The template's name, as the template combobox shows it.
		/// </summary>
		public override unsafe string ToString()
		{
			return m_pTemplateEntity == null ? "" : new string(Module1.GetText(&((eCEntity*)m_pTemplateEntity)->m_strName));
		}
	}
}
