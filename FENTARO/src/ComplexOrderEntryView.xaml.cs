/*
 * Code-behind for a user control whose content is defined entirely by its markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace FENTARO
{
    public partial class ComplexOrderEntryView : UserControl
    {
        public ComplexOrderEntryView()
        {
            InitializeComponent();
        }
    }
}
