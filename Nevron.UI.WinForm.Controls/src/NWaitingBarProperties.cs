/*
 * Holds a waiting bar's settings and raises PropertyChanged with the property's name whenever a
 * setter stores a value different from the current one. Assigning the current value again raises
 * nothing. Listeners live in an EventHandlerList under one static key, so no delegate field exists
 * per event. Dispose releases that list. The type converter lets a property grid expand the object
 * into its four settings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Represents the common NWaitingBar properties: the orientation, the timer interval, the
	/// position of the moving block and the step it moves by on each tick.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class NWaitingBarProperties : IDisposable
	{
		#region Construction and Destruction
		public NWaitingBarProperties()
		{
			m_Events = new EventHandlerList();

			this.m_Orientation = Orientation.Horizontal;
			// These defaults match the DefaultValue attributes (Horizontal, 100, 0, 5). A designer
			// uses those attributes to decide whether a value is serialized, so changing one means
			// changing the other.
			this.m_Interval = 100;
			this.m_Position = 0;
			this.m_Step = 5;
		}
		#endregion

		#region Properties
		[Category("Nevron.WaitingBarProperties")]
		[Description("Gets or sets the orientation of the NWaitingBar."), DefaultValue(Orientation.Horizontal)]
		public Orientation Orientation
		{
			get
			{
				return this.m_Orientation;
			}
			set
			{
				// The early return means re-assigning the same value never notifies listeners.
				if(this.m_Orientation == value)
					return;

				this.m_Orientation = value;
				this.OnPropertyChanged("Orientation");
			}
		}

		[Category("Nevron.WaitingBarProperties")]
		[Description("Gets or sets the time, in milliseconds, between two moves of the waiting block."), DefaultValue(100)]
		public int Interval
		{
			get
			{
				return this.m_Interval;
			}
			set
			{
				// A timer interval must be positive.
				if(value < 1)
					throw new ArgumentException("The minimum interval is 1.");
				// The range check comes before the equality check, so 0 or a negative value throws
				// and nothing is stored.
				if(this.m_Interval == value)
					return;

				this.m_Interval = value;
				this.OnPropertyChanged("Interval");
			}
		}

		[Category("Nevron.WaitingBarProperties")]
		[Description("Gets or sets the position of the waiting block along the bar."), DefaultValue(0)]
		public int Position
		{
			get
			{
				return this.m_Position;
			}
			set
			{
				// Position has no range check, so any int, negative included, is stored and
				// reported. NWaitingBarRenderer clips the block to the bar.
				if(this.m_Position == value)
					return;

				this.m_Position = value;
				this.OnPropertyChanged("Position");
			}
		}

		[Category("Nevron.WaitingBarProperties")]
		[Description("Gets or sets the distance the waiting block moves on each tick."), DefaultValue(5)]
		public int Step
		{
			get
			{
				return this.m_Step;
			}
			set
			{
				// Step is not checked either; zero or negative values are stored as given.
				if(this.m_Step == value)
					return;

				this.m_Step = value;
				this.OnPropertyChanged("Step");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				m_Events.AddHandler(EventPropertyChanged, value);
			}
			remove
			{
				m_Events.RemoveHandler(EventPropertyChanged, value);
			}
		}
		#endregion

		#region Methods
		public override string ToString()
		{
			return "WaitingBar Properties";
		}

		protected virtual void OnPropertyChanged(string propName)
		{
			// The list holds the combined delegate stored under EventPropertyChanged. It is null
			// when nobody is subscribed, and then nothing is raised.
			PropertyChangedEventHandler handler = m_Events[EventPropertyChanged] as PropertyChangedEventHandler;
			if(handler == null)
				return;

			handler(this, new PropertyChangedEventArgs(propName));
		}

		/// <summary>
		/// Drops the PropertyChanged listeners.
		/// </summary>
		public void Dispose()
		{
			m_Events.Dispose();
		}
		#endregion

		#region Fields
		/// <summary>
		/// These fields are internal, so code in the assembly can write them directly, which skips
		/// the Interval check and PropertyChanged.
		/// </summary>
		internal Orientation m_Orientation;
		internal int m_Interval;
		internal int m_Position;
		internal int m_Step;

		private EventHandlerList m_Events;
		/// <summary>
		/// One key object shared by every instance, used to store and find the handler in each
		/// instance's own list.
		/// </summary>
		private static readonly object EventPropertyChanged = new object();
		#endregion
	}
}
