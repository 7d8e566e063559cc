// Stand-in for CSLA .NET 3.x: the server side of the data portal (Csla.Server.SimpleDataPortal
// and ChildDataPortal): creates the object and calls its DataPortal_* / Child_* methods.
using System;
using System.Configuration;
using System.Threading;
using Csla.Reflection;

namespace Csla.Server
{
    /// <summary>
    /// Runs a root data portal operation: creates the business object (also through a non-public
    /// constructor), calls DataPortal_OnDataPortalInvoke, the operation's DataPortal_* method
    /// with the best-matching overload for the criteria, then DataPortal_OnDataPortalInvokeComplete.
    /// While it runs, the logical execution location is Server. What the method throws reaches
    /// the caller inside a DataPortalException, after DataPortal_OnDataPortalException.
    /// </summary>
    public class SimpleDataPortal
    {
        private static long _requestNo;
        internal static object CreateInstance(Type objectType)
        {
            return Activator.CreateInstance(objectType, true);
        }

        private static object[] Arguments(bool hasCriteria, object criteria)
        {
            return hasCriteria ? new object[] { criteria } : new object[0];
        }

        /// <summary>Calls the method that fits the criteria; without criteria a parameterless one, else one taking null.</summary>
        private static void CallDataPortalMethod(object obj, string methodName, bool hasCriteria, object criteria)
        {
            object[] args = Arguments(hasCriteria, criteria);
            var method = MethodCaller.FindMethod(obj.GetType(), methodName, args);
            if (method == null && !hasCriteria)
            {
                args = new object[] { null };
                method = MethodCaller.FindMethod(obj.GetType(), methodName, args);
            }
            if (method == null)
                throw new NotImplementedException(string.Format(Properties.Resources.MethodNotImplemented, methodName, obj.GetType().FullName));
            MethodCaller.CallMethod(obj, method, args);
        }

        private object Invoke(object obj, Type objectType, DataPortalOperations operation, object objectOrCriteria, DataPortalContext context, Action body)
        {
            ApplicationContext.EnterDataPortal();
            long requestNo = Interlocked.Increment(ref _requestNo);
            ILogDataPortal logger = DataPortalHost.Logger;
            DataPortalEventArgs e = new DataPortalEventArgs(context, objectType, operation);
            try
            {
                if (logger != null)
                    logger.LogPortalEntry(requestNo, operation, objectType, objectOrCriteria, context);
                MethodCaller.TryCallMethod(obj, "DataPortal_OnDataPortalInvoke", e);
                body();
                MethodCaller.TryCallMethod(obj, "DataPortal_OnDataPortalInvokeComplete", e);
                if (logger != null)
                    logger.LogPortalExit(requestNo, operation, objectType, objectOrCriteria, context);
                return obj;
            }
            catch (Exception ex)
            {
                try
                {
                    MethodCaller.TryCallMethod(obj, "DataPortal_OnDataPortalException", new DataPortalEventArgs(context, objectType, operation, ex), ex);
                }
                catch
                {
                    // the original exception is the one to report
                }
                if (logger != null)
                    logger.LogException(requestNo, operation, objectType, objectOrCriteria, context, ex);
                throw new DataPortalException(string.Format(Properties.Resources.DataPortalFailed, operation, ex.Message), ex, obj);
            }
            finally
            {
                ApplicationContext.LeaveDataPortal();
            }
        }

        public object Create(Type objectType, bool hasCriteria, object criteria, DataPortalContext context)
        {
            object obj = CreateInstance(objectType);
            return Invoke(obj, objectType, DataPortalOperations.Create, criteria, context, () =>
            {
                Core.BusinessBase business = obj as Core.BusinessBase;
                if (business != null)
                    business.MarkNewInternal();
                CallDataPortalMethod(obj, "DataPortal_Create", hasCriteria, criteria);
            });
        }

        public object Fetch(Type objectType, bool hasCriteria, object criteria, DataPortalContext context)
        {
            object obj = CreateInstance(objectType);
            return Invoke(obj, objectType, DataPortalOperations.Fetch, criteria, context, () =>
            {
                CallDataPortalMethod(obj, "DataPortal_Fetch", hasCriteria, criteria);
                Core.BusinessBase business = obj as Core.BusinessBase;
                if (business != null)
                    business.MarkOldInternal();
            });
        }

