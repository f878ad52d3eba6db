/*
 * Provides design-time type converters and scroll-bar state for panels. CommandConverter hides
 * some properties of an NCommand outside design mode, and PaletteInheritanceConverter turns
 * PaletteInheritance flags into readable text. NScrollInfo holds a scroll bar's range, position,
 * step and visibility. Its public setters clamp their input and then call back into the owning
 * NUIPanel (m_Parent), either to redraw the frame or to request a new scroll position. The
 * internal SetValue and UpdateValue change the position without that callback.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    #region NCommandTypeConverter
    /// <summary>
    /// Type converter for the NCommand class.
    /// </summary>
    class CommandConverter : TypeConverter
    {
        /// <summary>
        /// Expansion in a property grid is offered only for an NCommand that is not in design mode;
        /// a missing context or any other instance returns false.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            if (context == null)
                return false;

            NCommand command = context.Instance as NCommand;

            if (command == null || command.IsDesignMode)
                return false;

            return true;
        }
        /// <summary>
        /// With no context the value's own properties come back unfiltered, and for a non-NCommand
        /// instance the type's full property set is returned.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            if (context == null)
                return TypeDescriptor.GetProperties(value, attributes);

            PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(context.Instance.GetType(), attributes);

            NCommand command = context.Instance as NCommand;

            if (command == null)
                return baseProps;

            PropertyDescriptorCollection commandProperties = new PropertyDescriptorCollection(new PropertyDescriptor[] { });
            {
                // A property is kept when it has no NDesignOnlyBrowsableAttribute or when that
                // attribute's Browsable is false, so properties marked Browsable = true are
                // dropped.
                int propertyCount = baseProps.Count;
                for (int i = 0; i < propertyCount; i++)
                {
                    PropertyDescriptor propertyDescriptor = baseProps[i];
                    NDesignOnlyBrowsableAttribute designOnlyBrowsableAttribute = propertyDescriptor.Attributes[typeof(NDesignOnlyBrowsableAttribute)] as NDesignOnlyBrowsableAttribute;

                    if (designOnlyBrowsableAttribute == null || !designOnlyBrowsableAttribute.Browsable)
                        commandProperties.Add(propertyDescriptor);
                }
            }
            return commandProperties;
        }
    }
    #endregion

    #region PaletteInheritanceTypeConverter
    class PaletteInheritanceConverter : TypeConverter
    {
        /// <summary>
        /// Other destination types go to the base converter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(string))
                return base.ConvertTo(context, culture, value, destinationType);

            PaletteInheritance inheritance = (PaletteInheritance)value;

            // All and None are checked first as exact values, so they never reach the flag-by-flag
            // join below.
            if (inheritance == PaletteInheritance.All)
                return "All";

            if (inheritance == PaletteInheritance.None)
                return "None";

            StringBuilder str = new StringBuilder(50);

            // Names are joined with ", " in a fixed order: ColorTable, BlendStyle, UseThemes. For
            // example, ColorTable | UseThemes gives "ColorTable, UseThemes".
            bool bSpecified = false;
            if ((inheritance & PaletteInheritance.ColorTable) == PaletteInheritance.ColorTable)
            {
                str.Append("ColorTable");
                bSpecified = true;
            }
            if ((inheritance & PaletteInheritance.BlendStyle) == PaletteInheritance.BlendStyle)
            {
                if (bSpecified)
                    str.Append(", ");
                str.Append("BlendStyle");
                bSpecified = true;
            }
            if ((inheritance & PaletteInheritance.UseThemes) == PaletteInheritance.UseThemes)
            {
                if (bSpecified)
                    str.Append(", ");
                str.Append("UseThemes");
            }

            return str.ToString();
        }
    }
    #endregion

    #region NScrollInfo
    /// <summary>
    /// Base class for the scroll info classes.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract partial class NScrollInfo
    {
        #region Constructors

        /// <summary>
        /// The defaults give a range of 0 to 100 at position 0, with a step of 8 and the bar shown.
        /// </summary>
        public NScrollInfo()
        {
            this.m_bVisible = true;
            this.SmallChangeValue = 8;

            this.Minimum = 0;
            this.CurrentValue = 0;
            this.OffsetValue = 0;
            this.Maximum = 100;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Determines if the scroll is visible.
        /// </summary>
        internal bool IsVisible()
        {
            // A bar counts as visible only when the user flag and the layout flag are both set.
            if (!m_bVisible)
                return false;
            return this.IsLayoutVisible;
        }

        internal void SetValue(int value)
        {
            // Clamps the position to 0..(Maximum - Minimum). The upper bound here is one lower
            // than the one used by UpdateValue and Value.
            value = Math.Max(0, value);
            value = Math.Min(Maximum - Minimum, value);

            CurrentValue = value;
        }
        internal void UpdateValue(ref int delta)
        {
            // Scrolls by subtracting delta from the position. When the result is clamped, delta is
            // rewritten to the movement actually applied. With a range of 0..100 and a position of
            // 10, delta 30 gives position 0 and delta 10. Delta -100 gives position 101 and delta
            // -91.
            int newValue = CurrentValue - delta;
            if (newValue < 0)
            {
                newValue = 0;
                delta = CurrentValue;
            }

            if (newValue > Maximum - Minimum + 1)
            {
                newValue = Maximum - Minimum + 1;
                delta = -(Maximum - Minimum - CurrentValue + 1);
            }

            CurrentValue = newValue;
        }

        /// <summary>
        /// Gets or sets the small change for the corresponding scrollbar.
        /// </summary>
        [DefaultValue(8)]
        [Description("Gets or sets the small change for the corresponding scrollbar.")]
        public int SmallChange
        {
            get
            {
                // A stored 0 reads back as the default step of 8.
                if (SmallChangeValue == 0)
                    return 8;
                else
                    return SmallChangeValue;
            }
            set
            {
                // The equality check runs before clamping, so a negative value is stored as 0 and
                // then reads back as 8.
                if (SmallChangeValue == value)
                    return;

                SmallChangeValue = Math.Max(0, value);

                if (m_Parent != null)
                    m_Parent.RefreshFrame();
            }
        }
        /// <summary>
        /// Gets or sets the current position of the scroll box (the thumb) on the scroll bar.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Value
        {
            get { return CurrentValue; }
            set
            {
                value = Math.Max(0, value);
                // The new position is stored even while the bar is hidden or has no parent, but
                // the parent is asked to scroll only when the bar is visible.
                value = Math.Min(Maximum - Minimum + 1, value);

                if (CurrentValue == value)
                    return;

                CurrentValue = value;

                if (!this.IsVisible() || m_Parent == null)
                    return;

                m_Parent.RequestScrollValue(this, CurrentValue);
            }
        }

        /// <summary>
        /// Gets or sets a value whether the corresponding scrollbar is visible.
        /// </summary>
        [Description("Gets or sets a value whether the corresponding scrollbar is visible.")]
        [DefaultValue(true)]
        public bool Visible
        {
            get { return this.m_bVisible; }
            set
            {
                if (m_bVisible == value)
                    return;

                m_bVisible = value;

                if (m_Parent != null)
                    m_Parent.RefreshFrame();
            }
        }
        #endregion

        /// <summary>
        /// This is the user-set visibility flag behind Visible. IsLayoutVisible separately records
        /// whether layout shows the bar.
        /// </summary>
        internal bool m_bVisible;
        internal int CurrentValue;
        internal int SmallChangeValue;
        internal int Minimum;
        internal int OffsetValue;
        internal int Maximum;
        internal Orientation m_Orientation;
        /// <summary>
        /// The layout flag and the parent link are runtime state, so they are marked NonSerialized.
        /// </summary>
        [NonSerialized]
        internal bool IsLayoutVisible;
        [NonSerialized]
        internal NUIPanel m_Parent;
    }
    #endregion

    #region NHScrollInfo
    /// <summary>
    /// Manages the horizontal scroll bar for a container.
    /// </summary>
    public class NHScrollInfo : NScrollInfo
    {
        public NHScrollInfo()
            : base()
        {
            // The base constructor runs first, and then this sets the orientation.
            m_Orientation = Orientation.Horizontal;
        }
    }
    #endregion
}
