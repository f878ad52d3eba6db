/*
 * Steers an NCommandComboBox drop-down during a modal loop and routes keys to the combo's own
 * handlers. Before each ExitLoop it sets mouseDownOccurred: true for app switches, system keys and
 * clicks outside a menu window, and false for clicks inside one. Activation messages are
 * swallowed. Messages the switch does not name fall through and are dispatched.
 */
using System;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	internal class CommandComboBoxMessageFilter : MessageHookManager
	{
		#region Constructors

		internal CommandComboBoxMessageFilter(NCommandComboBox parent)
		{
			commandComboBox = parent;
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
					commandComboBox.mouseDownOccurred = true;
					commandComboBox.ExitLoop (); 
					break;
			}

			return base.WndProcPreview (code, wparam, ref cwp);
		}
		public override bool PreFilterMessage(ref Message m)
		{
			if(!base.PreFilterMessage (ref m))
				return false;

			// A message with this fixed id is swallowed before any target check, so it is never
			// dispatched while the loop runs.
			if (m.Msg == 49307)
				return true;

			// Check if the message target is the combo window
			if(m.HWnd == this.commandComboBox.Handle)
				return false;

			Control c = Control.FromHandle(m.HWnd);
			Control tmc = c != null?NControlHelper.GetTopLevelParent(c):null;

			// If the message target is the combo list, exit
			if(m.HWnd == commandComboBox.m_List.Handle)
				return false;

			// If the message target is the message filter parent(for example PropertyGrid's list), exit
			if (commandComboBox.m_List.Parent != null && m.HWnd == commandComboBox.m_List.Parent.Handle)
				return false;
			
			// If the message target is the edit box, exit
			if (commandComboBox.m_SetFocusSimulator != null && (m.HWnd == commandComboBox.m_SetFocusSimulator.Handle))
				return false;

			// Handle messages
			switch (m.Msg)
			{
				case Utility.Constants.WM_MOUSEMOVE :
				case Utility.Constants.WM_MOUSELEAVE :
					return true;
				case Utility.Constants.WM_ACTIVATE :
				case Utility.Constants.WM_MOUSEACTIVATE :
					return true;
				case Utility.Constants.WM_NCLBUTTONDOWN :
				case Utility.Constants.WM_NCRBUTTONDOWN :
				case Utility.Constants.WM_LBUTTONDOWN :
				case Utility.Constants.WM_RBUTTONDOWN :
					// A click whose top level is an NMenuWindow is swallowed and leaves
					// mouseDownOccurred false. Any other click is dispatched and sets it to true.
					commandComboBox.mouseDownOccurred = !(tmc is NMenuWindow);
					commandComboBox.ExitLoop ();
					return (tmc is NMenuWindow);

				case Utility.Constants.WM_SYSKEYDOWN :
				case Utility.Constants.WM_SYSCOMMAND :
					commandComboBox.mouseDownOccurred = true;
					commandComboBox.ExitLoop ();
					return false;
				case Utility.Constants.WM_MOUSEWHEEL :
					Utility.NUser32.SendMessage(commandComboBox.m_List.Handle, m.Msg, m.WParam, m.LParam); 
					return true;
				case Utility.Constants.WM_KEYDOWN :
				{
					switch (m.WParam.ToInt32())
					{
						// The arrow handler receives the whole message. Every key, whether handled
						// or not, is swallowed.
						case Utility.Constants.VK_UP :
						case Utility.Constants.VK_DOWN :
							commandComboBox.OnVKArrow (m);
							return true;
						case Utility.Constants.VK_ESCAPE :
							commandComboBox.OnVKEscape ();
							return true;
						case Utility.Constants.VK_RETURN :
							commandComboBox.OnVKReturn ();
							return true;
						default : return true;
					}
				}				
			}
			return false;
		}
		#endregion

		internal NCommandComboBox commandComboBox;
	}
}
