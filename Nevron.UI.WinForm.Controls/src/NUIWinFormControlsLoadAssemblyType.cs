/*
 * An empty public class with only a parameterless constructor.
 */
namespace Nevron.UI.WinForm.Controls
{
	public class NUIWinFormControlsLoadAssemblyType
	{
		public NUIWinFormControlsLoadAssemblyType()
		{

		}

	}
}
