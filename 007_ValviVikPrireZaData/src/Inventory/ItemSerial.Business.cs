using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The rest of ItemSerial: assembly and return options, the serial's item, bin and parent,
    /// and its status history.
    /// </summary>
    public partial class ItemSerial : IStatusDate
    {
        /// <summary>
        /// Stored as a byte in AssemblyStatus. Several names are kept for the same state.
        /// </summary>
        public enum AssemblyStatuses
        {
            NotStarted = 0,
            Pending = NotStarted,
            InProgress = 1,
            Incomplete = 2,
            Complete = 3,
            Completed = Complete
        }

        /// <summary>
        /// Where a returned serial goes, stored as a byte in ReturnOption. None uses the item's
        /// setting.
        /// </summary>
        public enum ReturnOptions
        {
            None = 0,
            Home = 1,
            AnyWhereInCrib = 2,
            Anywhere = 3,
            ReturnToStoredLocation = 4,
            RETURN_TO_HOME_BY_QTY = 5
        }

        #region Status setter and extra rules

        /// <summary>
        /// Rules of a higher layer added to every serial's validation rules.
        /// </summary>
        public static IAddBusinessRulesProxy AdditionalRulesProxy { get; set; }

        /// <summary>
        /// Makes the status setter of a serial (see StatusSetter).
        /// </summary>
        public static Func<ItemSerial, IItemSerialStatusSetter> StatusSetterFactory { get; set; }

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            if (AdditionalRulesProxy != null)
            {
                AdditionalRulesProxy.AddBusinessRules(ValidationRules);
            }
        }

        private IItemSerialStatusSetter _statusSetter;

        /// <summary>
        /// The object that changes this serial's status. When none was set, an existing serial
        /// gets one from StatusSetterFactory. A setter that is also an ISimpleTransaction is
        /// written, in the same transaction, after the serial is saved.
        /// </summary>
        [Browsable(false)]
        public IItemSerialStatusSetter StatusSetter
        {
            get
            {
                if (_statusSetter == null && !IsNew && StatusSetterFactory != null)
                {
                    _statusSetter = StatusSetterFactory(this);
                }
                return _statusSetter;
            }
            set
            {
                if (!object.Equals(value, _statusSetter))
                {
                    _statusSetter = value;
                    PropertyHasChanged("StatusSetter");
                }
            }
        }

        protected override void OnSaved(TransactionContext transaction)
        {
            base.OnSaved(transaction);
            SaveCustomFields(transaction);
            ISimpleTransaction setter = _statusSetter as ISimpleTransaction;
            _statusSetter = null;
            if (setter != null)
            {
                setter.Update(transaction);
            }
        }

        #endregion

        #region Status

        public bool IsStatus(GaugeStatuses status)
        {
            return _status.HasValue && _status.Value == (int)status;
        }

        public bool IsAssemblyStatus(AssemblyStatuses status)
        {
            return _assemblyStatus.GetValueOrDefault() == (byte)status;
        }

        /// <summary>
        /// The name of a status, with spaces before its inner capitals: "CheckedOut" gives
        /// "Checked Out".
        /// </summary>
        public static string GetStatusDescription(GaugeStatuses status)
        {
            string name = EnumNames.FirstName(typeof(GaugeStatuses), (long)status);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]) && char.IsLower(name[i - 1]))
                {
                    sb.Append(' ');
                }
                sb.Append(name[i] == '_' ? ' ' : name[i]);
            }
            return sb.ToString();
        }

        /// <summary>The description of this serial's own status.</summary>
        public string GetStatusDescription()
        {
            return GetStatusDescription(Status);
        }

        public static string GetStatusDescription(int? status)
        {
            return status.HasValue ? GetStatusDescription((GaugeStatuses)status.Value) : string.Empty;
        }

        [Browsable(false)]
        public string SerialStatusDescription
        {
            get { return GetStatusDescription(_status); }
        }

        /// <summary>
        /// The status before the present one, from the status history; Empty when there is none.
        /// </summary>
        public GaugeStatuses GetPreviousStatus()
        {
            foreach (SerialStatusHistory h in SerialStatusHistory.GetList("SERIALID={0}", "STATUSDATE DESC, ID DESC", _serialID))
            {
                if (h.Status != _status)
                {
                    return (GaugeStatuses)h.Status.GetValueOrDefault();
                }
            }
            return GaugeStatuses.Empty;
        }

        /// <summary>
        /// Writes a status history row with the present status, bin and the given employee and
        /// date, in the caller's transaction.
        /// </summary>
        public void RecordStatusHistory(TransactionContext context, string employeeId, DateTime statusDate)
        {
            SerialStatusHistory h = SerialStatusHistory.Create();
            h.SerialId = _serialID;
            h.Status = _status;
            h.StatusDate = statusDate;
            h.EmployeeId = employeeId;
            h.CribBin = _cribBin;
            h.SerialIdEmployee = _serialIDEmployee;
            h.StatusReasonCode = _statusReasonCode;
            h.Update(context);
        }

        /// <summary>
        /// A serial of an item with gauge settings (INVENTRYGAUGE) must have its GAUGE row: one
        /// that lacks it gets an empty one, saved at once. A serial not yet saved is left alone.
        /// </summary>
        public void CheckGaugeRecordRequired()
        {
            if (IsNew || string.IsNullOrEmpty(_serialID) || string.IsNullOrEmpty(_itemNumber))
                return;
            if (InventryGauge.Get(_itemNumber) == null)
                return;
            if (Gauge.Count("SERIALID={0}", new object[] { _serialID }) > 0)
                return;
            Gauge g = Gauge.Create();
            g.SerialId = _serialID;
            g.Save();
        }

        /// <summary>
        /// Whether the signed-in user may give this serial the status the transition leads to: a
        /// privileged transition needs the edit permission of the item's category ("Gauge:Edit
        /// Gauge", "Tool:Edit Tool"); without a security manager it is refused.
        /// </summary>
        public bool HasStatusPermission(SerialStatusTransition trans)
        {
            if (trans == null || !trans.IsPrivileged)
                return true;
            InventryGauge ig = InventryGauge;
            string category = ig != null ? ig.GetPermissionCategory() : "Gauge";
            ValviVik.PrireZa.Data.Security.ICurrentUserPermissions mgr = ValviVik.PrireZa.Data.Security.SecurityMgrProxy.SecurityMgr;
            return mgr != null && mgr.CurrentUserHasAccessTo(string.Format("{0}:Edit {0}", category));
        }

        /// <summary>
        /// Serials of these statuses count in their bin's quantity.
        /// </summary>
        public static string BinQuantityStatusFilter
        {
            get
            {
                return string.Format("(ITEMSERIAL.STATUS IS NULL OR ITEMSERIAL.STATUS NOT IN ({0},{1},{2}))",
                    (int)GaugeStatuses.CheckedOut, (int)GaugeStatuses.Scrapped, (int)GaugeStatuses.Inactive);
            }
        }

        /// <summary>
        /// A filter for the serials that count in the quantity of a bin. Callers extend it as
        /// text, so the crib bin is written into it as a quoted SQL literal (quotes doubled).
        /// </summary>
        public static string GetBinQuantityFilter(string cribBin)
        {
            return BinQuantityStatusFilter + " AND ITEMSERIAL.CRIBBIN='" + (cribBin ?? string.Empty).Replace("'", "''") + "'";
        }

        /// <summary>
        /// Whether inactive gauges may be issued (app setting AllowIssueInactiveGauge).
        /// </summary>
        public static bool AllowIssueInactiveGauge()
        {
            return string.Equals(System.Configuration.ConfigurationManager.AppSettings["AllowIssueInactiveGauge"], "true", StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Related rows

        [Browsable(false)]
        public INVENTRY Item
        {
            get { return string.IsNullOrEmpty(_itemNumber) ? null : INVENTRY.Get(_itemNumber); }
        }

        [Browsable(false)]
        public STATION Station
        {
            get { return string.IsNullOrEmpty(_cribBin) ? null : STATION.Get(_cribBin); }
        }

        [Browsable(false)]
        public Gauge Gauge
        {
            get { return string.IsNullOrEmpty(_serialID) ? null : Gauge.GetFirst("SERIALID={0}", string.Empty, _serialID); }
        }

        [Browsable(false)]
        public ItemSerial ParentSerial
        {
            get { return string.IsNullOrEmpty(_parentID) ? null : ItemSerial.Get(_parentID); }
        }

        /// <summary>
        /// The outermost assembly this serial is part of, or the serial itself.
        /// </summary>
        public ItemSerial GetTopLevelParent()
        {
            ItemSerial s = this;
            HashSet<string> seen = new HashSet<string>();
            while (!string.IsNullOrEmpty(s.ParentID) && seen.Add(s.SerialID))
            {
                ItemSerial p = s.ParentSerial;
                if (p == null) break;
                s = p;
            }
            return s;
        }

        [Browsable(false)]
        public string ItemDescription1
        {
            get { INVENTRY i = Item; return i == null ? null : i.Description1; }
        }

        [Browsable(false)]
        public string ItemDescription2
        {
            get { INVENTRY i = Item; return i == null ? null : i.Description2; }
        }

        [Browsable(false)]
        public string Description1
        {
            get { return ItemDescription1; }
        }

        [Browsable(false)]
        public string Description2
        {
            get { return ItemDescription2; }
        }

        [Browsable(false)]
        public string ItemClass
        {
            get { INVENTRY i = Item; return i == null ? null : i.ItemClass; }
        }

        [Browsable(false)]
        public Int16? ItemType
        {
            get { INVENTRY i = Item; return i == null ? null : i.ItemType; }
        }

        [Browsable(false)]
        public int CertifiedSystem
        {
            get { INVENTRY i = Item; return i == null ? 0 : i.CertifiedSystem.GetValueOrDefault(); }
        }

        public ItemTypes GetItemType()
        {
            INVENTRY i = Item;
            return i == null ? (ItemTypes)0 : i.GetItemType();
        }

        public bool IsItemType(ItemTypes itemType)
        {
            INVENTRY i = Item;
            return i != null && i.IsItemType(itemType);
        }

        #endregion

        [Browsable(false)]
        public DateTime? NextCertifyDate
        {
            get { Gauge g = Gauge; return g == null ? null : g.NextCertifyDate; }
        }

        [Browsable(false)]
        public InventryGauge InventryGauge
        {
            get { return string.IsNullOrEmpty(_itemNumber) ? null : InventryGauge.Get(_itemNumber); }
        }

        /// <summary>
        /// A serial may be moved unless its status keeps it in its bin (BinCanNotChange).
        /// </summary>
        public bool StatusAllowsTransfer(Transfers.TransferTypes transferType)
        {
            return !SerialStatusTransition.GetNullStatusTransition(_status.GetValueOrDefault())
                .IsFlagSet(SerialStatusTransitionFlags.BinCanNotChange);
        }

        #region Cribs

        /// <summary>
        /// The crib the serial is in now, from its crib bin; 0 when it is in none.
        /// </summary>
        public int GetCrib()
        {
            return STATION.CribOf(_cribBin);
        }

        /// <summary>
        /// The serial's home crib; without one, the crib it is in.
        /// </summary>
        public int GetEffectiveHomeCrib()
        {
            string strBin;
            return GetEffectiveHomeCrib(out strBin);
        }

        /// <summary>
        /// Same as GetEffectiveHomeCrib; strBin gets the serial's bin when it is in its home crib,
        /// else the empty string.
        /// </summary>
        public int GetEffectiveHomeCrib(out string strBin)
        {
            int crib = _homeCrib.GetValueOrDefault();
            if (crib == 0)
            {
                crib = GetCrib();
            }
            strBin = (crib != 0 && GetCrib() == crib) ? _cribBin : string.Empty;
            return crib;
        }

        public ReturnOptions GetHomeCribReturnOption()
        {
            return (ReturnOptions)_returnOption.GetValueOrDefault();
        }

        /// <summary>
        /// The last bin in the crib that the serial's history shows it in, or null.
        /// </summary>
        public string LocatePreviousBin(int crib)
        {
            foreach (SerialStatusHistory h in SerialStatusHistory.GetList("SERIALID={0} AND CRIBBIN IS NOT NULL", "STATUSDATE DESC, ID DESC", _serialID))
            {
                if (STATION.CribOf(h.CribBin) == crib && STATION.Exists(h.CribBin))
                {
                    return h.CribBin;
                }
            }
            return null;
        }

        #endregion

        /// <summary>
        /// A new serial of an item, in no bin yet.
        /// </summary>
        public static ItemSerial CreateFromItem(INVENTRY item, string serialId)
        {
            ItemSerial s = ItemSerial.Create();
            s.SerialID = serialId;
            s.ItemNumber = item.ItemNumber;
            s.Manufacturer = item.Manufacturer;
            s.MfrNumber = item.MfrNumber;
            return s;
        }

        /// <summary>
        /// A serial may be deleted when no check-out or open transfer refers to it.
        /// </summary>
        public static bool CanDeleteKey(TransactionContext context, string serialId)
        {
            return CHECKOUT.Count(context, "SERIALID={0}", serialId) == 0
                && Transfers.Count(context, "(SERIALID={0} OR KITSERIALID={1}) AND (TRANSFERSTATUS IS NULL OR TRANSFERSTATUS < 3)", serialId, serialId) == 0;
        }
    }
}
