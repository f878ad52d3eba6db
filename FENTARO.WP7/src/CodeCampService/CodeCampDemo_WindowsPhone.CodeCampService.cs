/*
 * Wraps a remote sales service that handles customers and orders in a client object, for callers
 * that start a call and are told of its result through an event. Each operation is reached through
 * a chain of three calls. An XxxAsync method passes its arguments as an object array to
 * ClientBase.InvokeAsync. A private OnBeginXxx method unpacks that array and calls the explicit
 * interface method, which forwards to the nested channel, and the channel sends the operation by
 * name. When the call finishes, OnEndXxx packs the return value into an array and OnXxxCompleted
 * raises the matching XxxCompleted event with it and the caller's user state.
 */
namespace FENTARO.WP7.CodeCampService {
    
    
    /// <summary>
    /// The class implements the SalesService contract twice over: explicitly, through Begin/End
    /// pairs that forward to base.Channel, and publicly, through XxxAsync methods paired with
    /// XxxCompleted events. DebuggerStepThrough makes the debugger step over its members instead of
    /// into them.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SalesServiceClient : System.ServiceModel.ClientBase<SalesService>, SalesService {
        /// <summary>
        /// Each operation keeps three cached delegates: a begin delegate, an end delegate and a
        /// completion callback. All three start null and are built on the first call of that
        /// operation's XxxAsync method, then reused by every later call, so repeated requests do
        /// not allocate new delegates. There are twelve such triples: ten service operations plus
        /// Open and Close.
        /// </summary>
        private System.ServiceModel.ClientBase<SalesService>.BeginOperationDelegate onBeginGetCustomersDelegate;
        private System.ServiceModel.ClientBase<SalesService>.EndOperationDelegate onEndGetCustomersDelegate;
        private System.Threading.SendOrPostCallback onGetCustomersCompletedDelegate;
        private System.ServiceModel.ClientBase<SalesService>.BeginOperationDelegate onBeginGetCustomerByIDDelegate;
        private System.ServiceModel.ClientBase<SalesService>.EndOperationDelegate onEndGetCustomerByIDDelegate;
        private System.Threading.SendOrPostCallback onGetCustomerByIDCompletedDelegate;
        private System.ServiceModel.ClientBase<SalesService>.BeginOperationDelegate onBeginGetCustomersByStateDelegate;
        private System.ServiceModel.ClientBase<SalesService>.EndOperationDelegate onEndGetCustomersByStateDelegate;
        private System.Threading.SendOrPostCallback onGetCustomersByStateCompletedDelegate;
        private System.ServiceModel.ClientBase<SalesService>.BeginOperationDelegate onBeginAddCustomerDelegate;
        private System.ServiceModel.ClientBase<SalesService>.EndOperationDelegate onEndAddCustomerDelegate;
        private System.Threading.SendOrPostCallback onAddCustomerCompletedDelegate;
        private System.ServiceModel.ClientBase<SalesService>.BeginOperationDelegate onBeginGetOrdersDelegate;
        private System.ServiceModel.ClientBase<SalesService>.EndOperationDelegate onEndGetOrdersDelegate;
        private System.Threading.SendOrPostCallback onGetOrdersCompletedDelegate;
        private System.ServiceModel.ClientBase<SalesService>.BeginOperationDelegate onBeginGetOrderByIDDelegate;
        private System.ServiceModel.ClientBase<SalesService>.EndOperationDelegate onEndGetOrderByIDDelegate;
        private System.Threading.SendOrPostCallback onGetOrderByIDCompletedDelegate;
        private System.ServiceModel.ClientBase<SalesService>.BeginOperationDelegate onBeginAddOrderDelegate;
        private System.ServiceModel.ClientBase<SalesService>.EndOperationDelegate onEndAddOrderDelegate;
        private System.Threading.SendOrPostCallback onAddOrderCompletedDelegate;
        private System.ServiceModel.ClientBase<SalesService>.BeginOperationDelegate onBeginGetOrdersForCustomerDelegate;
        private System.ServiceModel.ClientBase<SalesService>.EndOperationDelegate onEndGetOrdersForCustomerDelegate;
        private System.Threading.SendOrPostCallback onGetOrdersForCustomerCompletedDelegate;
        private System.ServiceModel.ClientBase<SalesService>.BeginOperationDelegate onBeginGetUnshippedOrdersDelegate;
        private System.ServiceModel.ClientBase<SalesService>.EndOperationDelegate onEndGetUnshippedOrdersDelegate;
        private System.Threading.SendOrPostCallback onGetUnshippedOrdersCompletedDelegate;
        private System.ServiceModel.ClientBase<SalesService>.BeginOperationDelegate onBeginMakeOrdersDelegate;
        private System.ServiceModel.ClientBase<SalesService>.EndOperationDelegate onEndMakeOrdersDelegate;
        private System.Threading.SendOrPostCallback onMakeOrdersCompletedDelegate;
        /// <summary>
        /// Open and Close use the same three-delegate pattern as the service operations, but their
        /// end delegates return no results and their events carry only error, cancellation and user
        /// state.
        /// </summary>
        private System.ServiceModel.ClientBase<SalesService>.BeginOperationDelegate onBeginOpenDelegate;
        private System.ServiceModel.ClientBase<SalesService>.EndOperationDelegate onEndOpenDelegate;
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        private System.ServiceModel.ClientBase<SalesService>.BeginOperationDelegate onBeginCloseDelegate;
        private System.ServiceModel.ClientBase<SalesService>.EndOperationDelegate onEndCloseDelegate;
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        /// <summary>
        /// With no arguments, ClientBase takes the endpoint for the SalesService contract from the
        /// application's client configuration.
        /// </summary>
        public SalesServiceClient() {
        }
        
