/*
 * A docking host control that paints itself through a renderer object, which the virtual
 * CreateRendererCore supplies in the constructor. The renderer also owns the palette, so Palette,
 * PaletteInheritance, ApplyPalette and Renderer all read or replace state through m_Renderer. When
 * a new palette or renderer is assigned, the current PaletteInheritance value is carried over.
 * HotArea reports the control's screen rectangle grown by HotAreaInflateAmount on every side. The
 * docking hooks are virtual defaults: they accept no control but report success for dock and
 * undock.
 */
using Nevron.Dom;
using Nevron.Utility;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Security;
namespace Nevron.UI.WinForm.Controls {
	[LicenseProvider(typeof(NLicenseProvider))]
	[ToolboxItem(false)]
	public class NDockBase : System.Windows.Forms.UserControl, INControlDock, INRendererProvider, INPaletteProvider {
		/// <summary>
		/// Pixels added on each side of the screen bounds in HotArea; with the default 0, HotArea
		/// equals the screen bounds exactly.
		/// </summary>
		internal int HotAreaInflateAmount;
		/// <summary>
		/// Set at the very start of Dispose, before the renderer is released, so code running
		/// during teardown can detect it.
		/// </summary>
		internal bool IsDisposing;
		[NonSerialized()]
		internal NControlRenderer m_Renderer;
		public NDockBase () {
			// The license check uses the runtime type, so each derived control is validated as
			// itself before any styles or renderer are set up.
			NUIManager.ValidateLicense(GetType(), EditionType.Standard);
			this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
			// A virtual call from the base constructor runs a derived override before the derived
			// constructor body, so an override can rely only on state that is already initialized.
			m_Renderer = CreateRendererCore();
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Rectangle HotArea {
			get {
				if (Parent == null) {
					return Rectangle.Empty;
				}
				// Bounds is in the parent's client coordinates, so the conversion goes through
				// Parent. For example, with Bounds (10,20,100,30) and an inflate of 5, the result
				// is the screen rectangle moved 5 left and up and sized 110x40.
				Rectangle rectangle1 = Parent.RectangleToScreen(Bounds);
				rectangle1.Inflate(HotAreaInflateAmount, HotAreaInflateAmount);
				return rectangle1;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public int HotAreaInflate {
			get {
				return HotAreaInflateAmount;
			}
		}
		/// <summary>
		/// The base host refuses every docking control, while PerformDock and PerformUndock do
		/// nothing and return true.
		/// </summary>
		public virtual bool CanAcceptControl (INDockingControl dockingControl) {
			return false;
		}
		public virtual bool PerformDock (INDockingControl control) {
			return true;
		}
		public virtual bool PerformUndock (INDockingControl control) {
			return true;
		}
		public virtual void ApplyPalette (NPalette palette) {
			// A null palette keeps the current colors, but children are still updated and the
			// control still repaints.
			if ( palette != null ) {
				m_Renderer.m_Palette.Copy(palette);
			}
			NUIManager.UpdateChildControls(this, Palette);
			Invalidate(true);
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Nevron.PaletteProvider"), Browsable(false), Description("Gets or sets a value which Palette value will be applied on a higher level Palette change."), DefaultValue(PaletteInheritance.All)]
		public PaletteInheritance PaletteInheritance {
			get {
				return Palette.l1lllI11;
			}
			set {
				Palette.l1lllI11 = value;
			}
		}
		[Category("Nevron.RendererProvider"), Browsable(false), NRunTimeBrowsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Gets or sets the NUIRenderer used to render the control.")]
		public NUIRenderer Renderer {
			get {
				return m_Renderer;
			}
			set {
				// Only NToolbarDockRenderer instances are accepted. The old renderer's colors and
				// inheritance value are copied into the new palette so the look survives the swap,
				// and the new renderer is pointed back at this control.
				if ( !(value is NToolbarDockRenderer) ) {
					throw new System.ArgumentException("You may assign a only valid NToolbarDockRenderer to a NToolbarDock!");
				}
				value.m_Palette.Copy(m_Renderer.m_Palette);
				value.m_Palette.l1lllI11 = m_Renderer.m_Palette.l1lllI11;
				m_Renderer = value as NToolbarDockRenderer;
				m_Renderer.m_Parent = this;
				Invalidate(true);
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NPalette Palette {
			get {
				return m_Renderer.m_Palette;
			}
			set {
				if ( value == null ) {
					throw new System.ArgumentException("You may not assign null as Palette.");
				}
				// The given palette object itself becomes the renderer's palette, taking over the
				// previous inheritance setting.
				value.l1lllI11 = m_Renderer.m_Palette.l1lllI11;
				m_Renderer.m_Palette = value;
				Invalidate(true);
			}
		}
		[NObfuscatorVisible(false)]
		bool ShouldSerializePalette () {
			// The designer persists Palette only when the palette itself reports that it should be
			// serialized.
			return m_Renderer.m_Palette.ShouldSerialize();
		}
		protected internal virtual NControlRenderer CreateRendererCore () {
			return null;
		}
		protected override void OnPaintBackground (System.Windows.Forms.PaintEventArgs e) {
			// The renderer draws the whole background, and the base background painting is not
			// called.
			m_Renderer.DrawParentBackground(e.Graphics);
		}
		protected override void Dispose (bool disposing) {
			IsDisposing = true;
			if ( disposing && m_Renderer != null ) {
				m_Renderer.Dispose();
			}
			base.Dispose(disposing);
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new System.Windows.Forms.DockStyle Dock {
			get {
				return base.Dock;
			}
			set {
				// None and Fill are silently ignored, so the control stays docked to one edge.
				if ( value == System.Windows.Forms.DockStyle.None || value == System.Windows.Forms.DockStyle.Fill ) return;
				base.Dock = value;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new System.Drawing.Color BackColor {
			get {
				return base.BackColor;
			}
			set {
				base.BackColor = value;
			}
		}
		[NObfuscatorVisible(false)]
		bool ShouldSerializeBackColor () {
			// BackColor and ForeColor are hidden from the designer and are never written by it.
			return false;
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new System.Drawing.Color ForeColor {
			get {
				return base.ForeColor;
			}
			set {
				base.ForeColor = value;
			}
		}
		[NObfuscatorVisible(false)]
		bool ShouldSerializeForeColor () {
			return false;
		}
	}
}
