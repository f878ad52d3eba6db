/*
 * A non-focusable separator that always stays 2 pixels thick across its Orientation. It draws an
 * etched line: a dark line on the first pixel row or column and a light one on the next, with
 * colors taken from its own NUIPalette. SetBoundsCore enforces the thickness on every bounds
 * change, and SetSize reapplies it when Orientation changes. ApplyPalette copies an outside
 * palette in and repaints.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;

using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	[ToolboxBitmap(typeof(Nevron.UI.WinForm.Controls.NLineControl), "Resources.ToolboxBitmaps.NLineControl.bmp")]
    [LicenseProvider(typeof(NLicenseProvider))]
    [Designer(typeof(LineControlDesigner))]
	public class NLineControl : System.Windows.Forms.Control,
		INPaletteProvider
	{
		#region Constructor

		public NLineControl()
		{
            NUIManager.ValidateLicense(this.GetType(), EditionType.DevEdition);
            // The control is not selectable and has no tab stop, so it never takes focus; double
            // buffering, painting only in WM_PAINT and redraw on resize keep a stretched line from
            // flickering.
            this.SetStyle(ControlStyles.Selectable,false);
            this.SetStyle(ControlStyles.UserPaint,true);
            this.SetStyle(ControlStyles.DoubleBuffer,true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint,true);
			this.SetStyle(ControlStyles.ResizeRedraw,true);

			this.TabStop = false;

            m_Orientation = Orientation.Horizontal;

            // Each instance owns its palette; the Palette and PaletteInheritance setters ignore
            // assignments, so colors change only through ApplyPalette.
            m_Palette = new NUIPalette();
		}

		#endregion

		#region Overridden Methods

        protected override System.Drawing.Size DefaultSize
        {
            get
            {
                // Thickness 2 matches the two drawn lines. When the base constructor reads
                // DefaultSize, m_Orientation still holds its zero value, Horizontal, so a new
                // control starts at 100x2.
                int thickness = 2;
				if(this.m_Orientation == Orientation.Horizontal)
                    return new Size(100, thickness);
                else
                    return new Size(thickness, 100);
                    
            }
        }

        protected virtual void SetSize()
        {
            int thickness = 2;

			// Assigning Size runs through SetBoundsCore, which clamps again; for example, a 100x2
			// horizontal line switched to Vertical keeps its height of 2 and becomes 2x2.
			switch(m_Orientation)
			{
				case Orientation.Horizontal:
 					this.Size = new Size(this.Width,thickness);
					break;

				case Orientation.Vertical:
					this.Size = new Size(thickness,this.Height);
					break;
			}
		}

		protected override void SetBoundsCore(int x,int y,int width,int height,BoundsSpecified specified)
		{
            int thickness = 2;

			// Every bounds change, from code or the designer, passes here, so the cross dimension
			// is always 2; for example, a Horizontal control given 150x40 becomes 150x2.
			switch(m_Orientation)
			{
				case Orientation.Horizontal:
					height = thickness;
					break;

				case Orientation.Vertical:
					width = thickness;
					break;
			}

			base.SetBoundsCore(x,y,width,height,specified);
		}

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            Pen loadedPen = new Pen(this.m_Palette.m_ColorTable.loadedPaneHeaderBorder.Color);
            Rectangle clientRect = this.ClientRectangle;

            switch(this.m_Orientation)
            {
                case Orientation.Horizontal:
                    // The dark line goes on the first row or column and the LightLight line one
                    // pixel further down or right, which gives the sunken etched look.
                    loadedPen.Color = m_Palette.m_ColorTable.m_Control.Dark;
                    graphics.DrawLine(loadedPen,
                        clientRect.Left,clientRect.Top,
                        clientRect.Right,clientRect.Top);
                    loadedPen.Color = m_Palette.m_ColorTable.m_Control.LightLight;
                    graphics.DrawLine(loadedPen,
                        clientRect.Left,clientRect.Top+1,
                        clientRect.Right,clientRect.Top+1);
                    break;

                case Orientation.Vertical:
                    loadedPen.Color = m_Palette.m_ColorTable.m_Control.Dark;
                    graphics.DrawLine(loadedPen,
                        clientRect.Left,clientRect.Top,
                        clientRect.Left,clientRect.Bottom);
                    loadedPen.Color = m_Palette.m_ColorTable.m_Control.LightLight;
                    graphics.DrawLine(loadedPen,
                        clientRect.Left + 1,clientRect.Top,
                        clientRect.Left + 1,clientRect.Bottom);
                    break;
            }

            loadedPen.Dispose();

        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose (disposing);
        }

        #endregion

        #region Implementation of INPaletteProvider interface

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NPalette Palette
        {
            get
            {
                return this.m_Palette;
            }
            set
            { }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public PaletteInheritance PaletteInheritance
        {
            get
            {
                return this.m_Palette.paletteInheritance;
            }
            set
            { }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ApplyPalette(NPalette palette)
        {
            // A null palette skips the copy but still repaints; Invalidate(true) repaints child
            // controls too.
            if(palette != null)
                this.m_Palette.Copy(palette);

            this.Invalidate(true);
        }

        #endregion

		#region Public Properties

        [Category("Nevron.LineControl")]
        [DefaultValue(Orientation.Horizontal)]
        [Description("Gets or sets the orientation of the NLineControl.")]
        public Orientation Orientation
        {
            get
            {
                return m_Orientation;
            }
            set
            {
                // The same value returns without resizing.
                if(value == this.m_Orientation)
                    return;

                this.m_Orientation = value;
                this.SetSize();
            }
        }

		#endregion

        #region Data

        /// <summary>
        /// Read by DefaultSize, SetSize, SetBoundsCore and OnPaint to decide which dimension is
        /// fixed and where the lines go.
        /// </summary>
        internal Orientation m_Orientation;
        internal NPalette m_Palette;

		#endregion

	}
}
