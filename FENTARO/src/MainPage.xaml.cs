/*
 * Hosts a content area whose child is replaced with a new view when a button is clicked, chosen by
 * the button's caption.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using FENTARO.Views;
using System.Windows.Media.Animation;
namespace FENTARO
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button showViewButton = sender as Button;
            // The caption text itself selects the view, so a button whose content differs from
            // every case shows nothing new.
            string viewName = showViewButton.Content.ToString();
            switch (viewName)
            {
                case "Customer View":
                    // Each click creates a fresh view instance, discarding any state in the
                    // previous one.
                    this.xContentBorder.Child = new FENTARO.Views.CustomerView();
                    break;
                case "Order Entry View":
                    this.xContentBorder.Child = new FENTARO.Views.OrderEntryView();
                    break;
                case "Complex Order Entry View":
                    this.xContentBorder.Child = new FENTARO.ComplexOrderEntryView();
                    break;

                // Unmatched captions leave the current content unchanged.
                default:
                    break;
            }
        }
    }
}
