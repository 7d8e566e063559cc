/*
 * Persistent row of table TRANSDETAIL: a transaction number, reason code, comment, date and
 * employee id, keyed by an Int32 id. Each property setter compares the new value with its backing
 * field. Only when they differ does it call OnPropertyChanging with the old value and field name,
 * write the field, then call PropertyHasChanged with the property name. The IObjectHelper indexer
 * reads and writes the same backing fields by their field names without going through the setters,
 * so it raises no change events. TransDetailSchema holds the property names used in those events
 * and the table's column names.
 */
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
    /// Detail row of a transaction: its reason code and comment.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class TRANSDETAIL : PersistBase<TRANSDETAIL>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region TransDetailId

        /// <summary>
        /// Gets or sets the value for <see cref="TransDetailId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransDetailSchema.TransDetailId"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        public Int32 TransDetailId
        {
            // Returns the backing field, which is 0 until a value is set or loaded.
            get { return _transDetailId; }
            set
            {
                // Setting the current value again does nothing: neither OnPropertyChanging nor
                // PropertyHasChanged is called.
                if (_transDetailId != value)
                {
                    // Called before the write so that it receives the old value; moving it after
                    // the assignment would pass the new value instead.
                    OnPropertyChanging(TransDetailSchema.FIELDTRANSDETAILID_PROP, _transDetailId, "_transDetailId");
                    _transDetailId = value;
                    // Reported under the property name from TransDetailSchema, not the field name
                    // given to OnPropertyChanging.
                    PropertyHasChanged(TransDetailSchema.FIELDTRANSDETAILID_PROP);
                }
            }
        }

        #endregion

        #region TransNo

        /// <summary>
        /// Gets or sets the value for <see cref="TransNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransDetailSchema.TransNo"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Trans. No.", 0)]
        public Int32? TransNo
        {
            get { return _transNo; }
            set
            {
                // Lifted comparison on Int32?: null against 5 differs and fires the events, while
                // null against null does not.
                if (_transNo != value)
                {
                    OnPropertyChanging(TransDetailSchema.FIELDTRANSNO_PROP, _transNo, "_transNo");
                    _transNo = value;
                    PropertyHasChanged(TransDetailSchema.FIELDTRANSNO_PROP);
                }
            }
        }

        #endregion

        #region TransReasonCode

        /// <summary>
        /// Gets or sets the value for <see cref="TransReasonCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransDetailSchema.TransReasonCode"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Reason", 1)]
        public String TransReasonCode
        {
            get { return _transReasonCode; }
            set
            {
                // String != compares contents, so assigning an equal string held in another
                // instance fires nothing; null against an empty string still counts as a change.
                if (_transReasonCode != value)
                {
                    OnPropertyChanging(TransDetailSchema.FIELDTRANSREASONCODE_PROP, _transReasonCode, "_transReasonCode");
                    _transReasonCode = value;
                    PropertyHasChanged(TransDetailSchema.FIELDTRANSREASONCODE_PROP);
                }
            }
        }

        #endregion

        #region TransComment

        /// <summary>
        /// Gets or sets the value for <see cref="TransComment"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransDetailSchema.TransComment"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Comment", 2)]
        public String TransComment
        {
            get { return _transComment; }
            set
            {
                // No length check or trimming happens in this setter; the value is stored as
                // given.
                if (_transComment != value)
                {
                    OnPropertyChanging(TransDetailSchema.FIELDTRANSCOMMENT_PROP, _transComment, "_transComment");
                    _transComment = value;
                    PropertyHasChanged(TransDetailSchema.FIELDTRANSCOMMENT_PROP);
                }
            }
        }

        #endregion

        #region TransDetailDate

        /// <summary>
        /// Gets or sets the value for <see cref="TransDetailDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransDetailSchema.TransDetailDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? TransDetailDate
        {
            get { return _transDetailDate; }
            set
            {
                // DateTime equality compares ticks and ignores Kind, so the same ticks with a
                // different Kind count as unchanged.
                if (_transDetailDate != value)
                {
                    OnPropertyChanging(TransDetailSchema.FIELDTRANSDETAILDATE_PROP, _transDetailDate, "_transDetailDate");
                    _transDetailDate = value;
                    PropertyHasChanged(TransDetailSchema.FIELDTRANSDETAILDATE_PROP);
                }
            }
        }

        #endregion

        #region TransDetailEmployeeID

        /// <summary>
        /// Gets or sets the value for <see cref="TransDetailEmployeeID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransDetailSchema.TransDetailEmployeeID"/>.
        /// </summary>
        [DataMember]
        public String TransDetailEmployeeID
        {
            get { return _transDetailEmployeeID; }
            set
            {
                if (_transDetailEmployeeID != value)
                {
                    OnPropertyChanging(TransDetailSchema.FIELDTRANSDETAILEMPLOYEEID_PROP, _transDetailEmployeeID, "_transDetailEmployeeID");
                    _transDetailEmployeeID = value;
                    PropertyHasChanged(TransDetailSchema.FIELDTRANSDETAILEMPLOYEEID_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        /// <summary>
        /// The trailing comments give each field's storage kind; these field names are the keys
        /// used by the indexer and by GetPrimaryKeyMember.
        /// </summary>
        private Int32 _transDetailId;//: IntegerField;
        /// <summary>
        /// Nullable, so a row may carry no transaction number.
        /// </summary>
        private Int32? _transNo;//: IntegerField;
        private String _transReasonCode;//: StringField;
        private String _transComment;//: StringField;
        /// <summary>
        /// Nullable, so null when no date is set.
        /// </summary>
        private DateTime? _transDetailDate;//: AnsiDateTimeField;
        private String _transDetailEmployeeID;//: StringField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        /// <summary>
        /// Boxes the id; on a row not yet given an id this is 0.
        /// </summary>
        public override object GetPrimaryKeyValue()
        {
            return _transDetailId;
        }

        /// <summary>
        /// Must match the field name exactly, as the indexer's case label does; renaming
        /// _transDetailId means changing both strings.
        /// </summary>
        protected override string GetPrimaryKeyMember()
        {
            return "_transDetailId";
        }
        #endregion

        #region IObjectHelper
        /// <summary>
        /// Name-based access to the persistent fields; the keys are the private field names, not
        /// the property names or the column names.
        /// </summary>
        object IObjectHelper.this[string memberName]
        {
            get
            {
                // Matching is exact and case-sensitive; any other name, for example "TransNo",
                // falls through to IObjectHelperUnknownGet.
                switch (memberName)
                {
                    case "_transDetailId":
                        return _transDetailId;
                    case "_transNo":
                        return _transNo;
                    case "_transReasonCode":
                        return _transReasonCode;
                    case "_transComment":
                        return _transComment;
                    case "_transDetailDate":
                        return _transDetailDate;
                    case "_transDetailEmployeeID":
                        return _transDetailEmployeeID;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // A null arriving while IsLoading is dropped, so the field keeps its current value
                // (null, or 0 for the id, on a fresh object) instead of being overwritten.
                if (value == null && IsLoading)
                {
                    return;
                }
                // Each cast needs the exact boxed type: _transDetailId takes only a boxed int, so
                // a boxed long or decimal throws InvalidCastException.
                switch (memberName)
                {
                    case "_transDetailId":
                        _transDetailId = (Int32)value;
                        break;
                    case "_transNo":
                        // Unboxing to Int32? accepts both null and a boxed int.
                        _transNo = (Int32?)value;
                        break;
                    case "_transReasonCode":
                        _transReasonCode = (String)value;
                        break;
                    case "_transComment":
                        _transComment = (String)value;
                        break;
                    case "_transDetailDate":
                        _transDetailDate = (DateTime?)value;
                        break;
                    case "_transDetailEmployeeID":
                        _transDetailEmployeeID = (String)value;
                        break;
                    default:
                        // Unknown names are passed on to IObjectHelperUnknownSet rather than
                        // ignored.
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public TRANSDETAIL()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="TRANSDETAIL"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table TRANSDETAIL.
    /// </summary>
    public static class TransDetailSchema
    {
        public const string TableName = "TRANSDETAIL";

        public const string FIELDTRANSDETAILID_PROP = "TransDetailId";
        public const string FIELDTRANSNO_PROP = "TransNo";
        public const string FIELDTRANSREASONCODE_PROP = "TransReasonCode";
        public const string FIELDTRANSCOMMENT_PROP = "TransComment";
        public const string FIELDTRANSDETAILDATE_PROP = "TransDetailDate";
        public const string FIELDTRANSDETAILEMPLOYEEID_PROP = "TransDetailEmployeeID";

        /// <summary>
        /// Column names differ from the property names only in case; for example, property TransNo
        /// maps to column TRANSNO.
        /// </summary>
        public const string TransDetailId = "TRANSDETAILID";
        public const string TransNo = "TRANSNO";
        public const string TransReasonCode = "TRANSREASONCODE";
        public const string TransComment = "TRANSCOMMENT";
        public const string TransDetailDate = "TRANSDETAILDATE";
        public const string TransDetailEmployeeID = "TRANSDETAILEMPLOYEEID";
    }
}
