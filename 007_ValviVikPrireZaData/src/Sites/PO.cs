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
    /// A purchase order: supplier, site, type and status, the addresses and terms printed on it, and
    /// its lines (<see cref="PODetailList"/>).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class PO : PersistBase<PO>,
        WelsaZa.IObjectHelper
    {
        /// <summary>
        /// The status a new PO is given (same values as <see cref="POStatuses"/>).
        /// </summary>
        public enum POStatus : byte
        {
            Open = 0
        }

        #region Status and type

        public bool IsPOStatus(POStatuses status)
        {
            return POStatusNo.GetValueOrDefault() == (byte)status;
        }

        public bool IsPOType(PoType.Types type)
        {
            return IsPOType(Type, type);
        }

        public static bool IsPOType(int? poType, PoType.Types type)
        {
            return poType.GetValueOrDefault() == (int)type;
        }

        /// <summary>
        /// Statuses whose lines count as on order.
        /// </summary>
        public static bool IncludeInOnOrder(POStatuses status)
        {
            switch (status)
            {
                case POStatuses.Ordered:
                case POStatuses.Printed:
                case POStatuses.InProcess:
                case POStatuses.Approved:
                case POStatuses.Release:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// "POSTATUSNO IN (..)" over the on-order statuses.
        /// </summary>
        public static SQLFilterBuilder GetOnOrderStatusList()
        {
            SQLFilterBuilder f = new SQLFilterBuilder();
            List<string> codes = new List<string>();
            foreach (POStatuses s in Enum.GetValues(typeof(POStatuses)))
            {
                string code = ((byte)s).ToString();
                if (IncludeInOnOrder(s) && !codes.Contains(code))
                {
                    codes.Add(code);
                }
            }
            f.Append("POSTATUSNO IN (" + string.Join(",", codes.ToArray()) + ")");
            return f;
        }

        /// <summary>
        /// The quantity not yet received on lines of on-order POs for a bin; null when none.
        /// </summary>
        public static int? ComputeOnOrder(string cribBin)
        {
            SQLFilterBuilder f = new SQLFilterBuilder();
            f.AppendFormat("CRIBBIN={0} AND RECEIVED IS NULL AND PONUMBER IN (SELECT PONUMBER FROM PO WHERE ", cribBin);
            f.Append(GetOnOrderStatusList());
            f.Append(")");
            return PODETAIL.Sum<int>("QUANTITY", f.GetFilterString(), f.Parameters);
        }

        /// <summary>
        /// Whether the PO may move to status; error says why not.
        /// </summary>
        public bool CanChangeToStatus(POStatuses status, POStatusTransitionFlags flags, out string error)
        {
            error = null;
            POStatuses current = (POStatuses)POStatusNo.GetValueOrDefault();
            if (current == POStatuses.Received && status != POStatuses.Received)
            {
                error = string.Format("PO {0} is closed.", PONumber);
                return false;
            }
            if ((status == POStatuses.Approved || status == POStatuses.Rejected)
                && (flags & POStatusTransitionFlags.IsApprover) == 0
                && !POStatusTransition.NullPOStatusTrans[(int)current].IsFlagSet(POStatusTransitionFlags.IsApprover))
            {
                error = string.Format("PO {0} is not awaiting approval.", PONumber);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Lines received.
        /// </summary>
        public int GetReceivedCount()
        {
            return PODetailList.Count(d => d.Received.HasValue);
        }

        public int GetTotalCount()
        {
            return PODetailList.Count;
        }

        /// <summary>
        /// Sets the status from the lines (all received: Received; some received: InProcess) and
        /// saves a change in the transaction.
        /// </summary>
        public POStatuses CheckPOStatus(TransactionContext transaction)
        {
            return CheckPOStatus(transaction, true);
        }

        public POStatuses CheckPOStatus(TransactionContext transaction, bool save)
        {
            POStatuses current = (POStatuses)POStatusNo.GetValueOrDefault();
            int total = PODETAIL.Count("PONUMBER={0}", PONumber);
            int received = PODETAIL.Count("PONUMBER={0} AND RECEIVED IS NOT NULL", PONumber);
            POStatuses status = current;
            if (total > 0 && received == total)
            {
                status = POStatuses.Received;
            }
            else if (received > 0)
            {
                status = POStatuses.InProcess;
            }
            else if (current == POStatuses.Received || current == POStatuses.InProcess)
            {
                status = POStatuses.Ordered;
            }
            if (status != current)
            {
                POStatusNo = (byte)status;
                POStatusDate = DateTimeHelper.Now;
                if (save && !IsDeleted)
                {
                    Update(transaction);
                }
            }
            return status;
        }

        /// <summary>
        /// Whether approverID may approve PO poNumber with amount added; over the approver's PO
        /// approval limit it may not, and message (from messageFormat: limit, total) says so.
        /// </summary>
        public static bool CanApprovePO(string approverID, int poNumber, decimal amount, string messageFormat, out string message)
        {
            message = null;
            if (string.IsNullOrEmpty(approverID))
            {
                return true;
            }
            EMPLOYEE approver = EMPLOYEE.Get(approverID);
            if (approver == null || !approver.POApprovalLimit.HasValue)
            {
                return true;
            }
            decimal total = amount;
            PO po = Get(poNumber);
            if (po != null)
            {
                total += po.PODetailList.Sum(d => (d.Quantity ?? 0) * (d.Cost ?? 0m));
            }
            if (total > approver.POApprovalLimit.Value)
            {
                message = string.Format(messageFormat ?? "{0} {1}", approver.POApprovalLimit.Value, total);
                return false;
            }
            return true;
        }

        #endregion

        #region Post processing

        /// <summary>
        /// Work done on a PO after it is placed.
        /// </summary>
        public interface IPostPOProcessor
        {
            /// <summary>Whether ProcessPO may run inside the caller's transaction.</summary>
            bool IsTransactionable { get; }
            void ProcessPO(int poNumber);
        }

        /// <summary>
        /// Used when nothing is configured: no work after placing a PO.
        /// </summary>
        private class NoPostPOProcessor : IPostPOProcessor
        {
            public bool IsTransactionable { get { return true; } }
            public void ProcessPO(int poNumber) { }
        }

        private static IPostPOProcessor _postPOProcessor = new NoPostPOProcessor();

        public static IPostPOProcessor PostPOProcessor
        {
            get { return _postPOProcessor; }
            set { _postPOProcessor = value ?? new NoPostPOProcessor(); }
        }

        #endregion

        #region PONumber

        /// <summary>
        /// Gets or sets the value for <see cref="PONumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.PONumber"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("PO #", 0)]
        public Int32 PONumber
        {
            get { return _pONumber; }
            set
            {
                if (_pONumber != value)
                {
                    OnPropertyChanging(POSchema.FIELDPONUMBER_PROP, _pONumber, "_pONumber");
                    _pONumber = value;
                    PropertyHasChanged(POSchema.FIELDPONUMBER_PROP);
                }
            }
        }

        #endregion

        #region Vendor

        /// <summary>
        /// Gets or sets the value for <see cref="Vendor"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.Vendor"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Supplier", 1)]
        public String Vendor
        {
            get { return _vendor; }
            set
            {
                if (_vendor != value)
                {
                    OnPropertyChanging(POSchema.FIELDVENDOR_PROP, _vendor, "_vendor");
                    _vendor = value;
                    PropertyHasChanged(POSchema.FIELDVENDOR_PROP);
                }
            }
        }

        #endregion

        #region VendorPO

        /// <summary>
        /// Gets or sets the value for <see cref="VendorPO"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.VendorPO"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Supplier PO", 2)]
        public String VendorPO
        {
            get { return _vendorPO; }
            set
            {
                if (_vendorPO != value)
                {
                    OnPropertyChanging(POSchema.FIELDVENDORPO_PROP, _vendorPO, "_vendorPO");
                    _vendorPO = value;
                    PropertyHasChanged(POSchema.FIELDVENDORPO_PROP);
                }
            }
        }

        #endregion

        #region PODate

        /// <summary>
        /// Gets or sets the value for <see cref="PODate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.PODate"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Date", 3)]
        public DateTime? PODate
        {
            get { return _pODate; }
            set
            {
                if (_pODate != value)
                {
                    OnPropertyChanging(POSchema.FIELDPODATE_PROP, _pODate, "_pODate");
                    _pODate = value;
                    PropertyHasChanged(POSchema.FIELDPODATE_PROP);
                }
            }
        }

        #endregion

        #region Type

        /// <summary>
        /// Gets or sets the value for <see cref="Type"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.Type"/>.
        /// </summary>
        [DataMember]
        public Int32? Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    OnPropertyChanging(POSchema.FIELDTYPE_PROP, _type, "_type");
                    _type = value;
                    PropertyHasChanged(POSchema.FIELDTYPE_PROP);
                }
            }
        }

        #endregion

        #region POStatusNo

        /// <summary>
        /// Gets or sets the value for <see cref="POStatusNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.POStatusNo"/>.
        /// </summary>
        [DataMember]
        public Byte? POStatusNo
        {
            get { return _pOStatusNo; }
            set
            {
                if (_pOStatusNo != value)
                {
                    OnPropertyChanging(POSchema.FIELDPOSTATUSNO_PROP, _pOStatusNo, "_pOStatusNo");
                    _pOStatusNo = value;
                    PropertyHasChanged(POSchema.FIELDPOSTATUSNO_PROP);
                }
            }
        }

        #endregion

        #region POStatusDate

        /// <summary>
        /// Gets or sets the value for <see cref="POStatusDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.POStatusDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? POStatusDate
        {
            get { return _pOStatusDate; }
            set
            {
                if (_pOStatusDate != value)
                {
                    OnPropertyChanging(POSchema.FIELDPOSTATUSDATE_PROP, _pOStatusDate, "_pOStatusDate");
                    _pOStatusDate = value;
                    PropertyHasChanged(POSchema.FIELDPOSTATUSDATE_PROP);
                }
            }
        }

        #endregion

        #region PrintCount

        /// <summary>
        /// Gets or sets the value for <see cref="PrintCount"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.PrintCount"/>.
        /// </summary>
        [DataMember]
        public Int32? PrintCount
        {
            get { return _printCount; }
            set
            {
                if (_printCount != value)
                {
                    OnPropertyChanging(POSchema.FIELDPRINTCOUNT_PROP, _printCount, "_printCount");
                    _printCount = value;
                    PropertyHasChanged(POSchema.FIELDPRINTCOUNT_PROP);
                }
            }
        }

        #endregion

        #region SiteID

        /// <summary>
        /// Gets or sets the value for <see cref="SiteID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.SiteID"/>.
        /// </summary>
        [DataMember]
        public String SiteID
        {
            get { return _siteID; }
            set
            {
                if (_siteID != value)
                {
                    OnPropertyChanging(POSchema.FIELDSITEID_PROP, _siteID, "_siteID");
                    _siteID = value;
                    PropertyHasChanged(POSchema.FIELDSITEID_PROP);
                }
            }
        }

        #endregion

        #region BlanketPO

        /// <summary>
        /// Gets or sets the value for <see cref="BlanketPO"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.BlanketPO"/>.
        /// </summary>
        [DataMember]
        public String BlanketPO
        {
            get { return _blanketPO; }
            set
            {
                if (_blanketPO != value)
                {
                    OnPropertyChanging(POSchema.FIELDBLANKETPO_PROP, _blanketPO, "_blanketPO");
                    _blanketPO = value;
                    PropertyHasChanged(POSchema.FIELDBLANKETPO_PROP);
                }
            }
        }

        #endregion

        #region DateRequired

        /// <summary>
        /// Gets or sets the value for <see cref="DateRequired"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.DateRequired"/>.
        /// </summary>
        [DataMember]
        public String DateRequired
        {
            get { return _dateRequired; }
            set
            {
                if (_dateRequired != value)
                {
                    OnPropertyChanging(POSchema.FIELDDATEREQUIRED_PROP, _dateRequired, "_dateRequired");
                    _dateRequired = value;
                    PropertyHasChanged(POSchema.FIELDDATEREQUIRED_PROP);
                }
            }
        }

        #endregion

        #region Address1

        /// <summary>
        /// Gets or sets the value for <see cref="Address1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.Address1"/>.
        /// </summary>
        [DataMember]
        public String Address1
        {
            get { return _address1; }
            set
            {
                if (_address1 != value)
                {
                    OnPropertyChanging(POSchema.FIELDADDRESS1_PROP, _address1, "_address1");
                    _address1 = value;
                    PropertyHasChanged(POSchema.FIELDADDRESS1_PROP);
                }
            }
        }

        #endregion

        #region Address2

        /// <summary>
        /// Gets or sets the value for <see cref="Address2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.Address2"/>.
        /// </summary>
        [DataMember]
        public String Address2
        {
            get { return _address2; }
            set
            {
                if (_address2 != value)
                {
                    OnPropertyChanging(POSchema.FIELDADDRESS2_PROP, _address2, "_address2");
                    _address2 = value;
                    PropertyHasChanged(POSchema.FIELDADDRESS2_PROP);
                }
            }
        }

        #endregion

        #region Address3

        /// <summary>
        /// Gets or sets the value for <see cref="Address3"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.Address3"/>.
        /// </summary>
        [DataMember]
        public String Address3
        {
            get { return _address3; }
            set
            {
                if (_address3 != value)
                {
                    OnPropertyChanging(POSchema.FIELDADDRESS3_PROP, _address3, "_address3");
                    _address3 = value;
                    PropertyHasChanged(POSchema.FIELDADDRESS3_PROP);
                }
            }
        }

        #endregion

        #region Address4

        /// <summary>
        /// Gets or sets the value for <see cref="Address4"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.Address4"/>.
        /// </summary>
        [DataMember]
        public String Address4
        {
            get { return _address4; }
            set
            {
                if (_address4 != value)
                {
                    OnPropertyChanging(POSchema.FIELDADDRESS4_PROP, _address4, "_address4");
                    _address4 = value;
                    PropertyHasChanged(POSchema.FIELDADDRESS4_PROP);
                }
            }
        }

        #endregion

        #region ShipTo1

        /// <summary>
        /// Gets or sets the value for <see cref="ShipTo1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.ShipTo1"/>.
        /// </summary>
        [DataMember]
        public String ShipTo1
        {
            get { return _shipTo1; }
            set
            {
                if (_shipTo1 != value)
                {
                    OnPropertyChanging(POSchema.FIELDSHIPTO1_PROP, _shipTo1, "_shipTo1");
                    _shipTo1 = value;
                    PropertyHasChanged(POSchema.FIELDSHIPTO1_PROP);
                }
            }
        }

        #endregion

        #region ShipTo2

        /// <summary>
        /// Gets or sets the value for <see cref="ShipTo2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.ShipTo2"/>.
        /// </summary>
        [DataMember]
        public String ShipTo2
        {
            get { return _shipTo2; }
            set
            {
                if (_shipTo2 != value)
                {
                    OnPropertyChanging(POSchema.FIELDSHIPTO2_PROP, _shipTo2, "_shipTo2");
                    _shipTo2 = value;
                    PropertyHasChanged(POSchema.FIELDSHIPTO2_PROP);
                }
            }
        }

        #endregion

        #region ShipTo3

        /// <summary>
        /// Gets or sets the value for <see cref="ShipTo3"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.ShipTo3"/>.
        /// </summary>
        [DataMember]
        public String ShipTo3
        {
            get { return _shipTo3; }
            set
            {
                if (_shipTo3 != value)
                {
                    OnPropertyChanging(POSchema.FIELDSHIPTO3_PROP, _shipTo3, "_shipTo3");
                    _shipTo3 = value;
                    PropertyHasChanged(POSchema.FIELDSHIPTO3_PROP);
                }
            }
        }

        #endregion

        #region ShipTo4

        /// <summary>
        /// Gets or sets the value for <see cref="ShipTo4"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.ShipTo4"/>.
        /// </summary>
        [DataMember]
        public String ShipTo4
        {
            get { return _shipTo4; }
            set
            {
                if (_shipTo4 != value)
                {
                    OnPropertyChanging(POSchema.FIELDSHIPTO4_PROP, _shipTo4, "_shipTo4");
                    _shipTo4 = value;
                    PropertyHasChanged(POSchema.FIELDSHIPTO4_PROP);
                }
            }
        }

        #endregion

        #region BillTo1

        /// <summary>
        /// Gets or sets the value for <see cref="BillTo1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.BillTo1"/>.
        /// </summary>
        [DataMember]
        public String BillTo1
        {
            get { return _billTo1; }
            set
            {
                if (_billTo1 != value)
                {
                    OnPropertyChanging(POSchema.FIELDBILLTO1_PROP, _billTo1, "_billTo1");
                    _billTo1 = value;
                    PropertyHasChanged(POSchema.FIELDBILLTO1_PROP);
                }
            }
        }

        #endregion

        #region BillTo2

        /// <summary>
        /// Gets or sets the value for <see cref="BillTo2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.BillTo2"/>.
        /// </summary>
        [DataMember]
        public String BillTo2
        {
            get { return _billTo2; }
            set
            {
                if (_billTo2 != value)
                {
                    OnPropertyChanging(POSchema.FIELDBILLTO2_PROP, _billTo2, "_billTo2");
                    _billTo2 = value;
                    PropertyHasChanged(POSchema.FIELDBILLTO2_PROP);
                }
            }
        }

        #endregion

        #region BillTo3

        /// <summary>
        /// Gets or sets the value for <see cref="BillTo3"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.BillTo3"/>.
        /// </summary>
        [DataMember]
        public String BillTo3
        {
            get { return _billTo3; }
            set
            {
                if (_billTo3 != value)
                {
                    OnPropertyChanging(POSchema.FIELDBILLTO3_PROP, _billTo3, "_billTo3");
                    _billTo3 = value;
                    PropertyHasChanged(POSchema.FIELDBILLTO3_PROP);
                }
            }
        }

        #endregion

        #region BillTo4

        /// <summary>
        /// Gets or sets the value for <see cref="BillTo4"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.BillTo4"/>.
        /// </summary>
        [DataMember]
        public String BillTo4
        {
            get { return _billTo4; }
            set
            {
                if (_billTo4 != value)
                {
                    OnPropertyChanging(POSchema.FIELDBILLTO4_PROP, _billTo4, "_billTo4");
                    _billTo4 = value;
                    PropertyHasChanged(POSchema.FIELDBILLTO4_PROP);
                }
            }
        }

        #endregion

        #region Phone

        /// <summary>
        /// Gets or sets the value for <see cref="Phone"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.Phone"/>.
        /// </summary>
        [DataMember]
        public String Phone
        {
            get { return _phone; }
            set
            {
                if (_phone != value)
                {
                    OnPropertyChanging(POSchema.FIELDPHONE_PROP, _phone, "_phone");
                    _phone = value;
                    PropertyHasChanged(POSchema.FIELDPHONE_PROP);
                }
            }
        }

        #endregion

        #region FaxPhone

        /// <summary>
        /// Gets or sets the value for <see cref="FaxPhone"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.FaxPhone"/>.
        /// </summary>
        [DataMember]
        public String FaxPhone
        {
            get { return _faxPhone; }
            set
            {
                if (_faxPhone != value)
                {
                    OnPropertyChanging(POSchema.FIELDFAXPHONE_PROP, _faxPhone, "_faxPhone");
                    _faxPhone = value;
                    PropertyHasChanged(POSchema.FIELDFAXPHONE_PROP);
                }
            }
        }

        #endregion

        #region EdiPhone

        /// <summary>
        /// Gets or sets the value for <see cref="EdiPhone"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.EdiPhone"/>.
        /// </summary>
        [DataMember]
        public String EdiPhone
        {
            get { return _ediPhone; }
            set
            {
                if (_ediPhone != value)
                {
                    OnPropertyChanging(POSchema.FIELDEDIPHONE_PROP, _ediPhone, "_ediPhone");
                    _ediPhone = value;
                    PropertyHasChanged(POSchema.FIELDEDIPHONE_PROP);
                }
            }
        }

        #endregion

        #region EMailAddress

        /// <summary>
        /// Gets or sets the value for <see cref="EMailAddress"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.EMailAddress"/>.
        /// </summary>
        [DataMember]
        public String EMailAddress
        {
            get { return _eMailAddress; }
            set
            {
                if (_eMailAddress != value)
                {
                    OnPropertyChanging(POSchema.FIELDEMAILADDRESS_PROP, _eMailAddress, "_eMailAddress");
                    _eMailAddress = value;
                    PropertyHasChanged(POSchema.FIELDEMAILADDRESS_PROP);
                }
            }
        }

        #endregion

        #region Shipping

        /// <summary>
        /// Gets or sets the value for <see cref="Shipping"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.Shipping"/>.
        /// </summary>
        [DataMember]
        public String Shipping
        {
            get { return _shipping; }
            set
            {
                if (_shipping != value)
                {
                    OnPropertyChanging(POSchema.FIELDSHIPPING_PROP, _shipping, "_shipping");
                    _shipping = value;
                    PropertyHasChanged(POSchema.FIELDSHIPPING_PROP);
                }
            }
        }

        #endregion

        #region Terms

        /// <summary>
        /// Gets or sets the value for <see cref="Terms"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.Terms"/>.
        /// </summary>
        [DataMember]
        public String Terms
        {
            get { return _terms; }
            set
            {
                if (_terms != value)
                {
                    OnPropertyChanging(POSchema.FIELDTERMS_PROP, _terms, "_terms");
                    _terms = value;
                    PropertyHasChanged(POSchema.FIELDTERMS_PROP);
                }
            }
        }

        #endregion

        #region Comments

        /// <summary>
        /// Gets or sets the value for <see cref="Comments"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.Comments"/>.
        /// </summary>
        [DataMember]
        public String Comments
        {
            get { return _comments; }
            set
            {
                if (_comments != value)
                {
                    OnPropertyChanging(POSchema.FIELDCOMMENTS_PROP, _comments, "_comments");
                    _comments = value;
                    PropertyHasChanged(POSchema.FIELDCOMMENTS_PROP);
                }
            }
        }

        #endregion

        #region Freight

        /// <summary>
        /// Gets or sets the value for <see cref="Freight"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.Freight"/>.
        /// </summary>
        [DataMember]
        public Decimal? Freight
        {
            get { return _freight; }
            set
            {
                if (_freight != value)
                {
                    OnPropertyChanging(POSchema.FIELDFREIGHT_PROP, _freight, "_freight");
                    _freight = value;
                    PropertyHasChanged(POSchema.FIELDFREIGHT_PROP);
                }
            }
        }

        #endregion

        #region SalesTaxPercent

        /// <summary>
        /// Gets or sets the value for <see cref="SalesTaxPercent"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.SalesTaxPercent"/>.
        /// </summary>
        [DataMember]
        public Decimal? SalesTaxPercent
        {
            get { return _salesTaxPercent; }
            set
            {
                if (_salesTaxPercent != value)
                {
                    OnPropertyChanging(POSchema.FIELDSALESTAXPERCENT_PROP, _salesTaxPercent, "_salesTaxPercent");
                    _salesTaxPercent = value;
                    PropertyHasChanged(POSchema.FIELDSALESTAXPERCENT_PROP);
                }
            }
        }

        #endregion

        #region POApproverID

        /// <summary>
        /// Gets or sets the value for <see cref="POApproverID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.POApproverID"/>.
        /// </summary>
        [DataMember]
        public String POApproverID
        {
            get { return _pOApproverID; }
            set
            {
                if (_pOApproverID != value)
                {
                    OnPropertyChanging(POSchema.FIELDPOAPPROVERID_PROP, _pOApproverID, "_pOApproverID");
                    _pOApproverID = value;
                    PropertyHasChanged(POSchema.FIELDPOAPPROVERID_PROP);
                }
            }
        }

        #endregion

        #region POBuyerID

        /// <summary>
        /// Gets or sets the value for <see cref="POBuyerID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.POBuyerID"/>.
        /// </summary>
        [DataMember]
        public String POBuyerID
        {
            get { return _pOBuyerID; }
            set
            {
                if (_pOBuyerID != value)
                {
                    OnPropertyChanging(POSchema.FIELDPOBUYERID_PROP, _pOBuyerID, "_pOBuyerID");
                    _pOBuyerID = value;
                    PropertyHasChanged(POSchema.FIELDPOBUYERID_PROP);
                }
            }
        }

        #endregion

        #region PoCreatedByID

        /// <summary>
        /// Gets or sets the value for <see cref="PoCreatedByID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.PoCreatedByID"/>.
        /// </summary>
        [DataMember]
        public String PoCreatedByID
        {
            get { return _poCreatedByID; }
            set
            {
                if (_poCreatedByID != value)
                {
                    OnPropertyChanging(POSchema.FIELDPOCREATEDBYID_PROP, _poCreatedByID, "_poCreatedByID");
                    _poCreatedByID = value;
                    PropertyHasChanged(POSchema.FIELDPOCREATEDBYID_PROP);
                }
            }
        }

        #endregion

        #region PORequestorID

        /// <summary>
        /// Gets or sets the value for <see cref="PORequestorID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.POSchema.PORequestorID"/>.
        /// </summary>
        [DataMember]
        public String PORequestorID
        {
            get { return _pORequestorID; }
            set
            {
                if (_pORequestorID != value)
                {
                    OnPropertyChanging(POSchema.FIELDPOREQUESTORID_PROP, _pORequestorID, "_pORequestorID");
                    _pORequestorID = value;
                    PropertyHasChanged(POSchema.FIELDPOREQUESTORID_PROP);
                }
            }
        }

        #endregion

        #region VendorObject

        [NonSerialized]
        [NotUndoable]
        private VENDOR _vendorObject;

        /// <summary>
        /// The VENDOR row that <see cref="Vendor"/> names, read on first use and again when the key changes.
        /// </summary>
        [Browsable(false)]
        public VENDOR VendorObject
        {
            get
            {
                if (string.IsNullOrEmpty(_vendor))
                {
                    return null;
                }
                if (_vendorObject == null || !object.Equals(_vendorObject.GetPrimaryKeyValue(), _vendor))
                {
                    _vendorObject = VENDOR.Get(_vendor);
                }
                return _vendorObject;
            }
        }

        #endregion

        #region PODetailList (child)

        private static PropertyInfo<WORMapperBusinessListBase<PODETAIL>> PODetailListProperty =
            RegisterProperty<WORMapperBusinessListBase<PODETAIL>>(new PropertyInfo<WORMapperBusinessListBase<PODETAIL>>("PODetailList"));

        [Browsable(false)]
        [ReadOnly(true)]
        public WORMapperBusinessListBase<PODETAIL> PODetailList
        {
            get
            {
                return GetRelatedChildList<PODETAIL>(PODetailListProperty);
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _pONumber;//: IntegerField;
        private String _vendor;//: StringField;
        private String _vendorPO;//: StringField;
        private DateTime? _pODate;//: AnsiDateTimeField;
        private Int32? _type;//: IntegerField;
        private Byte? _pOStatusNo;//: ByteField;
        private DateTime? _pOStatusDate;//: AnsiDateTimeField;
        private Int32? _printCount;//: IntegerField;
        private String _siteID;//: StringField;
        private String _blanketPO;//: StringField;
        private String _dateRequired;//: StringField;
        private String _address1;//: StringField;
        private String _address2;//: StringField;
        private String _address3;//: StringField;
        private String _address4;//: StringField;
        private String _shipTo1;//: StringField;
        private String _shipTo2;//: StringField;
        private String _shipTo3;//: StringField;
        private String _shipTo4;//: StringField;
        private String _billTo1;//: StringField;
        private String _billTo2;//: StringField;
        private String _billTo3;//: StringField;
        private String _billTo4;//: StringField;
        private String _phone;//: StringField;
        private String _faxPhone;//: StringField;
        private String _ediPhone;//: StringField;
        private String _eMailAddress;//: StringField;
        private String _shipping;//: StringField;
        private String _terms;//: StringField;
        private String _comments;//: StringField;
        private Decimal? _freight;//: DecimalField;
        private Decimal? _salesTaxPercent;//: DecimalField;
        private String _pOApproverID;//: StringField;
        private String _pOBuyerID;//: StringField;
        private String _poCreatedByID;//: StringField;
        private String _pORequestorID;//: StringField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _pONumber;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_pONumber";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_pONumber":
                        return _pONumber;
                    case "_vendor":
                        return _vendor;
                    case "_vendorPO":
                        return _vendorPO;
                    case "_pODate":
                        return _pODate;
                    case "_type":
                        return _type;
                    case "_pOStatusNo":
                        return _pOStatusNo;
                    case "_pOStatusDate":
                        return _pOStatusDate;
                    case "_printCount":
                        return _printCount;
                    case "_siteID":
                        return _siteID;
                    case "_blanketPO":
                        return _blanketPO;
                    case "_dateRequired":
                        return _dateRequired;
                    case "_address1":
                        return _address1;
                    case "_address2":
                        return _address2;
                    case "_address3":
                        return _address3;
                    case "_address4":
                        return _address4;
                    case "_shipTo1":
                        return _shipTo1;
                    case "_shipTo2":
                        return _shipTo2;
                    case "_shipTo3":
                        return _shipTo3;
                    case "_shipTo4":
                        return _shipTo4;
                    case "_billTo1":
                        return _billTo1;
                    case "_billTo2":
                        return _billTo2;
                    case "_billTo3":
                        return _billTo3;
                    case "_billTo4":
                        return _billTo4;
                    case "_phone":
                        return _phone;
                    case "_faxPhone":
                        return _faxPhone;
                    case "_ediPhone":
                        return _ediPhone;
                    case "_eMailAddress":
                        return _eMailAddress;
                    case "_shipping":
                        return _shipping;
                    case "_terms":
                        return _terms;
                    case "_comments":
                        return _comments;
                    case "_freight":
                        return _freight;
                    case "_salesTaxPercent":
                        return _salesTaxPercent;
                    case "_pOApproverID":
                        return _pOApproverID;
                    case "_pOBuyerID":
                        return _pOBuyerID;
                    case "_poCreatedByID":
                        return _poCreatedByID;
                    case "_pORequestorID":
                        return _pORequestorID;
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
                    case "_pONumber":
                        _pONumber = Convert.ToInt32(value);
                        break;
                    case "_vendor":
                        _vendor = (String)value;
                        break;
                    case "_vendorPO":
                        _vendorPO = (String)value;
                        break;
                    case "_pODate":
                        _pODate = (DateTime?)value;
                        break;
                    case "_type":
                        _type = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_pOStatusNo":
                        _pOStatusNo = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_pOStatusDate":
                        _pOStatusDate = (DateTime?)value;
                        break;
                    case "_printCount":
                        _printCount = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_siteID":
                        _siteID = (String)value;
                        break;
                    case "_blanketPO":
                        _blanketPO = (String)value;
                        break;
                    case "_dateRequired":
                        _dateRequired = (String)value;
                        break;
                    case "_address1":
                        _address1 = (String)value;
                        break;
                    case "_address2":
                        _address2 = (String)value;
                        break;
                    case "_address3":
                        _address3 = (String)value;
                        break;
                    case "_address4":
                        _address4 = (String)value;
                        break;
                    case "_shipTo1":
                        _shipTo1 = (String)value;
                        break;
                    case "_shipTo2":
                        _shipTo2 = (String)value;
                        break;
                    case "_shipTo3":
                        _shipTo3 = (String)value;
                        break;
                    case "_shipTo4":
                        _shipTo4 = (String)value;
                        break;
                    case "_billTo1":
                        _billTo1 = (String)value;
                        break;
                    case "_billTo2":
                        _billTo2 = (String)value;
                        break;
                    case "_billTo3":
                        _billTo3 = (String)value;
                        break;
                    case "_billTo4":
                        _billTo4 = (String)value;
                        break;
                    case "_phone":
                        _phone = (String)value;
                        break;
                    case "_faxPhone":
                        _faxPhone = (String)value;
                        break;
                    case "_ediPhone":
                        _ediPhone = (String)value;
                        break;
                    case "_eMailAddress":
                        _eMailAddress = (String)value;
                        break;
                    case "_shipping":
                        _shipping = (String)value;
                        break;
                    case "_terms":
                        _terms = (String)value;
                        break;
                    case "_comments":
                        _comments = (String)value;
                        break;
                    case "_freight":
                        _freight = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_salesTaxPercent":
                        _salesTaxPercent = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_pOApproverID":
                        _pOApproverID = (String)value;
                        break;
                    case "_pOBuyerID":
                        _pOBuyerID = (String)value;
                        break;
                    case "_poCreatedByID":
                        _poCreatedByID = (String)value;
                        break;
                    case "_pORequestorID":
                        _pORequestorID = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public PO()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="PO"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class POSchema
    {
        public const string FIELDPONUMBER_PROP = "PONumber";
        public const string FIELDVENDOR_PROP = "Vendor";
        public const string FIELDVENDORPO_PROP = "VendorPO";
        public const string FIELDPODATE_PROP = "PODate";
        public const string FIELDTYPE_PROP = "Type";
        public const string FIELDPOSTATUSNO_PROP = "POStatusNo";
        public const string FIELDPOSTATUSDATE_PROP = "POStatusDate";
        public const string FIELDPRINTCOUNT_PROP = "PrintCount";
        public const string FIELDSITEID_PROP = "SiteID";
        public const string FIELDBLANKETPO_PROP = "BlanketPO";
        public const string FIELDDATEREQUIRED_PROP = "DateRequired";
        public const string FIELDADDRESS1_PROP = "Address1";
        public const string FIELDADDRESS2_PROP = "Address2";
        public const string FIELDADDRESS3_PROP = "Address3";
        public const string FIELDADDRESS4_PROP = "Address4";
        public const string FIELDSHIPTO1_PROP = "ShipTo1";
        public const string FIELDSHIPTO2_PROP = "ShipTo2";
        public const string FIELDSHIPTO3_PROP = "ShipTo3";
        public const string FIELDSHIPTO4_PROP = "ShipTo4";
        public const string FIELDBILLTO1_PROP = "BillTo1";
        public const string FIELDBILLTO2_PROP = "BillTo2";
        public const string FIELDBILLTO3_PROP = "BillTo3";
        public const string FIELDBILLTO4_PROP = "BillTo4";
        public const string FIELDPHONE_PROP = "Phone";
        public const string FIELDFAXPHONE_PROP = "FaxPhone";
        public const string FIELDEDIPHONE_PROP = "EdiPhone";
        public const string FIELDEMAILADDRESS_PROP = "EMailAddress";
        public const string FIELDSHIPPING_PROP = "Shipping";
        public const string FIELDTERMS_PROP = "Terms";
        public const string FIELDCOMMENTS_PROP = "Comments";
        public const string FIELDFREIGHT_PROP = "Freight";
        public const string FIELDSALESTAXPERCENT_PROP = "SalesTaxPercent";
        public const string FIELDPOAPPROVERID_PROP = "POApproverID";
        public const string FIELDPOBUYERID_PROP = "POBuyerID";
        public const string FIELDPOCREATEDBYID_PROP = "PoCreatedByID";
        public const string FIELDPOREQUESTORID_PROP = "PORequestorID";
    }

    /// <summary>
    /// PO.POSTATUSNO values (a byte). Several names stand for the same status.
    /// </summary>
    public enum POStatuses : byte
    {
        Open = 0,
        Ordered = 1,
        NEW_STATUS = 1,
        Printed = 2,
        Received = 3,
        POSTAT_CLOSED = 3,
        InProcess = 4,
        OnRequest = 5,
        Requested = 5,
        PendingApproval = 6,
        POSTAT_PENDING = 6,
        Approved = 7,
        POSTAT_APPROVED = 7,
        Rejected = 8,
        Quote = 9,
        Release = 10,
        Released = 10
    }

    /// <summary>
    /// PO and PODETAIL TYPE values.
    /// </summary>
    public static class PoType
    {
        /// <summary>
        /// The description of a PO type (from POTypeList).
        /// </summary>
        public static string GetDescription(int type)
        {
            return ValviVik.PrireZa.Data.NameValueLists.POTypeList.GetDescription(type);
        }

        public enum Types
        {
            Purchase = 0,
            PURCHASE = 0,
            Stock = 0,
            Consignment = 2,
            Return = 3,
            Returns = 3,
            Rework = 4,
            Warranty = 5,
            Breach = 6,
            WorkOrder = 7,
            Request = 8,
            Authorize = 9,
            AllAuthorize = 10
        }
    }

    /// <summary>
    /// What a PO status allows.
    /// </summary>
    [Flags]
    public enum POStatusTransitionFlags
    {
        None = 0,
        CanChangePO = 0x01,
        IsApprover = 0x02
    }

    /// <summary>
    /// The flags of each PO status; <see cref="NullPOStatusTrans"/> is indexed by POSTATUSNO.
    /// </summary>
    public class POStatusTransition
    {
        private readonly POStatusTransitionFlags _flags;

        public POStatusTransition(POStatusTransitionFlags flags)
        {
            _flags = flags;
        }

        public bool IsFlagSet(POStatusTransitionFlags flag)
        {
            return (_flags & flag) == flag;
        }

        public static readonly POStatusTransition[] NullPOStatusTrans = new POStatusTransition[]
        {
            new POStatusTransition(POStatusTransitionFlags.CanChangePO),                                    // Open
            new POStatusTransition(POStatusTransitionFlags.CanChangePO),                                    // Ordered
            new POStatusTransition(POStatusTransitionFlags.CanChangePO),                                    // Printed
            new POStatusTransition(POStatusTransitionFlags.None),                                           // Received
            new POStatusTransition(POStatusTransitionFlags.CanChangePO),                                    // InProcess
            new POStatusTransition(POStatusTransitionFlags.CanChangePO),                                    // OnRequest
            new POStatusTransition(POStatusTransitionFlags.CanChangePO | POStatusTransitionFlags.IsApprover), // PendingApproval
            new POStatusTransition(POStatusTransitionFlags.CanChangePO | POStatusTransitionFlags.IsApprover), // Approved
            new POStatusTransition(POStatusTransitionFlags.CanChangePO),                                    // Rejected
            new POStatusTransition(POStatusTransitionFlags.CanChangePO),                                    // Quote
            new POStatusTransition(POStatusTransitionFlags.CanChangePO)                                     // Release
        };
    }
}
