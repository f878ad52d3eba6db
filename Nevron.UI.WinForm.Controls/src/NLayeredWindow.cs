/*
 * A borderless top-level popup tool window whose look comes entirely from its BackgroundImage,
 * pushed to the screen as a per-pixel-alpha layered bitmap rather than through normal painting.
 * ShowWindow shows it without activation and moves it. Only when BackgroundChanged is set does
 * ShowWindow resize it to PreferredSize or the image size and call UpdateWindow. UpdateWindow
 * renders PaintWindow into a 32-bit ARGB bitmap and hands it to UpdateLayeredBitmap. Setting
 * BackgroundImage, Transparent or TopMost raises BackgroundChanged; the last two also recreate the
 * handle so CreateParams can apply new extended styles.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	[ToolboxItem(false)]
    [LicenseProvider(typeof(NLicenseProvider))]
	public class NLayeredWindow : Control
	{
        #region Constructors

		public NLayeredWindow()
		{
            // The license check runs first; the constructor then throws on systems older than
            // Windows 2000, which lack layered windows.
            NUIManager.ValidateLicense(this.GetType(), EditionType.DevEdition);
			if (!Nevron.UI.NUISystem.IsWin2KOrLater)
				throw new Exception("Current OS does not support layered windows...");
            
            // All flags start off; an empty PreferredSizeValue makes ShowWindow size the window to
            // the background image.
            MoveEnabled = false;
            TransparentFlag = false;
            TopMostFlag = false;
			this.PreferredSizeValue = Size.Empty;
		}

        #endregion
	
        #region Overridden Methods

        protected override CreateParams CreateParams
        {
			get
			{
				// turn on WS_EX_TOOLWINDOW style bit
				CreateParams cp = new CreateParams();
				// With no parent the window is top-level and positioned in screen coordinates,
				// which is why ShowWindow takes a screen location.
				cp.Parent = IntPtr.Zero;
				cp.Caption = this.Text;
				cp.Style = unchecked((int)(NWin32.WS_POPUP));

				// WS_EX_LAYERED is what lets UpdateLayeredWindow supply the content;
				// WS_EX_TOOLWINDOW keeps it off the taskbar. TOPMOST and TRANSPARENT, which lets
				// mouse input pass through, are added only when their flags are set, and take
				// effect only after the handle is recreated.
				cp.ExStyle = NUser32.WS_EX_LAYERED | NUser32.WS_EX_TOOLWINDOW;
                if (TopMostFlag)
                    cp.ExStyle |= NUser32.WS_EX_TOPMOST;
                if (TransparentFlag)
                    cp.ExStyle |= NUser32.WS_EX_TRANSPARENT;

				return cp;
			}
		}

        /// <summary>
        /// Both paint overrides draw nothing because the visible content is supplied by
        /// UpdateLayeredBitmap; custom drawing belongs in PaintWindow.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

		public override Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;
				// Marks the layered bitmap stale so the next ShowWindow resizes and re-renders;
				// assigning the image alone does not redraw the window.
				BackgroundChanged = true;
			}
		}

		protected override void WndProc(ref Message m) 
		{
			 switch (m.Msg)
			 {
                    // WM_MOUSEACTIVATE: do not activate the window (MA_NOACTIVATE)
                    case 33:
                        m.Result = (IntPtr)3;
                        return;

                    // WM_NCHITTEST: when moveable, report the caption (HTCAPTION) so the window can be dragged
                    case 132:
						if(MoveEnabled)
						{
							m.Result = (IntPtr)2;
							return;
						}
						break;

                    // WM_ERASEBKGND: the window content is supplied through UpdateLayeredWindow; WM_PAINT
                    // goes to the base, which validates the window with the empty OnPaint
                    case 20:
                        return;
			 }
				 
			 base.WndProc (ref m);
		}

        #endregion

        #region Show Window Implementation

        public virtual void ShowWindow(Point screenLocation)
        {       
            // Without a background image the call returns before showing or moving anything.
            Image bmp = this.BackgroundImage;        
            if (bmp == null)
                return;

            // Reading Handle creates the window if needed, and SW_SHOWNOACTIVATE shows it without
            // taking focus from the active window.
            if (this.Size == Size.Empty ||
                !this.Visible)
                NUser32.ShowWindow(this.Handle, NUser32.SW_SHOWNOACTIVATE);

            this.Location = screenLocation;
            // Repeated calls with an unchanged background only move the window; the resize and
            // bitmap upload happen once per change.
            if (!BackgroundChanged)
                return;

            // Example: a 200x100 image with an empty PreferredSize gives a 200x100 window, while a
            // PreferredSize of 50x50 makes PaintWindow scale the image down into 50x50.
            this.Size = (this.PreferredSizeValue == Size.Empty) ? bmp.Size : this.PreferredSizeValue;
            UpdateWindow();

            BackgroundChanged = false;   
        }

        #endregion

        #region Paint

        /// <summary>
        /// Overridable drawing hook: g draws into graphicsBitmap, a new 32bpp ARGB bitmap, and
        /// pixels left at alpha 0 stay invisible on screen.
        /// </summary>
        protected virtual void PaintWindow(Graphics g, Bitmap graphicsBitmap)
        {
            Image bmp = this.BackgroundImage;
            if (bmp == null)
                return;
            g.DrawImage (bmp, 0, 0, this.Width, this.Height);
        }

        internal void UpdateWindow()
        {
            // 32bpp ARGB keeps the alpha channel that UpdateLayeredWindow blends per pixel; the
            // Graphics is disposed before the bitmap it draws into.
            Bitmap bmp = new Bitmap(this.Width, this.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(bmp);
            PaintWindow(g, bmp);
            UpdateLayeredBitmap(bmp);
            g.Dispose();
            bmp.Dispose();
        }

        #endregion

        #region Private Methods

        internal void UpdateLayeredBitmap(Bitmap bmp)
        {
            //get screen hdc
            IntPtr	hdcScreen = NUser32.GetDC(IntPtr.Zero);
            // The GDI bitmap is selected into a memory DC compatible with the screen DC; that
            // memory DC is the source UpdateLayeredWindow reads from.
            IntPtr	hBitmap = bmp.GetHbitmap(Color.FromArgb(0));
            IntPtr	hdcMem = NGdi32.CreateCompatibleDC(hdcScreen);
			IntPtr	hBitmapOld = NGdi32.SelectObject (hdcMem, hBitmap);
            
            NWin32.SIZE size;
            size.cx = this.Width;
            size.cy = this.Height;

            NWin32.POINT dest;
            dest.x = this.Left;
            dest.y = this.Top;

            NWin32.POINT src;
            src.x = 0;
            src.y = 0;

            NUser32.BLENDFUNCTION blend;

            // BlendOp 0 is AC_SRC_OVER, constant alpha 255 adds no extra fading, and AlphaFormat 1
            // is AC_SRC_ALPHA, so the bitmap's own per-pixel alpha decides opacity.
            blend.BlendOp = 0;
            blend.BlendFlags = 0;
            blend.SourceConstantAlpha = 255;
            blend.AlphaFormat = 1;
            
            // The last argument 2 is ULW_ALPHA, so the blend structure is used; dest and size also
            // place the window at Left/Top with the current Width/Height.
            NUser32.UpdateLayeredWindow(
                this.Handle, hdcScreen, ref dest, ref size, hdcMem, ref src, 0, ref blend, 2
                );

			// The old bitmap is reselected before the new one is deleted, because a GDI bitmap
			// still selected into a DC cannot be deleted; the screen DC is then released and the
			// memory DC deleted.
			NGdi32.SelectObject (hdcMem, hBitmapOld);
			
            NUser32.ReleaseDC (IntPtr.Zero, hdcScreen);
            NGdi32.DeleteObject (hBitmap);
            NGdi32.DeleteDC (hdcMem);
        }

        #endregion
        #region Properties

        public virtual bool Moveable
        {
            get
            {
                return MoveEnabled;
            }
            set
            {
				MoveEnabled = value;
            }
        }

        public virtual bool Transparent
        {
            get
            {
                return TransparentFlag;
            }
            set
            {
                // An unchanged value returns early to avoid a needless handle recreation.
                if (TransparentFlag == value)
                    return;
                TransparentFlag = value;
                // The recreated window has no layered content yet, so BackgroundChanged forces the
                // next ShowWindow to render again.
                RecreateHandle();
                BackgroundChanged = true;
            }
        }

		public virtual bool TopMost
		{
			get
			{
				return TopMostFlag;
			}
			set
			{
				if (TopMostFlag == value)
					return;
				TopMostFlag = value;
				RecreateHandle();
				BackgroundChanged = true;
			}
		}

        /// <summary>
        /// Empty means use the image size; setting it does not raise BackgroundChanged, so a new
        /// size applies only at the next background change.
        /// </summary>
        public Size PreferredSize
        {
            get
            {
                return PreferredSizeValue;
            }
            set
            {
                this.PreferredSizeValue = value;
            }
        }

        #endregion

		#region Data

		internal bool MoveEnabled;
		internal bool TransparentFlag;
        internal bool TopMostFlag;
		/// <summary>
		/// Set by BackgroundImage, Transparent and TopMost, and cleared only by ShowWindow after
		/// UpdateWindow.
		/// </summary>
		internal bool BackgroundChanged;
		internal Size PreferredSizeValue;

		#endregion
	}
}