        /// <summary>
        /// An editable object: DataPortal_DeleteSelf when deleted (then new again), DataPortal_Insert
        /// when new, else DataPortal_Update (then old); a command: DataPortal_Execute; anything else
        /// (lists): DataPortal_Update.
        /// </summary>
        public object Update(object obj, DataPortalContext context)
        {
            Type objectType = obj.GetType();
            Core.BusinessBase business = obj as Core.BusinessBase;
            bool isCommand = obj is Core.ICommandObject;
            DataPortalOperations operation = isCommand ? DataPortalOperations.Execute : DataPortalOperations.Update;
            return Invoke(obj, objectType, operation, obj, context, () =>
            {
                if (business != null)
                {
                    if (business.IsDeleted)
                    {
                        if (!business.IsNew)
                            CallDataPortalMethod(obj, "DataPortal_DeleteSelf", false, null);
                        business.MarkNewInternal();
                    }
                    else if (business.IsNew)
                    {
                        CallDataPortalMethod(obj, "DataPortal_Insert", false, null);
                        business.MarkOldInternal();
                    }
                    else
                    {
                        CallDataPortalMethod(obj, "DataPortal_Update", false, null);
                        business.MarkOldInternal();
                    }
                }
                else if (isCommand)
                {
                    CallDataPortalMethod(obj, "DataPortal_Execute", false, null);
                }
                else
                {
                    CallDataPortalMethod(obj, "DataPortal_Update", false, null);
                }
            });
        }

        /// <summary>Runs the object's DataPortal_Execute.</summary>
        public object Execute(object obj, DataPortalContext context)
        {
            return Invoke(obj, obj.GetType(), DataPortalOperations.Execute, obj, context, () =>
                CallDataPortalMethod(obj, "DataPortal_Execute", false, null));
        }

        public void Delete(Type objectType, object criteria, DataPortalContext context)
        {
            object obj = CreateInstance(objectType);
            Invoke(obj, objectType, DataPortalOperations.Delete, criteria, context, () =>
                CallDataPortalMethod(obj, "DataPortal_Delete", true, criteria));
        }
    }

    /// <summary>
    /// The child data portal: creates, fetches and updates child objects by calling their
    /// Child_Create / Child_Fetch / Child_Insert / Child_Update / Child_DeleteSelf methods with the
    /// parameters given; exceptions reach the caller unwrapped.
    /// </summary>
    public class ChildDataPortal
    {
        private static void Call(object obj, string methodName, object[] parameters, bool required)
        {
            var method = MethodCaller.FindMethod(obj.GetType(), methodName, parameters);
            if (method == null)
            {
                if (required)
                    throw new NotImplementedException(string.Format(Properties.Resources.MethodNotImplemented, methodName, obj.GetType().FullName));
                return;
            }
            MethodCaller.CallMethod(obj, method, parameters);
        }

        private static void MarkAsChild(object obj)
        {
            Core.BusinessBase business = obj as Core.BusinessBase;
            if (business != null)
                business.MarkAsChildInternal();
            Core.IChildList list = obj as Core.IChildList;
            if (list != null)
                list.MarkAsChildList();
        }

        /// <summary>
        /// None of Create, Fetch or Update calls a Child_OnDataPortalInvoke,
        /// Child_OnDataPortalInvokeComplete or Child_OnDataPortalException hook in this stub,
        /// unlike CSLA's child data portal, which calls these around each child method when the
        /// object has them.
        /// </summary>
        public object Create(Type objectType, object[] parameters)
        {
            object obj = SimpleDataPortal.CreateInstance(objectType);
            MarkAsChild(obj);
            Core.BusinessBase business = obj as Core.BusinessBase;
            if (business != null)
                business.MarkNewInternal();
            Call(obj, "Child_Create", parameters, parameters.Length > 0);
            return obj;
        }

        public object Fetch(Type objectType, object[] parameters)
        {
            object obj = SimpleDataPortal.CreateInstance(objectType);
            MarkAsChild(obj);
            Call(obj, "Child_Fetch", parameters, true);
            Core.BusinessBase business = obj as Core.BusinessBase;
            if (business != null)
                business.MarkOldInternal();
            return obj;
        }

        public void Update(object obj, object[] parameters)
        {
            if (obj == null)
                return;
            Core.BusinessBase business = obj as Core.BusinessBase;
            if (business != null)
            {
                if (business.IsDeleted)
                {
                    if (!business.IsNew)
                        Call(obj, "Child_DeleteSelf", parameters, true);
                    business.MarkNewInternal();
                }
                else if (business.IsNew)
                {
                    Call(obj, "Child_Insert", parameters, true);
                    business.MarkOldInternal();
                }
                else if (business.IsDirty)
                {
                    Call(obj, "Child_Update", parameters, true);
                    business.MarkOldInternal();
                }
                return;
            }
            Core.ITrackStatus status = obj as Core.ITrackStatus;
            if (status == null || status.IsDirty)
                Call(obj, "Child_Update", parameters, true);
        }
    }
}
