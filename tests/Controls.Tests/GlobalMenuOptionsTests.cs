/*
 * Checks that the global menu settings from NUIManager.MenuSettings reach menu windows and
 * toolbars. It also checks that out-of-range values are refused and that the settings editor
 * writes changes back only when closed with OK. These settings are global state, so Dispose, which
 * xUnit calls after each test, resets them and no test carries its values into another.
 */
using System;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class GlobalMenuOptionsTests : IDisposable
    {
        private readonly NGlobalMenuOptions options = NUIManager.MenuSettings;

        public void Dispose()
        {
            options.Reset();
        }

        [Fact]
        public void GlobalMenuOptionsReachTheMenusAndToolbars()
        {
            options.Animation = MenuAnimation.None;
            options.DropDownDelay = 400;
            options.ShadowOffset = 7;
            using (NMenuWindow menu = new NMenuWindow())
            using (NToolbar toolbar = new NToolbar())
            {
                // Animation is read when asked, not fixed when the menu is built: the same menu
                // switches to animating after the setting changes.
                Assert.False(menu.ShouldAnimate());
                Assert.Equal(400, toolbar.m_Timer.Interval);
                // The shadow offset lands on a static depth on MenuShadowWindow, not on this menu
                // instance.
                Assert.Equal(7, MenuShadowWindow.Depth);
                options.Animation = MenuAnimation.Slide;
                Assert.True(menu.ShouldAnimate());
            }
        }

        [Fact]
        public void SettingsOutOfRangeAreRefusedAndTheEditorWritesBackOnlyOnOK()
        {
            // Each refused value throws and leaves the old value in place, so the shadow offset is
            // still 4 after the rejected 11.
            Assert.Throws<ArgumentException>(() => options.ShadowOffset = 11);
            Assert.Throws<ArgumentException>(() => options.AnimationLength = 40);
            Assert.Throws<ArgumentException>(() => options.DropDownDelay = 1001);
            Assert.Throws<ArgumentNullException>(() => options.DefaultMenuType = null);
            Assert.Equal(4, options.ShadowOffset);

            // Cancel runs first, so HasShadow is still set when the OK pass begins. After OK, the
            // editor's change is written back and HasShadow is false.
            foreach (DialogResult answer in new[] { DialogResult.Cancel, DialogResult.OK })
            {
                // The callback gets the open dialog, edits the page's object and sets
                // DialogResult. That closes the modal dialog, and the same value comes back from
                // ShowEditor.
                Timer timer = EvaluationScreen.WhenShown<PropertyPageDialog>(50, delegate(PropertyPageDialog dialog)
                {
                    ((NGlobalMenuOptions)dialog.m_Page.EditedObject).HasShadow = false;
                    dialog.DialogResult = answer;
                });
                Assert.Equal(answer, options.ShowEditor());
                timer.Dispose();
                Assert.Equal(answer == DialogResult.Cancel, options.HasShadow);
            }
        }
    }
}
