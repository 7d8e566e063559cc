/*
 * Relays transaction progress to subscribers through one static event. Each notification carries
 * an IssueBin and a completion percentage, and Invoke starts every subscribed handler
 * asynchronously.
 */
using System;
using Csla.Data;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
    public class IssueEventProxy
    {
        #region IssueResults Events

        public class TransactionEventArgs : EventArgs
        {
            private IssueBin _eventArg;
            private int _percent;

            public int PercentComplete
            {
                get { return _percent; }
            }

            public IssueBin TransactionArg
            {
                get { return _eventArg; }
            }

            public TransactionEventArgs(IssueBin bin, int nPercent)
            {
                _eventArg = bin;
                _percent = nPercent;
            }
        }

        public delegate void TransactionEventHandler(object sender, TransactionEventArgs e);

        public static event TransactionEventHandler TransactionResult;

        /// <summary>
        /// True when at least one handler is subscribed.
        /// </summary>
        public static bool HasEvents
        {
            get { return TransactionResult != null; }
        }

        public static void Invoke(object sender, TransactionEventArgs e)
        {
            if (TransactionResult != null)
            {
                // Handlers are begun one by one because BeginInvoke needs a single-target
                // delegate. Invoke returns without waiting, and handlers may run concurrently on
                // pool threads in any order.
                foreach (TransactionEventHandler handler in TransactionResult.GetInvocationList())
                {
                    handler.BeginInvoke(sender, e, null, null);
                }
            }
        }

        #endregion
    }
}
