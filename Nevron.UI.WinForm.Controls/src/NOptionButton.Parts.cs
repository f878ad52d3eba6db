using System.Drawing;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NButtonRenderer
	{
		/// <summary>
		/// Centres text both ways (the option button's "..." in its arrow part).
		/// </summary>
		internal StringFormat l1II1llI1
		{
			get
			{
				return s_CenterFormat;
			}
		}

		static readonly StringFormat s_CenterFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
	}

	public partial class NMenuOptions
	{
		/// <summary>
		/// Whether the menu has its column on the left (ColumnOnLeft, without refreshing).
		/// </summary>
		internal bool l1I1IlI1I
		{
			get { return leftColumn; }
			set { leftColumn = value; }
		}

		/// <summary>
		/// Whether the menu keeps space for images (ImageSpace, without refreshing).
		/// </summary>
		internal bool l1llIl1Il1
		{
			get { return imageSpaceReserved; }
			set { imageSpaceReserved = value; }
		}
	}
}
