using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	public sealed partial class NUIManager
	{
		#region Components
		/// <summary>
		/// Registers a component (a command bars manager) with the library.
		/// </summary>
		public static void RegisterComponent(Component component)
		{
			if (!s_Components.Contains(component))
				s_Components.Add(component);
		}

		public static void UnregisterComponent(Component component)
		{
			s_Components.Remove(component);
		}
		#endregion

		#region Windows
		/// <summary>
		/// Hands palette to control and, when it is no palette provider, to the controls inside it.
		/// </summary>
		public static void ApplyPalette(Control control, NPalette palette)
		{
			ApplyPalette(control, palette, true);
		}

		/// <summary>
		/// The active window (form) of the application; null when none of its forms is active.
		/// </summary>
		public static Control GetActiveControl()
		{
			return Form.ActiveForm;
		}

		/// <summary>
		/// The window that owns the menu popups. Windows Forms here (Mono on X11) makes a window
		/// created with a parent handle that window's child, clipped to it and placed in its
		/// client coordinates, so popups have no owner: none (menus are topmost windows).
		/// </summary>
		public static Control MainWindow
		{
			get { return null; }
		}

		/// <summary>
		/// The working area of the screen under the mouse.
		/// </summary>
		public static Rectangle WorkingArea
		{
			get { return Screen.FromPoint(Control.MousePosition).WorkingArea; }
		}

		internal static int ThreadID
		{
			get { return Thread.CurrentThread.ManagedThreadId; }
		}
		#endregion

		#region Menu defaults
		internal static NGlobalMenuOptions l1ll1IlI1
		{
			get { return s_MenuDefaults; }
		}

		internal static NGlobalMenuOptions m_Defaults
		{
			get { return s_MenuDefaults; }
		}

		/// <summary>
		/// The library-wide menu settings: the default menu window type, the delay before a
		/// submenu opens, the popup animation and its length, the drop shadow and its offset.
		/// </summary>
		public static NGlobalMenuOptions MenuSettings
		{
			get { return s_MenuDefaults; }
		}
		#endregion

		#region Fields
		internal static bool s_bComponentsInitializing;
		internal static readonly ArrayList s_Components = new ArrayList();
		static readonly NGlobalMenuOptions s_MenuDefaults = new NGlobalMenuOptions();

		#endregion
	}
}
