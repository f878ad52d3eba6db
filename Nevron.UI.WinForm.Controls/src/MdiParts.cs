using System;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// A window that shows the menu of the maximized MDI child's document (null: none).
	/// </summary>
	public interface INMdiMenuTarget
	{
		void SetMenu(NUIDocument document);
	}

	public sealed partial class NControlHelper
	{
		/// <summary>
		/// The control of an open form that has the keyboard focus; null when none has.
		/// </summary>
		public static Control GetFocusedControl()
		{
			foreach (Form form in Application.OpenForms)
			{
				Control control = form;
				while (control != null && control.ContainsFocus && !control.Focused)
				{
					Control inner = null;
					foreach (Control child in control.Controls)
						if (child.ContainsFocus)
							inner = child;
					control = inner;
				}
				if (control != null && control.Focused)
					return control;
			}
			return null;
		}

		/// <summary>
		/// Has the window repaint its frame as active or inactive (WM_NCACTIVATE, as Windows
		/// does).
		/// </summary>
		public static void NCRefresh(Control control, bool active)
		{
			Nevron.Utility.NUser32.SendMessage(control.Handle, Nevron.Utility.NUser32.WM_NCACTIVATE, new IntPtr(active ? 1 : 0), IntPtr.Zero);
		}
	}

	public sealed partial class NUIManager
	{
		/// <summary>
		/// The menu target of the form: the form itself when it is one, else null.
		/// </summary>
		internal static INMdiMenuTarget GetMdiMenuTarget(Form form)
		{
			return form as INMdiMenuTarget;
		}
	}

	public partial class NContextMenu2
	{
		/// <summary>
		/// The palette provider of the window the menu is opened for.
		/// </summary>
		internal INPaletteProvider l1l1II11l;
	}

	internal partial class MdiClient2
	{
		/// <summary>
		/// The client is Windows' MDI client window, which Mono lacks: the messages it leaves to
		/// its default procedure go to the stand-in of that window class.
		/// </summary>
		protected override void DefWndProc(ref Message m)
		{
			if (!Nevron.Utility.NUser32.DefMDIClientProc(this, ref m))
				base.DefWndProc(ref m);
		}

		/// <summary>
		/// Windows repaints the frames that a child's move, size or state change uncovers or
		/// changes; Mono repaints no child's frame then, so the client has its children repaint
		/// theirs once the change is done.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			if (!IsHandleCreated || m_bFramesPending)
				return;
			m_bFramesPending = true;
			BeginInvoke(new MethodInvoker(delegate
			{
				m_bFramesPending = false;
				foreach (Control child in Controls)
				{
					NMdiChild window = child as NMdiChild;
					if (window != null && window.Visible)
						window.InvalidateFrame();
				}
			}));
		}

		bool m_bFramesPending;

		/// <summary>
		/// A child that leaves the client (destroyed) is no longer one of its children.
		/// </summary>
		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			m_arrChildren.Remove(e.Control);
		}
	}

	public partial class NMdiChild
	{
		/// <summary>
		/// Windows activates an MDI child when a button is pressed inside it; the stand-in's
		/// message filter tells the child so.
		/// </summary>
		static readonly bool s_bActivationFiltered = Nevron.Utility.NUser32.FilterMdiChildActivation() && Nevron.Utility.NUser32.FilterCapturedFrameMouse();

		/// <summary>
		/// Windows reports every size change to the window (WM_SIZE, with its state), which the
		/// frame follows; Mono does not, so the child reports it through the stand-in.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (IsHandleCreated && mdiParent != null)
				Nevron.Utility.NUser32.NotifySize(Handle);
		}

		/// <summary>
		/// Windows repaints a window's frame when the window comes into view with its parent;
		/// Mono does not, so the child repaints it once it is shown.
		/// </summary>
		protected override void OnParentVisibleChanged(EventArgs e)
		{
			base.OnParentVisibleChanged(e);
			if (IsHandleCreated && Visible)
				BeginInvoke(new MethodInvoker(InvalidateFrame));
		}
	}
}
