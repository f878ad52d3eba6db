using System;
using System.Drawing;
using System.Windows.Forms;

using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Library-wide services of the controls.
	/// </summary>
	public sealed partial class NUIManager
	{
		#region Constructors

		private NUIManager() {}

		#endregion

		#region Public Static Methods

		/// <summary>
		/// Called by every licensed control on construction. Asks the licence manager; without a
		/// licence the first control of the process shows the evaluation screen as a modal dialog:
		/// Evaluate closes it and the control goes on, Exit ends the application, Purchase opens
		/// the purchase page. The screen's own controls, made while it is built, and the controls
		/// made after it find it shown.
		/// </summary>
		public static void ValidateLicense(Type type, EditionType edition)
		{
			NProduct product = NLicenseManager.Instance.UserInterface;
			if (!product.EvaluationMode || s_EvaluationScreenShown)
				return;

			s_EvaluationScreenShown = true;
			bool exit = false;
			using (EvaluationNagScreen screen = new EvaluationNagScreen())
			{
				screen.MessageLabel.Text = "No licence is installed: the controls run in evaluation mode.";
				screen.FormClosing += delegate(object sender, FormClosingEventArgs e)
				{
					if (exit || e.CloseReason != CloseReason.ApplicationExitCall)
						return;
					// Exit: the application ends once the screen's modal loop has. Application.Exit
					// within the loop posts a quit message that the DoEvents after it can take
					// (Mono's does), leaving the loop waiting; so the screen closes first.
					exit = true;
					e.Cancel = true;
					screen.BeginInvoke(new MethodInvoker(screen.Close));
				};
				screen.ShowDialog();
			}
			if (exit)
				Application.Exit();
		}

		/// <summary>
		/// Hands palette to control when it paints with one (INPaletteProvider); otherwise, with
		/// recurse, to the controls inside it.
		/// </summary>
		public static void ApplyPalette(Control control, NPalette palette, bool recurse)
		{
			INPaletteProvider provider = control as INPaletteProvider;
			if (provider != null)
				provider.ApplyPalette(palette);
			else if (recurse)
				UpdateChildControls(control, palette);
		}

		/// <summary>
		/// Hands palette down to the controls inside parent: each palette provider whose palette
		/// inherits anything applies it (and passes it on to its own children; a provider painting
		/// with its container's renderer has no palette and is left out); the children of other
		/// controls are searched in turn.
		/// </summary>
		public static void UpdateChildControls(Control parent, NPalette palette)
		{
			foreach (Control child in parent.Controls)
			{
				INPaletteProvider provider = child as INPaletteProvider;
				if (provider == null)
					UpdateChildControls(child, palette);
				else if (provider.Palette != null && provider.Palette.paletteInheritance != PaletteInheritance.None)
					provider.ApplyPalette(palette);
			}
		}

		/// <summary>
		/// The bounds of the primary screen.
		/// </summary>
		public static Rectangle ScreenArea
		{
			get
			{
				return Screen.PrimaryScreen.Bounds;
			}
		}

		#endregion

		#region Fields

		/// <summary>
		/// The palette of the controls that have none of their own.
		/// </summary>
		internal static NPalette m_Palette = new NUIPalette();

		/// <summary>
		/// The mark the font lists draw beside fonts shown at their size (a blank placeholder).
		/// </summary>
		internal static ImageList s_BitmapStyleLarge
		{
			get
			{
				if (s_StyleImages == null)
				{
					s_StyleImages = new ImageList();
					s_StyleImages.Images.Add(new Bitmap(16, 16));
				}
				return s_StyleImages;
			}
		}

		static ImageList s_StyleImages;

		/// <summary>
		/// Set when the evaluation screen is shown, once a process.
		/// </summary>
		internal static bool s_EvaluationScreenShown;

		#endregion
	}
}
