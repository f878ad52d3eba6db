/*
 * A list box whose items carry Color values. The three populate methods rebuild the items from the
 * KnownColor enumeration: every color, only system colors, or only non-system colors. Each item
 * stores its Color as the tag and the color name as its text. The Color property reads the
 * selected item's tag, and setting it selects the first item whose tag matches. The renderer
 * created in CreateRendererCore fills a swatch with the tag color and outlines it in black, and
 * uses base image drawing for items whose tag is not a Color.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	//////////////////////////////////////////////////////////////////////
	/// NColorListBox
	/// 
	//////////////////////////////////////////////////////////////////////
	[ToolboxBitmap(typeof(NColorListBox), "Resources.ToolboxBitmaps.NColorListBox.bmp"),
	LicenseProvider(typeof(NLicenseProvider))
	]
	public class NColorListBox : NListBox
	{
		#region Constructors
		public NColorListBox()
		{
			
		}
		#endregion Constructors

		#region Public
		public void PopulateKnownColors()
		{
			// Clearing first makes repeated calls replace the list rather than append to it.
			this.Items.Clear();
			foreach(KnownColor kc in Enum.GetValues(typeof(KnownColor) ) ) 
			{
				Color color = Color.FromKnownColor(kc);
				// A Color is neither a string nor an item, so the constructor stores it as
				// TagObject.
				NListBoxItem item = new NListBoxItem(color);
				// Without an explicit text, Text would fall back to the Color's ToString.
				item.Text = color.Name;
				this.Items.Add(item);
			}
		}

		public void PopulateSystemColors()
		{
			this.Items.Clear();
			foreach(KnownColor kc in Enum.GetValues(typeof(KnownColor) ) ) 
			{
				Color color = Color.FromKnownColor(kc);
				// Only system colors are kept here; PopulateWebColors keeps the exact complement.
				if(!color.IsSystemColor)
					continue;
				NListBoxItem item = new NListBoxItem(color);
				item.Text = color.Name;
				this.Items.Add(item);
			}
		}

		public void PopulateWebColors()
		{
			this.Items.Clear();
			foreach(KnownColor kc in Enum.GetValues(typeof(KnownColor) ) ) 
			{
				Color color = Color.FromKnownColor(kc);
				if(color.IsSystemColor)
					continue;
				NListBoxItem item = new NListBoxItem(color);
				item.Text = color.Name;
				this.Items.Add(item);
			}
		}
		#endregion

		#region Functionality
		protected override NListBoxRenderer CreateRendererCore() 
		{
			return new NColorListBoxRenderer(this);
		}
		#endregion

		#region Properties
		[BrowsableAttribute(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Color Color
		{
			get
			{
				// Returns Color.Empty when nothing is selected or when the selected item's tag is
				// not a Color.
				NListBoxItem item = this.SelectedItem as NListBoxItem;
				if(item == null)
					return Color.Empty;
				if(!(item.TagObject is Color) )
					return Color.Empty;
				return (Color)item.TagObject;
			}
			set
			{
				// A linear scan selects the first item whose tag matches. If no item matches, the
				// current selection is left unchanged.
				for(int i=0; i<this.Items.Count; i++) 
				{
					NListBoxItem item = this.Items[i];
					if(! (item.TagObject is Color) )
						continue;
					Color colorItem = (Color)item.TagObject;

					if(NColorHelper.AreEqual(colorItem, value, false) )
					{
						this.SelectedIndex = i;
						return;
					}
				}
			}
		}
		#endregion Properties
	}

	//////////////////////////////////////////////////////////////////////
	/// NColorListBoxRenderer
	/// 
	//////////////////////////////////////////////////////////////////////
	internal class NColorListBoxRenderer : NListBoxRenderer
	{
		#region Constructors
		public NColorListBoxRenderer(NListBox list) : base(list)
		{

		}
		#endregion

		#region Functionality
		public override void DrawImage(System.Drawing.Graphics g, NListBoxItem item) 
		{
			if(!(item.TagObject is Color))
			{
				base.DrawImage(g, item);
				return;
			}
			Color color = (Color)item.TagObject;

			// The shared brush is recolored for each item before filling the swatch.
			m_Brush.Color = color;
			g.FillRectangle( m_Brush, this.SwatchRect);

			// SwatchRect returns m_ImageRect by reference, so this shrinks the renderer's own
			// field. The one-pixel reduction keeps the outline, which DrawRectangle draws one
			// pixel wider and taller, on the filled area.
			this.SwatchRect.Width -= 1;
			this.SwatchRect.Height -= 1;
			m_Pen.Color = Color.Black;
			g.DrawRectangle(m_Pen, this.SwatchRect);
		}

		/// <summary>
		/// Empty, so no column content is drawn for color items.
		/// </summary>
		public override void DrawColumn(System.Drawing.Graphics g, NListBoxItem item) 
		{
		}
		#endregion Functionality
		
		#region Fields
		/// <summary>
		/// The ref return lets callers write directly into the renderer's m_ImageRect.
		/// </summary>
		internal ref Rectangle SwatchRect { get { return ref m_ImageRect; } }
		#endregion
	}
}
