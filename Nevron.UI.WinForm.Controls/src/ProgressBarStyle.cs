namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// How NProgressBar fills its progress part: with one colour or with a gradient.
	/// </summary>
	public enum ProgressBarStyle
	{
		Solid,
		Gradient
	}
}
