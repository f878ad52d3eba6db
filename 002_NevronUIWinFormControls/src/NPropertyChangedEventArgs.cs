using System;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Provides data for the PropertyChanged event of the render infos: the name of the changed
	/// property.
	/// </summary>
	public class NPropertyChangedEventArgs : EventArgs
	{
		public NPropertyChangedEventArgs(string propertyName)
		{
			m_PropertyName = propertyName;
		}

		public string PropertyName
		{
			get
			{
				return m_PropertyName;
			}
		}

		internal string m_PropertyName;
	}

	/// <summary>
	/// Represents a method that will handle a PropertyChanged event.
	/// </summary>
	public delegate void NPropertyChangedEventHandler(object sender, NPropertyChangedEventArgs e);
}
