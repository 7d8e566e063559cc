using System;
using System.Runtime.Serialization;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// How sensitive the report is (0: not), which decides how it may be sent.
    /// </summary>
    public partial class Reports
    {
        [DataMember]
        public Int32? Sensitivity
        {
            get { return _sensitivity; }
            set
            {
                if (_sensitivity != value)
                {
                    OnPropertyChanging(ReportsSchema.FIELDSENSITIVITY_PROP, _sensitivity, "_sensitivity");
                    _sensitivity = value;
                    PropertyHasChanged(ReportsSchema.FIELDSENSITIVITY_PROP);
                }
            }
        }

        /// <summary>The sensitivity of the report with that file name (a path or a bare name); 0 when there is none.</summary>
        public static int GetSensitivity(string rptFileName)
        {
            Reports r = GetWithRptFileName(rptFileName);
            return r == null ? 0 : r.Sensitivity.GetValueOrDefault();
        }

        private Int32? _sensitivity;
    }

    public static partial class ReportsSchema
    {
        public const string FIELDSENSITIVITY_PROP = "Sensitivity";
    }
}
