/*
 * Shows one customer's orders. Each navigation to the page creates a new service client,
 * subscribes to its orders-for-customer completion event, and starts the request only when the
 * query string has "customerid". The handler then binds the returned orders to the list box.
 */
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using FENTARO.WP7.CodeCampService;

namespace FENTARO.WP7.Views
{
    public partial class OrdersPage : PhoneApplicationPage
    {
        public SalesServiceClient context;
        
        public OrdersPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            context = new SalesServiceClient();
            context.GetOrdersForCustomerCompleted += new System.EventHandler<GetOrdersForCustomerCompletedEventArgs>(context_GetOrdersForCustomerCompleted);
            if (this.NavigationContext.QueryString.ContainsKey("customerid")) {
                // The value must parse as an Int32, so "42" requests customer 42, while a
                // non-numeric value throws before any request is sent.
                context.GetOrdersForCustomerAsync(System.Convert.ToInt32(this.NavigationContext.QueryString["customerid"].ToString()));
            }
            
        }

        void context_GetOrdersForCustomerCompleted(object sender, GetOrdersForCustomerCompletedEventArgs e)
        {
            // The result is an ObservableCollection of Order, and it replaces the list's items as
            // a whole.
            this.xListBox.ItemsSource = e.Result;
        }

        
    }
}
