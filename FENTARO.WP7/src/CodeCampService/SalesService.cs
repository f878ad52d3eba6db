namespace FENTARO.WP7.CodeCampService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="CodeCampService.SalesService")]
    public interface SalesService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:SalesService/GetCustomers", ReplyAction="urn:SalesService/GetCustomersResponse")]
        System.IAsyncResult BeginGetCustomers(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Customer> EndGetCustomers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:SalesService/GetCustomerByID", ReplyAction="urn:SalesService/GetCustomerByIDResponse")]
        System.IAsyncResult BeginGetCustomerByID(int id, System.AsyncCallback callback, object asyncState);
        
        Customer EndGetCustomerByID(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:SalesService/GetCustomersByState", ReplyAction="urn:SalesService/GetCustomersByStateResponse")]
        System.IAsyncResult BeginGetCustomersByState(string state, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Customer> EndGetCustomersByState(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:SalesService/AddCustomer", ReplyAction="urn:SalesService/AddCustomerResponse")]
        System.IAsyncResult BeginAddCustomer(Customer newCustomer, System.AsyncCallback callback, object asyncState);
        
        string EndAddCustomer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:SalesService/GetOrders", ReplyAction="urn:SalesService/GetOrdersResponse")]
        System.IAsyncResult BeginGetOrders(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Order> EndGetOrders(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:SalesService/GetOrderByID", ReplyAction="urn:SalesService/GetOrderByIDResponse")]
        System.IAsyncResult BeginGetOrderByID(int id, System.AsyncCallback callback, object asyncState);
        
        Order EndGetOrderByID(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:SalesService/AddOrder", ReplyAction="urn:SalesService/AddOrderResponse")]
        System.IAsyncResult BeginAddOrder(Order order, System.AsyncCallback callback, object asyncState);
        
        string EndAddOrder(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:SalesService/GetOrdersForCustomer", ReplyAction="urn:SalesService/GetOrdersForCustomerResponse")]
        System.IAsyncResult BeginGetOrdersForCustomer(int customerID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Order> EndGetOrdersForCustomer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:SalesService/GetUnshippedOrders", ReplyAction="urn:SalesService/GetUnshippedOrdersResponse")]
        System.IAsyncResult BeginGetUnshippedOrders(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Order> EndGetUnshippedOrders(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:SalesService/MakeOrders", ReplyAction="urn:SalesService/MakeOrdersResponse")]
        System.IAsyncResult BeginMakeOrders(System.AsyncCallback callback, object asyncState);
        
        bool EndMakeOrders(System.IAsyncResult result);
    }
}
