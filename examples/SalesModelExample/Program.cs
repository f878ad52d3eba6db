// Opens the sales data model on a SQLite file (default SalesDB.sqlite), adds two customers and an order,
// saves, and prints what a new context reads back.
namespace SalesModelExample {
    using System;
    using System.Linq;
    using FENTARO.Web;

    internal static class Program {
        private static void Main(string[] args) {
            string file = args.Length > 0 ? args[0] : "SalesDB.sqlite";
            using (SalesDBEntities db = SalesDatabase.Open(file)) {
                Customer ann = Customer.CreateCustomer(0, "Ann Lee", "WA");
                db.AddToCustomers(ann);
                db.AddToCustomers(Customer.CreateCustomer(0, "Bob Stone", "OR"));
                // The order is built only after this save because it reads ann.CustomerID. When
                // the store generates keys, the save is what fills that value in; before it, the
                // value is still the 0 passed above.
                db.SaveChanges();
                db.AddToOrders(Order.CreateOrder(0, 19.95, DateTime.Today, ann.CustomerID));
                db.SaveChanges();
            }
            // A second context reads the rows from the file rather than objects the first context
            // still holds.
            using (SalesDBEntities db = SalesDatabase.Open(file)) {
                foreach (Customer c in db.Customers.OrderBy(c => c.CustomerID)) {
                    Console.WriteLine("Customer {0}: {1} ({2})", c.CustomerID, c.CustomerName, c.CustomerState);
                }
                foreach (Order o in db.Orders.OrderBy(o => o.OrderID)) {
                    // The shipping date can be empty; it prints "not yet" then.
                    Console.WriteLine("Order {0}: customer {1}, {2:0.00} on {3:yyyy-MM-dd}, shipped {4}",
                        o.OrderID, o.CustomerID, o.OrderPrice, o.OrderDate, o.ShippingDate.HasValue ? o.ShippingDate.Value.ToString("yyyy-MM-dd") : "not yet");
                }
            }
        }
    }
}
