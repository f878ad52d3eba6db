/*
 * Builds an order from the form's fields and sends it to the sales service. A single client,
 * created in the constructor with its completion handler attached once, serves every button press.
 * The handler then shows either the error message or the service's string answer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FENTARO.ServiceReference1;

namespace FENTARO.Views
{
    public partial class OrderEntryView : UserControl
    {
        private SalesServiceClient context;

        public OrderEntryView()
        {
            InitializeComponent();
            context = new SalesServiceClient();
            context.AddOrderCompleted += new System.EventHandler<AddOrderCompletedEventArgs>(context_AddOrderCompleted);
        }

        private void AddOrderButton_Click(object sender, RoutedEventArgs e)
        {
            // The server assigns the OrderID; its answer is the new order's id.
            Order order = new Order();
            // int.Parse and decimal.Parse throw FormatException on text that is not a number in
            // the current culture, empty text included, before any call is sent.
            order.CustomerID = int.Parse(this.xCustomerIDTextBox.Text);
            order.Description = this.xDescriptionTextBox.Text;
            order.Amount = decimal.Parse(this.xAmountTextBox.Text);
            order.IsShipped = this.xIsShippedCheckBox.IsChecked == true;
            order.DateOfOrder = DateTime.Now;
            context.AddOrderAsync(order);
        }

        void context_AddOrderCompleted(object sender, AddOrderCompletedEventArgs e)
        {
            // Checking Error first keeps e.Result from rethrowing the failure.
            if (e.Error != null)
            {
                this.xResultTextBlock.Text = e.Error.Message;
            }
            else
            {
                this.xResultTextBlock.Text = e.Result;
            }
        }
    }
}
