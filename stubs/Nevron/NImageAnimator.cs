// Stand-in for the outside Nevron.UI library's image animation: a surface that shows an image in a
// rectangle (INImageAnimationSurface), the settings of the animation (NImageAnimationInfo) and the
// animator that plays it (NImageAnimator). The animator slides and/or fades the surface's image in
// (or out, when Hide is set) over Steps frames, one frame each Interval milliseconds, on a Windows
// Forms timer.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Nevron.UI
{
	public interface INImageAnimationSurface
	{
		NImageAnimationInfo AnimationInfo { get; }
		/// <summary>The image to animate, read once when the animation starts.</summary>
		Image AnimationImage { get; set; }
		/// <summary>The rectangle the whole image occupies when fully shown.</summary>
		Rectangle AnimationSurface { get; }
		/// <summary>The part of AnimationImage that is shown.</summary>
		Rectangle SourceRect { get; }
		void OnAnimationStarted(Rectangle dest, Rectangle src);
		/// <summary>Draw src of current into dest; current stays valid until the next step or the end.</summary>
		void OnAnimationStep(Image current, Rectangle dest, Rectangle src);
		void OnAnimationEnded();
		void OnAnimationBroken();
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class NImageAnimationInfo
	{
		/// <summary>Whether the image fades (its opacity follows the shown part).</summary>
		[DefaultValue(true)]
		public bool Fade
		{
			get { return m_bFade; }
			set { m_bFade = value; }
		}

		/// <summary>Whether the image slides (the shown height grows or shrinks from the top edge).</summary>
		[DefaultValue(true)]
		public bool Slide
		{
			get { return m_bSlide; }
			set { m_bSlide = value; }
		}

		/// <summary>When true the image is animated out, otherwise in.</summary>
		[DefaultValue(false)]
		public bool Hide
		{
			get { return m_bHide; }
			set { m_bHide = value; }
		}

		[DefaultValue(10)]
		public int Steps
		{
			get { return m_iSteps; }
			set { m_iSteps = value; }
		}

		/// <summary>Milliseconds between two steps; a negative interval disables the animation.</summary>
		[DefaultValue(10)]
		public int Interval
		{
			get { return m_iInterval; }
			set { m_iInterval = value; }
		}

		[Browsable(false)]
		public bool Animatable
		{
			get { return m_iInterval >= 0 && m_iSteps > 0 && (m_bFade || m_bSlide); }
		}

		bool m_bFade = true;
		bool m_bSlide = true;
		bool m_bHide;
		int m_iSteps = 10;
		int m_iInterval = 10;
	}

	public sealed class NImageAnimator
	{
		NImageAnimator()
		{
		}

		/// <summary>
		/// Starts animating the surface's image as its AnimationInfo says. A surface that is still
		/// animating is broken off first; a surface with no image or an info that is not animatable
		/// is broken off at once.
		/// </summary>
		public void Animate(INImageAnimationSurface surface)
		{
			Animation running = (Animation)m_Running[surface];
			if (running != null)
				running.Stop(true);

			NImageAnimationInfo info = surface.AnimationInfo;
			Image image = surface.AnimationImage;
			if (image == null || !info.Animatable)
			{
				surface.OnAnimationBroken();
				return;
			}

			Animation animation = new Animation(this, surface, info, image);
			m_Running[surface] = animation;
			animation.Start();
		}

		public static readonly NImageAnimator Instance = new NImageAnimator();

		readonly Hashtable m_Running = new Hashtable();

		sealed class Animation
		{
			internal Animation(NImageAnimator owner, INImageAnimationSurface surface, NImageAnimationInfo info, Image image)
			{
				m_Owner = owner;
				m_Surface = surface;
				m_Image = image;
				m_bFade = info.Fade;
				m_bSlide = info.Slide;
				m_bHide = info.Hide;
				m_iSteps = info.Steps;
				m_Dest = surface.AnimationSurface;
				m_Src = surface.SourceRect;

				m_Timer = new Timer();
				m_Timer.Interval = System.Math.Max(1, info.Interval);
				m_Timer.Tick += delegate { NextStep(); };
			}

			internal void Start()
			{
				Rectangle dest, src;
				GetRects(Shown(0), out dest, out src);
				m_Surface.OnAnimationStarted(dest, src);
				m_Timer.Start();
			}

			void NextStep()
			{
				m_iStep++;
				float shown = Shown(m_iStep);
				Rectangle dest, src;
				GetRects(shown, out dest, out src);

				Image previous = m_Frame;
				m_Frame = m_bFade ? Faded(shown) : m_Image;
				m_Surface.OnAnimationStep(m_Frame, dest, src);
				DisposeFrame(previous);

				if (m_iStep >= m_iSteps)
					Stop(false);
			}

			/// <summary>
			/// Ends the animation; the surface is told it broke off or ended, then the last frame is
			/// released (the surface drops it when told).
			/// </summary>
			internal void Stop(bool broken)
			{
				m_Timer.Stop();
				m_Timer.Dispose();
				m_Owner.m_Running.Remove(m_Surface);

				if (broken)
					m_Surface.OnAnimationBroken();
				else
					m_Surface.OnAnimationEnded();

				DisposeFrame(m_Frame);
				m_Frame = null;
			}

			/// <summary>The shown part of the image (0..1) after the given step.</summary>
			float Shown(int step)
			{
				float done = (float)step / m_iSteps;
				return m_bHide ? 1 - done : done;
			}

			/// <summary>
			/// Sliding shows the bottom part of the image in the top part of the surface, as if the
			/// image were pulled down from (or pushed up under) the surface's top edge.
			/// </summary>
			void GetRects(float shown, out Rectangle dest, out Rectangle src)
			{
				dest = m_Dest;
				src = m_Src;
				if (!m_bSlide)
					return;

				dest.Height = (int)System.Math.Round(m_Dest.Height * shown);
				src.Height = (int)System.Math.Round(m_Src.Height * shown);
				src.Y = m_Src.Bottom - src.Height;
			}

			Image Faded(float opacity)
			{
				Bitmap frame = new Bitmap(m_Image.Width, m_Image.Height, PixelFormat.Format32bppArgb);
				ColorMatrix matrix = new ColorMatrix();
				matrix.Matrix33 = opacity;
				using (ImageAttributes attributes = new ImageAttributes())
				using (Graphics g = Graphics.FromImage(frame))
				{
					attributes.SetColorMatrix(matrix);
					g.DrawImage(m_Image, new Rectangle(0, 0, frame.Width, frame.Height),
						0, 0, m_Image.Width, m_Image.Height, GraphicsUnit.Pixel, attributes);
				}
				return frame;
			}

			void DisposeFrame(Image frame)
			{
				// The surface owns its image; only the faded copies are the animator's.
				if (frame != null && frame != m_Image)
					frame.Dispose();
			}

			readonly NImageAnimator m_Owner;
			readonly INImageAnimationSurface m_Surface;
			readonly Image m_Image;
			readonly Timer m_Timer;
			readonly bool m_bFade, m_bSlide, m_bHide;
			readonly int m_iSteps;
			readonly Rectangle m_Dest, m_Src;
			int m_iStep;
			Image m_Frame;
		}
	}
}
