using System;
using System.Runtime.Serialization;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// Whether the report keeps its own order, so that its criteria page offers no sort sequence
    /// (REPORTDISABLESORT; the web base's report setup reads it).
    /// </summary>
    public partial class Reports
    {
        [DataMember]
        public Boolean? ReportDisableSort
        {
            get { return _reportDisableSort; }
            set
            {
                if (_reportDisableSort != value)
                {
                    OnPropertyChanging(ReportsSchema.FIELDREPORTDISABLESORT_PROP, _reportDisableSort, "_reportDisableSort");
                    _reportDisableSort = value;
                    PropertyHasChanged(ReportsSchema.FIELDREPORTDISABLESORT_PROP);
                }
            }
        }

        private Boolean? _reportDisableSort;
    }

    public static partial class ReportsSchema
    {
        public const string FIELDREPORTDISABLESORT_PROP = "ReportDisableSort";
    }
}
