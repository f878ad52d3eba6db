using System;
using System.Drawing.Design;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NGlobalMenuOptions
	{
		// The names the menus read the settings by (NUIManager.MenuSettings).
		internal Type lIl1lIIll
		{
			get { return defaultMenuClass; }
		}

		internal int m_PopupDelay
		{
			get { return dropDownWait; }
		}

		internal MenuAnimation PopupAnimation
		{
			get { return animationStyle; }
		}

		internal int PopupAnimationInterval
		{
			get { return animationDuration; }
		}

		internal bool DropShadow
		{
			get { return shadowEnabled; }
		}
	}

	/// <summary>
	/// The property page of the global menu options.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public class GlobalMenuOptionsPage : NPropertyPage
	{
		public GlobalMenuOptionsPage(NGlobalMenuOptions options)
		{
			Text = "Global Menus Options";
			EditedObject = options;
		}
	}

	internal class GlobalMenuOptionsEditor : UITypeEditor
	{
	}
}
