// Stand-in for the outside Nevron.UI library's TextRenderMode, how an item renders its text.
// (Smallest piece the S5 items need; stage S4 owns it.)
namespace Nevron.UI
{
	public enum TextRenderMode
	{
		SystemDefault,
		Auto
	}
}
