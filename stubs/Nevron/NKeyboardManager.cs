// Stand-in for the outside Nevron.UI library's keyboard manager and its interfaces: listeners see
// every key message of the application's message loop before it is dispatched (through a Windows
// Forms message filter) and may swallow it; shortcut providers list the objects whose shortcuts
// apply; keyboard input elements are the elements that can take the keyboard focus.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Nevron.UI
{
	public interface INKeyboardListener
	{
		bool OnKeyPreview(KeyEventArgs e, ref Message m);
	}

	public interface INShortcutProvider
	{
		ArrayList GetShortcutProviders();
	}

	public interface INKeyboardInputElement
	{
	}

	public sealed class NKeyboardManager : IMessageFilter
	{
		public static readonly NKeyboardManager Instance = new NKeyboardManager();

		NKeyboardManager()
		{
			m_Listeners = new List<INKeyboardListener>();
		}

		/// <summary>
		/// The filter is in the message loop while there is at least one listener.
		/// </summary>
		public void AddListener(INKeyboardListener listener)
		{
			if (listener == null || m_Listeners.Contains(listener))
				return;
			m_Listeners.Add(listener);
			if (m_Listeners.Count == 1)
				Application.AddMessageFilter(this);
		}

		public void RemoveListener(INKeyboardListener listener)
		{
			if (!m_Listeners.Remove(listener))
				return;
			if (m_Listeners.Count == 0)
				Application.RemoveMessageFilter(this);
		}

		/// <summary>
		/// Key-down, system key-down/up (Alt's release too) and system-character messages go to the
		/// listeners in the order they were added, with the key and the modifiers held now; the
		/// first one that handles the message swallows it.
		/// </summary>
		bool IMessageFilter.PreFilterMessage(ref Message m)
		{
			switch (m.Msg)
			{
				case WM_KEYDOWN:
				case WM_SYSKEYDOWN:
				case WM_SYSKEYUP:
				case WM_SYSCHAR:
					break;
				case WM_KEYUP:
					// Windows reports the release of Alt as a system key; Mono as a plain key-up.
					if ((m.WParam.ToInt64() & 0xFFFF) != (int)Keys.Menu)
						return false;
					m.Msg = WM_SYSKEYUP;
					break;
				default:
					return false;
			}

			KeyEventArgs e = new KeyEventArgs((Keys)(int)(m.WParam.ToInt64() & 0xFFFF) | Control.ModifierKeys);
			foreach (INKeyboardListener listener in m_Listeners.ToArray())
			{
				if (listener.OnKeyPreview(e, ref m))
					return true;
			}
			return false;
		}

		const int WM_KEYDOWN = 0x0100;
		const int WM_KEYUP = 0x0101;
		const int WM_SYSKEYDOWN = 0x0104;
		const int WM_SYSKEYUP = 0x0105;
		const int WM_SYSCHAR = 0x0106;

		readonly List<INKeyboardListener> m_Listeners;
	}
}
