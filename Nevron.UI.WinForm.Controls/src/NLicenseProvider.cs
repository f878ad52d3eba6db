using System;
using System.ComponentModel;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Licence provider named by the controls' LicenseProvider attribute. The controls check their
	/// licence through NUIManager.ValidateLicense; asked through the framework's LicenseManager, it
	/// grants none: without an installed licence the controls run in evaluation mode.
	/// </summary>
	public class NLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			if (allowExceptions)
				throw new LicenseException(type, instance, "No licence is installed for " + type.Name + ": evaluation mode.");
			return null;
		}
	}
}
