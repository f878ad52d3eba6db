namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// A control that runs a modal message loop for its pop-ups: its hook manager, whether the
	/// loop runs, and how to leave it.
	/// </summary>
	public interface INHookProvider
	{
		MessageHookManager Hook { get; }
		bool LoopEntered { get; }
		void ExitLoop();
	}
}
