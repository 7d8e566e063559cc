using System;
using System.Runtime.Serialization;

namespace WelsaZa
{
    /// <summary>
    /// A write of an entity failed in the database (the database's error is the inner exception),
    /// or the row to update or delete was not there.
    /// </summary>
    [Serializable]
    public class PersistenceException : Exception
    {
        public PersistenceException(string message)
            : base(message)
        {
        }

        public PersistenceException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected PersistenceException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
