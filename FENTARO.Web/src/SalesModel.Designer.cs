namespace FENTARO.Web {
    using System;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// There are no comments for SalesDBEntities in the schema.
    /// </summary>
    public partial class SalesDBEntities : ObjectContext {
        private ObjectSet<Customer> _Customers;
        private ObjectSet<Order> _Orders;
        
        /// <summary>
        /// Initializes a new SalesDBEntities object using the connection string found in the 'SalesDBEntities' section of the application configuration file.
        /// </summary>
        public SalesDBEntities() : 
                base("name=SalesDBEntities", "SalesDBEntities") {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        
        /// <summary>
        /// Initialize a new SalesDBEntities object.
        /// </summary>
        public SalesDBEntities(string connectionString) : 
                base(connectionString, "SalesDBEntities") {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        
        /// <summary>
        /// Initialize a new SalesDBEntities object.
        /// </summary>
        public SalesDBEntities(EntityConnection connection) : 
                base(connection, "SalesDBEntities") {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        
        /// <summary>
        /// There are no comments for Customers in the schema.
        /// </summary>
        public ObjectSet<Customer> Customers {
            get {
                if ((this._Customers == null)) {
                    this._Customers = base.CreateObjectSet<Customer>("Customers");
                }
                return this._Customers;
            }
        }
        
        /// <summary>
        /// There are no comments for Orders in the schema.
        /// </summary>
        public ObjectSet<Order> Orders {
            get {
                if ((this._Orders == null)) {
                    this._Orders = base.CreateObjectSet<Order>("Orders");
                }
                return this._Orders;
            }
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Customers EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToCustomers(Customer customer) {
            base.AddObject("Customers", customer);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Orders EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToOrders(Order order) {
            base.AddObject("Orders", order);
        }
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="SalesDBModel", Name="Customer")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Customer : EntityObject {
        private int _CustomerID;
        private string _CustomerName;
        private string _CustomerState;
        
        partial void OnCustomerIDChanging(int value);
        partial void OnCustomerIDChanged();
        partial void OnCustomerNameChanging(string value);
        partial void OnCustomerNameChanged();
        partial void OnCustomerStateChanging(string value);
        partial void OnCustomerStateChanged();
        
        /// <summary>
        /// Create a new Customer object.
        /// </summary>
        /// <param name="customerID">Initial value of the CustomerID property.</param>
        /// <param name="customerName">Initial value of the CustomerName property.</param>
        /// <param name="customerState">Initial value of the CustomerState property.</param>
        public static Customer CreateCustomer(int customerID, string customerName, string customerState) {
            Customer customer = new Customer();
            customer.CustomerID = customerID;
            customer.CustomerName = customerName;
            customer.CustomerState = customerState;
            return customer;
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public int CustomerID {
            get {
                return this._CustomerID;
            }
            set {
                if ((this._CustomerID != value)) {
                    this.OnCustomerIDChanging(value);
                    this.ReportPropertyChanging("CustomerID");
                    this._CustomerID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("CustomerID");
                    this.OnCustomerIDChanged();
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public string CustomerName {
            get {
                return this._CustomerName;
            }
            set {
                this.OnCustomerNameChanging(value);
                this.ReportPropertyChanging("CustomerName");
                this._CustomerName = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CustomerName");
                this.OnCustomerNameChanged();
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public string CustomerState {
            get {
                return this._CustomerState;
            }
            set {
                this.OnCustomerStateChanging(value);
                this.ReportPropertyChanging("CustomerState");
                this._CustomerState = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CustomerState");
                this.OnCustomerStateChanged();
            }
        }
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="SalesDBModel", Name="Order")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Order : EntityObject {
        private int _OrderID;
        private double _OrderPrice;
        private System.DateTime _OrderDate;
        private Nullable<System.DateTime> _ShippingDate;
        private int _CustomerID;
        
        partial void OnOrderIDChanging(int value);
        partial void OnOrderIDChanged();
        partial void OnOrderPriceChanging(double value);
        partial void OnOrderPriceChanged();
        partial void OnOrderDateChanging(System.DateTime value);
        partial void OnOrderDateChanged();
        partial void OnShippingDateChanging(Nullable<System.DateTime> value);
        partial void OnShippingDateChanged();
        partial void OnCustomerIDChanging(int value);
        partial void OnCustomerIDChanged();
        
        /// <summary>
        /// Create a new Order object.
        /// </summary>
        /// <param name="orderID">Initial value of the OrderID property.</param>
        /// <param name="orderPrice">Initial value of the OrderPrice property.</param>
        /// <param name="orderDate">Initial value of the OrderDate property.</param>
        /// <param name="customerID">Initial value of the CustomerID property.</param>
        public static Order CreateOrder(int orderID, double orderPrice, System.DateTime orderDate, int customerID) {
            Order order = new Order();
            order.OrderID = orderID;
            order.OrderPrice = orderPrice;
            order.OrderDate = orderDate;
            order.CustomerID = customerID;
            return order;
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public int OrderID {
            get {
                return this._OrderID;
            }
            set {
                if ((this._OrderID != value)) {
                    this.OnOrderIDChanging(value);
                    this.ReportPropertyChanging("OrderID");
                    this._OrderID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("OrderID");
                    this.OnOrderIDChanged();
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public double OrderPrice {
            get {
                return this._OrderPrice;
            }
            set {
                this.OnOrderPriceChanging(value);
                this.ReportPropertyChanging("OrderPrice");
                this._OrderPrice = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("OrderPrice");
                this.OnOrderPriceChanged();
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public System.DateTime OrderDate {
            get {
                return this._OrderDate;
            }
            set {
                this.OnOrderDateChanging(value);
                this.ReportPropertyChanging("OrderDate");
                this._OrderDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("OrderDate");
                this.OnOrderDateChanged();
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<System.DateTime> ShippingDate {
            get {
                return this._ShippingDate;
            }
            set {
                this.OnShippingDateChanging(value);
                this.ReportPropertyChanging("ShippingDate");
                this._ShippingDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ShippingDate");
                this.OnShippingDateChanged();
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public int CustomerID {
            get {
                return this._CustomerID;
            }
            set {
                this.OnCustomerIDChanging(value);
                this.ReportPropertyChanging("CustomerID");
                this._CustomerID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CustomerID");
                this.OnCustomerIDChanged();
            }
        }
    }
}
