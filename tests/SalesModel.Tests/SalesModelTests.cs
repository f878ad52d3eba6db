/*
 * Writes customers and orders through SalesDBEntities to a SQLite file in the temp folder and
 * reads them back in a fresh context. The checks cover store keys, stored values, simple queries
 * and the null check in Customer.CreateCustomer. Each test gets its own file, which Dispose
 * deletes. The assembly attribute makes all tests here run one at a time.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using FENTARO.Web;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SalesModel.Tests
{
    public class SalesModelTests : IDisposable
    {
        /// <summary>
        /// A fresh database file per test, since xUnit builds a new instance for each test.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite");

        public void Dispose()
        {
            File.Delete(file);
        }

        // Two customers (WA, OR); Ann has a shipped and an unshipped order, Bob one unshipped order.
        private int[] AddCustomersAndOrders()
        {
            // Each using block is its own context on the file.
            using (SalesDBEntities db = SalesDatabase.Open(file))
            {
                // 0 as the key; the store assigns the real key on save.
                Customer ann = Customer.CreateCustomer(0, "Ann", "WA");
                Customer bob = Customer.CreateCustomer(0, "Bob", "OR");
                db.AddToCustomers(ann);
                db.AddToCustomers(bob);
                // Saving the customers first gives them their keys, which the orders use as
                // foreign keys.
                db.SaveChanges();
                Order shipped = Order.CreateOrder(0, 19.95, new DateTime(2024, 5, 1), ann.CustomerID);
                shipped.ShippingDate = new DateTime(2024, 5, 3);
                db.AddToOrders(shipped);
                db.AddToOrders(Order.CreateOrder(0, 5.5, new DateTime(2024, 5, 2), ann.CustomerID));
                db.AddToOrders(Order.CreateOrder(0, 7, new DateTime(2024, 5, 2), bob.CustomerID));
                db.SaveChanges();
                // Returns Ann's key, Bob's key and the shipped order's key, in that order.
                return new[] { ann.CustomerID, bob.CustomerID, shipped.OrderID };
            }
        }

        [Fact]
        public void SavedCustomersAndOrdersGetStoreKeysAndReadBackInANewContext()
        {
            int[] ids = AddCustomersAndOrders();
            int annID = ids[0], orderID = ids[2];
            // Keys were assigned and differ between the two customers.
            Assert.NotEqual(0, annID);
            Assert.NotEqual(annID, ids[1]);
            // A new context, so the values come from the file and not from objects already loaded.
            using (SalesDBEntities db = SalesDatabase.Open(file))
            {
                Customer ann = db.Customers.Single(c => c.CustomerID == annID);
                Assert.Equal("Ann", ann.CustomerName);
                Assert.Equal("WA", ann.CustomerState);
                Order order = db.Orders.Single(o => o.OrderID == orderID);
                Assert.Equal(19.95, order.OrderPrice);
                Assert.Equal(new DateTime(2024, 5, 1), order.OrderDate);
                Assert.Equal(new DateTime(2024, 5, 3), order.ShippingDate);
                Assert.Equal(annID, order.CustomerID);
                Assert.Equal(3, db.Orders.Count());
            }
        }

        [Fact]
        public void CustomersByStateOrdersOfACustomerAndUnshippedOrders()
        {
            int annID = AddCustomersAndOrders()[0];
            using (SalesDBEntities db = SalesDatabase.Open(file))
            {
                // Only Bob is in OR.
                Assert.Equal(new[] { "Bob" }, db.Customers.Where(c => c.CustomerState == "OR").Select(c => c.CustomerName).ToArray());
                // Ann's orders in key order: the shipped one, then the unshipped one.
                Assert.Equal(new[] { 19.95, 5.5 }, db.Orders.Where(o => o.CustomerID == annID).OrderBy(o => o.OrderID).Select(o => o.OrderPrice).ToArray());
                // The unshipped orders are Ann's second order and Bob's order.
                Assert.Equal(new[] { 5.5, 7.0 }, db.Orders.Where(o => o.ShippingDate == null).OrderBy(o => o.OrderID).Select(o => o.OrderPrice).ToArray());
            }
        }

        [Fact]
        public void RequiredPropertyRefusesNull()
        {
            // CreateCustomer refuses a null name or a null state with ConstraintException.
            Assert.Throws<ConstraintException>(() => Customer.CreateCustomer(0, null, "WA"));
            Assert.Throws<ConstraintException>(() => Customer.CreateCustomer(0, "Ann", null));
        }
    }
}
