using System;
using System.Runtime.Serialization;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The quantity-on-hand version the serial was written at (ITEMSERIAL.VERSION).
    /// </summary>
    public partial class ItemSerial
    {
        [DataMember]
        public Int64? Version
        {
            get { return _version; }
            set
            {
                if (_version != value)
                {
                    OnPropertyChanging("Version", _version, "_version");
                    _version = value;
                    PropertyHasChanged("Version");
                }
            }
        }

        private Int64? _version;
    }

    /// <summary>
    /// Versions of quantity-on-hand changes: each write that stamps one takes the next value of
    /// the QUANTITYONHANDVERSION sequence, so later writes carry higher versions.
    /// </summary>
    public static class QuantityOnHand
    {
        public static long NextVersion
        {
            get { return SQLCommandScalarParamsEx<long>.ExecuteScalar("SELECT nextval('QUANTITYONHANDVERSION')"); }
        }
    }
}
