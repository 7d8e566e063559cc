using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// Stores an object in the binary column of an image record (IMAGEDATA, with its CRC in
    /// IMAGEDATACRC) and reads it back, in the .NET binary serialization format.
    /// </summary>
    public class BinaryImageHelper<T> where T : BinaryImage
    {
        /// <summary>The object serialized, or null for null.</summary>
        public static byte[] ToBytes(object value)
        {
            if (value == null)
            {
                return null;
            }
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, value);
                return ms.ToArray();
            }
        }

        /// <summary>The object the bytes hold, or null for no bytes.</summary>
        public static object FromBytes(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return null;
            }
            using (MemoryStream ms = new MemoryStream(data))
            {
                return new BinaryFormatter().Deserialize(ms);
            }
        }

        /// <summary>
        /// Puts the object, serialized, in the image's binary column (empty for null) and sets its
        /// CRC. The image is not saved.
        /// </summary>
        public static void SerializeBinary(T img, object value)
        {
            byte[] data = ToBytes(value);
            img.ImageData = data;
            img.ImageDataCRC = data == null ? (int?)null : Crc32(data);
        }

        /// <summary>
        /// Reads the object back from the image into value; value stays as it is when the image
        /// holds nothing or something of another type.
        /// </summary>
        public static void DeserializeBinary<X>(T img, ref X value)
        {
            if (img == null)
            {
                return;
            }
            object o = FromBytes(img.ImageData);
            if (o is X)
            {
                value = (X)o;
            }
        }

        /// <summary>CRC-32 (IEEE) of the data, as a signed integer.</summary>
        public static int Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return unchecked((int)~crc);
        }
    }
}
