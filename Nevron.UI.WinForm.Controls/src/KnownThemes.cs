namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The theme a palette draws in: Windows' own (the WindowsDefault colour scheme) or that of
	/// another colour scheme.
	/// </summary>
	public enum KnownThemes
	{
		WindowsDefault,
		Scheme
	}

	/// <summary>
	/// Where the colours of a palette's colour table come from: Windows' own (the WindowsDefault
	/// colour scheme) or another colour scheme.
	/// </summary>
	public enum ColorTableStyle
	{
		WindowsDefault,
		Scheme
	}
}
