/*
 * A sorted list box filled with font entries by NFontHelper.PopulateList. PopulateList receives
 * the display style, font and current item height, and reports back a needed item height and a
 * width. Initialize runs at construction and whenever DisplayStyle changes. The item height only
 * ever grows to the reported value, and PrefferedWidth exposes the computed width. The generated
 * items are not serialized.
 */
namespace Nevron.UI.WinForm.Controls
{
	using System;
	using System.ComponentModel;
	using Nevron.UI;

	//////////////////////////////////////////////////////////////////////
	/// NFontListBox
	/// 
	//////////////////////////////////////////////////////////////////////
	[LicenseProvider(typeof(NLicenseProvider))]
	public class NFontListBox : NListBox
	{
		#region Constructors
		public NFontListBox() : base()
		{
			// Set before Initialize, which passes it to PopulateList.
			this.DisplayStyleValue		= FontDisplayStyle.NameAndSample;
			this.Sorted		= true;
			this.Initialize();
		}
		#endregion

		#region Functinality
		protected override NListBoxRenderer CreateRendererCore() 
		{
			return new NFontListBoxRenderer(this);
		}

		public virtual void Initialize()
		{
			int originalItemHeight;
			// BeginUpdate and EndUpdate suspend repainting while the list is filled.
			this.BeginUpdate();
			NFontHelper.PopulateList(this.Items, this.DisplayStyleValue, this.Font, this.ItemHeight, out originalItemHeight, out this.ComputedWidth);
			// The height only grows: with ItemHeight 16 and a reported 20 it becomes 20, while a
			// reported 12 keeps 16.
			this.ItemHeight = Math.Max(this.ItemHeight, originalItemHeight);
			this.EndUpdate();
		}	
		#endregion

		#region Properties
		public FontDisplayStyle DisplayStyle
		{
			get
			{
				return this.DisplayStyleValue;
			}
			set
			{
				// Setting the same style does not repopulate.
				if(this.DisplayStyleValue == value)
					return;
				this.DisplayStyleValue = value;
				this.Initialize();
				this.Invalidate(true);
			}
		}

		public int PrefferedWidth
		{
			get
			{
				return this.ComputedWidth;
			}
		}
		#endregion Properties
		
		#region Fields
		internal FontDisplayStyle DisplayStyleValue;
		internal int	ComputedWidth;

		/// <summary>
		/// Returning false keeps the designer from persisting the generated font items.
		/// </summary>
		protected override bool ShouldSerializeItems()
		{
			return false;
		}
		#endregion Fields
	}
}
