using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// CommandLayout defines how the child elements are positioned in regard to each other.
	/// </summary>
	public enum CommandLayout
	{
		/// <summary>
		/// Causes child elements to be arranged horizontally.		
		/// </summary>
		HorizontalSingleRow = 0,        
		/// <summary>
		/// Causes child elements to be arranged horizontally and to wrap onto new rows if needed.
		/// </summary> 
		HorizontalWrapping = 1, 
		/// <summary>
		/// Causes child elements to be arranged vertically.	
		/// </summary>
		VerticalMaxWidth = 2, 
		/// <summary>
		/// Causes child elements to be arranged vertically.		
		/// </summary>
		VerticalSingleColumn = 3,      
		/// <summary>
		///  Causes child elements to be arranged vertically and to wrap onto new columns if needed.
		/// </summary>
		VerticalWrapping = 4			
	}
}
