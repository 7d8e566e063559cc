/*
 * Receives or sends to inspection one purchase order detail line, acting as a CSLA business object
 * that a grid row binds to. The PODETAIL record is held in a cache, and most read-only properties
 * simply pass through to it. The editable properties hold the operator's input: quantity, lot,
 * crib-bin, completion flag and counters. Receive and ToInspectOneItem run inside a
 * TransactionContext the caller supplies and write bin quantities, TRANS rows, serial IDs,
 * tracking transfers and split PODETAIL rows, then MarkOld clears the inputs. The validation rules
 * check the detail, inspection, lot, tolerance and checklist state, and the parent list's Manager
 * supplies the batch id, the serial ID seed and the receive mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.BOL.Managers.SerialItemManager;
using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using Csla.Validation;

namespace ValviVik.PrireZa.BOL.Managers.Receiving
{
    /// <summary>
    /// Used for receiving and processing an uninspected item
    /// Selects from and prepares PODETAIL objects for "Update"
    /// Also prepares TRANS and ITEMSERIAL objects based on received
    /// quantity for INSERT
    /// </summary>
    [Serializable]
    [CustomFieldsTableAttribute("PODETAIL")]
    public class ReceiveOneItem : TransactionableObjectEx<ReceiveOneItem>, IContainsComponent<PODETAIL>, IWxCustomFields
    {
        #region Editable Properties

        /// <summary>
        /// Number of serialized items received for an item
        /// </summary>
        private SerialIDFactory.NewSerialIDList _SerialItemsCreatedList;

        /// <summary>
        /// Caches the PODETAIL associated with PODetailID
        /// </summary>
        private SingleObjectCache<PODETAIL> _PODetail;

        /// <summary>
        /// Key of the PODETAIL this row works on. While it is zero GetPODetail returns null, so
        /// CheckPODetailID fails and every delegated property that dereferences the detail cannot
        /// run. CheckPODetailID and InspectionRequired are attached to this property.
        /// </summary>
        private static PropertyInfo<int> PODetailIDProperty =
            RegisterProperty<int>(new PropertyInfo<int>("PODetailID"));
        /// <summary>
        /// Gets PODetail ID
        /// </summary>
        [DisplayColumn("No.", 22)]
        public int PODetailID
        {
            get { return GetProperty(PODetailIDProperty); }
            set { SetProperty(PODetailIDProperty, value); }
        }

        /// <summary>
        /// Quantity entered for this pass. Receive compares it with the detail's open quantity to
        /// decide whether the detail is grown, closed or split into a received piece and an open
        /// remainder. MarkOld sets it back to zero after every successful Receive or
        /// ToInspectOneItem.
        /// </summary>
        private static PropertyInfo<int> RecdQuantityProperty =
            RegisterProperty<int>(new PropertyInfo<int>("RecdQuantity"));
        /// <summary>
        /// Gets/sets the current quantity to be received/inspected.
        /// </summary>
        /// <value>The recd quantity.</value>
        [DisplayColumn("Recd", 1)]
        public int RecdQuantity
        {
            get { return GetProperty(RecdQuantityProperty); }
            set { SetProperty(RecdQuantityProperty, value); }
        }

        /// <summary>
        /// When true, a short receipt closes the whole detail. Receive and ToInspectOneItem set the
        /// detail quantity to RecdQuantity and create no split detail, and ConfirmToleranceRequired
        /// treats an under receipt as something that may need confirming.
        /// </summary>
        private static PropertyInfo<bool> MarkedCompleteProperty =
             RegisterProperty<bool>(new PropertyInfo<bool>("MarkedComplete"));

        public bool MarkedComplete
        {
            get { return GetProperty(MarkedCompleteProperty); }
            set { SetProperty(MarkedCompleteProperty, value); }
        }

        /// <summary>
        /// Written to the RECVE/RWRET TRANS rows only when it is non-empty. Otherwise the Employee
        /// value that TRANS.Create placed on the row is kept.
        /// </summary>
        private static PropertyInfo<string> EmployeeIDProperty =
            RegisterProperty<string>(new PropertyInfo<string>("EmployeeID"));

        /// <summary>
        /// Gets/sets the employee id associated with the transaction.
        /// </summary>
        /// <value>The employee id.</value>
        public string EmployeeID
        {
            get { return GetProperty(EmployeeIDProperty); }
            set { SetProperty(EmployeeIDProperty, value); }
        }

        /// <summary>
        /// Null means not decided yet. A stored true or false is used as it is, so setting false
        /// skips EnforceSingleLotNumRule entirely.
        /// </summary>
        private static PropertyInfo<Nullable<bool>> EnforceSingleLotNumProperty =
            RegisterProperty<Nullable<bool>>(new PropertyInfo<Nullable<bool>>("EnforceSingleLotNum"));
        /// <summary>
        /// Determines whether or not to enforce single lot number per bin
        /// </summary>
        public Nullable<bool> EnforceSingleLotNum
        {
            get
            {
                Nullable<bool> enforce = GetProperty(EnforceSingleLotNumProperty);
                if (!enforce.HasValue)
                {
                    // The global option is read only once and cached with LoadProperty, which
                    // stores the value without going through SetProperty. Later reads return the
                    // cached value even if the option changes.
                    enforce = GlobalSettingsCache.Get("Options", "EnforceOneLotperBin", false);
                    LoadProperty(EnforceSingleLotNumProperty, enforce);
                }
                return enforce;
            }
            set { SetProperty(EnforceSingleLotNumProperty, value); }
        }

        /// <summary>
        /// DateTime.MinValue means unset. Receive and ToInspectOneItem then fill it with the
        /// current time once, so every PODETAIL, STATION, TRANS and ASN row written in that pass
        /// shares one timestamp. MarkOld puts MinValue back.
        /// </summary>
        private static PropertyInfo<System.DateTime> TransactionTimeProperty =
            RegisterProperty<System.DateTime>(new PropertyInfo<System.DateTime>("TransactionTime"));
        /// <summary>
        /// Gets/sets the transaction timestamp; transaction will occur
        /// immediately unless this value is set to a value in the past
        /// </summary>
        /// <value>The transaction time.</value>
        public System.DateTime TransactionTime
        {
            get { return GetProperty(TransactionTimeProperty); }
            set { SetProperty(TransactionTimeProperty, value); }
        }

        /// <summary>
        /// Gets the serial ID list of items created.
        /// </summary>
        /// <value>The serial item created list.</value>
        public SerialIDFactory.NewSerialIDList SerialItemsCreatedList
        {
            get
            {
                // Created lazily. ClearSerialIDList nulls the field at the start of each receive
                // so entries never carry over. CreateSerialIDs appends to it, and Receive writes
                // one TRANS row per entry.
                if (_SerialItemsCreatedList == null)
                {
                    _SerialItemsCreatedList = new SerialIDFactory.NewSerialIDList();
                }
                return _SerialItemsCreatedList;
            }
        }

        /// <summary>
        /// Receive uses this bin ahead of the detail's AltReceiveToCribBin and CribBin.
        /// EnforceSingleLotNumRule checks this bin instead of CribBin when it is set. The CribBin
        /// setter keeps it empty whenever the chosen bin equals the detail's own bin.
        /// </summary>
        private static PropertyInfo<string> AlternateCribBinForReceiveProperty =
            RegisterProperty<string>(new PropertyInfo<string>("AlternateCribBinForReceive"));
        /// <summary>
        /// Gets/sets the alternate crib bin for receive. Setting this
        /// to a valid CRIBBIN will cause the alternate location to be used
        /// when a receipt is posted.
        /// </summary>
        /// <value>The alternate crib bin for receive.</value>
        public string AlternateCribBinForReceive
        {
            get { return GetProperty(AlternateCribBinForReceiveProperty); }
            set { SetProperty(AlternateCribBinForReceiveProperty, value); }
        }

        /// <summary>
        /// Changes several paths in Receive. It skips the inspection check, forces tracking when
        /// crib tracking is on, skips the average cost and serial ID creation, and adds to bin
        /// quantity even when the target bin differs from the tracking bin. LotNumberRequired also
        /// lets a zero lot through when it is set.
        /// </summary>
        private static PropertyInfo<bool> ReceiveForFailProperty =
            RegisterProperty<bool>(new PropertyInfo<bool>("ReceiveForFail"));
        /// <summary>
        /// Gets/sets whether or not to receive for a failed inspection
        /// </summary>
        /// <value>The receive for fail.</value>
        public bool ReceiveForFail
        {
            get { return GetProperty(ReceiveForFailProperty); }
            set { SetProperty(ReceiveForFailProperty, value); }
        }

        /// <summary>
        /// Zero tells Receive to look up the tracking transfer by PODetailID, and any other value
        /// looks it up by counter. When a track is found Receive stores that track's counter here.
        /// </summary>
        private static PropertyInfo<int> TransferCounterProperty =
            RegisterProperty<int>(new PropertyInfo<int>("TransferCounter"));
        /// <summary>
        /// Gets/sets the transfer counter used
        /// </summary>
        /// <value>The transfer counter.</value>
        public int TransferCounter
        {
            get { return GetProperty(TransferCounterProperty); }
            set { SetProperty(TransferCounterProperty, value); }
        }

        /// <summary>
        /// Counter of the split track transfer that AdjustTrackingQuantity creates, or zero when
        /// none was made. Receive and AdjustTrackingQuantity both reset it to zero before they
        /// start.
        /// </summary>
        private static PropertyInfo<int> SaveNewTransferCounterProperty =
        RegisterProperty<int>(new PropertyInfo<int>("SaveNewTransferCounter"));
        /// <summary>
        /// Gets/sets the save new transfer counter
        /// </summary>
        /// <value>The save new transfer counter.</value>
        public int SaveNewTransferCounter
        {
            get { return GetProperty(SaveNewTransferCounterProperty); }
            set { SetProperty(SaveNewTransferCounterProperty, value); }
        }

        /// <summary>
        /// Holds the crib-bin Receive settled on. It is set first from the working bin after track
        /// handling and is replaced by the tracking bin when a tracked receipt writes its TRANS
        /// rows.
        /// </summary>
        private static PropertyInfo<string> ReturnCurrentCribBinProperty =
        RegisterProperty<string>(new PropertyInfo<string>("ReturnCurrentCribBin"));
        public string ReturnCurrentCribBin
        {
            get { return GetProperty(ReturnCurrentCribBinProperty); }
            set { SetProperty(ReturnCurrentCribBinProperty, value); }
        }

        /// <summary>
        /// Zero means no lot. For stock items that track lots, LotNumberRequired rejects zero in
        /// plain receive mode, and Receive passes the value to a LotNumberManager. MarkOld clears
        /// it after each pass.
        /// </summary>
        private static PropertyInfo<int> LotNoProperty =
            RegisterProperty<int>(new PropertyInfo<int>("LotNo"));
        /// <summary>
        /// Gets the lot number (or zero)
        /// </summary>
        public int LotNo
        {
            get { return GetProperty(LotNoProperty); }
            set { SetProperty(LotNoProperty, value); }
        }

        /// <summary>
        /// When true, Receive and ToInspectOneItem load the ASNDETAIL named by ASNDetailID and
        /// stamp it with the received quantity and processing time. If that row does not exist they
        /// throw ArgumentException and the whole transaction stops.
        /// </summary>
        private static PropertyInfo<bool> ASNValueSetProperty =
           RegisterProperty<bool>(new PropertyInfo<bool>("ASNValueSet"));
        public bool ASNValueSet
        {
            get { return GetProperty(ASNValueSetProperty); }
            set { SetProperty(ASNValueSetProperty, value); }
        }

        private static PropertyInfo<int> ASNDetailIDProperty =
           RegisterProperty<int>(new PropertyInfo<int>("ASNDetailID"));
        public int ASNDetailID
        {
            get { return GetProperty(ASNDetailIDProperty); }
            set { SetProperty(ASNDetailIDProperty, value); }
        }

        /// <summary>
        /// Only ToInspectOneItem reads this. When the two ASN pricing options are both on and the
        /// value is non-zero, it replaces the cost on the detail being inspected.
        /// </summary>
        private static PropertyInfo<Nullable<decimal>> ASNUnitCostProperty =
           RegisterProperty<Nullable<decimal>>(new PropertyInfo<Nullable<decimal>>("ASNUnitCost"));

        public Nullable<decimal> ASNUnitCost
        {
            get { return GetProperty(ASNUnitCostProperty); }
            set { SetProperty(ASNUnitCostProperty, value); }
        }

        /// <summary>
        /// Create loads it from the detail. Receive and ToInspectOneItem copy it back onto the
        /// detail and onto any split detail only when it is non-empty, so an empty value never
        /// clears a stored number.
        /// </summary>
        private static PropertyInfo<string> ConfirmNumberProperty =
           RegisterProperty<string>(new PropertyInfo<string>("ConfirmNumber"));

        /// <summary>
        /// Gets the confirm number supplied when processing the receipt
        /// </summary>
        [DisplayColumn("Confirm", 9)]
        public string ConfirmNumber
        {
            get { return GetProperty(ConfirmNumberProperty); }
            set { SetProperty(ConfirmNumberProperty, value); }
        }

        /// <summary>
        /// Will get the real PODETAIL ID value of the final PODETAIL transaction record.
        /// This might be different than the PODETAIL value if there is a PO Split for Tolerance.
        /// </summary>
        private static PropertyInfo<int> ActualPODReceiveIDProperty = RegisterProperty<int>(
            new PropertyInfo<int>("ActualPODReceiveID"));
        /// <summary>
        /// Receive sets it to the new split detail's Id on a partial receipt, and to the original
        /// detail's Id otherwise. It becomes the RelatedKey of every receipt TRANS row and the
        /// PODetailID of a split track transfer. ToInspectOneItem sets it to the detail id it sent
        /// to inspection.
        /// </summary>
        public int ActualPODReceiveID
        {
            get { return GetProperty(ActualPODReceiveIDProperty); }
            protected set { SetProperty(ActualPODReceiveIDProperty, value); }
        }

        /// <summary>
        /// The number of serial IDs that were automatically/oddly skipped when receiving this item
        /// </summary>
        private static PropertyInfo<int> SkippedSerialIDCountProperty = RegisterProperty<int>(
           new PropertyInfo<int>("SkippedSerialIDCount"));
        /// <summary>
        /// Filled at the end of Receive with the number of created serial IDs whose IsGap flag is
        /// set. It is zero when no serial list was built.
        /// </summary>
        public int SkippedSerialIDCount
        {
            get { return GetProperty(SkippedSerialIDCountProperty); }
            protected set { SetProperty(SkippedSerialIDCountProperty, value); }
        }

        /// <summary>
        /// Gets/sets the values of the custom fields
        /// </summary>
        /// <value>The custom field values.</value>
        private static PropertyInfo<CustomFieldValueList> CustomFieldsProperty =
            RegisterProperty<CustomFieldValueList>(
            new PropertyInfo<CustomFieldValueList>("CustomFieldValues"));
        /// <summary>
        /// Applied only to the split-off PODETAIL a partial receipt creates, and only when the list
        /// has entries. The original detail's custom fields are left as they are.
        /// </summary>
        public CustomFieldValueList CustomFieldValues
        {
            get { return GetProperty(CustomFieldsProperty); }
            set { SetProperty(CustomFieldsProperty, value); }
        }

        /// <summary>
        /// Create loads this with LoadProperty, so the setter logic below runs only on later edits.
        /// Its starting value is the detail's AltReceiveToCribBin when set, otherwise its CribBin.
        /// </summary>
        private static PropertyInfo<string> CribBinProperty =
            RegisterProperty<string>(new PropertyInfo<string>("CribBin"));
        /// <summary>
        /// Gets/Sets the crib bin
        /// </summary>
        /// <value>The crib bin.</value>
        [DisplayColumn("Crib-Bin", 4)]
        public string CribBin
        {
            get { return GetProperty(CribBinProperty); }
            set
            {
                SetProperty(CribBinProperty, value);

                // Only update AlternateCribBinForReceive when its actually different
                // from the Current Crib-Bin
                if (!string.Equals(value, AlternateCribBinForReceive))
                {
                    // Choosing a bin other than the detail's own bin records it as the alternate.
                    // Choosing the detail's bin, or having no detail, clears the alternate so
                    // Receive falls back to the detail's bins. For example, with detail bin A,
                    // setting B makes the alternate B, and setting A again empties it.
                    if (GetPODetail() != null &&
                        !string.Equals(value, GetPODetail().CribBin))
                    {
                        AlternateCribBinForReceive = value;
                    }
                    else
                    {
                        AlternateCribBinForReceive = string.Empty;
                    }
                }
            }
        }
        #endregion
        #region "Delegated Properties"

        /// <summary>
        /// Ordered quantity; Can be modified by receipt splitting process
        /// </summary>
        [DisplayColumn("Orderd", 0)]
        public int Quantity
        {
            get
            {
                // Passing true makes CSLA throw when the caller may not read the property. Like
                // the getters below, this needs a loaded detail because GetPODetail returns null
                // for a zero id.
                CanReadProperty("Quantity", true);
                return GetPODetail().Quantity.GetValueOrDefault(0);
            }
        }
        /// <summary>
        /// PODETAIL.ITEM column
        /// </summary>
        [DisplayColumn("Item", 3)]
        public string Item
        {
            get
            {
                CanReadProperty("Item", true);
                return GetPODetail().Item;
            }
        }
        /// <summary>
        /// PODETAIL.ITEMDESCRIPTION column
        /// </summary>
        [DisplayColumn("Description", 2)]
        public string ItemDescription
        {
            get
            {
                CanReadProperty("ItemDescription", true);
                return GetPODetail().ItemDescription;
            }
        }
        /// <summary>
        /// PODETAIL.DESCRIPTION2 column
        /// </summary>
        [DisplayColumn("Description2", 15)]
        public string Description2
        {
            get
            {
                CanReadProperty("Description2", true);
                return GetPODetail().Description2;
            }
        }
        /// <summary>
        /// PODETAIL.VENDORNUMBER column
        /// </summary>
        [DisplayColumn("Supplier", 6)]
        public string VendorNumber
        {
            get
            {
                CanReadProperty("VendorNumber", true);
                return GetPODetail().VendorNumber;
            }
        }
        /// <summary>
        /// PODETAIL.VENDORPONUMBER column
        /// </summary>
        [DisplayColumn("Supplier PO", 5)]
        public string VendorPONumber
        {
            get
            {
                CanReadProperty("VendorPONumber", true);
                return GetPODetail().VendorPONumber;
            }
        }
        /// <summary>
        /// PODETAIL.VENDORITEMNUMBER column
        /// </summary>
        [DisplayColumn("Supplier Item #", 10)]
        public string VendorItemNumber
        {
            get
            {
                CanReadProperty("VendorItemNumber", true);
                return GetPODetail().VendorItemNumber;
            }
        }
        /// <summary>
        /// PODETAIL.PONUMBER column
        /// </summary>
        [DisplayColumn("PO Seq.", 11)]
        public int PONumber
        {
            get
            {
                CanReadProperty("PONumber", true);
                // Value throws InvalidOperationException when the detail has no PO number, so this
                // getter requires PONumber to be set.
                return GetPODetail().PONumber.Value;
            }
        }
        /// <summary>
        /// PODETAIL.ORIGINALSEQNO column
        /// </summary>
        [DisplayColumn("Original Seq No", 13)]
        public int? OriginalSeqNo
        {
            get
            {
                CanReadProperty("OriginalSeqNo", true);
                return GetPODetail().OriginalSeqNo;
            }
        }
        /// <summary>
        /// PODETAIL.CRIB column
        /// </summary>
        [DisplayColumn("Crib", 17)]
        public int Crib
        {
            get
            {
                CanReadProperty("Crib", true);
                // A missing crib reads as 0. ApplicationContextCanReceiveQty passes this value to
                // the Crib lookup.
                return GetPODetail().Crib.GetValueOrDefault((short)0);
            }
        }
        /// <summary>
        /// PODETAIL.TOINSPECTIONDATE column
        /// </summary>
        [DisplayColumn("To Inspect", 12)]
        public DateTime? ToInspectionDate
        {
            get
            {
                CanReadProperty("ToInspectionDate", true);
                return GetPODetail().ToInspectionDate;
            }
        }
        /// <summary>
        /// PODETAIL.RECEIVED column
        /// </summary>
        public DateTime? Received
        {
            get
            {
                CanReadProperty("Received", true);
                return GetPODetail().Received;
            }
        }
        /// <summary>
        /// PODETAIL.UPCCODE column
        /// </summary>
        [DisplayColumn("UPC Code", 7)]
        public string UPCCode
        {
            get
            {
                CanReadProperty("UPCCode", true);
                return GetPODetail().UPCCode;
            }
        }
        public string TypeDescription
        {
            get
            {
                // A detail with no Type is described as a Stock line.
                return PoType.GetDescription((short)GetPODetail().Type.GetValueOrDefault((short)PoType.Types.Stock));
            }
        }

        internal int CaseSize
        {
            get
            {
                // Defaults to 1 when the detail has no alternate vendor record or that record has
                // no case size.
                int caseSize = 1;
                VAltVendorWithBlanketPO altItem = GetPODetail().VAltVendorObject;
                if (altItem != null)
                {
                    caseSize = altItem.CaseSize ?? 1;
                }
                return caseSize;
            }
        }

        /// <summary>
        /// PODETAIL.DATEORDERED column
        /// </summary>
        [DisplayColumn("Ordered", 8)]
        public DateTime? DateOrdered
        {
            get
            {
                CanReadProperty("DateOrdered", true);
                return GetPODetail().DateOrdered;
            }
        }
        /// <summary>
        /// PODETAIL.Cost column
        /// </summary>
        [DisplayColumn("Cost", 14)]
        public decimal? Cost
        {
            get
            {
                CanReadProperty("Cost", true);
                return GetPODetail().Cost;
            }
        }
        /// <summary>
        /// PODETAIL.Special column
        /// </summary>
        [DisplayColumn("Special", 18)]
        public string Special
        {
            get
            {
                CanReadProperty("Special", true);
                return GetPODetail().Special;
            }
        }

        /// <summary>
        /// Get RequiredDate
        /// </summary>
        [DisplayColumn("Date Required", -1)]
        public DateTime? RequiredDate
        {
            get
            {
                CanReadProperty("RequiredDate", true);
                return GetPODetail().RequiredDate;
            }
        }

        /// <summary>
        /// Get RequestDetailNumber
        /// </summary>
        [DisplayColumn("Request Detail #", -1)]
        public int? ReqDetNo
        {
            get
            {
                CanReadProperty("ReqDetNo", true);
                return GetPODetail().ReqDetNo;
            }
        }

        /// <summary>
        /// Get Comments
        /// </summary>
        [DisplayColumn("Comments", -1)]
        public string Comments
        {
            get
            {
                CanReadProperty("Comments", true);
                return GetPODetail().Comments;
            }
        }

        /// <summary>
        /// Get RequiresInspection
        /// </summary>
        [DisplayColumn("Requires Inspection", -1)]
        public bool RequiresInspection
        {
            get
            {
                CanReadProperty("RequiresInspection", true);
                // True only for the YesToInspection value. Receive and InspectionRequired instead
                // treat any non-zero RequiresInspection as requiring inspection.
                return GetPODetail().RequiresInspection ==
                        (int)PODETAIL.RequiresInspectionFlags.YesToInspection;
            }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReceiveOneItem"/> class.
        /// Place private modifier to ensure
        /// users create from Create() methods
        /// </summary>
        protected ReceiveOneItem()
        {   // Disable IEditableObject which will WxDataGridView from properly binding
            // to grid rows
            DisableIEditableObject = true;
        }
        #endregion
        #region Factory Methods

        /// <summary>
        /// Creates an instance of the <see cref="ReceiveOneItem"/> class using
        /// the passed in <paramref name="podetailId"/>
        /// </summary>
        /// <param name="podetailId">The PODETAIL id to use in order to initialize the receive item</param>
        /// <returns><see cref="ReceiveOneItem"/></returns>
        public static ReceiveOneItem Create(int podetailId)
        {
            // Fetches the detail once and seeds the cache with it, so later GetPODetail calls
            // reuse the same instance. The values are stored with LoadProperty, so the new object
            // starts without running the CribBin setter.
            ReceiveOneItem item = new ReceiveOneItem();
            item._PODetail = new SingleObjectCache<PODETAIL>(WORMapperBusinessBase<PODETAIL>.Get(podetailId));
            item.LoadProperty(PODetailIDProperty, podetailId);
            // If no detail exists for the id, only the id is stored, and CheckPODetailID will flag
            // the row.
            if (item._PODetail.ObjectReference != null)
            {
                PODETAIL od = item._PODetail.ObjectReference;
                item.LoadProperty(ConfirmNumberProperty, od.ConfirmNumber);
                // A stored alternate receive bin takes precedence over the detail's own bin as the
                // starting CribBin.
                item.LoadProperty(CribBinProperty, string.IsNullOrEmpty(od.AltReceiveToCribBin) ? od.CribBin : od.AltReceiveToCribBin);
            }
            return item;
        }

        /// <summary>
        /// Same as the id overload but uses the supplied instance without a fetch. The argument
        /// must not be null because its Id and bins are read straight away.
        /// </summary>
        public static ReceiveOneItem Create(PODETAIL p)
        {
            ReceiveOneItem item = new ReceiveOneItem();
            item._PODetail = new SingleObjectCache<PODETAIL>(p);
            item.LoadProperty(PODetailIDProperty, p.Id);
            item.LoadProperty(ConfirmNumberProperty, p.ConfirmNumber);
            item.LoadProperty(CribBinProperty, string.IsNullOrEmpty(p.AltReceiveToCribBin) ? p.CribBin : p.AltReceiveToCribBin);
            return item;
        }

        /// <summary>
        /// Marking the object as a child lets it live in a ReceiveOneItemList, and Manager is
        /// reached through that parent.
        /// </summary>
        public static ReceiveOneItem CreateChild(PODETAIL p)
        {
            ReceiveOneItem item = Create(p);
            // CSLA child objects are saved through their parent rather than on their own.
            item.MarkAsChild();
            return item;
        }
        #endregion
        #region Overrides

        /// <summary>
        /// Clears the per-pass inputs so the same row can be received again with fresh values. The
        /// resets run before base.MarkOld, so the dirty state that SetProperty creates is cleared
        /// by the base call.
        /// </summary>
        protected override void MarkOld()
        {
            TransactionTime = DateTime.MinValue;
            RecdQuantity = 0;
            LotNo = 0;
            base.MarkOld();
        }
        #endregion

        /// <summary>
        /// Gets the ReceiveSelector manager reference. This returns null
        /// if the parent reference is null or if the parent
        /// is not of type ReceiveOneItemList.
        /// </summary>
        /// <value>The manager.</value>
        public ReceiveSelector Manager
        {
            // Works only when the parent is a ReceiveOneItemList. Code that uses Manager checks
            // for null, so a row can be processed without a selector; it just gets no batch id or
            // serial seed.
            get
            {
                ReceiveOneItemList l = Parent as ReceiveOneItemList;
                if (l != null)
                {
                    return l.Manager;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the PODETAIL instance referenced by the PODetailID
        /// </summary>
        /// <returns></returns>
        public PODETAIL GetPODetail()
        {
            // Returns whatever the cache holds for the current PODetailID. A zero id returns null,
            // and a missing cache is rebuilt empty so the id lookup fills it.
            if (PODetailID == 0)
            {
                return null;
            }
            if (_PODetail == null)
            {
                _PODetail = new SingleObjectCache<PODETAIL>();
            }
            return _PODetail.GetObject(PODetailID);
        }

        #region IContainsComponent<PODETAIL> Members

        /// <summary>
        /// Explicit interface member that exposes the same cached detail to code working through
        /// IContainsComponent.
        /// </summary>
        PODETAIL IContainsComponent<PODETAIL>.GetComponent()
        {
            return GetPODetail();
        }

        #endregion

        /// <summary>
        /// Nulling the field rather than emptying the list means SerialItemsCreatedList creates a
        /// new list on its next read.
        /// </summary>
        private void ClearSerialIDList()
        {
            _SerialItemsCreatedList = null;
        }

        #region Update/Receive
        /// <summary>
        /// Builds tracking records for goods received in a crib other than their destination. For
        /// each unit when serialized, or once for the whole quantity otherwise, it creates an open
        /// Track transfer, a temporary STATION bin named from the transfer counter, and a TRACK
        /// TRANS row. It returns the first temporary bin created, or an empty string when the
        /// detail cannot be found.
        /// </summary>
        private string AddTrackingTransfer(TransactionContext transaction,
                                          int PODetailID,
                                          int RecdQuantity,
                                          int MyCrib,
                                          string CribBinTo,
                                          string ItemNumber,
                                          decimal Cost,
                                          string TrackingCribBin,
                                          bool bSerialized)
        {
            string lastCreatedCribBin = string.Empty;
            STATION station = null;
            Transfers newTransfer = null;
            TRANS tr = null;
            // First get the POD instance
           
            PODETAIL pd = GetPODetail();
            // The cached detail is used unless the caller passes another id, such as the split
            // detail Receive just created, in which case that detail is fetched.
            if (pd.Id != PODetailID)
            {
                pd = WORMapperBusinessBase<PODETAIL>.Get(PODetailID);
            }

            if (pd != null)
            {
                #region Create or Get Temp Item Number
                // Create the $T item that will be used to track this stuff around
                string TItemNumber = ItemNumber;
                // With no item number, a placeholder INVENTRY row named "$T" plus the detail id is
                // created and saved so the temporary bins have an item to hold. For example,
                // detail 512 gives item "$T512".
                if (String.IsNullOrEmpty(TItemNumber))
                {
                    INVENTRY TInv = WORMapperBusinessBase<INVENTRY>.Create();
                    TInv.ItemType = 0;
                    TInv.ItemNumber = String.Format("$T{0}", pd.Id);
                    TItemNumber = TInv.ItemNumber;
                    TInv.Description1 = pd.ItemDescription;
                    TInv.Description2 = pd.Description2;
                    TInv.Comments = pd.Comments;
                    TInv.Special = pd.Special;
                    TInv.VendorNumber = pd.VendorNumber;
                    TInv.UPCCode = pd.UPCCode;
                    TInv.ShortDesc = pd.VendorItemNumber;

                    TInv.Serialized = 0;
                    TInv.Update(transaction);
                }
                #endregion

                // Create the transfers for the tracking
                int Quantity = RecdQuantity;
                // Serialized items loop once per unit and decrement Quantity. Other items set
                // Quantity to zero, so the loop runs exactly once. Zero or negative input creates
                // nothing.
                while (Quantity > 0)
                {
                    // First we create the Transfer Track for this PO Detail ID
                    newTransfer = WORMapperBusinessBase<Transfers>.Create();
                    // Ties the transfer to the Manager's batch id before its first save.
                    ValviVik.PrireZa.Data.TRANS.UpdateAndSetBatchId(transaction,
                                                                      newTransfer,
                                                                      Manager);
                    // The first save assigns Counter, which the bin names below need. The transfer
                    // is saved again at the end of the loop with its remaining fields.
                    newTransfer.Update(transaction);
                    // The temporary bin is the two-digit crib of TrackingCribBin, or MyCrib when
                    // no tracking bin is given, then "-$T" and the counter. For example, crib 3
                    // and counter 1520 give "03-$T1520".
                    int counter = newTransfer.Counter;

                    // Create the Cribbin using the tracking crib bin if the tracking crib bin is specified.
                    // If tracking crib bin is not defined the (cribbin/mycrib) is used.
                    string fullTrackingCribBin = string.Format("{0:D2}-$T{1}",
                                string.IsNullOrEmpty(TrackingCribBin) ? MyCrib : STATION.CribOf(TrackingCribBin),
                                counter);

                    // A receive alternate bin overrides the caller's destination, and the
                    // destination crib is then taken from that bin.
                    if (!string.IsNullOrEmpty(AlternateCribBinForReceive))
                    {
                        newTransfer.CribBinTo = AlternateCribBinForReceive;
                        newTransfer.CribTo = (short)STATION.CribOf(AlternateCribBinForReceive);
                    }
                    else
                    {
                        newTransfer.CribBinTo = CribBinTo;
                        newTransfer.CribTo = pd.Crib;
                    }

                    newTransfer.DateOrdered = TransactionTime;
                    newTransfer.ItemNumber = TItemNumber;

                    newTransfer.OrderingEmployee = EMPLOYEE.GetCurrentUserId();
                    // Uses RecdQuantity, the parameter, rather than the loop variable, so a
                    // non-serialized transfer always carries the full quantity.
                    newTransfer.Quantity = bSerialized ? 1 : RecdQuantity;

                    // The current crib is both source and tracking crib, which records that the
                    // goods are sitting here until they are moved.
                    newTransfer.CribFrom = (short)MyCrib;
                    newTransfer.TrackingCrib = (short)MyCrib;
                    newTransfer.TransferType = (int)TransferManager.TransferTypeConstants.Track;
                    newTransfer.TransferStatus = (byte)TransferStatuses.Open;
                    newTransfer.Why = string.Format("Track PO {0} From Crib {1:D2} to {2:D2}",
                                                pd.VendorPONumber, MyCrib, newTransfer.CribTo ?? pd.Crib);
                    newTransfer.PODetailID = PODetailID;

                    // Both ends get the current site, so the transfer stays within one site.
                    newTransfer.FromSiteNo = newTransfer.ToSiteNo =
                        (short)SiteProfile.GetCurrentSiteNo();

                    newTransfer.UnitCost = pd.Cost;

                    // Create the Station to hold the item until we Track it
                    station = WORMapperBusinessBase<STATION>.Create();
                    // Each pass creates a new bin. For serialized items the first one, taken by
                    // the next step, is the value returned to the caller.
                    station.CribBin = fullTrackingCribBin;
                    if (String.IsNullOrEmpty(lastCreatedCribBin))
                    {
                        lastCreatedCribBin = station.CribBin;
                    }
                    // The bin holds one unit per serialized pass, or the whole quantity otherwise.
                    station.BinQuantity = station.Quantity =
                        bSerialized ? 1 : RecdQuantity;

                    station.CountType = 0;
                    station.DateLastReceipt = TransactionTime;
                    station.BinType = 1;
                    station.Item = TItemNumber;
                    // StopOrdering and AutoDelete mark the bin as a holding location rather than a
                    // replenished stock bin.
                    station.StopOrdering = true;
                    station.PriceType = 0;
                    station.OverrideIssuePrice = Cost;
                    station.AutoDelete = true;
                    station.Comments = newTransfer.Why;
                    station.Update(transaction);

                    if (bSerialized)
                    {
                        // Create the dummy SERIALID
                        IList<SerialIDFactory.NewSerialID> SerialIDs = CreateSerialIDs(transaction,
                                                                                  station.CribBin,
                                                                                  1,
                                                                                  Cost);
                        // One dummy serial ID is made in the temporary bin, and its ID is attached
                        // to the transfer. CreateSerialIDs returns an empty list for items that
                        // are not serialized, so bSerialized must match the item's inventory
                        // setting.
                        newTransfer.SerialId = SerialIDs[0].SerialID;
                    }

                    // Together with the next line, the transfer records both the tracking bin and
                    // a from-bin built from MyCrib. The two can differ when TrackingCribBin lies
                    // in another crib.
                    newTransfer.TrackingCribBin = fullTrackingCribBin;

                    newTransfer.CribBinFrom = string.Format("{0:D2}-$T{1}", MyCrib, counter);

                    // Goes into TRANS
                    tr = TRANS.Create(station, "TRACK", TransactionTime);
                    // The TRACK row copies the bin quantity and the transfer's employee,
                    // destination bin and serial ID, and then takes the detail's user fields and
                    // work order.
                    tr.Quantity = station.Quantity;
                    tr.Employee = newTransfer.OrderingEmployee;
                    tr.OtherCribBin = newTransfer.CribBinTo;
                    tr.SerialID = newTransfer.SerialId;
                    UserTableInfo.CopyUserFields(pd, tr);
                    tr.WONo = pd.WONo;
                    tr.Update(transaction);

                    // Second save of the transfer, after the bin, serial ID and tracking fields
                    // were filled in.
                    newTransfer.Update(transaction);

                    if (bSerialized)
                    {
                        Quantity--;
                    }
                    else
                    {
                        Quantity = 0;
                    }

                    // A checklist time, when recorded, is attached to each TRACK row through a
                    // TRANSDETAIL.
                    if (CheckListTimespan != null)
                    {
                        TRANSDETAIL.CreateAndSave(transaction, tr, String.Empty, CheckListTimespan);
                    }
                }
            }
            // Empty when the detail could not be loaded or nothing was created.
            return lastCreatedCribBin;
        }


        /// <summary>
        /// Decides whether goods may be received or transferred into NewCribBin instead of
        /// OldCribBin. The same non-empty bin is always allowed. Otherwise the user needs the
        /// receive or complete-transfers right on OldCrib, and the alternate bin option then
        /// decides.
        /// </summary>
        public static bool ValidateAltLocation(string OldCribBin, int OldCrib,
                                               string NewCribBin, int NewCrib,
                                               bool bIsTransfer)
        {
            bool bIsValid = false;
            // Only a non-empty old bin counts as the same location. An empty old bin never
            // matches.
            if (!string.IsNullOrEmpty(OldCribBin) &&
                OldCribBin.Equals(NewCribBin))
            {
                bIsValid = true;
            }
            else if (SecurityManager.Global.CurrentUserHasAccessTo(
                                (bIsTransfer ? "Transfers:Complete Transfers": "Purchasing:Receive Inventory"),
                                OldCrib))
            {
                // Only use the original if it exists otherwise use the toggle
                POManager.AltReceiveOption opt = POManager.AltBinReceiveOption;
                // With no original bin, an Off setting is treated as Area, so a bin in the same
                // area can still be used.
                if (string.IsNullOrEmpty(OldCribBin) &&
                    (opt == POManager.AltReceiveOption.Off))
                {
                    opt = POManager.AltReceiveOption.Area;
                }
                // On allows any bin, Area allows bins in the same area as the old crib, and Off
                // with an existing old bin leaves the result false. For example, with Area, cribs
                // 2 and 5 pass only if Crib.InSameArea(2, 5) is true.
                if (opt == POManager.AltReceiveOption.On)
                {
                    bIsValid = true;
                }
                else if (opt == POManager.AltReceiveOption.Area)
                {
                    bIsValid = ValviVik.PrireZa.Data.Crib.InSameArea(OldCrib, NewCrib);
                }
            }
            return bIsValid;
        }

        /// <summary>
        /// Used when receiving and tracking orders and received more/less than
        /// orig tracking quantity
        /// </summary>
        protected int AdjustTrackingQuantity(TransactionContext transaction,
                                              Transfers Tsfs,
                                              int Quantity,
                                              int RecdQuantity,
                                              bool bAddSplitTransfer)
        {
            // Makes a track transfer agree with the quantity actually received. Under receipt
            // shrinks the track to the remainder and can split the received part into its own
            // transfer and bin. Over receipt grows the track to the received amount. An exact
            // match changes nothing and returns 0. It returns the counter of any split transfer
            // created.
            SaveNewTransferCounter = 0;
            // Example with Quantity 10 and RecdQuantity 4: a split creates a transfer and bin of
            // 4, and Tsfs and its tracking bin drop to 6. A null Tsfs makes the call do nothing.
            if (RecdQuantity < Quantity)
            {
                if (Tsfs != null)
                {
                    // Only callers that pass true get the split transfer. Otherwise only the
                    // existing track is reduced.
                    if (bAddSplitTransfer)
                    {
                        // Create new Transfer Track record for the difference
                        // Leaving this Transfer Track record (Tsfs) with new Quantity value.
                        int nCurrentCrib = ValviVik.PrireZa.Data.Crib.CurrentCribNo;
                        // The new transfer is saved at once so its Counter can name the new
                        // tracking bin.
                        Transfers newTransfer = WORMapperBusinessBase<Transfers>.Create();
                        STATION station = WORMapperBusinessBase<STATION>.Create();
                        newTransfer.CINo = Tsfs.CINo;
                        newTransfer.TrackingCrib = (short)nCurrentCrib;
                        newTransfer.Update(transaction);
                        SaveNewTransferCounter = newTransfer.Counter;
                        // The bin is named from the current crib and the new counter, for example
                        // crib 4 and counter 88 give "04-$T88". The same name becomes both the
                        // from-bin and the tracking bin.
                        newTransfer.CribBinFrom = string.Format("{0:D2}-$T{1}", newTransfer.TrackingCrib, SaveNewTransferCounter);
                        newTransfer.TrackingCribBin = newTransfer.CribBinFrom;

                        newTransfer.CribBinTo = Tsfs.CribBinTo;
                        newTransfer.CribFrom = Tsfs.CribFrom;
                        newTransfer.CribTo = Tsfs.CribTo;
                        newTransfer.DateOrdered = Tsfs.DateOrdered;
                        newTransfer.FromSiteNo = Tsfs.FromSiteNo;

                        // An item number starting with '$' is a temporary item, so a copy named
                        // "$T" plus the new counter is created for the split transfer. A real item
                        // number is reused as it is. The test reads the first character, so
                        // ItemNumber must be non-empty.
                        if (Tsfs.ItemNumber[0] == '$')
                        {
                            INVENTRY invFrom = WORMapperBusinessBase<INVENTRY>.Get(Tsfs.ItemNumber);
                            INVENTRY invTo = WORMapperBusinessBase<INVENTRY>.Create();


                            invTo.ItemNumber = String.Format("$T{0}", SaveNewTransferCounter);
                            newTransfer.ItemNumber = invTo.ItemNumber;

                            invTo.ItemType = invFrom.ItemType;
                            invTo.Description1 = invFrom.Description1;
                            invTo.Description2 = invFrom.Description2;
                            invTo.Comments = invFrom.Comments;
                            invTo.Special = invFrom.Special;
                            invTo.VendorNumber = invFrom.VendorNumber;
                            invTo.UPCCode = invFrom.UPCCode;
                            invTo.ShortDesc = invFrom.ShortDesc;
                            invTo.Update(transaction);
                        }
                        else
                        {
                            newTransfer.ItemNumber = Tsfs.ItemNumber;
                        }

                        newTransfer.KitSerialId = Tsfs.KitSerialId;
                        newTransfer.LastModifiedTime = DateTimeHelper.CurrentTime;
                        newTransfer.LotNo = Tsfs.LotNo;
                        newTransfer.OrderingEmployee = Tsfs.OrderingEmployee;
                        newTransfer.PendingOrderID = Tsfs.PendingOrderID;

                        // The split transfer points at the received detail only when Receive has
                        // already set ActualPODReceiveID. Otherwise PODetailID is left unset.
                        if (ActualPODReceiveID != 0)
                        {
                            newTransfer.PODetailID = ActualPODReceiveID;
                        }
                        // The split transfer carries the received quantity, and the original keeps
                        // the remainder below.
                        newTransfer.Quantity = RecdQuantity;

                        // Removes the received quantity from the forced order amount and floors it
                        // at zero. For example, 3 forced minus 4 received gives 0, not -1.
                        newTransfer.SaveForceOrder = (Tsfs.SaveForceOrder ?? 0) - RecdQuantity;

                        if (newTransfer.SaveForceOrder < 0)
                        {
                            newTransfer.SaveForceOrder = 0;
                        }

                        newTransfer.TimeOrdered = Tsfs.TimeOrdered;
                        newTransfer.ToSiteNo = Tsfs.ToSiteNo;
                        newTransfer.TransferStatus = Tsfs.TransferStatus;
                        newTransfer.TransferType = Tsfs.TransferType;

                        // The reason text is trimmed to the database column width so the save does
                        // not fail on an over-long value.
                        newTransfer.Why = WORMapperBusinessBase<Transfers>.TrimToFitDatabaseField(Tsfs.Why + " Split " + Tsfs.CribBinFrom, "Why");

                        station.CribBin = newTransfer.TrackingCribBin;
                        station.BinQuantity = station.Quantity = newTransfer.Quantity;
                        station.CountType = 0;
                        station.BinType = 1;
                        station.DateLastReceipt = newTransfer.LastModifiedTime;
                        station.Item = newTransfer.ItemNumber;
                        station.StopOrdering = true;
                        station.AutoDelete = true;
                        station.Comments = newTransfer.Why;
                        // Saved again now that all fields are copied, then the new holding bin is
                        // saved with the same quantity.
                        newTransfer.Update(transaction);
                        station.Update(transaction);
                    }

                    // The original quantity is written into the reason text before Tsfs.Quantity
                    // changes, so the old value stays on record.
                    if (string.IsNullOrEmpty(Tsfs.Why))
                    {
                        Tsfs.Why = string.Format("Orig Qty {0}", Quantity);
                    }
                    else
                    {
                        Tsfs.Why = WORMapperBusinessBase<Transfers>.TrimToFitDatabaseField(Tsfs.Why + string.Format(" Orig Qty {0}", Quantity), "Why");
                    }
                    // Adjust the quantity on the existing one
                    Tsfs.Quantity = Quantity - RecdQuantity;

                    // Update the track STATION record quantity
                    STATION t = WORMapperBusinessBase<STATION>.Get(Tsfs.TrackingCribBin);
                    // The track's bin quantity is set to match the transfer only when that bin
                    // exists.
                    if (t != null)
                    {
                        t.BinQuantity = t.Quantity = Tsfs.Quantity;
                        t.Update(transaction);
                    }

                    Tsfs.Update(transaction);
                }
            }
            else if (RecdQuantity > Quantity)
            {
                // Over receipt keeps one transfer and raises it to the full received quantity. For
                // example, track 10 and received 12 sets the transfer and its bin to 12.
                if (Tsfs != null)
                {
                    if (string.IsNullOrEmpty(Tsfs.Why))
                    {
                        Tsfs.Why = string.Format("Orig Qty {0}", Quantity);
                    }
                    else
                    {
                        Tsfs.Why = WORMapperBusinessBase<Transfers>.TrimToFitDatabaseField(Tsfs.Why + string.Format(" Orig Qty {0}", Quantity), "Why");
                    }
                    Tsfs.Quantity = RecdQuantity;

                    // Update the track STATION record quantity
                    STATION t = WORMapperBusinessBase<STATION>.Get(Tsfs.TrackingCribBin);
                    if (t != null)
                    {
                        t.BinQuantity = t.Quantity = Tsfs.Quantity;
                        t.Update(transaction);
                    }

                    Tsfs.Update(transaction);
                }
            }
            // Holds 0 unless a split transfer was created in this call.
            return SaveNewTransferCounter;
        }

        /// <summary>
        /// Creates nItems ItemSerial rows in CribBin for the received item and returns them. It
        /// does so only when the detail's item exists in INVENTRY and is serialized; for any other
        /// item it returns an empty list. IDs start from the Manager's FirstSerialID, or from the
        /// key generator when none is given, and each new ID also goes into SerialItemsCreatedList.
        /// </summary>
        private IList<SerialIDFactory.NewSerialID> CreateSerialIDs(TransactionContext transaction, string CribBin, int nItems, decimal cost)
        {
            ItemSerial item = null;
            INVENTRY Inventory = null;
            Gauge gi = null;

            string EmployeeID;
            DateTime nowTime;
            // A null Manager behaves like an empty starting ID, which means the IDs are generated.
            string sid = Manager?.FirstSerialID;

            if (string.IsNullOrEmpty(sid))
            {
                // With generation disabled, an empty starting ID is an error, so the operator must
                // supply one.
                if (GlobalSettingsCache.Get("Options", "DisableKeyGen_ITEMSERIAL", false))
                {
                    throw new WxException("Auto-generation of Serial ID has been disabled. Serial ID must be provided.");
                }
            }

            IList<SerialIDFactory.NewSerialID> idCreated = new List<SerialIDFactory.NewSerialID>();

            // Uses the detail's Item, not an item passed in. Callers passing a temporary bin still
            // get serial rows for the real item.
            Inventory = WORMapperBusinessBase<INVENTRY>.Get(Item);
            if (Inventory != null && Inventory.Serialized == 1)
            {
                item = WORMapperBusinessBase<ItemSerial>.Create();

                // Gauge items also get a Gauge row for each serial ID.
                if (Inventory.IsItemType(ItemTypes.Gauge))
                {
                    gi = WORMapperBusinessBase<Gauge>.Create();
                }

                EmployeeID = EMPLOYEE.GetCurrentUserId();
                while (nItems-- > 0)
                {
                    string key;
                    // The first pass uses the supplied ID when there is one. Later passes use the
                    // next value computed at the end of the previous pass.
                    if (string.IsNullOrEmpty(sid))
                    {
                        key = KeyGenerator.GetNextKey<ItemSerial>();
                    }
                    else
                    {
                        key = sid;
                    }
                    // The key is passed by ref so collision handling can move it to a free value.
                    // A false result aborts the whole receive with the key reached.
                    if (KeyGenerator.CollisionIncrementKey<ItemSerial>(ref key) == false)
                    {
                        throw new WxException(String.Format(BOL.Properties.Resources.IDS_MSG_UNABLETOGENERATENEXTKEY,
                                                "ITEMSERIAL", key));
                    }
                    item = WORMapperBusinessBase<ItemSerial>.Create();

                    item.Status = ItemSerialStatus.In;
                    item.SerialID = key;
                    item.ItemNumber = Item;
                    item.Manufacturer = Inventory.Manufacturer;
                    item.MfrNumber = Inventory.MfrNumber;
                    item.CribBin = CribBin;
                    // A zero cost leaves ItemSerialCost unset rather than writing 0.
                    if (cost != 0)
                    {
                        item.ItemSerialCost = cost;
                    }
                    int currentStatus;
                    currentStatus = item.Status.Value;

                    // Gauges go straight to calibration when the ReceiveToCalibration option is
                    // on. Everything else is marked Complete.
                    if (Inventory.IsItemType(ItemTypes.Gauge) &&
                        GlobalSettingsCache.Get("Options", "ReceiveToCalibration", false))
                    {
                        item.Status = ItemSerialStatus.InCalibration;
                    }
                    else
                    {
                        item.Status = ItemSerialStatus.Complete;
                    }
                    currentStatus = item.Status.Value;

                    // Status date and in-service date are the same moment, and that time also
                    // becomes the gauge's next certify date and the status history timestamp.
                    item.StatusDate = DateTimeHelper.CurrentTime;
                    item.DateInService = item.StatusDate;
                    // Serial number and expiration date come from the selector and are the same
                    // for every ID in this call. The expiration date is only set when the selector
                    // has one.
                    item.SerialNumber = Manager?.SerialNumber;
                    if (Manager?.ExpirationDate != null)
                    {
                        item.ExpirationDate = Manager.ExpirationDate;
                    }
                    currentStatus = item.Status.Value;
                    nowTime = item.StatusDate.Value;

                    if (gi != null)
                    {
                        gi = WORMapperBusinessBase<Gauge>.Create();
                        gi.SerialId = key;
                        gi.NextCertifyDate = nowTime;
                    }

                    string StatusReasonCode = String.Empty;
                    // Only the calibration status gets a reason code, taken from the
                    // StatusReasonCode_InCal option. The history call below receives an empty code
                    // otherwise.
                    if (item.Status == ItemSerialStatus.InCalibration)
                    {
                        StatusReasonCode = GlobalSettingsCache.Get("Options", "StatusReasonCode_InCal", string.Empty);
                        item.StatusReasonCode = StatusReasonCode;
                    }

                    item.Update(transaction);
                    if (gi != null)
                    {
                        gi.Update(transaction);
                    }

                    // Records the final status for the new ID in the serial status history, with
                    // the current user, the shared timestamp and the bin.
                    SerialItemManager.SerialItemManager.RecordStatusHistory(
                        key,
                        currentStatus,
                        EmployeeID,
                        nowTime,
                        item.SerialIDEmployee,
                        StatusReasonCode,
                        CribBin,
                        String.Empty);

                    // IsGap is true when the saved key differs from the expected sid, which covers
                    // collision moves and the case where sid started empty. Receive counts these
                    // into SkippedSerialIDCount.
                    SerialIDFactory.NewSerialID finalSerialID = new SerialIDFactory.NewSerialID(item)
                    {
                        IsGap = !(string.Equals(sid, key))
                    };
                    SerialItemsCreatedList.Add(finalSerialID);
                    idCreated.Add(finalSerialID);
                    
                    //
                    // This should be the last thing to do because it will
                    // compute a new seed value.
                    //
                    sid = KeyGenerator.GenerateNextKeyValue(key); if (Manager != null) Manager.FirstSerialID = sid;
                }
                // The bin's quantity totals are queued for a deferred refresh instead of being
                // recomputed here.
                STATION.DelayedUpdateBin(CribBin,
                    DelayedUpdateFlags.UpdateQuantity | DelayedUpdateFlags.UpdateTotalQuantity);
            }
            return idCreated;
        }

        protected override void OnBeginTrans()
        {
            base.OnBeginTrans();
        }

        /// <summary>
        /// Direct saves are blocked. Changes are written only through Receive, SendToInspection or
        /// UnInspectOneItem inside a transaction.
        /// </summary>
        public override void Update(TransactionContext transaction)
        {
            throw new NotSupportedException();            
        }


        /// <summary>
        /// Posts the receipt for this detail inside the caller's transaction. It chooses the
        /// destination bin, resolves any crib tracking transfer, updates bin quantities and average
        /// cost, splits the detail on a partial receipt, and writes ASN status, serial IDs and
        /// TRANS rows. It then saves the detail, checks the work order and PO status, and calls
        /// MarkOld. Any exception thrown here leaves the rollback to the caller.
        /// </summary>
        internal void Receive(TransactionContext transaction)
        {
            // If we're called from this method explicitly, then a transaction
            // has already begun
            const int INVALID_CRIB = 0;

            // Starts an empty serial list so TRANS rows are written only for IDs created in this
            // pass.
            ClearSerialIDList();


            // Force transaction timestamps to go in as one amount to try to minimize
            // the duration of time it takes whether its for 1 item or 1000
            // This is important for items that are being received for a PO that is marked
            // for inspection which will record the inspection timestamp.
            if (TransactionTime == DateTime.MinValue)
            {
                TransactionTime = DateTimeHelper.CurrentTime;
            }


            // Stays null unless the detail is a stock line whose item tracks lots and whose bin
            // exists, so lot handling on TRANS rows is skipped otherwise.
            LotNumberManager lmgr = null; // Initialized when POD stock
            decimal AverageCost = 0;

            // now is the single timestamp used for every date written below.
            DateTime now = TransactionTime;

            PODETAIL pd;
            PODETAIL newDetail;
            TRANS newTrans;
            INVENTRY inv = null;
            STATION station = null;
            STATION station1 = null;
            bool bIsConsignment = false;
            bool bMoveToAlt = false;
            bool mIsTracking = false;
            bool bIsSerialized = false;
            bool bWasConsignment = false;
            bool bTrackingTransfer = false;
            bool bValidLotNumber = false;

            int mCrib = INVALID_CRIB;
            string strReceiveCribBin = string.Empty;
            string strnewCribBin = string.Empty;
            string tmpCribBin = string.Empty;
            string strnewItemNumber;

            int origCribQuantity = 0;
            int OrigBinQty = 0;
            int NewBinQty = 0;

            // Reset so a stale counter from an earlier pass is not reported if no split transfer
            // is made.
            SaveNewTransferCounter = 0;

            STATION stationExisting = null;

            // Fetch the first PODETAIL instance
            pd = GetPODetail();

            // Validate the potential inspection flag
            if (pd.RequiresInspection.GetValueOrDefault() != 0 &&
                RecdQuantity > 0 &&
                !ReceiveForFail)
            {
                // A line that requires inspection must have been sent to inspection first, unless
                // it is received for a failed inspection or with zero quantity. This repeats the
                // InspectionRequired rule at post time.
                if (pd.ToInspectionDate == null)
                {
                    throw new WxException(string.Format(ValviVik.PrireZa.BOL.Properties.Resources.IDS_MSG_ITEMREQUIRESINSPECTION,
                                          pd.Item));
                }
            }

            // When processing small receives, the quantity could be zero.
            // This can occur when receiving items to go to Customer so
            // the PO isn't concerned with inventory details.
            int oldPOQuantity = pd.Quantity ?? 0;
            // Stays zero unless MarkedComplete, so only completed short receipts reduce OnOrder by
            // more than the received amount.
            int receivingDifference = 0;

            if (MarkedComplete)
            {
                // With MarkedComplete the shortfall is kept so OnOrder drops by the full open
                // quantity. For example, ordered 10 and received 7 gives OnOrder -= 7 + 3 = 10.
                // The shortfall is added to the received amount below.
                receivingDifference = oldPOQuantity - RecdQuantity;
            }

            // 1.5 Do alternate receiving
            if (!string.IsNullOrEmpty(pd.CribBin))
            {
                // Bin precedence is the receive alternate, then the detail's stored alternate,
                // then the detail's own bin. An empty result skips all bin updates and receipt
                // TRANS rows below.
                tmpCribBin = pd.CribBin;
            }

            if (!string.IsNullOrEmpty(pd.AltReceiveToCribBin))
            {
                tmpCribBin = pd.AltReceiveToCribBin;
            }

            if (!string.IsNullOrEmpty(AlternateCribBinForReceive))
            {
                tmpCribBin = AlternateCribBinForReceive;
            }

            // The crib this session runs in; tracking compares it with the destination crib.
            mCrib = ValviVik.PrireZa.Data.Crib.CurrentCribNo;

            // When Tracking, If crib bin is mine, then this is a non-tracked
            // item so we use the PODetail.Crib
            if (GlobalSettingsCache.Get("Options", "CribTracking", false)
                && ContextHelper.ApplicationRole != ContextHelper.ApplicationRoleType.CMVend
                )
            {
                // Tracking applies when crib tracking is on, the session is not a CMVend one, and
                // the destination crib differs from this crib or the receipt is for a fail. For
                // example, session crib 2 and destination bin in crib 5 means tracking. An empty
                // bin uses the detail's Crib.
                if (mCrib !=
                    (string.IsNullOrEmpty(tmpCribBin) ? pd.Crib.GetValueOrDefault() : STATION.CribOf(tmpCribBin)) ||
                    ReceiveForFail == true)
                {
                    mIsTracking = true;
                }
            }

            if (mIsTracking)
            {
                // A tracked receipt starts from this fixed bin string, which a matching track
                // transfer replaces below.
                strnewCribBin = "00-00";
            }
            else
            {
                // A plain receipt targets the chosen destination bin directly.
                strnewCribBin = tmpCribBin;
            }

            // 3.0  If this is a tracking receive, check to see if it
            //      a tracked receipt and also if any of the tracked
            //      has already been received. This step is very important.
            Transfers trackingTransfer = null;
            TransferRequest track;
            TransferManager TMgr;

            // When TransferCounter is zero the track is looked up by this PODetailID, otherwise by
            // its counter. In both cases a match sets TransferCounter to the track's counter and
            // treats the receipt as coming off an existing track.
            if (TransferCounter == 0 &&
                (trackingTransfer = Transfers.GetFirst("PODetailID = {0}", string.Empty, PODetailID)) != null ||
                TransferCounter != 0 &&
                (trackingTransfer = Transfers.GetFirst("Counter = {0}", string.Empty, TransferCounter)) != null)
            {
                // bWasConsignment here marks that the receipt follows an existing track. Later
                // steps use it to take the bin and item from the track.
                TransferCounter = trackingTransfer.Counter;
                bWasConsignment = true;

                // A track without a tracking bin falls back to its from-bin.
                if (string.IsNullOrEmpty(trackingTransfer.TrackingCribBin))
                {
                    strnewCribBin = trackingTransfer.CribBinFrom;
                }
                else
                {
                    strnewCribBin = trackingTransfer.TrackingCribBin;
                }

                // Are we receiving to this track bin or the
                // original location
                if (STATION.CribOf(tmpCribBin) ==
                    STATION.CribOf(strnewCribBin))
                {
                    // Receiving back to the original bin where tracking
                    // was going to occur.  Go ahead and receive to the bin
                    // that was intended.
                    bValidLotNumber = true;
                    // The goods end up in the intended crib, so the real bin is used, and
                    // bValidLotNumber later routes the tracking adjustment down the first branch.
                    strnewCribBin = tmpCribBin;
                }
                else if (mCrib != STATION.CribOf(strnewCribBin))
                {
                    // Track the item to this crib before receiving it
                    track = TransferRequest.Create(trackingTransfer, TransferFlags.Track);
                    // The track is moved to this crib first, for the detail's whole open quantity,
                    // before the receipt is booked.
                    track.TsfQuantity = oldPOQuantity;
                    track.TrackingCrib = mCrib;
                    // A fresh transfer manager shares the selector's batch id, so the track and
                    // the receipt belong to one batch, and the updated id is handed back
                    // afterwards.
                    TMgr = TransferManager.Create();
                    if (Manager != null)
                    {
                        TMgr.BatchId = Manager.BatchId;
                    }
                    TMgr.AddTransfer(track);
                    TMgr.Update(transaction);
                    if (Manager != null)
                    {
                        Manager.BatchId = TMgr.BatchId;
                    }

                    // Now refetch the value and update the tracking crib bin
                    trackingTransfer = trackingTransfer.Refresh();
                    // After the track runs, the refreshed transfer's tracking bin becomes the
                    // working bin.
                    strnewCribBin = trackingTransfer.TrackingCribBin;
                }
            }

            // Records the bin chosen so far; a tracked receipt may replace it when its TRANS rows
            // are written.
            ReturnCurrentCribBin = strnewCribBin;
            /////////////////////////////////////////////////////////////////////
            // STEP 5: Now process the new quantity                            //
            /////////////////////////////////////////////////////////////////////


            if (string.IsNullOrEmpty(tmpCribBin) == false)
            {
                // The destination bin must exist and hold the detail's item. Either failure
                // throws, so nothing further is posted.
                if ((station = STATION.Get(tmpCribBin)) != null)
                {
                    if (station.Item != pd.Item)
                    {
                        WxException.Throw(BOL.Properties.Resources.IDS_DESTINATIONCRIBBINSDOESNOTHOLDITEMNUMBERS,
                                          tmpCribBin,
                                          pd.Item);
                    }

                    // Determine whether the bin is a consignment bin
                    StationPendingPriceChange spInfo = station.GetLastPendingPriceChange();
                    // The latest pending price change decides consignment when there is one.
                    // Otherwise the bin's own flag does.
                    if (spInfo != null)
                    {
                        bIsConsignment = (spInfo.Consignment.GetValueOrDefault() != 0);
                    }
                    else
                    {
                        bIsConsignment = station.IsConsignment;
                    }

                    // Only stock lines load the inventory item, so lot, rework and serial handling
                    // apply to stock lines only.
                    if (pd.IsPOType(PoType.Types.Stock))
                    {
                        // Fetch the Inventory instance
                        pd.InvalidateItem();

                        // The cached item is dropped first so the current inventory settings are
                        // read within this transaction.
                        if ((inv = pd.InventoryItem) != null)
                        {
                            if (inv.TrackLotNumber)
                            {
                                lmgr = new LotNumberManager();
                                lmgr.SetLotNumber(LotNo);
                            }
                            // For an item set to receive as rework, a bin in the same crib holding
                            // the reworked item redirects the quantity to that bin (bMoveToAlt).
                            if (inv.ReceiveNewAsRework == 1)
                            {
                                // this is a new item, go ahead and see if the reworked 
                                // item exists
                                station1 = STATION.GetFirst("Crib = {0} AND Item = {1}", string.Empty, station.Crib, inv.ReworkedItemNumber);
                                if (station1 != null)
                                {
                                    // Allow the reworked item to be inventoried against the same
                                    // as the recieved undesirable item
                                    bMoveToAlt = true;
                                }
                            }

                            // Drives the serial checks in the tracking and home-crib steps below.
                            bIsSerialized = inv.IsSerialized;

                            // This bin requires a special handling due to the rework
                            // processing required based on after each receipt.
                            if (station.IsBinType(ValviVik.PrireZa.Data.STATION.BinTypes.ReworkStockItem))
                            {
                                // A rework stock bin needs its primary bin. A missing one throws,
                                // naming the table, field and value.
                                stationExisting = WORMapperBusinessBase<STATION>.Get(station.PrimaryCribBin);

                                if (stationExisting == null)
                                {
                                    throw new WxException(String.Format(ValviVik.PrireZa.BOL.Properties.Resources.IDS_MSG_TABLESFIELDSHASINVALIDDATAS,
                                        "STATION",
                                        "PRIMARYCRIBBIN",
                                        station.PrimaryCribBin));
                                }
                            }
                        }
                    }
                }
                else
                {
                    throw new WxException(String.Format(BOL.Properties.Resources.IDS_MSG_BINITEMNOTFOUND,
                                                   tmpCribBin,
                                                   pd.Item));
                }
            }



            /////////////////////////////////////////////////////////////////////
            // STEP5.5: if this is a response to an ASN, create the necessary  //
            // items in the ASN Table                                          //
            /////////////////////////////////////////////////////////////////////
            if (ASNValueSet)
            {
                // The ASN row is marked acknowledged and received with this pass's quantity and
                // timestamp.
                ASNDETAIL ad = WORMapperBusinessBase<ASNDETAIL>.Get(ASNDetailID);
                if (ad != null)
                {
                    ad.CurrentStatus = (byte)ASNStatus.AckedReceived;
                    ad.RecdQuantity = RecdQuantity;
                    ad.Comments = "Item Received";
                    ad.ProcessedDate = TransactionTime;
                    ad.Update(transaction);
                }
                else
                {
                    throw new ArgumentException();
                }
            }


            /////////////////////////////////////////////////////////////////////
            // STEP 6: Save the data needed after sorting out all the          //
            //         transfers and whatnot.                                  //
            /////////////////////////////////////////////////////////////////////
            int workOrderToCheck;

            // A non-zero work order number triggers WO.CheckPartRequirements once the detail is
            // saved.
            workOrderToCheck = pd.WONo ?? 0; // Holder for WO.  If > 0 then
            // WO.FILLDATE is set
            AverageCost = pd.Cost ?? 0;
            if (station != null)
            {
                // The bin quantity before this receipt, read back later when deciding whether a
                // lot number may be reassigned to the bin.
                origCribQuantity = station.BinQuantity ?? 0;
            }

            if (station != null)
            {
                if (station.OnOrder.HasValue)
                {
                    // OnOrder drops by the received amount capped at the open quantity, plus any
                    // completed shortfall. For example, ordered 10 and received 12 lowers it by
                    // 10, not 12.
                    station.OnOrder -= Math.Min(RecdQuantity, oldPOQuantity)
                                        + Math.Max(receivingDifference, 0);
                    // A negative result is floored at zero, so OnOrder never goes below zero.
                    if (station.OnOrder.Value < 0)
                    {
                        station.OnOrder = 0;
                    }
                    if (station.OnOrder < 0 &&
                        station.OnOrder.HasValue)
                    {
                        station.OnOrder = 0;
                    }
                }

                // Normal path: the quantity lands in the destination bin. The other branches
                // handle redirected rework receipts.
                if (!bMoveToAlt)
                {
                    // Consignment lines change cost and quantity only when they are over-received.
                    if (!pd.IsPOType(PoType.Types.Consignment)
                        || RecdQuantity > pd.Quantity)
                    {
                        // Recompute the average cost and the quantity on hand
                        if (!ReceiveForFail)
                        {
                            // The bin is passed for averaging only when the receipt posts to it
                            // directly. A tracked receipt averages against the item alone.
                            if (string.Equals(tmpCribBin, strnewCribBin))
                            {
                                BOL.Util.AverageCostComputers.ComputeNewAverageCost(transaction, inv, station, stationExisting, RecdQuantity, AverageCost, true);
                            }
                            else
                            {
                                BOL.Util.AverageCostComputers.ComputeNewAverageCost(transaction, inv, null, null, RecdQuantity, AverageCost, true);
                            }

                            // Plant-maintained pricing tells the selector to refresh this item for
                            // the other rows.
                            if (inv != null && inv.IsPriceType(PriceTypes.Plantmaintained))
                            {
                                ReceiveSelector rs = Manager;
                                if (rs != null)
                                {
                                    rs.InvalidateItem(this, inv.ItemNumber);
                                }
                            }
                        }

                        // Quantity on hand is added only when posting straight into the bin, so
                        // tracked goods are not counted twice.
                        if (string.Equals(tmpCribBin, strnewCribBin))
                        {
                            station.Quantity = station.Quantity.GetValueOrDefault(0) + RecdQuantity;
                        }
                    }

                    if (string.Equals(tmpCribBin, strnewCribBin))
                    {
                        // In-process bins keep their bin quantity unchanged on receipt.
                        if (!station.IsBinType(STATION.BinTypes.InProcess))
                        {
                            station.BinQuantity = station.BinQuantity.GetValueOrDefault(0) + RecdQuantity;
                        }
                    }
                    else if (ReceiveForFail)
                    {
                        // A fail receipt adds to the bin quantity even when it went through
                        // tracking.
                        station.BinQuantity = station.BinQuantity.GetValueOrDefault(0) + RecdQuantity;
                    }

                    // Plant-maintained bins, and the rework primary bin when present, have their
                    // plant quantity recalculated.
                    if (station.IsPriceType(PriceTypes.Plantmaintained))
                    {
                        station.ResetPlantQuantity();
                    }
                    if (stationExisting != null)
                    {
                        stationExisting.ResetPlantQuantity();
                    }

                    station.DateLastReceipt = now;
                }
                else if (mIsTracking)
                {
                    // A tracked rework receipt repoints the existing track at the rework bin
                    // instead of adding stock now.
                    if (trackingTransfer != null)
                    {
                        trackingTransfer.CribBinTo = station1.CribBin;
                        trackingTransfer.Update(transaction);
                        trackingTransfer = trackingTransfer.Refresh();
                    }
                }
                else
                {
                    // Direct rework receipt: the rework bin gets the quantity, and on stock lines
                    // its on-hand quantity too.
                    station1.BinQuantity = station1.BinQuantity.GetValueOrDefault(0) + RecdQuantity;
                    if (pd.IsPOType(PoType.Types.Stock))
                    {
                        station1.Quantity = station1.Quantity.GetValueOrDefault(0) + RecdQuantity;
                    }
                    if (station1.IsPriceType(PriceTypes.Plantmaintained) ||
                        inv != null && inv.IsPriceType(PriceTypes.Plantmaintained))
                    {
                        station1.ResetPlantQuantity();
                    }
                    // For a plant-maintained rework bin receiving a fail, the issue price is set
                    // to the averaged cost.
                    if (station1.IsPriceType(PriceTypes.Plantmaintained) && ReceiveForFail)
                    {
                        station1.OverrideIssuePrice =
                              BOL.Util.AverageCostComputers.ComputeNewAverageCost(station1, RecdQuantity, AverageCost);
                    }
                    station1.DateLastReceipt = now;

                    // Captured for the rework TRANS row's bin quantity.
                    NewBinQty = station1.BinQuantity.GetValueOrDefault();
                    station1.Update(transaction);
                }

                // Holds the bin quantity after this receipt's additions, since it is read after
                // the updates above.
                OrigBinQty = station.BinQuantity ?? 0;
                station.Update(transaction);

                if (stationExisting != null)
                {
                    stationExisting.DateLastReceipt = now;
                    stationExisting.Update(transaction);
                }

                // Serial IDs are created in the destination bin only for direct, non-fail receipts
                // into a serialized bin.
                if (!mIsTracking &&
                    !ReceiveForFail &&
                    station.IsSerialized)
                {
                    CreateSerialIDs(transaction, station.CribBin, RecdQuantity, pd.Cost ?? 0);
                }
            }

            // The first receipt against an original detail records the ordered quantity as
            // OriginalQuantity when the amounts differ.
            if (pd.Id == pd.OriginalSeqNo.GetValueOrDefault(0) &&
                RecdQuantity != pd.Quantity.GetValueOrDefault(0))
            {
                pd.OriginalQuantity = oldPOQuantity;
            }

            // Write the event log
            if (RecdQuantity > pd.Quantity)
            {
                // Logs over receipts with the percent and cost value. For example, ordered 10 and
                // received 12 at cost 5 logs 20 percent and a value of 10.
                EventLog.LogAnEvent("{0} From {1} - {2} Percent - Value {3} of {4} - {5}",
                    EventLogTypes.Quantity, "Increased Receive",
                    string.IsNullOrEmpty(pd.Item) ? "One Time" : pd.Item,
                    RecdQuantity, oldPOQuantity, oldPOQuantity != 0 ? ((RecdQuantity - oldPOQuantity) * 100) / oldPOQuantity : 0, (pd.Cost ?? 0) * (RecdQuantity - oldPOQuantity), pd.ItemDescription, pd.Description2);
            }

            // Completing short makes the received amount the whole detail, so the equal-quantity
            // branch below closes it.
            if (MarkedComplete)
            {
                pd.Quantity = RecdQuantity;
            }

            // Over receipt grows and closes the detail. Under receipt leaves the remainder open on
            // it, for example 10 ordered and 4 received leaves 6 with no Received date. An exact
            // match closes it.
            if (RecdQuantity != pd.Quantity)
            {
                if (oldPOQuantity < RecdQuantity)
                {
                    pd.Quantity = RecdQuantity;
                    pd.Received = now;
                    pd.ReceivedTime = (now).ToShortTimeString();
                    if (!string.IsNullOrEmpty(tmpCribBin) &&
                        !string.IsNullOrEmpty(AlternateCribBinForReceive))
                    {
                        pd.AltReceiveToCribBin = AlternateCribBinForReceive;
                    }
                    if (!string.IsNullOrEmpty(ConfirmNumber))
                    {
                        pd.ConfirmNumber = ConfirmNumber;
                    }
                }
                else
                {
                    // Received is not set here, so the detail stays open for the rest.
                    pd.Quantity = oldPOQuantity - RecdQuantity;
                }
            }
            else
            {
                // Closing the detail records the receive time, the alternate bin when one was
                // used, and the confirm number.
                pd.Received = now;
                pd.ReceivedTime = (now).ToShortTimeString();
                if (!string.IsNullOrEmpty(tmpCribBin) &&
                    !string.IsNullOrEmpty(AlternateCribBinForReceive))
                {
                    pd.AltReceiveToCribBin = AlternateCribBinForReceive;
                }
                if (!string.IsNullOrEmpty(ConfirmNumber))
                {
                    pd.ConfirmNumber = ConfirmNumber;
                }
            }

            // Starts as the original detail and changes to the split detail when one is created
            // below.
            int ActualPODid = pd.Id;
            // The receipt bin and item come from the track, the rework bin, or the destination, in
            // that order.
            strReceiveCribBin = bWasConsignment ? strnewCribBin :
                                           (bMoveToAlt) ? station1.CribBin :
                                                            tmpCribBin;

            strnewItemNumber = bWasConsignment ? trackingTransfer.ItemNumber :
                                                  (bMoveToAlt) ? station1.Item :
                                                                    pd.Item;

            // Create a new PODETAIL to represent the received piece if the
            // receive quantity is less.
            if (RecdQuantity < oldPOQuantity &&
                !MarkedComplete)
            {
                // A partial receipt needs the tracking quantity adjusted below.
                bTrackingTransfer = true;

                // Create a new PODETAIL record so if receiving a portion of the receiving
                // quantity, it closes out the rest of the PO allocation.
                newDetail = PODETAIL.Create(pd);

                // The split detail represents the received piece, for example 4 of 10, and is
                // closed at once while the original keeps 6.
                newDetail.Quantity = RecdQuantity;

                if (pd.OriginalQuantity != null)
                {
                    // Original quantity moves with the piece, for example 10 becomes 4 on the new
                    // detail and 6 on the original.
                    newDetail.OriginalQuantity = RecdQuantity;
                   
                    pd.OriginalQuantity = pd.OriginalQuantity.GetValueOrDefault(0) - RecdQuantity;
                }

                newDetail.Received = now;
                newDetail.ReceivedTime = (now).ToShortTimeString();

                if (!string.IsNullOrEmpty(tmpCribBin) &&
                    !string.IsNullOrEmpty(AlternateCribBinForReceive))
                {
                    newDetail.AltReceiveToCribBin = AlternateCribBinForReceive;
                }
                if (!string.IsNullOrEmpty(ConfirmNumber))
                {
                    newDetail.ConfirmNumber = ConfirmNumber;
                }

                if (CustomFieldValues != null && CustomFieldValues.Count > 0)
                {
                    newDetail.FieldList.CopyValuesFrom(CustomFieldValues);
                }

                // Saved so its Id exists for the TRANS RelatedKey and the tracking transfer.
                newDetail.Update(transaction);
                ActualPODid = newDetail.Id;
            }
            
            // Every receipt TRANS row below links to this id.
            ActualPODReceiveID = ActualPODid;

            // Used to trigger adjusting the tracking quantity if necessary.
            if (mIsTracking || bValidLotNumber)
            {
                // Receipts that went to their intended bin, or fails, only adjust or clear the
                // existing tracks.
                if (bValidLotNumber || ReceiveForFail)
                {
                    // A partial receipt reduces the track, while a full match deletes the tracks
                    // for the detail.
                    if (bTrackingTransfer)
                    {
                        SaveNewTransferCounter = AdjustTrackingQuantity(transaction,
                                                                     trackingTransfer,
                                                                     oldPOQuantity,
                                                                     RecdQuantity,
                                                                     false);
                    }
                    else
                    {
                       // Clear out the PODETAILID because the receipt quantity
                       // matches the allocation
                       TransferManager.DeleteTracksForPODetail(transaction, ActualPODid);
                    }
                }
                else if (!bWasConsignment ||
                         (pd.IsPOType(ValviVik.PrireZa.Data.PoType.Types.Stock) &&
                          bIsSerialized && string.IsNullOrEmpty(trackingTransfer.SerialId)))
                {
                    // Nothing was created to this point here, will need a transfer still
                    // ahead to:  New Station & Transfers created to point to the 
                    // item to track the item around.
                    if (bWasConsignment && pd.IsPOType(ValviVik.PrireZa.Data.PoType.Types.Stock) &&
                        bIsSerialized && string.IsNullOrEmpty(trackingTransfer.SerialId))
                    {
                        // in a case where there was a partial receipt that occured, 
                        // the original count needs to be fixed before adding the
                        // new transfer
                        if (RecdQuantity != oldPOQuantity)
                        {
                            // A serialized stock receipt off a track that had no serial ID first
                            // gets its track quantity corrected or its tracks removed, then new
                            // per-unit tracks are added below.
                            SaveNewTransferCounter = AdjustTrackingQuantity(transaction,
                                                                        trackingTransfer,
                                                                        oldPOQuantity,
                                                                        RecdQuantity,
                                                                        false);
                        }
                        else
                        {
                            // Clear out the PODETAILID because the receipt quantity
                            // matches the allocation
                            TransferManager.DeleteTracksForPODetail(transaction, PODetailID);
                        }
                    }

                    // Let the location created from a track to a track take precedence
                    // if it is blank, then go for the PODetail cribbin
                    string TrackingCribBin = AddTrackingTransfer(transaction,
                                ActualPODid,
                                RecdQuantity,
                                mCrib,
                                bMoveToAlt ? station1.CribBin : tmpCribBin,
                                strnewItemNumber,
                                AverageCost,
                                (trackingTransfer != null &&
                                 !string.IsNullOrEmpty(trackingTransfer.TrackingCribBin)) ? trackingTransfer.TrackingCribBin : string.Empty,
                                bIsSerialized);
                    // The new holding bin becomes the bin recorded on the receipt rows.
                    if (!string.IsNullOrEmpty(TrackingCribBin))
                    {
                        strReceiveCribBin = TrackingCribBin;
                    }
                }
                else
                {
                    // Since we don't know what we're tracking to and because we've
                    // already done a track receipt, let's just create the transfers
                    SaveNewTransferCounter = AdjustTrackingQuantity(transaction,
                                                           trackingTransfer,
                                                           oldPOQuantity,
                                                           RecdQuantity,
                                                           true);
                }
            }

            ///////////////////////////////////////////////////////////////////
            // STEP 7: Add the TRANS transaction record_                     //
            //                                                               //
            //         TRANSFERS? YES!                                       //
            //         Now transfers are handled as part of the regular      //
            //         receipt process in the system                         //
            ///////////////////////////////////////////////////////////////////
            if (!string.IsNullOrEmpty(tmpCribBin) && RecdQuantity != 0)
            {
                // With no serial IDs created, one entry for the chosen bin is added so exactly one
                // receipt TRANS row is written.
                if (SerialItemsCreatedList.Count == 0)
                {
                    if (mIsTracking)
                    {
                        SerialItemsCreatedList.AddForCribBin(strReceiveCribBin);
                        ReturnCurrentCribBin = strReceiveCribBin;
                    }
                    else if (bMoveToAlt && !ReceiveForFail)
                    {
                        SerialItemsCreatedList.AddForCribBin(station1.CribBin);
                    }
                    else
                    {
                        SerialItemsCreatedList.AddForCribBin(tmpCribBin);
                    }
                }

                // One row per serial ID, each with quantity 1; a single non-serial row carries the
                // whole quantity.
                foreach (SerialIDFactory.NewSerialID SerialID in SerialItemsCreatedList)
                {
                    // Stock lines post RECVE rows, and every other PO type posts RWRET.
                    newTrans = TRANS.Create(pd.IsPOType(PoType.Types.Stock) ?
                                            "RECVE" :
                                            "RWRET",
                                            now);
                    newTrans.RelatedKey = ActualPODReceiveID.ToString();
                    // Rework redirects are never recorded as consignment.
                    newTrans.Consignment = (!bMoveToAlt && bIsConsignment) ? 1 : 0;
                    newTrans.CribBin = SerialID.CribBin;

                    newTrans.SerialID = SerialID.SerialID;
                    if (!string.IsNullOrEmpty(EmployeeID))
                    {
                        newTrans.Employee = EmployeeID;
                    }
                    newTrans.Quantity = (string.IsNullOrEmpty(newTrans.SerialID)) ?
                                            RecdQuantity :
                                            1;
                    if (mIsTracking)
                    {
                        // Tracked rows use the crib of the track bin when coming off a track,
                        // otherwise this crib.
                        newTrans.Crib = (short)(bWasConsignment ? STATION.CribOf(strnewCribBin) : mCrib);
                        newTrans.Item = strnewItemNumber;
                        if (ReceiveForFail == false)
                        {
                            newTrans.Binqty = newTrans.Quantity;
                        }
                        else
                        {
                            // A fail receipt records the real destination bin and its quantity
                            // instead of the tracking bin.
                            newTrans.CribBin = station.CribBin;
                            newTrans.Binqty = OrigBinQty;
                        }
                        newTrans.OtherCribBin = bMoveToAlt ? station1.CribBin : tmpCribBin;
                    }
                    else if (bMoveToAlt && !ReceiveForFail)
                    {
                        newTrans.Item = station1.Item;
                        newTrans.Binqty = NewBinQty;
                    }
                    else
                    {
                        newTrans.Item = pd.Item;
                        newTrans.Binqty = OrigBinQty;
                    }


                    // Cost is the row quantity times the detail's unit cost.
                    newTrans.Cost = newTrans.Quantity * AverageCost;
                    newTrans.Transdate = now;

                    UserTableInfo.CopyUserFields(pd, newTrans);

                    // Lot handling runs only for lot-tracked stock items.
                    if (lmgr != null)
                    {
                        lmgr.AdjustLotNumber(transaction, newTrans);
                        if (station != null)
                        {
                            // The bin takes the receipt's lot only when it was empty before this
                            // receipt, tracks lots, and either single lot per bin is enforced or
                            // the bin already has a lot that differs.
                            if (((EnforceSingleLotNum == true) ||
                                station.StationLotNo != null) && station.IsTrackLotNumber &&
                                    (station.StationLotNo.GetValueOrDefault(0) !=
                                    newTrans.LotNo.GetValueOrDefault(0)) &&
                                    origCribQuantity == 0)
                            {
                                // The local context flag lets this update bypass the
                                // one-lot-per-bin rule while the bin's lot is reassigned.
                                using (new AutoLocalContext<bool>(true, "SKIPONELOTPERBINRULE"))
                                {
                                    station.StationLotNo = newTrans.LotNo;
                                    station.Update(transaction);
                                }
                            }
                        }
                    }                        

                    // Update the item serial to indicate its home crib (crib from receipt)
                    if (bIsSerialized
                        && string.IsNullOrEmpty(newTrans.SerialID) == false)
                    {
                        // The serial's home crib is set from its current bin when coming off a
                        // track, otherwise from the destination bin. Nothing is set when the
                        // serial has no bin.
                        string serialCrib = WORMapperBusinessBase<ItemSerial>.GetField<string>(
                            transaction,
                            "CRIBBIN",
                            newTrans.SerialID);
                        if (!string.IsNullOrEmpty(serialCrib))
                        {
                            int ffcrib = (bWasConsignment ? STATION.CribOf(serialCrib) :
                                                            STATION.CribOf(tmpCribBin));

                            WORMapperBusinessBase<ItemSerial>.SetField(
                                transaction,
                                "HOMECRIB",
                                newTrans.SerialID,
                                ffcrib);
                        }
                    }
                    newTrans.Update(transaction);

                    // Checklist time is attached to each receipt row.
                    if (CheckListTimespan != null)
                    {
                        TRANSDETAIL.CreateAndSave(transaction, newTrans, String.Empty, CheckListTimespan);
                    }
                }
            }

            // Update the necessary bins
            if (!string.IsNullOrEmpty(tmpCribBin))
            {
                // Bin refreshes are queued rather than run now, for the destination and, for
                // rework, the redirected bin.
                STATION.DelayedUpdateBin(tmpCribBin,
                        DelayedUpdateFlags.UpdateLastReceipt |
                        DelayedUpdateFlags.UpdateQuantity |
                        DelayedUpdateFlags.UpdateNextCountDate);
            }

            if (bMoveToAlt &&
                !string.IsNullOrEmpty(station1.CribBin))
            {
                STATION.DelayedUpdateBin(station1.CribBin,
                        DelayedUpdateFlags.UpdateLastReceipt |
                        DelayedUpdateFlags.UpdateQuantity |
                        DelayedUpdateFlags.UpdateTotalQuantity);
            }

            /////////////////////////////////////////////////////////////////////
            // STEP 8: Update the PODETAIL records for the received amount.    //
            /////////////////////////////////////////////////////////////////////

            pd.Update(transaction);

            // Throughout the receiving transaction, check to see if the
            // destination was a WO.  IF WONO has a value, continue processing
            // any raw material line requirements
            if (workOrderToCheck != 0)
            {
                // Rechecks the work order's part requirements now that the receipt is posted.
                WO.CheckPartRequirements(transaction, workOrderToCheck);
            }

            // This routine will create EVENTLOG entries
            POManager.CheckPOStatus(transaction, pd.PONumber.Value);

            // Reads the field directly, because the property would create an empty list.
            if (_SerialItemsCreatedList != null)
            {
                SkippedSerialIDCount = (from x in SerialItemsCreatedList where x.IsGap select x).Count();
            }
            else
            {
                SkippedSerialIDCount = 0;
            }
            // Resets the inputs and marks the object clean after a successful post.
            MarkOld();
        }



        /// <summary>
        /// Runs ToInspectOneItem inside a transaction through the command and returns the resulting
        /// object.
        /// </summary>
        public ReceiveOneItem SendToInspection()
        {
            return TransactionalCommand<SendToInspectionCommand, ReceiveOneItem>.Execute(this);
        }

        #region SendToInspection

        [Serializable()]
        class SendToInspectionCommand : TransactionalCommand<SendToInspectionCommand, ReceiveOneItem>
        {
            /// <summary>
            /// _arg is the ReceiveOneItem passed to Execute.
            /// </summary>
            protected override void Execute(TransactionContext context)
            {
                _arg.ToInspectOneItem(context);
            }
        }

        /// <summary>
        /// Moves the received quantity into the inspection state instead of stock. A detail already
        /// waiting in inspection for the same original line is topped up, or merged when the whole
        /// amount arrives. Otherwise the detail is stamped, split when the receipt is partial, and
        /// tracked when crib tracking is on. A zero quantity or missing detail does nothing.
        /// </summary>
        internal void ToInspectOneItem(TransactionContext transaction)
        {
            bool bCribTracking = GlobalSettingsCache.Get("Options", "CribTracking", false);
            int nCurrentCrib = ValviVik.PrireZa.Data.Crib.CurrentCribNo;

            // If we're called from this method explicitly, then a transaction
            // has already begun
            ClearSerialIDList();

            // Force transaction timestamps to go in as one amount to try to minimize
            // the duration of time it takes whether its for 1 item or 1000
            // This is important for items that are being received for a PO that is marked
            // for inspection which will record the inspection timestamp.
            if (TransactionTime == DateTime.MinValue)
            {
                TransactionTime = DateTimeHelper.CurrentTime;
            }

            PODETAIL pd = null;
            PODETAIL newPd = null;
            Transfers trackingTransfer = null;
            STATION station = null;
            TRANS newTrans = null;

            int InsPODetailID = PODetailID;
            // ASN pricing applies only when both integration settings are on.
            bool AllowASNPricing =
                GlobalSettingsCache.Get("Options", "EnableProphet21Interface", false)
                && GlobalSettingsCache.Get("Prophet21", "UseASNPriceForPODItem", false);

            // 0.0   If recd qty is zero, then there is nothing to process so return early
            if (RecdQuantity > 0 && (pd = GetPODetail()) != null)
            {
                // 1.0 Determine if the item has already been previously inspected.
                //     This will occur when the state of an inspection must be rolled back
                //     because it was inadvertently sent to an inspection queue. Check for
                //     this condition first.

                PODETAIL RPOD = PODETAIL.GetFirst("OriginalSeqNo = {0} AND Received IS NULL AND ToInspectionDate IS NOT NULL",
                    string.Empty, pd.OriginalSeqNo);

                // Looks for a sibling detail that is already in inspection but not received. This
                // happens when an inspection is rolled back and is being re-sent.
                if (RPOD != null)
                {
                    // Its tracking transfer and holding bin, if any, are loaded for adjustment.
                    trackingTransfer = Transfers.GetFirst("PODETAILID = {0}", string.Empty, RPOD.Id);
                    if (trackingTransfer != null)
                    {
                        station =
                            STATION.Get(trackingTransfer.TrackingCribBin);
                    }
                }

                // 1.5 Do we have an ASN value set
                ASNDETAIL ad;
                if (ASNValueSet)
                {
                    ad = transaction.GetObject<ASNDETAIL>(ASNDetailID);
                    if (ad != null)
                    {
                        ad.CurrentStatus = (byte)ASNStatus.AckedReceived;
                        ad.RecdQuantity = RecdQuantity;
                        ad.Comments = "Item Send to Inspection";
                        ad.ProcessedDate = TransactionTime;
                        ad.Update(transaction);
                    }
                    else
                    {
                        throw new ArgumentException();
                    }
                }

                int oldPOQuantity = pd.Quantity ?? 0;
                if (RPOD != null)
                {
                    // The pending inspection detail grows by this receipt, for example from 3 to 8
                    // when 5 more arrive.
                    RPOD.Quantity = RPOD.Quantity.GetValueOrDefault(0) + RecdQuantity;
                    if (RPOD.OriginalQuantity != null)
                    {
                        RPOD.OriginalQuantity += RecdQuantity;
                    }


                    if (ASNValueSet && AllowASNPricing)
                    {
                        if (ASNUnitCost.GetValueOrDefault(0) != 0)
                        {
                            EventLog.LogAnEvent("Inspecting ASN. Item '{0}'(ID:{1}) in PO Number '{2}' has changed from '{3:F3}' to ASN price '{4:F3}'",
                                EventLogTypes.Data, "ASN On Inspection",
                                RPOD.Item, RPOD.Id, RPOD.PONumber, RPOD.Cost ?? 0, ASNUnitCost);
                            // Logs the old and new prices before replacing the cost with the ASN
                            // price.
                            RPOD.Cost = ASNUnitCost;
                        }
                    }

                    // Existing alternate bin and confirm values on the inspection detail are kept;
                    // only empty ones are filled.
                    if (string.IsNullOrEmpty(RPOD.AltReceiveToCribBin) &&
                        !string.IsNullOrEmpty(AlternateCribBinForReceive))
                    {
                        RPOD.AltReceiveToCribBin = AlternateCribBinForReceive;
                    }

                    if (string.IsNullOrEmpty(RPOD.ConfirmNumber) &&
                        !string.IsNullOrEmpty(ConfirmNumber))
                    {
                        RPOD.ConfirmNumber = ConfirmNumber;
                    }

                    // 1.1.5  Adjust the inspection STATION record
                    if (trackingTransfer != null)
                    {
                        // A TRACK row records the added quantity against the holding bin.
                        newTrans = TRANS.Create(station, "TRACK");
                        newTrans.Quantity = RecdQuantity;
                        newTrans.Item = trackingTransfer.ItemNumber;
                        newTrans.Transdate = TransactionTime;
                        newTrans.OtherCribBin = trackingTransfer.CribBinTo;

                        // Point the tracking transfer to the original detail when the
                        // entire quantity is received.
                        if (RecdQuantity >= pd.Quantity ||
                            MarkedComplete)
                        {
                            // On a full receipt the track is repointed at the original line,
                            // because the sibling detail is deleted below.
                            trackingTransfer.PODetailID = RPOD.OriginalSeqNo;
                        }

                        // Track and holding bin both grow by the received quantity.
                        trackingTransfer.Quantity = trackingTransfer.Quantity + RecdQuantity;
                        trackingTransfer.Update(transaction);

                        if (station != null)
                        {
                            station.Quantity = station.Quantity + RecdQuantity;
                            station.BinQuantity = station.BinQuantity + RecdQuantity;
                            newTrans.Binqty = station.BinQuantity;
                            station.DateLastReceipt = newTrans.Transdate;
                            station.Update(transaction);
                        }
                        newTrans.Update(transaction);
                    }

                    // Full or completed receipts merge the two details into one and delete the
                    // sibling, with required-reference checks bypassed during the deletion.
                    if (RecdQuantity >= pd.Quantity ||
                        MarkedComplete)
                    {
                        // Copy over everything from the existing PODETAIL to
                        // the child row that is having the quantity incresed
                        RPOD.CopyDataFieldProperties(pd, new string[] { "Id",
                                                                        pd.AddUIDMemberName,
                                                                        pd.UpdateUIDMemberName,
                                                                        pd.AddDateMemberName,
                                                                        pd.UpdateUIDMemberName});

                        pd.ToInspectionDate = TransactionTime;

                        // An rare Oracle phantom UDFINTEFACESTATUS issue
                        // occurs with the next line of code.
                        if (transaction.IsOracleDatabase())
                        {
                            // On this database type the custom interface status field is cleared
                            // on the sibling before deletion.
                            var udfInterface = RPOD.FieldList.FirstOrDefault(x => string.Equals(x.Name, "UDFINTERFACESTATUS", StringComparison.OrdinalIgnoreCase));
                            if (udfInterface != null)
                            {
                                RPOD.SetCustomField(udfInterface.Name, null);
                                RPOD.Update(transaction);
                            }
                        }

                        pd.Update(transaction);

                        using (new BypassRequiredReferences(typeof(PODETAIL)))
                        {
                            RPOD.DeleteReferences(transaction);
                            PODETAIL.Delete(transaction, RPOD.Id);
                        }
                    }
                    else
                    {
                        // A partial receipt moves the quantity from the open detail to the
                        // inspection detail. For example, 10 open and 4 received leaves 6 open.
                        pd.Quantity = pd.Quantity - RecdQuantity;
                        if (RPOD.OriginalQuantity != null)
                        {
                            pd.OriginalQuantity = pd.OriginalQuantity - RecdQuantity;
                        }

                        pd.Update(transaction);
                        RPOD.Update(transaction);
                    }
                }
                else
                {   // Do receipt that reduces the onorder allocation

                    // With no pending inspection detail, the same grow, close or split rules as
                    // Receive apply, but with ToInspectionDate set instead of Received.
                    if (MarkedComplete)
                    {
                        pd.Quantity = RecdQuantity;
                    }

                    if (RecdQuantity != pd.Quantity)
                    {
                        if (pd.OriginalQuantity == null)
                        {
                            // Records OriginalQuantity only on the original line and only if it is
                            // not yet set.
                            if (pd.OriginalSeqNo == pd.Id)
                            {
                                pd.OriginalQuantity = oldPOQuantity;
                            }
                        }

                        // Write the event log
                        if (oldPOQuantity < RecdQuantity)
                        {
                            // Logs an over receipt sent to inspection, with the same percent and
                            // value computation as Receive.
                            EventLog.LogAnEvent("{0} From {1} - {2} Percent - Value {3:F2} of {4} - {5}",
                                EventLogTypes.Quantity, "Increased To Inspect",
                                string.IsNullOrEmpty(pd.Item) ? "One Time" : pd.Item,
                                RecdQuantity, oldPOQuantity, oldPOQuantity != 0 ? ((RecdQuantity - oldPOQuantity) * 100) / oldPOQuantity : 0,
                                (pd.Cost ?? 0) * (RecdQuantity - oldPOQuantity), pd.ItemDescription, pd.Description2);

                            pd.Quantity = RecdQuantity;
                            pd.ToInspectionDate = TransactionTime;
                            if (!string.IsNullOrEmpty(AlternateCribBinForReceive))
                            {
                                pd.AltReceiveToCribBin = AlternateCribBinForReceive;
                            }
                            if (!string.IsNullOrEmpty(ConfirmNumber))
                            {
                                pd.ConfirmNumber = ConfirmNumber;
                            }
                        }
                        else
                        {
                            pd.Quantity = oldPOQuantity - RecdQuantity;
                        }
                    }
                    else
                    {
                        pd.ToInspectionDate = TransactionTime;
                        if (!string.IsNullOrEmpty(AlternateCribBinForReceive))
                        {
                            pd.AltReceiveToCribBin = AlternateCribBinForReceive;
                        }
                        if (!string.IsNullOrEmpty(ConfirmNumber))
                        {
                            pd.ConfirmNumber = ConfirmNumber;
                        }
                    }

                    // A partial send creates a new inspection detail for the piece, and its Id
                    // becomes the tracked detail.
                    if (RecdQuantity < oldPOQuantity &&
                        !MarkedComplete)
                    {
                        // Create a new PODETAIL record so if receiving a portion of the receiving
                        // quantity, it closes out the rest of the PO allocation.
                        newPd = PODETAIL.Create(pd);

                        // The ASN price is written to the open detail, which is then copied into
                        // the split piece.
                        if (ASNValueSet && AllowASNPricing)
                        {
                            if (ASNUnitCost.GetValueOrDefault(0) != 0)
                            {
                                pd.Cost = ASNUnitCost;
                            }
                        }

                        newPd.Quantity = RecdQuantity;

                        if (pd.OriginalQuantity != null)
                        {
                            newPd.OriginalQuantity = RecdQuantity;
                            pd.OriginalQuantity -= RecdQuantity;
                        }

                        newPd.ToInspectionDate = TransactionTime;
                        if (!string.IsNullOrEmpty(AlternateCribBinForReceive))
                        {
                            newPd.AltReceiveToCribBin = AlternateCribBinForReceive;
                        }
                        if (!string.IsNullOrEmpty(ConfirmNumber))
                        {
                            newPd.ConfirmNumber = ConfirmNumber;
                        }
                        newPd.Update(transaction);
                        InsPODetailID = newPd.Id;
                    }

                    // 1.1.5  Adjust the inspection STATION record
                    if (bCribTracking)
                    {
                        // Tracks the inspected quantity to the detail's bin from this crib.
                        AddTrackingTransfer(transaction, InsPODetailID, RecdQuantity,
                        nCurrentCrib, pd.CribBin, pd.Item, (pd.Cost ?? 0), string.Empty, false);
                    }

                    pd.Update(transaction);
                    // Set only on this path; the pending-inspection path leaves it unchanged.
                    ActualPODReceiveID = InsPODetailID;
                }
                MarkOld();
            }
        }


        #region Update/UnInspectOneItem


        /// <summary>
        /// Runs the command below, which calls the internal overload inside a transaction.
        /// </summary>
        public ReceiveOneItem UnInspectOneItem()
        {
            return TransactionalCommand<UnInspectOneItemCommand, ReceiveOneItem>.Execute(this);
        }

        [Serializable()]
        class UnInspectOneItemCommand : TransactionalCommand<UnInspectOneItemCommand, ReceiveOneItem>
        {
            protected override void Execute(TransactionContext context)
            {
                _arg.UnInspectOneItem(context);
            }
        }

        internal void UnInspectOneItem(TransactionContext transaction)
        {
          
        }
        #endregion

        #endregion

        #endregion

        /// <summary>
        /// Returns the checklist process that applies to this item, or -1. Only receive mode, or no
        /// selector, qualifies. Receive-to-inspection is checked first when the line is in
        /// inspection, then plain receive.
        /// </summary>
        public int GetCheckListProcess()
        {
            int process = -1;

            if (Manager == null || Manager.ReceiveMode == ReceiveSelector.Mode.Receive)
            {
                bool bFound = false;

                process = (int)CheckList.CheckListProcessTypes.ReceiveToInspection;

                // First test for receive to inspection state
                if (ToInspectionDate.HasValue)
                {
                    bFound = (CheckList.Count("ITEMNUMBER={0} AND CHECKLISTPROCESS={1}", Item, process) > 0);
                }
                if (!bFound)
                {
                    process = (int)CheckList.CheckListProcessTypes.Receive;
                    bFound = (CheckList.Count("ITEMNUMBER={0} AND CHECKLISTPROCESS={1}", Item, process) > 0);
                    if (!bFound)
                    {
                        process = -1;
                    }
                }
            }
            return process;
        }

        /// <summary>
        /// If the item being received has an associated checklist, this returns true
        /// </summary>
        private static PropertyInfo<bool> RequiresCheckListProperty =
            RegisterProperty<bool>(new PropertyInfo<bool>("RequiresCheckList"));

        private string _itemForCheckList;
        /// <summary>
        /// Cached per item: the lookup reruns only when Item differs from the last checked item.
        /// OnModeChanged clears the cache.
        /// </summary>
        public bool RequiresCheckList
        {
            get
            {
                if (!string.Equals(_itemForCheckList, Item))
                {
                    // Processes greater than zero count as requiring a checklist.
                    bool bPassed = (GetCheckListProcess() > 0);
                    _itemForCheckList = Item;
                    LoadProperty(RequiresCheckListProperty, bPassed);
                }
                return GetProperty(RequiresCheckListProperty);
            }
        }

        private static PropertyInfo<bool> CheckListCompleteProperty =
            RegisterProperty<bool>(new PropertyInfo<bool>("CheckListComplete"));
        public bool CheckListComplete
        {
            get { return GetProperty(CheckListCompleteProperty); }
            set { SetProperty(CheckListCompleteProperty, value); }
        }

        /// <summary>
        /// When set, it is attached to every TRACK and receipt TRANS row.
        /// </summary>
        private static PropertyInfo<TimeSpan?> CheckListTimespanProperty =
            RegisterProperty<TimeSpan?>(new PropertyInfo<TimeSpan?>("CheckListTimestamp"));
        /// <summary>
        /// Time spent on the checklist; recorded with the receipt transactions
        /// </summary>
        public TimeSpan? CheckListTimespan
        {
            get { return GetProperty(CheckListTimespanProperty); }
            set { SetProperty(CheckListTimespanProperty, value); }
        }

        #region Validation Rules

        /// <summary>
        /// Links rules to the properties they check. The dependent properties make changes to lot,
        /// completion, checklist, fail flag and parent mode re-check the quantity and lot rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            ValidationRules.AddRule<ReceiveOneItem>(CheckPODetailID, PODetailIDProperty);
            ValidationRules.AddRule<ReceiveOneItem>(NotAlreadyReceived, RecdQuantityProperty);
            ValidationRules.AddRule<ReceiveOneItem>(InspectionRequired, PODetailIDProperty);
            ValidationRules.AddRule<ReceiveOneItem>(LotNumberRequired, LotNoProperty);
            ValidationRules.AddRule<ReceiveOneItem>(EnforceSingleLotNumRule, LotNoProperty);
            ValidationRules.AddRule<ReceiveOneItem>(WarnLotActivation, LotNoProperty);
            ValidationRules.AddDependentProperty(LotNoProperty, RecdQuantityProperty, true);
            ValidationRules.AddRule<ReceiveOneItem>(ConfirmToleranceRequired, RecdQuantityProperty);
            ValidationRules.AddDependentProperty(MarkedCompleteProperty, RecdQuantityProperty, true);
            ValidationRules.AddRule<ReceiveOneItem>(CheckListRequired, "RecdQuantity");
            ValidationRules.AddDependentProperty("CheckListComplete", "RecdQuantity");
            ValidationRules.AddDependentProperty("Parent:ReceiveMode", "RecdQuantity");
            ValidationRules.AddDependentProperty("Parent:ReceiveMode", LotNoProperty.Name);
            ValidationRules.AddDependentProperty(ReceiveForFailProperty, LotNoProperty);

            // Priority 1 puts this rule after the default-priority rules.
            ValidationRules.AddRule<ReceiveOneItem>(ApplicationContextCanReceiveQty, RecdQuantityProperty, 1);

        }

        /// <summary>
        /// CMServer and CMVend are allowed _full_ access for all alt-mode receiving, ensure receiving 
        /// is not restricted in those cases.
        /// </summary>
        protected static bool ApplicationContextCanReceiveQty(ReceiveOneItem target,
                                                     RuleArgs e)
        {
            // Crib restrictions block quantity entry except in the CMServer and CMVend roles.
            bool rv = true;
            Crib crib = WORMapperBusinessBase<Crib>.Get(target.Crib);
            if (crib.RestrictQtyChangeToATR == true &&
                ContextHelper.ApplicationRole != ContextHelper.ApplicationRoleType.CMServer &&
                ContextHelper.ApplicationRole != ContextHelper.ApplicationRoleType.CMVend)
            {
                rv = false;
                e.Severity = RuleSeverity.Error;
                e.Description = String.Format("Receipts in Crib '{0}' are restricted to ATR devices",
                    crib.CribMember);
            }

            return rv;
        }

        /// <summary>
        /// Item must have valid POD entry
        /// </summary>
        protected static bool CheckPODetailID(ReceiveOneItem target,
                                                     RuleArgs e)
        {
            // The detail must exist for the id.
            bool rv = true;
            PODETAIL pd = target.GetPODetail();
            if (pd == null)
            {
                e.Description = "Record of type " + typeof(PODETAIL).Name + " does not exist for value '" + target.PODetailID + "'. Select an existing value.";
                rv = false;
            }
            return rv;
        }

        /// <summary>
        /// Item must be sent to inspection first when inspection is required
        /// </summary>
        protected static bool InspectionRequired(ReceiveOneItem target,
                                                     RuleArgs e)
        {
            // Mirrors the check in Receive so the row shows the error before posting.
            bool rv = true;
            PODETAIL pd = null;
            if ((pd = target.GetPODetail()) != null)
            {
                if (pd.RequiresInspection.GetValueOrDefault() != 0 &&
                    target.RecdQuantity != 0 &&
                    !target.ReceiveForFail)
                {
                    if (pd.ToInspectionDate == null)
                    {
                        e.Description = string.Format(ValviVik.PrireZa.BOL.Properties.Resources.IDS_MSG_ITEMREQUIRESINSPECTION,
                                              pd.Item);
                        rv = false;
                    }
                }
            }
            return rv;
        }


        /// <summary>
        /// PODetail ID must not already be in received state
        /// </summary>
        protected static bool NotAlreadyReceived(ReceiveOneItem target,
                                                     RuleArgs e)
        {
            // An already received detail stops the remaining rules for this property.
            bool rv = true;
            if (target.GetPODetail() != null)
            {
                if (target.GetPODetail().Received != null)
                {  // Check this first
                    rv = false;
                    e.Description = string.Format(ValviVik.PrireZa.BOL.Properties.Resources.IDS_MSG_ALREADYRECEIVED,
                                                  target.GetPODetail().CribBin);
                    e.StopProcessing = true;
                }
            }
            return rv;
        }

        /// <summary>
        /// Ensures that lot number is supplied for stock items when required to do so
        /// </summary>
        protected static bool LotNumberRequired(ReceiveOneItem target,
                                                     RuleArgs e)
        {
            // Applies only when quantity is entered, it is not a fail receipt, and no lot is
            // given.
            bool rv = true;
            if (target.RecdQuantity != 0 && !target.ReceiveForFail && target.LotNo == 0)
            {
                PODETAIL p;
                PODETAIL pd = target.GetPODetail();
                if (
                     pd != null &&
                     (p = (pd as PODETAIL)).IsPOType(PoType.Types.Stock) &&
                     p.InventoryItem != null &&
                     p.InventoryItem.TrackLotNumber)
                {
                    // Inspection, un-inspection and fail modes do not require a lot.
                    if (target.Manager == null
                        || (target.Manager.ReceiveMode != ReceiveSelector.Mode.ToInspection &&
                            target.Manager.ReceiveMode != ReceiveSelector.Mode.UnToInspection &&
                            target.Manager.ReceiveMode != ReceiveSelector.Mode.Fail))
                    {
                        e.Description = string.Format(BOL.Properties.Resources.IDS_LOTNUMBERREQUIRED,
                                            p.Item);
                        rv = false;
                    }
                }
            }
            return rv;
        }

        protected static bool EnforceSingleLotNumRule(ReceiveOneItem target,
                                                     RuleArgs e)
        {
            bool rv = true;

            // Check the option before proceeding,
            // we will skip the check if the calling object has set the 
            // EnforceSingleLotNum explicitly to false.
            if (!target.EnforceSingleLotNum.GetValueOrDefault())
            {
                // Explicitly disabled or off in settings means the rule passes.
                return true;
            }

            // The bin checked is the receive alternate, or CribBin when none is set.
            STATION obin = STATION.Get(string.IsNullOrEmpty(target.AlternateCribBinForReceive) ?
                                                                target.CribBin : target.AlternateCribBinForReceive);

            if (obin != null && obin.InventoryItem != null)
            {
                int binLotNumber = (int)(obin.StationLotNo ?? 0);
                if (obin.InventoryItem.TrackLotNumber &&
                    binLotNumber != 0 && target.LotNo != 0 &&
                    target.LotNo != binLotNumber)
                {
                    string lot = LotNumber.GetField<string>("LOTNUMBER", binLotNumber);

                    // A bin that still holds stock of another lot is an error. An empty bin only
                    // warns that its lot will be reassigned.
                    if ((obin.BinQuantity ?? 0) > 0)
                    {
                        e.Description = string.Format(BOL.Properties.Resources.IDS_BIN_0_CONTAINSLOT_1_ONLYONELOTNUMBERCANBEASSOCIATEDTOABINATTIME,
                            obin.CribBin, lot);
                        e.Severity = RuleSeverity.Error;
                    }
                    else
                    {
                        string toLot = LotNumber.GetField<string>("LOTNUMBER", target.LotNo);
                        e.Description = string.Format(BOL.Properties.Resources.IDS_BIN_0_ASSIGNEDTOLOT_1_WILLREASSIGNTOLOT_2_,
                            obin.CribBin, lot, toLot);
                        e.Severity = RuleSeverity.Warning;
                    }
                    rv = false;
                }
                else if (GlobalSettingsCache.Get("Options", "EnforceOneLotperBin", false) &&
                    obin.IsTrackLotNumber)
                {
                    // With the option on, a lot-tracked bin without a lot must be empty before a
                    // lot is assigned.
                    if (obin.StationLotNo.GetValueOrDefault(0) == 0)
                    {
                        if ((obin.BinQuantity ?? 0) > 0)
                        {
                            e.Description = string.Format(BOL.Properties.Resources.IDS_BIN_0_MUSTBEEMPTYTOASSIGNLOTNUMBER,
                                obin.CribBin);
                            e.Severity = RuleSeverity.Error;
                            rv = false;
                        }
                    }
                }
            }
            return rv;
        }

        protected static bool WarnLotActivation(ReceiveOneItem target,
                                                     RuleArgs e)

        {
            bool rv = true;
            // Warns that receiving into an inactive lot will activate it.
            if (GlobalSettingsCache.Get("Options", "LotActivation", false) &&
                target.LotNo != 0 &&
                LotNumber.GetField<bool>("LotInactive", target.LotNo))
            {
                e.Description = string.Format(BOL.Properties.Resources.IDS_LOT_0_INACTIVEWILLACTIVATELOT,
                    LotNumber.GetField<string>("LotNumber", target.LotNo));
                e.Severity = RuleSeverity.Warning;
                rv = false;
            }
            return rv;
        }

        protected static bool ConfirmToleranceRequired(ReceiveOneItem target,
                                                     RuleArgs e)
        {
            // Shows a failed tolerance check as a warning, not an error.
            int diff, pDiff;
            string description;
            bool rv = ConfirmToleranceRequired(target.GetPODetail(),
                                               target.RecdQuantity,
                                               target.MarkedComplete, 
                                               out description,
                                               out diff,
                                               out pDiff);
            if (rv == false)
            {
                e.Description = description;
                e.Severity = RuleSeverity.Warning;
            }
            return rv;
        }

        /// <summary>
        /// Check with the POD quanttiy and the actual recd quantity to determine if
        /// a tolerance is required.
        /// </summary>
        /// <param name="pPd"></param>
        /// <param name="RecdQuantity"></param>
        /// <param name="MarkedComplete"></param>
        /// <param name="Description"></param>
        /// <param name="Difference">The actual numeric difference between the received qty and the outstanding po quantity</param>
        /// <param name="DiffPercent">The computed percentage over or under that the receipt is mad</param>
        /// <returns></returns>
        public static bool ConfirmToleranceRequired(PODETAIL pPd,
                                                      int RecdQuantity,
                                                      bool MarkedComplete, out string Description,
                                                      out int Difference,
                                                      out int DiffPercent)
        {
            // Decides whether an over receipt, or a completed under receipt, needs confirmation.
            // For example, tolerance 10, quantity 20 and received 23 gives a difference of 3 and
            // 15 percent, which is at least 10, so over-receipt confirmation is needed.
            bool rv = true;

            Difference = 0;
            DiffPercent = 0;
            Description = string.Empty;

            //--If RecdQuantity (the value entered in Quantity Received) exceeds Total Quantity (the general 'Quantity' column), then possibly require the 'Confirm' step
            //--If RecdQuantity is less than Total Quantity and the item is marked as complete then possibly require the 'Confirm' step
            //--The rest of this function deterines based on the computed values if RecdQuantity differes above or below the established tolerance
            if ((pPd != null) &&
                GlobalSettingsCache.Get("Options", "ConfirmReceives", false))
            {
                if ((RecdQuantity > pPd.Quantity.GetValueOrDefault() ||
                     (RecdQuantity < pPd.Quantity.GetValueOrDefault() && MarkedComplete)))
                {
                    int tol = GlobalSettingsCache.Get("Options", "ReceiveTolerance", 0);
                    int tQty = pPd.Quantity.GetValueOrDefault();
                    Difference = Math.Abs(RecdQuantity - tQty);

                    // -100 is the same in both values, so without a parent detail the adjustment
                    // below adds zero.
                    int currentOriginalPo = -100;
                    int newOriginalPo = -100;

                    if (tol != 0)
                    {
                        // If there is a parent POD, aggregate the diffences comparing RecdQty to the parent values, not
                        // the branched fork receipt POD.
                        if (pPd.OriginalSeqNo != null &&
                            pPd.OriginalSeqNo != pPd.Id)
                        {
                            // For split details the base becomes the sum of original quantities
                            // across the line, and the difference grows by that sum minus the
                            // current quantities.
                            currentOriginalPo = PODETAIL.Sum<int>("QUANTITY", "OriginalSeqNo = {0} AND PONumber = {1}", pPd.OriginalSeqNo, pPd.PONumber);
                            newOriginalPo = PODETAIL.Sum<int>("ORIGINALQUANTITY", "OriginalSeqNo = {0} AND PONumber = {1}", pPd.OriginalSeqNo, pPd.PONumber);
                            tQty = newOriginalPo;
                        }
                        Difference += (newOriginalPo - currentOriginalPo);

                        // A zero base becomes 1 so the percentage division cannot divide by zero.
                        if (tQty == 0)
                        {
                            tQty = 1;
                        }

                        DiffPercent = (Difference * 100) / tQty;
                        if (DiffPercent >= tol)
                        {
                            rv = false;
                            // The over or under wording compares against the possibly aggregated
                            // base.
                            if (RecdQuantity > tQty)
                            {
                                Description = string.Format("Confirm over receipt of {0} {1} {2}", Difference, pPd.ItemDescription, pPd.Description2);
                            }
                            else
                            {
                                Description = string.Format("Confirm under receipt of {0} {1} {2}", Difference, pPd.ItemDescription, pPd.Description2);
                            }
                        }
                    }
                    else
                    {
                        // Make the operation always require Confirmation 
                        // when there is no tolerance elected
                        rv = false;

                        // With no tolerance set, every qualifying difference needs confirmation.
                        if (tQty == 0)
                        {
                            tQty = 1;
                        }
                        DiffPercent = (Difference * 100) / tQty;


                        if (RecdQuantity > tQty)
                        {
                            Description = string.Format("Confirm over receipt of {0} {1} {2}", Difference, pPd.ItemDescription, pPd.Description2);
                        }
                        else
                        {
                            Description = string.Format("Confirm under receipt of {0} {1} {2}", Difference, pPd.ItemDescription, pPd.Description2);
                        }
                    }
                }
            }
            return rv;
        }

        /// <summary>
        /// Ensure the checklist is complete when processing at a kiosk
        /// </summary>
        protected static bool CheckListRequired(ReceiveOneItem target,
                                                     RuleArgs e)
        {
            // Checklist completion is enforced only in the CMServer and Admin roles.
            bool rv = true;
            if ((int)ContextHelper.ApplicationRole == (int)
                ContextHelper.ApplicationRoleType.CMServer || ContextHelper.ApplicationRole ==
                ContextHelper.ApplicationRoleType.Admin)
            {
                if (target.RecdQuantity != 0 &&
                    target.RequiresCheckList &&
                    !target.CheckListComplete)
                {
                    e.Description = string.Format(BOL.Properties.Resources.IDS_MSG_CHECKLISTNOTVERIFIED,
                        target.Item);
                    rv = false;
                }
            }
            return rv;
        }


        /// <summary>
        /// Called by the receive selection manager
        /// </summary>
        internal void OnModeChanged()
        {
            // Forces RequiresCheckList to recompute and resets completion before the
            // mode-dependent rules run again.
            _itemForCheckList = null;
            CheckListComplete = false;
            ValidationRules.CheckRules("Parent:ReceiveMode");

        }

        #endregion

        #region IWxCustomFields Members

        /// <summary>
        /// Custom field names are those of the underlying PODETAIL associated
        /// with this ReceiveOneItem object.
        /// </summary>
        protected override IEnumerable<string> GetCustomFieldNames()
        {
            // Custom field names are the detail's.
            return PODETAIL.GetCustomFieldNames();
        }

        /// <summary>
        /// Custom fields are read-only through this object.
        /// </summary>
        void IWxCustomFields.SetCustomField(int nIndex, string fieldValue)
        {
            throw new NotSupportedException();
        }

        string IWxCustomFields.this[string memberName]
        {
            get
            {
                // Reads pass straight to the detail, so a null detail fails here.
                return ((IWxCustomFields)GetPODetail())[memberName];
            }
            set
            {
                throw new NotSupportedException();
            }
        }


        int IWxCustomFields.CustomFieldCount
        {
            get { return ((IWxCustomFields)GetPODetail()).CustomFieldCount; }
        }


        CustomFieldList IWxCustomFields.FieldList
        {
            get { return ((IWxCustomFields)GetPODetail()).FieldList; }
        }
        #endregion
    }
}
