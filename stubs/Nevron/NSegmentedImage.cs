// Stand-in for the outside Nevron.UI library's NSegmentedImage, the image cut into border
// segments that fills use as a skin. Only the change notification the library listens to: this
// stand-in holds no image yet, so nothing raises it.
using System.ComponentModel;

namespace Nevron.UI
{
	public class NSegmentedImage
	{
#pragma warning disable 67
		public event PropertyChangedEventHandler PropertyChanged;
#pragma warning restore 67
	}
}
