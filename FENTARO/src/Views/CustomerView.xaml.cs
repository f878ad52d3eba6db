/*
 * Fills the list box with the customers the sales service returns: the constructor starts the
 * asynchronous call, and the completion handler binds the result as the list's items.
 */
using System.Windows.Controls;
using FENTARO.ServiceReference1;

namespace FENTARO.Views
{
    public partial class CustomerView : UserControl
    {
        public CustomerView()
        {
            InitializeComponent();
            SalesServiceClient context = new SalesServiceClient();
            context.GetCustomersCompleted += new System.EventHandler<GetCustomersCompletedEventArgs>(context_GetCustomersCompleted);
            // The call returns at once, so ItemsSource stays unset until the handler runs.
            context.GetCustomersAsync();
        }

        void context_GetCustomersCompleted(object sender, GetCustomersCompletedEventArgs e)
        {
            // e.Result rethrows a failed call's error; App's UnhandledException handler reports it.
            this.xListBox.ItemsSource = e.Result;
        }
    }
}
