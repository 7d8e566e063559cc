using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

using Csla;
using Csla.Validation;

using WelsaZa;

using System.ComponentModel;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// Line of an advance shipping notice and what was received of it.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class ASNDETAIL : PersistBase<ASNDETAIL>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AsnDetailSchema.Id"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        public Int32 Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    OnPropertyChanging(AsnDetailSchema.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(AsnDetailSchema.FIELDID_PROP);
                }
            }
        }

        #endregion

        #region Comments

        /// <summary>
        /// Gets or sets the value for <see cref="Comments"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AsnDetailSchema.Comments"/>.
        /// </summary>
        [DataMember]
        public String Comments
        {
            get { return _comments; }
            set
            {
                if (_comments != value)
                {
                    OnPropertyChanging(AsnDetailSchema.FIELDCOMMENTS_PROP, _comments, "_comments");
                    _comments = value;
                    PropertyHasChanged(AsnDetailSchema.FIELDCOMMENTS_PROP);
                }
            }
        }

        #endregion

        #region CurrentStatus

        /// <summary>
        /// Gets or sets the value for <see cref="CurrentStatus"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AsnDetailSchema.CurrentStatus"/>.
        /// </summary>
        [DataMember]
        public Byte? CurrentStatus
        {
            get { return _currentStatus; }
            set
            {
                if (_currentStatus != value)
                {
                    OnPropertyChanging(AsnDetailSchema.FIELDCURRENTSTATUS_PROP, _currentStatus, "_currentStatus");
                    _currentStatus = value;
                    PropertyHasChanged(AsnDetailSchema.FIELDCURRENTSTATUS_PROP);
                }
            }
        }

        #endregion

        #region ProcessedDate

        /// <summary>
        /// Gets or sets the value for <see cref="ProcessedDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AsnDetailSchema.ProcessedDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? ProcessedDate
        {
            get { return _processedDate; }
            set
            {
                if (_processedDate != value)
                {
                    OnPropertyChanging(AsnDetailSchema.FIELDPROCESSEDDATE_PROP, _processedDate, "_processedDate");
                    _processedDate = value;
                    PropertyHasChanged(AsnDetailSchema.FIELDPROCESSEDDATE_PROP);
                }
            }
        }

        #endregion

        #region RecdQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="RecdQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AsnDetailSchema.RecdQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? RecdQuantity
        {
            get { return _recdQuantity; }
            set
            {
                if (_recdQuantity != value)
                {
                    OnPropertyChanging(AsnDetailSchema.FIELDRECDQUANTITY_PROP, _recdQuantity, "_recdQuantity");
                    _recdQuantity = value;
                    PropertyHasChanged(AsnDetailSchema.FIELDRECDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private Int32 _id;//: IntegerField;
        private String _comments;//: StringField;
        private Byte? _currentStatus;//: ByteField;
        private DateTime? _processedDate;//: AnsiDateTimeField;
        private Int32? _recdQuantity;//: IntegerField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _id;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_id";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_id":
                        return _id;
                    case "_comments":
                        return _comments;
                    case "_currentStatus":
                        return _currentStatus;
                    case "_processedDate":
                        return _processedDate;
                    case "_recdQuantity":
                        return _recdQuantity;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // Nulls are ignored while loading, so fields keep the defaults set at construction
                // or creation instead of being cleared.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_id":
                        _id = (Int32)value;
                        break;
                    case "_comments":
                        _comments = (String)value;
                        break;
                    case "_currentStatus":
                        _currentStatus = (Byte?)value;
                        break;
                    case "_processedDate":
                        _processedDate = (DateTime?)value;
                        break;
                    case "_recdQuantity":
                        _recdQuantity = (Int32?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public ASNDETAIL()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="ASNDETAIL"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table ASNDETAIL.
    /// </summary>
    public static class AsnDetailSchema
    {
        public const string TableName = "ASNDETAIL";

        public const string FIELDID_PROP = "Id";
        public const string FIELDCOMMENTS_PROP = "Comments";
        public const string FIELDCURRENTSTATUS_PROP = "CurrentStatus";
        public const string FIELDPROCESSEDDATE_PROP = "ProcessedDate";
        public const string FIELDRECDQUANTITY_PROP = "RecdQuantity";

        public const string Id = "ID";
        public const string Comments = "COMMENTS";
        public const string CurrentStatus = "CURRENTSTATUS";
        public const string ProcessedDate = "PROCESSEDDATE";
        public const string RecdQuantity = "RECDQUANTITY";
    }
}
