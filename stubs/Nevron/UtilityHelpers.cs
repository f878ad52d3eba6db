// Stand-in for the outside Nevron.Utility library's small helpers: key classification, string
// formatting and the filter that picks items out of a collection.
using System.Text;
using System.Windows.Forms;

namespace Nevron.Utility
{
	public static class NKeyHelper
	{
		/// <summary>
		/// True for the Shift, Control and Alt keys (either side).
		/// </summary>
		public static bool IsModifier(Keys key)
		{
			switch (key)
			{
				case Keys.ShiftKey:
				case Keys.LShiftKey:
				case Keys.RShiftKey:
				case Keys.ControlKey:
				case Keys.LControlKey:
				case Keys.RControlKey:
				case Keys.Menu:
				case Keys.LMenu:
				case Keys.RMenu:
					return true;
				default:
					return false;
			}
		}
	}

	public static class NStringHelper
	{
		/// <summary>
		/// "NoBlend" gives "No Blend": a space before every upper-case letter that follows a
		/// lower-case one.
		/// </summary>
		public static string InsertSpacesBeforeUppers(string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;

			StringBuilder sb = new StringBuilder(text.Length + 8);
			for (int i = 0; i < text.Length; i++)
			{
				if (i > 0 && char.IsUpper(text[i]) && char.IsLower(text[i - 1]))
					sb.Append(' ');
				sb.Append(text[i]);
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// Decides which items a collection's Filter returns.
	/// </summary>
	public abstract class NFilter
	{
		public abstract bool Filter(object o);
	}
}
