using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

using Csla;
using Csla.Validation;

using WelsaZa;

using ValviVik.PrireZa.Data.Security;
using ValviVik.PrireZa.Data.Util;

using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// A report the user can run; its REPORTSECURITY rows list the functions it needs.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class Reports : PersistBase<Reports>,
        WelsaZa.IObjectHelper
    {
        #region ReportNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReportNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReportsSchema.ReportNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 ReportNo
        {
            get { return _reportNo; }
            set
            {
                if (_reportNo != value)
                {
                    OnPropertyChanging(ReportsSchema.FIELDREPORTNO_PROP, _reportNo, "_reportNo");
                    _reportNo = value;
                    PropertyHasChanged(ReportsSchema.FIELDREPORTNO_PROP);
                }
            }
        }

        #endregion

        #region ReportName

        /// <summary>
        /// Gets or sets the value for <see cref="ReportName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReportsSchema.ReportName"/>.
        /// </summary>
        [DataMember]
        public String ReportName
        {
            get { return _reportName; }
            set
            {
                if (_reportName != value)
                {
                    OnPropertyChanging(ReportsSchema.FIELDREPORTNAME_PROP, _reportName, "_reportName");
                    _reportName = value;
                    PropertyHasChanged(ReportsSchema.FIELDREPORTNAME_PROP);
                }
            }
        }

        #endregion

        #region ReportFileName

        /// <summary>
        /// Gets or sets the value for <see cref="ReportFileName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReportsSchema.ReportFileName"/>.
        /// </summary>
        [DataMember]
        public String ReportFileName
        {
            get { return _reportFileName; }
            set
            {
                if (_reportFileName != value)
                {
                    OnPropertyChanging(ReportsSchema.FIELDREPORTFILENAME_PROP, _reportFileName, "_reportFileName");
                    _reportFileName = value;
                    PropertyHasChanged(ReportsSchema.FIELDREPORTFILENAME_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _reportNo;//: IntegerField;
        private String _reportName;//: StringField;
        private String _reportFileName;//: StringField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _reportNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_reportNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_reportNo":
                        return _reportNo;
                    case "_reportName":
                        return _reportName;
                    case "_reportFileName":
                        return _reportFileName;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_reportNo":
                        _reportNo = (Int32)value;
                        break;
                    case "_reportName":
                        _reportName = (String)value;
                        break;
                    case "_reportFileName":
                        _reportFileName = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public Reports()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="Reports"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class ReportsSchema
    {
        public const string FIELDREPORTNO_PROP = "ReportNo";
        public const string FIELDREPORTNAME_PROP = "ReportName";
        public const string FIELDREPORTFILENAME_PROP = "ReportFileName";
    }
}
