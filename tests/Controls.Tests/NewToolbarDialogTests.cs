/*
 * Opens the customize form of an NCommandBarsManager on a shown form and presses its New button. A
 * timer callback fills in the NewToolbarDialog that appears. The test then checks that the new
 * toolbar has the chosen name and dock and heads both the manager's list and the customize form's
 * list.
 */
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class NewToolbarDialogTests
    {
        [Fact]
        public void NewInCustomizeFormAddsTheToolbarEntered()
        {
            using (Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(400, 300) })
            {
                NCommandBarsManager manager = new NCommandBarsManager(form);
                form.Show();
                Application.DoEvents();
                manager.ShowEditor();
                CustomizeForm customize = manager.CustomizeForm;
                // Controls[1] of the toolbars tab page is the New button the test presses.
                Button newButton = (Button)customize.m_tabPageToolbars.Controls[1];

                string proposed = null;
                // In the dialog: the proposed name is replaced, the dock set to Bottom, OK pressed.
                using (EvaluationScreen.WhenShown<NewToolbarDialog>(50, delegate(NewToolbarDialog dialog)
                {
                    proposed = dialog.Controls["m_NameTextBox"].Text;
                    dialog.Controls["m_NameTextBox"].Text = "Tools";
                    ((NComboBox)dialog.Controls["m_DockComboBox"]).SelectedIndex = 2;
                    ((Button)dialog.Controls["m_OKButton"]).PerformClick();
                }))
                    newButton.PerformClick();

                // "Custom 1" is the name offered before it was replaced, and index 2 of the dock
                // combo is what yields DockStyle.Bottom below.
                Assert.Equal("Custom 1", proposed);
                NDockingToolbar toolbar = manager.DockingToolbars[0];
                Assert.Equal("Tools", toolbar.Text);
                Assert.Equal(DockStyle.Bottom, toolbar.m_DockStyle);
                Assert.Same(toolbar, customize.m_ToolbarList.Items[0]);
                customize.Close();
            }
        }
    }
}
