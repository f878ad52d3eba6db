// Stand-in for the outside Nevron.UI library's NPaintContext, the painting state handed to
// elements: the graphics they draw on. (Smallest piece the S5 elements need; stage S4 owns it.)
using System.Drawing;

namespace Nevron.UI
{
	public class NPaintContext
	{
		/// <summary>
		/// Shared context, initialized with the graphics of each paint pass.
		/// </summary>
		public static readonly NPaintContext Default = new NPaintContext();

		public Graphics Graphics;

		public void Initialize(Graphics g)
		{
			Graphics = g;
		}
	}
}
