using System;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Controls.Tests
{
    /// <summary>
    /// Passes the evaluation screen as an evaluating user does: the first licensed control of the
    /// process shows it, and Evaluate is pressed on it.
    /// </summary>
    internal static class EvaluationScreen
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void PassAtStart()
        {
            using (Press("evaluateButton"))
            using (new NButton())
            {
            }
        }

        /// <summary>
        /// A timer that, once the screen is open, presses its button of that name and keeps the
        /// screen in Pressed.
        /// </summary>
        internal static Timer Press(string buttonName)
        {
            Pressed = null;
            return WhenShown<EvaluationNagScreen>(50, delegate(EvaluationNagScreen screen)
            {
                Pressed = screen;
                ((Button)screen.Controls[buttonName]).PerformClick();
            });
        }

        /// <summary>
        /// A started timer that, once a form of type T shows (a modal dialog), stops and hands the
        /// form to act.
        /// </summary>
        internal static Timer WhenShown<T>(int interval, Action<T> act) where T : Form
        {
            Timer timer = new Timer { Interval = interval };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    T shown = form as T;
                    if (shown == null || !shown.Visible)
                        continue;
                    timer.Stop();
                    act(shown);
                    return;
                }
            };
            timer.Start();
            return timer;
        }

        internal static EvaluationNagScreen Pressed;
    }
}
