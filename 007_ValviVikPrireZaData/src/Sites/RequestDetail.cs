using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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
    /// A line of a request (requisition): the item asked for and its status.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class RequestDetail : PersistBase<RequestDetail>,
        ValviVik.PrireZa.Data.Util.IPrimaryDescription,
        WelsaZa.IObjectHelper
    {
        /// <summary>
        /// REQUESTDETAIL.REQDETSTATUSNO values (as RequestDetailStatusList describes them).
        /// </summary>
        public enum Status : byte
        {
            Open = 0,
            Released = 1,
            PartiallyComplete = 2,
            Complete = 3,
            Closed = 4,
            Rejected = 5,
            Deferred = 6,
            UnresolvedRejected = 7
        }

        /// <summary>
        /// "item - description" of the line.
        /// </summary>
        [Browsable(false)]
        public string PrimaryDescription
        {
            get
            {
                if (string.IsNullOrEmpty(Description))
                {
                    return ItemNumber;
                }
                return string.Format("{0} - {1}", ItemNumber, Description);
            }
        }

        #region ReqDetNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReqDetNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RequestDetailSchema.ReqDetNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 ReqDetNo
        {
            get { return _reqDetNo; }
            set
            {
                if (_reqDetNo != value)
                {
                    OnPropertyChanging(RequestDetailSchema.FIELDREQDETNO_PROP, _reqDetNo, "_reqDetNo");
                    _reqDetNo = value;
                    PropertyHasChanged(RequestDetailSchema.FIELDREQDETNO_PROP);
                }
            }
        }

        #endregion

        #region ReqNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReqNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RequestDetailSchema.ReqNo"/>.
        /// </summary>
        [DataMember]
        public Int32? ReqNo
        {
            get { return _reqNo; }
            set
            {
                if (_reqNo != value)
                {
                    OnPropertyChanging(RequestDetailSchema.FIELDREQNO_PROP, _reqNo, "_reqNo");
                    _reqNo = value;
                    PropertyHasChanged(RequestDetailSchema.FIELDREQNO_PROP);
                }
            }
        }

        #endregion

        #region ReqDetStatusNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReqDetStatusNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RequestDetailSchema.ReqDetStatusNo"/>.
        /// </summary>
        [DataMember]
        public Byte? ReqDetStatusNo
        {
            get { return _reqDetStatusNo; }
            set
            {
                if (_reqDetStatusNo != value)
                {
                    OnPropertyChanging(RequestDetailSchema.FIELDREQDETSTATUSNO_PROP, _reqDetStatusNo, "_reqDetStatusNo");
                    _reqDetStatusNo = value;
                    PropertyHasChanged(RequestDetailSchema.FIELDREQDETSTATUSNO_PROP);
                }
            }
        }

        #endregion

        #region ItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RequestDetailSchema.ItemNumber"/>.
        /// </summary>
        [DataMember]
        public String ItemNumber
        {
            get { return _itemNumber; }
            set
            {
                if (_itemNumber != value)
                {
                    OnPropertyChanging(RequestDetailSchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(RequestDetailSchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region Description

        /// <summary>
        /// Gets or sets the value for <see cref="Description"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RequestDetailSchema.Description"/>.
        /// </summary>
        [DataMember]
        public String Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    OnPropertyChanging(RequestDetailSchema.FIELDDESCRIPTION_PROP, _description, "_description");
                    _description = value;
                    PropertyHasChanged(RequestDetailSchema.FIELDDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region Quantity

        /// <summary>
        /// Gets or sets the value for <see cref="Quantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RequestDetailSchema.Quantity"/>.
        /// </summary>
        [DataMember]
        public Int32? Quantity
        {
            get { return _quantity; }
            set
            {
                if (_quantity != value)
                {
                    OnPropertyChanging(RequestDetailSchema.FIELDQUANTITY_PROP, _quantity, "_quantity");
                    _quantity = value;
                    PropertyHasChanged(RequestDetailSchema.FIELDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _reqDetNo;//: IntegerField;
        private Int32? _reqNo;//: IntegerField;
        private Byte? _reqDetStatusNo;//: ByteField;
        private String _itemNumber;//: StringField;
        private String _description;//: StringField;
        private Int32? _quantity;//: IntegerField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _reqDetNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_reqDetNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_reqDetNo":
                        return _reqDetNo;
                    case "_reqNo":
                        return _reqNo;
                    case "_reqDetStatusNo":
                        return _reqDetStatusNo;
                    case "_itemNumber":
                        return _itemNumber;
                    case "_description":
                        return _description;
                    case "_quantity":
                        return _quantity;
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
                    case "_reqDetNo":
                        _reqDetNo = Convert.ToInt32(value);
                        break;
                    case "_reqNo":
                        _reqNo = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_reqDetStatusNo":
                        _reqDetStatusNo = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_itemNumber":
                        _itemNumber = (String)value;
                        break;
                    case "_description":
                        _description = (String)value;
                        break;
                    case "_quantity":
                        _quantity = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public RequestDetail()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="RequestDetail"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class RequestDetailSchema
    {
        public const string FIELDREQDETNO_PROP = "ReqDetNo";
        public const string FIELDREQNO_PROP = "ReqNo";
        public const string FIELDREQDETSTATUSNO_PROP = "ReqDetStatusNo";
        public const string FIELDITEMNUMBER_PROP = "ItemNumber";
        public const string FIELDDESCRIPTION_PROP = "Description";
        public const string FIELDQUANTITY_PROP = "Quantity";
    }
}
