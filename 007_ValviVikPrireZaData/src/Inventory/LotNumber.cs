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
    /// Lot of an item: its lot number text, expiry and total quantity.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class LotNumber : PersistBase<LotNumber>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region LotNo

        /// <summary>
        /// Gets or sets the value for <see cref="LotNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LotNumberSchema.LotNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        public Int32 LotNo
        {
            get { return _lotNo; }
            set
            {
                if (_lotNo != value)
                {
                    OnPropertyChanging(LotNumberSchema.FIELDLOTNO_PROP, _lotNo, "_lotNo");
                    _lotNo = value;
                    PropertyHasChanged(LotNumberSchema.FIELDLOTNO_PROP);
                }
            }
        }

        #endregion

        #region LotNumberMember

        /// <summary>
        /// Gets or sets the value for <see cref="LotNumberMember"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LotNumberSchema.LotNumberMember"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Lot Number", 0)]
        public String LotNumberMember
        {
            get { return _lotNumberMember; }
            set
            {
                if (_lotNumberMember != value)
                {
                    OnPropertyChanging(LotNumberSchema.FIELDLOTNUMBERMEMBER_PROP, _lotNumberMember, "_lotNumberMember");
                    _lotNumberMember = value;
                    PropertyHasChanged(LotNumberSchema.FIELDLOTNUMBERMEMBER_PROP);
                }
            }
        }

        #endregion

        #region LotItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="LotItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LotNumberSchema.LotItemNumber"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Item", 1)]
        public String LotItemNumber
        {
            get { return _lotItemNumber; }
            set
            {
                if (_lotItemNumber != value)
                {
                    OnPropertyChanging(LotNumberSchema.FIELDLOTITEMNUMBER_PROP, _lotItemNumber, "_lotItemNumber");
                    _lotItemNumber = value;
                    PropertyHasChanged(LotNumberSchema.FIELDLOTITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region LotExpirationDate

        /// <summary>
        /// Gets or sets the value for <see cref="LotExpirationDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LotNumberSchema.LotExpirationDate"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Expires", 2)]
        public DateTime? LotExpirationDate
        {
            get { return _lotExpirationDate; }
            set
            {
                if (_lotExpirationDate != value)
                {
                    OnPropertyChanging(LotNumberSchema.FIELDLOTEXPIRATIONDATE_PROP, _lotExpirationDate, "_lotExpirationDate");
                    _lotExpirationDate = value;
                    PropertyHasChanged(LotNumberSchema.FIELDLOTEXPIRATIONDATE_PROP);
                }
            }
        }

        #endregion

        #region LotInactive

        /// <summary>
        /// Gets or sets the value for <see cref="LotInactive"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LotNumberSchema.LotInactive"/>.
        /// </summary>
        [DataMember]
        public Boolean LotInactive
        {
            get { return _lotInactive; }
            set
            {
                if (_lotInactive != value)
                {
                    OnPropertyChanging(LotNumberSchema.FIELDLOTINACTIVE_PROP, _lotInactive, "_lotInactive");
                    _lotInactive = value;
                    PropertyHasChanged(LotNumberSchema.FIELDLOTINACTIVE_PROP);
                }
            }
        }

        #endregion

        #region LotTotalQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="LotTotalQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LotNumberSchema.LotTotalQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? LotTotalQuantity
        {
            get { return _lotTotalQuantity; }
            set
            {
                if (_lotTotalQuantity != value)
                {
                    OnPropertyChanging(LotNumberSchema.FIELDLOTTOTALQUANTITY_PROP, _lotTotalQuantity, "_lotTotalQuantity");
                    _lotTotalQuantity = value;
                    PropertyHasChanged(LotNumberSchema.FIELDLOTTOTALQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private Int32 _lotNo;//: IntegerField;
        private String _lotNumberMember;//: StringField;
        private String _lotItemNumber;//: StringField;
        private DateTime? _lotExpirationDate;//: AnsiDateTimeField;
        private Boolean _lotInactive;//: FlagField;
        private Int32? _lotTotalQuantity;//: IntegerField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _lotNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_lotNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_lotNo":
                        return _lotNo;
                    case "_lotNumberMember":
                        return _lotNumberMember;
                    case "_lotItemNumber":
                        return _lotItemNumber;
                    case "_lotExpirationDate":
                        return _lotExpirationDate;
                    case "_lotInactive":
                        return _lotInactive;
                    case "_lotTotalQuantity":
                        return _lotTotalQuantity;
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
                    case "_lotNo":
                        _lotNo = (Int32)value;
                        break;
                    case "_lotNumberMember":
                        _lotNumberMember = (String)value;
                        break;
                    case "_lotItemNumber":
                        _lotItemNumber = (String)value;
                        break;
                    case "_lotExpirationDate":
                        _lotExpirationDate = (DateTime?)value;
                        break;
                    case "_lotInactive":
                        _lotInactive = (Boolean)value;
                        break;
                    case "_lotTotalQuantity":
                        _lotTotalQuantity = (Int32?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public LotNumber()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="LotNumber"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table LOTNUMBER.
    /// </summary>
    public static class LotNumberSchema
    {
        public const string TableName = "LOTNUMBER";

        public const string FIELDLOTNO_PROP = "LotNo";
        public const string FIELDLOTNUMBERMEMBER_PROP = "LotNumberMember";
        public const string FIELDLOTITEMNUMBER_PROP = "LotItemNumber";
        public const string FIELDLOTEXPIRATIONDATE_PROP = "LotExpirationDate";
        public const string FIELDLOTINACTIVE_PROP = "LotInactive";
        public const string FIELDLOTTOTALQUANTITY_PROP = "LotTotalQuantity";

        public const string LotNo = "LOTNO";
        public const string LotNumberMember = "LOTNUMBER";
        public const string LotItemNumber = "LOTITEMNUMBER";
        public const string LotExpirationDate = "LOTEXPIRATIONDATE";
        public const string LotInactive = "LOTINACTIVE";
        public const string LotTotalQuantity = "LOTTOTALQUANTITY";
    }
}
