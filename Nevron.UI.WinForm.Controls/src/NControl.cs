using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Base of the library's custom painted controls (explorer bar, navigation pane, panel,
	/// animation surface): paints itself double buffered and may have a transparent back color,
	/// raises OnLoad once when its window is first created, offers WM_CONTEXTMENU to
	/// OnWMContextMenu, releases its resources once through PerformDispose and lets its
	/// attribute objects report property changes through OnAttributePropertyChanged.
	/// </summary>
	public class NControl : Control
	{
		#region Constructors

		public NControl()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
			this.InitializeDefault();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Called when a property of one of the control's attribute objects (fills, paddings,
		/// palettes) has changed; the control repaints.
		/// </summary>
		public virtual void OnAttributePropertyChanged(string attributeFullName, string propertyName)
		{
			this.Invalidate();
		}

		/// <summary>
		/// Called by the constructor to create the control's parts and give them their defaults.
		/// </summary>
		protected virtual void InitializeDefault()
		{
		}

		/// <summary>
		/// Called once, when the control's window is first created.
		/// </summary>
		protected virtual void OnLoad(EventArgs e)
		{
		}

		/// <summary>
		/// Called for WM_CONTEXTMENU; returns true when the message was handled, otherwise the
		/// default handling (the ContextMenu property) runs.
		/// </summary>
		protected virtual bool OnWMContextMenu(ref Message m)
		{
			return false;
		}

		/// <summary>
		/// Releases the control's resources; called once, by Dispose.
		/// </summary>
		protected virtual void PerformDispose(bool disposing)
		{
		}

		/// <summary>
		/// Paints the part of the parent's background and foreground that lies under the given
		/// client rectangle, so the control looks transparent there.
		/// </summary>
		protected void PaintTransparentBackground(Graphics g, Rectangle clipRect)
		{
			NControlHelper.PaintParentUnder(this, g, clipRect);
		}

		#endregion

		#region Overrides

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			this.OnLoad(EventArgs.Empty);
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_CONTEXTMENU && this.OnWMContextMenu(ref m))
				return;

			base.WndProc(ref m);
		}

		protected override void Dispose(bool disposing)
		{
			if (!this.IsDisposed)
				this.PerformDispose(disposing);

			base.Dispose(disposing);
		}

		#endregion

		#region Fields

		private const int WM_CONTEXTMENU = 0x007B;

		#endregion
	}
}
