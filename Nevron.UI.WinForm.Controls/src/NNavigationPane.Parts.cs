using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NNavigationPane
	{
		/// <summary>
		/// Creates the caption, the button container (the pane's first child) and the renderer,
		/// with the default sizes and fonts.
		/// </summary>
		protected override void InitializeDefault()
		{
			base.InitializeDefault();
			SetStyle(ControlStyles.ResizeRedraw, true);
			ImageSizeValue = new Size(24, 24);
			ButtonSizeValue = new Size(32, 32);
			MinClientSizeValue = new Size(32, 32);
			MinCaptionHeightValue = 25;
			DrawBorderValue = true;
			ButtonFontCache = DefaultButtonFont;
			CaptionFont = DefaultCaptionFont;
			m_Renderer = CreateRendererCore();

			CaptionHost = new CaptionItem();
			CaptionHost.navigationPane = this;
			CaptionHost.ImageSize = new Size(16, 16);
			CaptionHost.Visible = false;
			CaptionHost.LayoutRequested += new EventHandler(OnCaptionChanged);

			ButtonContainer = new PaneHost();
			Controls.Add(ButtonContainer);
		}
	}

	internal partial class BandButton
	{
		/// <summary>
		/// The band the button selects.
		/// </summary>
		internal NNavigationPaneBand Owner
		{
			get { return band; }
		}
	}

	internal partial class PaneHost
	{
		/// <summary>
		/// The navigation pane whose renderer paints the host and its toolbar.
		/// </summary>
		internal NNavigationPane m_Stylizer
		{
			get { return navigationPane; }
		}

		/// <summary>
		/// The toolbar at the bottom that holds the bands whose buttons do not fit.
		/// </summary>
		internal CommandToolbar BackButton
		{
			get { return commandToolbar; }
		}

		/// <summary>
		/// The height the user asked the buttons to take (0: as many as fit).
		/// </summary>
		internal int m_RequestedHeight
		{
			get { return preferredHeight; }
			set { preferredHeight = value; }
		}

		/// <summary>
		/// The height the host takes when availableHeight is free for it.
		/// </summary>
		internal int CalculateLayoutHeight(int availableHeight)
		{
			return CalcToolbarHeight(availableHeight);
		}

		/// <summary>
		/// Places the buttons and moves those that do not fit to the toolbar.
		/// </summary>
		internal void LayoutButtons()
		{
			LayoutElement();
			UpdateCommandMenu();
			Invalidate();
		}

		/// <summary>
		/// A press on the gripper starts resizing the host.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left || !GripperBounds.Contains(e.Location))
				return;
			isResizing = true;
			resizeAnchor = e.Location;
			Capture = true;
		}
	}

	/// <summary>
	/// Paints the navigation pane: its border and caption, the band buttons, the gripper above
	/// them and the toolbar below them.
	/// </summary>
	public class NNavigationPaneRenderer : NUIRenderer
	{
		public NNavigationPaneRenderer(NNavigationPane parent)
		{
			m_Parent = parent;
		}

		public virtual void DrawParentBorder(Graphics g)
		{
			Rectangle r = m_Parent.ClientRectangle;
			r.Width--;
			r.Height--;
			m_Pen.Color = m_Palette.m_ColorTable.m_ControlBorder.Color;
			g.DrawRectangle(m_Pen, r);
		}

		/// <summary>
		/// The caption: a band in a dark colour, the band's text left and its image right.
		/// </summary>
		internal virtual void DrawCaption(Graphics g, CaptionItem caption)
		{
			Rectangle r = caption.Bounds;
			if (r.Width <= 0 || r.Height <= 0)
				return;
			FillGradient(g, r, m_Palette.m_ColorTable.m_ControlDark.Color, m_Palette.m_ColorTable.m_ControlDark.Color);
			NUIItemRenderCache cache = caption.GetRenderCache(g);
			Rectangle text = NLayoutHelper.DeflateRect(r, caption.Padding);
			if (cache.Image != null)
			{
				g.DrawImage(cache.Image, cache.ImageBounds);
				text.Width -= cache.ImageBounds.Width + caption.ImageTextSpacing;
			}
			TextRenderer.DrawText(g, cache.Text, cache.Font, text, m_Palette.m_ColorTable.m_HighlightText.Color,
				TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
		}

		/// <summary>
		/// A band button: filled for its state (the selected band's as pressed), a line above it,
		/// its image and text.
		/// </summary>
		public virtual void DrawItem(Graphics g, NButtonItem button)
		{
			Rectangle r = button.Bounds;
			FillState(g, r, button.Checked, button.ItemState);
			m_Pen.Color = m_Palette.m_ColorTable.m_ControlBorder.Color;
			g.DrawLine(m_Pen, r.Left, r.Top, r.Right, r.Top);

			NUIItemRenderCache cache = button.GetRenderCache(g);
			if (cache.Image != null)
				g.DrawImage(cache.Image, cache.ImageBounds);
			if (!cache.TextBounds.IsEmpty)
				TextRenderer.DrawText(g, cache.Text, cache.Font, cache.TextBounds,
					button.Enabled ? m_Palette.m_ColorTable.m_ControlText.Color : SystemColors.GrayText, TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
		}

		/// <summary>
		/// The gripper the buttons' area is resized by.
		/// </summary>
		public virtual void DrawGripper(Graphics g, Rectangle r)
		{
			if (r.Width <= 0 || r.Height <= 0)
				return;
			Color color = m_Palette.m_ColorTable.m_ControlDark.Color;
			FillGradient(g, r, m_Palette.m_ColorTable.m_Control.Color, color);
			NGripperRenderer.DrawGripper(g, new Rectangle(r.Left + (r.Width - 36) / 2, r.Top, 36, r.Height), color, GripperStyle.DoubleCentered, Orientation.Vertical);
		}

		public virtual void DrawToolbarBackground(Graphics g, Rectangle r)
		{
			FillState(g, r, false, ItemState.Normal);
			m_Pen.Color = m_Palette.m_ColorTable.m_ControlBorder.Color;
			g.DrawLine(m_Pen, r.Left, r.Top, r.Right, r.Top);
		}

		/// <summary>
		/// A command of the pane's toolbar: its small image (the configure command: a drop-down
		/// arrow) on a fill for its state.
		/// </summary>
		public virtual void DrawToolbarCommand(Graphics g, NCommand command)
		{
			Rectangle r = command.m_State.m_rCommandRect;
			CommandState state = command.m_State.m_State;
			if (command.isChecked || state != CommandState.Default)
				FillState(g, r, command.isChecked || state == CommandState.Pushed, state == CommandState.Hovered ? ItemState.Hot : ItemState.Normal);

			Image image = command.m_Properties.l1lI1I11l1.m_Image;
			if (image != null)
				g.DrawImage(image, NLayoutHelper.CenterRect(r, new Size(16, 16)));
			else
				DrawArrow(g, NLayoutHelper.CenterRect(r, new Size(8, 4)), Direction.Down, m_Palette.m_ColorTable.m_ControlText.Color, true);
		}

		void FillState(Graphics g, Rectangle r, bool selected, ItemState state)
		{
			NPaletteColorTable t = m_Palette.m_ColorTable;
			if (selected)
				FillGradient(g, r, t.m_ButtonPressedBegin.Color, t.m_ButtonPressedEnd.Color);
			else if (state == ItemState.Hot || state == ItemState.Pressed)
				FillGradient(g, r, t.m_ButtonHotBegin.Color, t.m_ButtonHotEnd.Color);
			else
				FillGradient(g, r, t.m_ButtonNormalBegin.Color, t.m_ButtonNormalEnd.Color);
		}

		static void FillGradient(Graphics g, Rectangle r, Color begin, Color end)
		{
			if (r.Width <= 0 || r.Height <= 0)
				return;
			using (LinearGradientBrush brush = new LinearGradientBrush(r, begin, end, 90f))
				g.FillRectangle(brush, r);
		}

		internal NNavigationPane m_Parent;
	}

	internal class NavigationPaneDesigner : ControlDesigner
	{
	}

	/// <summary>
	/// The navigation pane's options dialog: which bands show a button, in which order.
	/// </summary>
	internal class NavigationPaneEditor : Form
	{
		internal NavigationPaneEditor(NNavigationPane pane)
		{
			Text = "Navigation Pane Options";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(300, 220);

			m_ButtonsListBox = new NListBox();
			m_ButtonsListBox.CheckBoxes = true;
			m_ButtonsListBox.Bounds = new Rectangle(8, 8, 196, 204);
			foreach (NNavigationPaneBand band in pane.Bands)
			{
				NListBoxItem item = new NListBoxItem(band);
				item.Text = band.Text;
				item.Checked = band.IsVisible;
				m_ButtonsListBox.Items.Add(item);
			}
			Controls.Add(m_ButtonsListBox);

			AddButton("Move &Up", 8, DialogResult.None).Click += delegate { Move(-1); };
			AddButton("Move &Down", 40, DialogResult.None).Click += delegate { Move(1); };
			AcceptButton = AddButton("OK", 156, DialogResult.OK);
			CancelButton = AddButton("Cancel", 188, DialogResult.Cancel);
		}

		Button AddButton(string text, int top, DialogResult result)
		{
			Button button = new Button();
			button.Text = text;
			button.DialogResult = result;
			button.Bounds = new Rectangle(212, top, 80, 24);
			Controls.Add(button);
			return button;
		}

		/// <summary>
		/// Moves the selected band up (-1) or down (1) in the list.
		/// </summary>
		void Move(int offset)
		{
			int index = m_ButtonsListBox.SelectedIndex;
			int target = index + offset;
			if (index < 0 || target < 0 || target >= m_ButtonsListBox.Items.Count)
				return;
			NListBoxItem item = m_ButtonsListBox.Items[index];
			m_ButtonsListBox.Items.RemoveAt(index);
			m_ButtonsListBox.Items.Insert(target, item);
			m_ButtonsListBox.SelectedIndex = target;
		}

		internal NListBox m_ButtonsListBox;
	}

	/// <summary>
	/// Shows the configure menu of a navigation pane (more or fewer buttons, options, the bands
	/// to show) below the mouse and passes the chosen command to the pane.
	/// </summary>
	internal class ToolbarCustomizer
	{
		internal static readonly ToolbarCustomizer Default = new ToolbarCustomizer();

		internal void DisableCaptiosUIForControl(NNavigationPane pane)
		{
			if (pane == null)
				return;
			NContextMenu menu = new NContextMenu();
			menu.Commands.AddRange(pane.GetConfigureCommands());
			menu.CommandClick += delegate(object sender, CommandEventArgs e) { pane.OnConfigureCommandClicked(e); };
			menu.Show(pane, Control.MousePosition);
			menu.Dispose();
		}
	}
}
