// Stand-in for CSLA .NET 3.x: data portal event arguments, operations and exception
// (Csla.DataPortalEventArgs, DataPortalOperations, DataPortalException).
using System;
using System.Runtime.Serialization;

namespace Csla
{
    public enum DataPortalOperations
    {
        Create,
        Fetch,
        Update,
        Delete,
        Execute
    }

    /// <summary>Passed to DataPortal_OnDataPortalInvoke / InvokeComplete / Exception.</summary>
    public class DataPortalEventArgs : EventArgs
    {
        public DataPortalEventArgs(Server.DataPortalContext dataPortalContext, Type objectType, DataPortalOperations operation)
        {
            DataPortalContext = dataPortalContext;
            ObjectType = objectType;
            Operation = operation;
        }

        public DataPortalEventArgs(Server.DataPortalContext dataPortalContext, Type objectType, DataPortalOperations operation, Exception exception)
            : this(dataPortalContext, objectType, operation)
        {
            Exception = exception;
        }

        public Server.DataPortalContext DataPortalContext { get; private set; }
        public Type ObjectType { get; private set; }
        public DataPortalOperations Operation { get; private set; }
        public Exception Exception { get; private set; }
    }

    /// <summary>Wraps what a data portal method threw; BusinessException is that original exception.</summary>
    [Serializable]
    public class DataPortalException : Exception
    {
        /// <summary>
        /// This stub marks the business object as not serialized and does not restore it when
        /// deserializing, so a deserialized copy has a null BusinessObject; CSLA keeps the business
        /// object through serialization.
        /// </summary>
        [NonSerialized]
        private object _businessObject;

        public DataPortalException(string message, object businessObject) : base(message)
        {
            _businessObject = businessObject;
        }

        public DataPortalException(string message, Exception ex, object businessObject) : base(message, ex)
        {
            _businessObject = businessObject;
        }

        protected DataPortalException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>The object as it was when the exception occurred.</summary>
        public object BusinessObject { get { return _businessObject; } }

        /// <summary>The exception the business code threw.</summary>
        public Exception BusinessException
        {
            get
            {
                Exception result = InnerException;
                while (result is DataPortalException && result.InnerException != null)
                    result = result.InnerException;
                return result;
            }
        }

        public override string StackTrace
        {
            get { return InnerException == null ? base.StackTrace : InnerException.StackTrace + Environment.NewLine + base.StackTrace; }
        }
    }
}
