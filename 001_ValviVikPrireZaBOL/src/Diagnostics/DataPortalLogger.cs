namespace ValviVik.PrireZa.BOL.Diagnostics
{
    using System;
    using System.Text;
    using System.Diagnostics;
    using System.Web;

    using Csla;
    using Csla.Server;

    using log4net;

    /// <summary>
    /// Concrete Implementation of the ILogDataPortal interface to provide log output
    /// </summary>
    public class DataPortalLogger : ILogDataPortal
    {
        #region Public Methods

        /// <summary>
        /// Log an exception that occurred during processing a DataPortal Transaction
        /// </summary>
        /// <param name="nRequestNo">The integer request identifier passed to the other logging methods</param>
        /// <param name="operation">A text string describing the DataPortal_* method that triggered the exception</param>
        /// <param name="objectType">The Type of the object implementing the operation</param>
        /// <param name="objectOrCriteria">The object instance being processed or the Criteria for the instance</param>
        /// <param name="context">Contains information about the current DataPortalContext</param>
        /// <param name="e">The exception that occurred</param>
        public void LogException(long nRequestNo, DataPortalOperations operation, Type objectType, object objectOrCriteria, DataPortalContext context, Exception e)
        {
            // The enum name is logged as the operation text, so the exception line reads the same
            // as the entry and exit lines of the same request.
            LogPortalException(nRequestNo, operation.ToString(), objectType, objectOrCriteria, context, e);
        }

        /// <summary>
        /// Log the entry into an operation
        /// </summary>
        /// <param name="nRequestNo">The integer request identifier passed to the other logging methods</param>
        /// <param name="operation">A text string describing the DataPortal_* method being invoked</param>
        /// <param name="objectType">The Type of the object implementing the operation</param>
        /// <param name="objectOrCriteria">The object instance being processed or the Criteria for the instance</param>
        /// <param name="context">Contains information about the current DataPortalContext</param>
        public void LogPortalEntry(long nRequestNo, DataPortalOperations operation, Type objectType, object objectOrCriteria, DataPortalContext context)
        {
            // Passing false makes the depth indicator start with "->", which marks the entry half
            // of the pair.
            LogPortalOperation(nRequestNo, operation.ToString(), objectType, objectOrCriteria, context, false);
        }

        /// <summary>
        /// Log the exit from an operation
        /// </summary>
        /// <param name="nRequestNo">The integer request identifier passed to the other logging methods</param>
        /// <param name="operation">A text string describing the DataPortal_* method being invoked</param>
        /// <param name="objectType">The Type of the object implementing the operation</param>
        /// <param name="objectOrCriteria">The object instance being processed or the Criteria for the instance</param>
        /// <param name="context">Contains information about the current DataPortalContext</param>
        public void LogPortalExit(long nRequestNo, DataPortalOperations operation, Type objectType, object objectOrCriteria, DataPortalContext context)
        {
            // Passing true makes the depth indicator start with "<-", so exit lines can be matched
            // with their entry lines by request number.
            LogPortalOperation(nRequestNo, operation.ToString(), objectType, objectOrCriteria, context, true);
        }


        /// <summary>
        /// Gets the current instance of the logger for internal BOL library use
        /// </summary>
        private ILog Logger
        {
            get
            {
                // Every DataPortalLogger instance shares this one static logger, so the lock taken
                // on it below also serializes writes across instances.
                return SingletonLogger._logger;
            }
        }

        /// <summary>
        /// Log a portal operation occurring.  Called by LogPortalEntry and LogPortalExit.
        /// </summary>
        /// <param name="nRequestNo">The integer request identifier passed to the other logging methods</param>
        /// <param name="operation">A text string describing the DataPortal_* method that triggered the exception</param>
        /// <param name="objectType">The Type of the object implementing the operation</param>
        /// <param name="objectOrCriteria">The object instance being processed or the Criteria for the instance</param>
        /// <param name="context">Contains information about the current DataPortalContext</param>
        /// <param name="bComplete">True if this represents the completion of the operation.</param>
        public void LogPortalOperation(long nRequestNo, string operation, Type objectType, object objectOrCriteria, DataPortalContext context, bool bComplete)
        {
            // The whole message, including the working set and process lookups, is built only when
            // debug output is enabled, so nothing is spent on it otherwise.
            if (Logger.IsDebugEnabled)
            {
                // Working set is read before the message is formatted, so it reflects memory at
                // the moment of the call rather than after the string work.
                long lMemory = Environment.WorkingSet;
                string indicator = GetDepthIndicator(bComplete);
                StringBuilder sb = new StringBuilder();
                // Fields are request number, depth arrow plus operation, type name, object or
                // criteria, identity, process id, application role, and working set in bytes.
                // Example: "#12 ->..Fetch - Tool: 42, jdoe, 3104, [Server], 81920000".
                sb.AppendFormat("#{0} {1}{2} - {3}: {4}, {5}, {6}, [{7}], {8}",
                    nRequestNo,
                    indicator,
                    operation,
                    objectType.Name,
                    objectOrCriteria == null ? "(none)" : objectOrCriteria.ToString(),
                    context.Principal == null ? "(none)" : context.Principal.Identity.ToString(),
                    Process.GetCurrentProcess().Id,
                    ContextHelper.ApplicationRole,
                    lMemory
                );

                // Outside an ASP.NET request, such as in a local data portal or a service host,
                // HttpContext.Current is null, and the IP and CRIB fields are left out.
                if ((HttpContext.Current != null) && (HttpContext.Current.Request != null))
                {
                    //Log the remote IP Address from IIS Host
                    if (!string.IsNullOrEmpty(HttpContext.Current.Request.UserHostAddress))
                    {
                        sb.AppendFormat(" IP:{0}", HttpContext.Current.Request.UserHostAddress);
                    }

                    //Log the CRIB identifier from the Csla Client Context as it can be uniquely
                    // http://codeseek.csla.net/en/viewcodepost.aspx?codeid=7003
                    if (ApplicationContext.ClientContext.Contains("CRIB"))
                    {
                        // CRIB is only appended when the client put it into the CSLA client
                        // context, so its absence does not throw.
                        sb.AppendFormat(" CRIB:{0}", ApplicationContext.ClientContext["CRIB"]);
                    }
                }

                // The message goes in as the format string with no arguments, so any braces from
                // the object or criteria ToString end up inside a format template.
                LogDebug(sb.ToString());
            }
        }

        /// <summary>
        /// Calculates the number of nested business layer calls to reach this depth
        /// </summary>
        /// <returns>The count of layers that have been crossed.</returns>
        private int CallDepth()
        {
            int depth = 0;
            // This LocalContext value stays null, or holds something other than an int, when
            // nothing has set it; the depth is then 0.
            object location = ApplicationContext.LocalContext["LogicalExecutionLocation"];
            if (location is int)
            {
                depth = (int)location;
                if (depth > 0)
                {
                    // One level is subtracted so that the outermost call shows no dots. Example: a
                    // stored 3 gives 2 dots and a stored 1 gives none; zero and negative values
                    // are not decremented.
                    --depth;
                }
            }

            return depth;
        }

        /// <summary>
        /// returns a indicator of the layer that we are reporting at that mirrors nesting detail of this information
        /// </summary>
        /// <param name="bComplete">True if the log message indicator is completing a get/set, False if it is starting one.</param>
        /// <returns>A string indicating the current calling depth</returns>
        private string GetDepthIndicator(bool bComplete)
        {
            int depth = CallDepth();
            string depthIndicator;
            if (depth > 0)
            {
                // One dot per nesting level after the arrow. Example: depth 2 at entry gives
                // "->..", and at exit gives "<-..".
                depthIndicator = bComplete?("<-" + new string('.', depth)):("->" + new string('.', depth));
            }
            else
            {
                depthIndicator = bComplete ? "<-" : "->";
            }

            return depthIndicator;
        }

        /// <summary>
        /// Log a portal operation occurring.  Called by LogPortalEntry and LogPortalExit.
        /// </summary>
        /// <param name="nRequestNo">The integer request identifier passed to the other logging methods</param>
        /// <param name="operation">A text string describing the DataPortal_* method that triggered the exception</param>
        /// <param name="objectType">The Type of the object implementing the operation</param>
        /// <param name="objectOrCriteria">The object instance being processed or the Criteria for the instance</param>
        /// <param name="context">Contains information about the current DataPortalContext</param>
        /// <param name="e">The exception that occurred</param>
        public void LogPortalException(long nRequestNo, string operation, Type objectType, object objectOrCriteria, DataPortalContext context, Exception e)
        {
            if (Logger.IsErrorEnabled)
            {
                // Captured before formatting, matching the debug path so the memory column means
                // the same in both.
                long lMemory = Environment.WorkingSet;
                
                // get the current depth of the call stack
                int depth = CallDepth();
                // indicate the depth of the call stack
                string depthIndicator = null;
                if (depth > 0)
                {
                    // "**" replaces the arrow so exception lines stand out in the trace while
                    // keeping the same dot indentation as entry and exit.
                    depthIndicator = "**" + new string('.', depth);
                }
                else
                {
                    depthIndicator = "**";
                }

                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("#{0} {1}{2} - {3}: {4}, {5}, {6}, [{7}], {8}",
                    nRequestNo,
                    depthIndicator,
                    operation,
                    objectType.Name,
                    objectOrCriteria == null ? "(none)" : objectOrCriteria.ToString(),
                    context.Principal == null ? "(none)" : context.Principal.Identity.ToString(),
                    Process.GetCurrentProcess().Id,
                    ContextHelper.ApplicationRole,
                    lMemory
                );

                if ((HttpContext.Current != null) && (HttpContext.Current.Request != null))
                {
                    //Log the remote IP Address from IIS Host
                    if (!string.IsNullOrEmpty(HttpContext.Current.Request.UserHostAddress))
                    {
                        sb.AppendFormat(" IP:{0}", HttpContext.Current.Request.UserHostAddress);
                    }

                    //Log the CRIB identifier from the Csla Client Context as it can be uniquely
                    // http://codeseek.csla.net/en/viewcodepost.aspx?codeid=7003
                    if (ApplicationContext.ClientContext.Contains("CRIB"))
                    {
                        sb.AppendFormat(" CRIB:{0}", ApplicationContext.ClientContext["CRIB"]);
                    }
                }

                // The exception object goes to log4net along with the formatted text, so its stack
                // trace is written too.
                LogException(sb.ToString(), e);
            }
        }

        /// <summary>
        /// Logs a debug tracing output formatted by standard string formatting parameters.  Only used
        /// for very low level diagnostic tracing.
        /// </summary>
        /// <param name="format">The format template used to describe the message being logged</param>
        /// <param name="args">The replacement parameters for the format string</param>
        public void LogDebug(string format, params object[] args)
        {
            if (Logger.IsDebugEnabled)
            {
                // Logging calls are serialized on the shared logger instance, so concurrent portal
                // calls do not interleave inside one call.
                lock (Logger)
                {
                    Logger.DebugFormat(format, args);
                }
            }
        }

        /// <summary>
        /// Logs an exception to the application log and any associated database tables if applicable.
        /// </summary>
        /// <param name="format">The format string template used to describe the exception that occurred</param>
        /// <param name="e">The exception that occurred</param>
        public void LogException(string format, Exception e)
        {
            if (Logger.IsErrorEnabled)
            {
                lock (Logger)
                {
                    // The text is passed as the message, not as a format, so braces in it are
                    // written literally.
                    Logger.Error(format, e);
                }
            }
        }

        #endregion

        /// <summary>
        /// Holds the single logger instance used by the data portal logger
        /// </summary>
        private class SingletonLogger
        {
            internal static readonly ILog _logger = LogManager.GetLogger(typeof(DataPortalLogger));
        }

    }
}
