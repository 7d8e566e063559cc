/*
 * Models returning part or all of one purchase order detail line. Setting PODetailID loads the
 * detail, copies its quantity into OriginalQuantity and ReturnQuantity, picks a crib bin, and then
 * raises PODetailIDChanged. Validation rules check that the detail and bin exist and that the line
 * is not already queued for return. They also check that its PO type allows returns and that the
 * quantity fits both the bin stock and the original purchase. On save, the base class splits off
 * any unreturned remainder and queues a Return pending order. The ReturnOneItemExistingPO subclass
 * instead appends a return line to a given PO, draws the stock out of the bin, writes a stock
 * transaction and updates the PO's status and event log.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.IO;
using ValviVik.PrireZa.Data.Util;
using Csla;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using Csla.Validation;
using System.Reflection;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Util;
using Csla.WORMapper.Validation;
namespace ValviVik.PrireZa.BOL.Managers
{ /// <summary>
    /// This class handles returns of a single item.  It is almost identical to AddToPurchaseOrderOneItem,
    /// but The main difference is the use of a reverse quantity (negative number) and the availability
    /// checking of the quantity">binquantity on the station record
    /// </summary>
    [Serializable]
    public class ReturnOneItem : TransactionableObject<ReturnOneItem>
    {
        /// <summary>
        /// Handlers are kept in two fields so that delegates whose targets cannot be serialized sit
        /// in a NonSerialized field and do not block serializing this object. Both fields are
        /// NotUndoable, so CSLA undo snapshots leave subscriptions alone.
        /// </summary>
        [NonSerialized]
        [NotUndoable]
        private EventHandler _nonSerializablePODetailIDChangedHandlers;
        [NotUndoable]
        private EventHandler _serializablePODetailIDChangedHandlers;
        #region Factory Methods
        protected ReturnOneItem()
        {
            DisableIEditableObject = true;
        }
        #endregion
        #region Properties
        private static PropertyInfo<int?> PODetailIDProperty = RegisterProperty<int?>(new PropertyInfo<int?>("PODetailID"));
        public int? PODetailID
        {
            get
            {
                return GetProperty(PODetailIDProperty);
            }
            set
            {
                // The ID is only stored and the detail only reloaded when the value actually
                // changes. Reassigning the same ID therefore does not reset a ReturnQuantity the
                // user has already edited.
                int? previous = PODetailID;
                if (value != previous)
                {
                    SetProperty(PODetailIDProperty, value);
                    OnPODetailIDChanged();
                }
            }
        }
        private static DependencyPropertyInfo<PODETAIL, int?> PODETAILObjectProperty =
            (DependencyPropertyInfo<PODETAIL, int?>)RegisterProperty<PODETAIL>(new DependencyPropertyInfo<PODETAIL, int?>("PODetailObject"));
        [Browsable(false)]
        public PODETAIL PODetailObject
        {
            get
            {
                // The detail is resolved from PODetailID through the dependency property, and
                // every member that reads it checks for null when no detail matches.
                return GetDependencyProperty(PODETAILObjectProperty, PODetailID);
            }
        }
        public event EventHandler PODetailIDChanged
        {
            add
            {
                // A handler goes into the serializable list only if its method is public and is
                // either static or declared on a serializable type. The remove accessor applies
                // the same test so it removes from the same list.
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializablePODetailIDChangedHandlers += value;
                else
                    _nonSerializablePODetailIDChangedHandlers += value;
            }
            remove
            {
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializablePODetailIDChangedHandlers -= value;
                else
                    _nonSerializablePODetailIDChangedHandlers -= value;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void OnPODetailIDChanged()
        {
            // The detail is reloaded before any handler runs, so subscribers see the refreshed
            // quantities and bin.
            LoadPODetail();
            if (_nonSerializablePODetailIDChangedHandlers != null)
                _nonSerializablePODetailIDChangedHandlers(this, EventArgs.Empty);
            if (_serializablePODetailIDChangedHandlers != null)
                _serializablePODetailIDChangedHandlers(this, EventArgs.Empty);
        }
        private void LoadPODetail()
        {
            PODETAIL detail = PODetailObject;
            if (detail != null)
            {
                // A detail quantity of 10 gives OriginalQuantity 10 and a default ReturnQuantity
                // of 10, meaning the whole line. A null quantity gives 0 for both.
                OriginalQuantity = detail.Quantity.GetValueOrDefault();
                ReturnQuantity = OriginalQuantity;
                InitializeCribBin(detail);
            }
            else
            {
                OriginalQuantity = 0;
                ReturnQuantity = 0;
                CribBin = string.Empty;
            }
        }
        private void InitializeCribBin(PODETAIL POD)
        {
            // The bin is chosen in this order: AltReceiveToCribBin, then the detail's CribBin (or
            // the rework station bin), then an empty string.
            if (!string.IsNullOrEmpty(POD.AltReceiveToCribBin))
            {
                CribBin = POD.AltReceiveToCribBin;
            }
            else if (!string.IsNullOrEmpty(POD.CribBin))
            {
                INVENTRY item = INVENTRY.Get(POD.Item);
                // For items received new as rework, the bin is taken from the station record for
                // the crib and reworked item rather than the detail's own bin; setting StationObject also
                // sets CribBin.
                if (item != null && item.IsReceiveNewAsRework() && !string.IsNullOrEmpty(item.ReworkedItemNumber))
                    StationObject = STATION.GetFirst("CRIB={0} AND ITEM = {1}", "CribBin", POD.Crib, item.ReworkedItemNumber);
                else
                    CribBin = POD.CribBin;
            }
            else
            {
                CribBin = string.Empty;
            }
        }
        private static PropertyInfo<int> OriginalQuantityProperty = RegisterProperty<int>(new PropertyInfo<int>("OriginalQuantity"));
        public int OriginalQuantity
        {
            get
            {
                return GetProperty(OriginalQuantityProperty);
            }
            set
            {
                SetProperty(OriginalQuantityProperty, value);
            }
        }
        private static PropertyInfo<int> ReturnQuantityProperty = RegisterProperty<int>(new PropertyInfo<int>("ReturnQuantity"));
        public int ReturnQuantity
        {
            get
            {
                return GetProperty(ReturnQuantityProperty);
            }
            set
            {
                SetProperty(ReturnQuantityProperty, value);
            }
        }
        private static PropertyInfo<string> CribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("CribBin"));
        public string CribBin
        {
            get
            {
                return GetProperty(CribBinProperty);
            }
            set
            {
                SetProperty(CribBinProperty, value);
            }
        }
        private static DependencyPropertyInfo<STATION, string> STATIONObjectProperty =
            (DependencyPropertyInfo<STATION, string>)RegisterProperty<STATION>(new DependencyPropertyInfo<STATION, string>("StationObject"));
        [Browsable(false)]
        public STATION StationObject
        {
            get
            {
                // The station is looked up by the current CribBin, so changing CribBin changes
                // which station, and therefore which BinQuantity, the rules see.
                return GetDependencyProperty(STATIONObjectProperty, CribBin);
            }
            set
            {
                SetDependencyProperty(STATIONObjectProperty, value, CribBinProperty);
            }
        }
        /// <summary>
        /// Returns null when CribBin names no station, which the availability rule treats as
        /// nothing to check.
        /// </summary>
        public int? BinQuantity
        {
            get
            {
                if (StationObject != null)
                    return StationObject.BinQuantity;
                else
                    return null;
            }
        }
        public string ItemNumber
        {
            get
            {
                return (PODetailObject != null) ? PODetailObject.Item : string.Empty;
            }
        }
        public string Description1
        {
            get
            {
                return (PODetailObject != null) ? PODetailObject.ItemDescription : string.Empty;
            }
        }
        public string Description2
        {
            get
            {
                return (PODetailObject != null) ? PODetailObject.Description2 : string.Empty;
            }
        }
        private static PropertyInfo<int?> PendingOrderIDProperty = RegisterProperty<int?>(new PropertyInfo<int?>("PendingOrderID"));
        public int? PendingOrderID
        {
            get
            {
                return GetProperty(PendingOrderIDProperty);
            }
            set
            {
                SetProperty(PendingOrderIDProperty, value);
            }
        }
        private static PropertyInfo<bool> AddToOriginalPOforReturnsProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AddToOriginalPOforReturns"));
        public bool AddToOriginalPOforReturns
        {
            get
            {
                return GetProperty(AddToOriginalPOforReturnsProperty);
            }
            set
            {
                SetProperty(AddToOriginalPOforReturnsProperty, value);
            }
        }
        private static PropertyInfo<string> VendorNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("VendorNumber"));
        public string VendorNumber
        {
            get
            {
                return GetProperty(VendorNumberProperty);
            }
            set
            {
                SetProperty(VendorNumberProperty, value);
            }
        }
        private static PropertyInfo<int> NewRecordIDProperty = RegisterProperty<int>(new PropertyInfo<int>("NewRecordID"));
        public int NewRecordID
        {
            get
            {
                return GetProperty(NewRecordIDProperty);
            }
            protected set
            {
                SetProperty(NewRecordIDProperty, value);
            }
        }
        #endregion
        #region Update
        public override void Update(TransactionContext transaction)
        {
            // Nothing happens when PendingOrderID is already set to a non-zero value; NewRecordID
            // is then left unchanged.
            if (PendingOrderID.GetValueOrDefault() == 0)
            {
                CheckSplitOriginalPODetail(transaction);
                PendingOrder PO1 = PendingOrder.Create(PODetailObject, PoType.Types.Return);
                PO1.Update(transaction);
                // NewRecordID reports the pending order created here, whereas the subclass reports
                // a new PO detail instead.
                NewRecordID = PO1.Id;
            }
        }
        protected void CheckSplitOriginalPODetail(TransactionContext transaction)
        {
            // A partial return splits the line. Returning 4 of 10 creates a copy that keeps 10 - 4
            // = 6, and cuts the original to 4, so the original detail carries exactly the returned
            // amount. The copy must be made before the original is reduced, or the remainder would
            // be computed from the reduced quantity.
            if (ReturnQuantity < OriginalQuantity)
            {
                PODETAIL aNewDetail = PODETAIL.Create(PODetailObject);
                aNewDetail.Quantity = aNewDetail.Quantity - ReturnQuantity;
                aNewDetail.Update(transaction);

                PODetailObject.Quantity = ReturnQuantity;
                PODetailObject.Update(transaction);
            }
        }
        #endregion
        #region Rules
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            // A null PODetailID is reported as a required value; the rule below then checks that
            // it matches an existing detail.
            ValidationRules.AddRule(CustomRules.ValueRequiredForNullableField<int>, PODetailIDProperty);

            ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists, new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs("PODetailID", PODETAILObjectProperty));
            ValidationRules.AddRule<ReturnOneItem>(BlockDuplicateReturn, PODetailIDProperty);
            ValidationRules.AddRule<ReturnOneItem>(POTypeAllowsReturn, PODetailIDProperty);

            // CribBin is checked against STATION records the same way PODetailID is checked
            // against details.
            ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists, new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs("CribBin", STATIONObjectProperty));

            // ReturnQuantity must be at least 1, so zero and negative returns are invalid.
            ValidationRules.AddRule<ReturnOneItem, Csla.Validation.CommonRules.IntegerMinValueRuleArgs>(
                Csla.Validation.CommonRules.IntegerMinValue, new Csla.Validation.CommonRules.IntegerMinValueRuleArgs("ReturnQuantity", 1));

            ValidationRules.AddRule<ReturnOneItem>(QuantityAvailable, ReturnQuantityProperty);
            ValidationRules.AddRule<ReturnOneItem>(QuantityExceedsPurchase, ReturnQuantityProperty);

            // Changing CribBin reruns the ReturnQuantity rules, because QuantityAvailable depends
            // on the bin's stock.
            ValidationRules.AddDependentProperty(CribBinProperty, ReturnQuantityProperty);

            ValidationRules.AddRule<ReturnOneItem>(BinRequired, CribBinProperty);

        }
        /// <summary>
        /// Without a station this rule passes. A null BinQuantity counts as 0, so with 3 in the bin
        /// a return of 5 is rejected.
        /// </summary>
        protected static bool QuantityAvailable(ReturnOneItem target, RuleArgs e)
        {
            bool result = true;
            if (target.StationObject != null)
            {
                if (target.ReturnQuantity > (target.StationObject.BinQuantity ?? 0))
                {
                    e.Description = string.Format(Resources.IDS_BINDOESNOTCONTAINSUFFICIENT,
                        target.StationObject.CribBin);
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// The rule is raised as a Warning, so returning more than was purchased is flagged without
        /// making the object invalid in CSLA terms. For example, 12 against 10 purchased gives a
        /// warning.
        /// </summary>
        protected static bool QuantityExceedsPurchase(ReturnOneItem target, RuleArgs e)
        {
            bool result = true;
            if (target.ReturnQuantity > target.OriginalQuantity)
            {
                e.Description = String.Format(Resources.IDS_QUANTITYEXCEEDSPURCHASED, target.ReturnQuantity, target.OriginalQuantity);
                e.Severity = RuleSeverity.Warning;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Applies only when CribBin is empty but the detail records a ReceivedToCribBin.
        /// StringRequired fills in the rule args, and the description is then replaced with one
        /// naming that bin.
        /// </summary>
        protected static bool BinRequired(ReturnOneItem target, RuleArgs e)
        {
            bool result = true;
            if (string.IsNullOrEmpty(target.CribBin) && target.PODetailObject != null && !string.IsNullOrEmpty(target.PODetailObject.ReceivedToCribBin))
            {
                Csla.Validation.CommonRules.StringRequired(target, e);
                e.Description = string.Format(Resources.IDS_BINREQUIREDFORRERETURN, target.PODetailObject.ReceivedToCribBin);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Only checked while no PendingOrderID is set. The line is blocked if any pending order of
        /// type 2 already points at this detail through ORIGINALPODETAIL.
        /// </summary>
        protected static bool BlockDuplicateReturn(ReturnOneItem target, RuleArgs e)
        {
            bool result = true;
            if (target.PODetailID.HasValue)
            {
                if (!target.PendingOrderID.HasValue)
                {
                    // see if we've already processed this pending order...
                    if (PendingOrder.Count("TYPE={0} AND ORIGINALPODETAIL={1}", 2, target.PODetailID) > 0)
                    {
                        e.Description = $@"PODETAIL record with ID [{target.PODetailID}] has already been selected for return";
                        result = false;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// The PO type is read from the header of the detail's PONumber. Lines on a PO that is
        /// itself of Return type cannot be returned.
        /// </summary>
        protected static bool POTypeAllowsReturn(ReturnOneItem target, RuleArgs e)
        {
            bool result = true;
            if (target.PODetailObject != null)
            {
                short poType = PO.GetField<short>("Type", target.PODetailObject.PONumber);
                if (PO.IsPOType(poType, PoType.Types.Return))
                {
                    e.Description = String.Format(Resources.IDS_MSG_POTYPEDOESNOTALLOWREETURN, PoType.GetDescription(poType));
                    result = false;
                }
            }
            return result;
        }
        #endregion
    }

    /// <summary>
    /// An overload of ReturnOneItem to account for existing PO's rather than PO generation like
    /// ReturnOneItem.  This overload derives from ReturnOneItem so that the ReturnOneItem stuff should run
    /// with minimal issues - only adding/overloading the stuff you will need to handle an existing PO.
    /// </summary>
    [Serializable]
    public class ReturnOneItemExistingPO : ReturnOneItem
    {
        /// <summary>
        /// Rules are checked right after creation so the broken-rule list reflects the empty
        /// object, such as the missing PODetailID, before any field is set.
        /// </summary>
        public static ReturnOneItemExistingPO Create()
        {
            ReturnOneItemExistingPO result = DataPortal.Create<ReturnOneItemExistingPO>();
            result.ValidationRules.CheckRules();
            return result;
        }
        public static ReturnOneItemExistingPO Create(int PONumber)
        {
            ReturnOneItemExistingPO result = Create();
            result.PONumber = PONumber;
            return result;
        }
        #region Properties
        private static PropertyInfo<int?> PONumberProperty = RegisterProperty<int?>(new PropertyInfo<int?>("PONumber"));
        public int? PONumber
        {
            get
            {
                return GetProperty(PONumberProperty);
            }
            set
            {
                SetProperty(PONumberProperty, value);
            }
        }
        #endregion
        /// <summary>
        /// Unlike the base Update, this one ignores PendingOrderID and always splits the detail if
        /// needed, then adds a return line to the PO held in PONumber.
        /// </summary>
        public override void Update(TransactionContext transaction)
        {
            CheckSplitOriginalPODetail(transaction);
            // We're adding a new PO detail for just the return quantity...
            PODETAIL thePODetail = PODetailObject;
            STATION station;
            // isBIN is true only when CribBin names a station. That station is then reused for the
            // stock and cost updates below.
            bool isBIN = (station = STATION.Get(CribBin)) != null;

            // The return line is a Return-type copy of the original detail, linked back through
            // OriginalPODetail and placed on the target PO.
            PODETAIL aDetail = PODETAIL.Create(thePODetail, PoType.Types.Return);
            aDetail.DateOrdered = Csla.WORMapper.Util.DateTimeHelper.Now;
            aDetail.OriginalPODetail = thePODetail.Id;
            aDetail.PONumber = PONumber;
            
            aDetail.Update(transaction);
            bool isConsignment = false;
            if (isBIN)
            {
                isConsignment = station.IsConsignment;
                // Bin stock is checked again at save time. The WxException is thrown after the new
                // detail has already been written in this transaction.
                if (ReturnQuantity > (station.BinQuantity ?? 0))
                {
                    throw new WxException(String.Format(Resources.IDS_BINDOESNOTCONTAINSUFFICIENT,station.CribBin));
                }
                // The average cost is recomputed with the negative return quantity before the
                // bin's quantities are reduced. For example, with a BinQuantity of 10, returning 4
                // leaves both Quantity and BinQuantity 4 lower, so BinQuantity becomes 6.
                BOL.Util.AverageCostComputers.ComputeNewAverageCost(transaction, station, -ReturnQuantity, thePODetail.Cost.GetValueOrDefault());
                station.Quantity = (station.Quantity ?? 0) - ReturnQuantity;
                station.BinQuantity = (station.BinQuantity ?? 0) - ReturnQuantity;
                station.Update(transaction);
            }
            // A stock transaction is written only when the original detail has a CribBin. It uses
            // the station's bin when one exists and the detail's bin otherwise.
            if (!string.IsNullOrEmpty(thePODetail.CribBin))
            {
                TRANS aTransaction = TRANS.Create("RTOSP", aDetail.DateOrdered.Value);
                aTransaction.CribBin = isBIN ? station.CribBin : thePODetail.CribBin;
                aTransaction.Item = thePODetail.Item;
                aTransaction.Quantity = -ReturnQuantity;
                if (isBIN)
                {
                    // Binqty records the bin quantity after the return has been taken out.
                    aTransaction.Binqty = station.BinQuantity;
                }
                // Cost is the unit cost times the negative quantity, so a unit cost of 2.50 with a
                // return of 4 gives -10.00.
                aTransaction.Cost = thePODetail.Cost * aTransaction.Quantity;
                aTransaction.Type = "S";
                aTransaction.RelatedKey = PODetailID.ToString();
                aTransaction.Consignment = (isConsignment) ? 1 : 0;
                aTransaction.Update(transaction);

                // station is non-null exactly when isBIN is true.
                if (station != null)
                {
                    station.DelayedUpdateBin(DelayedUpdateFlags.Quantity | DelayedUpdateFlags.Consignment);
                }

            }
            // The original detail's ReturnedDate is set to the same timestamp as the new return
            // line's DateOrdered.
            thePODetail.ReturnedDate = aDetail.DateOrdered;
            thePODetail.Update(transaction);

            NewRecordID = aDetail.Id;

            // The PO status is rechecked after the return line has been added, and the event log
            // entry is built from the same PO's VendorPO.
            PO thePO = PO.Get(PONumber);
            POManager.CheckPOStatus (transaction, thePO );
            // Add an event log entry for this PO detail line
            EventLog.Create("{0} {1} {2} {3}", EventLogTypes.PO, "Add to PO " + thePO.VendorPO, thePO.VendorPO, thePODetail.Quantity,
                thePODetail.Item, thePODetail.ItemDescription, thePODetail.Description2).Update(transaction);
        }
    }
}
