/*
 * Exercises the sales service's generated asynchronous clients against a live service host on the
 * loopback address. xUnit builds a new instance of the class for each test, so every test starts
 * its own host in a field initializer and closes it in Dispose. Each test drives the two clients,
 * for the SalesService and CodeCampService paths, through Call, which turns event-based completion
 * into a blocking wait. The assertions expect IDs to start at "1" in each test, so they depend on
 * each new host starting with an empty store.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using FENTARO.SalesServiceServer;
using FENTARO.ServiceReference1;
using Xunit;
using PhoneClient = FENTARO.WP7.CodeCampService.SalesServiceClient;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FENTARO.Tests
{
    public class SalesServiceClientTests : IDisposable
    {
        /// <summary>
        /// The port is fixed, so two hosts cannot run at once. That is why the assembly attribute
        /// turns off parallel test runs.
        /// </summary>
        private const int Port = 8741;
        /// <summary>
        /// Runs again for each test instance, before the test body, so every test gets its own open
        /// host.
        /// </summary>
        private readonly ServiceHost host = SalesServer.Start(Port);

        public void Dispose()
        {
            host.Close();
        }

        private static EndpointAddress Address(string path)
        {
            return new EndpointAddress("http://127.0.0.1:" + Port + "/" + path);
        }

        // Starts one asynchronous call and answers the arguments of its completed event.
        private static T Call<T>(Action<EventHandler<T>> subscribe, Action start) where T : AsyncCompletedEventArgs
        {
            T result = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            // The handler is attached before start runs, so a completion that arrives at once is
            // not missed.
            subscribe((sender, e) => { result = e; done.Set(); });
            start();
            // Wait returns false after 30 seconds, so a call that never completes fails the test
            // instead of hanging it.
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "no completed event");
            return result;
        }

        private static Customer NewCustomer(string firstName, string state)
        {
            // Only the first name and state vary, because the tests match customers by those two
            // fields.
            return new Customer { FirstName = firstName, LastName = "Smith", State = state, City = "Austin" };
        }

        [Fact]
        public void BrowserClientAddsAndFindsCustomers()
        {
            SalesServiceClient client = new SalesServiceClient(new BasicHttpBinding(), Address("SalesService"));
            Assert.Equal("1", Call<AddCustomerCompletedEventArgs>(h => client.AddCustomerCompleted += h, () => client.AddCustomerAsync(NewCustomer("Ann", "TX"))).Result);
            Assert.Equal("2", Call<AddCustomerCompletedEventArgs>(h => client.AddCustomerCompleted += h, () => client.AddCustomerAsync(NewCustomer("Bob", "WA"))).Result);

            // Expects the customers back in the order they were added.
            Assert.Equal(new[] { "Ann", "Bob" }, Call<GetCustomersCompletedEventArgs>(h => client.GetCustomersCompleted += h, () => client.GetCustomersAsync()).Result.Select(c => c.FirstName));
            Assert.Equal("Bob", Call<GetCustomerByIDCompletedEventArgs>(h => client.GetCustomerByIDCompleted += h, () => client.GetCustomerByIDAsync(2)).Result.FirstName);
            // An unknown ID completes without an error and gives a null Result.
            Assert.Null(Call<GetCustomerByIDCompletedEventArgs>(h => client.GetCustomerByIDCompleted += h, () => client.GetCustomerByIDAsync(9)).Result);
            Assert.Equal("Ann", Call<GetCustomersByStateCompletedEventArgs>(h => client.GetCustomersByStateCompleted += h, () => client.GetCustomersByStateAsync("TX")).Result.Single().FirstName);
        }

        [Fact]
        public void BrowserClientAddsAndFindsOrders()
        {
            SalesServiceClient client = new SalesServiceClient(new BasicHttpBinding(), Address("SalesService"));
            Call<AddCustomerCompletedEventArgs>(h => client.AddCustomerCompleted += h, () => client.AddCustomerAsync(NewCustomer("Ann", "TX")));
            // This order is shipped and belongs to customer 1. The next one, for customer 7,
            // leaves IsShipped at its default false, so it is the only unshipped order.
            Order shipped = new Order { CustomerID = 1, Amount = 12.5m, Description = "Books", IsShipped = true, DateOfOrder = new DateTime(2026, 1, 2) };
            Assert.Equal("1", Call<AddOrderCompletedEventArgs>(h => client.AddOrderCompleted += h, () => client.AddOrderAsync(shipped)).Result);
            Assert.Equal("2", Call<AddOrderCompletedEventArgs>(h => client.AddOrderCompleted += h, () => client.AddOrderAsync(new Order { CustomerID = 7, Description = "Pens" })).Result);

            Order read = Call<GetOrderByIDCompletedEventArgs>(h => client.GetOrderByIDCompleted += h, () => client.GetOrderByIDAsync(1)).Result;
            // Compares boxed values field by field. DateOfOrder is nullable, so .Value unwraps it
            // for the comparison.
            Assert.Equal(new object[] { 12.5m, "Books", true, new DateTime(2026, 1, 2) }, new object[] { read.Amount, read.Description, read.IsShipped, read.DateOfOrder.Value });
            Assert.Equal(2, Call<GetOrdersCompletedEventArgs>(h => client.GetOrdersCompleted += h, () => client.GetOrdersAsync()).Result.Count);
            Assert.Equal("Books", Call<GetOrdersForCustomerCompletedEventArgs>(h => client.GetOrdersForCustomerCompleted += h, () => client.GetOrdersForCustomerAsync(1)).Result.Single().Description);
            Assert.Equal("Pens", Call<GetUnshippedOrdersCompletedEventArgs>(h => client.GetUnshippedOrdersCompleted += h, () => client.GetUnshippedOrdersAsync()).Result.Single().Description);

            // Before this call customer 1 has one order. The count check below expects MakeOrders
            // to add one more for that customer.
            Assert.True(Call<MakeOrdersCompletedEventArgs>(h => client.MakeOrdersCompleted += h, () => client.MakeOrdersAsync()).Result);
            Assert.Equal(2, Call<GetOrdersForCustomerCompletedEventArgs>(h => client.GetOrdersForCustomerCompleted += h, () => client.GetOrdersForCustomerAsync(1)).Result.Count);
        }

        [Fact]
        public void BrowserClientOpensAndCloses()
        {
            SalesServiceClient client = new SalesServiceClient(new BasicHttpBinding(), Address("SalesService"));
            // Open and close report only success or failure, so their completed events use the
            // plain AsyncCompletedEventArgs, and a null Error means success.
            Assert.Null(Call<AsyncCompletedEventArgs>(h => client.OpenCompleted += h, () => client.OpenAsync()).Error);
            Assert.Equal(CommunicationState.Opened, client.State);
            Assert.Null(Call<AsyncCompletedEventArgs>(h => client.CloseCompleted += h, () => client.CloseAsync()).Error);
            Assert.Equal(CommunicationState.Closed, client.State);
        }

        [Fact]
        public void PhoneClientAddsAndFindsCustomers()
        {
            // The same host also answers on the CodeCampService path, and this client is used only
            // against that path.
            PhoneClient client = new PhoneClient(new BasicHttpBinding(), Address("CodeCampService"));
            Assert.Equal("1", Call<AddCustomerCompletedEventArgs>(h => client.AddCustomerCompleted += h, () => client.AddCustomerAsync(NewCustomer("Ann", "TX"))).Result);
            Assert.Equal("Ann", Call<GetCustomersCompletedEventArgs>(h => client.GetCustomersCompleted += h, () => client.GetCustomersAsync()).Result.Single().FirstName);
            Assert.Equal("TX", Call<GetCustomerByIDCompletedEventArgs>(h => client.GetCustomerByIDCompleted += h, () => client.GetCustomerByIDAsync(1)).Result.State);
            // A state with no customers gives an empty list, not null.
            Assert.Empty(Call<GetCustomersByStateCompletedEventArgs>(h => client.GetCustomersByStateCompleted += h, () => client.GetCustomersByStateAsync("WA")).Result);
        }

        [Fact]
        public void PhoneClientAddsAndFindsOrders()
        {
            PhoneClient client = new PhoneClient(new BasicHttpBinding(), Address("CodeCampService"));
            Call<AddCustomerCompletedEventArgs>(h => client.AddCustomerCompleted += h, () => client.AddCustomerAsync(NewCustomer("Ann", "TX")));
            Assert.Equal("1", Call<AddOrderCompletedEventArgs>(h => client.AddOrderCompleted += h, () => client.AddOrderAsync(new Order { CustomerID = 1, Description = "Books", IsShipped = true })).Result);
            // After the one shipped order, the assertions below expect MakeOrders to add order 2
            // as an unshipped order for customer 1.
            Assert.True(Call<MakeOrdersCompletedEventArgs>(h => client.MakeOrdersCompleted += h, () => client.MakeOrdersAsync()).Result);

            Assert.Equal(2, Call<GetOrdersCompletedEventArgs>(h => client.GetOrdersCompleted += h, () => client.GetOrdersAsync()).Result.Count);
            Assert.Equal("Books", Call<GetOrderByIDCompletedEventArgs>(h => client.GetOrderByIDCompleted += h, () => client.GetOrderByIDAsync(1)).Result.Description);
            Assert.Equal(2, Call<GetOrdersForCustomerCompletedEventArgs>(h => client.GetOrdersForCustomerCompleted += h, () => client.GetOrdersForCustomerAsync(1)).Result.Count);
            // Order 1 was shipped, so the single unshipped order must be the one MakeOrders added.
            Assert.Equal(2, Call<GetUnshippedOrdersCompletedEventArgs>(h => client.GetUnshippedOrdersCompleted += h, () => client.GetUnshippedOrdersAsync()).Result.Single().OrderID);
        }

        [Fact]
        public void UnreachableServerReachesError()
        {
            // Closing the host before the call leaves no listener on the port. Dispose still calls
            // Close again after the test.
            host.Close();
            SalesServiceClient client = new SalesServiceClient(new BasicHttpBinding(), Address("SalesService"));
            GetCustomersCompletedEventArgs e = Call<GetCustomersCompletedEventArgs>(h => client.GetCustomersCompleted += h, () => client.GetCustomersAsync());
            Assert.NotNull(e.Error);
            // Reading Result on completed event arguments that carry an Error throws a
            // TargetInvocationException that wraps that error.
            Assert.Throws<TargetInvocationException>(() => e.Result);
        }
    }
}
