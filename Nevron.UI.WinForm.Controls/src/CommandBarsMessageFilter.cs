/*
 * Ends command-bar capture when the user leaves it, and keeps other input on the host form away
 * from its controls while capture lasts. Messages for controls inside a toolbar or toolbar dock
 * pass through. Non-client clicks, system keys and app switches call EndCommandCapture(false). Any
 * other message aimed at the dock container or its form is swallowed.
 */
using System;
using System.Windows.Forms;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	internal class CommandBarsMessageFilter : MessageHookManager
	{
		#region Constructors

		public CommandBarsMessageFilter(NCommandBarsManager manager)
		{
			commandBarsManager = manager;
		}

		#endregion
		
		#region Overrides

		protected override int WndProcPreview(int code, IntPtr wparam, 
			ref Utility.NWin32.CWPSTRUCT cwp)
		{
			int msg = cwp.msg;

			switch (msg)
			{
				case Utility.Constants.WM_ACTIVATEAPP:
					commandBarsManager.EndCommandCapture(false);
					break;
			}

			return base.WndProcPreview (code, wparam, ref cwp);
		}
		public override bool PreFilterMessage(ref Message m)
		{
			if (!base.PreFilterMessage(ref m))
				return false;

			Control c = Control.FromHandle(m.HWnd);

			// Windows that map to no managed Control are never swallowed.
			if (c == null)
				return false;

			if (IsInToolbar(c))
				return false;

			switch (m.Msg)
			{
				case Utility.Constants.WM_NCLBUTTONDOWN:
				case Utility.Constants.WM_NCRBUTTONDOWN:
				case Utility.Constants.WM_SYSKEYDOWN:
				case Utility.Constants.WM_SYSCOMMAND :
					commandBarsManager.EndCommandCapture(false);
					return false;
				default :
					if (commandBarsManager.DockContainer.Contains(c))
						return true;
					Form f = commandBarsManager.DockContainer.FindForm();
					if (f == null)
						return false;
					if (f.Contains(c))
						return true;
					else
						return false;
			}			
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Control.Contains matches only descendants, so each toolbar is also compared with c
		/// itself.
		/// </summary>
		internal bool IsInToolbar(Control c)
		{
			foreach(NToolbarDock tbd in commandBarsManager.m_ToolbarDocks)
				if (tbd.Contains(c))
					return true;


			foreach (NToolbar tb in commandBarsManager.m_Toolbars)
			{
				if (tb == c)
					return true;

				if (tb.Contains(c))
					return true;
			}
			return false;
		}

		#endregion

		internal NCommandBarsManager commandBarsManager;
	}
}
