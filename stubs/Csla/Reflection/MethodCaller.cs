// Stand-in for CSLA .NET 3.x: Csla.Reflection.MethodCaller (finds and calls data portal methods,
// public or not, by name and best-matching parameters).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;

namespace Csla.Reflection
{
    /// <summary>Finds and calls instance methods by name and arguments.</summary>
    public static class MethodCaller
    {
        private const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static bool IsParamArray(MethodInfo method)
        {
            ParameterInfo[] parameters = method.GetParameters();
            return parameters.Length == 1 && parameters[0].ParameterType == typeof(object[])
                && Attribute.IsDefined(parameters[0], typeof(ParamArrayAttribute));
        }

        private static int Score(ParameterInfo[] parameters, object[] args)
        {
            if (parameters.Length != args.Length)
                return -1;
            int score = 0;
            for (int index = 0; index < args.Length; index++)
            {
                Type parameterType = parameters[index].ParameterType;
                object arg = args[index];
                if (arg == null)
                {
                    if (parameterType.IsValueType && Nullable.GetUnderlyingType(parameterType) == null)
                        return -1;
                    score += 1;
                }
                else if (arg.GetType() == parameterType)
                    score += 4;
                else if (parameterType.IsInstanceOfType(arg))
                    score += parameterType == typeof(object) ? 1 : 3;
                else
                    return -1;
            }
            return score;
        }

        /// <summary>
        /// The method of that name whose parameters best fit the arguments: exact types over
        /// assignable types over object; a most-derived declaration wins a tie; a single
        /// params object[] parameter takes any arguments when nothing else fits.
        /// </summary>
        public static MethodInfo FindMethod(Type objectType, string methodName, object[] args)
        {
            StringBuilder key = new StringBuilder(objectType.AssemblyQualifiedName).Append('|').Append(methodName);
            foreach (object arg in args)
                key.Append('|').Append(arg == null ? "null" : arg.GetType().AssemblyQualifiedName);
            string cacheKey = key.ToString();
            MethodInfo result;
            lock (_cache)
            {
                if (_cache.TryGetValue(cacheKey, out result))
                    return result;
            }
            result = Search(objectType, methodName, args);
            lock (_cache)
                _cache[cacheKey] = result;
            return result;
        }

        private static readonly Dictionary<string, MethodInfo> _cache = new Dictionary<string, MethodInfo>();

        private static MethodInfo Search(Type objectType, string methodName, object[] args)
        {
            MethodInfo best = null;
            int bestScore = -1;
            MethodInfo paramArray = null;
            HashSet<MethodInfo> overridden = new HashSet<MethodInfo>();
            for (Type type = objectType; type != null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(AllInstance))
                {
                    if (method.Name != methodName || method.IsGenericMethodDefinition)
                        continue;
                    MethodInfo baseDefinition = method.GetBaseDefinition();
                    if (overridden.Contains(method))
                        continue;
                    if (baseDefinition != method)
                        overridden.Add(baseDefinition);
                    if (IsParamArray(method) && !(args.Length == 1 && args[0] is object[]))
                    {
                        if (paramArray == null)
                            paramArray = method;
                        continue;
                    }
                    int score = Score(method.GetParameters(), args);
                    if (score > bestScore)
                    {
                        best = method;
                        bestScore = score;
                    }
                }
            }
            return best ?? paramArray;
        }

        /// <summary>Calls the method, rethrowing what the method itself threw.</summary>
        public static object CallMethod(object obj, MethodInfo method, object[] args)
        {
            object[] callArgs = args;
            if (IsParamArray(method) && !(args.Length == 1 && args[0] is object[]))
                callArgs = new object[] { args };
            try
            {
                return method.Invoke(obj, callArgs);
            }
            catch (TargetInvocationException ex)
            {
                // A method that throws reaches the caller as its own exception in this stub,
                // unlike CSLA's MethodCaller, which wraps what the method threw in a
                // CallMethodException.
                if (ex.InnerException != null)
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Finds and calls the method; throws NotImplementedException when there is none.</summary>
        public static object CallMethod(object obj, string methodName, params object[] args)
        {
            args = args ?? new object[] { null };
            MethodInfo method = FindMethod(obj.GetType(), methodName, args);
            if (method == null)
                throw new NotImplementedException(string.Format(Properties.Resources.NoSuchMethod, methodName, obj.GetType().FullName));
            return CallMethod(obj, method, args);
        }

        /// <summary>Calls the method when the object has one that fits; returns whether it did.</summary>
        public static bool TryCallMethod(object obj, string methodName, params object[] args)
        {
            args = args ?? new object[] { null };
            MethodInfo method = FindMethod(obj.GetType(), methodName, args);
            if (method == null)
                return false;
            CallMethod(obj, method, args);
            return true;
        }
    }
}
