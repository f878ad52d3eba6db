/*
 * Design-time support for NUIPanel that checks the license on Initialize and lets clicks reach two
 * of the panel controller's elements.
 */
using Nevron.UI.WinForm.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Nevron.UI.WinForm.Controls
{
	internal class PanelDesigner : ScrollableControlDesigner
	{
		internal NUIPanel panel;

		#region Methods

		public override void Initialize(System.ComponentModel.IComponent component)
		{
			base.Initialize(component);
			this.panel = component as NUIPanel;

			Nevron.Utility.NProduct product = Nevron.Utility.NLicenseManager.Instance.UserInterface;

			// In dependent licensed evaluation mode the designer shows an error and disposes
			// itself.
			if (product.DependentLicensedMode && product.EvaluationMode)
			{
				this.ShowLicenseError();
			}
		}
		protected override bool GetHitTest(Point point)
		{
			if (this.panel == null || this.panel.Parent == null)
			{
				return base.GetHitTest(point);
			}

			// GetHitTest receives screen coordinates, so each element's bounds, taken as
			// panel-relative, are shifted by the panel's screen position; returning true lets the
			// panel handle the click instead of the designer.
			Rectangle controlRect = this.panel.Parent.RectangleToScreen(this.panel.Bounds);

			if (this.panel.PanelController.lIl1IlII1l.Visible)
			{
				Rectangle rectTop = this.panel.PanelController.lIl1IlII1l.Bounds;
				rectTop.X += controlRect.Left;
				rectTop.Y += controlRect.Top;
				if (rectTop.Contains(point))
				{
					return true;
				}
			}

			if (this.panel.PanelController.lIl11I1111.Visible)
			{
				Rectangle rectBottom = this.panel.PanelController.lIl11I1111.Bounds;
				rectBottom.X += controlRect.Left;
				rectBottom.Y += controlRect.Top;
				if (rectBottom.Contains(point))
				{
					return true;
				}
			}

			return base.GetHitTest(point);
		}

		internal void ShowLicenseError()
		{
			this.DisplayError(new Exception("Unauthorized access to design-time support. You should have a valid license for Nevron User Interface!"));
			base.Dispose();
		}

		#endregion Methods
	}
}
