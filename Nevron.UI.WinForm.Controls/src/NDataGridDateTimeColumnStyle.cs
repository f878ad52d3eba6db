using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Specialized column style that allows you to map a DateTime column 
	/// to a datetimepicker control.
	/// </summary>
	[ToolboxItem(false)]
	public class NDataGridDateTimeColumnStyle : NDataGridTextControlColumnStyleBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="format">DataGridDateTimeFormat format.</param>
		/// <param name="customFormat">Custom format string.</param>
		/// <param name="ci">CultureInfo object.</param>
		public NDataGridDateTimeColumnStyle(DataGridDateTimeFormat format, string customFormat, CultureInfo ci)
		{
			// The culture is set before any format string so the grid formats and parses cell text
			// with it.
			base.FormatInfo = ci;
			
			// These defaults stand for CustomDateTime and any unlisted value: a long date picker
			// with no custom pattern and no spin buttons.
			DateTimePickerFormat dateTimePickerFormat = DateTimePickerFormat.Long;
			string customDateTimePickerFormat = "";
			bool showUpDown = false;
			
			switch (format)
			{
				// The custom string only affects grid text; the picker keeps the long format, so
				// editing shows the date only.
				case DataGridDateTimeFormat.CustomDateTime:
					base.Format = customFormat;
					break;

				case DataGridDateTimeFormat.Date:					
					base.Format = "d";
					dateTimePickerFormat = DateTimePickerFormat.Short;
					break;
				
				case DataGridDateTimeFormat.LongDate:
					base.Format = "D";
					dateTimePickerFormat = DateTimePickerFormat.Long;
					break;
				
				case DataGridDateTimeFormat.Time:
					base.Format = "T";
					// This custom pattern has no effect while the picker format is Time, since a
					// picker uses CustomFormat only in Custom mode.
					customDateTimePickerFormat = "HH-mm-ss";
					dateTimePickerFormat = DateTimePickerFormat.Time;
					showUpDown = true;
					break;
				
				case DataGridDateTimeFormat.DateTime:
					base.Format = "F";
					dateTimePickerFormat = DateTimePickerFormat.Custom;
					customDateTimePickerFormat = "yyyy-MM-dd HH-mm-ss";
					showUpDown = true;
					break;
			}
			
			// The picker starts hidden and is shown only while a cell is being edited.
			m_Control			= new DateTimePicker();
			m_Control.Visible	= false;
			
			((DateTimePicker)m_Control).Format				= dateTimePickerFormat;
			((DateTimePicker)m_Control).CustomFormat		= customDateTimePickerFormat;
			((DateTimePicker)m_Control).ShowUpDown			= showUpDown;
			((DateTimePicker)m_Control).ValueChanged		+= new EventHandler(OnEditedObjectChanged);
		}

		#region Overrides

		/// <summary>
		/// Gets the value of the control.
		/// </summary>
		/// <returns>System.Object.</returns>
		public override object GetControlObject()		
		{
			return ((DateTimePicker)m_Control).Value;
		}

		/// <summary>
		/// Sets the value of the control.
		/// </summary>
		/// <param name="obj">System.Object.</param>
		public override void SetControlObject(object obj)	
		{
			((DateTimePicker)m_Control).Value = (DateTime)obj;
		}

		/// <summary>
		/// Properly sets the value of a cell in the row in the ListManager
		/// </summary>
		/// <param name="source">CurrencyManager.</param>
		/// <param name="rowNum">Row index.</param>
		/// <param name="value">System.Object.</param>
		protected override void SetColumnValueAtRow(CurrencyManager source, int rowNum, object value)
		{									
			// Null and DBNull both become DBNull, so an empty cell never reaches the DateTime cast
			// below.
			if (value == null || value == Convert.DBNull)
			{
				base.SetColumnValueAtRow(source, rowNum, Convert.DBNull);
				return;
			}
			DateTime dt = (DateTime)value;						
			// A DateTime column takes the DateTime; any other cell stores an OLE Automation
			// double, which GetColumnValueAtRow turns back with FromOADate.
			if (PropertyDescriptor != null && PropertyDescriptor.PropertyType == typeof(DateTime))
				base.SetColumnValueAtRow(source, rowNum, dt);
			else
				base.SetColumnValueAtRow(source, rowNum, dt.ToOADate());
		}
		/// <summary>
		///  Properly retrieves the value of a cell in the column.
		/// </summary>
		/// <param name="source">CurrencyManager.</param>
		/// <param name="rowNum">Row index.</param>
		/// <returns>System.Object.</returns>
		protected override object GetColumnValueAtRow(CurrencyManager source, int rowNum)
		{			
			object obj = base.GetColumnValueAtRow(source, rowNum);
			
            // A null or DBNull source value reads as DBNull, matching what SetColumnValueAtRow
            // writes for empty input.
            if (null == obj || obj == Convert.DBNull)
            {
                return Convert.DBNull; 
            }
			
            // Rows that already hold DateTime values pass through unchanged.
            if (obj is DateTime)
			{
				return obj;
			}

            DateTime dt;
			try
			{
				double d;
                if (obj is double)
				{
					d = (double)obj;
				}
				else 
				{
					// Strings and other numeric types are parsed with the current culture, so
					// "1,5" and "1.5" differ by locale.
					d = Convert.ToDouble(obj, NumberFormatInfo.CurrentInfo);
				}
				dt = DateTime.FromOADate(d);
			}
			catch 
			{
				// Any unconvertible value falls back to the OLE Automation base date rather than
				// failing the grid paint.
				dt = DateTime.FromOADate(0);
			}			
			return dt;
		}
		
		/// <summary>
		/// Gets the minimum height of the textbox in pixels.
		/// </summary>
		/// <returns>Int32.</returns>
		protected override int GetMinimumHeight()
		{
			// Height is the picker's preferred height plus the vertical margin on both sides.
			return ((DateTimePicker)m_Control).PreferredHeight + m_nYMargin * 2;
		}
		#endregion		
	}
}
