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

		/// <summary>
		/// The number of the property where the sender has one (0 otherwise).
		/// </summary>
		public int PropId;

		internal string m_PropertyName;
	}

	/// <summary>
	/// Represents a method that will handle a PropertyChanged event.
	/// </summary>
	public delegate void NPropertyChangedEventHandler(object sender, NPropertyChangedEventArgs e);
}
