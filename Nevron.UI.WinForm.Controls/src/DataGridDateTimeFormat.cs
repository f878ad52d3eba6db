/*
 * Five date and time format choices, one of them custom.
 */
using System;


namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// DataGridDateTimeFormat.
	/// </summary>
	public enum DataGridDateTimeFormat
	{
		CustomDateTime,
		Date,
		LongDate,
		Time,
		DateTime,
	}
}
