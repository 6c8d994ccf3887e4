// Stands in for the docking library's Content class (a docked window's content); the editor only stores it.
namespace Crownwood.Magic.Docking
{
	public class Content
	{
	}
}
