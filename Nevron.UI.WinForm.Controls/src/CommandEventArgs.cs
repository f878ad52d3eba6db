using System;
using System.ComponentModel;
using System.Drawing;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Arguments of a command's events (select, popup, deselect, click). The event goes from the
	/// command's own handlers on to its parent and manager until lIl1lllIl is set.
	/// </summary>
	public class CommandEventArgs : EventArgs
	{
		public CommandEventArgs(NCommand command)
		{
			m_Command = command;
		}

		public NCommand Command
		{
			get { return m_Command; }
		}

		internal NCommand l1ll1Il1ll
		{
			get { return m_Command; }
		}

		internal NCommand m_Command;
		internal bool lIl1lllIl;
	}

	/// <summary>
	/// Arguments of a command's Paint event: the command draws itself with Graphics.
	/// </summary>
	public class DrawCommandEventArgs : EventArgs
	{
		public DrawCommandEventArgs(NCommand command, Graphics graphics)
		{
			m_Command = command;
			m_Graphics = graphics;
		}

		public NCommand Command
		{
			get { return m_Command; }
		}

		public Graphics Graphics
		{
			get { return m_Graphics; }
		}

		internal NCommand m_Command;
		internal Graphics m_Graphics;
	}

	/// <summary>
	/// Arguments of a command's Measure event; the parent reuses one instance for all its
	/// commands and reads back the measured sizes.
	/// </summary>
	public class MeasureCommandEventArgs : EventArgs
	{
		public MeasureCommandEventArgs(NCommand command, Graphics graphics)
		{
			m_Command = command;
			m_Graphics = graphics;
		}

		public NCommand Command
		{
			get { return m_Command; }
		}

		public Graphics Graphics
		{
			get { return m_Graphics; }
		}

		internal NCommand m_Command;
		internal Graphics m_Graphics;
		internal Size m_Size;
		internal Size m_TextSize;
		internal Size m_ContentSize;
	}

	public delegate void MeasureCommandEventHandler(object sender, MeasureCommandEventArgs e);

	/// <summary>
	/// Arguments of the QueryUIState event: the handler sets the command's state in UIState.
	/// </summary>
	public class QueryCommandUIStateEventArgs : EventArgs
	{
		public QueryCommandUIStateEventArgs(NCommand command, NCommandUIState state)
		{
			m_Command = command;
			m_UIState = state;
		}

		public NCommand Command
		{
			get { return m_Command; }
		}

		public NCommandUIState UIState
		{
			get { return m_UIState; }
			set { m_UIState = value; }
		}

		internal NCommand m_Command;
		internal NCommandUIState m_UIState;
	}

	public delegate void QueryCommandUIStateEventHandler(object sender, QueryCommandUIStateEventArgs e);

	/// <summary>
	/// Arguments of the event raised before a command property changes; setting Cancel keeps the
	/// old value.
	/// </summary>
	public class CommandPropertyChangingEventArgs : CancelEventArgs
	{
		public CommandPropertyChangingEventArgs(string propertyName, object newValue, NCommand command)
		{
			m_PropertyName = propertyName;
			m_NewValue = newValue;
			m_Command = command;
		}

		public string PropertyName
		{
			get { return m_PropertyName; }
		}

		public object NewValue
		{
			get { return m_NewValue; }
		}

		public NCommand Command
		{
			get { return m_Command; }
		}

		internal string m_PropertyName;
		internal object m_NewValue;
		internal NCommand m_Command;
	}

	/// <summary>
	/// Arguments of the event raised after a command property changed, with the old value.
	/// </summary>
	public class CommandPropertyChangedEventArgs : EventArgs
	{
		public CommandPropertyChangedEventArgs(string propertyName, object oldValue, NCommand command)
		{
			m_PropertyName = propertyName;
			m_OldValue = oldValue;
			m_Command = command;
		}

		public string PropertyName
		{
			get { return m_PropertyName; }
		}

		public object OldValue
		{
			get { return m_OldValue; }
		}

		public NCommand Command
		{
			get { return m_Command; }
		}

		internal string m_PropertyName;
		internal object m_OldValue;
		internal NCommand m_Command;
	}
}
