// Stand-in for the outside Nevron.UI library's TextRenderMode, how an item renders its text.
namespace Nevron.UI
{
	public enum TextRenderMode
	{
		SystemDefault,
		Auto
	}
}
