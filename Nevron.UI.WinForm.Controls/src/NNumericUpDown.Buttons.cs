using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NNumericUpDown
	{
		/// <summary>
		/// Splits the spin child (Controls[0]) into the up button (upper half) and the down button
		/// (lower half); each arrow sits in its button less 3 pixels at the sides and 2 at the top
		/// and bottom. The child is repainted.
		/// </summary>
		protected internal virtual void UpdateButtons()
		{
			Control spin = this.Controls[0];
			Rectangle rect = spin.ClientRectangle;
			int half = rect.Height / 2;

			this.upButton.hitBounds = new Rectangle(rect.X, rect.Y, rect.Width, half);
			this.downButton.hitBounds = new Rectangle(rect.X, rect.Y + half, rect.Width, rect.Height - half);
			this.upButton.arrowBounds = Rectangle.Inflate(this.upButton.hitBounds, -3, -2);
			this.downButton.arrowBounds = Rectangle.Inflate(this.downButton.hitBounds, -3, -2);

			spin.Invalidate();
		}
	}
}