        /// <summary>
        /// Looks up the named endpoint element in the client configuration and takes both its
        /// binding and its address from there.
        /// </summary>
        public SalesServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Takes the binding from the named configuration entry but replaces its address with the
        /// given URI string.
        /// </summary>
        public SalesServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Same as the string overload, except that the replacement address is passed as an
        /// EndpointAddress.
        /// </summary>
        public SalesServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Builds the client entirely in code, with no configuration file; the binding decides
        /// whether CookieContainer below can be used.
        /// </summary>
        public SalesServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Reaches the HTTP cookies of the underlying channel, so that cookies such as session
        /// cookies can be read or shared across clients. It only works when the binding adds cookie
        /// management to the channel.
        /// </summary>
        public System.Net.CookieContainer CookieContainer {
            get {
                // InnerChannel.GetProperty returns null when no layer of the channel stack
                // supplies cookie management.
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    // Reading does not throw when cookies are unsupported; callers see null and
                    // have to handle that case themselves.
                    return null;
                }
            }
            set {
                // The setter repeats the lookup instead of caching it, because the channel behind
                // InnerChannel belongs to ClientBase.
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    // Unlike the getter, assigning a container to a channel without cookie support
                    // fails loudly, because a silently ignored assignment would lose the caller's
                    // cookies.
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpC" +
                            "ookieContainerBindingElement.");
                }
            }
        }
        
        /// <summary>
        /// Each Completed event is raised once per matching XxxAsync call, from OnXxxCompleted. If
        /// no handler is attached when the call finishes, nothing is raised and the result,
        /// including any error, goes unobserved.
        /// </summary>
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
        
        /// <summary>
        /// OpenCompleted and CloseCompleted use the plain AsyncCompletedEventArgs because Open and
        /// Close produce no return value.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        /// <summary>
        /// Explicit implementations like this one can only be reached through a SalesService
        /// reference, which is why the OnBegin and OnEnd methods cast this to SalesService.
        /// EditorBrowsable Advanced hides them from default IntelliSense listings.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginGetCustomers(System.AsyncCallback callback, object asyncState) {
            // base.Channel is the SalesServiceClientChannel returned by CreateChannel, so the call
            // ends in that nested class's BeginInvoke.
            return base.Channel.BeginGetCustomers(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Customer> SalesService.EndGetCustomers(System.IAsyncResult result) {
            return base.Channel.EndGetCustomers(result);
        }
        
        /// <summary>
        /// GetCustomers has no parameters, so GetCustomersAsync passes null as inValues and this
        /// method never reads it.
        /// </summary>
        private System.IAsyncResult OnBeginGetCustomers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((SalesService)(this)).BeginGetCustomers(callback, asyncState);
        }
        
        /// <summary>
        /// InvokeAsync expects results as an object array. Wrapping the single return value as
        /// element 0 is what lets the completed event args later read it back from e.Results.
        /// </summary>
        private object[] OnEndGetCustomers(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Customer> retVal = ((SalesService)(this)).EndGetCustomers(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs as the SendOrPostCallback that ClientBase posts when the call completes, so a
        /// handler runs in the synchronization context that was current when GetCustomersAsync was
        /// called, for example the UI thread.
        /// </summary>
        private void OnGetCustomersCompleted(object state) {
            if ((this.GetCustomersCompleted != null)) {
                // state is always the InvokeAsyncCompletedEventArgs built by ClientBase for this
                // call; its Results is the array returned by OnEndGetCustomers.
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCustomersCompleted(this, new GetCustomersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null user state, so handlers cannot tell such calls apart by
        /// e.UserState.
        /// </summary>
        public void GetCustomersAsync() {
            this.GetCustomersAsync(null);
        }
        
        /// <summary>
        /// userState is passed through unchanged and comes back as e.UserState in the event, which
        /// lets a handler match a result to one of several overlapping calls.
        /// </summary>
        public void GetCustomersAsync(object userState) {
            // The three null checks fill the cached delegate fields on first use only; every later
            // call reuses the same instances.
            if ((this.onBeginGetCustomersDelegate == null)) {
                this.onBeginGetCustomersDelegate = new BeginOperationDelegate(this.OnBeginGetCustomers);
            }
            if ((this.onEndGetCustomersDelegate == null)) {
                this.onEndGetCustomersDelegate = new EndOperationDelegate(this.OnEndGetCustomers);
            }
            if ((this.onGetCustomersCompletedDelegate == null)) {
                this.onGetCustomersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomersCompleted);
            }
            // InvokeAsync calls the begin delegate, then the end delegate once the call finishes,
            // and posts the completion callback with the results. An exception from either
            // delegate reaches the handler as e.Error instead of being thrown here.
            base.InvokeAsync(this.onBeginGetCustomersDelegate, null, this.onEndGetCustomersDelegate, this.onGetCustomersCompletedDelegate, userState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginGetCustomerByID(int id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCustomerByID(id, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        Customer SalesService.EndGetCustomerByID(System.IAsyncResult result) {
            return base.Channel.EndGetCustomerByID(result);
        }
        
        /// <summary>
        /// inValues is the one-element array built in GetCustomerByIDAsync, so index 0 always holds
        /// the boxed int id and the unboxing cast matches.
        /// </summary>
        private System.IAsyncResult OnBeginGetCustomerByID(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Example: GetCustomerByIDAsync(7, "row3") builds {7}; this line unboxes 7 and the
            // call goes out as operation "GetCustomerByID" with argument 7.
            int id = ((int)(inValues[0]));
            return ((SalesService)(this)).BeginGetCustomerByID(id, callback, asyncState);
        }
        
        /// <summary>
        /// The returned Customer may be null if the service sends none; it is still wrapped, so
        /// e.Results has length 1 either way.
        /// </summary>
        private object[] OnEndGetCustomerByID(System.IAsyncResult result) {
            Customer retVal = ((SalesService)(this)).EndGetCustomerByID(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Same posting rule as the other completed callbacks: handlers run in the context captured
        /// when GetCustomerByIDAsync was called.
        /// </summary>
        private void OnGetCustomerByIDCompleted(object state) {
            if ((this.GetCustomerByIDCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCustomerByIDCompleted(this, new GetCustomerByIDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCustomerByIDAsync(int id) {
            this.GetCustomerByIDAsync(id, null);
        }
        
        /// <summary>
        /// Continuing the example: when the call completes, the handler receives e.UserState "row3"
        /// and the Customer for id 7 inside e.Results.
        /// </summary>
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
            // The id is boxed into a one-element array here and unboxed again in
            // OnBeginGetCustomerByID; the order of the elements must match the indices read there.
            base.InvokeAsync(this.onBeginGetCustomerByIDDelegate, new object[] {
                        id}, this.onEndGetCustomerByIDDelegate, this.onGetCustomerByIDCompletedDelegate, userState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginGetCustomersByState(string state, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCustomersByState(state, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Customer> SalesService.EndGetCustomersByState(System.IAsyncResult result) {
            return base.Channel.EndGetCustomersByState(result);
        }
        
        private System.IAsyncResult OnBeginGetCustomersByState(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The state string passes through unchecked, so null or an empty string reaches the
            // service as given.
            string state = ((string)(inValues[0]));
            return ((SalesService)(this)).BeginGetCustomersByState(state, callback, asyncState);
        }
        
        private object[] OnEndGetCustomersByState(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Customer> retVal = ((SalesService)(this)).EndGetCustomersByState(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The event args receive the whole result array, so the collection from
        /// EndGetCustomersByState sits at index 0 of e.Results.
        /// </summary>
        private void OnGetCustomersByStateCompleted(object state) {
            if ((this.GetCustomersByStateCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCustomersByStateCompleted(this, new GetCustomersByStateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCustomersByStateAsync(string state) {
            this.GetCustomersByStateAsync(state, null);
        }
        
        /// <summary>
        /// Each call starts its own request; two calls in a row with different states both
        /// complete, in whatever order the service answers, which is why userState is the way to
        /// tell them apart.
        /// </summary>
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
            // The state argument travels as element 0 and is read back by index in
            // OnBeginGetCustomersByState.
            base.InvokeAsync(this.onBeginGetCustomersByStateDelegate, new object[] {
                        state}, this.onEndGetCustomersByStateDelegate, this.onGetCustomersByStateCompletedDelegate, userState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginAddCustomer(Customer newCustomer, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddCustomer(newCustomer, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        string SalesService.EndAddCustomer(System.IAsyncResult result) {
            return base.Channel.EndAddCustomer(result);
        }
        
        private System.IAsyncResult OnBeginAddCustomer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // newCustomer is whatever object the caller passed to AddCustomerAsync, including
            // null; no check is made before it is sent.
            Customer newCustomer = ((Customer)(inValues[0]));
            return ((SalesService)(this)).BeginAddCustomer(newCustomer, callback, asyncState);
        }
        
        private object[] OnEndAddCustomer(System.IAsyncResult result) {
            // The service's answer to AddCustomer is a string, wrapped as the single result like
            // every other return value.
            string retVal = ((SalesService)(this)).EndAddCustomer(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// A caller that needs the string from the add has to read it in AddCustomerCompleted,
        /// because AddCustomerAsync returns void.
        /// </summary>
        private void OnAddCustomerCompleted(object state) {
            if ((this.AddCustomerCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddCustomerCompleted(this, new AddCustomerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddCustomerAsync(Customer newCustomer) {
            this.AddCustomerAsync(newCustomer, null);
        }
        
        /// <summary>
        /// The customer object is not copied here; the same reference goes into the argument array
        /// and on to the channel.
        /// </summary>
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
            // The argument array is built fresh for every call, while the three delegates passed
            // with it are the cached ones.
            base.InvokeAsync(this.onBeginAddCustomerDelegate, new object[] {
                        newCustomer}, this.onEndAddCustomerDelegate, this.onAddCustomerCompletedDelegate, userState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginGetOrders(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOrders(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Order> SalesService.EndGetOrders(System.IAsyncResult result) {
            return base.Channel.EndGetOrders(result);
        }
        
        /// <summary>
        /// GetOrders takes no arguments, so inValues is null here, just as in OnBeginGetCustomers.
        /// </summary>
        private System.IAsyncResult OnBeginGetOrders(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((SalesService)(this)).BeginGetOrders(callback, asyncState);
        }
        
        /// <summary>
        /// The collection of orders becomes element 0 of the array that GetOrdersCompletedEventArgs
        /// receives.
        /// </summary>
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
        
        /// <summary>
        /// The same lazy creation and InvokeAsync call as the other parameterless operations; only
        /// the delegate fields and the operation differ.
        /// </summary>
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
            // null is passed as the argument array because the operation has no inputs.
            base.InvokeAsync(this.onBeginGetOrdersDelegate, null, this.onEndGetOrdersDelegate, this.onGetOrdersCompletedDelegate, userState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginGetOrderByID(int id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOrderByID(id, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        Order SalesService.EndGetOrderByID(System.IAsyncResult result) {
            return base.Channel.EndGetOrderByID(result);
        }
        
        private System.IAsyncResult OnBeginGetOrderByID(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Unboxes the id packed by GetOrderByIDAsync; the id is never compared against the
            // customer ids, the two operations are independent.
            int id = ((int)(inValues[0]));
            return ((SalesService)(this)).BeginGetOrderByID(id, callback, asyncState);
        }
        
        private object[] OnEndGetOrderByID(System.IAsyncResult result) {
            // A single Order, not a collection, is returned for this operation.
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
        
        /// <summary>
        /// Example: GetOrderByIDAsync(15) sends operation "GetOrderByID" with {15} and later raises
        /// GetOrderByIDCompleted with a null e.UserState, since the one-argument overload passes
        /// null.
        /// </summary>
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
            // id is boxed into the array that OnBeginGetOrderByID reads back at index 0.
            base.InvokeAsync(this.onBeginGetOrderByIDDelegate, new object[] {
                        id}, this.onEndGetOrderByIDDelegate, this.onGetOrderByIDCompletedDelegate, userState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginAddOrder(Order order, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddOrder(order, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        string SalesService.EndAddOrder(System.IAsyncResult result) {
            return base.Channel.EndAddOrder(result);
        }
        
        private System.IAsyncResult OnBeginAddOrder(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The order is passed as the caller gave it; the Order type and its serialization are
            // defined elsewhere.
            Order order = ((Order)(inValues[0]));
            return ((SalesService)(this)).BeginAddOrder(order, callback, asyncState);
        }
        
        private object[] OnEndAddOrder(System.IAsyncResult result) {
            // AddOrder answers with a string, mirroring AddCustomer.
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
        
        /// <summary>
        /// Each call to AddOrderAsync sends one order; several orders mean several calls and
        /// several AddOrderCompleted events.
        /// </summary>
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
            // order travels as element 0 of a fresh argument array, as in the other one-parameter
            // operations.
            base.InvokeAsync(this.onBeginAddOrderDelegate, new object[] {
                        order}, this.onEndAddOrderDelegate, this.onAddOrderCompletedDelegate, userState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginGetOrdersForCustomer(int customerID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOrdersForCustomer(customerID, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Order> SalesService.EndGetOrdersForCustomer(System.IAsyncResult result) {
            return base.Channel.EndGetOrdersForCustomer(result);
        }
        
        private System.IAsyncResult OnBeginGetOrdersForCustomer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // customerID is an int here and in the channel; it is sent as given, without checking
            // whether such a customer exists.
            int customerID = ((int)(inValues[0]));
            return ((SalesService)(this)).BeginGetOrdersForCustomer(customerID, callback, asyncState);
        }
        
        private object[] OnEndGetOrdersForCustomer(System.IAsyncResult result) {
            // The service returns the orders for that customer as a collection, possibly empty;
            // the wrapping does not depend on the number of orders.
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
        
        /// <summary>
        /// Example: GetOrdersForCustomerAsync(3, "c3") ends as operation "GetOrdersForCustomer"
        /// with {3}; the handler gets "c3" back in e.UserState.
        /// </summary>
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
            // Packs customerID at index 0, the index that OnBeginGetOrdersForCustomer unboxes.
            base.InvokeAsync(this.onBeginGetOrdersForCustomerDelegate, new object[] {
                        customerID}, this.onEndGetOrdersForCustomerDelegate, this.onGetOrdersForCustomerCompletedDelegate, userState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginGetUnshippedOrders(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUnshippedOrders(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Order> SalesService.EndGetUnshippedOrders(System.IAsyncResult result) {
            return base.Channel.EndGetUnshippedOrders(result);
        }
        
        private System.IAsyncResult OnBeginGetUnshippedOrders(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Which orders count as unshipped is decided by the service; the client only sends the
            // operation name with no arguments.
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
        
        /// <summary>
        /// Same parameterless pattern as GetOrdersAsync, with its own set of cached delegates.
        /// </summary>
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
            // Null inValues again, because GetUnshippedOrders takes nothing.
            base.InvokeAsync(this.onBeginGetUnshippedOrdersDelegate, null, this.onEndGetUnshippedOrdersDelegate, this.onGetUnshippedOrdersCompletedDelegate, userState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SalesService.BeginMakeOrders(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMakeOrders(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        bool SalesService.EndMakeOrders(System.IAsyncResult result) {
            return base.Channel.EndMakeOrders(result);
        }
        
        private System.IAsyncResult OnBeginMakeOrders(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((SalesService)(this)).BeginMakeOrders(callback, asyncState);
        }
        
        private object[] OnEndMakeOrders(System.IAsyncResult result) {
            // The bool is boxed into element 0 of the result array so that it fits the object[]
            // shape InvokeAsync expects.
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
        
        /// <summary>
        /// MakeOrders takes no input; callers learn the outcome only through the bool delivered to
        /// MakeOrdersCompleted.
        /// </summary>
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
            // Null inValues, since MakeOrders has no parameters.
            base.InvokeAsync(this.onBeginMakeOrdersDelegate, null, this.onEndMakeOrdersDelegate, this.onMakeOrdersCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Open and Close are not service operations; they go through ICommunicationObject on the
        /// client itself, so they change the client's state rather than sending a message named
        /// Open or Close.
        /// </summary>
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        /// <summary>
        /// EndOpen completes the open, and any failure surfaces as an exception captured into
        /// e.Error. There is no result, so null is returned instead of an array.
        /// </summary>
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        /// <summary>
        /// Results are not read here, which matches OnEndOpen returning null.
        /// </summary>
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // Plain AsyncCompletedEventArgs carries error, cancellation and user state only.
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        /// <summary>
        /// OpenAsync uses the same InvokeAsync machinery as the operations; a handler on
        /// OpenCompleted learns whether the channel opened through e.Error.
        /// </summary>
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
        
        /// <summary>
        /// BeginClose is called on the client's own ICommunicationObject, so it closes this client
        /// and its channel, not a remote resource.
        /// </summary>
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        /// <summary>
        /// As with open, the end call only finishes the close; there is nothing to return.
        /// </summary>
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        /// <summary>
        /// Mirrors OnOpenCompleted: only error, cancellation and user state reach the handler.
        /// </summary>
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        /// <summary>
        /// CloseAsync caches its delegates too, so calling it more than once reuses them, though a
        /// closed client cannot be reopened by ICommunicationObject rules.
        /// </summary>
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
        
        /// <summary>
        /// ClientBase calls this to build the object behind base.Channel. Returning the nested
        /// class here is what routes every explicit interface call into that class's BeginInvoke
        /// and EndInvoke.
        /// </summary>
        protected override SalesService CreateChannel() {
            return new SalesServiceClientChannel(this);
        }
        
        /// <summary>
        /// Turns each contract method into a call to ChannelBase by operation name. The Begin
        /// methods pack arguments into an array and the End methods cast the returned object back
        /// to the contract's return type.
        /// </summary>
        private class SalesServiceClientChannel : System.ServiceModel.ClientBase<SalesService>.ChannelBase<SalesService>, SalesService {
            
            /// <summary>
            /// The channel is tied to the client that created it, which supplies the endpoint and
            /// binding used by BeginInvoke.
            /// </summary>
            public SalesServiceClientChannel(System.ServiceModel.ClientBase<SalesService> client) : 
                    base(client) {
            }
            
            /// <summary>
            /// The name string passed to BeginInvoke must match the contract's operation name; a
            /// different name would fail to map to an operation.
            /// </summary>
            public System.IAsyncResult BeginGetCustomers(System.AsyncCallback callback, object asyncState) {
                // No input parameters, so an empty array is sent rather than null.
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetCustomers", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<Customer> EndGetCustomers(System.IAsyncResult result) {
                // EndInvoke fills this array with out parameters; the operation has none, so it
                // stays empty.
                object[] _args = new object[0];
                // EndInvoke returns object, and the cast restores the collection type declared by
                // the contract.
                System.Collections.ObjectModel.ObservableCollection<Customer> _result = ((System.Collections.ObjectModel.ObservableCollection<Customer>)(base.EndInvoke("GetCustomers", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetCustomerByID(int id, System.AsyncCallback callback, object asyncState) {
                // The array length equals the number of input parameters, here one, and positions
                // follow the parameter order of the operation.
                object[] _args = new object[1];
                _args[0] = id;
                System.IAsyncResult _result = base.BeginInvoke("GetCustomerByID", _args, callback, asyncState);
                return _result;
            }
            
            public Customer EndGetCustomerByID(System.IAsyncResult result) {
                object[] _args = new object[0];
                // If the service returns no customer, the reference cast gives null rather than
                // throwing.
                Customer _result = ((Customer)(base.EndInvoke("GetCustomerByID", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetCustomersByState(string state, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                // The state string goes in as element 0, matching the single parameter of
                // GetCustomersByState.
                _args[0] = state;
                System.IAsyncResult _result = base.BeginInvoke("GetCustomersByState", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<Customer> EndGetCustomersByState(System.IAsyncResult result) {
                object[] _args = new object[0];
                // Same name-and-cast pattern as EndGetCustomers, for the by-state operation.
                System.Collections.ObjectModel.ObservableCollection<Customer> _result = ((System.Collections.ObjectModel.ObservableCollection<Customer>)(base.EndInvoke("GetCustomersByState", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddCustomer(Customer newCustomer, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                // The customer object is placed in the array as is and serialized by ChannelBase
                // when the message is sent.
                _args[0] = newCustomer;
                System.IAsyncResult _result = base.BeginInvoke("AddCustomer", _args, callback, asyncState);
                return _result;
            }
            
            public string EndAddCustomer(System.IAsyncResult result) {
                object[] _args = new object[0];
                // The string returned by the AddCustomer operation is cast back from object here
                // and then wrapped again by OnEndAddCustomer.
                string _result = ((string)(base.EndInvoke("AddCustomer", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetOrders(System.AsyncCallback callback, object asyncState) {
                // Empty argument array because GetOrders takes no parameters.
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetOrders", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<Order> EndGetOrders(System.IAsyncResult result) {
                object[] _args = new object[0];
                // Casts to the Order collection; the begin and end calls must use the same
                // operation name "GetOrders".
                System.Collections.ObjectModel.ObservableCollection<Order> _result = ((System.Collections.ObjectModel.ObservableCollection<Order>)(base.EndInvoke("GetOrders", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetOrderByID(int id, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                // The int id is boxed into position 0.
                _args[0] = id;
                System.IAsyncResult _result = base.BeginInvoke("GetOrderByID", _args, callback, asyncState);
                return _result;
            }
            
            public Order EndGetOrderByID(System.IAsyncResult result) {
                object[] _args = new object[0];
                // A single Order comes back, cast from object.
                Order _result = ((Order)(base.EndInvoke("GetOrderByID", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddOrder(Order order, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                // One argument, the order, at position 0.
                _args[0] = order;
                System.IAsyncResult _result = base.BeginInvoke("AddOrder", _args, callback, asyncState);
                return _result;
            }
            
            public string EndAddOrder(System.IAsyncResult result) {
                object[] _args = new object[0];
                // The string answer of AddOrder is restored from object.
                string _result = ((string)(base.EndInvoke("AddOrder", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetOrdersForCustomer(int customerID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                // customerID is boxed into position 0, matching the one parameter of
                // GetOrdersForCustomer.
                _args[0] = customerID;
                System.IAsyncResult _result = base.BeginInvoke("GetOrdersForCustomer", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<Order> EndGetOrdersForCustomer(System.IAsyncResult result) {
                object[] _args = new object[0];
                // The customer's orders are returned as an Order collection.
                System.Collections.ObjectModel.ObservableCollection<Order> _result = ((System.Collections.ObjectModel.ObservableCollection<Order>)(base.EndInvoke("GetOrdersForCustomer", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetUnshippedOrders(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                // Parameterless, so an empty argument array.
                System.IAsyncResult _result = base.BeginInvoke("GetUnshippedOrders", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<Order> EndGetUnshippedOrders(System.IAsyncResult result) {
                object[] _args = new object[0];
                // Casts the unshipped orders back to the collection type.
                System.Collections.ObjectModel.ObservableCollection<Order> _result = ((System.Collections.ObjectModel.ObservableCollection<Order>)(base.EndInvoke("GetUnshippedOrders", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginMakeOrders(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                // MakeOrders sends an empty argument array, like the other parameterless
                // operations.
                System.IAsyncResult _result = base.BeginInvoke("MakeOrders", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndMakeOrders(System.IAsyncResult result) {
                object[] _args = new object[0];
                // The boxed result is unboxed to bool here, then boxed again in OnEndMakeOrders
                // for the result array.
                bool _result = ((bool)(base.EndInvoke("MakeOrders", _args, result)));
                return _result;
            }
        }
    }
}
