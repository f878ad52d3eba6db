/// <summary>
/// Holds compile-time string constants for the grid library's resource base name, its own and
/// designer assembly names, product and description text, and build configuration, so code
/// elsewhere can share one spelling of each.
/// </summary>
internal class AssemblyRef {

	public const string BaseResourceName = "Infragistics.Win.UltraWinGrid.strings";

	private const string AssemblyPrefix = "Infragistics";

	/// <summary>
	/// An assembly-qualified designer name with version, culture and key token.
	/// </summary>
	public const string Design = 
		"Infragistics.Win.UltraWinGrid.v6.3.Design, Version=6.3.20063.1069, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

	internal const string BinderAssemblyName =
		"Infragistics.Win.UltraWinGrid.v6.3";


	internal const string AssemblyName =
		"Infragistics.Win.UltraWinGrid.v6.3";


	internal const string AssemblyProduct =
		"Infragistics.Win.UltraWinGrid";


	internal const string AssemblyDescriptionBase =
		"Infragistics UltraGrid control class library";


	internal const string Configuration =
		"Release";


	internal const string ProductTitleSuffix =
		"";

		/// <summary>
		/// Both parts are constant literals, so they join at compile time.
		/// </summary>
		public const string FormulaBuilderDesign = "Infragistics.Win.UltraWinCalcManager.v6.3.FormulaBuilder" +
			", Version=6.3.20063.1069, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
}
