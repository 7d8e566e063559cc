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
    /// A work order: its number and id, type and status, the asset and definition it came from, who it
    /// is assigned to, its cost and its task items (<see cref="WOTaskItemList"/>).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class WO : PersistBase<WO>,
        WelsaZa.IObjectHelper
    {
        /// <summary>
        /// Options of <see cref="SetStatus(TransactionContext, WO, short, string, DateTime, string, Flags)"/>.
        /// </summary>
        [Flags]
        public enum Flags
        {
            None = 0,
            RaiseLaborSavedEvent = 0x01
        }

        /// <summary>
        /// Raised when a status change records labour (with <see cref="Flags.RaiseLaborSavedEvent"/>).
        /// </summary>
        public static event EventHandler LaborSaved;

        public bool IsWOType(WOTypes type)
        {
            return WOTypeNo.GetValueOrDefault() == (short)type;
        }

        /// <summary>
        /// A new work order, saved in the transaction; the description comes from the definition.
        /// </summary>
        public static WO Create(TransactionContext context, int? woDefNo, int? assetNo, string employeeID, WOTypes type, string reasonCode, int? reservationNo, int dueDays)
        {
            WO wo = Create();
            DateTime now = DateTimeHelper.Now;
            wo.WODefNo = woDefNo;
            wo.AssetNo = assetNo;
            wo.CreatedBy = employeeID;
            wo.WOTypeNo = (short)type;
            wo.WOStatusNo = (short)WOStatuses.Open;
            wo.WOStatusDate = now;
            wo.ReasonCode = reasonCode;
            wo.ReservationNo = reservationNo;
            wo.DateCreated = now;
            wo.DateDue = now.AddDays(dueDays);
            if (woDefNo.HasValue)
            {
                WODef def = WODef.Get(woDefNo.Value);
                if (def != null)
                {
                    wo.WODescription = def.WODefDescription;
                }
            }
            wo.Update(context);
            if (string.IsNullOrEmpty(wo.WOID))
            {
                wo.WOID = wo.WONo.ToString();
                wo.Update(context);
            }
            return wo;
        }

        public static void SetStatus(TransactionContext context, int woNo, WOStatus.Statuses status, string employeeID, DateTime when)
        {
            WO wo = Get(context, woNo);
            if (wo != null)
            {
                SetStatus(context, wo, (short)status, employeeID, when, null, Flags.None);
            }
        }

        /// <summary>
        /// Sets the status (and, when given, the assignee) and saves the work order.
        /// </summary>
        public static void SetStatus(TransactionContext context, WO wo, short status, string employeeID, DateTime when, string assignTo, Flags flags)
        {
            wo.WOStatusNo = status;
            wo.WOStatusDate = when;
            if (!string.IsNullOrEmpty(assignTo))
            {
                wo.AssignedToEmployee = assignTo;
                wo.DateAssigned = when;
            }
            if (status == (short)WOStatuses.Closed)
            {
                wo.DateClosed = when;
            }
            wo.Update(context);
            if ((flags & Flags.RaiseLaborSavedEvent) != 0 && LaborSaved != null)
            {
                LaborSaved(wo, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A work order waiting for parts goes back to open once no pending order names it.
        /// </summary>
        public static void CheckPartRequirements(TransactionContext context, int woNo)
        {
            WO wo = Get(context, woNo);
            if (wo == null || wo.WOStatusNo.GetValueOrDefault() != (short)WOStatuses.PendingParts)
            {
                return;
            }
            if (PendingOrder.Count(context, "WONO={0}", woNo) == 0)
            {
                SetStatus(context, wo, (short)WOStatuses.Open, null, DateTimeHelper.Now, null, Flags.None);
            }
        }

        /// <summary>
        /// WOCOST from the PO lines of the work order (quantity times cost), unless overridden.
        /// </summary>
        public static void ComputeWOCost(TransactionContext context, int woNo)
        {
            WO wo = Get(context, woNo);
            if (wo == null || wo.WOCostOvr.HasValue)
            {
                return;
            }
            decimal cost = 0m;
            foreach (PODETAIL d in PODETAIL.GetList("WONO={0}", string.Empty, woNo))
            {
                cost += (d.Quantity ?? 0) * (d.Cost ?? 0m);
            }
            wo.WOCost = cost;
            wo.Update(context);
        }

        /// <summary>
        /// The work order with that WO ID, else with that number.
        /// </summary>
        public static WO ResolveWOID(string woID)
        {
            if (string.IsNullOrEmpty(woID))
            {
                return null;
            }
            WO wo = GetFirst("WOID={0}", string.Empty, woID);
            int n;
            if (wo == null && int.TryParse(woID, out n))
            {
                wo = Get(n);
            }
            return wo;
        }

        #region WONo

        /// <summary>
        /// Gets or sets the value for <see cref="WONo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.WONo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("WO #", 0)]
        public Int32 WONo
        {
            get { return _wONo; }
            set
            {
                if (_wONo != value)
                {
                    OnPropertyChanging(WOSchema.FIELDWONO_PROP, _wONo, "_wONo");
                    _wONo = value;
                    PropertyHasChanged(WOSchema.FIELDWONO_PROP);
                }
            }
        }

        #endregion

        #region WOID

        /// <summary>
        /// Gets or sets the value for <see cref="WOID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.WOID"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("WO ID", 1)]
        public String WOID
        {
            get { return _wOID; }
            set
            {
                if (_wOID != value)
                {
                    OnPropertyChanging(WOSchema.FIELDWOID_PROP, _wOID, "_wOID");
                    _wOID = value;
                    PropertyHasChanged(WOSchema.FIELDWOID_PROP);
                }
            }
        }

        #endregion

        #region WODescription

        /// <summary>
        /// Gets or sets the value for <see cref="WODescription"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.WODescription"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Description", 2)]
        public String WODescription
        {
            get { return _wODescription; }
            set
            {
                if (_wODescription != value)
                {
                    OnPropertyChanging(WOSchema.FIELDWODESCRIPTION_PROP, _wODescription, "_wODescription");
                    _wODescription = value;
                    PropertyHasChanged(WOSchema.FIELDWODESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region WOTypeNo

        /// <summary>
        /// Gets or sets the value for <see cref="WOTypeNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.WOTypeNo"/>.
        /// </summary>
        [DataMember]
        public Int16? WOTypeNo
        {
            get { return _wOTypeNo; }
            set
            {
                if (_wOTypeNo != value)
                {
                    OnPropertyChanging(WOSchema.FIELDWOTYPENO_PROP, _wOTypeNo, "_wOTypeNo");
                    _wOTypeNo = value;
                    PropertyHasChanged(WOSchema.FIELDWOTYPENO_PROP);
                }
            }
        }

        #endregion

        #region WOStatusNo

        /// <summary>
        /// Gets or sets the value for <see cref="WOStatusNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.WOStatusNo"/>.
        /// </summary>
        [DataMember]
        public Int16? WOStatusNo
        {
            get { return _wOStatusNo; }
            set
            {
                if (_wOStatusNo != value)
                {
                    OnPropertyChanging(WOSchema.FIELDWOSTATUSNO_PROP, _wOStatusNo, "_wOStatusNo");
                    _wOStatusNo = value;
                    PropertyHasChanged(WOSchema.FIELDWOSTATUSNO_PROP);
                }
            }
        }

        #endregion

        #region WOStatusDate

        /// <summary>
        /// Gets or sets the value for <see cref="WOStatusDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.WOStatusDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? WOStatusDate
        {
            get { return _wOStatusDate; }
            set
            {
                if (_wOStatusDate != value)
                {
                    OnPropertyChanging(WOSchema.FIELDWOSTATUSDATE_PROP, _wOStatusDate, "_wOStatusDate");
                    _wOStatusDate = value;
                    PropertyHasChanged(WOSchema.FIELDWOSTATUSDATE_PROP);
                }
            }
        }

        #endregion

        #region WODefNo

        /// <summary>
        /// Gets or sets the value for <see cref="WODefNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.WODefNo"/>.
        /// </summary>
        [DataMember]
        public Int32? WODefNo
        {
            get { return _wODefNo; }
            set
            {
                if (_wODefNo != value)
                {
                    OnPropertyChanging(WOSchema.FIELDWODEFNO_PROP, _wODefNo, "_wODefNo");
                    _wODefNo = value;
                    PropertyHasChanged(WOSchema.FIELDWODEFNO_PROP);
                }
            }
        }

        #endregion

        #region AssetNo

        /// <summary>
        /// Gets or sets the value for <see cref="AssetNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.AssetNo"/>.
        /// </summary>
        [DataMember]
        public Int32? AssetNo
        {
            get { return _assetNo; }
            set
            {
                if (_assetNo != value)
                {
                    OnPropertyChanging(WOSchema.FIELDASSETNO_PROP, _assetNo, "_assetNo");
                    _assetNo = value;
                    PropertyHasChanged(WOSchema.FIELDASSETNO_PROP);
                }
            }
        }

        #endregion

        #region ReasonCode

        /// <summary>
        /// Gets or sets the value for <see cref="ReasonCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.ReasonCode"/>.
        /// </summary>
        [DataMember]
        public String ReasonCode
        {
            get { return _reasonCode; }
            set
            {
                if (_reasonCode != value)
                {
                    OnPropertyChanging(WOSchema.FIELDREASONCODE_PROP, _reasonCode, "_reasonCode");
                    _reasonCode = value;
                    PropertyHasChanged(WOSchema.FIELDREASONCODE_PROP);
                }
            }
        }

        #endregion

        #region ReservationNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.ReservationNo"/>.
        /// </summary>
        [DataMember]
        public Int32? ReservationNo
        {
            get { return _reservationNo; }
            set
            {
                if (_reservationNo != value)
                {
                    OnPropertyChanging(WOSchema.FIELDRESERVATIONNO_PROP, _reservationNo, "_reservationNo");
                    _reservationNo = value;
                    PropertyHasChanged(WOSchema.FIELDRESERVATIONNO_PROP);
                }
            }
        }

        #endregion

        #region AssignedToEmployee

        /// <summary>
        /// Gets or sets the value for <see cref="AssignedToEmployee"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.AssignedToEmployee"/>.
        /// </summary>
        [DataMember]
        public String AssignedToEmployee
        {
            get { return _assignedToEmployee; }
            set
            {
                if (_assignedToEmployee != value)
                {
                    OnPropertyChanging(WOSchema.FIELDASSIGNEDTOEMPLOYEE_PROP, _assignedToEmployee, "_assignedToEmployee");
                    _assignedToEmployee = value;
                    PropertyHasChanged(WOSchema.FIELDASSIGNEDTOEMPLOYEE_PROP);
                }
            }
        }

        #endregion

        #region CreatedBy

        /// <summary>
        /// Gets or sets the value for <see cref="CreatedBy"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.CreatedBy"/>.
        /// </summary>
        [DataMember]
        public String CreatedBy
        {
            get { return _createdBy; }
            set
            {
                if (_createdBy != value)
                {
                    OnPropertyChanging(WOSchema.FIELDCREATEDBY_PROP, _createdBy, "_createdBy");
                    _createdBy = value;
                    PropertyHasChanged(WOSchema.FIELDCREATEDBY_PROP);
                }
            }
        }

        #endregion

        #region DateCreated

        /// <summary>
        /// Gets or sets the value for <see cref="DateCreated"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.DateCreated"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateCreated
        {
            get { return _dateCreated; }
            set
            {
                if (_dateCreated != value)
                {
                    OnPropertyChanging(WOSchema.FIELDDATECREATED_PROP, _dateCreated, "_dateCreated");
                    _dateCreated = value;
                    PropertyHasChanged(WOSchema.FIELDDATECREATED_PROP);
                }
            }
        }

        #endregion

        #region DateAssigned

        /// <summary>
        /// Gets or sets the value for <see cref="DateAssigned"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.DateAssigned"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateAssigned
        {
            get { return _dateAssigned; }
            set
            {
                if (_dateAssigned != value)
                {
                    OnPropertyChanging(WOSchema.FIELDDATEASSIGNED_PROP, _dateAssigned, "_dateAssigned");
                    _dateAssigned = value;
                    PropertyHasChanged(WOSchema.FIELDDATEASSIGNED_PROP);
                }
            }
        }

        #endregion

        #region DateDue

        /// <summary>
        /// Gets or sets the value for <see cref="DateDue"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.DateDue"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateDue
        {
            get { return _dateDue; }
            set
            {
                if (_dateDue != value)
                {
                    OnPropertyChanging(WOSchema.FIELDDATEDUE_PROP, _dateDue, "_dateDue");
                    _dateDue = value;
                    PropertyHasChanged(WOSchema.FIELDDATEDUE_PROP);
                }
            }
        }

        #endregion

        #region DateClosed

        /// <summary>
        /// Gets or sets the value for <see cref="DateClosed"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.DateClosed"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateClosed
        {
            get { return _dateClosed; }
            set
            {
                if (_dateClosed != value)
                {
                    OnPropertyChanging(WOSchema.FIELDDATECLOSED_PROP, _dateClosed, "_dateClosed");
                    _dateClosed = value;
                    PropertyHasChanged(WOSchema.FIELDDATECLOSED_PROP);
                }
            }
        }

        #endregion

        #region RequestedQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="RequestedQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.RequestedQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? RequestedQuantity
        {
            get { return _requestedQuantity; }
            set
            {
                if (_requestedQuantity != value)
                {
                    OnPropertyChanging(WOSchema.FIELDREQUESTEDQUANTITY_PROP, _requestedQuantity, "_requestedQuantity");
                    _requestedQuantity = value;
                    PropertyHasChanged(WOSchema.FIELDREQUESTEDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region WOCost

        /// <summary>
        /// Gets or sets the value for <see cref="WOCost"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.WOCost"/>.
        /// </summary>
        [DataMember]
        public Decimal? WOCost
        {
            get { return _wOCost; }
            set
            {
                if (_wOCost != value)
                {
                    OnPropertyChanging(WOSchema.FIELDWOCOST_PROP, _wOCost, "_wOCost");
                    _wOCost = value;
                    PropertyHasChanged(WOSchema.FIELDWOCOST_PROP);
                }
            }
        }

        #endregion

        #region WOCostOvr

        /// <summary>
        /// Gets or sets the value for <see cref="WOCostOvr"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOSchema.WOCostOvr"/>.
        /// </summary>
        [DataMember]
        public Decimal? WOCostOvr
        {
            get { return _wOCostOvr; }
            set
            {
                if (_wOCostOvr != value)
                {
                    OnPropertyChanging(WOSchema.FIELDWOCOSTOVR_PROP, _wOCostOvr, "_wOCostOvr");
                    _wOCostOvr = value;
                    PropertyHasChanged(WOSchema.FIELDWOCOSTOVR_PROP);
                }
            }
        }

        #endregion

        #region WOTaskItemList (child)

        private static PropertyInfo<WORMapperBusinessListBase<WOTaskItem>> WOTaskItemListProperty =
            RegisterProperty<WORMapperBusinessListBase<WOTaskItem>>(new PropertyInfo<WORMapperBusinessListBase<WOTaskItem>>("WOTaskItemList"));

        [Browsable(false)]
        [ReadOnly(true)]
        public WORMapperBusinessListBase<WOTaskItem> WOTaskItemList
        {
            get
            {
                return GetRelatedChildList<WOTaskItem>(WOTaskItemListProperty);
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _wONo;//: IntegerField;
        private String _wOID;//: StringField;
        private String _wODescription;//: StringField;
        private Int16? _wOTypeNo;//: ShortField;
        private Int16? _wOStatusNo;//: ShortField;
        private DateTime? _wOStatusDate;//: AnsiDateTimeField;
        private Int32? _wODefNo;//: IntegerField;
        private Int32? _assetNo;//: IntegerField;
        private String _reasonCode;//: StringField;
        private Int32? _reservationNo;//: IntegerField;
        private String _assignedToEmployee;//: StringField;
        private String _createdBy;//: StringField;
        private DateTime? _dateCreated;//: AnsiDateTimeField;
        private DateTime? _dateAssigned;//: AnsiDateTimeField;
        private DateTime? _dateDue;//: AnsiDateTimeField;
        private DateTime? _dateClosed;//: AnsiDateTimeField;
        private Int32? _requestedQuantity;//: IntegerField;
        private Decimal? _wOCost;//: DecimalField;
        private Decimal? _wOCostOvr;//: DecimalField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _wONo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_wONo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_wONo":
                        return _wONo;
                    case "_wOID":
                        return _wOID;
                    case "_wODescription":
                        return _wODescription;
                    case "_wOTypeNo":
                        return _wOTypeNo;
                    case "_wOStatusNo":
                        return _wOStatusNo;
                    case "_wOStatusDate":
                        return _wOStatusDate;
                    case "_wODefNo":
                        return _wODefNo;
                    case "_assetNo":
                        return _assetNo;
                    case "_reasonCode":
                        return _reasonCode;
                    case "_reservationNo":
                        return _reservationNo;
                    case "_assignedToEmployee":
                        return _assignedToEmployee;
                    case "_createdBy":
                        return _createdBy;
                    case "_dateCreated":
                        return _dateCreated;
                    case "_dateAssigned":
                        return _dateAssigned;
                    case "_dateDue":
                        return _dateDue;
                    case "_dateClosed":
                        return _dateClosed;
                    case "_requestedQuantity":
                        return _requestedQuantity;
                    case "_wOCost":
                        return _wOCost;
                    case "_wOCostOvr":
                        return _wOCostOvr;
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
                    case "_wONo":
                        _wONo = Convert.ToInt32(value);
                        break;
                    case "_wOID":
                        _wOID = (String)value;
                        break;
                    case "_wODescription":
                        _wODescription = (String)value;
                        break;
                    case "_wOTypeNo":
                        _wOTypeNo = value == null ? (Int16?)null : Convert.ToInt16(value);
                        break;
                    case "_wOStatusNo":
                        _wOStatusNo = value == null ? (Int16?)null : Convert.ToInt16(value);
                        break;
                    case "_wOStatusDate":
                        _wOStatusDate = (DateTime?)value;
                        break;
                    case "_wODefNo":
                        _wODefNo = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_assetNo":
                        _assetNo = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_reasonCode":
                        _reasonCode = (String)value;
                        break;
                    case "_reservationNo":
                        _reservationNo = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_assignedToEmployee":
                        _assignedToEmployee = (String)value;
                        break;
                    case "_createdBy":
                        _createdBy = (String)value;
                        break;
                    case "_dateCreated":
                        _dateCreated = (DateTime?)value;
                        break;
                    case "_dateAssigned":
                        _dateAssigned = (DateTime?)value;
                        break;
                    case "_dateDue":
                        _dateDue = (DateTime?)value;
                        break;
                    case "_dateClosed":
                        _dateClosed = (DateTime?)value;
                        break;
                    case "_requestedQuantity":
                        _requestedQuantity = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_wOCost":
                        _wOCost = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_wOCostOvr":
                        _wOCostOvr = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public WO()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="WO"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class WOSchema
    {
        public const string FIELDWONO_PROP = "WONo";
        public const string FIELDWOID_PROP = "WOID";
        public const string FIELDWODESCRIPTION_PROP = "WODescription";
        public const string FIELDWOTYPENO_PROP = "WOTypeNo";
        public const string FIELDWOSTATUSNO_PROP = "WOStatusNo";
        public const string FIELDWOSTATUSDATE_PROP = "WOStatusDate";
        public const string FIELDWODEFNO_PROP = "WODefNo";
        public const string FIELDASSETNO_PROP = "AssetNo";
        public const string FIELDREASONCODE_PROP = "ReasonCode";
        public const string FIELDRESERVATIONNO_PROP = "ReservationNo";
        public const string FIELDASSIGNEDTOEMPLOYEE_PROP = "AssignedToEmployee";
        public const string FIELDCREATEDBY_PROP = "CreatedBy";
        public const string FIELDDATECREATED_PROP = "DateCreated";
        public const string FIELDDATEASSIGNED_PROP = "DateAssigned";
        public const string FIELDDATEDUE_PROP = "DateDue";
        public const string FIELDDATECLOSED_PROP = "DateClosed";
        public const string FIELDREQUESTEDQUANTITY_PROP = "RequestedQuantity";
        public const string FIELDWOCOST_PROP = "WOCost";
        public const string FIELDWOCOSTOVR_PROP = "WOCostOvr";
    }

    /// <summary>
    /// WO.WOTYPENO values.
    /// </summary>
    public enum WOTypes : short
    {
        Standard = 0,
        Create = 1,
        Pull = 2,
        Ownership = 3,
        ADD_ITEM = 4
    }

    /// <summary>
    /// WO.WOSTATUSNO values.
    /// </summary>
    public enum WOStatuses : short
    {
        Open = 0,
        Assigned = 1,
        InProgress = 2,
        PendingParts = 3,
        Closed = 4
    }

    /// <summary>
    /// WO.WOSTATUSNO values as the status setter takes them (same numbers as <see cref="WOStatuses"/>).
    /// </summary>
    public static class WOStatus
    {
        public enum Statuses : short
        {
            Open = 0,
            Assigned = 1,
            InProgress = 2,
            PendingParts = 3,
            Closed = 4
        }
    }
}
