namespace FENTARO.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Customer", Namespace="http://schemas.datacontract.org/2004/07/FENTARO")]
    public partial class Customer : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Collections.ObjectModel.ObservableCollection<Order> OrdersField;
        
        private System.Nullable<System.DateTime> RegisteredField;
        
        private string addressField;
        
        private string cityField;
        
        private int customerIDField;
        
        private string emailField;
        
        private string firstNameField;
        
        private string lastNameField;
        
        private string stateField;
        
        private string zipField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.CategoryAttribute("Data")]
        [global::System.ComponentModel.DescriptionAttribute("Get or set the Orders value.")]
        public System.Collections.ObjectModel.ObservableCollection<Order> Orders {
            get {
                return this.OrdersField;
            }
            set {
                if ((object.ReferenceEquals(this.OrdersField, value) != true)) {
                    this.OrdersField = value;
                    this.RaisePropertyChanged("Orders");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.CategoryAttribute("Data")]
        [global::System.ComponentModel.DescriptionAttribute("Get or set the Registered value.")]
        public System.Nullable<System.DateTime> Registered {
            get {
                return this.RegisteredField;
            }
            set {
                if ((this.RegisteredField.Equals(value) != true)) {
                    this.RegisteredField = value;
                    this.RaisePropertyChanged("Registered");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.CategoryAttribute("Data")]
        [global::System.ComponentModel.DescriptionAttribute("Get or set the Address value.")]
        public string Address {
            get {
                return this.addressField;
            }
            set {
                if ((object.ReferenceEquals(this.addressField, value) != true)) {
                    this.addressField = value;
                    this.RaisePropertyChanged("Address");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.CategoryAttribute("Data")]
        [global::System.ComponentModel.DescriptionAttribute("Get or set the City value.")]
        public string City {
            get {
                return this.cityField;
            }
            set {
                if ((object.ReferenceEquals(this.cityField, value) != true)) {
                    this.cityField = value;
                    this.RaisePropertyChanged("City");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.CategoryAttribute("Data")]
        [global::System.ComponentModel.DescriptionAttribute("Get or set the CustomerID value.")]
        public int CustomerID {
            get {
                return this.customerIDField;
            }
            set {
                if ((this.customerIDField.Equals(value) != true)) {
                    this.customerIDField = value;
                    this.RaisePropertyChanged("CustomerID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.CategoryAttribute("Data")]
        [global::System.ComponentModel.DescriptionAttribute("Get or set the Email value.")]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                if ((object.ReferenceEquals(this.emailField, value) != true)) {
                    this.emailField = value;
                    this.RaisePropertyChanged("Email");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.CategoryAttribute("Data")]
        [global::System.ComponentModel.DescriptionAttribute("Get or set the FirstName value.")]
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                if ((object.ReferenceEquals(this.firstNameField, value) != true)) {
                    this.firstNameField = value;
                    this.RaisePropertyChanged("FirstName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.CategoryAttribute("Data")]
        [global::System.ComponentModel.DescriptionAttribute("Get or set the LastName value.")]
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                if ((object.ReferenceEquals(this.lastNameField, value) != true)) {
                    this.lastNameField = value;
                    this.RaisePropertyChanged("LastName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.CategoryAttribute("Data")]
        [global::System.ComponentModel.DescriptionAttribute("Get or set the State value.")]
        public string State {
            get {
                return this.stateField;
            }
            set {
                if ((object.ReferenceEquals(this.stateField, value) != true)) {
                    this.stateField = value;
                    this.RaisePropertyChanged("State");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.CategoryAttribute("Data")]
        [global::System.ComponentModel.DescriptionAttribute("Get or set the Zip value.")]
        public string Zip {
            get {
                return this.zipField;
            }
            set {
                if ((object.ReferenceEquals(this.zipField, value) != true)) {
                    this.zipField = value;
                    this.RaisePropertyChanged("Zip");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Order", Namespace="http://schemas.datacontract.org/2004/07/FENTARO")]
    public partial class Order : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Nullable<System.DateTime> DateOfOrderField;
        
        private decimal amountField;
        
        private int customerIDField;
        
        private string descriptionField;
        
        private bool isShippedField;
        
        private int orderIDField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.CategoryAttribute("Data")]
        [global::System.ComponentModel.DescriptionAttribute("Get or set the DateOfOrder value.")]
        public System.Nullable<System.DateTime> DateOfOrder {
            get {
                return this.DateOfOrderField;
            }
            set {
                if ((this.DateOfOrderField.Equals(value) != true)) {
                    this.DateOfOrderField = value;
                    this.RaisePropertyChanged("DateOfOrder");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.CategoryAttribute("Data")]
        [global::System.ComponentModel.DescriptionAttribute("Get or set the Amount value.")]
        public decimal Amount {
            get {
                return this.amountField;
            }
            set {
                if ((this.amountField.Equals(value) != true)) {
                    this.amountField = value;
                    this.RaisePropertyChanged("Amount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.CategoryAttribute("Data")]
        [global::System.ComponentModel.DescriptionAttribute("Get or set the CustomerID value.")]
        public int CustomerID {
            get {
                return this.customerIDField;
            }
            set {
                if ((this.customerIDField.Equals(value) != true)) {
                    this.customerIDField = value;
                    this.RaisePropertyChanged("CustomerID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.CategoryAttribute("Data")]
        [global::System.ComponentModel.DescriptionAttribute("Get or set the Description value.")]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.descriptionField, value) != true)) {
                    this.descriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.CategoryAttribute("Data")]
        [global::System.ComponentModel.DescriptionAttribute("Get or set the IsShipped value.")]
        public bool IsShipped {
            get {
                return this.isShippedField;
            }
            set {
                if ((this.isShippedField.Equals(value) != true)) {
                    this.isShippedField = value;
                    this.RaisePropertyChanged("IsShipped");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.CategoryAttribute("Data")]
        [global::System.ComponentModel.DescriptionAttribute("Get or set the OrderID value.")]
        public int OrderID {
            get {
                return this.orderIDField;
            }
            set {
                if ((this.orderIDField.Equals(value) != true)) {
                    this.orderIDField = value;
                    this.RaisePropertyChanged("OrderID");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference1.SalesService")]
    public interface SalesService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SalesService/GetCustomers", ReplyAction="http://tempuri.org/SalesService/GetCustomersResponse")]
        System.IAsyncResult BeginGetCustomers(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Customer> EndGetCustomers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SalesService/GetCustomerByID", ReplyAction="http://tempuri.org/SalesService/GetCustomerByIDResponse")]
        System.IAsyncResult BeginGetCustomerByID(int id, System.AsyncCallback callback, object asyncState);
        
        Customer EndGetCustomerByID(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SalesService/GetCustomersByState", ReplyAction="http://tempuri.org/SalesService/GetCustomersByStateResponse")]
        System.IAsyncResult BeginGetCustomersByState(string state, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Customer> EndGetCustomersByState(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SalesService/AddCustomer", ReplyAction="http://tempuri.org/SalesService/AddCustomerResponse")]
        System.IAsyncResult BeginAddCustomer(Customer newCustomer, System.AsyncCallback callback, object asyncState);
        
        string EndAddCustomer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SalesService/GetOrders", ReplyAction="http://tempuri.org/SalesService/GetOrdersResponse")]
        System.IAsyncResult BeginGetOrders(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Order> EndGetOrders(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SalesService/GetOrderByID", ReplyAction="http://tempuri.org/SalesService/GetOrderByIDResponse")]
        System.IAsyncResult BeginGetOrderByID(int id, System.AsyncCallback callback, object asyncState);
        
        Order EndGetOrderByID(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SalesService/AddOrder", ReplyAction="http://tempuri.org/SalesService/AddOrderResponse")]
        System.IAsyncResult BeginAddOrder(Order order, System.AsyncCallback callback, object asyncState);
        
        string EndAddOrder(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SalesService/GetOrdersForCustomer", ReplyAction="http://tempuri.org/SalesService/GetOrdersForCustomerResponse")]
        System.IAsyncResult BeginGetOrdersForCustomer(int customerID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Order> EndGetOrdersForCustomer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SalesService/GetUnshippedOrders", ReplyAction="http://tempuri.org/SalesService/GetUnshippedOrdersResponse")]
        System.IAsyncResult BeginGetUnshippedOrders(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Order> EndGetUnshippedOrders(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SalesService/MakeOrders", ReplyAction="http://tempuri.org/SalesService/MakeOrdersResponse")]
        System.IAsyncResult BeginMakeOrders(System.AsyncCallback callback, object asyncState);
        
        bool EndMakeOrders(System.IAsyncResult result);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SalesServiceClient : System.ServiceModel.ClientBase<SalesService>, SalesService {
        
        private BeginOperationDelegate onBeginGetCustomersDelegate;
        
        private EndOperationDelegate onEndGetCustomersDelegate;
        
        private System.Threading.SendOrPostCallback onGetCustomersCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetCustomerByIDDelegate;
        
        private EndOperationDelegate onEndGetCustomerByIDDelegate;
        
        private System.Threading.SendOrPostCallback onGetCustomerByIDCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetCustomersByStateDelegate;
        
        private EndOperationDelegate onEndGetCustomersByStateDelegate;
        
        private System.Threading.SendOrPostCallback onGetCustomersByStateCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddCustomerDelegate;
        
        private EndOperationDelegate onEndAddCustomerDelegate;
        
        private System.Threading.SendOrPostCallback onAddCustomerCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetOrdersDelegate;
        
        private EndOperationDelegate onEndGetOrdersDelegate;
        
        private System.Threading.SendOrPostCallback onGetOrdersCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetOrderByIDDelegate;
        
        private EndOperationDelegate onEndGetOrderByIDDelegate;
        
        private System.Threading.SendOrPostCallback onGetOrderByIDCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddOrderDelegate;
        
        private EndOperationDelegate onEndAddOrderDelegate;
        
        private System.Threading.SendOrPostCallback onAddOrderCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetOrdersForCustomerDelegate;
        
        private EndOperationDelegate onEndGetOrdersForCustomerDelegate;
        
        private System.Threading.SendOrPostCallback onGetOrdersForCustomerCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetUnshippedOrdersDelegate;
        
        private EndOperationDelegate onEndGetUnshippedOrdersDelegate;
        
        private System.Threading.SendOrPostCallback onGetUnshippedOrdersCompletedDelegate;
        
        private BeginOperationDelegate onBeginMakeOrdersDelegate;
        
        private EndOperationDelegate onEndMakeOrdersDelegate;
        
        private System.Threading.SendOrPostCallback onMakeOrdersCompletedDelegate;
        
        private BeginOperationDelegate onBeginOpenDelegate;
        
        private EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCloseDelegate;
        
        private EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public SalesServiceClient() {
        }
        
        public SalesServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SalesServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SalesServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SalesServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCo" +
                            "okieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<GetCustomersCompletedEventArgs> GetCustomersCompleted;
        
        public event System.EventHandler<GetCustomerByIDCompletedEventArgs> GetCustomerByIDCompleted;
        
        public event System.EventHandler<GetCustomersByStateCompletedEventArgs> GetCustomersByStateCompleted;
        
        public event System.EventHandler<AddCustomerCompletedEventArgs> AddCustomerCompleted;
        
        public event System.EventHandler<GetOrdersCompletedEventArgs> GetOrdersCompleted;
        
        public event System.EventHandler<GetOrderByIDCompletedEventArgs> GetOrderByIDCompleted;
        
        public event System.EventHandler<AddOrderCompletedEventArgs> AddOrderCompleted;
        
        public event System.EventHandler<GetOrdersForCustomerCompletedEventArgs> GetOrdersForCustomerCompleted;
        
        public event System.EventHandler<GetUnshippedOrdersCompletedEventArgs> GetUnshippedOrdersCompleted;
        
        public event System.EventHandler<MakeOrdersCompletedEventArgs> MakeOrdersCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginGetCustomers(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCustomers(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Customer> SalesService.EndGetCustomers(System.IAsyncResult result) {
            return base.Channel.EndGetCustomers(result);
        }
        
        private System.IAsyncResult OnBeginGetCustomers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((SalesService)(this)).BeginGetCustomers(callback, asyncState);
        }
        
        private object[] OnEndGetCustomers(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Customer> retVal = ((SalesService)(this)).EndGetCustomers(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCustomersCompleted(object state) {
            if ((this.GetCustomersCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCustomersCompleted(this, new GetCustomersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCustomersAsync() {
            this.GetCustomersAsync(null);
        }
        
        public void GetCustomersAsync(object userState) {
            if ((this.onBeginGetCustomersDelegate == null)) {
                this.onBeginGetCustomersDelegate = new BeginOperationDelegate(this.OnBeginGetCustomers);
            }
            if ((this.onEndGetCustomersDelegate == null)) {
                this.onEndGetCustomersDelegate = new EndOperationDelegate(this.OnEndGetCustomers);
            }
            if ((this.onGetCustomersCompletedDelegate == null)) {
                this.onGetCustomersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomersCompleted);
            }
            base.InvokeAsync(this.onBeginGetCustomersDelegate, null, this.onEndGetCustomersDelegate, this.onGetCustomersCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginGetCustomerByID(int id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCustomerByID(id, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Customer SalesService.EndGetCustomerByID(System.IAsyncResult result) {
            return base.Channel.EndGetCustomerByID(result);
        }
        
        private System.IAsyncResult OnBeginGetCustomerByID(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int id = ((int)(inValues[0]));
            return ((SalesService)(this)).BeginGetCustomerByID(id, callback, asyncState);
        }
        
        private object[] OnEndGetCustomerByID(System.IAsyncResult result) {
            Customer retVal = ((SalesService)(this)).EndGetCustomerByID(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCustomerByIDCompleted(object state) {
            if ((this.GetCustomerByIDCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCustomerByIDCompleted(this, new GetCustomerByIDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCustomerByIDAsync(int id) {
            this.GetCustomerByIDAsync(id, null);
        }
        
        public void GetCustomerByIDAsync(int id, object userState) {
            if ((this.onBeginGetCustomerByIDDelegate == null)) {
                this.onBeginGetCustomerByIDDelegate = new BeginOperationDelegate(this.OnBeginGetCustomerByID);
            }
            if ((this.onEndGetCustomerByIDDelegate == null)) {
                this.onEndGetCustomerByIDDelegate = new EndOperationDelegate(this.OnEndGetCustomerByID);
            }
            if ((this.onGetCustomerByIDCompletedDelegate == null)) {
                this.onGetCustomerByIDCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomerByIDCompleted);
            }
            base.InvokeAsync(this.onBeginGetCustomerByIDDelegate, new object[] {
                        id}, this.onEndGetCustomerByIDDelegate, this.onGetCustomerByIDCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginGetCustomersByState(string state, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCustomersByState(state, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Customer> SalesService.EndGetCustomersByState(System.IAsyncResult result) {
            return base.Channel.EndGetCustomersByState(result);
        }
        
        private System.IAsyncResult OnBeginGetCustomersByState(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string state = ((string)(inValues[0]));
            return ((SalesService)(this)).BeginGetCustomersByState(state, callback, asyncState);
        }
        
        private object[] OnEndGetCustomersByState(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Customer> retVal = ((SalesService)(this)).EndGetCustomersByState(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCustomersByStateCompleted(object state) {
            if ((this.GetCustomersByStateCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCustomersByStateCompleted(this, new GetCustomersByStateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCustomersByStateAsync(string state) {
            this.GetCustomersByStateAsync(state, null);
        }
        
        public void GetCustomersByStateAsync(string state, object userState) {
            if ((this.onBeginGetCustomersByStateDelegate == null)) {
                this.onBeginGetCustomersByStateDelegate = new BeginOperationDelegate(this.OnBeginGetCustomersByState);
            }
            if ((this.onEndGetCustomersByStateDelegate == null)) {
                this.onEndGetCustomersByStateDelegate = new EndOperationDelegate(this.OnEndGetCustomersByState);
            }
            if ((this.onGetCustomersByStateCompletedDelegate == null)) {
                this.onGetCustomersByStateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomersByStateCompleted);
            }
            base.InvokeAsync(this.onBeginGetCustomersByStateDelegate, new object[] {
                        state}, this.onEndGetCustomersByStateDelegate, this.onGetCustomersByStateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginAddCustomer(Customer newCustomer, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddCustomer(newCustomer, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SalesService.EndAddCustomer(System.IAsyncResult result) {
            return base.Channel.EndAddCustomer(result);
        }
        
        private System.IAsyncResult OnBeginAddCustomer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Customer newCustomer = ((Customer)(inValues[0]));
            return ((SalesService)(this)).BeginAddCustomer(newCustomer, callback, asyncState);
        }
        
        private object[] OnEndAddCustomer(System.IAsyncResult result) {
            string retVal = ((SalesService)(this)).EndAddCustomer(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddCustomerCompleted(object state) {
            if ((this.AddCustomerCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddCustomerCompleted(this, new AddCustomerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddCustomerAsync(Customer newCustomer) {
            this.AddCustomerAsync(newCustomer, null);
        }
        
        public void AddCustomerAsync(Customer newCustomer, object userState) {
            if ((this.onBeginAddCustomerDelegate == null)) {
                this.onBeginAddCustomerDelegate = new BeginOperationDelegate(this.OnBeginAddCustomer);
            }
            if ((this.onEndAddCustomerDelegate == null)) {
                this.onEndAddCustomerDelegate = new EndOperationDelegate(this.OnEndAddCustomer);
            }
            if ((this.onAddCustomerCompletedDelegate == null)) {
                this.onAddCustomerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddCustomerCompleted);
            }
            base.InvokeAsync(this.onBeginAddCustomerDelegate, new object[] {
                        newCustomer}, this.onEndAddCustomerDelegate, this.onAddCustomerCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginGetOrders(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOrders(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Order> SalesService.EndGetOrders(System.IAsyncResult result) {
            return base.Channel.EndGetOrders(result);
        }
        
        private System.IAsyncResult OnBeginGetOrders(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((SalesService)(this)).BeginGetOrders(callback, asyncState);
        }
        
        private object[] OnEndGetOrders(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Order> retVal = ((SalesService)(this)).EndGetOrders(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetOrdersCompleted(object state) {
            if ((this.GetOrdersCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetOrdersCompleted(this, new GetOrdersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetOrdersAsync() {
            this.GetOrdersAsync(null);
        }
        
        public void GetOrdersAsync(object userState) {
            if ((this.onBeginGetOrdersDelegate == null)) {
                this.onBeginGetOrdersDelegate = new BeginOperationDelegate(this.OnBeginGetOrders);
            }
            if ((this.onEndGetOrdersDelegate == null)) {
                this.onEndGetOrdersDelegate = new EndOperationDelegate(this.OnEndGetOrders);
            }
            if ((this.onGetOrdersCompletedDelegate == null)) {
                this.onGetOrdersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOrdersCompleted);
            }
            base.InvokeAsync(this.onBeginGetOrdersDelegate, null, this.onEndGetOrdersDelegate, this.onGetOrdersCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginGetOrderByID(int id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOrderByID(id, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Order SalesService.EndGetOrderByID(System.IAsyncResult result) {
            return base.Channel.EndGetOrderByID(result);
        }
        
        private System.IAsyncResult OnBeginGetOrderByID(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int id = ((int)(inValues[0]));
            return ((SalesService)(this)).BeginGetOrderByID(id, callback, asyncState);
        }
        
        private object[] OnEndGetOrderByID(System.IAsyncResult result) {
            Order retVal = ((SalesService)(this)).EndGetOrderByID(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetOrderByIDCompleted(object state) {
            if ((this.GetOrderByIDCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetOrderByIDCompleted(this, new GetOrderByIDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetOrderByIDAsync(int id) {
            this.GetOrderByIDAsync(id, null);
        }
        
        public void GetOrderByIDAsync(int id, object userState) {
            if ((this.onBeginGetOrderByIDDelegate == null)) {
                this.onBeginGetOrderByIDDelegate = new BeginOperationDelegate(this.OnBeginGetOrderByID);
            }
            if ((this.onEndGetOrderByIDDelegate == null)) {
                this.onEndGetOrderByIDDelegate = new EndOperationDelegate(this.OnEndGetOrderByID);
            }
            if ((this.onGetOrderByIDCompletedDelegate == null)) {
                this.onGetOrderByIDCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOrderByIDCompleted);
            }
            base.InvokeAsync(this.onBeginGetOrderByIDDelegate, new object[] {
                        id}, this.onEndGetOrderByIDDelegate, this.onGetOrderByIDCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginAddOrder(Order order, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddOrder(order, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SalesService.EndAddOrder(System.IAsyncResult result) {
            return base.Channel.EndAddOrder(result);
        }
        
        private System.IAsyncResult OnBeginAddOrder(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Order order = ((Order)(inValues[0]));
            return ((SalesService)(this)).BeginAddOrder(order, callback, asyncState);
        }
        
        private object[] OnEndAddOrder(System.IAsyncResult result) {
            string retVal = ((SalesService)(this)).EndAddOrder(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddOrderCompleted(object state) {
            if ((this.AddOrderCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddOrderCompleted(this, new AddOrderCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddOrderAsync(Order order) {
            this.AddOrderAsync(order, null);
        }
        
        public void AddOrderAsync(Order order, object userState) {
            if ((this.onBeginAddOrderDelegate == null)) {
                this.onBeginAddOrderDelegate = new BeginOperationDelegate(this.OnBeginAddOrder);
            }
            if ((this.onEndAddOrderDelegate == null)) {
                this.onEndAddOrderDelegate = new EndOperationDelegate(this.OnEndAddOrder);
            }
            if ((this.onAddOrderCompletedDelegate == null)) {
                this.onAddOrderCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddOrderCompleted);
            }
            base.InvokeAsync(this.onBeginAddOrderDelegate, new object[] {
                        order}, this.onEndAddOrderDelegate, this.onAddOrderCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginGetOrdersForCustomer(int customerID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOrdersForCustomer(customerID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Order> SalesService.EndGetOrdersForCustomer(System.IAsyncResult result) {
            return base.Channel.EndGetOrdersForCustomer(result);
        }
        
        private System.IAsyncResult OnBeginGetOrdersForCustomer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int customerID = ((int)(inValues[0]));
            return ((SalesService)(this)).BeginGetOrdersForCustomer(customerID, callback, asyncState);
        }
        
        private object[] OnEndGetOrdersForCustomer(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Order> retVal = ((SalesService)(this)).EndGetOrdersForCustomer(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetOrdersForCustomerCompleted(object state) {
            if ((this.GetOrdersForCustomerCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetOrdersForCustomerCompleted(this, new GetOrdersForCustomerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetOrdersForCustomerAsync(int customerID) {
            this.GetOrdersForCustomerAsync(customerID, null);
        }
        
        public void GetOrdersForCustomerAsync(int customerID, object userState) {
            if ((this.onBeginGetOrdersForCustomerDelegate == null)) {
                this.onBeginGetOrdersForCustomerDelegate = new BeginOperationDelegate(this.OnBeginGetOrdersForCustomer);
            }
            if ((this.onEndGetOrdersForCustomerDelegate == null)) {
                this.onEndGetOrdersForCustomerDelegate = new EndOperationDelegate(this.OnEndGetOrdersForCustomer);
            }
            if ((this.onGetOrdersForCustomerCompletedDelegate == null)) {
                this.onGetOrdersForCustomerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOrdersForCustomerCompleted);
            }
            base.InvokeAsync(this.onBeginGetOrdersForCustomerDelegate, new object[] {
                        customerID}, this.onEndGetOrdersForCustomerDelegate, this.onGetOrdersForCustomerCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginGetUnshippedOrders(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUnshippedOrders(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Order> SalesService.EndGetUnshippedOrders(System.IAsyncResult result) {
            return base.Channel.EndGetUnshippedOrders(result);
        }
        
        private System.IAsyncResult OnBeginGetUnshippedOrders(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((SalesService)(this)).BeginGetUnshippedOrders(callback, asyncState);
        }
        
        private object[] OnEndGetUnshippedOrders(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Order> retVal = ((SalesService)(this)).EndGetUnshippedOrders(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUnshippedOrdersCompleted(object state) {
            if ((this.GetUnshippedOrdersCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetUnshippedOrdersCompleted(this, new GetUnshippedOrdersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetUnshippedOrdersAsync() {
            this.GetUnshippedOrdersAsync(null);
        }
        
        public void GetUnshippedOrdersAsync(object userState) {
            if ((this.onBeginGetUnshippedOrdersDelegate == null)) {
                this.onBeginGetUnshippedOrdersDelegate = new BeginOperationDelegate(this.OnBeginGetUnshippedOrders);
            }
            if ((this.onEndGetUnshippedOrdersDelegate == null)) {
                this.onEndGetUnshippedOrdersDelegate = new EndOperationDelegate(this.OnEndGetUnshippedOrders);
            }
            if ((this.onGetUnshippedOrdersCompletedDelegate == null)) {
                this.onGetUnshippedOrdersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUnshippedOrdersCompleted);
            }
            base.InvokeAsync(this.onBeginGetUnshippedOrdersDelegate, null, this.onEndGetUnshippedOrdersDelegate, this.onGetUnshippedOrdersCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginMakeOrders(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMakeOrders(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool SalesService.EndMakeOrders(System.IAsyncResult result) {
            return base.Channel.EndMakeOrders(result);
        }
        
        private System.IAsyncResult OnBeginMakeOrders(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((SalesService)(this)).BeginMakeOrders(callback, asyncState);
        }
        
        private object[] OnEndMakeOrders(System.IAsyncResult result) {
            bool retVal = ((SalesService)(this)).EndMakeOrders(result);
            return new object[] {
                    retVal};
        }
        
        private void OnMakeOrdersCompleted(object state) {
            if ((this.MakeOrdersCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.MakeOrdersCompleted(this, new MakeOrdersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void MakeOrdersAsync() {
            this.MakeOrdersAsync(null);
        }
        
        public void MakeOrdersAsync(object userState) {
            if ((this.onBeginMakeOrdersDelegate == null)) {
                this.onBeginMakeOrdersDelegate = new BeginOperationDelegate(this.OnBeginMakeOrders);
            }
            if ((this.onEndMakeOrdersDelegate == null)) {
                this.onEndMakeOrdersDelegate = new EndOperationDelegate(this.OnEndMakeOrders);
            }
            if ((this.onMakeOrdersCompletedDelegate == null)) {
                this.onMakeOrdersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMakeOrdersCompleted);
            }
            base.InvokeAsync(this.onBeginMakeOrdersDelegate, null, this.onEndMakeOrdersDelegate, this.onMakeOrdersCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override SalesService CreateChannel() {
            return new SalesServiceClientChannel(this);
        }
        
        private class SalesServiceClientChannel : ChannelBase<SalesService>, SalesService {
            
            public SalesServiceClientChannel(System.ServiceModel.ClientBase<SalesService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetCustomers(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetCustomers", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<Customer> EndGetCustomers(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Customer> _result = ((System.Collections.ObjectModel.ObservableCollection<Customer>)(base.EndInvoke("GetCustomers", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetCustomerByID(int id, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = id;
                System.IAsyncResult _result = base.BeginInvoke("GetCustomerByID", _args, callback, asyncState);
                return _result;
            }
            
            public Customer EndGetCustomerByID(System.IAsyncResult result) {
                object[] _args = new object[0];
                Customer _result = ((Customer)(base.EndInvoke("GetCustomerByID", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetCustomersByState(string state, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = state;
                System.IAsyncResult _result = base.BeginInvoke("GetCustomersByState", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<Customer> EndGetCustomersByState(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Customer> _result = ((System.Collections.ObjectModel.ObservableCollection<Customer>)(base.EndInvoke("GetCustomersByState", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddCustomer(Customer newCustomer, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = newCustomer;
                System.IAsyncResult _result = base.BeginInvoke("AddCustomer", _args, callback, asyncState);
                return _result;
            }
            
            public string EndAddCustomer(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("AddCustomer", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetOrders(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetOrders", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<Order> EndGetOrders(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Order> _result = ((System.Collections.ObjectModel.ObservableCollection<Order>)(base.EndInvoke("GetOrders", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetOrderByID(int id, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = id;
                System.IAsyncResult _result = base.BeginInvoke("GetOrderByID", _args, callback, asyncState);
                return _result;
            }
            
            public Order EndGetOrderByID(System.IAsyncResult result) {
                object[] _args = new object[0];
                Order _result = ((Order)(base.EndInvoke("GetOrderByID", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddOrder(Order order, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = order;
                System.IAsyncResult _result = base.BeginInvoke("AddOrder", _args, callback, asyncState);
                return _result;
            }
            
            public string EndAddOrder(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("AddOrder", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetOrdersForCustomer(int customerID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = customerID;
                System.IAsyncResult _result = base.BeginInvoke("GetOrdersForCustomer", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<Order> EndGetOrdersForCustomer(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Order> _result = ((System.Collections.ObjectModel.ObservableCollection<Order>)(base.EndInvoke("GetOrdersForCustomer", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetUnshippedOrders(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetUnshippedOrders", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<Order> EndGetUnshippedOrders(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Order> _result = ((System.Collections.ObjectModel.ObservableCollection<Order>)(base.EndInvoke("GetUnshippedOrders", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginMakeOrders(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("MakeOrders", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndMakeOrders(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("MakeOrders", _args, result)));
                return _result;
            }
        }
    }
}
