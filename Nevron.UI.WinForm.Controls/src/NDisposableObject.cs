using System;
using System.ComponentModel;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Base of the settings objects: sets its defaults on construction (InitializeDefault), keeps
	/// the handlers of its events in an EventHandlerList and releases its resources once
	/// (PerformDispose).
	/// </summary>
	public abstract class NDisposableObject : IDisposable
	{
		#region Constructors

		protected NDisposableObject()
		{
			this.InitializeDefault();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The handlers of this object's events.
		/// </summary>
		protected EventHandlerList Events
		{
			get
			{
				if (m_Events == null)
					m_Events = new EventHandlerList();
				return m_Events;
			}
		}

		/// <summary>
		/// While true, the object raises no events.
		/// </summary>
		[Browsable(false)]
		public bool LockEventFiring
		{
			get
			{
				return m_bLockEventFiring;
			}
			set
			{
				m_bLockEventFiring = value;
			}
		}

		#endregion

		#region Methods

		public void Dispose()
		{
			if (m_bDisposed)
				return;

			m_bDisposed = true;
			this.PerformDispose();
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Sets the default values; called by the constructor.
		/// </summary>
		protected virtual void InitializeDefault()
		{
		}

		/// <summary>
		/// Releases the resources of the object; called once, by Dispose.
		/// </summary>
		protected virtual void PerformDispose()
		{
			if (m_Events != null)
				m_Events.Dispose();
		}

		#endregion

		#region Fields

		[NonSerialized]
		internal EventHandlerList m_Events;
		internal bool m_bLockEventFiring;
		internal bool m_bDisposed;

		#endregion
	}
}
