// Stand-in for the sales service that the browser client (FENTARO.ServiceReference1) and the phone
// client (FENTARO.WP7.CodeCampService) call; the real service is not in this repository. It keeps
// its own customers and orders in memory and serves both clients' contracts over basic HTTP.
namespace FENTARO.SalesServiceServer {
    using System;
    using System.Collections.ObjectModel;
    using System.Configuration;
    using System.Linq;
    using System.ServiceModel;
    using FENTARO.ServiceReference1;

    // The browser client's contract: http://tempuri.org/SalesService/... actions.
    [ServiceContract(Name = "SalesService")]
    public interface ISalesService {
        [OperationContract] ObservableCollection<Customer> GetCustomers();
        [OperationContract] Customer GetCustomerByID(int id);
        [OperationContract] ObservableCollection<Customer> GetCustomersByState(string state);
        [OperationContract] string AddCustomer(Customer newCustomer);
        [OperationContract] ObservableCollection<Order> GetOrders();
        [OperationContract] Order GetOrderByID(int id);
        [OperationContract] string AddOrder(Order order);
        [OperationContract] ObservableCollection<Order> GetOrdersForCustomer(int customerID);
        [OperationContract] ObservableCollection<Order> GetUnshippedOrders();
        [OperationContract] bool MakeOrders();
    }

    // The phone client's contract: the same operations, urn:SalesService/... actions.
    [ServiceContract(Name = "SalesService", Namespace = "")]
    public interface ICodeCampSalesService {
        [OperationContract(Action = "urn:SalesService/GetCustomers", ReplyAction = "urn:SalesService/GetCustomersResponse")]
        ObservableCollection<Customer> GetCustomers();
        [OperationContract(Action = "urn:SalesService/GetCustomerByID", ReplyAction = "urn:SalesService/GetCustomerByIDResponse")]
        Customer GetCustomerByID(int id);
        [OperationContract(Action = "urn:SalesService/GetCustomersByState", ReplyAction = "urn:SalesService/GetCustomersByStateResponse")]
        ObservableCollection<Customer> GetCustomersByState(string state);
        [OperationContract(Action = "urn:SalesService/AddCustomer", ReplyAction = "urn:SalesService/AddCustomerResponse")]
        string AddCustomer(Customer newCustomer);
        [OperationContract(Action = "urn:SalesService/GetOrders", ReplyAction = "urn:SalesService/GetOrdersResponse")]
        ObservableCollection<Order> GetOrders();
        [OperationContract(Action = "urn:SalesService/GetOrderByID", ReplyAction = "urn:SalesService/GetOrderByIDResponse")]
        Order GetOrderByID(int id);
        [OperationContract(Action = "urn:SalesService/AddOrder", ReplyAction = "urn:SalesService/AddOrderResponse")]
        string AddOrder(Order order);
        [OperationContract(Action = "urn:SalesService/GetOrdersForCustomer", ReplyAction = "urn:SalesService/GetOrdersForCustomerResponse")]
        ObservableCollection<Order> GetOrdersForCustomer(int customerID);
        [OperationContract(Action = "urn:SalesService/GetUnshippedOrders", ReplyAction = "urn:SalesService/GetUnshippedOrdersResponse")]
        ObservableCollection<Order> GetUnshippedOrders();
        [OperationContract(Action = "urn:SalesService/MakeOrders", ReplyAction = "urn:SalesService/MakeOrdersResponse")]
        bool MakeOrders();
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class SalesServer : ISalesService, ICodeCampSalesService {
        private readonly Collection<Customer> customers = new Collection<Customer>();
        private readonly Collection<Order> orders = new Collection<Order>();

        public static ServiceHost Start(int port) {
            ServiceHost host = new ServiceHost(new SalesServer(), new Uri("http://127.0.0.1:" + port + "/"));
            host.AddServiceEndpoint(typeof(ISalesService), new BasicHttpBinding(), "SalesService");
            host.AddServiceEndpoint(typeof(ICodeCampSalesService), new BasicHttpBinding(), "CodeCampService");
            host.Open();
            return host;
        }

        public static void Main() {
            ServiceHost host = Start(int.Parse(ConfigurationManager.AppSettings["port"]));
            Console.WriteLine("Sales service listening at " + string.Join(", ", host.Description.Endpoints.Select(e => e.Address.Uri.ToString())));
            Console.WriteLine("Press Enter to stop.");
            Console.ReadLine();
            host.Close();
        }

        public ObservableCollection<Customer> GetCustomers() {
            return new ObservableCollection<Customer>(customers);
        }

        public Customer GetCustomerByID(int id) {
            return customers.FirstOrDefault(c => c.CustomerID == id);
        }

        public ObservableCollection<Customer> GetCustomersByState(string state) {
            return new ObservableCollection<Customer>(customers.Where(c => c.State == state));
        }

        public string AddCustomer(Customer newCustomer) {
            newCustomer.CustomerID = customers.Count == 0 ? 1 : customers.Max(c => c.CustomerID) + 1;
            customers.Add(newCustomer);
            return newCustomer.CustomerID.ToString();
        }

        public ObservableCollection<Order> GetOrders() {
            return new ObservableCollection<Order>(orders);
        }

        public Order GetOrderByID(int id) {
            return orders.FirstOrDefault(o => o.OrderID == id);
        }

        public string AddOrder(Order order) {
            order.OrderID = orders.Count == 0 ? 1 : orders.Max(o => o.OrderID) + 1;
            orders.Add(order);
            return order.OrderID.ToString();
        }

        public ObservableCollection<Order> GetOrdersForCustomer(int customerID) {
            return new ObservableCollection<Order>(orders.Where(o => o.CustomerID == customerID));
        }

        public ObservableCollection<Order> GetUnshippedOrders() {
            return new ObservableCollection<Order>(orders.Where(o => !o.IsShipped));
        }

        // Makes one new, unshipped order for each customer.
        public bool MakeOrders() {
            foreach (Customer customer in customers.ToList()) {
                AddOrder(new Order { CustomerID = customer.CustomerID, DateOfOrder = DateTime.Now, Description = "Order of " + customer.FirstName + " " + customer.LastName });
            }
            return true;
        }
    }
}
