using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// A caption button whose glyph ignores the window state by default, with an optional fixed
	/// size.
	/// </summary>
	public class NFrameCaptionButton : NCaptionButtonItem
	{		
		#region Fields

		/// <summary>
		/// Custom preferred size of the button
		/// </summary>
		internal Size CustomSize;

		/// <summary>
		/// Indicates whether the glyph is kept regardless of the window state
		/// </summary>
		internal bool KeepGlyph;
		#endregion

		#region Construction
		/// <summary>
		/// Creates a new instance of <see cref="NFrameCaptionButton"/>
		/// </summary>
		public NFrameCaptionButton()
		{
			this.KeepGlyph = true;
			// This Id is not one of the values DrawCaptionButton maps to appearance images, so the
			// button's own ImageSet is used.
			this.Id = 18;
		}
		#endregion
  
		#region Overrides
        protected override void InitializeDefault()
		{
			base.InitializeDefault ();
			this.CustomSize = Size.Empty;
		}
        protected override System.Drawing.Size CalcPreferredSize()
        {
            // Size.Empty means no custom size, so the base preferred size is used.
            return (this.CustomSize != Size.Empty) ? this.CustomSize : base.CalcPreferredSize();
        }
		#endregion
		
        internal void ResetCaptionButton()
        {
        }
	} // end of class NFrameCaptionButton
} // end of namespace Nevron.UI.WinForm.Controls
