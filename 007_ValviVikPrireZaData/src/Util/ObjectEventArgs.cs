using System;

namespace ValviVik.PrireZa.Data.Util
{
    public delegate void ObjectEventHandler<T>(object sender, ObjectEventArgs<T> args);

    /// <summary>
    /// Carries the record an event is about (for example the saved EMPLOYEE).
    /// </summary>
    public class ObjectEventArgs<T> : EventArgs
    {
        private readonly T _eventObject;

        public ObjectEventArgs(T eventObject)
        {
            _eventObject = eventObject;
        }

        public T EventObject
        {
            get { return _eventObject; }
        }
    }
}
