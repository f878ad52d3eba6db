/*
 * Draws font entries in an owner-drawn list box, either as the font name, as the name in that
 * font, or as the name followed by a sample string in that font. Also builds an image-picker list
 * box with one row per image plus a leading "(None)" row. Holds a settings object that mirrors an
 * NListBox's options, pushes them to the list, and keeps its own copies so they can be serialized
 * without a list attached. Two event-argument classes carry a document with an event, one of them
 * cancelable.
 */
using System;

using System.ComponentModel;

using System.Drawing;
using System.Drawing.Text;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Class that represents NListBoxRenderer tweaked for rendering FontInfo objects as list items.
	/// </summary>
	public class NFontListBoxRenderer : NListBoxRenderer
	{
		///////////////////////////////////////////////////////////
		// Construction
		//
		public NFontListBoxRenderer(NListBox list): base(list)
		{
		}

		///////////////////////////////////////////////////////
		// Virtual Implementation
		//
		public override void DrawItem(Graphics g, NListBoxItem item)
		{
			// Nothing is drawn without an owning list or for an item with no width.
			if(m_List == null)
				return;

			if(item.ItemRect.Width <= 0)
				return;

			NFontListBoxItem fontItem = item as NFontListBoxItem;
			
			// Items that are not font items fall back to the base renderer's drawing.
			if(fontItem == null)
			{	base.DrawItem(g, item);
				return;
			}

			m_bUseColumnOnLeft = true;

			// Runs before any rectangle field is read below, so text, fill, focus and image
			// drawing all use rectangles computed for this item.
			UpdateRects(g, item);

			if(m_List.Enabled == false)
			{
				// A disabled list gets only the disabled look; hover, text, check mark and border
				// are skipped.
				DrawItemDisabled(g, item);
				return;
			}

			if(item.Hovered)
			{
				// A hovered item skips the left column and selection fill, and its text is drawn
				// in the hover begin color instead of the normal text color.
				FillHover(g, m_FillRect, 90);
				m_Brush.Color	= m_Palette.m_ColorTable.m_FillHoverBegin.Color;
			}
			else
			{
				// The left column is drawn only for non-hovered items and only when the list has
				// columnOnLeft set.
				if(m_List.columnOnLeft)
					DrawColumn(g, item);

				// Every non-hovered item gets its text rectangle filled with the selection color;
				// the brush is then switched to the text color used for text and focus rectangle.
				m_Brush.Color	= m_Palette.m_ColorTable.m_FillSelection.Color;
				
				//fill selection
				g.FillRectangle(m_Brush, m_TextRect);
				
				//Draw Text
				m_Brush.Color = m_Palette.m_ColorTable.m_TextColor.Color;
			}

				
			//~~ TEXT FORMATTING ~~
			m_TextRect.X		+= 5;
			// m_TextRect is shifted in place so DrawItemText reads the adjusted bounds; for X 20
			// and Width 100 the result is X 25 and Width 96, which moves the right edge from 120
			// to 121.
			m_TextRect.Width	-= 4;

			// The brush color at this point is the hover color or the text color, and the same
			// color is reused for the focus rectangle.
			DrawItemText(g, fontItem, m_Brush.Color);

			if(item.m_bFocused && m_List.showFocusRectEnabled)
				DrawFocusRect(g, m_FocusRect, m_Brush.Color);

			// When the font info has m_bUseSize set, the first image of the shared large style
			// bitmap list is drawn into m_ImageRect.
			if(fontItem.m_Info.m_bUseSize)
				g.DrawImage(NUIManager.s_BitmapStyleLarge.Images[0], m_ImageRect);

			//~~ CHECK MARK ~~
			if(m_List.checkBoxesEnabled)
				DrawCheckMark(g, item);

			//~~ BORDER ~~
			if(m_List.ShouldDrawItemRect(item) == false)
				return;

			// DrawRectangle with a one-pixel pen paints the right and bottom edges at X+Width and
			// Y+Height, so shrinking by one keeps the outline inside the item; width 100 at X 0
			// then draws columns 0 through 99.
			m_FillRect.Width	-= 1;
			m_FillRect.Height	-= 1;

			m_Pen.Color = m_Palette.m_ColorTable.m_FillBorderEndShadow.Color;
			
			g.DrawRectangle(m_Pen, m_FillRect);
		
			// The inner white highlight is skipped for the Office2007 blend style or when the
			// palette's border highlight value casts to zero.
			if(m_Palette.BlendStyle == BlendStyle.Office2007 ||
				(int)m_Palette.m_BorderHighlight == 0)
				return;
		
			m_Pen.Color = Color.White;
			// Shrinks by one pixel on every side, so the white outline sits just inside the shadow
			// outline; a 99-wide rectangle at X 0 becomes 97 wide at X 1.
			m_FillRect.Inflate(-1, -1);

			g.DrawRectangle(m_Pen, m_FillRect);
		}

		/// <summary>
		/// Left empty, so calls to DrawImage on this renderer draw nothing for any item.
		/// </summary>
		public override void DrawImage(Graphics g, NListBoxItem item)
		{
		}

		/// <summary>
		/// draws the item text
		/// </summary>
		internal void DrawItemText(Graphics g, NFontListBoxItem item, Color c)
		{
			// The sample rectangle starts SampleHeight pixels to the right of the text rectangle
			// but keeps its full width; with Left 25 and SampleHeight 20 the sample starts at 45.
			Rectangle rt = new Rectangle(
				m_TextRect.Left + item.SampleHeight, 
				m_TextRect.Top,
				m_TextRect.Width,
				m_TextRect.Height);

			// Only these three styles draw text; any other FontDisplayStyle value leaves the item
			// without text.
			switch(item.m_Style)
			{
				case FontDisplayStyle.Name:
				{
					NTextRenderer.DrawText(g, m_List.Font, m_TextRect, item.m_sText, c, 
						NListBoxRenderer.DrawTextFlags);
				}
				break;
				
				case FontDisplayStyle.NameInFont:
				{
					// A new font is created from the item's font info on each draw and disposed
					// right after the text is drawn.
					Font f = item.m_Info.CreateFont();
					NTextRenderer.DrawText(g, f, m_TextRect, item.m_sText, c, 
						NListBoxRenderer.DrawTextFlags);
					f.Dispose();
				}
				break;

				case FontDisplayStyle.NameAndSample:
				{
					// The name is drawn in the list's own font at m_TextRect, and the sample
					// string is then drawn in the item's font at the offset rectangle.
					NTextRenderer.DrawText(g, m_List.Font, m_TextRect, item.m_sText, c, 
						NListBoxRenderer.DrawTextFlags);
				
					Font f = item.m_Info.CreateFont();

					NTextRenderer.DrawText(g, f, rt, SampleText, c, 
						NListBoxRenderer.DrawTextFlags);
					
					f.Dispose();
				}
				break;
			}
		}
		///////////////////////////////////////////////////////////
		// Members
		//
		internal static string SampleText = "Sample Text";
	}

	/// <summary>
	/// NListBox with images for each item, provided from an INImageListProvider.
	/// </summary>
	[ToolboxItem(false)]
	public class NImageIndexListBox : NListBox
	{
		///////////////////////////////////////////////////////////
		// Construction
		//
		public NImageIndexListBox(INImageListProvider provider)
		{
			// The image list must be assigned before Populate, which reads its image count.
			assignedImageList = provider.ImageList;
			Populate();

			// The palette is copied only when the provider also implements INPaletteProvider.
			if(provider is INPaletteProvider)
				m_Renderer.m_Palette.Copy(((INPaletteProvider)provider).Palette);

			// Height is capped at 150; with item height 20, five images give six rows and 120
			// pixels, while ten images give eleven rows, 220 pixels, capped to 150.
			int height	= System.Math.Min(150, this.Items.Count * this.ItemHeight);
			this.Size	= new Size(100, height);
		}
		/// <summary>
		/// loads items from the image list
		/// </summary>
		internal void Populate()
		{
			int count	= assignedImageList.Images.Count;

			// The first row is "(None)", so list row i+1 shows image i.
			NListBoxItem item = new NListBoxItem("(None)");
			this.Items.Add(item);

			for (int index=0; index<count; index++)
			{	
				item = new NListBoxItem(index);
				item.ImageIndexValue = index;
				this.Items.Add(item);
			}
		}

		
		/// <summary>
		/// sets the selected index to the specified one
		/// </summary>
		/// <param name="index">index</param>
		internal void SelectAndScroll(int index)
		{
			// Only indexes 0 through Images.Count-1 are accepted; anything else leaves the
			// selection unchanged.
			if(index < 0 || index > assignedImageList.Images.Count - 1)
				return;

			this.SelectedIndex	= index;
			// Setting TopIndex to the same index scrolls the selected row to the top of the view.
			this.TopIndex		= index;
		}
	}
	
	/// <summary>
	/// Properties of NListBox.
	/// </summary>
	[Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
	public class NListBoxProperties : ISerializable, INImageListProvider
	{
		///////////////////////////////////////////////////////////
		// Construction
		//
		public NListBoxProperties()
		{
			// Starts from the default values so every field has a value even without a list.
			InitDefaultValues();
		}

		public NListBoxProperties(NListBox list):this()
		{	
			m_List = list;
			CopyValuesFromList(list);

		}

		/// <summary>
		/// gets the control ImageList
		/// </summary>
		[Browsable(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)]
		public ImageList ImageList
		{
			get
			{
				// Returns null when no list is attached; the setter below discards any assigned
				// value.
				if(m_List == null)
					return null;

				return m_List.assignedImageList;
			}

			set{
			}
		}

		/// <summary>
		/// copies the values of all fields from the specified object.
		/// </summary>
		/// <param name="props">NListBoxProperties to be copied.</param>
		public void Copy(NListBoxProperties props)
		{
			NUISystem.CopyFields(props, this);
			// Pushes the copied values to the attached list; UpdateList returns at once when
			// m_List is null.
			UpdateList(m_List, this);
		}

		///////////////////////////////////////////////////////////
		// Methods
		//
		/// <summary>
		/// updates the properties of the NListBox using the specified NListBoxProperties.
		/// </summary>
		/// <param name="list">NListBox to update.</param>
		/// <param name="props">NListBoxProperties to update from.</param>
		public static void UpdateList(NListBox list,NListBoxProperties props)
		{
			if(list == null)
				return;

			// Assignments are bracketed by BeginUpdate and EndUpdate; DefaultImageIndex is not
			// among the values applied here.
			list.BeginUpdate();

			list.CheckBoxes			= props.checkBoxesValue;
			list.CheckOnClick		= props.checkOnClickValue;
			list.ColumnOnLeft		= props.columnOnLeftValue;
			list.HorizontalScrollbar= props.horizontalScrollbarValue;
			list.MultiColumn		= props.multiColumnValue;				
			list.ScrollAlwaysVisible= props.scrollAlwaysVisibleValue;
			list.Sorted				= props.m_bSorted;
			
			list.ColumnWidth		= props.columnWidthValue;
			list.HorizontalExtent	= props.horizontalExtentValue;
			list.ItemHeight			= props.itemHeightValue;
			list.CheckStyle			= props.checkStyleValue;

			list.EndUpdate();
		}

		///////////////////////////////////////////////////////////
		// Implementation
		//
		internal void InitDefaultValues()
		{
			defaultImageIndexValue	= -1;
			checkStyleValue			= CheckStyle.Standard;
			checkBoxesValue			= false;
			checkOnClickValue		= false;
			columnOnLeftValue		= true;
			horizontalScrollbarValue	= false;
			multiColumnValue		= false;
			scrollAlwaysVisibleValue	= false;
			m_bSorted				= false;	

			columnWidthValue		= 0;
			horizontalExtentValue	= 0;
			// Matches the DefaultValue(20) attribute on ItemHeight.
			itemHeightValue			= 20;
		}

		/// <summary>
		/// Reads ten settings from the list; check style and default image index are left as they
		/// are.
		/// </summary>
		protected internal virtual void CopyValuesFromList(NListBox list)
		{
			if(list == null)
				return;
			
			checkBoxesValue			= list.CheckBoxes;
			checkOnClickValue		= list.CheckOnClick;
			columnOnLeftValue		= list.ColumnOnLeft;
			horizontalScrollbarValue	= list.HorizontalScrollbar;
			multiColumnValue		= list.MultiColumn;
			scrollAlwaysVisibleValue	= list.ScrollAlwaysVisible;
			m_bSorted				= list.Sorted;

			columnWidthValue		= list.ColumnWidth;
			horizontalExtentValue	= list.HorizontalExtent;
			itemHeightValue			= list.ItemHeight;
		}

		public override string ToString()
		{
			return "NListBox Properties";
		}
		///////////////////////////////////////////////////////////
		// Properties
		//
		
		[Category("Nevron.ListProperties")]
		[Description("Gets or sets the style of checkboxes (if such are specified).")]
        [DefaultValue(Nevron.UI.WinForm.Controls.CheckStyle.Standard)]
		public CheckStyle CheckStyle
		{
			get{	return checkStyleValue;	}
			set
			{
				// An unchanged value returns early; a new value is stored even with no list, and
				// the list repaints only when its checkboxes are shown.
				if(checkStyleValue == value)
					return;
				
				checkStyleValue = value;

				if(m_List == null)
					return;

				m_List.checkBoxStyle = value;
				
				if(m_List.checkBoxesEnabled == true)
					m_List.Invalidate(true);
			}
		}

		[DefaultValue(false)]
		[Description("Gets or sets a value indicating whether the NListBox will act as a CheckListBox.")]
		[Category("Nevron.ListProperties")]
		public bool CheckBoxes
		{
			// This getter and the following ones except Sorted's setter read or write m_List with
			// no null check, so they need an attached list.
			get{	return m_List.checkBoxesEnabled;	}	
			set
			{	
				m_List.CheckBoxes = value;
				checkBoxesValue = value;
			}
		}
		
		[Description("Gets or sets a value indicating whether an item checked state will change on a left mouse button click.")]
		[Category("Nevron.ListProperties")]
		[DefaultValue(false)]
		public bool CheckOnClick
		{
			get{ return m_List.checkOnClickEnabled;	}	
			set
            {	m_List.checkOnClickEnabled = value;
				checkOnClickValue = value;
			}
		}

		[Category("Nevron.ListProperties")]
		[Description("Gets or sets the height of an item in the NListBox.")]
		[DefaultValue(20)]
		public int ItemHeight
		{
			get{	return m_List.ItemHeight;	}	
			set
			{	m_List.ItemHeight = value;
				// Stores the value read back from the list, so the copy matches whatever height
				// the list actually accepted.
				itemHeightValue	  = m_List.ItemHeight;
			}
		}
		
		[DefaultValue(false)]
		[Category("Nevron.ListProperties")]
		[Description("Gets or sets a value indicating whether the NListBox supports multiple columns.")]
		public bool MultiColumn
		{
			get{	return m_List.MultiColumn;	}
			set
			{	m_List.MultiColumn = value;
				multiColumnValue = value;
			}
		}


		[Description("Gets or sets a value indicating whether a horizontal scrollbar is displayed in the NListBox control.")]
		[Category("Nevron.ListProperties")]
		[DefaultValue(false)]
		public bool HorizontalScrollbar
		{
			get{	return m_List.HorizontalScrollbar;	}	
			set
			{	
				m_List.HorizontalScrollbar = value;	
				horizontalScrollbarValue = value;	
			}
		}

		[DefaultValue(0)]
		[Category("Nevron.ListProperties")]
		[Description("Gets or sets the width by which the horizontal scrollbar of a NListBox can scroll.")]
		public int HorizontalExtent
		{
			get{	return m_List.HorizontalExtent;	}	
			set
			{	m_List.HorizontalExtent = value;
				horizontalExtentValue = value;	
			}
		}

		[Description("Gets or sets a value indicating whether the vertical scrollbar of a NListBox is shown at all times.")]
		[Category("Nevron.ListProperties")]
		[DefaultValue(false)]
		public bool ScrollAlwaysVisible
		{
			get{	return m_List.ScrollAlwaysVisible;	}	
			set
			{	m_List.ScrollAlwaysVisible = value;
				scrollAlwaysVisibleValue = value;	
			}
		}

		[Description("Gets or sets the width of the column in a multicolumn NListBox.")]
		[Category("Nevron.ListProperties")]
		[DefaultValue(0)]
		public int ColumnWidth
		{
			get{	return m_List.ColumnWidth;	}	
			set
			{	m_List.ColumnWidth = value;
				columnWidthValue = value;	
			}
		}
		
		[Description("Gets or sets a value whether the NListBox will have column on its left side for displaying images.")]
		[Category("Nevron.ListProperties")]
		[DefaultValue(true)]
		public bool ColumnOnLeft
		{
			get{	return m_List.columnOnLeft;	}	
			set
			{	m_List.columnOnLeft = value;
				columnOnLeftValue = value;
				// Repaints because the left column changes how every item is laid out.
				m_List.Invalidate(true);
			}
		}

		[Category("Nevron.ListProperties")]
		[Description("Gets or sets a value indicating whether the items in the listbox will be sorted alphabetically.")]
		[DefaultValue(false)]
		public bool Sorted
		{
			get{	return m_List.Sorted;	}	
			set
			{	
				// Compares with the list's current value, not m_bSorted, so an equal value leaves
				// m_bSorted as it was.
				if(m_List.Sorted == value)
					return;

				m_List.Sorted = value;		
				m_bSorted	  = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Object[] CheckedItems
		{
			// Read straight from the list and not kept in any field, so it is not serialized.
			get{	return m_List.CheckedItems;	}
		}

		[Editor(typeof(NImageIndexEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Gets or sets the default image index to be applied on the items(if their own is not specified)")]
		[DefaultValue(-1)]
		[Category("Nevron.ListProperties")]
		public int DefaultImageIndex
		{
			get
			{	
				return defaultImageIndexValue;	
			}

			set
			{
				// An unchanged value returns early; otherwise it is stored and, when a list is
				// attached, pushed to it and the list repainted.
				if(defaultImageIndexValue == value)
					return;

				defaultImageIndexValue = value;

				if(m_List == null)
					return;
				
				m_List.defaultImageIndex = value;
				m_List.Invalidate(true);
			}
		}
		///////////////////////////////////////////////////////////
		// Custom serialization of NListBoxProperties
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes all twelve stored values; the key names must match those read by the
			// deserialization constructor, and check style is written as an int.
			info.AddValue("columnOnLeft", columnOnLeftValue);
			info.AddValue("checkBoxes", checkBoxesValue);
			info.AddValue("checkStyle", (int)checkStyleValue);
			info.AddValue("defaultImageIndex", defaultImageIndexValue);
			info.AddValue("checkOnClick", checkOnClickValue);
			info.AddValue("multiColumn", multiColumnValue);
			info.AddValue("hScrollBar", horizontalScrollbarValue);
			info.AddValue("scrollAlwaysVisible", scrollAlwaysVisibleValue);
			info.AddValue("sorted", m_bSorted);
			info.AddValue("horzExtent", horizontalExtentValue);
			info.AddValue("itemHeight", itemHeightValue);
			info.AddValue("columnWidth", columnWidthValue);
		}

		/// <summary>
		/// Does not call InitDefaultValues and reads all twelve keys, so data lacking any key
		/// throws SerializationException; m_List stays null until assigned.
		/// </summary>
		protected NListBoxProperties(SerializationInfo info, StreamingContext context)
		{
			 checkStyleValue			= (CheckStyle)info.GetInt32("checkStyle");

			 checkBoxesValue			= info.GetBoolean("checkBoxes");
			 checkOnClickValue		= info.GetBoolean("checkOnClick");
			 columnOnLeftValue		= info.GetBoolean("columnOnLeft");
			 multiColumnValue			= info.GetBoolean("multiColumn");
			 horizontalScrollbarValue	= info.GetBoolean("hScrollBar");
			 scrollAlwaysVisibleValue	= info.GetBoolean("scrollAlwaysVisible");
			 m_bSorted				= info.GetBoolean("sorted");
			 defaultImageIndexValue	= info.GetInt32("defaultImageIndex");

			 horizontalExtentValue	= info.GetInt32("horzExtent");
			 itemHeightValue			= info.GetInt32("itemHeight");
			 columnWidthValue			= info.GetInt32("columnWidth");
		}
	
		///////////////////////////////////////////////////////////
		// Members
		//
		[NonSerialized]
		internal NListBox	m_List;
		/// <summary>
		/// These copies hold each setting independently of m_List, so they survive without a list
		/// and are what gets serialized.
		/// </summary>
		internal CheckStyle	checkStyleValue;
		internal bool		checkOnClickValue;
		internal bool		checkBoxesValue;
		internal int		itemHeightValue;
		internal int		defaultImageIndexValue;
		internal int		horizontalExtentValue;
		internal int		columnWidthValue;
		internal bool		horizontalScrollbarValue;
		internal bool		scrollAlwaysVisibleValue;
		internal bool		columnOnLeftValue;
		internal bool		multiColumnValue;
		internal bool		m_bSorted;
	}

	/// <summary>
	/// DocumentEventArgs.
	/// </summary>
	public class DocumentEventArgs : NEventArgs
	{
		///////////////////////////////////////////////////////////
		// Construction
		//
		public DocumentEventArgs(NUIDocument doc)
		{
			// Stores the document the event refers to; Document returns it unchanged.
			m_Document = doc;	
		}

		public NUIDocument Document
		{
			get{	return m_Document;	}
		}

		///////////////////////////////////////////////////////////
		// Members
		//
		internal NUIDocument m_Document;
	}

	/// <summary>
	/// DocumentCancelEventArgs.
	/// </summary>
	public class DocumentCancelEventArgs : NCancelEventArgs
	{
		public DocumentCancelEventArgs(NUIDocument doc)
		{
			// Same as DocumentEventArgs, but built on NCancelEventArgs so a handler can cancel the
			// operation.
			m_Document = doc;	
		}

		public NUIDocument Document
		{
			get{	return m_Document;	}
		}

		internal NUIDocument m_Document;
	}
}
