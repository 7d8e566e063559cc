// Stand-in for CSLA .NET 3.x: adds and removes handlers of the framework's events (Csla.Core).
using System;

namespace Csla.Core
{
    internal static class EventHandlers
    {
        public static T Add<T>(T handlers, T value) where T : class
        {
            return (T)(object)Delegate.Combine((Delegate)(object)handlers, (Delegate)(object)value);
        }

        public static T Remove<T>(T handlers, T value) where T : class
        {
            return (T)(object)Delegate.Remove((Delegate)(object)handlers, (Delegate)(object)value);
        }
    }
}
