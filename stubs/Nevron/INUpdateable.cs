// Stand-in for the outside Nevron.UI library's INUpdateable: an object that takes over the
// settings of another object of its kind.
namespace Nevron.UI
{
	public interface INUpdateable
	{
		void UpdateFrom(object from);
	}
}
