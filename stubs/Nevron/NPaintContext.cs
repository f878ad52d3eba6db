// Stand-in for the outside Nevron.UI library's NPaintContext, the painting state handed to
// elements: the graphics they draw on.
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
