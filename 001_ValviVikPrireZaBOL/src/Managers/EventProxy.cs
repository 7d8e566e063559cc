using System;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// This is an event proxy class.  It holds the events and advertises the information
    /// that was given to invoke.
    /// </summary>
    /// <typeparam name="T">The event that this proxy will advertise.</typeparam>
    public abstract class EventProxy<T>
    {
        #region Event Handling
        /// <summary>
        /// This class represents the information that will be given to the event handler.
        /// </summary>
        public class TransactionEventArgs : EventArgs {

            /// <summary>
            /// The same instance is handed to every listener on separate threads; the fields are
            /// set only in the constructor.
            /// </summary>
            T _eventArg;
            int _percent;
            int _completed;

            public int PercentComplete { get { return _percent; } }
            public int ItemsComplete { get { return _completed; } }
            public T TransactionArg { get { return _eventArg; } }

            /// <summary>
            /// ItemsComplete is 0 when only a percentage is given.
            /// </summary>
            public TransactionEventArgs (T bin, int nPercent) : this (bin, nPercent, 0)
            {}
            public TransactionEventArgs (T bin, int nPercent, int nCompleted) {
			    _eventArg = bin;
                _percent = nPercent;
                _completed = nCompleted;
            }

        }
        /// <summary>
        /// This is the delegate that will be used to carry asynchronous events.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        public delegate void TransactionEventHandler (object sender, TransactionEventArgs e);
        /// <summary>
        /// Being static inside a generic type, each distinct T has its own listener list, so
        /// subscribers to one T are never notified for another.
        /// </summary>
        public static event TransactionEventHandler TransactionResult;

        /// <summary>
        /// This property will return true if there are listeners for this
        /// event.
        /// </summary>
        public static bool HasEvents { get { return (TransactionResult != null); } }
        /// <summary>
        /// This method abstracts the invocation of the event.
        /// </summary>
        /// <param name="e">The arguments that will invoke the event.</param>
        public static void Invoke(object sender, TransactionEventArgs e) {
            // Check for null
            if (TransactionResult == null)
                return;

            // Invoke all of the listeners
            Delegate[] evtList = TransactionResult.GetInvocationList();
            // Each listener is started separately on a pool thread, so one slow handler does not
            // delay the others and Invoke returns without waiting. No callback or EndInvoke is
            // used, so the caller never sees a listener's exceptions or completion.
            foreach (TransactionEventHandler evt in evtList) {
                // Use begin invoke so the event can finish in another thread
                evt.BeginInvoke(sender, e, null, null);
            }
        }

        #endregion
    }

}
