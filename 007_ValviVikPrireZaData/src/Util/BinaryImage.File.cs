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

        private String _imageDescription;
        private String _fileExt;
    }

    public static partial class BinaryImageSchema
    {
        public const string FIELDIMAGEDESCRIPTION_PROP = "ImageDescription";
        public const string FIELDFILEEXT_PROP = "FileExt";
    }
}
