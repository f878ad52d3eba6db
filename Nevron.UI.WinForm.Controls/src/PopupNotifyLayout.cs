/*
 * Builds and positions the two children of an NPopupNotifyWindow: a caption element carrying close
 * and minimize buttons, and a content item. InitializeDefault creates and configures both children
 * and the buttons. PerformLayoutCore does no geometry of its own; it asks the parent window for
 * both rectangles on each layout pass.
 */
using System.Windows.Forms;
using System.Drawing;
using Nevron.UI;
using System.Drawing.Design;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Special element used to organize the UI of the NPopupNotifyWindow.
	/// </summary>
	internal partial class PopupNotifyLayout : NUIElementContainer
	{
		// Fields
		internal NCaptionElement CaptionElement;
		internal NUIItem ContentItem;
		/// <summary>
		/// The owning window, queried for the caption and content bounds whenever layout is
		/// performed.
		/// </summary>
		internal NPopupNotifyWindow m_Parent;

		// Constructors
		internal PopupNotifyLayout(NPopupNotifyWindow parent)
		{
			m_Parent = parent;
		}

		/// <summary>
		/// Create structure
		/// </summary>
		protected override void InitializeDefault()
		{
			base.InitializeDefault();
			// Top padding is cleared after the base defaults are applied, so it overrides whatever
			// the base sets.
			this.Padding.Top = 0;

			// caption element
			CaptionElement = new NCaptionElement();
			CaptionElement.ItemSize = new System.Drawing.Size(0, 0);
			CaptionElement.ButtonSize = new System.Drawing.Size(15, 15);
			CaptionElement.Content.TextRenderMode = Nevron.UI.TextRenderMode.SystemDefault;
			CaptionElement.AutoLayout = true;
			CaptionElement.Content.TreatAsOneEntity = false;
			CaptionElement.Content.TextAlign = ContentAlignment.MiddleCenter;

			// content element
			ContentItem = new NUIItem();
			ContentItem.AutoSizeMask = 0;
			ContentItem.Padding.All = 4;
			ContentItem.ContentAlign = ContentAlignment.MiddleCenter;
			ContentItem.TextRenderMode = Nevron.UI.TextRenderMode.SystemDefault;
			ContentItem.GdiTextFormat = new NGdiTextFormat(17);

			// add children
			this.AddChild(CaptionElement);
			this.AddChild(ContentItem);

			// add caption buttons
			NCaptionButtonItem closeBtn = new NCaptionButtonItem();
			// The close glyph is 6 x 6 and the minimize glyph 6 x 3, both inside 15 x 15 buttons.
			// Each button's Id holds the matching CaptionButtons value as an int.
			closeBtn.GlyphSize = new System.Drawing.Size(6, 6);
			closeBtn.Glyph = CommonGlyphs.X;
			closeBtn.Id = (int)CaptionButtons.Close;
			CaptionElement.AddChild(closeBtn);

			// add caption button
			NCaptionButtonItem minimizeItem = new NCaptionButtonItem();
			minimizeItem.GlyphSize = new System.Drawing.Size(6, 3);
			minimizeItem.Glyph = CommonGlyphs.Minus;
			minimizeItem.Id = (int)CaptionButtons.Minimize;
			CaptionElement.AddChild(minimizeItem);

		}
		/// <summary>
		/// Layout
		/// </summary>
		protected override void PerformLayoutCore()
		{
			// Set caption and content bounds
			CaptionElement.Bounds = m_Parent.GetCaptionBounds();
			ContentItem.Bounds = m_Parent.GetContentBounds();
		}
	}
}
