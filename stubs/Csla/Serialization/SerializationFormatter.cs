// Stand-in for CSLA .NET 3.x: Csla.Serialization formatter selection (the binary formatter).
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Csla.Serialization
{
    /// <summary>Serializes object graphs for cloning.</summary>
    public interface ISerializationFormatter
    {
        void Serialize(Stream serializationStream, object graph);
        object Deserialize(Stream serializationStream);
    }

    /// <summary>The formatter the framework uses: the .NET binary formatter.</summary>
    public static class SerializationFormatterFactory
    {
        public static ISerializationFormatter GetFormatter()
        {
            return new BinaryFormatterWrapper();
        }
    }

    public class BinaryFormatterWrapper : ISerializationFormatter
    {
        private readonly BinaryFormatter _formatter = new BinaryFormatter();

        public void Serialize(Stream serializationStream, object graph)
        {
            _formatter.Serialize(serializationStream, graph);
        }

        public object Deserialize(Stream serializationStream)
        {
            return _formatter.Deserialize(serializationStream);
        }
    }
}
