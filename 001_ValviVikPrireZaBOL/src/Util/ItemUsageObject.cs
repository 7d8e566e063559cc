/*
 * Builds a tree of text nodes showing where one inventory item is: stock per bin, open
 * purchase-order lines, rework counts, checkouts, serial records and the kits or assemblies that
 * contain it. The results can be limited to one crib. The caller sets ItemNumber and, if wanted,
 * Crib; a real change to either raises UsageFilterChanged. The caller then calls
 * CollectInformation, which runs a transactional command that fills UsageInformation through the
 * private overload. That builder passes one id counter by reference through the helpers so each
 * node gets the next id, and it tags many nodes with the record they describe. The PO, checkout
 * and serial queries are SQL filter strings built from escaped values and a status list taken from
 * global settings.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.ComponentModel;
using ValviVik.PrireZa.Data.Util;
using Csla;
using Csla.Validation;

using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.NameValueLists;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.BOL.Properties;

namespace ValviVik.PrireZa.BOL.Util
{
    [Serializable]
    public class ItemUsageObject : TransactionableObject<ItemUsageObject>
    {
        #region Constructors

        /// <summary>
        /// Because the value goes through the ItemNumber setter, UsageFilterChanged is raised when
        /// it differs from the stored value, but no handler can be attached yet at this point.
        /// </summary>
        public ItemUsageObject(String item)
        {
            ItemNumber = item;
            DisableIEditableObject = true;
        }

        /// <summary>
        /// Chains to the one-argument constructor, so ItemNumber is set before Crib.
        /// </summary>
        public ItemUsageObject(String item, int crib) : this(item)
        {
            Crib = crib;
        }

        #endregion

        #region Usage Element properties

        public String ItemNumber
        {
            get
            {
                return GetProperty<String>(ItemNumberProperty);
            }
            set
            {
                // Compares against the stored value, so assigning the current number again raises
                // no UsageFilterChanged.
                if(value != ReadProperty<string>(ItemNumberProperty))
                {
                    SetProperty<String>(ItemNumberProperty, value);
                    OnUsageFilterChanged();
                }
            }
        }

        [Browsable(false)]
        public INVENTRY InventryObject
        {
            get
            {
                // Loads the INVENTRY record keyed by the current ItemNumber; Description reads it
                // and returns an empty string when no record is found.
                return GetDependencyProperty<INVENTRY, String>(INVENTRYObjectProperty, ItemNumber);
            }
        }

        public String Description
        {
            get
            {
                if (InventryObject != null)
                    return InventryObject.Description1;
                else return String.Empty;
            }
        }

        public int? Crib
        {
            get
            {
                return GetProperty<int?>(CribProperty);
            }
            set
            {
                // A null Crib drops the crib condition from the checkout, serial and kit lookups
                // in the builder below.
                if(value != ReadProperty<int?>(CribProperty))
                {
                    SetProperty<int?>(CribProperty, value);
                    OnUsageFilterChanged();
                }
            }
        }

        #endregion

        #region Usage Filter Change Event

        /// <summary>
        /// Holds handlers that do not pass the test in the add accessor, such as non-public methods
        /// or instance methods on non-serializable types; they are dropped when the object is
        /// serialized.
        /// </summary>
        [NonSerialized()]
        [NotUndoable()]
        private EventHandler _nonSerializableUsageFilterChangedHandlers;

        /// <summary>
        /// Holds handlers that are public and either static or declared on a serializable type, so
        /// they are kept when the object is serialized.
        /// </summary>
        [NotUndoable()]
        private EventHandler _serializableUsageFilterChangedHandlers;

        public event EventHandler UsageFilterChanged
        {
            add
            {
                // The remove accessor uses the same test, so a delegate is always taken out of the
                // list it was added to.
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                {
                    _serializableUsageFilterChangedHandlers =
                        (EventHandler)Delegate.Combine(_serializableUsageFilterChangedHandlers, value);
                }
                else
                {
                    _nonSerializableUsageFilterChangedHandlers =
                        (EventHandler)Delegate.Combine(_nonSerializableUsageFilterChangedHandlers, value);
                }
            }

            remove
            {
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                {
                    _serializableUsageFilterChangedHandlers =
                        (EventHandler)Delegate.Remove(_serializableUsageFilterChangedHandlers, value);
                }
                else
                {
                    _nonSerializableUsageFilterChangedHandlers =
                        (EventHandler)Delegate.Remove(_nonSerializableUsageFilterChangedHandlers, value);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void OnUsageFilterChanged()
        {
            var e = EventArgs.Empty;
            // Each list is null when it has no handlers; non-serializable handlers run first, then
            // serializable ones.
            if (_nonSerializableUsageFilterChangedHandlers != null)
                _nonSerializableUsageFilterChangedHandlers(this, e);
            if (_serializableUsageFilterChangedHandlers != null)
                _serializableUsageFilterChangedHandlers(this, e);
        }

        #endregion

        #region Collection

        public Tree<String> UsageInformation
        {
            get
            {
                return GetProperty<Tree<String>>(UsageInformationProperty);
            }
            set
            {
                SetProperty<Tree<String>>(UsageInformationProperty, value);
            }
        }

        public Tree<String> CollectInformation()
        {
            // Resets the tree to a bare root first, so an unknown item returns an empty root
            // instead of the tree from the previous call.
            UsageInformation = new Tree<string>("Information", 0);

            var ci = INVENTRY.Get(ItemNumber);
            if (ci != null)
            {
                // The private builder dereferences the INVENTRY record without a null check, which
                // is why the command runs only after the lookup above succeeds.
                var obj = CollectUsageCommand.Execute(this);

                UsageInformation = obj.UsageInformation;
            }
            return UsageInformation;
        }

        [Serializable()]
        class CollectUsageCommand : TransactionalCommand<CollectUsageCommand, ItemUsageObject>
        {
            /// <summary>
            /// Runs inside the transaction and stores the built tree on the ItemUsageObject it was
            /// given.
            /// </summary>
            protected override void  Execute(TransactionContext context)
            {
                _arg.UsageInformation = _arg.CollectInformation(context);
            }

        }

        private static String SqlEscape(String value)
        {
            // Doubles single quotes so that a value can sit inside a quoted literal in the filter
            // strings below; for example, O'Ring becomes O''Ring. Null stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        private Tree<String> CollectInformation(TransactionContext context)
        {
            String poFilter = GetPOFilter();
            int id = -1;
            Tree<String> root = new Tree<string>("Information", id++);
            INVENTRY item = INVENTRY.Get(ItemNumber);

            #region Items checked out from the bins

            // Each bin becomes a node tagged with its STATION record, holding its quantity and
            // then either rework counts or open orders.
            foreach (STATION bin in item.GetBinsInCrib(Crib))
            {
                Tree<String> binInfo = new Tree<string>(String.Format("{0} {1}", Resources.IDS_BIN, bin.CribBin), id++);
                binInfo.Tag = bin;
                String value = String.Format(Resources.IDS_DARELOCATEDINBIN, (bin.BinQuantity ?? 0));
                binInfo.AddChild(value, id++);
                var it = item.ItemType ?? 0;


                // For ItemType 1 with no reworked item number, the bin shows pending and in-rework
                // counts in place of purchase orders.
                if (it == 1 && string.IsNullOrEmpty(item.ReworkedItemNumber))
                {
                    value = String.Format(Resources.IDS_DAREPENDINGREWORKFORBINS, bin.PendingRework ?? 0, bin.CribBin);
                    binInfo.AddChild(value, id++);
                    value = String.Format(Resources.IDS_DAREINREWORKFORBINS, bin.OnOrder ?? 0, bin.CribBin);
                    binInfo.AddChild(value, id++);
                }
                else
                {
                    // Only open lines are listed: not yet received, Type below 2, and on a PO
                    // whose status is in the configured list.
                    foreach (PODETAIL detail in PODETAIL.GetList(String.Format("PODETAIL.CribBin = '{0}' AND PODETAIL.Received IS NULL AND PODETAIL.Type < 2 AND PODETAIL.PONumber IN (SELECT PONumber FROM PO WHERE PO.POSTATUSNO IN ({1}))", SqlEscape(bin.CribBin), poFilter)))
                    {
                        AddDetail(binInfo, detail, ref id);
                    }
                    // The purchase line appears only for a positive OrderNowQuantity; a null
                    // quantity counts as 0.
                    if ((bin.OrderNowQuantity ?? 0) > 0)
                    {
                        value = String.Format(Resources.IDS_DNEEDTOBEPURCHASED, bin.OrderNowQuantity ?? 0);
                        binInfo.AddChild(value, id++);
                    }
                }
                if((item.Serialized ?? 0) == 1)
                {
                    // For serialized items, each bin also lists the serial records stored in that
                    // bin.
                    IList<ItemSerial> serials = ItemSerial.GetReadOnlyList("ItemSerial.CribBin={0}", "SerialId", bin.CribBin);
                    AddItemSerials(binInfo, serials, ref id);
                }
                root.AddChild(binInfo);
            }

            #endregion

            #region Items on order without bin information - old v3 parameter set item with no bins

            // Finds open order lines for this item that have no bin, which the loop over bins
            // cannot reach; the group node is added only if at least one exists.
            IList<PODETAIL> list = PODETAIL.GetList(String.Format("PODETAIL.CribBin IS NULL AND PODETAIL.Item = '{0}' AND PODETAIL.Received IS NULL AND PODETAIL.Type < 2 AND PODETAIL.PONumber IN (SELECT PONumber FROM PO WHERE PO.POSTATUSNO IN ({1}))", SqlEscape(item.ItemNumber), poFilter));
            if(list.Count > 0)
            {
                Tree<String> orderNoCribBin = new Tree<string>("Orders with no associated Crib-Bin", id++);
                foreach (PODETAIL detail in list)
                {
                    AddDetail(orderNoCribBin, detail, ref id);
                }
                root.AddChild(orderNoCribBin);
            }
            #endregion

            #region Items currently checked out (kitted) from tools
            if ((item.ItemType ?? 0) > 0)
            {
                if (item.ItemType != 0)
                {
                    IList<CHECKOUT> checkouts = null;

                    // When a crib is set, checkouts are limited to bins that belong to that crib,
                    // through the Station subquery.
                    if (Crib != null)
                    {
                        checkouts = CHECKOUT.GetList(String.Format("Checkout.Item='{0}' AND Checkout.CribBin IN (SELECT CribBin FROM Station WHERE Station.Crib = {1})", SqlEscape(item.ItemNumber), Crib.Value));
                    }
                    else
                    {
                        checkouts = CHECKOUT.GetList(String.Format("Item='{0}'", SqlEscape(item.ItemNumber)));
                    }

                    if (checkouts.Count > 0)
                    {
                        Tree<String> checkOutInfo = new Tree<string>(Resources.IDS_CHECKEDOUTITEMDETAILS, id++);

                        foreach (CHECKOUT checkout in checkouts)
                        {
                            String value;
                            // A serialized checkout is described by its serial ID instead of a
                            // quantity.
                            if (String.IsNullOrEmpty(checkout.SerialID))
                            {
                                value = String.Format(Resources.IDS_DARECURRENTLYCHECKEDOUTTOSSSSSSS, checkout.Quantity ?? 0, checkout.EmployeeName, checkout.User1,
                                    checkout.User2, checkout.User3, checkout.User4, checkout.User5, checkout.User6);
                            }
                            else
                            {
                                value = String.Format(Resources.IDS_SERIALIDSISCURRENTLYCHECKEDOUTTOSSSSSSS,
                                    checkout.SerialID, checkout.EmployeeName, checkout.User1,
                                    checkout.User2, checkout.User3, checkout.User4, checkout.User5, checkout.User6);
                            }
                            var checkoutdetail = new Tree<string>(value, id++);
                            checkoutdetail.Tag = checkout;
                            checkOutInfo.AddChild(checkoutdetail);
                        }

                        root.AddChild(checkOutInfo);
                    }
                }
            }
            #endregion

            #region Item Serial Details
            // Lists all of the item's serial records, or those in the crib's bins when Crib is
            // set, so serials already shown under a bin can appear here as well.
            if ((item.Serialized ?? 0) == 1)
            {
                Tree<String> serialDetails = new Tree<string>(Resources.IDS_OTHERSERIALIDDETAILS, id++);
                String filter;
                if (Crib == null)
                    filter = String.Format("ItemSerial.ITEMNUMBER='{0}'", SqlEscape(item.ItemNumber));
                else
                    filter = String.Format("ItemSerial.ITEMNUMBER='{0}' AND ItemSerial.CribBin IN (SELECT CribBin FROM Station WHERE Station.Crib={1})", SqlEscape(item.ItemNumber), Crib.Value);
                var serials = ItemSerial.GetReadOnlyList(filter, "SerialId");
                AddItemSerials(serialDetails, serials, ref id);
                root.AddChild(serialDetails);
            }
            #endregion

            #region Items Found in Kits and Assemblies

            Tree<String> kits = new Tree<string>(Resources.IDS_ASSEMBLYDETAILS, id++);
            // The search starts at quantity 1 and depth 0; the group is attached only if at least
            // one kit bin was found.
            AddItemsFoundInKits(kits, item, 1, 0, ref id);
            if(kits.ImmediateChildCount > 0)
                root.AddChild(kits);
            #endregion

            return root;
        }

        private static void AddItemSerials(Tree<String> tree, IList<ItemSerial> serials, ref int id)
        {
            foreach(ItemSerial serial in serials)
            {
                var val = GetItemSerialDescription(serial);
                Tree<String> subtree = new Tree<string>(val, id++);
                subtree.Tag = serial;
                tree.AddChild(subtree);
            }
        }

        public static String GetItemSerialDescription(ItemSerial g)
        {
            // Dates use the current culture's short date pattern, and a null StatusDate formats as
            // an empty string; a null Status is shown as GaugeStatuses value 0.
            String dt = String.Format("{0:d}", g.StatusDate);
            String val = String.Format(Resources.IDS_SERIALIDSSONS, g.SerialID, (GaugeStatuses)(g.Status ?? 0), dt);
            if (g.NextCertifyDate.HasValue)
            {
                val += Resources.IDS_DUEON;
                val += String.Format("{0:d}", g.NextCertifyDate.Value);
            }
            return val;
        }

        private static void AddDetail(Tree<String> tree, PODETAIL detail, ref int id)
        {
            StringBuilder sb = new StringBuilder();
            // A missing order date becomes an empty string in the text.
            String date = detail.DateOrdered.HasValue ? String.Format("{0:d}", detail.DateOrdered.Value) : "";

            // Uses the wording that includes the PO status description only when PO statuses are
            // defined.
            if (POStatusList.GetList().Count > 0)
            {
                sb.AppendFormat(Resources.IDS_DWEREORDEREDSTATUS,
                    detail.Quantity.GetValueOrDefault(), detail.VendorPONumber, detail.PONumber, detail.POStatusDescription, date);
            }
            else
            {
                sb.AppendFormat(Resources.IDS_DWEREORDEREDONPOSONS,
                    detail.Quantity.GetValueOrDefault(), detail.VendorPONumber, detail.PONumber, date);
            }
            if (detail.PromisedDate != null)
            {
                sb.AppendFormat("{0} {1:d}", Resources.IDS_PROMISEDON, detail.PromisedDate.Value);
            }
            if (detail.ToInspectionDate != null)
            {
                sb.AppendFormat("{0} {1:d}", Resources.IDS_TOINSPECTIONON, detail.ToInspectionDate.Value);
            }
            Tree<String> subtree = new Tree<string>(sb.ToString(), id++);
            // The node is tagged with the whole PO, not the single order line.
            subtree.Tag = detail.PO;
            tree.AddChild(subtree);
        }


        private String GetPOFilter()
        {
            // Releasing, Released and PartlyReceived are always included. Inquiry,
            // RequestForQuotation and ErrorsFound are added when the matching Purchasing setting
            // is nonzero. The numeric codes are joined with commas for use inside a SQL IN list.
            StringBuilder sb = new StringBuilder(String.Format("{0},{1},{2}", (Int16)POStatus.Releasing, (Int16)POStatus.Released, (Int16)POStatus.PartlyReceived));
            if (GlobalSettingsCache.Get("Purchasing", "QuotesAreOrders", 0) != 0)
                sb.AppendFormat(",{0}", (Int16)POStatus.Inquiry);
            if (GlobalSettingsCache.Get("Purchasing", "RequestsAreOrders", 0) != 0)
                sb.AppendFormat(",{0}", (Int16)POStatus.RequestForQuotation);
            if (GlobalSettingsCache.Get("Purchasing", "ErrorsAreOrders", 0) != 0)
                sb.AppendFormat(",{0}", (Int16)POStatus.ErrorsFound);
            return sb.ToString();
        }

        private void AddItemsFoundInKits(Tree<String> tree, INVENTRY item, int quantity, int level, ref int id)
        {
            // Calls at levels 0 to 10 run, so at most 11 nested levels are built; this also ends
            // the recursion if kits contain each other.
            if (level > 10)
                return;
            foreach (KIT kit in KIT.GetReadOnlyList("KIT.ITEMNUMBER={0}", "KITNUMBER", item.ItemNumber))
            {
                // A kit row whose kit item cannot be loaded aborts the whole collection with an
                // exception.
                if (kit.KitItemObject == null)
                    throw new InvalidOperationException(String.Format(Resources.IDS_MSG_TABLESFIELDSHASINVALIDDATAS,
                        "KIT", "KITNUMBER", kit.KitNumber));
                foreach (STATION bin in kit.KitBinCollection)
                {
                    // When Crib is set, kit bins in other cribs are skipped.
                    if (Crib != null && bin.Crib != Crib)
                        continue;

                    // The count multiplies kit quantity, bin quantity and the quantity passed in;
                    // for example, 2 × 3 × 1 gives 6. The checked-out figure is the bin's Quantity
                    // minus its BinQuantity, with nulls taken as 0.
                    String value = String.Format(Resources.IDS_DITEMSINBINSINDBINDCHKDOUTASSEMBLIESS,
                        (kit.Quantity ?? 0) * (bin.Quantity ?? 0) * (quantity), bin.CribBin, bin.BinQuantity ?? 0, (bin.Quantity ?? 0) - (bin.BinQuantity ?? 0), bin.Description1);
                    Tree<String> subtree = new Tree<string>(value, id++);
                    subtree.Tag = bin;
                    // Recurses into the assembly's own item, passing kit quantity times the
                    // incoming quantity, so the next level multiplies by 2 in the example above.
                    if (bin.InventoryItem != null)
                        AddItemsFoundInKits(subtree, bin.InventoryItem, (kit.Quantity ?? 0) * (quantity), level + 1, ref id);
                    tree.AddChild(subtree);
                }
            }
        }
        #endregion

        #region Business Rules

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            // ItemNumber must be non-empty and must match an existing INVENTRY key.
            ValidationRules.AddRule(CommonRules.StringRequired, ItemNumberProperty);
            ValidationRules.AddRule(INVENTRY.KeyValueExists, ItemNumberProperty);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Registered property metadata for the properties above; INVENTRYObjectProperty is a
        /// dependency property resolved from ItemNumber.
        /// </summary>
        private static PropertyInfo<string> ItemNumberProperty =
            RegisterProperty(new PropertyInfo<string>("ItemNumber"));

        private static DependencyPropertyInfo<INVENTRY, String> INVENTRYObjectProperty =
            (DependencyPropertyInfo<INVENTRY, String>)RegisterProperty<INVENTRY>(new DependencyPropertyInfo<INVENTRY, String>("InventryObject"));

        private static PropertyInfo<int?> CribProperty =
            RegisterProperty(new PropertyInfo<int?>("Crib"));

        private static PropertyInfo<Tree<string>> UsageInformationProperty =
            RegisterProperty(new PropertyInfo<Tree<String>>("UsageInformation"));
        #endregion
    }
}
