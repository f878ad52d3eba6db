// Stand-in for the outside Nevron.UI library's INInteractiveControl: the mark of a control that
// shows hover and press cues (buttons, check boxes, radio buttons). The controls library only
// names it in base lists.
namespace Nevron.UI
{
	public interface INInteractiveControl
	{
	}
}
