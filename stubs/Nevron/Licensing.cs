// Stand-in for the outside Nevron.Utility library's licence manager (NLicenseManager, NProduct and
// the EditionType of a licence). No licence can be installed here, so it always refuses: every
// product stays in evaluation mode, no edition is licensed, whatever the key, setting or date.
namespace Nevron.Utility
{
	public enum EditionType
	{
		DevEdition,
		PE,
		Professional,
		Enterprise,
		COMMUNITY,
		PRO,
		Industrial,
		Pro,
		Standard,
		Internet,
		NetworkNodeLocked,
		WinForm,
		Basic,
		Nitro,
		WinFormControls,
		Complete
	}

	public sealed class NLicenseManager
	{
		public static readonly NLicenseManager Instance = new NLicenseManager();

		NLicenseManager()
		{
			m_UserInterface = new NProduct();
		}

		/// <summary>
		/// The user-interface controls product.
		/// </summary>
		public NProduct UserInterface
		{
			get { return m_UserInterface; }
		}

		readonly NProduct m_UserInterface;
	}

	public sealed class NProduct
	{
		internal NProduct()
		{
		}

		/// <summary>
		/// Always true: no licence is installed to leave evaluation with.
		/// </summary>
		public bool EvaluationMode
		{
			get { return true; }
		}

		/// <summary>
		/// Always false: no licence is installed, so none comes through another product either.
		/// </summary>
		public bool DependentLicensedMode
		{
			get { return false; }
		}
	}
}
