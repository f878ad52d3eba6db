/*
 * Stores the settings shared by all menus: animation style and length, shadow on/off, offset and
 * color, hover drop-down delay, and the default menu window type. Reset sets the defaults, and the
 * numeric setters enforce inclusive ranges. Copy copies fields by reflection, and ShowEditor edits
 * a copy in a property page dialog, copying it back only when the dialog returns OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;

using Nevron.Utility;
using Nevron.UI;


namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Summary description for NGlobalMenuOptions.
	/// </summary>
	[Editor(typeof(GlobalMenuOptionsEditor), typeof(UITypeEditor))]
	public partial class NGlobalMenuOptions : INPropertyPageProvider
	{
		#region Constructors and Destructors
		public NGlobalMenuOptions()
		{
			this.Reset();
		}
		#endregion

		#region Override Methods
		public override string ToString()
		{
			return "Global Menus Options";
		}
		#endregion

		#region Public Methods
		public void Copy(NGlobalMenuOptions props)
		{
			// Copies every public and non-public instance field found on this object's runtime
			// type by plain assignment, so fields added later are included automatically.
			BindingFlags fs = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			FieldInfo[] fields = GetType().GetFields(fs);
			for(int i = 0; i < fields.Length; i++)
				fields[i].SetValue(this, fields[i].GetValue(props));
		}
		public void Reset()
		{
			// Defaults: Fade animation, shadow on with offset 4, animation length 150, drop-down
			// delay 250, ControlDarkDark at alpha 100 for shadows, and NMenuWindow as the menu
			// type.
			animationStyle = MenuAnimation.Fade;
			shadowDepth = 4;
			shadowEnabled = true;
			animationDuration = 150;
			dropDownWait = 250;
			shadowFill = Color.FromArgb(100, SystemColors.ControlDarkDark);
			defaultMenuClass = typeof(NMenuWindow);
		}

		/// <summary>
		/// The dialog edits a copy, so Cancel leaves this instance unchanged. The dialog is
		/// disposed after it closes.
		/// </summary>
		public DialogResult ShowEditor()
		{
			NGlobalMenuOptions props = new NGlobalMenuOptions();
			props.Copy(this);
			GlobalMenuOptionsPage pp = new GlobalMenuOptionsPage(props);
			PropertyPageDialog editor = new PropertyPageDialog(pp);
			DialogResult dr = editor.ShowDialog();
			if(dr == DialogResult.OK)
				this.Copy(props);
			editor.Dispose();
			return dr;
		}
		public DialogResult ShowEditor(NPalette pall)
		{
			NGlobalMenuOptions props = new NGlobalMenuOptions();
			props.Copy(this);
			GlobalMenuOptionsPage pp = new GlobalMenuOptionsPage(props);
			PropertyPageDialog editor = new PropertyPageDialog(pp);
            // The palette is applied to the dialog only when one is given.
            if(pall != null)
                NUIManager.ApplyPalette(editor, pall);
			DialogResult dr = editor.ShowDialog();
			if(dr == DialogResult.OK)
				this.Copy(props);
			return dr;
		}
		#endregion

		#region Properties
		[Browsable(false)]
		public NPropertyPage PropertyPage
		{
			get
			{
				// Each read builds a new page given this instance rather than a copy.
				return new GlobalMenuOptionsPage(this);
			}
		}
		
		[
		Category("Nevron.MenuProperties"),
		Description("Gets or sets the animation type for menus."),
		DefaultValue(MenuAnimation.Fade)
		]
		public MenuAnimation Animation
		{
			get { return animationStyle;}
			set { animationStyle = value;}
		}

		[
		Category("Nevron.MenuProperties"),
		Description("Gets or sets a value indicating whether the menu window displays shadow."),
		DefaultValue(true)
		]
		public bool HasShadow
		{
			get { return shadowEnabled;}
			set { shadowEnabled = value;}
		}
	
		[
		Category("Nevron.MenuProperties"),
		Description("Gets or sets a value between 1 and 10 which specifies the offset for shadows(if any)."),
		DefaultValue(4)
		]
		public int ShadowOffset
		{
			get{return shadowDepth;}
			set
			{
				// Bounds are inclusive: 1 and 10 are accepted, and 0 or 11 throw. The same pattern
				// applies to 50–500 and 100–1000 below.
				if(value < 1 || value > 10)
					throw new ArgumentException("The specified value must be between 1 and 10");
				shadowDepth = value;
			}
		}

		[
		Category("Nevron.MenuProperties"),
		Description("Gets or sets a value between 50 and 500 which specifies the time of menu animation (if any)."),
		DefaultValue(150)
		]
		public int AnimationLength
		{
			get{return animationDuration;}
			set
			{
				if(value < 50 || value > 500)
					throw new ArgumentException("The specified value must be between 50 and 500");
				animationDuration = value;
			}
		}
	
		[
		Category("Nevron.MenuProperties"),
		Description("Gets or sets a value between 100 and 1000 which specifies the delay before a command will display its child menu when hovered."),
		DefaultValue(250)
		]
		public int DropDownDelay
		{
			get{return dropDownWait;}
			set
			{
				if(value < 100 || value > 1000)
					throw new ArgumentException("The specified value must be between 100 and 1000");
				dropDownWait = value;
			}
		}

		[
		Category("Nevron.MenuProperties"),
		Description("Gets or sets the color used to fill shadow areas.")
		]
		public Color ShadowColor
		{
			get{return shadowFill;}
			set
			{
				// Assigning a color that compares equal returns without storing it.
				if(NColorHelper.AreEqual(shadowFill, value, true))
					return;
				shadowFill = value;
			}
		}
        [NObfuscatorVisible(false)]
        bool ShouldSerializeShadowColor()
        {
            // Compares against the same color Reset uses, so the default is not written by the
            // designer.
            Color c = Color.FromArgb(100, SystemColors.ControlDarkDark);
            return (!NColorHelper.AreEqual(this.shadowFill, c, true));
        }
	
		public Type DefaultMenuType
		{
			get{return defaultMenuClass;}
			set
			{
				if(value == null)
					throw new ArgumentNullException("Default Menu Type");
				defaultMenuClass = value;
			}
		}
		#endregion

		#region Fields
		internal MenuAnimation			animationStyle;
		internal bool					shadowEnabled;
		internal int					shadowDepth;
		internal int					animationDuration;
		internal int					dropDownWait;
		internal Color					shadowFill;
		internal Type					defaultMenuClass;
		#endregion
    }
}
