/*
 * Adapts the form frame controller to an MDI child: minimize, maximize, restore and system-menu
 * requests are passed to the frame control cast to NMdiChild, and the requested menu point is not
 * passed on.
 */
namespace Nevron.UI.WinForm.Controls
{
    internal class MdiChildFrame : FormFrameController
    {
        internal MdiChildFrame(INFrameControl owner) : base(owner)
        {
        }

        internal override void MinimizeWindow()
        {
            ((NMdiChild)(object)frameControl).Minimize();
        }

        internal override void OnMaximized()
        {
            ((NMdiChild)(object)frameControl).OnMaximized();
        }

        internal override void OnRestored()
        {
            ((NMdiChild)(object)frameControl).OnRestored();
        }

        internal override void ShowSystemMenu(System.Drawing.Point pt)
        {
            ((NMdiChild)(object)frameControl).ShowSystemMenu();
        }

        /// <summary>
        /// Empty override: the message is neither handled here nor passed to the base.
        /// </summary>
        internal override void OnSystemMenuRequested(ref System.Windows.Forms.Message m)
        {
        }
    }
}
