// Stand-in for CSLA .NET 3.x: copies field values into undo snapshots (Csla.Core).
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Csla.Core;

namespace Csla.Core
{
    internal static class StateCopier
    {
        /// <summary>
        /// The copy that a snapshot keeps: immutable values as they are, business objects (restored
        /// through their own undo) by reference, other serializable values as a deep copy.
        /// </summary>
        public static object CopyValue(object value)
        {
            if (value == null)
                return null;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is decimal || value is DateTime
                || value is TimeSpan || value is Guid || value is DateTimeOffset || value is Type
                || value is IBusinessObject || value is Delegate)
                return value;
            Validation.BrokenRulesCollection rules = value as Validation.BrokenRulesCollection;
            if (rules != null)
                return rules.Copy();
            if (type.IsValueType)
                return value;
            if (!type.IsSerializable)
                return value;
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                using (MemoryStream buffer = new MemoryStream())
                {
                    formatter.Serialize(buffer, value);
                    buffer.Position = 0;
                    return formatter.Deserialize(buffer);
                }
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                return value;
            }
        }

    }
}
