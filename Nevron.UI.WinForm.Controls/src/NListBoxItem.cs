/*
 * An NListBox item holding text, an image index, a checked flag, an optional height and image
 * size, and runtime state set by the owning list. The object constructor either copies another
 * item's image index, text and checked flag, or wraps any other object as its tag, using it as the
 * text when it is a string. Text falls back from the explicit text to the tag's ToString and then
 * to a fixed default. Setters that change appearance invalidate the owning list when m_List is
 * set. The tag, owner and runtime fields are NonSerialized.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	//////////////////////////////////////////////////////////////////////
	/// NListBoxItem
	/// 
	//////////////////////////////////////////////////////////////////////
	[Serializable]
	public class NListBoxItem : INImageListProvider, ICloneable
	{
		#region Constructors
		/// <summary>
		/// Chaining to this() runs Init before anything else.
		/// </summary>
		public NListBoxItem(object o) : this()
		{
			if(!(o is NListBoxItem))
			{
				if(o is string)
					this.m_sText			= (string)o;
				this.TagObject				= o;
				return;
			}
			// Only the image index, text and checked flag are copied; the tag, height and image
			// size keep Init's values.
			NListBoxItem item	= (NListBoxItem)o;
			this.ImageIndexValue		= item.ImageIndexValue;
			this.m_sText		= item.m_sText;
			this.CheckedValue		= item.CheckedValue;
		}
		public NListBoxItem()
		{
			this.Init();
		}

		public NListBoxItem( int imageIndex, string text) : this()
		{
			this.ImageIndexValue		= imageIndex;
			this.m_sText		= text;
		}

		public NListBoxItem( int imageIndex, string text, bool check) : this()
		{
			this.ImageIndexValue	= imageIndex;
			this.m_sText		= text;
			this.CheckedValue		= check;
		}

		public NListBoxItem( int height, int imageIndex, string text, bool check ) : this()
		{
			this.HeightValue		= height;
			this.ImageIndexValue		= imageIndex;
			this.m_sText		= text;
			this.CheckedValue	= check;
		}
		#endregion Constructors

		#region Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public ImageList ImageList
		{
			// The image list comes from the owning list; the setter ignores its value.
			get
			{
				if(this.m_List == null)
					return null;
				return this.m_List.assignedImageList;
			}
			set
			{}
		}
		#endregion

		#region Functionality
		/// <summary>
		/// Uses the copy constructor, so the clone carries the same subset of fields.
		/// </summary>
		public object Clone()
		{
			return new NListBoxItem(this);
		}

		protected internal virtual void Init()
		{
			//initialise by default
			this.HeightValue		= 0;
			this.ImageIndexValue		= -1;
			this.m_bFocused		= false;
			this.Hovered	= false;
			this.ImageSizeValue	= Size.Empty;
		}

		protected internal virtual void Paint(Graphics g)
		{
		
		}

		protected internal virtual void Measure(MeasureItemEventArgs e)
		{
			if(this.m_List == null)
				return;
			// A height of 0 uses the list's ItemHeight, while a nonzero HeightValue such as 30
			// gives 30. Without an owning list the event's height is left unchanged.
			e.ItemHeight	= this.HeightValue != 0 ? 
												this.HeightValue : 
												this.m_List.ItemHeight;
		}

		public override string ToString()
		{
			// The list displays items by their Text.
			return this.Text;
		}
		#endregion Functionality

		#region Properties
		[Description("Gets or sets the object that is accosiated with this item."),
		DefaultValue(null),
		Browsable(false)
		]
		public object Tag
		{
			get
			{
				return this.TagObject;
			}
			set
			{
				this.TagObject = value;
			}
		}

		[Category("Nevron.ListBoxItem"), 
		DefaultValue("NlistBoxItem"), 
		Description("Gets or sets the text that is accosiated with this item.")
		]
		public string Text
		{
			get
			{
				// An explicit text wins, then the tag's ToString, then the fixed default.
				if(this.m_sText != null)
					return this.m_sText;
				if(this.TagObject != null)
					return this.TagObject.ToString();
				return "NlistBoxItem";
			}
			set
			{
				this.m_sText = value;
			}
		}

		[Category("Nevron.ListBoxItem"), 
		DefaultValue(-1), 
		Description("Gets or sets the image index that is accosiated with this item."),
		Editor(typeof(NImageIndexEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public int ImageIndex
		{
			get
			{
				return this.ImageIndexValue;
			}
			set
			{
				this.ImageIndexValue = value;
				// Invalidates the whole list, unlike Checked and ImageSize, which invalidate only
				// ItemRect.
				if(this.m_List != null)
					this.m_List.Invalidate(true);
			}
		}

		[Category("Nevron.ListBoxItem"), 
		DefaultValue(false), 
		Description("Gets or sets a value whether the item is checked.")
		]
		public bool Checked
		{
			get
			{
				return this.CheckedValue;
			}
			set
			{
				this.CheckedValue = value;
				if(this.m_List != null)
					this.m_List.Invalidate(this.ItemRect);
			}
		}

		[Category("Nevron.ListBoxItem"), 
		Description("Gets or sets the size into which to draw item image. By default if no size is specified the one from the parent listbox is used.")
		]
		public Size ImageSize
		{
			get
			{
				return this.ImageSizeValue;
			}
			set
			{
				// The equality check runs before clamping, and each dimension is raised to at
				// least 4: (2, 10) is stored as (4, 10).
				if(this.ImageSizeValue == value)
					return;
				value.Width				= Math.Max(4, value.Width);
				value.Height			= Math.Max(4, value.Height);
				this.ImageSizeValue	= value;
				if(this.m_List != null)
					this.m_List.Invalidate(this.ItemRect);
			}
		}

		[NObfuscatorVisible(false)]
		private bool ShouldSerializeImageSize()
		{
			// The designer serializes ImageSize only when it differs from Size.Empty.
			return this.ImageSizeValue != Size.Empty;
		}

		[Browsable(false)]
		public bool Focused
		{
			get
			{
				return this.m_bFocused;
			}
		}

		[Browsable(false)]
		public NListBox ListBox
		{
			get
			{
				return this.m_List;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		Browsable(false)]
		public int Index
		{
			get
			{
				if(this.m_List == null)
					return -1;
				// IndexOf searches linearly; a detached item gives -1.
				return this.m_List.Items.IndexOf(this);
			}
		}

		[Category("Nevron.ListBoxItem"), 
		DefaultValue(0), 
		Description("Gets or sets the height of the item. If 0 height is ItemHeight value of the parent list box.")
		]
		public int Height
		{
			get
			{
				return this.HeightValue;
			}
			set
			{
				// Negative values throw; 0 means the list's ItemHeight is used.
				if(value < 0)
					throw new ArgumentException("Height cannot be negative.");
				this.HeightValue = value;
				if(this.m_List != null)
					this.m_List.Invalidate(true);
			}
		}
		#endregion

		#region Fields
		[NonSerialized]
		internal object TagObject;

		/// <summary>
		/// The owning list, or null when the item is not in one; every invalidation goes through
		/// it.
		/// </summary>
		[NonSerialized]
		internal NListBox m_List;

		//runtime state, not serialized
		[NonSerialized]
		internal Rectangle	ItemRect;
		/// <summary>
		/// Hovered drives hover highlighting in the renderers.
		/// </summary>
		[NonSerialized]
		internal bool	Hovered;
		[NonSerialized]
		internal bool	m_bFocused;
		[NonSerialized]
		internal bool	HasPendingPaint;

		//surface
		internal int	ImageIndexValue;
		internal int	HeightValue;
		internal string	m_sText;
		internal bool	CheckedValue;
		internal Size	ImageSizeValue;
		#endregion Fields
	}
}
