#region
using System;
using System.Runtime.Serialization;
#endregion

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// Thrown for license failures; it is serializable so it can cross remoting or data portal
    /// boundaries.
    /// </summary>
    [Serializable]
    public class LicenseException : Exception, ISerializable
    {
        public LicenseException(string message) : base(message)
        {
        }

        /// <summary>
        /// Adds no fields, so it defers fully to the base serialization.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        ///<summary>
        ///Initializes a new instance of the <see cref="LicenseException"/> class with serialized data.
        ///</summary>
        ///<param name="info">SerializationInfo</param>
        ///<param name="context">StreamingContext</param>
        protected LicenseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
