/*
 * Holds small drawing helpers: a serializable set of image drawing options that a property grid
 * can edit, a struct bundling what string measurement needs, and a static helper that loads
 * bitmaps. For 32-bit input the loaders get a GDI bitmap handle, read its header with
 * GetObjectBitmap, make an empty 32bpp ARGB bitmap of the same size and let FlipBitmap copy the
 * raw pixel bytes into it with the row order reversed. On their normal paths both loaders delete
 * the GDI handle before returning.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	#region NDrawImageInfo

	/// <summary>
	/// ExpandableObjectConverter lets a property grid expand an instance into its members, and
	/// ToString supplies the label shown for the collapsed entry.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Serializable]
	public class NDrawImageInfo
	{
		#region Fields

		internal ImageDrawMode m_DrawMode;

		internal float m_Alpha;

		internal bool m_Shadow, m_Disabled, m_FlipX;

		internal Image m_Image;

		/// <summary>
		/// NonSerialized applies to both rectangles in this declaration, so binary serialization
		/// skips them and a deserialized instance has them zeroed, which equals Rectangle.Empty.
		/// </summary>
		[NonSerialized]
		internal Rectangle m_DestRect, m_SrcRect;

		#endregion

		#region Constructors

		public NDrawImageInfo ()
		{
			m_DrawMode		= ImageDrawMode.Stretch;
			m_Alpha			= 1.00f;
			m_Shadow		= false;
			m_Disabled		= false;
			m_FlipX			= false;

			m_DestRect		= Rectangle.Empty;
			m_SrcRect		= Rectangle.Empty;
			m_Image			= null;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Delegates the whole copy to NUISystem.CopyFields, passing options first and this
		/// instance second.
		/// </summary>
		public void Copy (NDrawImageInfo options)
		{
			NUISystem.CopyFields (options, this);
		}

		/// <summary>
		/// Overridden.
		/// </summary>
		/// <returns></returns>
		public override string ToString ()
		{
			return "DrawImage Options";
		}

		#endregion

		#region Public Static Properties

		/// <summary>
		/// Builds a fresh instance on each read, so a caller may change what it gets without
		/// affecting later reads.
		/// </summary>
		[Browsable(false)]
		public static NDrawImageInfo Default
		{
			get
			{
				return new NDrawImageInfo ();
			}
		}

		#endregion

		#region Public Properties

		[Category("Nevron.ImageInfo")]
		[DefaultValue(ImageDrawMode.Stretch)]
		[Description("Gets or sets a value indicating how the image will be drawn.")]
		public ImageDrawMode DrawMode
		{
			get
			{
				return m_DrawMode;
			}
			set
			{
				m_DrawMode = value;
			}
		}

		[Category("Nevron.ImageInfo")]
		[DefaultValue(1f)]
		[Description("Gets or sets a value between 0 and 1 indicating the alpha transparency of the image.")]
		public float Alpha
		{
			get
			{
				return m_Alpha;
			}
			set
			{
				// Clamps into the range 0 to 1 before storing: 1.5 becomes 1 and -0.2 becomes 0,
				// so the field cannot leave that range through this setter.
				value = (float)Math.Max (0, value);
				value = (float)Math.Min (1, value);

				m_Alpha = value;
			}
		}

		/// <summary>
		/// Hidden from the property grid and from designer serialization, so the rectangle is never
		/// written into designer code and is set only by code at run time.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Rectangle DestinationRect
		{
			get
			{
				return m_DestRect;
			}
			set
			{
				m_DestRect = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle SourceRect
		{
			get
			{
				return m_SrcRect;
			}
			set
			{
				m_SrcRect = value;
			}
		}

		[Category("Nevron.ImageInfo")]
		[Description("Gets or sets the image to draw.")]
		[DefaultValue(null)]
		public Image Image
		{
			get
			{
				return m_Image;
			}
			set
			{
				m_Image = value;
			}
		}

		[Category("Nevron.ImageInfo")]
		[Description("Gets or sets a value indicating whether the image will be drawn disabled.")]
		[DefaultValue(false)]
		public bool Disabled
		{
			get
			{
				return m_Disabled;
			}
			set
			{
				m_Disabled = value;
			}
		}

		[Category("Nevron.ImageInfo")]
		[Description("Gets or sets a value indicating whether an image shadow will be simulated.")]
		[DefaultValue(false)]
		public bool Shadow
		{
			get
			{
				return m_Shadow;
			}
			set
			{
				m_Shadow = value;
			}
		}

		#endregion
	}

	#endregion

	#region NMeasureStringInfo

	/// <summary>
	/// Bundles the inputs for measuring text; as a struct it is copied on assignment, so changing a
	/// copy's fields leaves the original unchanged.
	/// </summary>
	public struct NMeasureStringInfo
	{
		public Graphics Graphics;
		public Font Font, SelectedFont;
		public StringFormat StringFormat;
		public string Text;

		#region Constructors

		/// <summary>
		/// Starts SelectedFont as the same font as Font and leaves Text null for the caller to set.
		/// </summary>
		public NMeasureStringInfo (Graphics g, Font f, StringFormat format)
		{
			Graphics	    = g;
			Font	        = f;
			SelectedFont	= f;
			StringFormat	= format;
			Text	        = null;
		}

		#endregion
	}
	#endregion

	#region NBitmapHelper

	/// <summary>
	/// The private constructor on a sealed class leaves only the static loaders usable.
	/// </summary>
	public sealed class NBitmapHelper
	{
		#region Constructors

		private NBitmapHelper() {}

		#endregion

		#region Public Static Methods

		/// <summary>
		/// Throws ArgumentException when the file is missing, but returns null when loading fails
		/// or any exception occurs after that check.
		/// </summary>
		public static Bitmap FromFile (string fileName)
		{
            if (!File.Exists(fileName))
				throw new ArgumentException ("Specified file does not exist.");		

			IntPtr hBitmap = IntPtr.Zero;
			try
			{
				// Asks for a DIB section loaded straight from the file, so the bmBits read below
				// points at its pixel memory.
				hBitmap = NUser32.LoadImage (IntPtr.Zero, fileName, NU32.IMAGE_BITMAP, 0, 0, NU32.LR_LOADFROMFILE | NU32.LR_CREATEDIBSECTION);

				if (hBitmap == IntPtr.Zero)
				{
					Marshal.GetLastWin32Error ();
					return null;
				}

				NGdi32.BITMAP bitmapInfo = new NGdi32.BITMAP ();
				NGdi32.GetObjectBitmap (hBitmap, Marshal.SizeOf (bitmapInfo), ref bitmapInfo);

				// Only a 32-bit file has 4-byte pixels (and an alpha channel) for FlipBitmap; one of
				// fewer bits per pixel is read through GDI+.
				if (bitmapInfo.bmBitsPixel != 32)
					return Image.FromHbitmap (hBitmap);

				Bitmap bmp = new Bitmap (bitmapInfo.bmWidth, bitmapInfo.bmHeight);
				Rectangle rc = new Rectangle (0, 0, bitmapInfo.bmWidth, bitmapInfo.bmHeight);
				// Clone yields a target in the same 32bpp ARGB format that FlipBitmap locks, sized
				// from the GDI header.
				bmp = bmp.Clone (rc, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

				FlipBitmap (ref bmp, bitmapInfo.bmBits);

				return bmp;
			}
			catch
			{
				return null;
			}
			finally
			{
				// Runs on every exit after LoadImage, including the null and exception returns;
				// the 32-bit path has already copied its pixels out of the handle by then.
				if (hBitmap != IntPtr.Zero)
					NGdi32.DeleteObject (hBitmap);
			}
		}

		/// <summary>
		/// Reads an embedded resource by name from the assembly of t and passes it through
		/// FlipBitmap with no bit-depth check.
		/// </summary>
		public static Bitmap FromResource (Type t, string resourceName)
		{
			Assembly currentAssembly = t.Assembly;

			Stream s = currentAssembly.GetManifestResourceStream (resourceName);

			Bitmap bmp = new Bitmap (s);

			// Convert to bgra
			IntPtr hBitmap = bmp.GetHbitmap ();

			NGdi32.BITMAP bitmapInfo = new NGdi32.BITMAP ();
			NGdi32.GetObjectBitmap (hBitmap, Marshal.SizeOf (bitmapInfo), ref bitmapInfo);

			Bitmap result = new Bitmap (bitmapInfo.bmWidth, bitmapInfo.bmHeight);
			Rectangle rc = new Rectangle (0, 0, bitmapInfo.bmWidth, bitmapInfo.bmHeight);
			result = result.Clone (rc, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

			FlipBitmap (ref result, bitmapInfo.bmBits);

			// The handle, the intermediate bitmap and the stream are released only after
			// FlipBitmap has copied the pixels out of the handle's memory.
			NGdi32.DeleteObject (hBitmap);
			bmp.Dispose ();
			s.Close ();

			return result;
		}

		/// <summary>
		/// Copies width*height 4-byte pixels from bits into the locked bitmap, writing source row 0
		/// to the last destination row, source row 1 to the row above it and so on, so the image
		/// ends up upside down relative to the source order.
		/// </summary>
		private unsafe static void FlipBitmap (ref Bitmap bitmap, IntPtr bits)
		{
			int width = bitmap.Width;
			int height = bitmap.Height;

			Rectangle rc = new Rectangle (0, 0, width, height);
			System.Drawing.Imaging.BitmapData bmpData = bitmap.LockBits (rc, System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

			int stride		= bmpData.Stride;
			IntPtr scan0	= bmpData.Scan0;

			byte* pDibBits	= (byte*)scan0.ToPointer ();
			// Moves to the start of the last row, width*4*(height-1) bytes in; for a 10x3 bitmap
			// that is 80 bytes.
			pDibBits += width * 4 * (height - 1);

			byte* pBitmapBits = (byte*)bits.ToPointer ();

			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					*pDibBits		= *pBitmapBits;
					*(pDibBits + 1)	= *(pBitmapBits + 1);
					*(pDibBits + 2) = *(pBitmapBits + 2);
					*(pDibBits + 3) = *(pBitmapBits + 3);

					pDibBits += 4;
					pBitmapBits += 4;
				}
				// The inner loop leaves the pointer one row past where that row began, so
				// subtracting two rows' worth lands at the start of the row above: with width 10
				// it gains 40 bytes, then loses 80.
				pDibBits -= width * 8;
			}

			// Unlocking commits the copied bytes back into the Bitmap.
			bitmap.UnlockBits(bmpData);
		}
		#endregion
	}
	#endregion
}
