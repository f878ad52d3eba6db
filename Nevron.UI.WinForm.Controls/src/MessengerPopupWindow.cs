using System;
using System.Drawing;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Window for the Messenger style: a vertical gradient body, a two-pixel raised frame, a sunken
	/// frame around the content, and bitmap images for the close button.
	/// </summary>
	internal class MessengerPopupWindow : NPopupNotifyWindow
	{
		internal MessengerPopupWindow() : base()
		{
		}

		#region Ovverides
		protected override void DoPaint(System.Drawing.Graphics g)
		{
			// The base paints first, so the frames drawn below land on top of its fill.
			base.DoPaint (g);

			// get the window colors
			Color outerBorderColor = Color.FromArgb(166, 180, 207);
			Color innerBorderLightColor = Color.FromArgb(255, 255, 255);
			Color innerBorderShadowColor = Color.FromArgb(207, 222, 244);
			Color outerBorderShadowColor = Color.FromArgb(69, 86, 144);

			// Render the border
			Rectangle bounds = this.ClientRectangle;
			// The outer frame spans the whole client rectangle. The colors go in the order inner
			// light, outer, inner shadow, outer shadow.
			NBorderRenderer.DrawRaisedBorder(g, bounds,
				innerBorderLightColor, outerBorderColor, 
				innerBorderShadowColor, outerBorderShadowColor);

			// Render the sunken border around the content area
			innerBorderShadowColor = Color.FromArgb(114, 142, 184);
			innerBorderLightColor = Color.FromArgb(185, 201, 239);
			// The sunken frame follows the content element's bounds, so it moves with the layout
			// and not with the client area.
			bounds = m_Element.m_ContentElement.Bounds;
			NBorderRenderer.DrawLightSunkenBorder(g, bounds, innerBorderLightColor, innerBorderShadowColor);
		}

		protected override System.Drawing.Size DefaultSize
		{
			get
			{
				// Default size of a new Messenger window, in pixels.
				return new Size(200, 150);
			}
		}

		protected override void InitializeDefault()
		{
			// Base defaults are applied first. Every assignment below overrides one of them, so
			// moving this call later would let the base values win.
			base.InitializeDefault ();

			// Set border size
			this.BorderSize.All = 2;

			// Set non smoothing mode
			this.GraphicsState.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

			// Initialize the fill state of the popup
			this.FillInfo.gradient1Setting = this.CaptionFillInfo.gradient1Setting = Color.FromArgb(207, 215, 236);
			// Body and caption get the same two gradient colors and the same style, so the caption
			// blends into the body.
			this.FillInfo.gradient2Setting = this.CaptionFillInfo.gradient2Setting = Color.FromArgb(255, 255, 255);
			this.CaptionFillInfo.gradientStyleSetting = this.FillInfo.gradientStyleSetting = GradientStyle.VerticalLinear;
			this.StrokeInfo.Enabled = false;

			// init the default close button so that it is in accordance with the window so that the window looks prettier
			this.m_Element.Caption.ButtonSize = new Size(12, 12);
			this.m_Element.Caption.Content.TreatAsOneEntity = true;
			this.m_Element.Caption.Content.ContentAlign = ContentAlignment.MiddleLeft;

			Bitmap bmp;
            Type type = typeof(MessengerPopupWindow);
			// Namespace prefix used with the assembly of this type to find the close button
			// images.
			string resourcePath = "Nevron.UI.WinForm.Controls.PopupNotify.Images.Messenger";
			
			// Obtain a reference to the close button
			NCaptionButtonItem closeButton = (NCaptionButtonItem)this.m_Element.Caption.GetChildAt(1);
			
			// Caption child 1 is taken as the close button. The cast throws if that child is a
			// different item type. Each state image has its magenta pixels made transparent before
			// it is assigned, so magenta acts as the mask color.
			bmp			 = NResourceHelper.BitmapFromResource(type, "CloseNormal.PNG", resourcePath);
			bmp.MakeTransparent(Color.Magenta);
			closeButton.ImageSet.NormalImage = bmp;

			bmp			 = NResourceHelper.BitmapFromResource(type, "CloseHot.PNG", resourcePath);
			bmp.MakeTransparent(Color.Magenta);
			closeButton.ImageSet.HotImage = bmp;

			bmp			 = NResourceHelper.BitmapFromResource(type, "ClosePressed.PNG", resourcePath);
			bmp.MakeTransparent(Color.Magenta);
			closeButton.ImageSet.PressedImage = bmp;
		}
		#endregion
	}
}
