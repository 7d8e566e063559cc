/*
 * Adds a description and a file extension to the stored binary record, plus a factory that builds
 * a record from a file on disk. Both setters notify only when the value really changes, and
 * LoadFile fills every field through those setters.
 */
using System;
using System.Runtime.Serialization;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// What the stored file is, and its file extension.
    /// </summary>
    public partial class BinaryImage
    {
        [DataMember]
        public String ImageDescription
        {
            get { return _imageDescription; }
            set
            {
                if (_imageDescription != value)
                {
                    // The old value and field name are reported before the field is written, and
                    // PropertyHasChanged follows after, so listeners see both sides of the change.
                    OnPropertyChanging(BinaryImageSchema.FIELDIMAGEDESCRIPTION_PROP, _imageDescription, "_imageDescription");
                    _imageDescription = value;
                    PropertyHasChanged(BinaryImageSchema.FIELDIMAGEDESCRIPTION_PROP);
                }
            }
        }

        [DataMember]
        public String FileExt
        {
            get { return _fileExt; }
            set
            {
                if (_fileExt != value)
                {
                    OnPropertyChanging(BinaryImageSchema.FIELDFILEEXT_PROP, _fileExt, "_fileExt");
                    _fileExt = value;
                    PropertyHasChanged(BinaryImageSchema.FIELDFILEEXT_PROP);
                }
            }
        }

        /// <summary>
        /// A new image that holds the bytes of the file at path, to be stored under fileName.
        /// </summary>
        public static BinaryImage LoadFile(string path, string description, ImageSourceTypes sourceType, int imageDataCrc, string fileName)
        {
            // Nothing here saves the record, so the caller must persist it.
            BinaryImage b = WORMapperBusinessBase<BinaryImage>.Create();
            // The whole file is read into memory, and a missing or unreadable path throws before
            // any other field is set.
            b.ImageData = System.IO.File.ReadAllBytes(path);
            b.ImageDescription = description;
            b.ImageSourceType = (int)sourceType;
            b.ImageDataCRC = imageDataCrc;
            b.FileName = fileName;
            // The extension comes from fileName, not path: "scan.jpg" gives ".jpg", and a name
            // without one gives an empty string.
            b.FileExt = System.IO.Path.GetExtension(fileName);
            // Local time, whose milliseconds the DateCreated setter strips.
            b.DateCreated = DateTime.Now;
            return b;
        }

        private String _imageDescription;
        private String _fileExt;
    }

    public static partial class BinaryImageSchema
    {
        /// <summary>
        /// These must equal the property names, since both notifications take them as the name of
        /// the changed property.
        /// </summary>
        public const string FIELDIMAGEDESCRIPTION_PROP = "ImageDescription";
        public const string FIELDFILEEXT_PROP = "FileExt";
    }
}
