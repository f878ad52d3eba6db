// Stand-in for the outside Nevron.UI library's LabelControlRelation: where an entry container
// puts its label relative to its entry control.
namespace Nevron.UI
{
	public enum LabelControlRelation
	{
		LabelBeforeControl,
		ControlBeforeLabel,
		LabelAboveControl,
		ControlAboveLabel
	}
}
