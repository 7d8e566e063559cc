using System;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace ValviVik.PrireZa.Util
{
    /// <summary>
    /// An error of the program's own rules (a message for the user), with logging helpers.
    /// </summary>
    [Serializable]
    public class WxException : Exception
    {
        public WxException(string message)
            : base(message)
        {
        }

        /// <summary>Throws a WxException with the formatted message.</summary>
        public static void Throw(string format, params object[] args)
        {
            throw new WxException(args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        public WxException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected WxException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// The messages of the exception and its inner exceptions, each with the source that threw
        /// it: "message (source) --> inner message (inner source)".
        /// </summary>
        public static string GetErrorMessageWithSource(Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                if (sb.Length > 0)
                {
                    sb.Append(" --> ");
                }
                sb.Append(e.Message);
                if (!string.IsNullOrEmpty(e.Source))
                {
                    sb.Append(" (").Append(e.Source).Append(')');
                }
            }
            return sb.ToString();
        }

        public static void LogException(Exception ex)
        {
            StaticLogger<WxException>.LogErrorException(GetErrorMessageWithSource(ex), ex);
        }

        public static void LogException(string message)
        {
            StaticLogger<WxException>.LogError("{0}", message);
        }
    }

    /// <summary>
    /// Property access by name.
    /// </summary>
    public static class ReflectHelper
    {
        public static PropertyInfo GetProperty(Type type, string name)
        {
            return GetProperty(type, name, BindingFlags.Public | BindingFlags.Instance);
        }

        /// <summary>
        /// The property of that name (ignoring case when no exact match), the most derived one
        /// when a derived class hides it; null when there is none.
        /// </summary>
        public static PropertyInfo GetProperty(Type type, string name, BindingFlags flags)
        {
            if (type == null || string.IsNullOrEmpty(name))
            {
                return null;
            }
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
                if (p == null)
                {
                    p = t.GetProperty(name, flags | BindingFlags.DeclaredOnly | BindingFlags.IgnoreCase);
                }
                if (p != null)
                {
                    return p;
                }
            }
            return null;
        }

        public static object GetPropertyValue(object target, string name)
        {
            PropertyInfo p = target == null ? null : GetProperty(target.GetType(), name);
            if (p == null)
            {
                throw new ArgumentException(string.Format("No property '{0}'", name), "name");
            }
            return p.GetValue(target, null);
        }

        public static void SetPropertyValue(object target, string name, object value)
        {
            PropertyInfo p = target == null ? null : GetProperty(target.GetType(), name);
            if (p == null)
            {
                throw new ArgumentException(string.Format("No property '{0}'", name), "name");
            }
            p.SetValue(target, value, null);
        }
    }

    /// <summary>
    /// Calls a method by name when the type has it.
    /// </summary>
    public static class MethodCaller
    {
        /// <summary>
        /// Invokes the method of that name whose parameters take the arguments (on the type for a
        /// static method, else on the first argument's instance); null when there is none.
        /// </summary>
        public static object CallMethodIfImplemented(Type type, string methodName, BindingFlags flags, params object[] args)
        {
            args = args ?? new object[0];
            foreach (MethodInfo m in type.GetMethods(flags | BindingFlags.FlattenHierarchy))
            {
                if (m.Name != methodName || m.ContainsGenericParameters)
                {
                    continue;
                }
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length != args.Length)
                {
                    continue;
                }
                bool fits = true;
                for (int i = 0; i < ps.Length && fits; i++)
                {
                    fits = args[i] == null ? !ps[i].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[i].ParameterType) != null
                        : ps[i].ParameterType.IsInstanceOfType(args[i]);
                }
                if (fits)
                {
                    return m.Invoke(null, args);
                }
            }
            return null;
        }
    }

    /// <summary>
    /// String helpers for building filters.
    /// </summary>
    public static class StringUtility
    {
        /// <summary>Doubles single quotes so the text can stand inside an SQL literal.</summary>
        public static string SafeSqlLiteral(string text)
        {
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>"({0},{1},...)" with count placeholders, for AppendFormat with the values.</summary>
        public static string BuildInFilter(int count)
        {
            StringBuilder sb = new StringBuilder("(");
            for (int i = 0; i < count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                sb.Append('{').Append(i).Append('}');
            }
            if (count == 0)
            {
                sb.Append("NULL");
            }
            return sb.Append(')').ToString();
        }

        public static string RemoveThisCharacter(string text, char c)
        {
            return text == null ? null : text.Replace(c.ToString(), string.Empty);
        }

        /// <summary>Turns report-formula "IsNull(x)" into SQL "x IS NULL".</summary>
        public static string TranslateIsNull(string text)
        {
            return text == null ? null : Regex.Replace(text, @"IsNull\s*\(([^)]*)\)", "$1 IS NULL", RegexOptions.IgnoreCase);
        }
    }

    /// <summary>
    /// Logging through log4net, under the logger named after T.
    /// </summary>
    public class StaticLogger<T>
    {
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(typeof(T));

        public static bool IsDebugEnabled
        {
            get { return _log.IsDebugEnabled; }
        }

        public static void LogDebug(string format, params object[] args)
        {
            if (_log.IsDebugEnabled) _log.Debug(Format(format, args));
        }

        public static void LogDebugException(string message, Exception ex)
        {
            _log.Debug(message, ex);
        }

        public static void LogInfo(string format, params object[] args)
        {
            if (_log.IsInfoEnabled) _log.Info(Format(format, args));
        }

        public static void LogWarn(string format, params object[] args)
        {
            _log.Warn(Format(format, args));
        }

        public static void LogError(string format, params object[] args)
        {
            _log.Error(Format(format, args));
        }

        public static void LogErrorException(string message, Exception ex)
        {
            _log.Error(message, ex);
        }

        private static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}

namespace ValviVik.PrireZa.Util
{
    /// <summary>
    /// A logger for one class (log4net, under the class's name) whose calls never throw: a
    /// message that cannot be formatted is written as given.
    /// </summary>
    [Serializable]
    public class SafeLogger
    {
        [NonSerialized]
        private log4net.ILog _log;
        private readonly Type _type;

        public SafeLogger(Type type)
        {
            _type = type;
        }

        private log4net.ILog Log
        {
            get { return _log ?? (_log = log4net.LogManager.GetLogger(_type)); }
        }

        private static string Format(string format, object[] args)
        {
            if (args == null || args.Length == 0) return format;
            try { return string.Format(format, args); }
            catch (FormatException) { return format; }
        }

        public void LogDebug(string format, params object[] args)
        {
            try { if (Log.IsDebugEnabled) Log.Debug(Format(format, args)); } catch { }
        }

        public void LogInfo(string format, params object[] args)
        {
            try { if (Log.IsInfoEnabled) Log.Info(Format(format, args)); } catch { }
        }

        public void LogWarn(string format, params object[] args)
        {
            try { Log.Warn(Format(format, args)); } catch { }
        }

        public void LogError(string format, params object[] args)
        {
            try { Log.Error(Format(format, args)); } catch { }
        }

        public void LogErrorException(string message, Exception ex)
        {
            try { Log.Error(message, ex); } catch { }
        }

        public void LogDebugException(string message, Exception ex)
        {
            try { if (Log.IsDebugEnabled) Log.Debug(message, ex); } catch { }
        }
    }
}
