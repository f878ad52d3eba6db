using System;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The saved state of a serializable object (INSerializable): SaveData reads the object into
	/// the data, LoadData writes it back, CreateObject makes a new object of the saved type.
	/// </summary>
	[Serializable]
	public abstract class NSerializationData
	{
		public virtual void SaveData()
		{
		}

		public virtual void LoadData()
		{
		}

		/// <summary>
		/// A new instance of the saved type, with its state loaded, or null when none was saved.
		/// </summary>
		public virtual object CreateObject()
		{
			if (m_Type == null)
				return null;

			object obj = Activator.CreateInstance(m_Type, true);
			LoadData();
			return obj;
		}

		internal Type m_Type;
	}
}
