/*
 * Defines the NGroupBoxEx header item and a converter that limits which of its properties a
 * property grid shows. GroupBoxExItem defaults to padding 4 and persists padding only when it
 * differs from that. BrowsablePropertyConverter filters the instance's properties against a fixed
 * name list.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Nevron.UI;
using Nevron.GraphicsCore;

namespace Nevron.UI.WinForm.Controls
{
	#region GroupBoxExItem

	[TypeConverter(typeof(BrowsablePropertyConverter))]
	class GroupBoxExItem : NUIItem
	{	
		#region Internal Constructors

		internal GroupBoxExItem()
		{
		}  

		#endregion

		#region Overrides

		protected override bool ShouldSerializeItemStyle()
		{
			return false;
		}
		protected override bool ShouldSerializePadding()
		{
			// This matches the default set in InitializeDefault, so a padding of 4 is not written
			// to designer code.
			return this.Padding.All != 4;
		}
		protected override void InitializeDefault()
		{
			base.InitializeDefault ();
			this.Padding.All = 4;
			this.Text         = "NGroupBoxEx";
		}	

		#endregion
	};

	#endregion

	#region Type Converter

	class BrowsablePropertyConverter : ExpandableObjectConverter
	{
		#region ExpandableObjectConverter

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			if (context == null)
				return false;
			else
				return true;
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
		{
			// Properties are read from the type of context.Instance, not from value.
			object obj_value = context.Instance;

			PropertyDescriptorCollection items = TypeDescriptor.GetProperties(obj_value.GetType(), attributes);

			if (context == null)
				return items;

			PropertyDescriptor[] array = new PropertyDescriptor[0];
			PropertyDescriptorCollection result = new PropertyDescriptorCollection(array);
			int nCount  = items.Count;
			for (int i = 0; i < nCount; i++)
			{
				PropertyDescriptor pd = items[i];
				if (!IsBrowsable(pd))
					continue;
				result.Add(pd);
			}

			return result;
		}

		#endregion

		#region Implementation

		internal bool IsBrowsable(PropertyDescriptor pd)
		{
			int nCount = BrowsableProperties.Length;
			// Both names are lowercased before comparing, so a descriptor named "IMAGESIZE"
			// becomes "imagesize" and matches "ImageSize".
			System.String pdName = pd.Name.ToLower();
			for (int i = 0; i < nCount; i++)
			{
				System.String allowed = BrowsableProperties[i].ToLower();
				if (allowed == pdName)
					return true;
			}		
			return false;
		}

		#endregion

		/// <summary>
		/// Only these names survive GetProperties. Text, for example, is set in InitializeDefault
		/// but filtered out here.
		/// </summary>
		internal static String[] BrowsableProperties = new String[] {"Image", "Padding", "ImageSize", "Font"};
	};

	#endregion
}
