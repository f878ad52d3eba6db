namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// An object that has a property page to edit it with.
	/// </summary>
	public interface INPropertyPageProvider
	{
		NPropertyPage PropertyPage { get; }
	}
}
