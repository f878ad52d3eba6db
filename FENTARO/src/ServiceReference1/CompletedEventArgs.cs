/*
 * Wraps the answers of the sales service's asynchronous operations, with one
 * AsyncCompletedEventArgs subclass per operation. Each class keeps the object array it is built
 * with, and its Result property returns the first element cast to that operation's type: a
 * customer or order collection, a single Customer or Order, a string, or a bool. Every Result
 * getter first calls RaiseExceptionIfNecessary, so reading Result after a failed or cancelled call
 * throws instead of returning a value. Handlers that must not throw check Error before reading
 * Result, as OrderEntryView does.
 */
namespace FENTARO.ServiceReference1 {
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    // The arguments of SalesServiceClient's XxxCompleted events: results[0] is the operation's answer.
    public class GetCustomersCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// The reference is stored as given, and only element 0 is ever read.
        /// </summary>
        private object[] results;

        /// <summary>
        /// The base class keeps exception, cancelled and userState and exposes them as Error,
        /// Cancelled and UserState.
        /// </summary>
        public GetCustomersCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<Customer> Result {
            get {
                // This throws InvalidOperationException when the call was cancelled, or
                // TargetInvocationException wrapping Error when the call failed, so the cast below
                // runs only for a completed call.
                base.RaiseExceptionIfNecessary();
                // If the array is null, or its first element is not an
                // ObservableCollection<Customer>, this line throws NullReferenceException or
                // InvalidCastException.
                return ((ObservableCollection<Customer>)(this.results[0]));
            }
        }
    }

    public class GetCustomerByIDCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        public GetCustomerByIDCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public Customer Result {
            get {
                base.RaiseExceptionIfNecessary();
                // This is a reference cast, so a null first element gives a null Customer instead
                // of throwing.
                return ((Customer)(this.results[0]));
            }
        }
    }

    public class GetCustomersByStateCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        public GetCustomersByStateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<Customer> Result {
            get {
                base.RaiseExceptionIfNecessary();
                // The collection is returned itself, so a caller that binds it sees the same
                // instance the call produced.
                return ((ObservableCollection<Customer>)(this.results[0]));
            }
        }
    }

    public class AddCustomerCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        public AddCustomerCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                // The string comes back unchanged, and OrderEntryView shows it directly as text.
                return ((string)(this.results[0]));
            }
        }
    }

    public class GetOrdersCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        public GetOrdersCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<Order> Result {
            get {
                base.RaiseExceptionIfNecessary();
                // The same check applies here: Error or Cancelled makes the getter throw before
                // the cast.
                return ((ObservableCollection<Order>)(this.results[0]));
            }
        }
    }

    public class GetOrderByIDCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        public GetOrderByIDCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public Order Result {
            get {
                base.RaiseExceptionIfNecessary();
                // As with GetCustomerByID, a null first element yields a null Order.
                return ((Order)(this.results[0]));
            }
        }
    }

    public class AddOrderCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        public AddOrderCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                // This is the same pattern as AddCustomer: the string result is returned as it is.
                return ((string)(this.results[0]));
            }
        }
    }

    public class GetOrdersForCustomerCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        public GetOrdersForCustomerCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<Order> Result {
            get {
                base.RaiseExceptionIfNecessary();
                // The returned collection may be empty; only a failed call throws here.
                return ((ObservableCollection<Order>)(this.results[0]));
            }
        }
    }

    public class GetUnshippedOrdersCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        public GetUnshippedOrdersCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<Order> Result {
            get {
                base.RaiseExceptionIfNecessary();
                // The cast needs element 0 to be an ObservableCollection<Order>.
                return ((ObservableCollection<Order>)(this.results[0]));
            }
        }
    }

    public class MakeOrdersCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        public MakeOrdersCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                // This unboxes, so results[0] must hold a boxed bool; a null there throws
                // NullReferenceException instead of giving false.
                return ((bool)(this.results[0]));
            }
        }
    }
}
