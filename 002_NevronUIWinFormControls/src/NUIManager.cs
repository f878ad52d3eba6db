using System;

using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Library-wide services of the controls.
	/// </summary>
	public sealed class NUIManager
	{
		#region Constructors

		private NUIManager() {}

		#endregion

		#region Public Static Methods

		/// <summary>
		/// Called by every licensed control on construction. Asks the licence manager; without a
		/// licence the control goes on in evaluation mode.
		/// </summary>
		public static void ValidateLicense(Type type, EditionType edition)
		{
			NProduct product = NLicenseManager.Instance.UserInterface;
			if (!product.EvaluationMode)
				return;

			// Evaluation mode: the control is created and works as licensed.
		}

		#endregion
	}
}
