/*
 * Models one stock transfer between bins, loaded from a Data.Transfers row, checked by CSLA
 * validation rules and carried out against STATION, TRANS, serial and pending-order records.
 * Create copies a row in with LoadProperty and MarkOld. PreProcessTransferRequest turns the
 * requested TransferFlags into InitiateOnly or CompleteTransfer and reports any rejection through
 * ErrorMessage. TransferItem, given a TransferManager, moves TsfQuantity out of the source bin
 * into a tracking or destination bin, then shrinks, splits or deletes the stored row. TransferNow
 * reports the Complete flag, which TransferItem sets only at its very end, and the nested
 * Assistant builds list filters and caches bin lists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.BOL.Managers.Rework;
using ValviVik.PrireZa.BOL.Managers.SerialItemManager;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.NameValueLists;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using TransferTypes = ValviVik.PrireZa.Data.Transfers.TransferTypes;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// TransferRequest class
    /// </summary>
    [Serializable()]
    public partial class TransferRequest : MappedTransactionableObject<TransferRequest>, IBatchId
    {
        #region PropertyInfo

        /// <summary>
        /// Each registration below names a managed field. The string must match the public property
        /// name, because GetProperty/SetProperty and the rules in AddBusinessRules refer to
        /// properties by these names, such as "TsfQuantity" and "CribBinFrom".
        /// </summary>
        private static PropertyInfo<TransferFlags> FlagsProperty =
            RegisterProperty<TransferFlags>(
                new PropertyInfo<TransferFlags>("Flags"));

        /// <summary>
        /// Key of the stored TRANSFERS row. Zero means nothing is stored yet, so GetTransfer
        /// returns null and TransferItem skips its row update.
        /// </summary>
        private static PropertyInfo<int> CounterProperty =
            RegisterProperty<int>(
                new PropertyInfo<int>("Counter"));

        /// <summary>
        /// Set by TransferItem to the counter of the row that should be printed after a split or an
        /// initiation, and reset to zero at the start of each run.
        /// </summary>
        private static PropertyInfo<int> CounterToAutoPrintProperty =
            RegisterProperty<int>(
                new PropertyInfo<int>("CounterToAutoPrint"));

        private static PropertyInfo<string> CribBinFromProperty =
            RegisterProperty<string>(
                new PropertyInfo<string>("CribBinFrom"));

        private static PropertyInfo<string> CribBinToProperty =
            RegisterProperty<string>(
                new PropertyInfo<string>("CribBinTo"));

        private static PropertyInfo<string> OrderingEmployeeProperty =
            RegisterProperty<string>(
                new PropertyInfo<string>("OrderingEmployee"));

        /// <summary>
        /// When not empty, replaces the employee on the TROUT/TROX and TRIN/TRIX transactions that
        /// TransferItem writes.
        /// </summary>
        private static PropertyInfo<string> OvrEmployeeProperty =
            RegisterProperty<string>(
                new PropertyInfo<string>("OvrEmployee"));

        /// <summary>
        /// Quantity requested on the stored row. TsfQuantity holds what one run moves; it may be
        /// smaller, or larger with only a warning from WarnIfOverReceiving.
        /// </summary>
        private static PropertyInfo<int> QuantityProperty =
            RegisterProperty<int>(
                new PropertyInfo<int>("Quantity"));

        private static PropertyInfo<TransferTypes> TransferTypeProperty =
            RegisterProperty<TransferTypes>(
                new PropertyInfo<TransferTypes>("TransferType"));

        private static PropertyInfo<string> SerialIdProperty =
            RegisterProperty<string>(
                new PropertyInfo<string>("SerialId"));

        private static PropertyInfo<string> KitSerialIdProperty =
            RegisterProperty<string>(
                new PropertyInfo<string>("KitSerialId"));

        private static PropertyInfo<string> ItemNumberProperty =
            RegisterProperty<string>(
                new PropertyInfo<string>("ItemNumber"));

        private static PropertyInfo<DateTime> DateOrderedProperty =
            RegisterProperty<DateTime>(
                new PropertyInfo<DateTime>("DateOrdered"));

        private static PropertyInfo<string> WhyProperty =
            RegisterProperty<string>(
                new PropertyInfo<string>("Why"));

        private static PropertyInfo<TransferStatuses> TransferStatusProperty =
            RegisterProperty<TransferStatuses>(
                new PropertyInfo<TransferStatuses>("TransferStatus"));

        private static PropertyInfo<string> TransReasonCodeProperty =
            RegisterProperty<string>(
                new PropertyInfo<string>("TransReasonCode"));

        private static PropertyInfo<int> SaveForceOrderProperty =
            RegisterProperty<int>(
                new PropertyInfo<int>("SaveForceOrder"));

        /// <summary>
        /// Quantity moved by one TransferItem run. CopyFields loads it as zero and TransferNow
        /// replaces zero with Quantity, so a loaded request moves the full amount unless a caller
        /// sets it first.
        /// </summary>
        private static PropertyInfo<int> TsfQuantityProperty =
            RegisterProperty<int>(
                new PropertyInfo<int>("TsfQuantity"));

        private static PropertyInfo<int> LotNoProperty =
            RegisterProperty<int>(
                new PropertyInfo<int>("LotNo"));

        private static PropertyInfo<int> CribFromProperty =
            RegisterProperty<int>(
                new PropertyInfo<int>("CribFrom"));

        private static PropertyInfo<int> CribToProperty =
            RegisterProperty<int>(
                new PropertyInfo<int>("CribTo"));

        /// <summary>
        /// Crib in which GenerateTrackingCribBin places the "$T" tracking bin while the transfer is
        /// under way.
        /// </summary>
        private static PropertyInfo<int> TrackingCribProperty =
            RegisterProperty<int>(
                new PropertyInfo<int>("TrackingCrib"));

        private static PropertyInfo<int> FromSiteNoProperty =
            RegisterProperty<int>(
                new PropertyInfo<int>("FromSiteNo"));

        private static PropertyInfo<int> ToSiteNoProperty =
            RegisterProperty<int>(
                new PropertyInfo<int>("ToSiteNo"));

        private static PropertyInfo<int> CINoProperty =
            RegisterProperty<int>(
                new PropertyInfo<int>("CINo"));

        private static PropertyInfo<int> SiteTransferNoProperty =
            RegisterProperty<int>(
                new PropertyInfo<int>("SiteTransferNo"));

        private static PropertyInfo<string> TrackingCribBinProperty =
            RegisterProperty<string>(
                new PropertyInfo<string>("TrackingCribBin"));

        /// <summary>
        /// When it differs from SerialId, TransferItem stores it as RelatedKey on the TRACK and
        /// TRIN/TRIX transactions, linking the new serial to the old one.
        /// </summary>
        private static PropertyInfo<string> OriginalSerialIdProperty =
            RegisterProperty<string>(
                new PropertyInfo<string>("OriginalSerialId"));

        /// <summary>
        /// Pending order tied to this transfer. SyncMyTracks rewrites its quantities or deletes it
        /// as the transfer shrinks or finishes.
        /// </summary>
        private static PropertyInfo<int> PendingOrderIDProperty =
            RegisterProperty<int>(
                new PropertyInfo<int>("PendingOrderID"));

        private static PropertyInfo<int> PODetailIDProperty =
            RegisterProperty<int>(
                new PropertyInfo<int>("PODetailID"));

        private static PropertyInfo<int> TransferBatchIdProperty =
            RegisterProperty<int>(
                new PropertyInfo<int>("TransferBatchId"));

        private static PropertyInfo<int> SiteTransferBatchIdProperty =
            RegisterProperty<int>(
                new PropertyInfo<int>("SiteTransferBatchId"));

        /// <summary>
        /// Failure text from PreProcessTransferRequest or TransferItem. The TransferErrorMessage
        /// rule turns any non-empty value into a broken rule on TransferStatusDescription.
        /// </summary>
        private static PropertyInfo<string> ErrorMessageProperty =
            RegisterProperty<string>(
                new PropertyInfo<string>("ErrorMessage"));

        /// <summary>
        /// Home crib to write to the serial record. Zero means leave it alone, because
        /// UpdateHomeCrib skips zero.
        /// </summary>
        private static PropertyInfo<int> NewHomeCribProperty =
            RegisterProperty<int>(
                new PropertyInfo<int>("NewHomeCrib"));

        private static PropertyInfo<IssueManager.UsageType> UsageTypeProperty =
            RegisterProperty<IssueManager.UsageType>(
                new PropertyInfo<IssueManager.UsageType>("UsageType"));

        private static PropertyInfo<string> UsageCribBinProperty =
            RegisterProperty<string>(
                new PropertyInfo<string>("UsageCribBin"));

        private static PropertyInfo<string> UsageItemNumberProperty =
            RegisterProperty<string>(
                new PropertyInfo<string>("UsageItemNumber"));

        private static PropertyInfo<decimal> UnitCostProperty =
            RegisterProperty<decimal>(
                new PropertyInfo<decimal>("UnitCost"));

        private static PropertyInfo<string> OriginalItemNumberProperty =
            RegisterProperty<string>(
                new PropertyInfo<string>("OriginalItemNumber"));

        private static PropertyInfo<string> Description1Property =
            RegisterProperty<string>(
                new PropertyInfo<string>("Description1"));

        private static PropertyInfo<string> Description2Property =
            RegisterProperty<string>(
                new PropertyInfo<string>("Description2"));

        /// <summary>
        /// Nullable so that UpdateAvailableQuantity can tell an unknown source quantity (null) from
        /// an empty bin (zero) and read STATION only when it is unknown or the source changed.
        /// </summary>
        private static PropertyInfo<int?> BinQuantityProperty =
            RegisterProperty<int?>(
                new PropertyInfo<int?>("BinQuantity"));

        private static PropertyInfo<bool> TrackLotNumberProperty =
            RegisterProperty<bool>(
                new PropertyInfo<bool>("TrackLotNumber"));

        private static PropertyInfo<bool> SerializedProperty =
            RegisterProperty<bool>(
                new PropertyInfo<bool>("Serialized"));

        private static PropertyInfo<ItemTypes> ItemTypeProperty =
            RegisterProperty<ItemTypes>(
                new PropertyInfo<ItemTypes>("ItemType"));

        private static PropertyInfo<DateTime?> DateInitiatedProperty =
            RegisterProperty<DateTime?>(
                new PropertyInfo<DateTime?>("DateInitiated"));

        #endregion

        #region DependencyPropertyInfo

        /// <summary>
        /// Related records are resolved from the key each getter passes: the item by ItemNumber,
        /// the PO detail by PODetailID, the destination crib by CribTo and the serial by SerialId.
        /// </summary>
        private static DependencyPropertyInfo<INVENTRY, string> INVENTRYObjectProperty =
            RegisterProperty<INVENTRY>(new DependencyPropertyInfo<INVENTRY, string>("InventoryObject"))
            as DependencyPropertyInfo<INVENTRY, string>;

        private static DependencyPropertyInfo<PODETAIL, int> PODETAILObjectProperty =
            RegisterProperty<PODETAIL>(new DependencyPropertyInfo<PODETAIL, int>("PODetailObject"))
            as DependencyPropertyInfo<PODETAIL, int>;

        private static DependencyPropertyInfo<Crib, int> CribObjectProperty =
            RegisterProperty<Crib>(new DependencyPropertyInfo<Crib, int>("CribObject"))
            as DependencyPropertyInfo<Crib, int>;

        private static DependencyPropertyInfo<ItemSerial, string> ItemSerialObjectProperty =
            RegisterProperty<ItemSerial>(new DependencyPropertyInfo<ItemSerial, string>("ItemSerialObject"))
            as DependencyPropertyInfo<ItemSerial, string>;


        #endregion

        #region Properties

        public TransferFlags Flags
        {
            get { return GetProperty(FlagsProperty); }
            // Only a real change re-runs CheckScrapReasonCode. ScrapReasonCodeRequired depends on
            // the ScrapOut bit, so a default reason code may now be needed.
            set
            {
                if (value != Flags)
                {
                    SetProperty(FlagsProperty, value);
                    CheckScrapReasonCode();
                }
            }
        }

        public int Counter
        {
            get { return GetProperty(CounterProperty); }
            set { SetProperty(CounterProperty, value); }
        }

        public int CounterToAutoPrint
        {
            get { return GetProperty(CounterToAutoPrintProperty); }
            set { SetProperty(CounterToAutoPrintProperty, value); }
        }

        public string CribBinFrom
        {
            get { return GetProperty(CribBinFromProperty); }
            set { SetProperty(CribBinFromProperty, value); }
        }

        public string CribBinTo
        {
            get { return GetProperty(CribBinToProperty); }
            set { SetProperty(CribBinToProperty, value); }
        }

        public string OrderingEmployee
        {
            get { return GetProperty(OrderingEmployeeProperty); }
            set { SetProperty(OrderingEmployeeProperty, value); }
        }

        public string OvrEmployee
        {
            get { return GetProperty(OvrEmployeeProperty); }
            set { SetProperty(OvrEmployeeProperty, value); }
        }

        public int Quantity
        {
            get { return GetProperty(QuantityProperty); }
            set { SetProperty(QuantityProperty, value); }
        }

        public TransferTypes TransferType
        {
            get { return GetProperty(TransferTypeProperty); }
            // As with Flags, switching to DoDisassemblyTransfer can make a reason code required,
            // so the default is filled in on change.
            set
            {
                if (value != TransferType)
                {
                    SetProperty(TransferTypeProperty, value);
                    CheckScrapReasonCode();
                }
            }
        }

        public string SerialId
        {
            get { return GetProperty(SerialIdProperty); }
            set { SetProperty(SerialIdProperty, value); }
        }

        public string KitSerialId
        {
            get { return GetProperty(KitSerialIdProperty); }
            set { SetProperty(KitSerialIdProperty, value); }
        }

        public string ItemNumber
        {
            get { return GetProperty(ItemNumberProperty); }
            set { SetProperty(ItemNumberProperty, value); }
        }

        public DateTime DateOrdered
        {
            get { return GetProperty(DateOrderedProperty); }
            set { SetProperty(DateOrderedProperty, value); }
        }

        public string Why
        {
            get { return GetProperty(WhyProperty); }
            set { SetProperty(WhyProperty, value); }
        }

        public TransferStatuses TransferStatus
        {
            get { return GetProperty(TransferStatusProperty); }
            set { SetProperty(TransferStatusProperty, value); }
        }

        public string TransReasonCode
        {
            get { return GetProperty(TransReasonCodeProperty); }
            set { SetProperty(TransReasonCodeProperty, value); }
        }

        public int SaveForceOrder
        {
            get { return GetProperty(SaveForceOrderProperty); }
            set { SetProperty(SaveForceOrderProperty, value); }
        }

        public int TsfQuantity
        {
            get { return GetProperty(TsfQuantityProperty); }
            set { SetProperty(TsfQuantityProperty, value); }
        }

        public int LotNo
        {
            get { return GetProperty(LotNoProperty); }
            set { SetProperty(LotNoProperty, value); }
        }

        public int CribFrom
        {
            get { return GetProperty(CribFromProperty); }
            set { SetProperty(CribFromProperty, value); }
        }

        public int CribTo
        {
            get { return GetProperty(CribToProperty); }
            set { SetProperty(CribToProperty, value); }
        }

        public int TrackingCrib
        {
            get { return GetProperty(TrackingCribProperty); }
            set { SetProperty(TrackingCribProperty, value); }
        }

        public int FromSiteNo
        {
            get { return GetProperty(FromSiteNoProperty); }
            set { SetProperty(FromSiteNoProperty, value); }
        }

        public int ToSiteNo
        {
            get { return GetProperty(ToSiteNoProperty); }
            set { SetProperty(ToSiteNoProperty, value); }
        }

        public int CINo
        {
            get { return GetProperty(CINoProperty); }
            set { SetProperty(CINoProperty, value); }
        }

        public int SiteTransferNo
        {
            get { return GetProperty(SiteTransferNoProperty); }
            set { SetProperty(SiteTransferNoProperty, value); }
        }

        public string TrackingCribBin
        {
            get { return GetProperty(TrackingCribBinProperty); }
            set { SetProperty(TrackingCribBinProperty, value); }
        }

        public string OriginalSerialId
        {
            get { return GetProperty(OriginalSerialIdProperty); }
            set { SetProperty(OriginalSerialIdProperty, value); }
        }

        public int PendingOrderID
        {
            get { return GetProperty(PendingOrderIDProperty); }
            set { SetProperty(PendingOrderIDProperty, value); }
        }

        public int PODetailID
        {
            get { return GetProperty(PODetailIDProperty); }
            set { SetProperty(PODetailIDProperty, value); }
        }

        public int TransferBatchId
        {
            get { return GetProperty(TransferBatchIdProperty); }
            set { SetProperty(TransferBatchIdProperty, value); }
        }

        public int SiteTransferBatchId
        {
            get { return GetProperty(SiteTransferBatchIdProperty); }
            set { SetProperty(SiteTransferBatchIdProperty, value); }
        }

        public string ErrorMessage
        {
            get { return GetProperty(ErrorMessageProperty); }
            set { SetProperty(ErrorMessageProperty, value); }
        }

        public int NewHomeCrib
        {
            get { return GetProperty(NewHomeCribProperty); }
            set { SetProperty(NewHomeCribProperty, value); }
        }

        public IssueManager.UsageType UsageType
        {
            get { return GetProperty(UsageTypeProperty); }
            set { SetProperty(UsageTypeProperty, value); }
        }

        public string UsageCribBin
        {
            get { return GetProperty(UsageCribBinProperty); }
            set { SetProperty(UsageCribBinProperty, value); }
        }

        public string UsageItemNumber
        {
            get { return GetProperty(UsageItemNumberProperty); }
            set { SetProperty(UsageItemNumberProperty, value); }
        }

        public decimal UnitCost
        {
            get { return GetProperty(UnitCostProperty); }
            set { SetProperty(UnitCostProperty, value); }
        }

        public string OriginalItemNumber
        {
            get { return GetProperty(OriginalItemNumberProperty); }
            set { SetProperty(OriginalItemNumberProperty, value); }
        }

        public string Description1
        {
            get { return GetProperty(Description1Property); }
            private set { SetProperty(Description1Property, value); }
        }

        public string Description2
        {
            get { return GetProperty(Description2Property); }
            private set { SetProperty(Description2Property, value); }
        }

        /// <summary>
        /// The quantity available in the transfer source bin
        /// </summary>
        public int? BinQuantity
        {
            // For disassembly types, and for transfers already InProgress or in Restock,
            // TransferItem does not draw from the source bin, so the available amount is fixed to
            // Quantity. Example: Restock, Quantity 5, stored BinQuantity 2 gives 5.
            get
            {
                // BinQuantity is equal to the Quantity for certain transfer types
                if (IsFixedAvailableQuantity())
                    return Quantity;
                return GetProperty(BinQuantityProperty);
            }
            set { SetProperty(BinQuantityProperty, value); }
        }

        public bool TrackLotNumber
        {
            get { return GetProperty(TrackLotNumberProperty); }
            set { SetProperty(TrackLotNumberProperty, value); }
        }

        public bool Serialized
        {
            get { return GetProperty(SerializedProperty); }
            set { SetProperty(SerializedProperty, value); }
        }

        public ItemTypes ItemType
        {
            get { return GetProperty(ItemTypeProperty); }
            set { SetProperty(ItemTypeProperty, value); }
        }

        public DateTime? DateInitiated
        {
            get { return GetProperty(DateInitiatedProperty); }
            set { SetProperty(DateInitiatedProperty, value); }
        }

        #endregion

        #region Derived Properties

        /// <summary>
        /// True only for objects made by CreateRefreshedRecord. TransferErrorMessage then reports
        /// ErrorMessage as Information rather than at its default severity.
        /// </summary>
        public bool Refreshed { get; private set; }

        /// <summary>
        /// Associates the item record for the item number with the transfer
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public INVENTRY InventoryObject
        {
            get { return GetDependencyProperty<INVENTRY, string>(INVENTRYObjectProperty, ItemNumber); }
        }

        public INVENTRY GetInventry()
        {
            return InventoryObject;
        }

        /// <summary>
        /// Associates a POdetail record with the transfer
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public PODETAIL PODetailObject
        {
            // Null when no PO detail is linked, which also makes ReceivedDate and ToInspectionDate
            // null; PreProcessTransferRequest compares those two.
            get { return GetDependencyProperty<PODETAIL, int>(PODETAILObjectProperty, PODetailID); }
        }

        [System.ComponentModel.Browsable(false)]
        public DateTime? ReceivedDate
        {
            get
            {
                if (PODetailObject != null)
                    return PODetailObject.Received;
                return null;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public DateTime? ToInspectionDate
        {
            get
            {
                if (PODetailObject != null)
                    return PODetailObject.ToInspectionDate;
                return null;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Crib CribObject
        {
            // Keyed by CribTo, so TrackSpaceOption describes the destination crib. CribTo stays
            // zero until it is loaded or SetHomeCrib derives it from CribBinTo.
            get { return GetDependencyProperty<Crib, int>(CribObjectProperty, CribTo); }
        }

        [System.ComponentModel.Browsable(false)]
        public byte? TrackSpaceOption
        {
            get
            {
                if (CribObject != null)
                    return CribObject.TrackSpaceOption;
                return null;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public ItemSerial ItemSerialObject
        {
            // Keyed by SerialId. CanDelete, SetHomeCrib, UpdateHomeCrib, TransferItem and
            // SerialIDStatusAllowsTransfer all read the serial through it.
            get { return GetDependencyProperty<ItemSerial, string>(ItemSerialObjectProperty, SerialId); }
        }

        #endregion

        #region Create Object

        /// <summary>
        /// Private, so instances come only from the DataPortal factory methods below.
        /// </summary>
        private TransferRequest()
        {
        }

        public static TransferRequest Create()
        {
            // Goes through DataPortal_Create, which stamps DateOrdered with the current time; all
            // other fields keep their type defaults.
            return DataPortal.Create<TransferRequest>();
        }

        protected override void DataPortal_Create()
        {
            base.DataPortal_Create();

            DateOrdered = DateTimeHelper.CurrentTime;
        }

        #endregion

        #region Transfer Status

        public string TransferStatusDescription
        {
            get
            {
                TransferStatuses ts = TransferStatus;

                // Looks the description up by position, using the status's integer value as the
                // index, so the list order must match the TransferStatuses values.
                return TransferStatusList.GetList()[(int)ts].Value;
            }
        }

        public bool IsFlagSet(TransferFlags flags)
        {
            // True when any bit of the mask is set, not only when all are: IsFlagSet(InitiateOnly
            // | Track) is true with either bit alone.
            return (Flags & flags) != 0;
        }

        [System.ComponentModel.Browsable(false)]
        public bool CanChangeSerialID
        {
            // Serial and quantity can be edited only while the transfer is Open, before anything
            // has left the source.
            get { return TransferStatus == TransferStatuses.Open; }
        }

        public bool CanChangeQuantity
        {
            get { return TransferStatus == TransferStatuses.Open; }
        }

        public bool CanChangeRestockQuantity
        {
            // Only an in-progress transfer has stock in transit whose restock quantity can still
            // be adjusted.
            get { return TransferStatus == TransferStatuses.TransferInProgress; }
        }

        public bool IsFixedAvailableQuantity()
        {
            // Covers the three disassembly types plus the InProgress and Restock states; the
            // BinQuantity getter and UpdateAvailableQuantity depend on this test.
            return IsComponentDisassemblyTransfer() ||
                   TransferStatus == TransferStatuses.TransferInProgress || TransferStatus == TransferStatuses.Restock;
        }

        [System.ComponentModel.Browsable(false)]
        public bool CanChangeCribBinFrom
        {
            get
            {
                // The source is editable only while Open, and never for component disassembly or
                // for an assembly completion that has no source crib (CribFrom zero).
                return TransferStatus == TransferStatuses.Open && !(
                    (TransferType == TransferTypes.AssemblyCompletion && CribFrom == 0) ||
                    TransferType == TransferTypes.ComponentDisassembly
                    );
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool CanChangeCribBinTo
        {
            get
            {
                // An assembly completion with a source bin is locked. Any other transfer is locked
                // only when EffectiveAltReceiveOption is Off, which also happens for users without
                // access to the destination crib.
                bool result = true;

                // Final assembly types are receive only, user can't change destination (consider cribbing)
                if ((TransferType == TransferTypes.AssemblyCompletion) && !string.IsNullOrEmpty(CribBinFrom))
                    result = false;
                else if (EffectiveAltReceiveOption == AltReceiveOption.Off)
                    result = false;

                return result;
            }
        }

        /// <summary>
        /// Returns false with a message for the user, or true with an empty message. Status checks
        /// are skipped when the tracking bin is gone or empty, or when a tracking transfer's serial
        /// already sits at its destination; the site permission check still runs.
        /// </summary>
        public bool CanDelete(out string message)
        {
            // On the server inside a "WH" transaction, deletion is allowed without any checks.
            // TransferStatusValid uses the same test so that nested site transfers can run.
            if (ApplicationContext.LogicalExecutionLocation == ApplicationContext.LogicalExecutionLocations.Server &&
                TransactionContext.IsTransactionInProgress("WH"))
            {
                message = string.Empty;
                return true;
            }

            // Cleared when the tracking side is already settled, so that the in-progress and
            // tracking-transfer checks below are skipped.
            bool checkStatus = true;

            // Any active tracking bin can not be deleted
            if (!string.IsNullOrEmpty(TrackingCribBin))
            {
                STATION stTracking = STATION.Get(TrackingCribBin);
                // A missing or empty tracking bin holds nothing to lose. A bin that still holds
                // stock blocks deletion while the transfer is InProgress.
                if (stTracking == null || stTracking.IsEmpty(true))
                {
                    checkStatus = false;
                }
                else if (TransferStatus == TransferStatuses.TransferInProgress)
                {
                    message = string.Format(Resources.IDS_MSG_TRANSFERINPROGRESSWITHTRACKINGBIN, TrackingCribBin);
                    return false;
                }
            }

            if (checkStatus && TransferType == TransferTypes.TrackingTransfer && !string.IsNullOrEmpty(SerialId))
            {
                ItemSerial itemSerial = ItemSerialObject;
                // Skip the status checks when the serial record no longer exists, or when it sits
                // in CribBinTo, or in a non-tracking bin of the destination crib, with a status
                // that allows a bin.
                if (itemSerial == null ||
                    (string.Equals(itemSerial.CribBin, CribBinTo) &&
                     SerialStatusTransition.StatusAllowsCribBin((GaugeStatuses?)itemSerial.Status ?? GaugeStatuses.Empty)) ||
                    (!string.IsNullOrEmpty(itemSerial.CribBin) &&
                     SerialStatusTransition.StatusAllowsCribBin((GaugeStatuses?)itemSerial.Status ?? GaugeStatuses.Empty) &&
                     itemSerial.Station != null && !itemSerial.Station.IsBinType(STATION.BinTypes.TrackingCribBin) &&
                     itemSerial.Station.Crib == CribTo))
                {
                    checkStatus = false;
                }
            }

            if (checkStatus)
            {
                // Transfers that have already left the source (InProgress) or are in Restock
                // cannot be deleted.
                if (TransferStatus == TransferStatuses.TransferInProgress ||
                    TransferStatus == TransferStatuses.Restock)
                {
                    message = Resources.IDS_MSG_TRANSFERINPROGRESS;
                    return false;
                }

                if (TransferType == TransferTypes.TrackingTransfer)
                {
                    // A tracking transfer may be deleted only when its tracking crib is the source
                    // bin's crib and it carries no serial.
                    int crib = STATION.CribOf(CribBinFrom);
                    if (TrackingCrib != crib || !string.IsNullOrEmpty(SerialId))
                    {
                        message = Resources.IDS_MAYNOTDELETETRACKINGTRANSFER;
                        return false;
                    }

                    PODETAIL POD = PODetailObject;
                    // A linked PO detail must still match the transfer quantity. Example: PO
                    // quantity 10 with transfer quantity 6 refuses the deletion.
                    if (POD != null && POD.Quantity.GetValueOrDefault(0) != Quantity)
                    {
                        message = Resources.IDS_MAYNOTDELETETRACKINGTRANSFER;
                        return false;
                    }
                }
            }


            #region Site Management Checks

            // Check permissions to delete an intersite transfer
            if (ContextHelper.ApplicationRole != ContextHelper.ApplicationRoleType.CMServer)
            {
                // The user needs "Transfers:Complete Transfers" on at least one side. For an
                // intersite transfer a side counts only when its site is the current site, so at
                // the receiving site only CribTo is checked. The CMServer role skips this check.
                bool toSiteOK =
                    (!IsIntersiteTransfer() || ToSiteNo == SiteProfile.GetCurrentSiteNo())
                        ? SecurityManager.Global.CurrentUserHasAccessTo("Transfers:Complete Transfers", CribTo)
                        : false;

                bool fromSiteOK =
                    (!IsIntersiteTransfer() || FromSiteNo == SiteProfile.GetCurrentSiteNo())
                        ? SecurityManager.Global.CurrentUserHasAccessTo("Transfers:Complete Transfers", CribFrom) : false;

                if (!fromSiteOK && !toSiteOK)
                {
                    message = String.Format(Resources.IDS_MSG_NOPERMISSIONTODELETETRANSFER, Counter);
                    return false;
                }
            }


            #endregion

            message = string.Empty;
            return true;
        }

        public bool CanDelete()
        {
            string message;
            return CanDelete(out message);
        }

        /// <summary>
        /// Only in-progress transfers can be reset, and tracking transfers never can.
        /// </summary>
        public bool CanReset()
        {
            return TransferStatus == TransferStatuses.TransferInProgress &&
                   !(TransferType == TransferTypes.TrackingTransfer);
        }

        #endregion

        #region Checkers

        /// <summary>
        /// Runs from the Flags and TransferType setters. Only on the server, it fills an empty
        /// reason code with the ReasonCode_SCRAP_Def default when one is required; elsewhere the
        /// ScrapReasonCodeRequired rule reports the missing code.
        /// </summary>
        protected void CheckScrapReasonCode()
        {
            if (ScrapReasonCodeRequired() &&
                string.IsNullOrEmpty(TransReasonCode) &&
                ApplicationContext.LogicalExecutionLocation == ApplicationContext.LogicalExecutionLocations.Server)
            {
                TransReasonCode = GlobalSettingsCache.Get("Options", "ReasonCode_SCRAP_Def", string.Empty);
            }
        }


        #endregion

        #region Misc

        /// <summary>
        /// A reason is required when scrapping, through the DoDisassemblyTransfer type or the
        /// ScrapOut flag, and only while the ReasonCode_SCRPR option is on. The static rule of the
        /// same name calls this method.
        /// </summary>
        protected bool ScrapReasonCodeRequired()
        {
            return ((TransferType == TransferTypes.DoDisassemblyTransfer) || IsFlagSet(TransferFlags.ScrapOut)) &&
                   GlobalSettingsCache.Get("Options", "ReasonCode_SCRPR", false);
        }

        /// <summary>
        /// Resource text for event logging of the listed stocking, surplus and manual types; any
        /// other type yields an empty string.
        /// </summary>
        public string GetEventLogKey()
        {
            switch (TransferType)
            {
                case TransferTypes.OfflineUsage:
                    return Resources.IDS_CRIBSTOCKFROMCRIB;
                case TransferTypes.CribStocking:
                    return Resources.IDS_ITEMSTOCKFROMCRIB;
                case TransferTypes.LocalSurplus:
                    return Resources.IDS_LOCALSURPLUS;
                case TransferTypes.LocalExcess:
                    return Resources.IDS_LOCALEXCESS;
                case TransferTypes.OffsiteSurplus:
                    return Resources.IDS_OFFSITESURPLUS;
                case TransferTypes.SatelliteStocking:
                    return Resources.IDS_SATELLITESTOCKING;
                case TransferTypes.ManualTransfer:
                    return Resources.IDS_MANUALTRANSFER;
                default:
                    return string.Empty;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public AltReceiveOption EffectiveAltReceiveOption
        {
            // Starts from the global option. When that is Off, an empty CribBinTo or the
            // AltDestination flag still gives Area. Any non-Off result drops to Off when the user
            // lacks "Transfers:Complete Transfers" on CribTo. Example: global Off, empty
            // CribBinTo, user with access gives Area.
            get
            {
                AltReceiveOption option = Assistant.AltBinReceiveOption;
                if (option == AltReceiveOption.Off)
                {
                    if (string.IsNullOrEmpty(CribBinTo) || IsFlagSet(TransferFlags.AltDestination))
                        option = AltReceiveOption.Area;
                }

                if (option != AltReceiveOption.Off &&
                    !SecurityManager.Global.CurrentUserHasAccessTo("Transfers:Complete Transfers", CribTo))
                    option = AltReceiveOption.Off;

                return option;
            }
        }


        #region Assistant Class

        /// <summary>
        /// Declared without explicit values, so the stored integers are AllCribs 0, Area 1 and Off
        /// 2; AltBinReceiveOption casts the setting to these.
        /// </summary>
        public enum AltReceiveOption { AllCribs, Area, Off }

        /// <summary>
        /// Builds filters for transfer and bin lists. It holds its own options and the last bin
        /// lists with the filters that produced them, so reusing one instance avoids querying again
        /// when nothing has changed.
        /// </summary>
        public class Assistant
        {
            #region Fields

            /// <summary>
            /// When false, the transfer list and the destination bin list are limited to the
            /// current crib's area.
            /// </summary>
            bool _allCribs = false;

            /// <summary>
            /// When true, GetTranferListFilter keeps only assembly and disassembly transfer types.
            /// </summary>
            bool _assemblyTransfers = false;

            /// <summary>
            /// The filter that produced _CribBinFromList. GetCribBinFromList compares a freshly
            /// built filter with it to decide whether to query again.
            /// </summary>
            private SQLFilterBuilder _cribBinFromFilter;

            private IList<STATION> _CribBinFromList;

            /// <summary>
            /// Same pairing for the destination list: the filter that produced _CribBinToList.
            /// </summary>
            private SQLFilterBuilder _cribBinToFilter;

            private IList<STATION> _CribBinToList;

            #endregion

            #region Properties

            public static AltReceiveOption AltBinReceiveOption
            {
                get
                {
                    // Reads the stored integer and defaults to AllCribs when the setting is
                    // absent. A value outside the enum, such as 7, maps to Off.
                    int typeNum = GlobalSettingsCache.Get("Purchasing", "ReceiveToAltLocationOption", (int)AltReceiveOption.AllCribs);
                    if (!Enum.IsDefined(typeof (AltReceiveOption), typeNum))
                        return AltReceiveOption.Off;
                    else
                        return (AltReceiveOption) typeNum;
                }
            }

            public bool AllCribs
            {
                get { return _allCribs; }

                set { _allCribs = value; }
            }

            public bool AssemblyTransfers
            {
                get { return _assemblyTransfers; }

                set { _assemblyTransfers = value; }
            }

            #endregion

            #region GetTransferList

            public SQLFilterBuilder GetTranferListFilter()
            {
                SQLFilterBuilder sb = new SQLFilterBuilder();

                // Without AllCribs, a transfer is shown when its source crib or its destination
                // crib lies in the current crib's area. The two area filters are ORed inside one
                // parenthesised group so that later AND terms apply to both.
                if (!_allCribs)
                {
                    SQLFilterBuilder sbCribTo = Crib.GetAreaCribListFilter(Crib.CurrentCribNo, "CRIBTO", false);
                    SQLFilterBuilder sbCribFrom = Crib.GetAreaCribListFilter(Crib.CurrentCribNo, "CRIBFROM", false);

                    sb.Append("((");
                    sb.Append(sbCribFrom);
                    sb.Append(") OR (");
                    sb.Append(sbCribTo);
                    sb.Append("))");
                }

                if (_assemblyTransfers)
                {
                    // Limits the list to assembly completion and the disassembly types, ANDed
                    // after any area filter.
                    sb.AppendWhereSQL("AND", "(TransferType IN ({0}, {1}, {2}, {3}, {4}, {5}))",
                                      (int)TransferTypes.AssemblyCompletion, (int)TransferTypes.ComponentDisassembly,
                                      (int)TransferTypes.DoDisassemblyTransfer, (int)TransferTypes.DisassemblyCompletion,
                                      (int)TransferTypes.AssemblyCompletion, (int)TransferTypes.ComponentDisassembly);
                }

                return sb;
            }

            public TransferRequestList GetTransferList()
            {
                SQLFilterBuilder sb = GetTranferListFilter();

                // The builder supplies both the filter text and its parameters, and results are
                // ordered by COUNTER.
                TransferRequestList trl = TransferRequestList.GetList(sb.GetFilterString(), "COUNTER", sb.Parameters);
                return trl;
            }

            #endregion GetTransferList - Additional

            #region GetRestockTransferList

            /// <summary>
            /// Lists in-progress transfers whose destination lies in the current crib's area and
            /// whose destination crib has TRACKSPACEOPTION equal to 1.
            /// </summary>
            public TransferRequestList GetRestockTransferList(bool onlyInspected)
            {
                SQLFilterBuilder sb = new SQLFilterBuilder();

                sb.AppendFormat(Crib.CurrentCrib.GetAreaFilter("CRIBTO"));
                sb.AppendWhereSQL("AND", "EXISTS (SELECT * FROM CRIB WHERE TRANSFERS.CRIBTO=CRIB.CRIB AND TRACKSPACEOPTION = 1)");
                sb.AppendWhereSQL("AND", "TransferStatus = {0}", (int)TransferStatuses.TransferInProgress);

                if (onlyInspected)
                {
                    // With onlyInspected, keeps only transfers whose PO detail has been received
                    // and is marked as requiring inspection.
                    sb.AppendWhereSQL("AND", "EXISTS (SELECT * FROM PODETAIL WHERE TRANSFERS.PODETAILID = PODETAIL.ID AND PODETAIL.RECEIVED IS NOT NULL AND PODETAIL.REQUIRESINSPECTION=1)");
                }

                TransferRequestList trl = TransferRequestList.GetList(sb.GetFilterString(), "COUNTER", sb.Parameters);
                return trl;
            } // GetRestockTransferList

            #endregion GetRestockTransferList - Additional

            #region GetCribBinFromList & Filter

            /// <summary>
            /// Queries STATION only when no list is cached or when the new filter does not equal
            /// the cached one; otherwise the same list instance is returned.
            /// </summary>
            public IList<STATION> GetCribBinFromList(TransferRequest tr)
            {
                SQLFilterBuilder sb = GetCribBinFromFilter(tr);

                if (_CribBinFromList == null || !sb.Equals(_cribBinFromFilter))
                {
                    _CribBinFromList = STATION.GetList(sb.GetFilterString(), "CRIBBIN", sb.Parameters);
                    _cribBinFromFilter = sb;
                }
                return _CribBinFromList;
            }

            public SQLFilterBuilder GetCribBinFromFilter(TransferRequest tr)
            {
                SQLFilterBuilder sb = new SQLFilterBuilder();

                // For Open transfers, candidates are bins of the item that hold stock, are not of
                // BinType 1, and lie in cribs where the user has either transfer right.
                if (tr.TransferStatus == TransferStatuses.Open)
                {
                    sb.AppendFormat("Item={0} AND QUANTITY>0", tr.ItemNumber);
                    sb.AppendWhereSQL("AND", " (BinType IS NULL OR BinType <> 1) ");

                    SecurityManager.Global.AppendCribAccessFilterEx(sb, "CRIB", 
                        new [] { "Transfers:Transfer Items", "Transfers:Complete Transfers" });
                }

                // The current source bin is ORed in, so it stays selectable even without stock,
                // without access, or when the transfer is no longer Open.
                if (!string.IsNullOrEmpty(tr.CribBinFrom))
                {
                    sb.AppendWhereSQL("OR", "CRIBBIN={0}", tr.CribBinFrom);
                }

                return sb;
            }

            #endregion GetCribBinFromList & Filter

            #region GetCribBinToList & Filter

            public IList<STATION> GetCribBinToList(TransferRequest tr)
            {
                SQLFilterBuilder sb = GetCribBinToFilter(tr);

                if (_CribBinToList == null || !sb.Equals(_cribBinToFilter))
                {
                    _CribBinToList = STATION.GetList(sb.GetFilterString(), "CRIBBIN", sb.Parameters);
                    _cribBinToFilter = sb;
                }
                return _CribBinToList;
            }

            /// <summary>
            /// The global AltBinReceiveOption decides whether alternative bins are offered at all.
            /// The request's effective option only decides whether the list is limited to an area.
            /// </summary>
            public SQLFilterBuilder GetCribBinToFilter(TransferRequest tr)
            {
                string _item = string.Empty;
                SQLFilterBuilder sb = new SQLFilterBuilder();

                AltReceiveOption optProp = tr.EffectiveAltReceiveOption;

                if (AltBinReceiveOption != AltReceiveOption.Off)
                {
                    // For inter-item transfers the candidates hold the item of the current
                    // destination bin, not ItemNumber.
                    if (tr.IsInterItemTransfer())
                    {
                        if (!string.IsNullOrEmpty(tr.CribBinTo))
                            _item = STATION.GetField<string>("Item", tr.CribBinTo);
                    }
                    else
                    {
                        _item = tr.ItemNumber;
                    }

                    sb.AppendFormat("Item={0}", _item);
                    sb.AppendWhereSQL("AND", " (BinType IS NULL OR BinType <> 1) ");

                    SecurityManager.Global.AppendCribAccessFilterEx(sb, "CRIB",
                        new[] { "Transfers:Transfer Items", "Transfers:Complete Transfers" });
                    
                    // The area limit applies unless AllCribs is set and the effective option is
                    // something other than Area. A CribTo with no cached crib adds no area filter.
                    if (!AllCribs || optProp == AltReceiveOption.Area)
                    {
                        Crib _crib = Crib.GetCachedCrib(tr.CribTo);
                        if (_crib != null)
                            _crib.AppendAreaFilter(sb);
                    }
                }

                // The current destination bin is ORed in so it stays in the list whatever the
                // filters above exclude.
                if (!string.IsNullOrEmpty(tr.CribBinTo))
                {
                    sb.AppendWhereSQL("OR", "CRIBBIN={0}", tr.CribBinTo);
                }

                return sb;
            }

            #endregion GetCribBinInfo

        } // Assistant

        #endregion

        #endregion

        #region Create

        /// <summary>
        /// Flags go through the setter before any field is copied, so CheckScrapReasonCode sees the
        /// default type. CopyFields then loads the values without setters and validates the result.
        /// </summary>
        public static TransferRequest Create(Data.Transfers r, TransferFlags flags)
        {
            TransferRequest tr = DataPortal.Create<TransferRequest>();
            tr.Flags = flags;
            return CopyFields(r, tr);
        }

        /// <summary>
        /// Refreshed is set before ErrorMessage, so the rule re-run by the ErrorMessage change
        /// already reports the "Refreshed" text as Information.
        /// </summary>
        public static TransferRequest CreateRefreshedRecord(Data.Transfers r, TransferFlags flags)
        {
            TransferRequest tr = TransferRequest.Create(r, flags);
            tr.Refreshed = true;
            tr.ErrorMessage = "Refreshed";

            return tr;
        }

        /// <summary>
        /// LoadProperty skips the setters and their side effects. Nullable columns fall back to
        /// zero or the enum default, DateOrdered falls back to now, and Serialized is true only for
        /// 1. TsfQuantity and NewHomeCrib start at zero for every loaded row.
        /// </summary>
        private static TransferRequest CopyFields(Data.Transfers r, TransferRequest tr)
        {
            tr.LoadProperty(CounterProperty, r.Counter);
            tr.LoadProperty(TransferStatusProperty, (TransferStatuses)(int)r.TransferStatus.GetValueOrDefault());
            tr.LoadProperty(CribBinFromProperty, r.CribBinFrom);
            tr.LoadProperty(CribBinToProperty, r.CribBinTo);
            tr.LoadProperty(TransferTypeProperty, (TransferTypes)r.TransferType.GetValueOrDefault(0));
            tr.LoadProperty(OrderingEmployeeProperty, r.OrderingEmployee);
            tr.LoadProperty(QuantityProperty, r.Quantity.GetValueOrDefault(0));
            tr.LoadProperty(ItemNumberProperty, r.ItemNumber);
            tr.LoadProperty(TsfQuantityProperty, 0);

            tr.LoadProperty(DateOrderedProperty, r.DateOrdered.GetValueOrDefault(DateTimeHelper.CurrentTime));
            tr.LoadProperty(KitSerialIdProperty, r.KitSerialId);
            tr.LoadProperty(SerialIdProperty, r.SerialId);
            tr.LoadProperty(LotNoProperty, r.LotNo.GetValueOrDefault());
            tr.LoadProperty(TrackingCribProperty, (int)r.TrackingCrib.GetValueOrDefault());
            tr.LoadProperty(ToSiteNoProperty, (int)r.ToSiteNo.GetValueOrDefault());
            tr.LoadProperty(FromSiteNoProperty, (int)r.FromSiteNo.GetValueOrDefault());
            tr.LoadProperty(CINoProperty, r.CINo.GetValueOrDefault());
            tr.LoadProperty(SiteTransferNoProperty, r.SiteTransferNo.GetValueOrDefault());
            tr.LoadProperty(CribFromProperty, (int)r.CribFrom.GetValueOrDefault());
            tr.LoadProperty(CribToProperty, (int)r.CribTo.GetValueOrDefault());
            tr.LoadProperty(TrackingCribBinProperty, r.TrackingCribBin);
            tr.LoadProperty(SaveForceOrderProperty, r.SaveForceOrder.GetValueOrDefault());
            tr.LoadProperty(PendingOrderIDProperty, r.PendingOrderID.GetValueOrDefault());
            tr.LoadProperty(WhyProperty, r.Why);
            tr.LoadProperty(PODetailIDProperty, r.PODetailID.GetValueOrDefault());
            tr.LoadProperty(TransferBatchIdProperty, r.TransferBatchId.GetValueOrDefault());
            tr.LoadProperty(SiteTransferBatchIdProperty, r.SiteTransferBatchID.GetValueOrDefault());
            tr.LoadProperty(NewHomeCribProperty, 0);
            tr.LoadProperty(UnitCostProperty, r.UnitCost.GetValueOrDefault());
            tr.LoadProperty(UsageTypeProperty, (IssueManager.UsageType)r.UsageType.GetValueOrDefault(0));
            tr.LoadProperty(UsageItemNumberProperty, r.UsageItemNumber);
            tr.LoadProperty(UsageCribBinProperty, r.UsageCribBin);
            tr.LoadProperty(OriginalItemNumberProperty, r.OriginalItemNumber);
            tr.LoadProperty(Description1Property, r.Description1);
            tr.LoadProperty(Description2Property, r.Description2);
            tr.LoadProperty(TrackLotNumberProperty, r.TrackLotNumber);
            tr.LoadProperty(BinQuantityProperty, r.BinQuantity);
            tr.LoadProperty(SerializedProperty, r.Serialized.GetValueOrDefault(0) == 1 ? true : false);
            tr.LoadProperty(ItemTypeProperty, (ItemTypes)r.ItemType.GetValueOrDefault(0));
            tr.LoadProperty(DateInitiatedProperty, r.DateInitiated);

            // MarkOld flags the object as an existing, clean record, so IsNew is false;
            // UpdateAvailableQuantity checks that before reloading BinQuantity.
            tr.MarkOld();

            // Rules run with SKIPONELOTPERBINRULE set to true, so InitLotNumber and
            // EnforceOneLotperBin skip their STATION lookups for freshly loaded rows. The setting
            // holds only inside this using block.
            using (new AutoLocalContext<bool>(true, "SKIPONELOTPERBINRULE"))
            {
                tr.ValidationRules.CheckRules();
            }

            return tr;
        }

        #endregion

        #region Transfer Type Helpers

        /// <summary>
        /// An assembly completion with no source bin or crib but with a destination bin or crib, so
        /// the finished assembly is only received.
        /// </summary>
        public bool IsFinalAssemblyTransfer()
        {
            return ((TransferType == TransferTypes.AssemblyCompletion) &&
                    string.IsNullOrEmpty(CribBinFrom) &&
                    (CribFrom == 0) &&
                    (!string.IsNullOrEmpty(CribBinTo) || (CribTo != 0))
                   );
        }

        public bool IsComponentDisassemblyTransfer()
        {
            return ((TransferType == TransferTypes.ComponentDisassembly) ||
                    (TransferType == TransferTypes.DoDisassemblyTransfer) ||
                    (TransferType == TransferTypes.DisassemblyCompletion));
        }

        /// <summary>
        /// Either the explicit type, or an OriginalItemNumber that differs from ItemNumber when
        /// case is ignored. Example: "ab1" against "AB1" is not inter-item.
        /// </summary>
        public bool IsInterItemTransfer()
        {
            return (TransferType == TransferTypes.InterItemTransfer) ||
                   (!string.IsNullOrEmpty(OriginalItemNumber) && string.Compare(OriginalItemNumber, ItemNumber, StringComparison.OrdinalIgnoreCase) != 0);
        }

        /// <summary>
        /// Any nonzero SiteTransferNo marks a transfer linked to another site.
        /// </summary>
        public bool IsIntersiteTransfer()
        {
            return SiteTransferNo != 0;
        }

        /// <summary>
        /// True for item numbers that start with "$I".
        /// </summary>
        public bool IsTemporaryItemTransfer()
        {
            return !string.IsNullOrEmpty(ItemNumber) && ItemNumber.StartsWith("$I");
        }

        #endregion

        #region Get

        /// <summary>
        /// Get the actual Transfer object that this request model is based on.
        /// </summary>
        /// <returns>An Transfer object if the TransferRequest.Counter != 0, otherwise returns null.</returns>
        public Data.Transfers GetTransfer()
        {
            // Negative counters are treated like zero. A positive counter with no stored row
            // throws instead of returning null, so callers can read null as "not stored yet".
            Data.Transfers t = null;
            if (Counter > 0)
            {
                t = Data.Transfers.Get(Counter);
                if (t == null)
                    throw new InvalidOperationException(string.Format(Resources.IDS_MSG_TABLESFIELDSHASINVALIDDATAN, "TRANSFERS", "COUNTER", Counter));
            }
            return t;
        }

        /// <summary>
        /// Get the Station (Bin) - TrackingCribBin
        /// </summary>
        /// <returns>A Station (Bin) object if the TransferRequest.TrackingCribBin != string.Empty or null, otherwise returns null</returns>
        public STATION GetTrackingBinObject()
        {
            // An empty key gives null, but a key that names no bin throws. The From and To lookups
            // below follow the same pattern.
            STATION S = null;
            if (!string.IsNullOrEmpty(TrackingCribBin))
            {
                S = STATION.Get(TrackingCribBin);
                if (S == null)
                    throw new InvalidOperationException(string.Format(Resources.IDS_MSG_TABLESFIELDSHASINVALIDDATAS, "TRANSFERS", "TRACKINGCRIBBIN", TrackingCribBin));
            }
            return S;
        }

        /// <summary>
        /// Get the Station (Bin) - CribBinFrom
        /// </summary>
        /// <returns>A Station (Bin) object if the TransferRequest.CribBinFrom != string.Empty or null, otherwise returns null</returns>
        public STATION GetFromBinObject()
        {
            STATION S = null;
            if (!string.IsNullOrEmpty(CribBinFrom))
            {
                S = STATION.Get(CribBinFrom);
                if (S == null)
                    throw new InvalidOperationException(string.Format(Resources.IDS_MSG_TABLESFIELDSHASINVALIDDATAS, "TRANSFERS", "CRIBBINFROM", CribBinFrom));
            }
            return S;
        }

        /// <summary>
        /// Get the Station (Bin) - CribBinTo.
        /// </summary>
        /// <returns>A Station (Bin) object if the TransferRequest.CribBinTo != string.Empty or null, otherwise returns null</returns>
        public STATION GetToBinObject()
        {
            STATION S = null;
            if (!string.IsNullOrEmpty(CribBinTo))
            {
                S = STATION.Get(CribBinTo);
                if (S == null)
                    throw new InvalidOperationException(string.Format(Resources.IDS_MSG_TABLESFIELDSHASINVALIDDATAS,
                                                                      "TRANSFERS", "CRIBBINTO", CribBinTo));
            }
            return S;
        }

        #endregion Get

        #region DeleteTrackingBin and Item

        /// <summary>
        /// Removes what tracking created: the bin's item when its number starts with '$', and the
        /// bin itself only when its name starts with "$T". Other bins and items stay.
        /// </summary>
        internal static void DeleteTrackingBinAndItem(TransactionContext context, STATION stTrack)
        {
            if (!string.IsNullOrEmpty(stTrack.Item) && stTrack.Item[0] == '$')
                INVENTRY.Delete(context, stTrack.Item);

            if (stTrack.Bin.StartsWith("$T"))
                STATION.Delete(context, stTrack.CribBin);
        }

        #endregion DeleteTrackingBin and Item

        #region InitTrackingCribBin

        internal string InitTrackingCribBin(STATION pStation, int quantity)
        {
            return InitTrackingCribBin(pStation, quantity, true);
        }

        /// <summary>
        /// Sets fields only in memory; the caller saves the station. With bChangeCribBin true, the
        /// station is first re-keyed into TrackingCrib under "$T" plus Counter. The tracking
        /// BinType is what SyncMyTracks and CanDelete test for.
        /// </summary>
        internal string InitTrackingCribBin(STATION pStation, int quantity, bool bChangeCribBin)
        {
            if (bChangeCribBin)
                GenerateTrackingCribBin(pStation);

            pStation.BinType = ((byte)STATION.BinTypes.TrackingCribBin);
            pStation.Item = ItemNumber;
            pStation.Quantity = quantity;
            // Quantity and BinQuantity both equal the amount placed in the tracking bin.
            pStation.BinQuantity = pStation.Quantity;
            pStation.CountType = 0; // Not counted
            pStation.StopOrdering = true;

            return pStation.CribBin;
        }

        /// <summary>
        /// Initilize tracking bin. Note - Does not update the database.
        /// </summary>
        /// <param name="pStation"></param>
        internal string InitTrackingCribBin(STATION pStation)
        {
            // TransferItem uses this overload, which seeds the tracking bin with TsfQuantity.
            return InitTrackingCribBin(pStation, TsfQuantity);
        }

        #endregion InitTrackingCribBin

        #region GenerateTrackingBin, CribBin, and MoveCribBin

        internal static string GenerateTrackingBin(long nCounter)
        {
            // Example: counter 1234 gives "$T1234". DeleteTrackingBinAndItem tests for the "$T"
            // prefix.
            return "$T" + nCounter.ToString();
        }

        private string GenerateTrackingCribBin(STATION pStation)
        {
            // TrackingCrib is narrowed to short for the STATION crib field.
            pStation.Crib = (short)TrackingCrib;
            pStation.Bin = GenerateTrackingBin(Counter);
            return pStation.CribBin;
        }

        private string MoveTrackingCribBin(STATION pStation)
        {
            // Re-keys an existing tracking station into the current TrackingCrib under the same
            // "$T" name, so a tracked transfer can change its tracking crib.
            GenerateTrackingCribBin(pStation);
            return pStation.CribBin;
        }

        #endregion GenerateTrackingBin. CribBin, and MoveCribBin

        #region PreProcessTransferRequest

        /// <summary>
        /// Checks a request in a fixed order and stops at the first failure, setting ErrorMessage
        /// and returning false. It also changes state: an Open transfer with Track gains
        /// InitiateOnly, and a request with none of InitiateOnly, Track or ResetTransfer gains
        /// CompleteTransfer. SetHomeCrib then updates CribTo and may set HomeCribSet. Later checks
        /// read the flags set here, and the final answer is IsValid.
        /// </summary>
        internal bool PreProcessTransferRequest(Data.Transfers pTransfers)
        {
            // Condition One
            // First decide on our meaning of the transfer.
            string failReason;
            if (!IsStatusValidForTransfer(out failReason))
            {
                StringBuilder message = new StringBuilder();
                // The message shows the counter and the current status description; any reason
                // from IsStatusValidForTransfer follows on its own line.
                message.AppendLine(string.Format(Resources.IDS_MSG_TRANSFERSTATUSNOTVALIDFORACTION, Counter,
                                                 TransferStatusList.GetList()[(int)TransferStatus].Value));
                if (!string.IsNullOrEmpty(failReason))
                    message.Append(string.Format("Reason: {0}", failReason));

                ErrorMessage = message.ToString();
                return false;
            }


            // Condition Two
            if ((TransferStatus == TransferStatuses.Open) && IsFlagSet(TransferFlags.Track))
                Flags |= TransferFlags.InitiateOnly;
            else if (!IsFlagSet(TransferFlags.InitiateOnly | TransferFlags.Track | TransferFlags.ResetTransfer))
                Flags |= TransferFlags.CompleteTransfer;


            // Condition Three
            if (SiteTransferNo != 0 && IsFlagSet(TransferFlags.CompleteTransfer) &&
                FromSiteNo == SiteProfile.GetCurrentSiteNo())
            {
                // The origin site may not complete an intersite transfer; only the receiving side
                // can. The receiving site's name is shown, or its number when no name is found.
                string siteName = SiteProfile.GetGlobalSiteName(ToSiteNo);
                if (string.IsNullOrEmpty(siteName))
                    siteName = ToSiteNo.ToString();

                ErrorMessage = string.Format(Resources.IDS_MSG_ORGSITECANNOTCOMPLETETRFR,
                                             SiteTransferNo, ItemNumber, siteName);

                return false;
            }

            // Condition Four
            if (IsFlagSet(TransferFlags.CompleteTransfer) && PODetailID != 0)
            {
                // A PO line that was sent to inspection (ToInspectionDate set) but has no received
                // date cannot be completed.
                if (ToInspectionDate != null && ReceivedDate == null)
                {
                    ErrorMessage = string.Format(Resources.IDS_MSG_NOTINSPECTEDCANNOTCOMPLETE, Counter);
                    return false;
                }
            }

            // Condition Five
            if (!IsFlagSet(TransferFlags.SerialStatus))
            {
                if (TransferType != TransferTypes.AssemblyCompletion &&
                    (IsFlagSet(TransferFlags.InitiateOnly) ||
                     ((TransferStatus == TransferStatuses.Open || TransferStatus == TransferStatuses.Initiated) &&
                      IsFlagSet(TransferFlags.CompleteTransfer))))
                {
                    if (string.IsNullOrEmpty(CribBinFrom))
                    {
                        // Unless only a serial status is changing, a source bin is required when
                        // initiating, or when completing an Open or Initiated transfer. An
                        // InProgress transfer has already left its source, and AssemblyCompletion
                        // is exempt.
                        ErrorMessage = string.Format(Resources.IDS_MSG_NOTRANSFERSOURCE, ItemNumber, Counter);
                        return false;
                    }
                }

                if (TransferType != TransferTypes.ComponentDisassembly &&
                    IsFlagSet(TransferFlags.CompleteTransfer) && string.IsNullOrEmpty(CribBinTo))
                {
                    // Completion needs a destination bin, except for component disassembly.
                    ErrorMessage = string.Format(Resources.IDS_MSG_NOTRANSFERDEST, ItemNumber, Counter);
                    return false;
                }
            }


            // Condition Six
            SetHomeCrib();


            // Condition Seven
            if (Serialized && (Quantity > 1 || string.IsNullOrEmpty(SerialId)))
            {
                // A serialized request for more than one unit, or with no serial, is refused. The
                // one exception is an in-progress, PO-linked transfer that is not being completed.
                // Example: Quantity 3 while completing is refused.
                if (IsFlagSet(TransferFlags.CompleteTransfer) ||
                    TransferStatus != TransferStatuses.TransferInProgress ||
                    PODetailID == 0)
                {
                    ErrorMessage = string.Format(Resources.IDS_SERIALIDREQUIREDFORSERIALIZEDITEMS, ItemNumber);
                    return false;
                }
            }

            // Passing every condition above still needs the CSLA rules to hold, so broken rules
            // can refuse the request here.
            return IsValid;
        }

        #endregion PreProcessTransferRequest

        #region DeleteMyTracks

        /// <summary>
        /// With bPurgeSerialRecords and a serial, the serial's history, gauge and serial records
        /// are deleted first. SyncMyTracks(0, 0) then removes the tracking bin and pending order,
        /// the row is deleted and the linked site transfer is notified, all in the given context.
        /// </summary>
        internal void DeleteMyTracks(TransactionContext context, bool bPurgeSerialRecords)
        {
            if (bPurgeSerialRecords && !string.IsNullOrEmpty(SerialId))
            {
                SerialStatusHistory.Delete(context, "SerialId = {0}", SerialId);
                Gauge.Delete(context, "SerialId = {0}", SerialId);
                ItemSerial.Delete(context, "SerialId = {0}", SerialId);
            }

            SyncMyTracks(context, 0, 0);

            Data.Transfers.Delete(context, Counter);
            TransferDeleter.NotifySiteTransferOfDeletion(context, SiteTransferNo);
        }

        #endregion DeleteMyTracks

        #region SyncMyTracks

        /// <summary>
        /// Sets the tracking bin and pending order to new quantities; zero or less deletes them.
        /// Only a station of tracking bin type is touched. Example: (6, 6) sets both to 6, while
        /// (0, 0) deletes both.
        /// </summary>
        private void SyncMyTracks(TransactionContext context, int NewStationQuantity, int NewPendingQuantity)
        {
            if (!string.IsNullOrEmpty(TrackingCribBin))
            {
                STATION stationBin = GetTrackingBinObject();
                if (stationBin != null && stationBin.IsBinType(STATION.BinTypes.TrackingCribBin))
                {
                    if (NewStationQuantity > 0)
                    {
                        stationBin.BinQuantity = NewStationQuantity;
                        stationBin.Quantity = NewStationQuantity;
                        stationBin.Update(context);
                    }
                    else
                        DeleteTrackingBinAndItem(context, stationBin);
                }
            }

            // A pending order that no longer exists is skipped rather than treated as an error.
            if (NewPendingQuantity > 0)
            {
                if (PendingOrderID != 0)
                {
                    PendingOrder po = PendingOrder.Get(PendingOrderID);
                    if (po != null)
                    {
                        po.NeedQuantity = NewPendingQuantity;
                        po.Quantity = NewPendingQuantity;
                        po.Update(context);
                    }
                }
            }
            else if (PendingOrderID != 0)
                PendingOrder.Delete(context, PendingOrderID);
        }

        #endregion

        #region Transfer Status Helpers

        /// <summary>
        /// Applies the same status matrix as the TransferStatusValid rule plus the ATR restriction.
        /// failReason is filled only for a refused initiation and by QuantityChangeRestrictedToATR.
        /// </summary>
        protected bool IsStatusValidForTransfer(out string failReason)
        {
            failReason = string.Empty;

            // In site mode (enterprise with a site transfer number), && binds before ||. The
            // request is valid when the current site is the source and the status is Open or
            // Initiated, or when it is InProgress at any site; Restock is valid only at the
            // receiving site. Outside site mode, Open, InProgress and Initiated are valid.
            bool valid = false;
            // A request already marked Complete, or one asking to initiate a transfer past
            // Initiated, is refused.
            if (IsFlagSet(TransferFlags.Complete) ||
                (IsFlagSet(TransferFlags.InitiateOnly) &&
                 TransferStatus != TransferStatuses.Open &&
                 TransferStatus != TransferStatuses.Initiated))
            {
                valid = false;
                failReason = "Only 'Open' transfers may be initiated";
            }
            else if (QuantityChangeRestrictedToATR(out failReason))
            {
                valid = false;
            }
            else if (ContextHelper.IsEnterprise && SiteTransferNo != 0)
            {
                // Site Management Mode

                if ((SiteProfile.GetCurrentSiteNo() == FromSiteNo) &&
                        (TransferStatus == TransferStatuses.Open || TransferStatus == TransferStatuses.Initiated) ||
                    (TransferStatus == TransferStatuses.TransferInProgress))
                    valid = true;
                else if ((TransferStatus == TransferStatuses.Restock) && (ToSiteNo == SiteProfile.GetCurrentSiteNo()))
                    valid = true;
            }
            else if (TransferStatus == TransferStatuses.Open ||
                     TransferStatus == TransferStatuses.TransferInProgress ||
                     TransferStatus == TransferStatuses.Initiated)
            {
                valid = true;
            }

            return valid;
        }

        private bool QuantityChangeRestrictedToATR(out string failReason)
        {
            failReason = string.Empty;
            bool fail = false;
            // Applies only when completing with both bins set, and not in the CMServer or CMVend
            // roles.
            if (ContextHelper.ApplicationRole != ContextHelper.ApplicationRoleType.CMServer &&
                ContextHelper.ApplicationRole != ContextHelper.ApplicationRoleType.CMVend &&
                IsFlagSet(TransferFlags.CompleteTransfer) &&
                !string.IsNullOrEmpty(CribBinFrom) &&
                !string.IsNullOrEmpty(CribBinTo))
            {
                // Reads the crib of each bin. If either has RestrictQtyChangeToATR set, completion
                // here is refused, except for AssemblyCompletion.
                Crib sourceCrib = Crib.Get(STATION.CribOf(this.CribBinTo));
                Crib destinationCrib = Crib.Get(STATION.CribOf(this.CribBinFrom));

                // It is illegal to change the quantity during a transfer if either crib has 
                // restricted transfers to manual (ATR).
                fail = ((sourceCrib.RestrictQtyChangeToATR  == true ||
                         destinationCrib.RestrictQtyChangeToATR == true)
                        && TransferType != TransferTypes.AssemblyCompletion);

                // The reason names the CribBinTo crib when that crib is restricted, otherwise the
                // CribBinFrom crib.
                if (fail)
                    failReason = string.Format("Transfers for Crib '{0}' must be completed in ATR",
                                               sourceCrib.RestrictQtyChangeToATR == true ? sourceCrib.CribMember : destinationCrib.CribMember);
            }

            return fail;
        }

        #endregion

        #region HomeCrib Helpers

        /// <summary>
        /// Applies what SetHomeCrib decided. It needs the HomeCribSet flag and a nonzero
        /// NewHomeCrib. TransferItem calls it after debiting the source and again after crediting
        /// the destination.
        /// </summary>
        private void UpdateHomeCrib(TransactionContext context)
        {
            if (IsFlagSet(TransferFlags.HomeCribSet) && NewHomeCrib != 0)
            {
                ItemSerial itemSerial = ItemSerialObject; 
                if(itemSerial != null)
                { 
                    itemSerial.HomeCrib = NewHomeCrib; 
                    itemSerial.Update(context);
                }
            }
        }

        /// <summary>
        /// Returns false for non-serialized items, a missing serial record, or a serial without a
        /// home crib. Otherwise it returns true and may set HomeCribSet and NewHomeCrib.
        /// </summary>
        private bool SetHomeCrib()
        {
            if (!Serialized)
                return false;

            ItemSerial itemSerial = ItemSerialObject;
            if (itemSerial == null)
                return false;

            // Starts from the serial's current home crib, so no change results unless a case below
            // replaces it.
            if (NewHomeCrib == 0)
                NewHomeCrib = itemSerial.HomeCrib.GetValueOrDefault(0);

            // Also writes CribTo from CribBinTo's crib, a side effect that CribObject and the
            // destination warning rule see.
            int toCrib = CribTo = STATION.CribOf(CribBinTo);

            ItemSerial.ReturnOptions option = itemSerial.GetHomeCribReturnOption();
            // A set HomeCribSet flag means the decision was already made, so it is kept as it
            // stands.
            if (IsFlagSet(TransferFlags.HomeCribSet))
                return true;
            else
            {
                // At this point we determine whether we need to change the home crib of
                // the item based on the following conditions:
                //
                //  * Am I trying to return this item?  If so, is its home crib set?
                //    + If home crib is not set, then do nothing.
                //    + If it is set, then determine if the home crib needs to change, 
                //      and if it does make the appropriate changes, otherwise leave it
                //
                //  * Am I trying to reassign this serialized item?
                //    + The user may check or uncheck the force box, in which case we
                //      will not change the home crib of this serial id.

                if (itemSerial.HomeCrib.GetValueOrDefault(0) == 0)
                    return false;

                switch (option)
                {

                    case ItemSerial.ReturnOptions.None:
                    case ItemSerial.ReturnOptions.Anywhere:
                        {
                            // TransferReassignHomeCrib 0 reassigns on completion into another
                            // crib. A value of 1 passes the outer test but not the inner one, so
                            // the home crib stays, and other values skip both. Example: option 0,
                            // home crib 3, destination crib 5 gives NewHomeCrib 5.
                            int forceHC = GlobalSettingsCache.Get("Options", "TransferReassignHomeCrib", 0);
                            if ((forceHC == 0 || forceHC == 1) && IsFlagSet(TransferFlags.CompleteTransfer) && toCrib != 0)
                            {
                                // Change the home crib if the user overrides, or if the option is set to always change home crib
                                if (toCrib != itemSerial.HomeCrib && forceHC == 0)
                                {
                                    Flags |= TransferFlags.HomeCribSet;
                                    NewHomeCrib = toCrib;
                                }
                            }
                            break;
                        }
                    case ItemSerial.ReturnOptions.AnyWhereInCrib:
                        {
                            // With AnyWhereInCrib, completing into a different crib moves the home
                            // crib regardless of the option.
                            if (IsFlagSet(TransferFlags.CompleteTransfer) &&
                                toCrib != itemSerial.HomeCrib)
                            {
                                Flags |= TransferFlags.HomeCribSet;
                                NewHomeCrib = toCrib;
                            }
                            break;
                        }
                }

                // Completing a transfer between two different sites moves the home crib to the
                // destination crib, overriding the cases above. When that crib is zero,
                // NewHomeCrib is zero and UpdateHomeCrib writes nothing.
                if (IsFlagSet(TransferFlags.CompleteTransfer) &&
                    ToSiteNo != FromSiteNo)
                {
                    Flags |= TransferFlags.HomeCribSet;
                    NewHomeCrib = toCrib;
                }
            }

            return true;
        }


        #endregion

        #region ScheduleTransfer

        /// <summary>
        /// Creates a new TRANSFERS row from this request and copies its new Counter back. A serial
        /// already scheduled in another transfer is rejected unless bAllowMultiSerialID is set.
        /// Status, tracking bin and batch ids are not copied.
        /// </summary>
        public void ScheduleTransfer(TransactionContext context, bool bAllowMultiSerialID)
        {
            if (!string.IsNullOrEmpty(SerialId) && !bAllowMultiSerialID && TransferManager.IsSerialIDScheduledForTransfer(SerialId))
                throw new WxException(string.Format(Resources.IDS_SERIALIDISINTRANSFER, SerialId));

            Data.Transfers t = Data.Transfers.Create();
            t.CribBinFrom = CribBinFrom;
            t.CribBinTo = CribBinTo;
            t.TransferType = (int)TransferType;
            t.OrderingEmployee = OrderingEmployee;
            t.Quantity = Quantity;
            t.ItemNumber = ItemNumber;
            // Why is cut to the column's size so the insert cannot fail on length.
            t.Why = DatabaseHelper.LimitTextToColumnSize(typeof(Data.Transfers), "Why", this.Why);
            t.KitSerialId = KitSerialId;
            t.SerialId = SerialId;
            t.DateOrdered = DateOrdered;
            // TimeOrdered holds DateOrdered's time as a long-time string ("T" format) in the
            // current culture.
            t.TimeOrdered = DateOrdered.ToString("T");
            t.CINo = CINo;
            // Site numbers and the tracking crib are narrowed to short for the row's columns.
            t.FromSiteNo = (short) FromSiteNo;
            t.ToSiteNo = (short) ToSiteNo;
            t.TrackingCrib = (short) TrackingCrib;
            t.Update(context);

            // Counter is read after Update, once the row has its key.
            Counter = t.Counter;
        }

        #endregion ScheduleTransfer

        #region WORM TransferItem

        /// <summary>
        /// Performs one transfer run in context. It runs guards, debits the source with a TROUT,
        /// TROX or SCRAP transaction, optionally fills a tracking bin with a TRACK transaction, and
        /// credits the destination with TRIN or TRIX. It then shrinks, splits or deletes the row
        /// and changes serial statuses. On a failed source stock check or serial status change it
        /// sets ErrorMessage and returns without Complete; hard inconsistencies throw.
        /// </summary>
        internal void TransferItem(TransactionContext context, TransferManager mgr)
        {
            // The stored row, null when Counter is zero. The row update section runs only for a
            // nonzero Counter.
            Data.Transfers T = GetTransfer();

            STATION stFrom = null, stTo = null, stTrack = null;
            ItemSerial iSerial = null;

            INVENTRY invHere = GetInventry();

            INVENTRY iNew = null; // New Item
            STATION stPrimary = null;
            TRANS trx = null;
            // bPrimary means the source bin holds this item and is debited; the destination
            // section and the row update read it.
            bool bPrimary, bIssuePriceSet = false;
            bool bStockUsage = false;

            string sOldTransferUsageCribBin = string.Empty;
            STATION stOldTransferUsage = null;

            #region Prepare

            // Reset on each run; it is set later when a split or an initiation should print a row.
            CounterToAutoPrint = 0;
            // _nextTransfer receives a row split off below; _previousTransfer takes it when that
            // row may be deleted for a purchase need at the end.
            Data.Transfers _nextTransfer = null;
            Data.Transfers _previousTransfer = null;

            PendingPrice pendingPrice = null;

            // To set schedule a price change by the mobile device and complete later by the web application.
            bool schedulePriceChange = GlobalSettingsCache.Get("Options", "SchedulePriceChange", false);


            // With CheckDuplicateTransferInitiation on (its default), initiating a row that is
            // already InProgress throws. Otherwise a stale request could debit the source a second
            // time.
            if (GlobalSettingsCache.Get("Advanced", "CheckDuplicateTransferInitiation", true))
            {
                if (IsFlagSet(TransferFlags.InitiateOnly) && T != null && (int?)T.TransferStatus == (int)TransferStatuses.TransferInProgress)
                {
                    ErrorMessage = string.Format(Resources.IDS_MSG_TRANSFERSTATUSNOTVALIDFORACTION, T.Counter,
                                                 TransferStatusList.GetList()[(int)T.TransferStatus.Value].Value);
                    throw new InvalidOperationException(ErrorMessage);
                }
            }

            // For batch transfers with sync on, transactions use the manager's BatchTransDate and
            // bin quantities are recomputed for that date by TransSyncHelper.
            bool syncBatchTrans = IsFlagSet(TransferFlags.BatchTransfer) && mgr.TransSyncHelper.SyncBatchTrans;
            // A reset moves goods back: the destination becomes the source bin and crib, so the
            // destination section credits the original source.
            if (IsFlagSet(TransferFlags.ResetTransfer))
            {
                CribBinTo = CribBinFrom;
                CribTo = CribFrom;
            }

            if (!string.IsNullOrEmpty(TrackingCribBin) || IsFlagSet(TransferFlags.Track))
            {
                stTrack = GetTrackingBinObject();
                if (stTrack != null)
                {
                    // A tracking bin must hold TsfQuantity unless a serial is moving. Example: bin
                    // holds 2, TsfQuantity 5 throws.
                    if ((stTrack.BinQuantity ?? 0) < TsfQuantity && string.IsNullOrEmpty(SerialId))
                        throw new InvalidOperationException(string.Format(Resources.IDS_MSG_TRACKINGBININSUFFICIENTQUANTITY, TrackingCribBin, TsfQuantity, stTrack.BinQuantity));
                }
            }

            if (!string.IsNullOrEmpty(SerialId))
            {
                // The serial record is read once here and reused for the status changes further
                // on.
                iSerial = ItemSerialObject;
            }

            if (TrackLotNumber)
            {
                // This prepares the LotNumberHelper, for the goodness of adjusting bin quantities and lot quantities.
                mgr.LotHelper.SetLotNumber(LotNo);
            }

            #endregion

            #region Transfer From

            // unitCost is the per-unit cost debited; deltaPrice is the per-unit cost on the
            // destination transaction. transBinQty receives the bin quantity recomputed by the
            // sync helper.
            decimal? unitCost = null, deltaPrice = null;
            int transBinQty = 0;
            int orgQuantity;
            bPrimary = false;
            // The source is debited only before goods have left it, meaning not InProgress or
            // Restock, and only when a source bin is given. Otherwise the unit cost comes from the
            // stored row.
            if ((TransferStatus != TransferStatuses.TransferInProgress &&
                 TransferStatus != TransferStatuses.Restock) &&
                !string.IsNullOrEmpty(CribBinFrom))
            {
                // Condition One
                stFrom = GetFromBinObject();

                if (!IsFlagSet(TransferFlags.NoBinQuantity))
                {
                    // Too little stock of this item in the source bin ends the run with
                    // ErrorMessage and nothing written, unless the moving serial sits in that bin.
                    // Example: bin 2, TsfQuantity 5 stops here.
                    if (TsfQuantity > stFrom.BinQuantity && stFrom.Item.Equals(ItemNumber))
                    {
                        if (string.IsNullOrEmpty(SerialId) || !CribBinFrom.Equals(iSerial.CribBin))
                        {
                            ErrorMessage = string.Format(Resources.IDS_DOFITEMSCOULDNOTBETRANSFERREDFROMBINSTO,
                                                         TsfQuantity, ItemNumber, CribBinFrom, CribBinTo, stFrom.BinQuantity);
                            return;
                        }
                    }
                }

                // Condition Two
                if (stFrom.Item.Equals(ItemNumber))
                {
                    // When the source bin holds another item, bPrimary stays false, the source is
                    // not debited and unitCost stays null.
                    unitCost = stFrom.IssuePrice;
                    bPrimary = true;
                }
            }
            else
            {
                unitCost = UnitCost;
            }

            // Condition Three
            if (bPrimary && schedulePriceChange &&
                TransferType != TransferTypes.DoDisassemblyTransfer &&
                TransferType != TransferTypes.DisassemblyCompletion &&
                TransferType != TransferTypes.TrackingTransfer)
            {
                // With SchedulePriceChange on, the first pending price change must cover
                // TsfQuantity; it is applied or reduced after the debit. Example: pending quantity
                // 3, TsfQuantity 5 throws.
                pendingPrice = stFrom.GetFirstPendingPriceChange();
                if (pendingPrice != null && pendingPrice.Quantity.GetValueOrDefault(0) < TsfQuantity)
                    throw new InvalidOperationException(string.Format(Resources.IDS_MSG_CANNOTEXCEEDPENDINGPRICEQUANTITY, pendingPrice.Quantity.GetValueOrDefault(0), pendingPrice.Quantity.GetValueOrDefault(0)));
            }

            #endregion From

            #region Transfer To

            // toPrimary means the destination bin is credited below.
            bool toPrimary = false;
            
            // The destination is handled only when completing; initiating and tracking stop at the
            // tracking bin.
            if (!string.IsNullOrEmpty(CribBinTo) && !IsFlagSet(TransferFlags.InitiateOnly | TransferFlags.Track))
            {
                // Condition One
                stTo = GetToBinObject();

                // If we are supposed to reconvert the item back into the primary
                // item, we need to change our destination bin to the primary
                // location.
                if (invHere.IsNewReworkableItem() && invHere.IsReceiveNewAsRework())
                {
                    // For a new reworkable item received as rework, the destination moves to the
                    // first bin in the same crib that holds ReworkedItemNumber. Without such a
                    // bin, the original bin is kept, and it is credited either way.
                    STATION altLocation = STATION.GetFirst("Crib={0} and Item={1}", "CRIBBIN", stTo.Crib, invHere.ReworkedItemNumber);
                    if (altLocation != null)
                        stTo = altLocation;

                    toPrimary = true;
                }

                // Condition Two
                if (stTo.Item.Equals(ItemNumber) || IsInterItemTransfer())
                {
                    // The destination is credited when it holds the same item, or for any
                    // inter-item transfer. In that case iNew is the destination's item, whose
                    // average cost is recomputed.
                    toPrimary = true;
                    if (IsInterItemTransfer())
                        iNew = stTo.InventoryItem;

                    // deltaPrice is the source cost when known. Otherwise an inter-item transfer
                    // uses the source bin's issue price, or the destination's when no source bin
                    // exists; any other transfer uses the destination issue price.
                    if (unitCost != null)
                        deltaPrice = unitCost;
                    else
                        // CPM-4355
                        if (IsInterItemTransfer())
                        {
                            if (stFrom == null)
                                stFrom = GetFromBinObject();
                            deltaPrice = stFrom != null ? stFrom.IssuePrice : stTo.IssuePrice;
                        }
                        else
                            deltaPrice = stTo.IssuePrice;
                }

                // Condition Three
                if (toPrimary && stTo.IsBinType(STATION.BinTypes.AlternateBin) && !string.IsNullOrEmpty(stTo.PrimaryCribBin))
                {
                    // When crediting an alternate bin, its primary bin is loaded and kept only if
                    // it is priced by replacement cost, so the average cost computer updates it. A
                    // missing primary bin throws.
                    stPrimary = STATION.Get(stTo.PrimaryCribBin);
                    if (stPrimary == null)
                        throw new InvalidOperationException(string.Format(Resources.IDS_MSG_TABLESFIELDSHASINVALIDDATAS, "STATION", "PRIMARYCRIBBIN", stTo.PrimaryCribBin));

                    if (stPrimary.IsPriceType(PriceTypes.ReplacementCost))
                        bIssuePriceSet = true;
                    else
                        stPrimary = null;
                }
            }

            // Destination bin quantity before the credit, which the sync helper needs for batch
            // transfers.
            int nOrgDestinationQty = stTo != null ? stTo.BinQuantity ?? 0 : 0;

            #endregion To

            // One timestamp is shared by all transactions of a run that is not batch-synced.
            DateTime dtNow = DateTimeHelper.CurrentTime;

            #region Get Usage information

            // A UsageCribBin other than the source means usage is credited to that bin instead of
            // the source bin.
            if (!string.IsNullOrEmpty(UsageCribBin) && !UsageCribBin.Equals(CribBinFrom))
            {
                sOldTransferUsageCribBin = UsageCribBin;
                stOldTransferUsage = STATION.Get(UsageCribBin);
            }
            else if (IsFlagSet(TransferFlags.ResetTransfer))
            {
                // On reset, the earlier TROUT or TROX transaction with usage and this Counter as
                // RelatedKey shows where usage was counted. Onsite usage used its own bin; any
                // other type used its usage bin.
                TRANS transUsage = TRANS.GetFirst("TypeDescription IN ('TROUT', 'TROX') AND UsageType > 0 AND RelatedKey={0}", string.Empty, Counter.ToString());
                if (transUsage != null)
                {
                    sOldTransferUsageCribBin = transUsage.UsageType == (int)IssueManager.UsageType.Onsite
                                                   ? transUsage.CribBin
                                                   : transUsage.UsageCribBin;
                    if (!sOldTransferUsageCribBin.Equals(CribBinFrom))
                    {
                        stOldTransferUsage = STATION.Get(sOldTransferUsageCribBin);
                    }
                }
            }

            #endregion

            // Added for Site Management
            bool siteSplit = IsIntersiteTransfer() && Serialized &&
                             ToSiteNo == SiteProfile.GetCurrentSiteNo() && string.IsNullOrEmpty(SerialId);
            // Serialized units arriving at this site without a serial are processed one at a time,
            // each with a newly assigned serial.
            if (siteSplit)
            {
                /// Assure that there is a serial ID and a single quantity for a transfer in which the source location 
                /// is another site or it is serialized.  Splits the 'incoming' transfer in two - if there is not a serial ID 
                /// then only a single non-serialized item is 'processed'.
                if (TsfQuantity > 1)
                {
                    // A splitter built with quantity 1 is saved, and this run continues with one
                    // unit.
                    TransferSplitter splitTransfer = TransferSplitter.Create(T, this, 1);
                    splitTransfer.Update(context);
                    TsfQuantity = 1;
                }

                // The row is read again after AssignSerialID wrote the serial to the stored row,
                // so later writes to T keep it.
                if (AssignSerialID(context))
                    T = T.Refresh();
                else
                    throw new InvalidOperationException(string.Format(Resources.IDS_MSG_COULDNOTASSIGNSERIALID, ItemNumber, Counter));
            }

            // REMOVE destination bin quantity from source bin
            if (bPrimary)
            {
                // Source bin quantity before the debit, which the sync helper needs.
                orgQuantity = stFrom.BinQuantity ?? 0;

                // Example: Quantity 10, BinQuantity 10, TsfQuantity 3 leaves both at 7. The
                // NoQuantity and NoBinQuantity flags skip each reduction.
                if (!IsFlagSet(TransferFlags.NoQuantity))
                    stFrom.Quantity = stFrom.Quantity.GetValueOrDefault(0) + -TsfQuantity;

                if (!IsFlagSet(TransferFlags.NoBinQuantity))
                    stFrom.BinQuantity = stFrom.BinQuantity.GetValueOrDefault(0) + -TsfQuantity;

                // Usage is counted at the source for these stocking types and for stock-item
                // assembly completion. It goes to the old usage bin when one is known.
                if ((TransferType == TransferTypes.CribStocking) ||
                    (TransferType == TransferTypes.OfflineUsage) ||
                    (TransferType == TransferTypes.SatelliteStocking) ||
                    (TransferType == TransferTypes.AssemblyCompletion && invHere.IsItemType(ItemTypes.Stock)))
                {
                    bStockUsage = true;
                    if (stOldTransferUsage != null)
                        stOldTransferUsage.UsageThisMonth = stOldTransferUsage.UsageThisMonth.GetValueOrDefault(0) + TsfQuantity;
                    else
                        stFrom.UsageThisMonth = stFrom.UsageThisMonth.GetValueOrDefault(0) + TsfQuantity;
                }
                else if (PODetailID == 0 &&
                    stFrom.CribObject.IsCribOrderType(CribOrderTypes.Replenish) &&
                    CribFrom != CribTo)
                {
                    // Usage is also counted when moving out of a replenish-type crib into another
                    // crib with no PO line.
                    bStockUsage = true;
                    if (stOldTransferUsage != null)
                        stOldTransferUsage.UsageThisMonth = stOldTransferUsage.UsageThisMonth.GetValueOrDefault(0) + TsfQuantity;
                    else
                        stFrom.UsageThisMonth = stFrom.UsageThisMonth.GetValueOrDefault(0) + TsfQuantity;
                }

                // Out transaction for the source: SCRAP with type "6" when scrapping, TROX for
                // inter-item, and otherwise TROUT with type "0" and RelatedKey set to Counter,
                // which the reset lookup searches for.
                trx = TRANS.Create(stFrom, string.Empty);
                if (!string.IsNullOrEmpty(OvrEmployee))
                    trx.Employee = OvrEmployee;

                if (IsFlagSet(TransferFlags.ScrapOut))
                {
                    trx.Type = "6";
                    trx.TypeDescription = "SCRAP";
                }
                else
                    if (IsInterItemTransfer())
                    {
                        trx.TypeDescription = "TROX";
                        trx.SubType = (int)TransferType;
                    }
                    else
                    {
                        trx.Type = "0";
                        trx.TypeDescription = "TROUT";
                        trx.RelatedKey = Counter.ToString();
                        trx.SubType = (int)TransferType;

                        if (IsIntersiteTransfer())
                            trx.OtherSiteNo = ToSiteNo;
                    }

                // Cost is unitCost times quantity, or zero without a cost. Example: 2.50 times 3
                // gives 7.50.
                trx.Quantity = TsfQuantity;
                trx.Transdate = (syncBatchTrans ? mgr.BatchTransDate : dtNow);
                trx.Cost = unitCost.GetValueOrDefault(0) * trx.Quantity;
                trx.SerialID = SerialId;
                // OtherCribBin records the loaded destination bin (possibly redirected for
                // rework), or else the CribBinTo text.
                if (stTo != null)
                    trx.OtherCribBin = stTo.CribBin;
                else
                    if (!string.IsNullOrEmpty(CribBinTo))
                        trx.OtherCribBin = CribBinTo;

                // The lot helper, primed with LotNo earlier, sets the transaction's lot and
                // adjusts lot quantities for the source.
                if (TrackLotNumber)
                    mgr.LotHelper.AdjustLotNumber(context, trx, false);

                if (syncBatchTrans)
                {
                    long origBinQty = orgQuantity;

                    // The helper recomputes the bin quantity as of the transaction date and
                    // returns both the transaction's and the station's new values. An unchanged
                    // quantity sets Status 2.
                    mgr.TransSyncHelper.GetStationAndTransBinQty(trx.Transdate.Value, stFrom.CribBin, ref transBinQty, ref orgQuantity, TsfQuantity);

                    trx.Binqty = transBinQty;
                    stFrom.BinQuantity = orgQuantity;

                    if (origBinQty == orgQuantity)
                        trx.Status = (short)2;
                }

                // The home crib decision is applied as soon as the source is debited.
                if (Serialized)
                    UpdateHomeCrib(context);

                if (bStockUsage)
                {
                    // Usage charged to the old usage bin is StockUsage naming that bin and item;
                    // otherwise it is Onsite.
                    if (stOldTransferUsage != null && stOldTransferUsage.CribBin.Equals(UsageCribBin))
                    {
                        trx.UsageType = (byte)IssueManager.UsageType.StockUsage;
                        trx.UsageCribBin = stOldTransferUsage.CribBin;
                        trx.UsageItemNumber = stOldTransferUsage.Item;
                    }
                    else
                    {
                        trx.UsageType = (byte)IssueManager.UsageType.Onsite;
                    }
                }

                // The transaction is saved before its reason detail so the detail can refer to it.
                trx.UpdateAndSetBatchId(context, mgr);

                if (!string.IsNullOrEmpty(TransReasonCode))
                    TRANSDETAIL.CreateAndSave(context, trx, TransReasonCode, null);

                // Statistics are queued, and the out-of-stock check receives the new transaction
                // number.
                stFrom.DelayedUpdateBin(DelayedUpdateFlags.LocationStatistic);

                stFrom.CheckCribOutOfStock(trx.Transnumber);
                

                if (T != null)
                {
                    // When the stored row's source bin differs from the bin actually debited and
                    // its primary, that bin's average-cost totals are refreshed too.
                    if (!string.IsNullOrEmpty(T.CribBinFrom) && !T.CribBinFrom.Equals(stFrom.CribBin) &&
                        !T.CribBinFrom.Equals(stFrom.PrimaryCribBin))
                        STATION.DelayedUpdateBin(T.CribBinFrom, DelayedUpdateFlags.AverageCostRunningTotals);
                }

                // The old usage bin is saved only if the usage update changed it.
                if (stOldTransferUsage != null && stOldTransferUsage.IsDirty)
                {
                    stOldTransferUsage.DelayedUpdateBin(DelayedUpdateFlags.LocationStatistic);
                    stOldTransferUsage.Update(context);
                }
                
                if (schedulePriceChange && pendingPrice != null)
                {
                    // A pending change larger than TsfQuantity is reduced, e.g. 10 minus 4 leaves
                    // 6. Otherwise its consignment, override price and price type are applied to
                    // the bin, with StandardCost when it has a price but no type, and the record
                    // is removed.
                    if (TsfQuantity < pendingPrice.Quantity)
                    {
                        // Deduct from the pending price record.
                        pendingPrice.Quantity = pendingPrice.Quantity - TsfQuantity;
                    }
                    else
                    {
                        // Set Consignment.
                        if (!pendingPrice.Consignment.HasValue)
                            stFrom.Consignment = null;
                        else
                            stFrom.Consignment = pendingPrice.Consignment;

                        if (pendingPrice.IssuePrice != null)
                        {
                            // Set OverrideIssuePrice.
                            stFrom.OverrideIssuePrice = pendingPrice.IssuePrice;

                            // Set PriceType.
                            if (pendingPrice.PriceType == null)
                                stFrom.PriceType = (short)PriceTypes.StandardCost;
                            else
                                stFrom.PriceType = (short)pendingPrice.PriceType;
                        }
                        else
                        {
                            stFrom.OverrideIssuePrice = null;
                            stFrom.PriceType = null;
                        }

                        // Delete the pending price change record.
                        stFrom.PendingPriceList.Remove(pendingPrice);
                    }
                }

                // The source bin is saved once, after the quantity, usage and pending price
                // changes.
                stFrom.Update(context);
            }

            #region Track

            // A new tracking station is seeded with TsfQuantity, or an existing one is re-keyed.
            // The TRACK transaction records the move, with OtherCribBin set to the old tracking
            // bin.
            if (IsFlagSet(TransferFlags.Track))
            {
                string oldTrackBin = string.Empty;
                if (stTrack == null)
                {
                    stTrack = STATION.Create();
                    InitTrackingCribBin(stTrack);
                }
                else
                {
                    oldTrackBin = stTrack.CribBin;
                    MoveTrackingCribBin(stTrack);
                }

                stTrack.Update(context, false);

                trx = TRANS.Create(stTrack, "TRACK", (syncBatchTrans ? mgr.BatchTransDate : dtNow));
                trx.Quantity = TsfQuantity;
                trx.SerialID = SerialId;
                
                if (!string.IsNullOrEmpty(OriginalSerialId) && !OriginalSerialId.Equals(SerialId))
                    trx.RelatedKey = OriginalSerialId;

                trx.OtherCribBin = oldTrackBin;
                if (LotNo != 0)
                    trx.LotNo = LotNo;
                trx.SubType = (int)TransferType;
                
                if (IsIntersiteTransfer())
                    trx.OtherSiteNo = ToSiteNo;
                
                trx.UpdateAndSetBatchId(context, mgr);

                // The new tracking bin is recorded so that the row update below stores it.
                TrackingCribBin = stTrack.CribBin;
            }

            #endregion Track

            #region Transfer To

            if (toPrimary)
            {
                // Reset so that only the destination's own usage decides the usage type of its
                // transaction.
                bStockUsage = false; // Reset our usage flag.

                // DoDisassemblyTransfer adds usage at the destination but no quantity; the SCRAP
                // transaction follows below.
                if (TransferType == TransferTypes.DoDisassemblyTransfer)
                {
                    bStockUsage = true;
                    stTo.UsageThisMonth = stTo.UsageThisMonth.GetValueOrDefault(0) + TsfQuantity;
                }
                else
                {
                    // Average cost is computed from the pre-credit quantities, so it must run
                    // before the quantity changes. It runs only for a matching source item,
                    // inter-item transfers or tracking transfers.
                    if ((stFrom != null && stFrom.Item == stTo.Item) || (IsInterItemTransfer()) || TransferType == TransferTypes.TrackingTransfer)
                    {
                        // Need to compute the average price before we change the quantity
                        BOL.Util.AverageCostComputers.ComputeNewAverageCost(context, IsInterItemTransfer() ? iNew : null, stTo, stPrimary, TsfQuantity, unitCost ?? 0, true);

                        if (stPrimary != null)
                            stPrimary.Update(context);

                        if (IsInterItemTransfer())
                            iNew.Update(context);
                    }

                    // If the station is updated when it is 'lot-tagged' then zero it out of the lot.
                    if (GlobalSettingsCache.Get("Options", "EnforceOneLotperBin", false) || stTo.StationLotNo != null)
                    {
                        // An empty lot-tracked destination takes the incoming lot: the last
                        // transaction's lot if any, otherwise LotNo. A bin holding stock keeps its
                        // lot.
                        int? lotNoIn = trx != null ? trx.LotNo : (LotNo != 0 ? LotNo : (int?)null);
                        if (stTo.IsTrackLotNumber &&
                            stTo.StationLotNo.GetValueOrDefault(0) != lotNoIn.GetValueOrDefault(0) &&
                            stTo.BinQuantity.GetValueOrDefault(0) == 0)
                        {
                            stTo.StationLotNo = lotNoIn;
                        }
                    }

                    // The credit adds TsfQuantity to Quantity, and to BinQuantity unless
                    // NoBinQuantity is set.
                    stTo.Quantity = stTo.Quantity.GetValueOrDefault(0) + TsfQuantity;

                    if (!IsFlagSet(TransferFlags.NoBinQuantity))
                        stTo.BinQuantity = stTo.BinQuantity.GetValueOrDefault(0) + TsfQuantity;
                }

                // Outside a reset, component disassembly of a stock item or a replenish-crib move
                // without a PO line reduces destination usage by TsfQuantity.
                if (!IsFlagSet(TransferFlags.ResetTransfer))
                {
                    if (TransferType == TransferTypes.ComponentDisassembly && ItemType == ItemTypes.Stock)
                    {
                        stTo.UsageThisMonth = stTo.UsageThisMonth.GetValueOrDefault(0) - TsfQuantity;
                        bStockUsage = true;
                    }

                    else if (PODetailID == 0 && TransferType != TransferTypes.DoDisassemblyTransfer && stTo.CribObject.IsCribOrderType(CribOrderTypes.Replenish) && CribFrom != CribTo)
                    {
                        stTo.UsageThisMonth = stTo.UsageThisMonth.GetValueOrDefault(0) - TsfQuantity;
                        bStockUsage = true;
                    }
                }


                // TRIN or TRIX records the destination gain as a negative quantity. Example: -3
                // times 2.50 gives a cost of -7.50.
                trx = TRANS.Create(stTo, (IsInterItemTransfer() ? "TRIX" : "TRIN"), (syncBatchTrans ? mgr.BatchTransDate : dtNow));
                if (!string.IsNullOrEmpty(OvrEmployee))
                    trx.Employee = OvrEmployee;
                trx.Quantity = -TsfQuantity;
                trx.Cost = deltaPrice.GetValueOrDefault(0) * trx.Quantity;
                trx.SerialID = SerialId;

                // A reset links to this Counter; otherwise an original serial that differs is
                // linked.
                if (IsFlagSet(TransferFlags.ResetTransfer))
                    trx.RelatedKey = Counter.ToString();
                else if (!string.IsNullOrEmpty(OriginalSerialId) && !OriginalSerialId.Equals(SerialId))
                    trx.RelatedKey = OriginalSerialId;

                trx.OtherCribBin = CribBinFrom;

                // AdjustLotNumber: because of the 'AutoLocalState', this is a kind of dual purpose method.
                // Here, all we are doing by calling this method is associating a paritcular bin quantity
                // to a particular lot number.  Technically, in this instance, it doesn't change the lot info.
                // itself.  The PREVIOS time we called it, the lot information was held static in between 
                // the two calls, so what this does here, is assure that the original destination bin amount
                // is stored in the transaction.
                mgr.LotHelper.AdjustLotNumber(context, trx, false);

                // The same batch sync as the source, applied to the destination with -TsfQuantity.
                if (syncBatchTrans)
                {
                    long origBinQty = nOrgDestinationQty;

                    mgr.TransSyncHelper.GetStationAndTransBinQty(trx.Transdate.Value, stTo.CribBin, ref transBinQty, ref nOrgDestinationQty, -TsfQuantity);
                    
                    if (origBinQty == nOrgDestinationQty)
                        trx.Status = (short)2;

                    trx.Binqty = transBinQty;
                    stTo.BinQuantity = nOrgDestinationQty;
                }

                // A reset reverses usage by adding the negative transaction quantity to the bin
                // found earlier. Example: usage 8 plus -3 gives 5. When neither the old usage bin
                // nor the destination matches, the run throws.
                if (!string.IsNullOrEmpty(sOldTransferUsageCribBin) && IsFlagSet(TransferFlags.ResetTransfer))
                {
                    if (stOldTransferUsage != null && sOldTransferUsageCribBin.Equals(stOldTransferUsage.CribBin))
                    {
                        stOldTransferUsage.UsageThisMonth = stOldTransferUsage.UsageThisMonth.GetValueOrDefault(0) + trx.Quantity;

                        trx.UsageType = (byte)IssueManager.UsageType.StockUsage;
                        trx.UsageCribBin = stOldTransferUsage.CribBin;
                        trx.UsageItemNumber = stOldTransferUsage.Item;

                    }
                    else if (sOldTransferUsageCribBin.Equals(stTo.CribBin))
                    {
                        stTo.UsageThisMonth = stTo.UsageThisMonth.GetValueOrDefault(0) + trx.Quantity.GetValueOrDefault(0);
                        trx.UsageType = (byte)IssueManager.UsageType.Onsite;
                    }
                    else
                        throw new InvalidOperationException();

                    if (stOldTransferUsage != null && stOldTransferUsage.IsDirty)
                    {
                        stOldTransferUsage.DelayedUpdateBin(DelayedUpdateFlags.LocationStatistic);
                        stOldTransferUsage.Update(context);
                    }
                }
                else if (bStockUsage)
                {
                    // Any usage change made at the destination above marks the transaction as
                    // Onsite.
                    trx.UsageType = (byte)IssueManager.UsageType.Onsite;
                }

                trx.SubType = (int)TransferType;
                // On the incoming side, OtherSiteNo names the source site.
                if (IsIntersiteTransfer())
                    trx.OtherSiteNo = FromSiteNo;

                trx.UpdateAndSetBatchId(context, mgr);

                if (TransferType == TransferTypes.DoDisassemblyTransfer)
                {
                    // DoDisassemblyTransfer writes its SCRAP transaction here when only a serial
                    // status is changing or the item is not serialized. Serialized scrapping is
                    // handled by the status change further on.
                    if (IsFlagSet(TransferFlags.SerialStatus) || !Serialized)
                    {
                        trx = TRANS.Create(stTo, "SCRAP", (syncBatchTrans ? mgr.BatchTransDate : dtNow));
                        trx.Quantity = TsfQuantity;
                        trx.Cost = deltaPrice.GetValueOrDefault(0) * trx.Quantity;
                        trx.SerialID = SerialId;
                        trx.OtherCribBin = CribBinFrom;

                        trx.UpdateAndSetBatchId(context, mgr);

                        if (!string.IsNullOrEmpty(TransReasonCode))
                            TRANSDETAIL.CreateAndSave(context, trx, TransReasonCode, null);

                        trx.Update(context);
                    }
                }

                if (T != null)
                {
                    // As for the source, the stored row's old destination bin has its average-cost
                    // totals refreshed when it differs.
                    if (!string.IsNullOrEmpty(T.CribBinTo) && !T.CribBinTo.Equals(stTo.CribBin) &&
                        !T.CribBinTo.Equals(stTo.PrimaryCribBin))
                        STATION.DelayedUpdateBin(T.CribBinTo, DelayedUpdateFlags.AverageCostRunningTotals);
                }

                // Statistics are queued before the destination is saved.
                stTo.DelayedUpdateBin(DelayedUpdateFlags.TransferStatistic | DelayedUpdateFlags.UsageStatistic | DelayedUpdateFlags.AverageCostRunningTotals);
                stTo.Update(context);

                if (Serialized)
                    UpdateHomeCrib(context);
            }

            #endregion Transfer To

            // Without Track, a tracking bin is no longer needed: generated bins and items are
            // deleted and the field is cleared, so the row stops pointing at it.
            if (!IsFlagSet(TransferFlags.Track) && !string.IsNullOrEmpty(TrackingCribBin))
            {
                // Once complete, we must remove any tracking bins (and empty items)
                if (stTrack != null)
                    DeleteTrackingBinAndItem(context, stTrack);
                TrackingCribBin = string.Empty;
            }

            #region Update Transfer

            // The row update runs only for a stored row.
            if (Counter != 0)
            {
                T.SerialId = SerialId;
                T.TrackingCribBin = TrackingCribBin;
                T.TrackingCrib = (short)TrackingCrib;
                // When the source was debited, the actual cost and a changed source bin are
                // written back to the row.
                if (bPrimary)
                {
                    if (unitCost != null)
                        T.UnitCost = unitCost;

                    if (!string.IsNullOrEmpty(CribBinFrom) && !CribBinFrom.Equals(T.CribBinFrom))
                    {
                        T.CribBinFrom = CribBinFrom;
                        T.CribFrom = (short)STATION.CribOf(CribBinFrom);
                    }
                }
                // A changed destination is written back, except on reset, where CribBinTo was set
                // to the source.
                if (!IsFlagSet(TransferFlags.ResetTransfer) && !string.IsNullOrEmpty(CribBinTo) && !CribBinTo.Equals(T.CribBinTo))
                {
                    T.CribBinTo = CribBinTo;
                    T.CribTo = (short)STATION.CribOf(CribBinTo);
                }
                // A reset clears the lot; otherwise the row adopts LotNo when it has no lot yet.
                if (IsFlagSet(TransferFlags.ResetTransfer))
                    T.LotNo = null;
                else if (T.LotNo == null && LotNo != 0)
                    T.LotNo = LotNo;

                // FillAndKill is on by default and forced off by the NoFillAndKill flag, for
                // component disassembly and for assembly completion.
                bool wantFnK = GlobalSettingsCache.Get("Options", "FillAndKill", true);

                // make sure things still work when FnK disabled
                if (IsFlagSet(TransferFlags.NoFillAndKill) || TransferType == TransferTypes.ComponentDisassembly || TransferType == TransferTypes.AssemblyCompletion)
                    wantFnK = false;

                #region FnK Cases

                // Initiation or tracking: quantities in transit are adjusted, but the row is kept.
                if (IsFlagSet(TransferFlags.InitiateOnly | TransferFlags.Track))
                {
                    // Assume this is for initiate only and go through logic without changing quantity
                    if (TransferStatus != TransferStatuses.TransferInProgress)
                    {
                        // On first initiation the tracking bin is set to TsfQuantity and the
                        // pending order is removed from the row; SyncMyTracks with zero deletes
                        // it.
                        SyncMyTracks(context, TsfQuantity, 0);
                        T.PendingOrderID = 0;

                        // A partial initiation, e.g. 6 of 10, splits the row when FillAndKill is
                        // off and the transfer is not intersite. Otherwise the row's quantity
                        // shrinks to 6.
                        if (TsfQuantity < T.Quantity)
                        {

                            if (!wantFnK && !IsIntersiteTransfer())
                            {
                                TransferSplitter.Create(T, this, TsfQuantity, true, string.Empty).Update(context);
                                CounterToAutoPrint = T.Counter;
                            }
                            else
                            // CPM-4602
                            {
                                Quantity = TsfQuantity;
                                T.Quantity = TsfQuantity;
                            }
                        }
                        else if (TsfQuantity > T.Quantity)
                        // CPM-4602
                        {
                            // Initiating more than requested raises both Quantity and the row
                            // quantity to TsfQuantity.
                            T.Quantity = Quantity = TsfQuantity;
                        }

                        // The row now records that the goods have left the source.
                        T.TransferStatus = (byte)TransferStatuses.TransferInProgress;
                    }
                    else if (IsFlagSet(TransferFlags.UpdateQuantity))
                    {
                        // Updating an in-progress quantity to zero cancels it: the tracks are
                        // removed, the site transfer is completed and the row is deleted.
                        if (TsfQuantity == 0)
                        {
                            SyncMyTracks(context, 0, 0);
                            SiteTransfersSynchronizer.UpdateSiteTransfer(context, T, SiteTransferFlags.UST_COMPLETE);

                            T.Delete(context);
                        }
                        else
                        {
                            // A smaller quantity splits the row when FillAndKill is off and the
                            // transfer is not intersite. Otherwise the tracking bin, pending order
                            // and row are set to TsfQuantity.
                            if (!wantFnK && TsfQuantity < Quantity && !IsIntersiteTransfer())
                            {
                                TransferSplitter splitter = TransferSplitter.Create(T, this, TsfQuantity, true, string.Empty);
                                splitter.Update(context);
                                CounterToAutoPrint = T.Counter;
                            }
                            else
                            {
                                SyncMyTracks(context, TsfQuantity, TsfQuantity);
                                T.Quantity = TsfQuantity;
                            }

                            T.Update(context);
                        }
                    }
                }
                else if (IsFlagSet(TransferFlags.ResetTransfer))
                {
                    // A reset reopens the row; the tracking bin was cleared above.
                    T.TransferStatus = (byte)TransferStatuses.Open;
                }
                else if (TsfQuantity >= Quantity || IsFlagSet(TransferFlags.UpdateQuantity))
                {
                    // When item is FULLY transfer so that we normally remove record
                    SyncMyTracks(context, 0, 0);
                    // Full completion, or an UpdateQuantity request, removes the tracks, completes
                    // the site transfer and deletes the row.
                    SiteTransfersSynchronizer.UpdateSiteTransfer(context, T, SiteTransferFlags.UST_COMPLETE);

                    // Added for Site Management Implementation.
                    T.Delete(context);

                }
                else if (TransferStatus != TransferStatuses.TransferInProgress && wantFnK)
                {
                    // A partial completion of a transfer not yet in progress, with FillAndKill on,
                    // still deletes the row; the rest is dropped. Example: 6 of 10 completed
                    // leaves no row.
                    SyncMyTracks(context, TsfQuantity, 0);
                    SiteTransfersSynchronizer.UpdateSiteTransfer(context, T, SiteTransferFlags.UST_COMPLETE);

                    // Added for Site Management Implementation.
                    T.Delete(context);
                }
                else if (T.TransferStatus == (byte)TransferStatuses.TransferInProgress &&
                         IsFlagSet(TransferFlags.CompleteTransfer) && T.Quantity > TsfQuantity)
                {
                    // Added to handle setting of Complete flags when a partial quantity of a fixed full quantity already 
                    // initiated transfer is being completed. (see comments in other instances for purpose)

                    T.Quantity -= TsfQuantity;
                    // A partial completion of an in-progress transfer keeps the remainder.
                    // Example: 10 stored, 4 completed leaves 6, and the tracking bin and pending
                    // order are set to 6.
                    SyncMyTracks(context, T.Quantity.Value, T.Quantity.Value);
                }
                else
                {
                    // In the remaining cases FillAndKill reduces the row; otherwise a larger row
                    // is split and the new row remembered.
                    if (wantFnK)
                    {
                        T.Quantity -= TsfQuantity;
                        SyncMyTracks(context, T.Quantity.Value, T.Quantity.Value);
                    }
                    else if (T.Quantity > TsfQuantity)
                    {
                        TransferSplitter splitter = TransferSplitter.Create(T, this, TsfQuantity, true, string.Empty);
                        splitter.Update(context);
                        CounterToAutoPrint = T.Counter;
                        _nextTransfer = splitter.NewTransfer;
                    }

                    // When completing, the row is deleted after the split.
                    if (IsFlagSet(TransferFlags.CompleteTransfer))
                    {
                        SiteTransfersSynchronizer.UpdateSiteTransfer(context, T, SiteTransferFlags.UST_COMPLETE);
                        // Added for Site Management Implementation.
                        T.Delete(context);
                    }

                    // Following the above split transfer logic, the purchase needs that were desired to be
                    // fulfilled by this site transfer have not had their quantities updated to reflect the 
                    // transfer being split another time.  The change here flags that as an option.

                    // Initiating a site transfer that will be later completed through control of MobilePrireZa.exe
                    // will invoke the changed condition.

                    if (TransferStatus != TransferStatuses.TransferInProgress && SaveForceOrder == 0)
                    {
                        #region Delete Transfer Created to Fulfill Purchase or Stock Needs

                        // For stocking and surplus types without SaveForceOrder, the split-off row
                        // is remembered and may be deleted for its purchase need at the end.
                        if (TransferType == TransferTypes.SatelliteStocking ||
                            TransferType == TransferTypes.OfflineUsage ||
                            TransferType == TransferTypes.LocalSurplus ||
                            TransferType == TransferTypes.LocalExcess ||
                            TransferType == TransferTypes.CribStocking ||
                            TransferType == TransferTypes.OffsiteSurplus)
                        {
                            _previousTransfer = _nextTransfer;
                        }

                        #endregion
                    }
                }

                // The row is saved only if changed, and its site copy is synced with
                // UST_UNSPECIFIED first.
                if (T.IsDirty)
                {
                    SiteTransfersSynchronizer.UpdateSiteTransfer(context, T, SiteTransferFlags.UST_UNSPECIFIED);
                    T.Update(context);
                }
                #endregion

            }

            #endregion

            #region Move items about, set statuses, etc.

            // A failed AssembleSerialId for a serialized assembly completion is recorded in
            // ErrorMessage, but the run continues and Complete is still set.
            if (bPrimary && !IsFlagSet(TransferFlags.SerialStatus | TransferFlags.InitiateOnly | TransferFlags.Track) &&
                Serialized && TransferType == TransferTypes.AssemblyCompletion &&
                !SerialItemManager.SerialItemManager.AssembleSerialId(SerialId, KitSerialId))
            {
                ErrorMessage = Resources.IDS_ERR_TRANSFERNOTRECORDED; // CPM-9305
            }

            // MOVE to scrap bin, if scrapping
            if (toPrimary)
            {
                if (TransferType == TransferTypes.DoDisassemblyTransfer)
                {
                    // Moving to scrap
                    if (!IsFlagSet(TransferFlags.SerialStatus) && Serialized)
                    {
                        // A serialized DoDisassemblyTransfer sets the serial to Reject for
                        // assembly items and Scrapped otherwise. On success a SCRAP transaction is
                        // written.
                        if (!SerialItemManager.StatusSetter.Create(SerialId, invHere.IsItemType(ItemTypes.Assy) ? GaugeStatuses.Reject : GaugeStatuses.Scrapped, null, -1, null,
                            default(TransferTypes), SerialStatusTransitionFlags.UpdateDotNetObject | SerialStatusTransitionFlags.ForceKeepOpenStatus).SetStatus(context))
                        {
                            GaugeStatuses cur = iSerial != null ? (GaugeStatuses?)iSerial.Status ?? GaugeStatuses.Empty : GaugeStatuses.Available;
                            if (!SerialStatusTransition.StatusAllowsCribBin(cur))
                                cur = GaugeStatuses.Available;

                            SerialItemManager.StatusSetter.Create(SerialId, cur, CribBinTo, -1, null,
                                TransferTypes.ManualTransfer, SerialStatusTransitionFlags.UpdateDotNetObject | SerialStatusTransitionFlags.ForceCheckInOnClosed);
                        }
                        else
                        {
                            trx = TRANS.Create(stTo, "SCRAP", (syncBatchTrans ? mgr.BatchTransDate : dtNow));
                            trx.Quantity = TsfQuantity;
                            trx.Cost = deltaPrice.GetValueOrDefault(0) * trx.Quantity;
                            trx.SerialID = SerialId;

                            trx.UpdateAndSetBatchId(context, mgr);

                            if (!string.IsNullOrEmpty(TransReasonCode))
                                TRANSDETAIL.CreateAndSave(context, trx, TransReasonCode, null);

                            trx.Update(context);
                        }
                    }
                }
                else if (TransferType == TransferTypes.DisassemblyCompletion)
                {

                    // DisassemblyCompletion records rework for the destination bin and TsfQuantity
                    // under the manager's batch id. The manager adopts the record's batch id when
                    // it has none yet.
                    Rework.ItemToRework r = ItemToRework.Create(CribBinTo, TsfQuantity,
                                                                                "5",
                                                                                "BNTPN",
                                                                                -1, mgr.BatchId, TransReasonCode, -1);
                    r.Update(context);

                    if (mgr.BatchId <= 0)
                        mgr.BatchId = r.BatchId;
                }
                else if (!IsFlagSet(TransferFlags.SerialStatus) && Serialized)
                {
                    // Other serialized moves keep the serial's status when it allows a bin,
                    // otherwise use Available, and place it in CribBinTo. On failure the run stops
                    // without Complete after stock has already moved in context.
                    GaugeStatuses cur = iSerial != null ? (GaugeStatuses?)iSerial.Status ?? GaugeStatuses.Empty : GaugeStatuses.Available;
                    if (!SerialStatusTransition.StatusAllowsCribBin(cur))
                        cur = GaugeStatuses.Available;
                    SerialItemManager.StatusSetter st = SerialItemManager.StatusSetter.Create(SerialId, cur, CribBinTo, -1, null,
                        default(TransferTypes), SerialStatusTransitionFlags.UpdateDotNetObject | SerialStatusTransitionFlags.ForceKeepOpenStatus | SerialStatusTransitionFlags.ForceCheckInOnClosed);

                    if (!st.SetStatus(context))
                    {
                        ErrorMessage = Resources.IDS_ERR_TRANSFERNOTRECORDED;
                        if (st.BrokenRulesCollection.Count > 0)
                            ErrorMessage += ": " + st.BrokenRulesCollection.ToString();

                        return;
                    }
                }
            }

            // Update Tracking SerialID status and cribbin.
            if (IsFlagSet(TransferFlags.Track) && Serialized && !string.IsNullOrEmpty(SerialId))
            {
                // A tracked serial gets the same status rule and is placed in TrackingCribBin.
                GaugeStatuses cur;
                if (iSerial == null)
                    cur = GaugeStatuses.Available;
                else
                    cur = (GaugeStatuses?)iSerial.Status ?? GaugeStatuses.Empty;

                if (!SerialStatusTransition.StatusAllowsCribBin(cur))
                    cur = GaugeStatuses.Available;

                SerialItemManager.StatusSetter st = SerialItemManager.StatusSetter.Create(SerialId, cur, TrackingCribBin, -1, null,
                    default(TransferTypes), SerialStatusTransitionFlags.UpdateDotNetObject);

                if (!st.SetStatus(context))
                {
                    ErrorMessage = Resources.IDS_ERR_TRANSFERNOTRECORDED;
                    if (st.BrokenRulesCollection.Count > 0)
                        ErrorMessage += ": " + st.BrokenRulesCollection.ToString();

                    return;
                }
            }

            // Final Assembly

            if (IsFlagSet(TransferFlags.CompleteTransfer) && !string.IsNullOrEmpty(KitSerialId))
            {
                // Completing a component that belongs to a kit serial rechecks the kit's assembly
                // status.
                SerialItemManager.StatusSetter.CheckSerialIDAssemblyStatus(context, KitSerialId);
            }

            // Condition 12 - Disassembly
            if (IsFlagSet(TransferFlags.CompleteTransfer) &&
                (TransferType == TransferTypes.ComponentDisassembly) &&
                iSerial != null && CribTo == 0 &&
                string.IsNullOrEmpty(KitSerialId) && string.IsNullOrEmpty(CribBinTo))
            {
                // A completed component disassembly with a serial but no destination bin or crib
                // and no kit serial scraps the serial.
                SerialItemManager.StatusSetter st = SerialItemManager.StatusSetter.Create(SerialId, GaugeStatuses.Scrapped, null, -1, null,
                    default(TransferTypes), SerialStatusTransitionFlags.UpdateDotNetObject | SerialStatusTransitionFlags.ForceKeepOpenStatus | SerialStatusTransitionFlags.ForceCheckInOnClosed);

                if (!st.SetStatus(context))
                {
                    ErrorMessage = Resources.IDS_ERR_TRANSFERNOTRECORDED;
                    if (st.BrokenRulesCollection.Count > 0)
                        ErrorMessage += ": " + st.BrokenRulesCollection.ToString();

                    return;
                }
            }

            // Delete pending transfer created to fill a purchase order need if approved value in general preferences is set.

            if (_previousTransfer != null)
            {
                // The remembered split row is deleted only when the AutoDeleteSysTransfers option
                // is on.
                if (GlobalSettingsCache.Get("Purchasing", "AutoDeleteSysTransfers", false))
                    TransferManager.DeleteTransferIfNoLongerNeededForPurchaseNeed(_previousTransfer, Quantity);
            }

            // An initiation that printed no split row prints its own row.
            if (CounterToAutoPrint == 0 && IsFlagSet(TransferFlags.InitiateOnly))
            {
                CounterToAutoPrint = Counter;
            }

            #endregion 

            // Mark it as complete so that other objects can see if we are.
            Flags |= TransferFlags.Complete;
        }

        #endregion WORM TransferItem

        #region Transfer Others

        /// <summary>
        /// Gives a serialized transfer that arrived from another site without a serial ID a new
        /// serial of its item: the next ITEMSERIAL key (unless the DisableKeyGen_ITEMSERIAL option
        /// is set), saved in context and written on the stored TRANSFERS row. False when no serial
        /// ID can be made.
        /// </summary>
        private bool AssignSerialID(TransactionContext context)
        {
            // A request that already has a serial counts as success and nothing is written.
            if (!string.IsNullOrEmpty(SerialId))
                return true;
            if (GlobalSettingsCache.Get("Options", "DisableKeyGen_ITEMSERIAL", false))
                return false;
            INVENTRY item = INVENTRY.Get(ItemNumber);
            if (item == null)
                return false;

            // Keys are drawn until one names no existing serial record.
            string serialId = KeyGenerator.GetNextKey<ItemSerial>();
            while (ItemSerial.Get(serialId) != null)
                serialId = KeyGenerator.GetNextKey<ItemSerial>();

            ItemSerial itemSerial = ItemSerial.CreateFromItem(item, serialId);
            itemSerial.Update(context);

            // The stored row is read in context. When it is missing the result is false, although
            // the new serial record has already been saved.
            Data.Transfers stored = Data.Transfers.Get(context, Counter);
            if (stored == null)
                return false;
            stored.SerialId = serialId;
            stored.Update(context);
            SerialId = serialId;
            return true;
        }

        /// <summary>
        /// Runs this single request through a new TransferManager. The result is false whenever the
        /// run ended without setting Complete, for example after an early stop with ErrorMessage.
        /// </summary>
        public bool TransferNow(TransactionContext context)
        {
            TransferManager mgr = TransferManager.Create();

            // Zero means the whole requested quantity.
            if (TsfQuantity == 0)
                TsfQuantity = Quantity;

            // If the transfer request is invalid, this will throw an exception.
            mgr.AddTransfer(this);
            mgr.Update(context);

            return IsFlagSet(TransferFlags.Complete);
        }

        #endregion Transfer Others

        #region Validation Rules
        /// <summary>
        /// Adds custom validation rules for this object.
        /// </summary>
        protected override void AddBusinessRules()
        {
            // Rules are keyed by property name, and each AddDependentProperty makes a change to
            // the first property re-run the rules of the second.
            base.AddBusinessRules();
            // TsfQuantity must be zero or more.
            ValidationRules.AddRule<TransferRequest, CommonRules.IntegerMinValueRuleArgs>(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs("TsfQuantity", 0));
            ValidationRules.AddRule<TransferRequest>(QuantityAvailable, "TsfQuantity");
            // Changing the source bin or its BinQuantity rechecks whether TsfQuantity is
            // available.
            ValidationRules.AddDependentProperty("CribBinFrom", "TsfQuantity");
            ValidationRules.AddDependentProperty("BinQuantity", "TsfQuantity");
            // Changing the source bin refreshes BinQuantity and fills an unset LotNo from that
            // bin.
            ValidationRules.AddRule<TransferRequest>(UpdateAvailableQuantity, "CribBinFrom");
            ValidationRules.AddRule<TransferRequest>(InitLotNumber, "CribBinFrom");

            ValidationRules.AddRule<TransferRequest>(SourceAndDestinationMustBeDifferent, "CribBinFrom");
            ValidationRules.AddRule<TransferRequest>(SourceAndDestinationMustBeDifferent, "CribBinTo");
            // The pairing runs both ways, so changing either bin rechecks that the two differ.
            ValidationRules.AddDependentProperty("CribBinFrom", "CribBinTo", true);

            ValidationRules.AddRule<TransferRequest>(LotNumberRequiredForLotTrackedItem, "LotNo");
            ValidationRules.AddRule<TransferRequest>(EnforceOneLotperBin, "LotNo");
            ValidationRules.AddDependentProperty("ItemNumber", "LotNo");
            ValidationRules.AddDependentProperty("TrackLotNumber", "LotNo");
            // The lot rules re-run when the item, lot tracking or TsfQuantity changes.
            ValidationRules.AddDependentProperty("TsfQuantity", "LotNo");

            ValidationRules.AddRule<TransferRequest>(SerialIDStatusAllowsTransfer, "SerialId");
            ValidationRules.AddDependentProperty("TransferFlags", "SerialId");

            ValidationRules.AddRule<TransferRequest>(ScrapReasonCodeRequired, "TransReasonCode");
            ValidationRules.AddDependentProperty("TransferType", "TransReasonCode");

            // The status rule re-runs with TsfQuantity, because Flags 0 with TsfQuantity 0 counts
            // as valid.
            ValidationRules.AddRule<TransferRequest>(TransferStatusValid, "Flags");
            ValidationRules.AddDependentProperty("TsfQuantity", "Flags");

            ValidationRules.AddRule<TransferRequest>(WarnTransferSourceIsNotCurrentCrib, CribFromProperty);
            // The crib warnings depend on InitiateOnly and CompleteTransfer, so they re-run when
            // Flags change.
            ValidationRules.AddDependentProperty(FlagsProperty, CribFromProperty);

            ValidationRules.AddRule<TransferRequest>(WarnTransferDestinationIsNotCurrentCrib, CribToProperty);
            ValidationRules.AddDependentProperty(FlagsProperty, CribToProperty);

            // A non-empty ErrorMessage is shown as a broken rule on TransferStatusDescription.
            ValidationRules.AddRule<TransferRequest>(TransferErrorMessage, "TransferStatusDescription");
            ValidationRules.AddDependentProperty("ErrorMessage", "TransferStatusDescription");

            ValidationRules.AddRule<TransferRequest>(WarnIfOverReceiving, "TsfQuantity");
        }

        /// <summary>
        /// Fills an unset LotNo from the source bin's StationLotNo. It is skipped while CopyFields
        /// loads a row and never fails.
        /// </summary>
        protected static bool InitLotNumber(TransferRequest target, RuleArgs e)
        {
            if (!AutoLocalContext<bool>.GetCurrent("SKIPONELOTPERBINRULE")
                && target.LotNo == 0 && !string.IsNullOrEmpty(target.CribBinFrom))
            {
                target.LotNo = STATION.GetField<int>("StationLotNo", target.CribBinFrom);
            }
            return true;
        }

        /// <summary>
        /// Only a warning. Example: TsfQuantity 12 against Quantity 10 warns but still allows the
        /// transfer.
        /// </summary>
        protected static bool WarnIfOverReceiving(TransferRequest target, RuleArgs e)
        {
            bool result = true;
            if (target.TsfQuantity > target.Quantity)
            {
                e.Severity = RuleSeverity.Warning;
                e.Description = string.Format(Resources.IDS_TRANSFERQUANTITY_0_ISGREATERTHANTHEORIGINALAMOUNT_1, target.TsfQuantity, target.Quantity);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// A null BinQuantity counts as zero, and &amp;&amp; binds before ||. Moving more than the
        /// bin holds warns unless the transfer is AssemblyCompletion or SerialStatus with no source
        /// bin or crib; disassembly types never warn. Example: AssemblyCompletion, no source,
        /// TsfQuantity 5 gives no warning.
        /// </summary>
        protected static bool QuantityAvailable(TransferRequest target, RuleArgs e)
        {
            bool result = true;
            if (target.TsfQuantity > target.BinQuantity.GetValueOrDefault(0))
            {
                // Allow for insufficient bin quantity for assembly completion
                if (target.TransferType != TransferTypes.AssemblyCompletion &&
                    !target.IsFlagSet(TransferFlags.SerialStatus) ||
                    (!string.IsNullOrEmpty(target.CribBinFrom) || (target.CribFrom != 0)))
                {
                    // Allow for insufficient bin quantity for component disassembly; component may eventually be added to -- via the 
                    // DoAssemblyTransfer type - to assemble an item, as such the pull quantity is the most important thing when transferring
                    // to the Disassembly Bin (STATION.BinTypes.DisassemblyBin as opposed to the .CURRENT Bin)
                    if (!target.IsComponentDisassemblyTransfer())
                    {
                        e.Severity = RuleSeverity.Warning;
                        e.Description = Resources.IDS_INSUFFICIENTQUANTITYAVAILABLE;
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The same bin on the same site is an error, except on reset. Different sites may share a
        /// bin name.
        /// </summary>
        protected static bool SourceAndDestinationMustBeDifferent(TransferRequest target, RuleArgs e)
        {
            bool result = true;
            if (!target.IsFlagSet(TransferFlags.ResetTransfer) &&
                !string.IsNullOrEmpty(target.CribBinFrom) && target.CribBinFrom.Equals(target.CribBinTo)
                && target.FromSiteNo == target.ToSiteNo)
            {
                e.Severity = RuleSeverity.Error;
                e.Description = Resources.IDS_SOURCEDESTBINSMUSTBEDIFFERENT;
                result = false;
            }
            return result;
        }


        /// <summary>
        /// Checks only a serial that is not yet in progress and not only changing status. An
        /// ineligible serial is an error unless this is a final assembly with the serial in Empty
        /// status.
        /// </summary>
        protected static bool SerialIDStatusAllowsTransfer(TransferRequest target, RuleArgs e)
        {
            bool result = true;
            if (!string.IsNullOrEmpty(target.SerialId) && !target.IsFlagSet(TransferFlags.SerialStatus) && target.TransferStatus != TransferStatuses.TransferInProgress)
            {
                ItemSerial ser = target.ItemSerialObject;
                if (ser != null && !ser.StatusAllowsTransfer(target.TransferType))
                {
                    // Condition Eight
                    if (target.TransferStatus != TransferStatuses.TransferInProgress || (string.IsNullOrEmpty(ser.CribBin) || !ser.CribBin.Equals(target.TrackingCribBin)))
                    {
                        if (!(target.IsFinalAssemblyTransfer() && target.ItemSerialObject.IsStatus(GaugeStatuses.Empty)))
                        {
                            e.Severity = RuleSeverity.Error;
                            e.Description = string.Format(Resources.IDS_MSG_SERIALIDNOTELIGIBLEFORTRANSFER, target.SerialId);
                            result = false;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Moving any quantity of a lot-tracked item needs a lot number.
        /// </summary>
        protected static bool LotNumberRequiredForLotTrackedItem(TransferRequest target, RuleArgs e)
        {
            bool result = true;
            if (target.TrackLotNumber && target.TsfQuantity > 0 && target.LotNo == 0)
            {
                e.Severity = RuleSeverity.Error;
                e.Description = string.Format(Resources.IDS_LOTNUMBERREQUIRED, target.ItemNumber);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Also fills LotNo from the source like InitLotNumber, and is skipped while CopyFields
        /// loads a row. A lot-tracked destination with a lot, when the EnforceOneLotperBin option
        /// is on or the bin has a lot, accepts only that lot. With the option on, a lot-tracked bin
        /// with stock but no lot is an error.
        /// </summary>
        protected static bool EnforceOneLotperBin(TransferRequest target, RuleArgs e)
        {
            bool result = true;

            if (!AutoLocalContext<bool>.GetCurrent("SKIPONELOTPERBINRULE"))
            {
                STATION binTo = STATION.Get(target.CribBinTo);
                if (target.LotNo == 0 && !string.IsNullOrEmpty(target.CribBinFrom))
                    target.LotNo = STATION.GetField<int>("StationLotNo", target.CribBinFrom);
                if (target.TsfQuantity > 0 && binTo != null &&
                    (GlobalSettingsCache.Get("Options", "EnforceOneLotperBin", false) || binTo.StationLotNo != null)
                    && binTo.IsTrackLotNumber && binTo.StationLotNo.GetValueOrDefault(0) != 0)
                {
                    // Example: bin lot 7 holding 4 with request lot 9 is an error. Holding 0 only
                    // warns, and TransferItem then reassigns the bin's lot.
                    if (target.LotNo != binTo.StationLotNo)
                    {
                        string oldLotName = LotNumber.GetField<string>("LOTNUMBER", binTo.StationLotNo);
                        if (binTo.BinQuantity > 0)
                        {
                            // Bin contains quantity and another lot number.
                            e.Description = string.Format(Resources.IDS_BIN_0_CONTAINSLOT_1_ONLYONELOTNUMBERCANBEASSOCIATEDTOABINATTIME,
                                binTo.CribBin, oldLotName);
                            e.Severity = RuleSeverity.Error;
                        }
                        else
                        {
                            // Reassigning bin with no quantity to another lot number.
                            string newLotName = LotNumber.GetField<string>("LOTNUMBER", target.LotNo);
                            e.Description = string.Format(Resources.IDS_BIN_0_ASSIGNEDTOLOT_1_WILLREASSIGNTOLOT_2_,
                                binTo.CribBin, oldLotName, newLotName);
                            e.Severity = RuleSeverity.Warning;
                        }
                        result = false;
                    }
                }
                if (target.TsfQuantity > 0 && GlobalSettingsCache.Get("Options", "EnforceOneLotperBin", false) && binTo != null && binTo.IsTrackLotNumber && binTo.StationLotNo.GetValueOrDefault(0) == 0 && binTo.BinQuantity.GetValueOrDefault(0) > 0)
                {
                    e.Description = string.Format(Resources.IDS_BIN_0_MUSTBEEMPTYTOASSIGNLOTNUMBER, binTo.CribBin);
                    e.Severity = RuleSeverity.Error;
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Mirrors IsStatusValidForTransfer without the ATR check. It is also valid when the
        /// request is Complete, or when nothing is requested (Flags 0 and TsfQuantity 0).
        /// </summary>
        protected static bool TransferStatusValid(TransferRequest target, RuleArgs e)
        {
            bool valid = false;
            if (target.IsFlagSet(TransferFlags.Complete) || ((int)target.Flags == 0 && target.TsfQuantity == 0))
            {
                valid = true;
            }
            else if (target.IsFlagSet(TransferFlags.InitiateOnly) &&
                 target.TransferStatus != TransferStatuses.Open &&
                 target.TransferStatus != TransferStatuses.Initiated)
            {
                valid = false;
            }
            else if (ContextHelper.IsEnterprise && target.SiteTransferNo != 0)
            {
                // Site Management Mode

                if ((SiteProfile.GetCurrentSiteNo() == target.FromSiteNo) &&
                        (target.TransferStatus == TransferStatuses.Open || target.TransferStatus == TransferStatuses.Initiated) ||
                    (target.TransferStatus == TransferStatuses.TransferInProgress))
                    valid = true;
                else if ((target.TransferStatus == TransferStatuses.Restock) && (target.ToSiteNo == SiteProfile.GetCurrentSiteNo()))
                    valid = true;

            }
            else if (target.TransferStatus == TransferStatuses.Open ||
                     target.TransferStatus == TransferStatuses.TransferInProgress ||
                     target.TransferStatus == TransferStatuses.Initiated)
            {
                valid = true;
            }

            if (!valid)
            {
                // If we are within a transaction, don't put up an exception. This
                // allows us to do site mapping transfers (remote) within another
                // transaction.
                if (ApplicationContext.LogicalExecutionLocation == ApplicationContext.LogicalExecutionLocations.Server &&
                    TransactionContext.IsTransactionInProgress("WH"))
                {
                    // On the server inside a "WH" transaction an invalid status is accepted,
                    // matching CanDelete.
                    return true;
                }

                e.Description = string.Format(Resources.IDS_MSG_TRANSFERSTATUSNOTVALIDFORACTION, target.Counter,
                                              TransferStatusList.GetList()[(int)target.TransferStatus].Value);
            }

            return valid;
        }

        /// <summary>
        /// A non-empty ErrorMessage breaks the rule: Information for refreshed records, the default
        /// severity otherwise.
        /// </summary>
        protected static bool TransferErrorMessage(TransferRequest target, RuleArgs e)
        {
            if (!string.IsNullOrEmpty(target.ErrorMessage))
            {
                if (target.Refreshed)
                    e.Severity = RuleSeverity.Information;

                e.Description = target.ErrorMessage;
                return false;
            }
            return true;
        }

        /// <summary>
        /// For disassembly types BinQuantity mirrors Quantity. Otherwise it is read from STATION
        /// when the source changed on a stored object or is still unknown, or set to zero with no
        /// source. The rule never fails.
        /// </summary>
        protected static bool UpdateAvailableQuantity(TransferRequest target, RuleArgs e)
        {
            bool valid = true;
            if (target.IsComponentDisassemblyTransfer())
            {
                target.BinQuantity = target.Quantity;
                return valid;
            }
            else if ((!target.IsNew && target.IsDirtyProperty("CribBinFrom")) || target.BinQuantity == null)
            {
                if (!string.IsNullOrEmpty(target.CribBinFrom))
                {
                    target.BinQuantity = (int)STATION.GetField<int>("BinQuantity", target.CribBinFrom);
                    return valid;
                }
                else
                {
                    target.BinQuantity = 0;
                }
            }

            return valid;
        }

        /// <summary>
        /// Reports a missing required reason code as an error, except in the CMServer role.
        /// </summary>
        protected static bool ScrapReasonCodeRequired(TransferRequest target, RuleArgs e)
        {
            bool valid = true;

            if (ContextHelper.ApplicationRole != ContextHelper.ApplicationRoleType.CMServer && 
                string.IsNullOrEmpty(target.TransReasonCode) && target.ScrapReasonCodeRequired())
            {
                e.Description = Resources.IDS_REASONCODEREQUIRED;
                e.Severity = RuleSeverity.Error;
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Warns when an Open transfer being initiated or completed draws from a crib outside the
        /// current crib's area.
        /// </summary>
        protected static bool WarnTransferSourceIsNotCurrentCrib(TransferRequest target, RuleArgs e)
        {
            bool valid = true;

            if ((target.TransferStatus == TransferStatuses.Open) &&
                target.CribFrom != 0 &&
                (target.IsFlagSet(TransferFlags.InitiateOnly | TransferFlags.CompleteTransfer) &&
                !Crib.CurrentCrib.InSameArea(target.CribFrom)))
            {
                e.Description = String.Format(Resources.IDS_MSG_TRANSFERSOURCECRIBISDIFFERENT, target.CribFrom, target.Counter, Crib.CurrentCribNo);
                e.Severity = RuleSeverity.Warning;
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Warns only when completing, because only completion credits the destination crib.
        /// </summary>
        protected static bool WarnTransferDestinationIsNotCurrentCrib(TransferRequest target, RuleArgs e)
        {
            bool valid = true;

            if ((target.TransferStatus == TransferStatuses.Open) &&
                target.CribTo != 0 &&
                (target.IsFlagSet(TransferFlags.CompleteTransfer) &&
                !Crib.CurrentCrib.InSameArea(target.CribTo)))
            {
                e.Description = String.Format(Resources.IDS_MSG_TRANSFERDESTINATIONCRIBISDIFFERENT, target.CribTo, target.Counter, Crib.CurrentCribNo);
                e.Severity = RuleSeverity.Warning;
                valid = false;
            }

            return valid;
        }

        #endregion

        #region IBatchId Members

        /// <summary>
        /// A null batch id is stored as zero, since TransferBatchId is not nullable.
        /// </summary>
        int? IBatchId.BatchId
        {
            get
            {
                return TransferBatchId;
            }
            set 
            { 
                TransferBatchId = value.GetValueOrDefault(0); 
            }
        }

        #endregion
    }
}
