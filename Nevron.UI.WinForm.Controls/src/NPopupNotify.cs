/*
 * Wraps a popup notification window in a designable component: every public property reads or
 * writes state on the one NPopupNotifyWindow that the constructor creates, so the component keeps
 * no copy of its own. The predefined style picks a PopupStyleRenderer, which is installed as the
 * window's Layout and then initialized. Events are stored in the Component's EventHandlerList and
 * raised through the protected internal On* methods. The ShouldSerialize predicates tell the
 * designer which values differ from their defaults. A small designer adds a Preview verb that
 * calls Show.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.Dom;


namespace Nevron.UI.WinForm.Controls
{
	#region NPopupNotify Class
	/// <summary>
	/// Designer-facing facade over a popup window: it stores only the chosen style and a reference
	/// to the window, and forwards all other settings to that window.
	/// </summary>
	[ToolboxBitmap(typeof(NPopupNotify), "Resources.ToolboxBitmaps.NPopupNotify.bmp")]
	[Designer(typeof(PopupNotifyDesigner))]
	[DefaultEvent("Displayed")]
	[DefaultProperty("PredefinedStyle")]
	public class NPopupNotify : Component
	{
		// Private members
		//===================
		internal PredefinedPopupStyle	PopupStyle;
		/// <summary>
		/// The one window this component drives; it is created in InitializeDefault and disposed
		/// with the component, and it points back here through m_Container.
		/// </summary>
		[NonSerialized]
		internal NPopupNotifyWindow PopupWindow;
		/// <summary>
		/// Each object is a unique key into Component.Events, so each event's handlers are kept in
		/// their own slot of the shared EventHandlerList.
		/// </summary>
		private static readonly object DisplayedEventKey = new object();
		private static readonly object ClosedEventKey = new object();
		private static readonly object OptionsCommandClickEventKey = new object();
		private static readonly object CaptionButtonClickEventKey = new object();
		
		// Public constructor
		public NPopupNotify() : base()
		{
			// This virtual call runs before any derived constructor body, so an override here sees
			// derived fields that are still uninitialized.
			InitializeDefault();
		}
		#region Events
		/// <summary>
		/// Handlers are added to and removed from the EventHandlerList under DisplayedEventKey, and
		/// OnDisplayed looks them up under the same key.
		/// </summary>
		public event EventHandler Displayed
		{
			add
			{
				Events.AddHandler(DisplayedEventKey, value);
			}
			remove
			{
				Events.RemoveHandler(DisplayedEventKey, value);		
			}
		}
		public event EventHandler Closed
		{
			add
			{
				Events.AddHandler(ClosedEventKey, value);
			}
			remove
			{
				Events.RemoveHandler(ClosedEventKey, value);		
			}
		}
		public event NUIItemEventHandler CaptionButtonClick
		{
			add
			{
				Events.AddHandler(CaptionButtonClickEventKey, value);
			}
			remove
			{
				Events.RemoveHandler(CaptionButtonClickEventKey, value);		
			}
		}
		public event CommandEventHandler OptionsCommandClick
		{
			add
			{
				Events.AddHandler(OptionsCommandClickEventKey, value);
			}
			remove
			{
				Events.RemoveHandler(OptionsCommandClickEventKey, value);		
			}
		}
		#endregion
		
		#region Public methods
		/// <summary>
		/// Showing is left entirely to the window; the component adds no checks of its own, so it
		/// relies on PopupWindow having been set up by InitializeDefault.
		/// </summary>
		public virtual void Show()
		{
			PopupWindow.ShowPopup();
		}
		#endregion

		#region Overridables
		/// <summary>
		/// Starts with style None and a plain NPopupNotifyWindow, then sets the window's
		/// back-reference to this component.
		/// </summary>
		protected virtual void InitializeDefault()
		{
			this.PopupStyle			= PredefinedPopupStyle.None;

			// Initialize the popup client to the default client at start up
			this.PopupWindow		= new NPopupNotifyWindow();
			this.PopupWindow.m_Container	= this;
		}
		/// <summary>
		/// Reads the combined delegate stored under the key and invokes it only if at least one
		/// handler has been added, passing this component as the sender.
		/// </summary>
		protected internal virtual void OnDisplayed(EventArgs e)
		{
			EventHandler eventHandler = (EventHandler)(Events[DisplayedEventKey]);
			if(eventHandler != null)
				eventHandler(this, e);
		}
		/// <summary>
		/// Same lookup-and-invoke pattern as OnDisplayed, using the Closed key.
		/// </summary>
		protected internal virtual void OnClosed(EventArgs e)
		{
			EventHandler eventHandler = (EventHandler)(Events[ClosedEventKey]);
			if(eventHandler != null)
				eventHandler(this, e);
		}
		/// <summary>
		/// Sends the caption button's item arguments on to subscribers unchanged, with this
		/// component as the sender.
		/// </summary>
		protected internal virtual void OnCaptionButtonItemClick(NUIItemEventArgs e)
		{
			// raise the event
			NUIItemEventHandler eventHandler = (NUIItemEventHandler)(Events[CaptionButtonClickEventKey]);
			if(eventHandler != null)
			{
				eventHandler(this, e);
			}
		}
		/// <summary>
		/// Passes the clicked options command's arguments on to OptionsCommandClick subscribers, if
		/// any.
		/// </summary>
		protected internal virtual void OnOptionsMenuCommandClick(CommandEventArgs e)
		{
			CommandEventHandler eventHandler = (CommandEventHandler)(Events[OptionsCommandClickEventKey]);
			if(eventHandler != null)
			{
				eventHandler(this, e);
			}
		}

		/// <summary>
		/// Managed cleanup runs only when disposing is true and a window exists; base.Dispose
		/// always runs last.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.PopupWindow != null)
			{
				// The window's back-reference is cleared before the window is disposed, so the
				// disposed window no longer points at this component.
				this.PopupWindow.m_Container = null;
				this.PopupWindow.Dispose();
			}

			base.Dispose (disposing);
		}

		#endregion

		#region Internal methods
		/// <summary>
		/// Maps PopupStyle to a renderer bound to the current window; for example, Messenger yields
		/// a MessengerStyleRenderer. A style that no case lists leaves the result null.
		/// </summary>
		internal PopupStyleRenderer CreateRenderer()
		{
			PopupStyleRenderer popupType = null;
			switch(PopupStyle)
			{
				case PredefinedPopupStyle.None:
					popupType = new PopupStyleRenderer(PopupWindow);
					break;
				case PredefinedPopupStyle.Office2003:
					popupType = new Office2003StyleRenderer(PopupWindow);
					break;
				case PredefinedPopupStyle.Messenger:
					popupType = new MessengerStyleRenderer(PopupWindow);
					break;
				case PredefinedPopupStyle.Shaped:
					popupType = new ShapedStyleRenderer(PopupWindow);
					break;
			}
			return popupType;
		}
		/// <summary>
		/// Called whenever PredefinedStyle changes, so the window always carries a renderer that
		/// matches PopupStyle.
		/// </summary>
		internal void ApplyRenderer()
		{
			// Substitute the popup window client with the new one
			PopupStyleRenderer popupType	= this.CreateRenderer();
			// The renderer is installed as the window's Layout first, and its InitializeDefault
			// runs only afterwards.
			this.PopupWindow.Layout	= popupType;
			popupType.InitializeDefault();
		}
		#endregion

		#region Code Serialization
		// Predicates for the designer
		protected virtual bool ShouldSerializeOpacity()
		{
			// Each predicate returns true only when the value differs from its default, so the
			// designer writes out only changed settings; for Opacity the default is 255.
			return this.Opacity != 255;
		}
		protected virtual bool ShouldSerializeVisibleSpan()
		{
			// 5000 ms is the VisibleSpan default.
			return this.VisibleSpan != 5000;
		}
		protected virtual bool ShouldSerializeTopMost()
		{
			// Returning !value means these flags count true as their default, so they are
			// serialized only when the user turns them off.
			return !this.TopMost;
		}
		protected virtual bool ShouldSerializeAutoHide()
		{
			return !this.AutoHide;
		}
		protected virtual bool ShouldSerializeMoveable()
		{
			return !this.Moveable;
		}
		protected virtual bool ShouldSerializeCloseButton()
		{
			return !this.CloseButton;
		}
		protected virtual bool ShouldSerializeOptionsButton()
		{
			bool defaultValue = true;
			// Same rule as the other flags: OptionsButton is written only when it is not true.
			return this.OptionsButton != defaultValue;
		}
		protected virtual bool ShouldSerializePreserveLastBounds()
		{
			return !this.PreserveLastBounds;
		}
		protected virtual bool ShouldSerializeFullOpacityOnMouseOver()
		{
			return !this.FullOpacityOnMouseOver;
		}
		protected virtual bool ShouldSerializeVisibleOnMouseOver()
		{
			return !this.VisibleOnMouseOver;
		}
		protected virtual bool ShouldSerializeAnimation()
		{
			// Fade is the default animation.
			return this.Animation != PopupAnimation.Fade;
		}
		protected virtual bool ShouldSerializeFillInfo()
		{
			// Object-valued settings leave the decision to NUISystem.ShouldSerializeObject instead
			// of comparing against a fixed value.
			return NUISystem.ShouldSerializeObject(this.PopupWindow.FillInfo);
		}
		protected virtual bool ShouldSerializeCaptionFillInfo()
		{
			return NUISystem.ShouldSerializeObject(this.PopupWindow.CaptionFillInfo);
		}
		protected virtual bool ShouldSerializeStrokeInfo()
		{
			return NUISystem.ShouldSerializeObject(this.PopupWindow.StrokeInfo);
		}
		protected virtual bool ShouldSerializePalette()
		{
			return NUISystem.ShouldSerializeObject(this.PopupWindow.Palette);
		}
		protected virtual bool ShouldSerializeOptionsCommands()
		{
			return NUISystem.ShouldSerializeObject(this.PopupWindow.OptionsCommands);
		}
		protected virtual bool ShouldSerializeAnimationInterval()
		{
			// Both animation settings default to 20, which sits inside the clamped ranges their
			// setters enforce.
			return this.PopupWindow.AnimationInterval != 20;
		}
		protected virtual bool ShouldSerializeAnimationSteps()
		{
			return this.PopupWindow.AnimationSteps != 20;
		}
		protected virtual bool ShouldSerializeCaption()
		{
			return NUISystem.ShouldSerializeObject(this.Caption);
		}
		protected virtual bool ShouldSerializeContent()
		{
			return NUISystem.ShouldSerializeObject(this.Content);
		}
		protected virtual bool ShouldSerializeCloseButtonImageSet()
		{
			return NUISystem.ShouldSerializeObject(this.PopupWindow.OptionsImages);
		}
		protected virtual bool ShouldSerializeOptionsButtonImageSet()
		{
			return NUISystem.ShouldSerializeObject(this.PopupWindow.CloseImages);
		}
		protected virtual bool ShouldSerializeFont()
		{
			return this.Font != System.Windows.Forms.Control.DefaultFont;
		}
		protected virtual bool ShouldSerializePredefinedStyle()
		{
			// The style is written only when it is not None, which matches the value set in
			// InitializeDefault.
			return PopupStyle != PredefinedPopupStyle.None;
		}
		protected virtual bool ShouldSerializeShape()
		{
			// Shape counts as set only when a bitmap is assigned.
			return PopupWindow.CaptionBitmap != null;
		}
		protected virtual bool ShouldSerializeCaptionBounds()
		{
			// For the bounds properties, Rectangle.Empty means unset, so only non-empty rectangles
			// are serialized.
			return this.CaptionBounds != Rectangle.Empty;
		}
		protected virtual bool ShouldSerializeContentBounds()
		{
			return this.ContentBounds != Rectangle.Empty;
		}
		protected virtual bool ShouldSerializeMoveableBounds()
		{
			return this.MoveableBounds != Rectangle.Empty;
		}
		protected virtual bool ShouldSerializePreferredBounds()
		{
			return this.PopupWindow.AnchorBounds != Rectangle.Empty;
		}

		#endregion
		
		#region Public properties
		/// <summary>
		/// Opacity is held by the window; the setter clamps the value to the 0–255 range before
		/// storing it.
		/// </summary>
		[Description("Gets or sets the opacity of the popup. 0 is completely transparent and 255 is completely opaque.")]
		[Category("Appearance")]
		public int Opacity
		{
			get
			{
				return PopupWindow.Opacity;
		    }
			set
			{
				// These two lines clamp the value: 300 becomes 255, -5 becomes 0, and 128 is kept.
				value = Math.Max(0, value);
				value = Math.Min(255, value);

				// Check if the value is the same
				if (PopupWindow.Opacity == value)
				    return;

				// Reached only when the clamped value differs, so setting the same opacity again
				// never writes to the window.
				PopupWindow.Opacity = value;
			}
		}
		[Description("Gets or sets the time span (in milliseconds) during which the popup is visible.")]
		[Category("Behaviour")]
		public int VisibleSpan
		{
			get
			{
				return PopupWindow.DisplayDuration;
			}
			set
			{
				// The lower bound is 1 ms with no upper bound, so 0 or a negative value becomes 1.
				value = Math.Max(1, value);
				PopupWindow.DisplayDuration = value;
			}
		}
		[Category("Behaviour")]
		[Description("Gets or sets a value whether the Popup will be above any other windows (TopMost)")]
		public bool TopMost
		{
			get
			{
				// Each boolean behaviour property reads or writes a single bit in the window's
				// flags through GetFlag and SetFlag with one mask constant.
				return PopupWindow.GetFlag(NPopupNotifyWindow.TopMostMask);
			}
			set
			{
				PopupWindow.SetFlag(NPopupNotifyWindow.TopMostMask, value);
			}
		}
		[Category("Behaviour")]
		[Description("Gets or sets a value whether the Popup will automatically be hidden after the visible span expires.")]
		public bool AutoHide
		{
			get
			{
				return PopupWindow.GetFlag(NPopupNotifyWindow.AutoHideMask);
			}
			set
			{
				PopupWindow.SetFlag(NPopupNotifyWindow.AutoHideMask, value);
			}
		}
		[Category("Behaviour")]
		[Description("Gets or sets a value whether the Popup will be moveable (the user can drag it when click on the caption).")]
		public bool Moveable
		{
			get
			{
				return PopupWindow.GetFlag(NPopupNotifyWindow.CaptionHitTestMask);
			}
			set
			{
				PopupWindow.SetFlag(NPopupNotifyWindow.CaptionHitTestMask, value);
			}
		}
		[Category("Behaviour")]
		[Description("Gets or sets a value whether the Popup will display a \"Close\" button.")]
		public bool CloseButton
		{
			get
			{
				return PopupWindow.GetFlag(NPopupNotifyWindow.OptionsButtonVisibleMask);
			}
			set
			{
				PopupWindow.SetFlag(NPopupNotifyWindow.OptionsButtonVisibleMask, value);
			}
		}
		[Category("Behaviour")]
		[Description("Gets or sets a value whether the Popup will display an \"Options\" button.")]
		public bool OptionsButton
		{
			get
			{
				return PopupWindow.GetFlag(NPopupNotifyWindow.CloseButtonVisibleMask);
			}
			set
			{
				PopupWindow.SetFlag(NPopupNotifyWindow.CloseButtonVisibleMask, value);
			}
		}
		[Category("Behaviour")]
		[Description("Gets or sets a value whether the Popup will preserve the last applied bounds.")]
		public bool PreserveLastBounds
		{
			get
			{
				return PopupWindow.GetFlag(NPopupNotifyWindow.LockPositionMask);
			}
			set
			{
				PopupWindow.SetFlag(NPopupNotifyWindow.LockPositionMask, value);
			}
		}
		[Category("Behaviour")]
		[Description("Gets or sets a value whether the Popup will have a complete (255) opacity when the mouse hovers it.")]
		public bool FullOpacityOnMouseOver
		{
			get
			{
				return PopupWindow.GetFlag(NPopupNotifyWindow.FadeMask);
			}
			set
			{
				PopupWindow.SetFlag(NPopupNotifyWindow.FadeMask, value);
			}
		}
		[Category("Behaviour")]
		[Description("Gets or sets a value whether the Popup will remain visible while the mouse hovers it.")]
		public bool VisibleOnMouseOver
		{
			get
			{
				return PopupWindow.GetFlag(NPopupNotifyWindow.HideOnMouseLeaveMask);
			}
			set
			{
				PopupWindow.SetFlag(NPopupNotifyWindow.HideOnMouseLeaveMask, value);
			}
		}
		[Category("Animation")]
		[Description("Gets or sets the animation flags to be used when animating the popup.")]
		public PopupAnimation Animation
		{
			get
			{
				// Passed straight through to the window, with no validation.
				return PopupWindow.Animation;
			}
			set
			{
				PopupWindow.Animation = value;
			}
		}
		[Category("Appearance")]
		[Description("Gets the NFillInfo object which controls the filling of the popup.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NFillInfo FillInfo
		{
			// Returns the window's own fill object rather than a copy;
			// DesignerSerializationVisibility.Content makes the designer serialize its members
			// instead of replacing the whole object.
			get
			{
				return PopupWindow.FillInfo;
			}
		}
		[Category("Appearance")]
		[Description("Gets the NFillInfo object which controls the filling of the caption.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NFillInfo CaptionFillInfo
		{
			get
			{
				return PopupWindow.CaptionFillInfo;
			}
		}
		[Category("Appearance")]
		[Description("Gets the NStrokeInfo object which controls the border of the popup.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NStrokeInfo StrokeInfo
		{
			get
			{
				return PopupWindow.StrokeInfo;
			}
		}
		[Category("Appearance")]
		[Description("Gets the NPalette object used to render the popup.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NPalette Palette
		{
			get
			{
				// Exposes the window's palette field directly, so edits made through this property
				// change the window's palette.
				return PopupWindow.m_Palette;
			}
		}
		[Category("Behaviour")]
		[Description("Gets the collection of options commands.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NCommandCollection OptionsCommands
		{
			get
			{
				return PopupWindow.OptionsCommands;
			}
		}
		[Category("Animation")]
		[Description("Gets or sets the interval for the animation process.")]
		public int AnimationInterval
		{
			get
			{
				return PopupWindow.AnimationInterval;
			}
			set
			{
				// The interval is clamped to 1..1000, so 0 becomes 1 and 5000 becomes 1000.
				value = Math.Max(1, value);
				value = Math.Min(1000, value);
				PopupWindow.AnimationInterval = value;
			}
		}
		[Category("Animation")]
		[Description("Gets or sets the steps for the animation process.")]
		public int AnimationSteps
		{
			get
			{
				return PopupWindow.AnimationSteps;
			}
			set
			{
				// The step count is clamped to 1..100, so 150 becomes 100.
				value = Math.Max(1, value);
				value = Math.Min(100, value);
				PopupWindow.AnimationSteps = value;
			}
		}
		/// <summary>
		/// RefreshProperties.All makes the property grid reload every property after a change,
		/// because the new renderer can change other values.
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the predefined popup style. Note that changing this will substitute the current window instance.")]
		[RefreshProperties(RefreshProperties.All)]
		public PredefinedPopupStyle PredefinedStyle
		{
			get
			{
				return this.PopupStyle;
			}
			set
			{
				// Choosing the current style again is a no-op, so the window's bounds and renderer
				// are left untouched.
				if (this.PopupStyle == value)
					return;

				// Reset the size so that the window resets its initialized flag
				this.PopupStyle = value;
				// PopupStyle must be set before ApplyRenderer runs, because CreateRenderer reads
				// it to pick the renderer.
				PopupWindow.LockedBounds = Rectangle.Empty;

				// Substitute the popup window client with the new one
				this.ApplyRenderer();
			}
		}
		[Category("Appearance")]
		[Description("Gets or sets the image which determines the shape of the popup. Valid when the predefined popup style is PredefinedPopupStyle.Shaped. You must also specify the color which should be treated as transparent.")]
		public Bitmap Shape
		{
			get
			{
				return PopupWindow.CaptionBitmap;
			}
			set
			{
				// Reset the size so that the window resets its initialized flag
				PopupWindow.LockedBounds = Rectangle.Empty;
				// LockedBounds is cleared before the new bitmap is stored, the same order used by
				// ShapeTransparentColor and PreferredBounds.
				PopupWindow.CaptionBitmap = value;
			}
		}
		[Category("Appearance")]
		[Description("Gets or sets the color from the Shape image that should be treated as transparent. Valid when the predefined popup style is PredefinedPopupStyle.Shaped")]
		public Color ShapeTransparentColor
		{
			get
			{
				return PopupWindow.AccentColor;
			}
			set
			{
				// Reset the size so that the window resets its initialized flag
				PopupWindow.LockedBounds = Rectangle.Empty;
				PopupWindow.AccentColor = value;
			}
		}
		[Category("Behaviour")]
		[Description("Gets or sets the bounds of the component's Content item. Valid when the predefined popup style is PredefinedPopupStyle.Shaped")]
		public Rectangle ContentBounds
		{
			get
			{
				// Writes go straight to the window's field without clearing LockedBounds, unlike
				// Shape and PreferredBounds.
				return PopupWindow.m_ContentBounds;
			}
			set
			{
				PopupWindow.m_ContentBounds = value;
			}
		}
		[Category("Behaviour")]
		[Description("Gets or sets the bounds of the component's Content item. Valid when the predefined popup style is PredefinedPopupStyle.Shaped")]
		public Rectangle CaptionBounds
		{
			get
			{
				return PopupWindow.CachedBounds;
			}
			set
			{
				PopupWindow.CachedBounds = value;
			}
		}
		[Category("Behaviour")]
		[Description("Gets or sets the bounds which are treated as Moveable - the user may drag the window if click within them. Valid when the predefined popup style is PredefinedPopupStyle.Shaped.")]
		public Rectangle MoveableBounds
		{
			get
			{
				return PopupWindow.PendingBounds;
			}
			set
			{
				PopupWindow.PendingBounds = value;
			}
		}
		[Category("Appearance")]
		[Description("Gets the image set to be used by the Close button. Valid when the predefined popup style is PredefinedPopupStyle.Shaped.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NUIItemImageSet CloseButtonImageSet
		{
			get
			{
				return PopupWindow.OptionsImages;
			}
		}
		[Category("Appearance")]
		[Description("Gets the image set to be used by the Close button.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NUIItemImageSet OptionsButtonImageSet
		{
			get
			{
				return PopupWindow.CloseImages;
			}
		}
		[Category("Behaviour")]
		[Description("Gets or sets the preferred bounds where the popup should appear. Leave the Location empty to calculate the default location depending on the Windows taskbar.")]
		public Rectangle PreferredBounds
		{
			get
			{
				// Rectangle.Empty means no preferred bounds were given, which is also the value
				// ShouldSerializePreferredBounds treats as unset.
				return PopupWindow.AnchorBounds;
			}
			set
			{
				PopupWindow.LockedBounds = Rectangle.Empty;
				// Clearing LockedBounds first makes the window drop its stored bounds before the
				// new anchor bounds are stored.
				PopupWindow.AnchorBounds = value;
			}
		}
		[Description("Gets the NUIItem instance which represents the content of the popup.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Category("Appearance")]
		public NUIItem Content
		{
			get
			{
				// Returns the window's live content element, so the designer expands and edits it
				// in place.
				return PopupWindow.m_Element.m_ContentElement;
			}
		}
		[Category("Appearance")]
		[Description("Gets the NCaptionElement which represents the caption part of the popup.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public NCaptionElement Caption
		{
			get
			{
				return PopupWindow.m_Element.Caption;
			}
		}
		[Category("Appearance")]
		[Description("Gets or sets the Font for the popup window.")]
		public Font Font
		{
			get
			{
				return PopupWindow.Font;
			}
			set
			{
				PopupWindow.Font = value;
			}
		}

		#endregion
	}
	#endregion

	#region NPopupNotifyDesigner Class
	/// <summary>
	/// Design-time helper that adds a Preview verb, so the popup can be shown from the designer.
	/// </summary>
	internal class PopupNotifyDesigner : System.ComponentModel.Design.ComponentDesigner
	{
		internal NPopupNotify TargetPopup;
		
		#region Overrides
		public override void Initialize(IComponent component)
		{
			base.Initialize (component);

			// The as-cast leaves TargetPopup null for any component that is not an NPopupNotify,
			// and OnPreviewRequested checks for that case.
			this.TargetPopup = component as NPopupNotify;
		}
		public override DesignerVerbCollection Verbs
		{
			get
			{
				// A new collection holding the single Preview verb is built on every read of
				// Verbs.
				DesignerVerbCollection Rtn = new DesignerVerbCollection();
				
				DesignerVerb verbPreview	= new DesignerVerb("Preview", new EventHandler(this.OnPreviewRequested));
				Rtn.Add(verbPreview);
				
				return Rtn;
			}
		}
		#endregion

		#region DesignerHandlers
		private void OnPreviewRequested(object sender, EventArgs e)
		{
			// Without a target there is nothing to show, so the request is ignored.
			if (TargetPopup == null)
				return;
			
			TargetPopup.Show();
		}
		#endregion
	}
	#endregion
}
