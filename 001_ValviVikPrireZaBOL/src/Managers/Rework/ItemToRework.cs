using System;
using System.Collections.Generic;
using Csla;
using Csla.WORMapper;
using Csla.Validation;
using System.ComponentModel;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers.Rework
{
    /// <summary>
    /// Represents an <see cref="ValviVik.PrireZa.Data.STATION.ItemType">inventory bin</see> that needs to be reworked. Once persisted it will create,
    /// inside a source database, a new entry for <see cref="ValviVik.PrireZa.Data.TRANS.Type">reworked bin</see>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This object will not be persisted until the <see cref="Save">Save</see> method is called.
    /// </para>
    /// <para>
    /// The business object interface supports the following methods:
    /// </para>
    /// <para>
    /// <see cref="Save">Save</see> - Persists the changes to the database.
    /// </para>
    /// <para>
    /// <see cref="ValidationRules">ValidationRules</see> - Returns a valid <see cref="Csla.Validation.RuleHandler">Csla.Validation.RuleHandler</see>
    /// instance to monitor and validate rules applied to this object.
    /// </para>
    /// <para>
    /// <see cref="IsValid">IsValid</see> - Property to check whether this object was validated successfully or not.
    /// </para>
    /// <para>
    /// <see cref="BrokenRulesCollection">BrokenRulesCollection</see> - Returns an instance of <see cref="Csla.Validation.BrokenRulesCollection">Csla.Validation.BrokenRulesCollection</see>
    /// that has information about each <see cref="Csla.Core.IPropertyInfo">property</see> that is currently marked as Invalid.
    /// </para>
    /// </remarks>
    [Serializable]
    public class ItemToRework : TransactionableObject<ItemToRework>, IBatchId
    {
        #region Constructors

        /// <summary>
        /// This is called by the framework to instantiate the object.
        /// </summary>
        protected ItemToRework()
        {
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// This method is called by the framework when a new business entity should be created(like when calling from upper layer: DataPortal.Create()) .
        /// </summary>
        protected override void DataPortal_Create()
        {
            base.DataPortal_Create();

            //Setting the default values...
            ValidationRules.CheckRules();
            // These defaults match the checks in BinQuantityCheck and the bin-quantity decrement
            // in Update. Create overwrites them with the caller's values.
            _transType = "5";
            _transDescription = "BNTPN";
            this.Quantity = 1;
        }

        /// <summary>
        /// Creates an initialized instance of <see cref="ItemToRework">ItemToRework</see>
        /// </summary>
        /// <param name="cribBin">The crib bin associated with this item.</param>
        /// <param name="quantity">The quantity of the rework <see cref="ValviVik.PrireZa.Data.STATION.ItemType">bin</see>.</param>
        /// <param name="transType">The <see cref="ValviVik.PrireZa.Data.TRANS.Type">transaction type</see>.</param>
        /// <param name="transDesc">The transaction type description.</param>
        /// <param name="checkoutId">The checkout id.</param>
        /// <param name="batchId">A batch id associated with this object, if any.</param>
        /// <param name="reasonCode">The <see cref="ValviVik.PrireZa.Data.TransReason.ReasonCode">reason code</see> associated with this transaction, if any.</param>
        /// <param name="usage">The usage associated with this transaction, if any.</param>
        /// <returns>An initialized <see cref="ItemToRework">ItemToRework</see> object.</returns>
        public static ItemToRework Create(string cribBin, int quantity, string transType, string transDesc, int checkoutId, int? batchId, string reasonCode, int usage)
        {
            return Create(WORMapperBusinessBase<STATION>.Get(cribBin), quantity, transType, transDesc, checkoutId, batchId, reasonCode, usage);
        }

        /// <summary>
        /// Creates an initialized instance of <see cref="ItemToRework">ItemToRework</see> with no
        /// reason code and no usage.
        /// </summary>
        public static ItemToRework Create(STATION station, int quantity, string transType, string transDesc, int checkoutId, int? batchId)
        {
            return Create(station, quantity, transType, transDesc, checkoutId, batchId, null, 0);
        }

        /// <summary>
        /// Creates an initialized instance of <see cref="ItemToRework">ItemToRework</see>
        /// </summary>
        /// <param name="station">The <see cref="ValviVik.PrireZa.Data.STATION">bin</see> associated with this item.</param>
        /// <param name="quantity">The quantity of the rework <see cref="ValviVik.PrireZa.Data.STATION.ItemType">bin</see>.</param>
        /// <param name="transType">The <see cref="ValviVik.PrireZa.Data.TRANS.Type">transaction type</see>.</param>
        /// <param name="transDesc">The transaction type description.</param>
        /// <param name="checkoutId">The checkout id.</param>
        /// <param name="batchId">A batch id associated with this object, if any.</param>
        /// <param name="reasonCode">The <see cref="ValviVik.PrireZa.Data.TransReason.ReasonCode">reason code</see> associated with this transaction, if any.</param>
        /// <param name="usage">The usage associated with this transaction, if any.</param>
        /// <returns>An initialized <see cref="ItemToRework">ItemToRework</see> object.</returns>
        public static ItemToRework Create(STATION station, int quantity, string transType, string transDesc, int checkoutId, int? batchId, string reasonCode, int usage)
        {
            var itemToRework = Create();
            itemToRework.Quantity = quantity;
            itemToRework._transDescription = transDesc;
            itemToRework._transType = transType;
            itemToRework.StationObject = station;
            itemToRework._checkoutId = checkoutId;
            itemToRework.BatchId = batchId;
            itemToRework.ReasonCode = reasonCode;
            itemToRework._usage = usage;

            // A negative checkout id means there is no checkout. In that case cost is later
            // computed from the bin's issue price instead of from the checkout.
            if (itemToRework._checkoutId >= 0)
            {
                itemToRework._checkOut = WORMapperBusinessBase<CHECKOUT>.Get(itemToRework._checkoutId);
            }

            return itemToRework;
        }

        #endregion

        #region Properties

        public int? BatchId
        {
            get
            {
                return GetProperty(BatchIdProperty);
            }
            set
            {
                SetProperty(BatchIdProperty, value);
            }
        }

        /// <summary>
        /// Identification code assigned to the crib bin.
        /// </summary>
        public string CribBin
        {
            get
            {
                return GetProperty<string>(CribBinProperty);
            }
            set
            {
                SetProperty(CribBinProperty, value);
            }
        }

        /// <summary>
        /// <see cref="ValviVik.PrireZa.Data.STATION.CribBin">Crib bin</see> that will generate a <see cref="ValviVik.PrireZa.Data.TRANS.Type">rework transaction</see>.
        /// </summary>
        [Browsable(false)]
        public STATION StationObject
        {
            get
            {
                return GetDependencyProperty<STATION, string>(STATIONObjectProperty, CribBin);
            }
            set
            {
                SetDependencyProperty(STATIONObjectProperty, value, CribBinProperty);
            }
        }

        /// <summary>
        /// Called when a property changed.
        /// </summary>
        /// <param name="propertyName">Property name that's changed</param>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            // Only CribBin changes raise CribBinChanged. Setting StationObject raises it through
            // its key property CribBin.
            if (string.Equals(propertyName, CribBinProperty.Name)) OnCribBinChanged();
        }

        /// <summary>
        /// Event notification of crib bin changes. this is a subscribable EventHandler that can be
        /// directly invoked or subscribed to by UI elements.
        /// Be extremely careful about registering for events. If you forget to call -= or dispose of the object, you will leak memory.
        /// There is no change controlling the order in which handlers will be invoked.
        /// </summary>
        public event EventHandler CribBinChanged
        {
            add
            {
                // Only public methods whose declaring type is serializable, or static methods, go
                // to the serialized list. Everything else, including lambdas and private handlers,
                // is kept in the non-serialized field so that serializing this object does not
                // fail on a handler it cannot serialize.
                if (value.Method.IsPublic)
                {
                    var type = value.Method.DeclaringType;
                    if (type.IsSerializable || value.Method.IsStatic)
                    {
                        // delegate is serializable (or static),
                        // so add to the serialized list
                        _serializableCribBinChangedHandlers = (EventHandler)Delegate.Combine(_serializableCribBinChangedHandlers, value);
                    }
                    else
                    {
                        _nonSerializableCribBinChangedHandlers = (EventHandler)Delegate.Combine(_nonSerializableCribBinChangedHandlers, value);
                    }
                }
                else
                {
                    _nonSerializableCribBinChangedHandlers = (EventHandler)Delegate.Combine(_nonSerializableCribBinChangedHandlers, value);
                }
            }

            // Removal applies the same test as add, so a handler is taken from the same list it
            // was added to. If the test gave a different answer, the remove would be a no-op and
            // the handler would stay attached.
            remove
            {
                if (value.Method.IsPublic)
                {
                    var type = value.Method.DeclaringType;
                    if (type.IsSerializable || value.Method.IsStatic)
                    {
                        // delegate is serializable (or static),
                        // so remove it from the serialized list
                        _serializableCribBinChangedHandlers = (EventHandler)Delegate.Remove(_serializableCribBinChangedHandlers, value);
                    }
                    else
                    {
                        // remove it from the nonSerializable list
                        _nonSerializableCribBinChangedHandlers = (EventHandler)Delegate.Remove(_nonSerializableCribBinChangedHandlers, value);
                    }
                }
                else
                {
                    // remove it from the nonSerializable list
                    _nonSerializableCribBinChangedHandlers = (EventHandler)Delegate.Remove(_nonSerializableCribBinChangedHandlers, value);
                }
            }
        }

        /// <summary>
        /// Raise <seealso cref="CribBinChanged"/> event of crib bin changes.
        /// </summary>
        /// <remarks>
        /// Raises the <see cref="CribBinChanged"/> event.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void OnCribBinChanged()
        {
            var args = EventArgs.Empty;
            // Non-serialized handlers run first, then serialized ones. Each list is checked for
            // null because a list stays null until a handler of its kind is added.
            if (_nonSerializableCribBinChangedHandlers != null) _nonSerializableCribBinChangedHandlers(this, args);
            if (_serializableCribBinChangedHandlers != null) _serializableCribBinChangedHandlers(this, args);
        }

        /// <summary>
        /// Quantity of the rework <see cref="ValviVik.PrireZa.Data.STATION.ItemType">bin</see>.
        /// </summary>
        public int Quantity
        {
            get
            {
                return this.GetProperty(QuantityProperty);
            }
            set
            {
                this.SetProperty(QuantityProperty, value);
            }
        }

        /// <summary>
        /// Gets the item number to be reworked, if the <see cref="STATIONObjectProperty">station</see> exists.
        /// </summary>
        public string ItemNumberToRework
        {
            get
            {
                return (StationObject != null) ? StationObject.Item : null;
            }
        }

        /// <summary>
        /// Gets the item description of item number to be reworked, if the <see cref="STATIONObjectProperty">station</see> exists.
        /// </summary>
        public string ItemDescriptionToRework
        {
            get
            {
                return (StationObject != null) ? StationObject.Description1 : null;
            }
        }

        /// <summary>
        /// Gets the actual item number to be reworked, if the <see cref="STATIONObjectProperty">station</see> exists.
        /// </summary>
        public string ActualReworkedItemNumber
        {
            get
            {
                if (StationObject != null)
                {
                    INVENTRY inv = StationObject.InventoryItem;
                    if (inv != null)
                    {
                        // An empty ReworkedItemNumber means the item is reworked under its own
                        // number.
                        return (string.IsNullOrEmpty(inv.ReworkedItemNumber)) ? inv.ItemNumber : inv.ReworkedItemNumber;
                    }
                }

                return ItemNumberToRework;
            }
        }

        /// <summary>
        /// Identification code assigned to the rework <see cref="ValviVik.PrireZa.Data.STATION.CribBin">crib bin</see>.
        /// </summary>
        public string ReworkCribBin
        {
            get
            {
                return this.GetProperty<string>(ReworkCribBinProperty);
            }
            set
            {
                SetProperty(ReworkCribBinProperty, value);
            }
        }

        /// <summary>
        /// <see cref="ValviVik.PrireZa.Data.STATION.CribBin">Crib bin</see> that will generate a rework transaction information.
        /// </summary>
        [Browsable(false)]
        public STATION ReworkStation
        {
            get
            {
                // The default rework bin is chosen lazily, only when neither a cribbin key nor a
                // loaded station is present. A value the caller has set is never replaced here.
                if (string.IsNullOrEmpty(ReworkCribBin) && ReadProperty(ReworkStationObjectProperty) == null)
                {
                    InitializeDefaultReworkBin();
                }
                return GetDependencyProperty<STATION, string>(ReworkStationObjectProperty, ReworkCribBin);
            }
            set
            {
                SetDependencyProperty(ReworkStationObjectProperty, value, ReworkCribBinProperty);
            }
        }

        /// <summary>
        /// Initializes the first <see cref="ValviVik.PrireZa.Data.STATION.ItemType">rework bin</see>,
        /// with the same crib and item number as <see cref="STATIONObjectProperty">station object</see>.
        /// </summary>
        public void InitializeDefaultReworkBin()
        {
            // ChooseReworkBin falls back to the source station when the crib has no bin for the
            // reworked item. In that case the rework stays in the same bin.
            var reworkStation = ChooseReworkBin(this);
            if (reworkStation != null)
            {
                ReworkStation = reworkStation;
            }
        }

        /// <summary>
        /// A code that identifies the Reason For a transaction.
        /// </summary>
        public string ReasonCode
        {
            get
            {
                return this.GetProperty<string>(ReasonCodeProperty);
            }
            set
            {
                this.SetProperty(ReasonCodeProperty, value);
            }
        }

        /// <summary>
        /// <see cref="ValviVik.PrireZa.Data.TransReason.ReasonCode">Reason code</see> that will generate a rework transaction information.
        /// </summary>
        [Browsable(false)]
        public TransReason TransReasonObject
        {
            get
            {
                return GetDependencyProperty<TransReason, string>(TransReasonObjectProperty, ReasonCode);
            }
        }

        /// <summary>
        /// Return the transaction number assigned after executing an <see cref="ValviVik.PrireZa.BOL.Managers.Rework.ItemToRework.Save">insert</see>.
        /// </summary>
        public int TransNumber
        {
            get
            {
                return _transNumber;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// <see cref="ValviVik.PrireZa.BOL.Managers.Rework.ItemToRework.Save">Saves</see> this instance of <see cref="ValviVik.PrireZa.BOL.Managers.Rework.ItemToRework">rework item</see>
        /// within the given transaction.
        /// </summary>
        public override void Update(Csla.WORMapper.TransactionContext transaction)
        {
            bool reworkedToAnotherStation = false;
            string reworkItemNumber;
            int pendingQuantity = 0;

            STATION stationObject = StationObject;

            TransReason reasonObject = TransReasonObject;
            STATION reworkStation = ReworkStation;
            STATION otherStation = null;
            IList<PendingOrder> pendingOrders;
            try
            {
                if (!this.IsValid)
                {
                    throw new Csla.Validation.ValidationException(this.BrokenRulesCollection.ToString());
                }
                if (stationObject != null &&
                    stationObject.InventoryItem != null)
                {
                    INVENTRY inventoryItem = stationObject.InventoryItem;

                    reworkItemNumber = string.IsNullOrEmpty(inventoryItem.ReworkedItemNumber) ? inventoryItem.ItemNumber : inventoryItem.ReworkedItemNumber;
                    if (inventoryItem.ItemNumber != reworkItemNumber)
                    {
                        // When the item names a separate reworked item number, that item's record
                        // supplies the descriptions, Special flag and vendor for the pending
                        // order.
                        inventoryItem = INVENTRY.Get(reworkItemNumber);
                    }
                    // A rework bin whose cribbin differs from the source bin means stock
                    // physically moves to another bin. When they are equal, the quantity stays in
                    // the source bin and is only tracked as pending rework.
                    if (ReworkStation.CribBin != stationObject.CribBin)
                    {
                        reworkedToAnotherStation = true;
                    }

                    if (reworkedToAnotherStation)
                    {
                        otherStation = reworkStation;
                        // The pending order is looked up on the bin that will receive the rework,
                        // so it has to follow the same branch as otherStation. Only inventory-type
                        // pending orders are matched.
                        pendingOrders = PendingOrder.GetEditableRootList(@"CribBin={0} AND Type = {1}", string.Empty, reworkStation.CribBin, (int)PendingOrder.PendingOrderTypes.Inventory);
                    }
                    else
                    {
                        pendingOrders = PendingOrder.GetEditableRootList(@"CribBin={0} AND Type = {1}", string.Empty, stationObject.CribBin, (int)PendingOrder.PendingOrderTypes.Inventory);
                    }

                    // Rules are checked before anything is written. Broken rules are raised as a
                    // ValidationException carrying the whole broken rules text, and no changes are
                    // made.
                    if (this.IsValid)
                    {
                        TRANS trans;
                        trans = TRANS.Create(reworkedToAnotherStation ? otherStation : this.StationObject, _transDescription);
                        trans.Item = stationObject.Item;
                        trans.Quantity = Quantity;
                        trans.Consignment = (stationObject.Consignment ?? 0);

                        // Bin quantity is reduced only for this transaction type. Other types,
                        // such as the one BinContainsReworkableItems lets through with an empty
                        // bin, leave the bin count as it is.
                        if (trans.IsType("BNTPN")) stationObject.BinQuantity -= Quantity;

                        if (reworkedToAnotherStation)
                        {
                            // Moving to another bin takes the units out of the source bin's stock
                            // and counts them as usage for this month. A null usage counts as 0.
                            stationObject.Quantity -= Quantity;
                            stationObject.UsageThisMonth = (stationObject.UsageThisMonth ?? 0) + Quantity;
                            trans.UsageType = (byte)TransactionActionType.UsageType;
                        }
                        else
                        {
                            // A null PendingRework starts at the reworked quantity. For example,
                            // null plus 3 becomes 3, and 2 plus 3 becomes 5. The order's
                            // NeedQuantity is later set to this running total, not just to this
                            // call's quantity.
                            if (stationObject.PendingRework.HasValue)
                                stationObject.PendingRework += Quantity;
                            else
                                stationObject.PendingRework = Quantity;
                            pendingQuantity = stationObject.PendingRework.GetValueOrDefault(0);
                            otherStation = stationObject;
                        }
                        // The source bin is saved in the same transaction as everything that
                        // follows, so a failure later in this method rolls back these quantity
                        // changes as well.
                        stationObject.Update(transaction);

                        if (reworkedToAnotherStation)
                        {
                            // For a cross-bin move the transaction is created on the rework bin
                            // and records the source bin as OtherCribBin. Binqty is therefore
                            // taken from the receiving bin after its update.
                            trans.OtherCribBin = stationObject.CribBin;
                            if (otherStation != null)
                            {
                                if (otherStation.Quantity.HasValue)
                                    otherStation.Quantity += Quantity;
                                else
                                    otherStation.Quantity = Quantity;

                                if (otherStation.PendingRework.HasValue)
                                    otherStation.PendingRework += Quantity;
                                else
                                    otherStation.PendingRework = Quantity;

                                pendingQuantity = otherStation.PendingRework.GetValueOrDefault();

                                otherStation.Update(transaction);
                                trans.Binqty = otherStation.BinQuantity;
                            }
                        }
                        else
                        {
                            trans.Binqty = stationObject.BinQuantity;
                        }

                        if (otherStation != null)
                        {
                            PendingOrder pendingOrder = null;
                            // There is at most one rework pending order per bin. An existing order
                            // is reused and its need quantity overwritten, and a new one is
                            // created only when none exists.
                            if (pendingOrders == null || pendingOrders.Count == 0)
                            {
                                pendingOrder = PendingOrder.Create();
                                pendingOrder.ItemNumber = reworkItemNumber;
                                pendingOrder.CribBin = reworkStation.CribBin;
                                pendingOrder.Description1 = inventoryItem.Description1;
                                pendingOrder.Description2 = inventoryItem.Description2;
                                pendingOrder.Special = inventoryItem.Special;
                                pendingOrder.Type = (int)PendingOrder.PendingOrderTypes.Inventory;
                            }
                            else
                            {
                                pendingOrder = pendingOrders[0];
                            }

                            pendingOrder.PendingOrderType = (byte)PendingOrderActionType.Rework;
                            // Vendor fields are copied only when a primary vendor exists.
                            // ReworkVendorExists normally fails validation before this point if
                            // the rework bin's item has none.
                            if (inventoryItem.PrimaryVendor != null)
                            {
                                pendingOrder.VendorNumber = inventoryItem.PrimaryVendor.VendorNumber;
                                pendingOrder.VendorItemNumber = inventoryItem.PrimaryVendor.VendorItemNumber;
                            }

                            pendingOrder.NeedQuantity = pendingQuantity;
                            pendingOrder.AltVendorNo = inventoryItem.AltVendorNo;
                            pendingOrder.Update(transaction);
                        }

                        if (reworkedToAnotherStation) trans.OldItem = reworkItemNumber;

                        trans.Type = _transType;
                        trans.TypeDescription = _transDescription;

                        if (_checkOut != null)
                        {
                            // User fields and the employee are copied from the checkout so that
                            // the transaction records who held the items.
                            UserTableInfo.CopyUserFields(_checkOut, trans);
                            decimal oldQty = _checkOut.Quantity ?? 1;
                            // Cost is scaled per unit before being applied, so a checkout of 4
                            // units costing 20.00 gives 20.00 * 3 / 4 = 15.00 when 3 units go to
                            // rework. A null checkout quantity counts as 1 and a null cost as 0.
                            trans.Cost = ((_checkOut.Cost ?? 0) * Quantity) / oldQty;//Convert cost to one quantity then multiply by quantity to get cost
                            trans.IssuedTo = _checkOut.Employee;
                            // A partial return keeps the checkout with the remaining quantity.
                            // Returning all of it, or more than it holds, removes the checkout
                            // record.
                            if (_checkOut.Quantity > Quantity)
                            {
                                int diff = (int)(_checkOut.Quantity - Quantity);
                                // The remaining checkout keeps the unit cost of the original line.
                                // With 4 units at 20.00 and 3 reworked, diff is 1 and the cost
                                // becomes 20.00 * 1 / 4 = 5.00. The old quantity must be read
                                // before Quantity is overwritten below.
                                _checkOut.Cost = ((_checkOut.Cost ?? 0) * diff) / oldQty;
                                _checkOut.Quantity = (short)diff;
                                _checkOut.Update(transaction);
                            }
                            else
                            {
                                // The object is marked deleted first so that the transactional
                                // delete call removes the row inside the same transaction.
                                _checkOut.Delete();
                                _checkOut.Delete(transaction);
                            }
                        }
                        else
                        {
                            // Without a checkout, cost is the bin's issue price multiplied by
                            // quantity, for example 3 units at 2.50 give 7.50.
                            trans.Cost = Quantity * stationObject.IssuePrice;
                        }

                        // A negative usage means none was supplied, and in that case TransUsage is
                        // not set.
                        if (_usage >= 0)
                        {
                            trans.TransUsage = _usage;
                        }

                        // The transaction is saved here to obtain its number before detail rows
                        // are written. The detail row created below needs a saved transaction to
                        // refer to.
                        trans.UpdateAndSetBatchId(transaction, this);

                        _transNumber = trans.Transnumber;
                        if (!string.IsNullOrEmpty(this.ReasonCode))
                        {
                            TRANSDETAIL.CreateAndSave(transaction, trans, this.ReasonCode, null);
                        }
                        trans.Update(transaction);
                    }
                    else
                    {
                        throw new Csla.Validation.ValidationException(this.BrokenRulesCollection.ToString());
                    }
                }
                // Both bins are queued for deferred recalculation of status codes and pending
                // values after the quantities change. The rework bin is queued without the usage
                // flag, because usage is recorded only on the source bin.
                MarkProcessingNeededFunctions.DelayedUpdateBin(stationObject.CribBin, 0, DelayedUpdateFlags.MarkProcessingNeeded
                                                                                       | DelayedUpdateFlags.UpdateStatusCodes
                                                                                       | DelayedUpdateFlags.SetUsageFlags
                                                                                       | DelayedUpdateFlags.UpdatePending);
                if (reworkStation != null)
                {
                    MarkProcessingNeededFunctions.DelayedUpdateBin(reworkStation.CribBin, 0, DelayedUpdateFlags.MarkProcessingNeeded
                                                                                           | DelayedUpdateFlags.UpdateStatusCodes
                                                                                           | DelayedUpdateFlags.UpdatePending);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Choose the first <see cref="ValviVik.PrireZa.Data.STATION.ItemType"/> bin 
        /// <see cref="ValviVik.PrireZa.Data.ItemTypes.Reworked"/> from all available rework bins.
        /// </summary>
        /// <param name="itemToRework"><see cref="ItemToRework"/> that has the item to be reworked information.</param>
        /// <returns>The first rework bin that was found; the bin of the item to rework otherwise.</returns>
        public static STATION ChooseReworkBin(ItemToRework itemToRework)
        {
            // Bins are matched on the source crib and the reworked item number. The first match in
            // list order wins.
            var list = itemToRework.GetAvailableReworkBins();
            if (list.Count > 0)
            {
                return list[0];
            }
            else if (list.Count == 0)
            {
                return itemToRework.StationObject;
            }
            return null;
        }

        /// <summary>
        /// Gets the first <see cref="ValviVik.PrireZa.Data.STATION.ItemType">bin</see> in the crib holding the item to rework.
        /// </summary>
        /// <param name="crib">The <see cref="ValviVik.PrireZa.Data.STATION.Crib">crib</see> associated with this item.</param>
        /// <param name="reworkItemNumber">The item to rework number.</param>
        /// <returns><see cref="ValviVik.PrireZa.Data.STATION">Station</see> that matches the criteria otherwise null.</returns>
        public static STATION GetFirstReworkBin(int crib, string reworkItemNumber)
        {
            return WORMapperBusinessBase<STATION>.GetFirst(@"Crib = {0} AND Item = {1}", string.Empty, crib, reworkItemNumber);
        }

        /// <summary>
        /// Gets a <see cref="System.Collections.IList">list</see> of <see cref="ValviVik.PrireZa.Data.STATION.ItemType">bins</see> 
        /// with the given <see cref="ValviVik.PrireZa.Data.STATION.Crib">crib</see> and <see cref="ValviVik.PrireZa.Data.STATION.Item">item</see> number.
        /// </summary>
        /// <param name="crib">The <see cref="ValviVik.PrireZa.Data.STATION.Crib">crib</see> associated with this item.</param>
        /// <param name="reworkItemNumber">The item to rework number.</param>
        /// <returns><see cref="System.Collections.IList">List</see> of <see cref="ValviVik.PrireZa.Data.STATION">station</see> that matches the criteria.</returns>
        public static IList<STATION> GetReworkBins(int crib, string reworkItemNumber)
        {
            return WORMapperBusinessBase<STATION>.GetList(@"Crib = {0} AND Item = {1}", string.Empty, crib, reworkItemNumber);
        }

        /// <summary>
        /// Gets a <see cref="System.Collections.IList">list</see> of <see cref="ValviVik.PrireZa.Data.STATION.ItemType">bins</see> 
        /// with all <see cref="ValviVik.PrireZa.Data.STATION.Crib">crib</see> and <see cref="ValviVik.PrireZa.Data.STATION.Item">item</see> numbers available for using rework item.
        /// </summary>
        /// <returns><see cref="System.Collections.IList">List</see> of <see cref="ValviVik.PrireZa.Data.STATION">station</see> that matches the criteria.</returns>
        public IList<STATION> GetAvailableReworkBins()
        {
            string reworkItemNumber = ActualReworkedItemNumber;
            if (!string.IsNullOrEmpty(reworkItemNumber))
            {
                // ActualReworkedItemNumber being non-empty means StationObject is non-null here,
                // because it returns null when the station is missing.
                return GetReworkBins(StationObject.Crib, reworkItemNumber);
            }
            return new List<STATION>();
        }

        /// <summary>
        /// Gets a <see cref="System.Collections.IList">list</see> of all <see cref="ValviVik.PrireZa.Data.ItemTypes.Reworked">reworked</see>
        /// <see cref="ValviVik.PrireZa.Data.STATION.ItemType">bins</see> with a bin quantity greater than zero.
        /// </summary>
        /// <returns><see cref="System.Collections.IList">List</see> of <see cref="ValviVik.PrireZa.Data.STATION">station</see> that matches the criteria.</returns>
        public static IList<STATION> GetAllReworkBins()
        {
            return WORMapperBusinessBase<STATION>.GetList(@"ITEMTYPE={0} AND BINQUANTITY > 0", "CRIBBIN",
                                 (int)ItemTypes.Reworked);
        }

        /// <summary>
        /// Adds the business rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            // Add common rule
            ValidationRules.AddRule(CommonRules.StringRequired, CribBinProperty.Name);
            ValidationRules.AddRule(CommonRules.StringRequired, ReworkCribBinProperty.Name);
            // Quantity must be at least 1. Zero or negative quantities are rejected before Update
            // runs.
            ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs(QuantityProperty, 1));
            ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists, new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(CribBinProperty.Name, STATIONObjectProperty));
            ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists, new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(ReworkCribBinProperty.Name, ReworkStationObjectProperty));
            ValidationRules.AddRule<ItemToRework>(ReworkVendorExists, ReworkCribBinProperty);
            ValidationRules.AddRule<ItemToRework>(ReworkBinCheck, "ReworkStation");
            // Changing CribBin rechecks the rework station rules, because the default rework bin
            // depends on the source bin's crib and item.
            ValidationRules.AddDependentProperty(ReworkStationObjectProperty.Name, CribBinProperty.Name);

            ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists, new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs("ReasonCode", TransReasonObjectProperty));
            ValidationRules.AddRule<ItemToRework>(BinContainsReworkableItems, CribBinProperty.Name);
            ValidationRules.AddRule<ItemToRework>(CribContainsReworkBin, CribBinProperty.Name);
            ValidationRules.AddRule<ItemToRework>(BinQuantityCheck, QuantityProperty.Name);
            // Changing Quantity rechecks the CribBin rules, and the bin quantity rule in turn
            // depends on Quantity.
            ValidationRules.AddDependentProperty(CribBinProperty.Name, QuantityProperty.Name);
        }

        private static bool BinQuantityCheck(ItemToRework target, RuleArgs e)
        {
            // The quantity limit applies only to transaction types starting with '5', which is the
            // default set in DataPortal_Create. Other types may exceed the bin quantity.
            if (target.StationObject != null && target._transType[0] == '5')
            {
                if (target.StationObject.BinQuantity.GetValueOrDefault(0) < target.Quantity)
                {
                    e.Description = Resources.IDS_THEQUANTITYSPECIFIEDISGREATER;
                    return false;
                }
            }

            return true;
        }


        private static bool BinContainsReworkableItems(ItemToRework target, RuleArgs e)
        {
            if (target.StationObject != null)
            {
                // This fails when the bin has no inventory item or the item is not of the reworked
                // type. It also fails when the bin is empty, except for the "RTOPN" description.
                // StopProcessing skips the remaining rules for CribBin once this one fails.
                if (target.StationObject.InventoryItem == null ||
                       (!target.StationObject.InventoryItem.IsItemType(ItemTypes.Reworked) ||
                       (!"RTOPN".Equals(target._transDescription) && (target.StationObject.BinQuantity.GetValueOrDefault() <= 0)))
                     )
                {
                    e.Description = string.Format(Resources.IDS_BINDOESNOTCONTAIN1ORMORE, target.CribBin);
                    e.StopProcessing = true;
                    return false;
                }
            }

            return true;
        }



        private static bool ReworkBinCheck(ItemToRework target, RuleArgs e)
        {
            bool retVal = true;

            if (target.ReworkStation != null)
            {
                if (target.ReworkStation.InventoryItem == null || !target.ReworkStation.InventoryItem.IsReworkedItem())
                {
                    retVal = false;
                    e.Description = string.Format(Resources.IDS_THEREISNOBININCRIBSFORTHEREWORKITEMS, target.ReworkStation.Crib, target.ReworkStation.InventoryItem?.ReworkedItemNumber);
                }
            }
            return retVal;
        }

        private static bool ReworkVendorExists(ItemToRework target, RuleArgs e)
        {
            bool retVal = true;

            if (target.ReworkStation != null && target.ReworkStation.InventoryItem != null)
            {
                if (target.ReworkStation.InventoryItem.PrimaryVendor == null)
                {
                    e.Description = string.Format(Resources.IDS_MSG_NOPRIMARYSUPPLIER, target.ReworkStation.Item);
                    retVal = false;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Check whether the crib item number has a 'reworked' <see cref="ValviVik.PrireZa.Data.STATION.CribBin">bin</see> or not.
        /// </summary>
        /// <param name="target">Target <see cref="ItemToRework">item to rework</see> to check crib.</param>
        /// <param name="e">If a rework bin is not found, the method returns an error description.</param>
        /// <returns>Return true if there is a valid crib{item number}, false otherwise.</returns>
        protected static bool CribContainsReworkBin(ItemToRework target, RuleArgs e)
        {
            bool retVal = true;
            // The count query runs only at the client logical location, so it is skipped when
            // rules are checked on the server.
            if (ApplicationContext.LogicalExecutionLocation == Csla.ApplicationContext.LogicalExecutionLocations.Client &&
                !string.IsNullOrEmpty(target.ActualReworkedItemNumber) &&
                (STATION.Count(@"Crib = {0} AND Item = {1}", target.StationObject.Crib, target.ActualReworkedItemNumber) == 0))
            {
                e.Description = string.Format(Resources.IDS_THEREISNOBININCRIBSFORTHEREWORKITEMS, target.StationObject.Crib, target.ActualReworkedItemNumber);
                retVal = false;
            }
            return retVal;
        }
        #endregion

        #region Member Variables

        private static PropertyInfo<int?> BatchIdProperty = RegisterProperty(new PropertyInfo<int?>("BatchId"));
        private static PropertyInfo<string> CribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("CribBin"));
        private static DependencyPropertyInfo<STATION, string> STATIONObjectProperty = (DependencyPropertyInfo<STATION, string>)RegisterProperty(new DependencyPropertyInfo<STATION, string>("StationObject"));
        private static PropertyInfo<int> QuantityProperty = RegisterProperty(new PropertyInfo<int>("Quantity"));
        private static PropertyInfo<string> ReworkCribBinProperty = RegisterProperty(new PropertyInfo<string>("ReworkCribBin"));
        private static DependencyPropertyInfo<STATION, string> ReworkStationObjectProperty = (DependencyPropertyInfo<STATION, string>)RegisterProperty(new DependencyPropertyInfo<STATION, string>("ReworkStation"));
        private static PropertyInfo<string> ReasonCodeProperty = RegisterProperty(new PropertyInfo<string>("ReasonCode"));
        private static DependencyPropertyInfo<TransReason, string> TransReasonObjectProperty = (DependencyPropertyInfo<TransReason, string>)RegisterProperty(new DependencyPropertyInfo<TransReason, string>("TransReasonObject"));

        [NonSerialized]
        [NotUndoable]
        private EventHandler _nonSerializableCribBinChangedHandlers;

        /// <summary>
        /// Only this list travels with the object. After deserialization, handlers from the
        /// non-serialized list are gone and have to be attached again.
        /// </summary>
        [NotUndoable]
        private EventHandler _serializableCribBinChangedHandlers;
        private string _transType;
        private string _transDescription;
        private int _checkoutId;
        private int _usage;
        private int _transNumber;
        private CHECKOUT _checkOut;
        #endregion

    }
}
