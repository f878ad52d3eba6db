// Stand-in for the outside Nevron.Utility library's INSerializable: an object that hands out the
// data object that saves and restores its state (the controls library's NSerializationData).
using Nevron.UI.WinForm.Controls;

namespace Nevron.Utility
{
	public interface INSerializable
	{
		NSerializationData GetSerializationData();
	}
}
