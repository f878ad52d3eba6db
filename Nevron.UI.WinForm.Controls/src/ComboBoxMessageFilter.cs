/*
 * Steers an NComboBox drop-down while a modal message loop runs. A WH_CALLWNDPROC hook closes the
 * drop-down when the application is deactivated. PreFilterMessage swallows a queued message by
 * returning true and lets it be dispatched by returning false. Messages for the combo, its list,
 * the list's child windows and parent, and the edit box always pass. Clicks elsewhere and system
 * keys call ExitLoop. The wheel and arrow keys are forwarded to the list.
 */
using System;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	internal class ComboBoxMessageFilter : MessageHookManager
	{
		#region Constructors

		internal ComboBoxMessageFilter(NComboBox combo)
		{ 
			comboBox = combo;
		}
		
		#endregion 
		
		#region Overrides
		
		/// <summary>
		/// Sent messages never reach the queue filter, so the hook catches WM_ACTIVATEAPP here and
		/// then chains on through the base.
		/// </summary>
		protected override int WndProcPreview(int code, IntPtr wparam, 
		ref Utility.NWin32.CWPSTRUCT cwp)
		{
			int msg = cwp.msg;

			switch (msg)
			{
				case Utility.Constants.WM_ACTIVATEAPP:
					comboBox.ExitLoop();
					break;
			}

			return base.WndProcPreview (code, wparam, ref cwp);
		}
		protected override bool FilterMessage(ref Utility.NUser32.MSG m)
		{
			Message msg = Message.Create(m.hwnd, m.msg, m.wParam, m.lParam);
			return PreFilterMessage(ref msg);
		}
		public override bool PreFilterMessage(ref Message m)
		{
			// Check base
			if(base.PreFilterMessage (ref m) == false)
				return false;
			
			// Only messages that the base would swallow get this far. Anything aimed at the combo
			// itself is still dispatched.
			if(m.HWnd == this.comboBox.Handle)
				return false;
			
			// tmc is the top-level window of the target and is used below to tell clicks in an
			// NMenuWindow from other clicks.
			Control mc = Control.FromHandle(m.HWnd);
			Control tmc = mc != null ? NControlHelper.GetTopLevelParent(mc) : null;
			
			// If the message target is the combo list or its scroll bar (a child window under Mono), exit
			if(m.HWnd == comboBox.m_List.Handle || (mc != null && mc.Parent == comboBox.m_List))
				return false;
			
			// If the message target is the message filter parent(for example PropertyGrid's list), exit
			if (comboBox.m_List.Parent != null && m.HWnd == comboBox.m_List.Parent.Handle)
				return false;

			// If the message target is the edit box, exit
			if (comboBox.EditableFlag && (m.HWnd == comboBox.EditBox.Handle))
				return false;
			
			switch (m.Msg)
			{
				case Utility.Constants.WM_MOUSEMOVE:
				case Utility.Constants.WM_MOUSELEAVE:
					return true;
				case Utility.Constants.WM_NCLBUTTONDOWN:
				case Utility.Constants.WM_NCRBUTTONDOWN:
				case Utility.Constants.WM_LBUTTONDOWN:
				case Utility.Constants.WM_RBUTTONDOWN:
					comboBox.ExitLoop ();
					// The drop-down closes either way. The click is swallowed if it landed in an
					// NMenuWindow, and dispatched to its target otherwise.
					return (tmc is NMenuWindow);
				case Utility.Constants.WM_SYSKEYDOWN :
				case Utility.Constants.WM_SYSCOMMAND :
					comboBox.ExitLoop ();
					return false;
				case Utility.Constants.WM_MOUSEWHEEL :
					// The wheel is re-sent to the list so it scrolls wherever the pointer is, and
					// the original message is swallowed.
					Utility.NUser32.SendMessage(comboBox.m_List.Handle, m.Msg, m.WParam, m.LParam);
					return true;
				case Utility.Constants.WM_KEYDOWN :
				{
					// Arrows move the selection through the list's own key handling. Enter closes
					// the drop-down and raises the change. Escape only closes it. All other keys
					// are swallowed so they cannot reach controls behind the drop-down.
					switch (m.WParam.ToInt32())
					{
						case Utility.Constants.VK_UP :
						case Utility.Constants.VK_DOWN :
							Utility.NUser32.SendMessage(comboBox.m_List.Handle, m.Msg, m.WParam, m.LParam);
							comboBox.OnSelectedIndexChanged ();
							return true;
						case Utility.Constants.VK_ESCAPE :
							comboBox.ExitLoop ();
							return true;
						case Utility.Constants.VK_RETURN :
							comboBox.ExitLoop ();
							comboBox.OnSelectedIndexChanged ();
							return true;
						default : return true;
					}
				}
				// Unnamed messages, such as key-up and character messages, are dispatched
				// normally.
				default :
					return false;
			}
		}
		
		#endregion

		internal NComboBox comboBox;
	}
}
