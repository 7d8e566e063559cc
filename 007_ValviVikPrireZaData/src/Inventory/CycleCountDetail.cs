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
    /// One counted bin or serial ID of a cycle count.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class CycleCountDetail : PersistBase<CycleCountDetail>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CycleCountDetailSchema.Id"/>.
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
                    OnPropertyChanging(CycleCountDetailSchema.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(CycleCountDetailSchema.FIELDID_PROP);
                }
            }
        }

        #endregion

        #region CribBin

        /// <summary>
        /// Gets or sets the value for <see cref="CribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CycleCountDetailSchema.CribBin"/>.
        /// </summary>
        [DataMember]
        public String CribBin
        {
            get { return _cribBin; }
            set
            {
                if (_cribBin != value)
                {
                    OnPropertyChanging(CycleCountDetailSchema.FIELDCRIBBIN_PROP, _cribBin, "_cribBin");
                    _cribBin = value;
                    PropertyHasChanged(CycleCountDetailSchema.FIELDCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region SerialID

        /// <summary>
        /// Gets or sets the value for <see cref="SerialID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CycleCountDetailSchema.SerialID"/>.
        /// </summary>
        [DataMember]
        public String SerialID
        {
            get { return _serialID; }
            set
            {
                if (_serialID != value)
                {
                    OnPropertyChanging(CycleCountDetailSchema.FIELDSERIALID_PROP, _serialID, "_serialID");
                    _serialID = value;
                    PropertyHasChanged(CycleCountDetailSchema.FIELDSERIALID_PROP);
                }
            }
        }

        #endregion

        #region DateCounted

        /// <summary>
        /// Gets or sets the value for <see cref="DateCounted"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CycleCountDetailSchema.DateCounted"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateCounted
        {
            get { return _dateCounted; }
            set
            {
                if (_dateCounted != value)
                {
                    OnPropertyChanging(CycleCountDetailSchema.FIELDDATECOUNTED_PROP, _dateCounted, "_dateCounted");
                    _dateCounted = value;
                    PropertyHasChanged(CycleCountDetailSchema.FIELDDATECOUNTED_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private Int32 _id;//: IntegerField;
        private String _cribBin;//: StringField;
        private String _serialID;//: StringField;
        private DateTime? _dateCounted;//: AnsiDateTimeField;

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
                    case "_cribBin":
                        return _cribBin;
                    case "_serialID":
                        return _serialID;
                    case "_dateCounted":
                        return _dateCounted;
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
                    case "_cribBin":
                        _cribBin = (String)value;
                        break;
                    case "_serialID":
                        _serialID = (String)value;
                        break;
                    case "_dateCounted":
                        _dateCounted = (DateTime?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public CycleCountDetail()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="CycleCountDetail"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table CYCLECOUNTDETAIL.
    /// </summary>
    public static class CycleCountDetailSchema
    {
        public const string TableName = "CYCLECOUNTDETAIL";

        public const string FIELDID_PROP = "Id";
        public const string FIELDCRIBBIN_PROP = "CribBin";
        public const string FIELDSERIALID_PROP = "SerialID";
        public const string FIELDDATECOUNTED_PROP = "DateCounted";

        public const string Id = "ID";
        public const string CribBin = "CRIBBIN";
        public const string SerialID = "SERIALID";
        public const string DateCounted = "DATECOUNTED";
    }
}
