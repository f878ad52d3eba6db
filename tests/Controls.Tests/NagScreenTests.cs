/*
 * Checks the screen shown when the first licensed control of a process is created. Each test
 * resets a static flag so that its next control shows the screen again. A timer from
 * EvaluationScreen.Press clicks the named button, so the control's construction can finish.
 */
using System;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class NagScreenTests
    {
        /// <summary>
        /// Makes a licensed control as the first of the process, the timer pressing the screen's button.
        /// </summary>
        static void MakeFirstControl(string buttonName)
        {
            // Clearing the flag makes the NCheckBox created next count as the first control again.
            NUIManager.s_EvaluationScreenShown = false;
            using (Timer timer = EvaluationScreen.Press(buttonName))
            using (NCheckBox box = new NCheckBox())
                Assert.False(box.IsDisposed);
        }

        [Fact]
        public void FirstControlShowsScreenAndEvaluateGoesOn()
        {
            MakeFirstControl("evaluateButton");
            EvaluationNagScreen screen = EvaluationScreen.Pressed;
            Assert.NotNull(screen);
            Assert.True(screen.IsDisposed);
            Assert.Equal("Nevron User Interface Evaluation Mode", screen.Text);
            Assert.Contains("evaluation", screen.MessageLabel.Text);

            // Once a process: the next controls are made without it.
            using (Timer timer = EvaluationScreen.Press("evaluateButton"))
            using (NButton button = new NButton())
            {
                // The pump gives a screen, were one shown, time to be pressed; Pressed stays null
                // because the flag is still set.
                FormTests.Pump(() => false, 200);
                Assert.Null(EvaluationScreen.Pressed);
            }
        }

        [Fact]
        public void ExitEndsTheApplicationsMessageLoop()
        {
            MakeFirstControl("exitButton");
            Assert.True(EvaluationScreen.Pressed.IsDisposed);

            bool timedOut = false;
            using (Form main = new Form())
            using (Timer safety = new Timer { Interval = 5000 })
            {
                // The exit pressed earlier is expected to end this loop; if it does not, the
                // safety timer closes the form after 5 s and records the time-out.
                safety.Tick += delegate { timedOut = true; main.Close(); };
                safety.Start();
                Application.Run(main);
            }
            Assert.False(timedOut);
        }
    }
}
