namespace Nevron.UI.WinForm.Controls
{
    using System;
    using System.Drawing;
	using System.ComponentModel;
	using System.Drawing.Design;

    using Nevron.UI;

	/// <summary>
	/// Base render info class.
	/// </summary>
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public abstract partial class NRenderInfo : NDisposableObject
	{
		#region Data Members	
		
		// General
		internal Color			m_Color;				// Fill Color
		/// <summary>
		/// True by default; the Draw property wraps it and raises change notifications.
		/// </summary>
		internal bool			drawEnabled;               // Style

		// Non-serializable members		
		[NonSerialized]
		internal Color			fallbackColor;		// Default Color
		/// <summary>
		/// Fallback values are supplied at run time, such as from a palette, and are not persisted.
		/// </summary>
		[NonSerialized]
		internal bool			defaultDraw;         // Default Style
		
		// Events - non-serializable
        private static object   s_Event_PropertyChanged;
        #endregion
	
		#region Constructors and Destructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public NRenderInfo()
		{
		}
        /// <summary>
        /// Static constructor.
        /// </summary>
        static NRenderInfo()
        {
            // A single shared key lets every instance store its handlers in its own Events list.
            s_Event_PropertyChanged = new object();
        }
        #endregion

        #region Public Events

        /// <summary>
        /// Occurs when a property changes.
        /// </summary>
        public event NPropertyChangedEventHandler PropertyChanged
        {
            add
            {
                this.Events.AddHandler(s_Event_PropertyChanged, value);
            }
            remove
            {
                this.Events.RemoveHandler(s_Event_PropertyChanged, value);
            }
        }
        #endregion

		#region Overrides
		/// <summary>
		/// Implementation of NObject.InitializeDefault.
		/// </summary>
		protected override void InitializeDefault()
		{
			// Call the base
			base.InitializeDefault();

			// General
			drawEnabled		= true;
			// Keep defaultDraw matching drawEnabled's default, or ShouldSerializeDraw will write
			// the default value.
			defaultDraw = true;
		    m_Color		= Color.Empty;		
		}

        /// <summary>
        /// Notifies changes in a property.
        /// </summary>
        /// <param name="propName"></param>
        protected virtual void NotifyPropertyChange(string propName)
        {
            // No handlers run while event firing is locked, and changes made then are not reported
            // later.
            if (this.LockEventFiring)
            {
                return;
            }

            NPropertyChangedEventHandler handler = this.Events[s_Event_PropertyChanged] as NPropertyChangedEventHandler;
            
            if (handler != null)
            {
                handler(this, new NPropertyChangedEventArgs(propName));
            }
        }
        #endregion

		#region Properties
		/// <summary>
		/// Gets the default colors for this render info.
		/// </summary>
		protected virtual Color DefaultColor
		{
			get
			{
				return Color.Empty;
			}
		}

		/// <summary>
		/// Gets or sets whether this render info should be drawn.
		/// </summary>
		[Description("Gets or sets a value whether this render info should be drawn.")]
		public bool Draw
		{
			get
			{
				return drawEnabled;
			}
			set
			{
				// Setting the same value raises no event, which avoids a needless layout in
				// listeners.
				if (drawEnabled == value)
				{
					return;
				}
				drawEnabled = value;
                this.NotifyPropertyChange("Draw");
			}
		}
		/// <summary>
		/// NOTE: If the color is empty, the default color is returned.
		/// </summary>
		[Editor(typeof(ColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Gets or sets the general color for the render info.")]
        public virtual Color Color
        {
            get
            {
                // Check for null color
                if (m_Color == Color.Empty)
                {
                    // An empty colour reads as the fallback, so the palette colour shows until a
                    // user sets one.
                    return fallbackColor; 
                }

                // And return it
                return m_Color;
            }
            
			set
            {
				// Setting Color.Empty clears the user colour and makes the getter return the
				// fallback again.
				if (m_Color == value)
				{
					return;
				}

				m_Color = value;
                this.NotifyPropertyChange("Color");
            }
        }
		#endregion

		#region Serialization
		/// <summary>
		/// Overridden to serialize the color of the render info.
		/// </summary>
		/// <returns>bool</returns>
		protected virtual bool ShouldSerializeColor()
		{
			// Only a user-set colour is saved; the fallback is never written.
			return (m_Color != Color.Empty);
		}
				
		/// <summary>
		/// Overridden to define when the Draw property should be serialized.
		/// </summary>
		/// <returns>returns true if the Draw property needs to be serialized, otherwise false.</returns>
		protected virtual bool ShouldSerializeDraw()
		{
			return drawEnabled != defaultDraw;
		}
		#endregion
	}
}
