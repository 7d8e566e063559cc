using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

using Csla;
using Csla.Validation;

using WelsaZa;

using ValviVik.PrireZa.Data.Util;

using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// A request queued for a CMax machine server: the server (computer) that handles it, its status, when and by whom it was made, and the telegram (action, crib bin, quantities, batch, instructions).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class CMAXREQUESTS : PersistBase<CMAXREQUESTS>,
        WelsaZa.IObjectHelper
    {
        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CMAXREQUESTSSchema.Id"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    OnPropertyChanging(CMAXREQUESTSSchema.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(CMAXREQUESTSSchema.FIELDID_PROP);
                }
            }
        }

        #endregion

        #region ComputerName

        /// <summary>
        /// Gets or sets the value for <see cref="ComputerName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CMAXREQUESTSSchema.ComputerName"/>.
        /// </summary>
        [DataMember]
        public String ComputerName
        {
            get { return _computerName; }
            set
            {
                if (_computerName != value)
                {
                    OnPropertyChanging(CMAXREQUESTSSchema.FIELDCOMPUTERNAME_PROP, _computerName, "_computerName");
                    _computerName = value;
                    PropertyHasChanged(CMAXREQUESTSSchema.FIELDCOMPUTERNAME_PROP);
                }
            }
        }

        #endregion

        #region Status

        /// <summary>
        /// Gets or sets the value for <see cref="Status"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CMAXREQUESTSSchema.Status"/>.
        /// </summary>
        [DataMember]
        public Int32? Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    OnPropertyChanging(CMAXREQUESTSSchema.FIELDSTATUS_PROP, _status, "_status");
                    _status = value;
                    PropertyHasChanged(CMAXREQUESTSSchema.FIELDSTATUS_PROP);
                }
            }
        }

        #endregion

        #region RequestDate

        /// <summary>
        /// Gets or sets the value for <see cref="RequestDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CMAXREQUESTSSchema.RequestDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? RequestDate
        {
            get { return _requestDate; }
            set
            {
                if (_requestDate != value)
                {
                    OnPropertyChanging(CMAXREQUESTSSchema.FIELDREQUESTDATE_PROP, _requestDate, "_requestDate");
                    _requestDate = value;
                    PropertyHasChanged(CMAXREQUESTSSchema.FIELDREQUESTDATE_PROP);
                }
            }
        }

        #endregion

        #region Requestor

        /// <summary>
        /// Gets or sets the value for <see cref="Requestor"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CMAXREQUESTSSchema.Requestor"/>.
        /// </summary>
        [DataMember]
        public String Requestor
        {
            get { return _requestor; }
            set
            {
                if (_requestor != value)
                {
                    OnPropertyChanging(CMAXREQUESTSSchema.FIELDREQUESTOR_PROP, _requestor, "_requestor");
                    _requestor = value;
                    PropertyHasChanged(CMAXREQUESTSSchema.FIELDREQUESTOR_PROP);
                }
            }
        }

        #endregion

        #region Action

        /// <summary>
        /// Gets or sets the value for <see cref="Action"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CMAXREQUESTSSchema.Action"/>.
        /// </summary>
        [DataMember]
        public String Action
        {
            get { return _action; }
            set
            {
                if (_action != value)
                {
                    OnPropertyChanging(CMAXREQUESTSSchema.FIELDACTION_PROP, _action, "_action");
                    _action = value;
                    PropertyHasChanged(CMAXREQUESTSSchema.FIELDACTION_PROP);
                }
            }
        }

        #endregion

        #region CribBin

        /// <summary>
        /// Gets or sets the value for <see cref="CribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CMAXREQUESTSSchema.CribBin"/>.
        /// </summary>
        [DataMember]
        public String CribBin
        {
            get { return _cribBin; }
            set
            {
                if (_cribBin != value)
                {
                    OnPropertyChanging(CMAXREQUESTSSchema.FIELDCRIBBIN_PROP, _cribBin, "_cribBin");
                    _cribBin = value;
                    PropertyHasChanged(CMAXREQUESTSSchema.FIELDCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region Quantity

        /// <summary>
        /// Gets or sets the value for <see cref="Quantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CMAXREQUESTSSchema.Quantity"/>.
        /// </summary>
        [DataMember]
        public Int32? Quantity
        {
            get { return _quantity; }
            set
            {
                if (_quantity != value)
                {
                    OnPropertyChanging(CMAXREQUESTSSchema.FIELDQUANTITY_PROP, _quantity, "_quantity");
                    _quantity = value;
                    PropertyHasChanged(CMAXREQUESTSSchema.FIELDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region BinQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="BinQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CMAXREQUESTSSchema.BinQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? BinQuantity
        {
            get { return _binQuantity; }
            set
            {
                if (_binQuantity != value)
                {
                    OnPropertyChanging(CMAXREQUESTSSchema.FIELDBINQUANTITY_PROP, _binQuantity, "_binQuantity");
                    _binQuantity = value;
                    PropertyHasChanged(CMAXREQUESTSSchema.FIELDBINQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region BatchID

        /// <summary>
        /// Gets or sets the value for <see cref="BatchID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CMAXREQUESTSSchema.BatchID"/>.
        /// </summary>
        [DataMember]
        public Int32? BatchID
        {
            get { return _batchID; }
            set
            {
                if (_batchID != value)
                {
                    OnPropertyChanging(CMAXREQUESTSSchema.FIELDBATCHID_PROP, _batchID, "_batchID");
                    _batchID = value;
                    PropertyHasChanged(CMAXREQUESTSSchema.FIELDBATCHID_PROP);
                }
            }
        }

        #endregion

        #region Instructions

        /// <summary>
        /// Gets or sets the value for <see cref="Instructions"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CMAXREQUESTSSchema.Instructions"/>.
        /// </summary>
        [DataMember]
        public String Instructions
        {
            get { return _instructions; }
            set
            {
                if (_instructions != value)
                {
                    OnPropertyChanging(CMAXREQUESTSSchema.FIELDINSTRUCTIONS_PROP, _instructions, "_instructions");
                    _instructions = value;
                    PropertyHasChanged(CMAXREQUESTSSchema.FIELDINSTRUCTIONS_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _id;
        private String _computerName;
        private Int32? _status;
        private DateTime? _requestDate;
        private String _requestor;
        private String _action;
        private String _cribBin;
        private Int32? _quantity;
        private Int32? _binQuantity;
        private Int32? _batchID;
        private String _instructions;

        #endregion PersistentFields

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
                    case "_computerName":
                        return _computerName;
                    case "_status":
                        return _status;
                    case "_requestDate":
                        return _requestDate;
                    case "_requestor":
                        return _requestor;
                    case "_action":
                        return _action;
                    case "_cribBin":
                        return _cribBin;
                    case "_quantity":
                        return _quantity;
                    case "_binQuantity":
                        return _binQuantity;
                    case "_batchID":
                        return _batchID;
                    case "_instructions":
                        return _instructions;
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
                    case "_id":
                        _id = (Int32)value;
                        break;
                    case "_computerName":
                        _computerName = (String)value;
                        break;
                    case "_status":
                        _status = (Int32?)value;
                        break;
                    case "_requestDate":
                        _requestDate = (DateTime?)value;
                        break;
                    case "_requestor":
                        _requestor = (String)value;
                        break;
                    case "_action":
                        _action = (String)value;
                        break;
                    case "_cribBin":
                        _cribBin = (String)value;
                        break;
                    case "_quantity":
                        _quantity = (Int32?)value;
                        break;
                    case "_binQuantity":
                        _binQuantity = (Int32?)value;
                        break;
                    case "_batchID":
                        _batchID = (Int32?)value;
                        break;
                    case "_instructions":
                        _instructions = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public CMAXREQUESTS()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="CMAXREQUESTS"/>, as PropertyHasChanged and the rules take them, and its columns.
    /// </summary>
    public static partial class CMAXREQUESTSSchema
    {
        public const string FIELDID_PROP = "Id";
        public const string FIELDCOMPUTERNAME_PROP = "ComputerName";
        public const string FIELDSTATUS_PROP = "Status";
        public const string FIELDREQUESTDATE_PROP = "RequestDate";
        public const string FIELDREQUESTOR_PROP = "Requestor";
        public const string FIELDACTION_PROP = "Action";
        public const string FIELDCRIBBIN_PROP = "CribBin";
        public const string FIELDQUANTITY_PROP = "Quantity";
        public const string FIELDBINQUANTITY_PROP = "BinQuantity";
        public const string FIELDBATCHID_PROP = "BatchID";
        public const string FIELDINSTRUCTIONS_PROP = "Instructions";
        public const string Id = "ID";
        public const string ComputerName = "COMPUTERNAME";
        public const string Status = "STATUS";
        public const string RequestDate = "REQUESTDATE";
        public const string Requestor = "REQUESTOR";
        public const string Action = "ACTION";
        public const string CribBin = "CRIBBIN";
        public const string Quantity = "QUANTITY";
        public const string BinQuantity = "BINQUANTITY";
        public const string BatchID = "BATCHID";
        public const string Instructions = "INSTRUCTIONS";
    }
}
