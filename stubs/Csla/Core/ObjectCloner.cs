// Stand-in for CSLA .NET 3.x: Csla.Core.ObjectCloner (deep copy by serialization).
using System.IO;

namespace Csla.Core
{
    /// <summary>Deep copies an object graph by serializing and deserializing it.</summary>
    public static class ObjectCloner
    {
        public static object Clone(object obj)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                Serialization.ISerializationFormatter formatter = Serialization.SerializationFormatterFactory.GetFormatter();
                formatter.Serialize(buffer, obj);
                buffer.Position = 0;
                return formatter.Deserialize(buffer);
            }
        }
    }
}
