// Stand-in for the outside Nevron.UI library's NShortcut: a keyboard shortcut (a key and its
// modifiers), compared by value and shown as e.g. "Ctrl+Shift+E".
using System;
using System.Text;
using System.Windows.Forms;

namespace Nevron.UI
{
	[Serializable]
	public class NShortcut
	{
		public NShortcut(Keys key, Keys modifiers)
		{
			m_Key = key;
			m_Modifiers = modifiers;
		}

		/// <summary>
		/// A new shortcut without a key each time, as callers change the one they get.
		/// </summary>
		public static NShortcut Empty
		{
			get { return new NShortcut(Keys.None, Keys.None); }
		}

		public bool IsEmpty()
		{
			return m_Key == Keys.None;
		}

		public override bool Equals(object obj)
		{
			NShortcut other = obj as NShortcut;
			return other != null && other.m_Key == m_Key && other.m_Modifiers == m_Modifiers;
		}

		public override int GetHashCode()
		{
			return (int)m_Key ^ (int)m_Modifiers;
		}

		/// <summary>
		/// "None" without a key, else the modifiers and the key, e.g. "Ctrl+Shift+E".
		/// </summary>
		public override string ToString()
		{
			if (IsEmpty())
				return "None";

			StringBuilder sb = new StringBuilder();
			if ((m_Modifiers & Keys.Control) != 0)
				sb.Append("Ctrl+");
			if ((m_Modifiers & Keys.Shift) != 0)
				sb.Append("Shift+");
			if ((m_Modifiers & Keys.Alt) != 0)
				sb.Append("Alt+");
			sb.Append(m_Key);
			return sb.ToString();
		}

		/// <summary>
		/// The key and modifiers as a shortcut editor records them.
		/// </summary>
		internal Keys m_InternalKeyCode
		{
			get { return m_Key; }
			set { m_Key = value; }
		}

		internal Keys m_InternalModifiers
		{
			get { return m_Modifiers; }
			set { m_Modifiers = value; }
		}

		internal Keys m_Key;
		internal Keys m_Modifiers;
	}
}
