using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace FENTARO.WP7
{
    public partial class App : Application
    {
        public PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            InitializeComponent();
            // The platform navigates this frame to the manifest's start page (Views/OrdersPage.xaml);
            // it becomes the root visual once that page is shown.
            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += this.RootFrame_Navigated;
        }

        private void RootFrame_Navigated(object sender, NavigationEventArgs e)
        {
            this.RootVisual = RootFrame;
            RootFrame.Navigated -= this.RootFrame_Navigated;
        }
    }
}
