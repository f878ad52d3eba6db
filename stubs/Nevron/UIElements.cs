// Stand-in for the outside Nevron.UI / Nevron.Utility element bases that a scroll-bar element
// derives from (the UI elements too, through NUIElement): an element with a size, a visual element
// that can be hidden, and a range element that takes requests to change its value (the deriving
// element applies them), with the arguments of such a request.
using System;
using Nevron.UI.WinForm.Controls;

namespace Nevron.UI
{
	public class NBoundableElement : NDisposableObject
	{
		public virtual int Width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}

		int m_Width;
	}

	public class NVisualElement : NBoundableElement
	{
		public virtual bool Visible
		{
			get { return m_Visible; }
			set { m_Visible = value; }
		}

		bool m_Visible = true;
	}

	public class NValueUpdateEventArgs : EventArgs
	{
		public NValueUpdateEventArgs(ValueUpdateCode code, int value)
		{
			m_Code = code;
			m_Value = value;
		}

		public ValueUpdateCode Code
		{
			get { return m_Code; }
		}

		public int Value
		{
			get { return m_Value; }
		}

		readonly ValueUpdateCode m_Code;
		readonly int m_Value;
	}
}

namespace Nevron.Utility
{
	public abstract class NRangeElement : Nevron.UI.NVisualElement
	{
		/// <summary>
		/// Asks the element to move its value as the arguments say; the element clamps and applies
		/// it with its own change handling.
		/// </summary>
		public abstract void RequestValueUpdate(Nevron.UI.NValueUpdateEventArgs args);
	}
}
