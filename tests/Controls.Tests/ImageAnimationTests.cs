/*
 * Runs NImageAnimator.Instance against RecordingSurface. That surface logs the started, ended and
 * broken callbacks, the destination height of each step and the alpha of a bottom pixel in each
 * frame. Each step's slice rectangles are checked as they arrive, and the totals are compared once
 * the ended callback sets Done. A second test loads an embedded bitmap and an image list through
 * NResourceHelper and checks that a missing name throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class ImageAnimationTests
    {
        private class RecordingSurface : INImageAnimationSurface
        {
            /// <summary>
            /// Info carries the animation's settings. The test sets the step count, the interval
            /// and the hide flag before starting.
            /// </summary>
            public readonly NImageAnimationInfo Info = new NImageAnimationInfo();
            public readonly Bitmap Image = new Bitmap(10, 20);
            public readonly List<string> Calls = new List<string>();
            public readonly List<int> StepHeights = new List<int>();
            public readonly List<int> StepAlphas = new List<int>();
            public bool Done;

            public NImageAnimationInfo AnimationInfo { get { return Info; } }
            /// <summary>
            /// The setter ignores any image handed back, so the surface keeps the image the test
            /// painted.
            /// </summary>
            public Image AnimationImage { get { return Image; } set { } }
            public Rectangle AnimationSurface { get { return new Rectangle(0, 0, 10, 20); } }
            public Rectangle SourceRect { get { return new Rectangle(0, 0, 10, 20); } }

            public void OnAnimationStarted(Rectangle dest, Rectangle src)
            {
                Calls.Add("started " + dest.Height);
            }

            /// <summary>
            /// Each step's destination and source heights must match, and the source must end at
            /// the image's bottom row, 20. Each step therefore shows a shorter lower part of the
            /// image. The alpha is read at (0, 19), the bottom-left pixel, which stays inside every
            /// non-empty slice.
            /// </summary>
            public void OnAnimationStep(Image current, Rectangle dest, Rectangle src)
            {
                StepHeights.Add(dest.Height);
                Assert.Equal(src.Height, dest.Height);
                Assert.Equal(20, src.Bottom);
                StepAlphas.Add(((Bitmap)current).GetPixel(0, 19).A);
            }

            public void OnAnimationEnded()
            {
                Calls.Add("ended");
                Done = true;
            }

            public void OnAnimationBroken()
            {
                Calls.Add("broken");
            }
        }

        [Fact]
        public void AnimatorSlidesAndFadesTheSurfaceImageOutStepByStepToTheEnd()
        {
            RecordingSurface surface = new RecordingSurface();
            using (Graphics g = Graphics.FromImage(surface.Image))
                g.Clear(Color.Red);
            surface.Info.Steps = 4;
            surface.Info.Interval = 1;
            surface.Info.Hide = true;

            NImageAnimator.Instance.Animate(surface);
            Stopwatch watch = Stopwatch.StartNew();
            // The loop keeps messages flowing while it waits for OnAnimationEnded to set Done, for
            // at most 10 s.
            while (!surface.Done && watch.ElapsedMilliseconds < 10000)
                Application.DoEvents();

            Assert.Equal(new[] { "started 20", "ended" }, surface.Calls);
            // With 4 steps over a height of 20, each step takes 20 / 4 = 5 pixels off, giving 15,
            // 10, 5 and 0.
            Assert.Equal(new[] { 15, 10, 5, 0 }, surface.StepHeights);
            // Hiding lowers alpha from 255 by a quarter per step: 191.25, 127.5, 63.75 and 0. Each
            // recorded value is checked within 2 of its rounded figure.
            int[] alphas = { 191, 128, 64, 0 };
            for (int i = 0; i < alphas.Length; i++)
                Assert.InRange(surface.StepAlphas[i], alphas[i] - 2, alphas[i] + 2);
            // The surface's own image is left to the surface.
            Assert.Equal(Color.Red.ToArgb(), surface.Image.GetPixel(0, 19).ToArgb());
        }

        [Fact]
        public void ResourceHelperLoadsEmbeddedPlaceholdersAndCutsAStripIntoAnImageList()
        {
            // The bitmap is looked up by the type NControl, a file name and a resource namespace.
            // The result is 19 by 19 with a transparent centre.
            using (Bitmap arrow = NResourceHelper.BitmapFromResource(typeof(NControl), "ExpandNormal.png",
                "Nevron.UI.WinForm.Controls.Expanders.Images.LunaBlue"))
            {
                Assert.Equal(new Size(19, 19), arrow.Size);
                Assert.Equal(0, arrow.GetPixel(9, 9).A);
            }

            // The strip is cut into 16 by 16 images, ten in this one.
            using (ImageList list = NResourceHelper.ImageListFromBitmap(typeof(NControl), new Size(16, 16), Color.Silver,
                "Standard.bmp", "Nevron.UI.WinForm.Controls.Resources"))
                Assert.Equal(10, list.Images.Count);

            // A name with no matching resource throws ArgumentException rather than returning
            // null.
            Assert.Throws<ArgumentException>(() => NResourceHelper.BitmapFromResource(typeof(NControl), "Missing.png", "Nevron.UI.WinForm.Controls.Resources"));
        }
    }
}
