/*
 * Adds two persistent properties to CycleCountSettings, a nullable expected accuracy and a
 * non-nullable class number, with their property-name constants in CycleCountSettingsSchema; both
 * setters use the same compare, notify, store, notify sequence as the other settings properties.
 */
using System;
using System.Runtime.Serialization;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The accuracy counts of the crib are expected to reach, and the cycle count class its counts belong to (0: none).
    /// </summary>
    public partial class CycleCountSettings
    {
        [DataMember]
        public Decimal? ExpectedAccuracy
        {
            get { return _expectedAccuracy; }
            set
            {
                // The lifted != on Decimal? treats two nulls as equal and null against a value as
                // different, so only a real change is reported.
                if (_expectedAccuracy != value)
                {
                    OnPropertyChanging(CycleCountSettingsSchema.FIELDEXPECTEDACCURACY_PROP, _expectedAccuracy, "_expectedAccuracy");
                    _expectedAccuracy = value;
                    PropertyHasChanged(CycleCountSettingsSchema.FIELDEXPECTEDACCURACY_PROP);
                }
            }
        }

        /// <summary>
        /// ClassBins in the scheduling code reads 0 as the class of bins whose OVRCYCLECOUNTCLASSNO
        /// is null or 0; any other number selects bins with exactly that override.
        /// </summary>
        [DataMember]
        public Int32 CycleCountClassNo
        {
            get { return _cycleCountClassNo; }
            set
            {
                if (_cycleCountClassNo != value)
                {
                    OnPropertyChanging(CycleCountSettingsSchema.FIELDCYCLECOUNTCLASSNO_PROP, _cycleCountClassNo, "_cycleCountClassNo");
                    _cycleCountClassNo = value;
                    PropertyHasChanged(CycleCountSettingsSchema.FIELDCYCLECOUNTCLASSNO_PROP);
                }
            }
        }

        private Decimal? _expectedAccuracy;
        private Int32 _cycleCountClassNo;
    }

    public static partial class CycleCountSettingsSchema
    {
        public const string FIELDEXPECTEDACCURACY_PROP = "ExpectedAccuracy";
        public const string FIELDCYCLECOUNTCLASSNO_PROP = "CycleCountClassNo";
    }
}
