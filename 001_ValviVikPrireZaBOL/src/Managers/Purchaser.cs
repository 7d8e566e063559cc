/*
 * Collects pending order lines, groups them by vendor hash key into AVendor records, and turns
 * each vendor's picked quantities into a purchase order when the object is saved. EachOrderList is
 * loaded from the database on first read, and each load adds any missing vendor records. Vendor
 * records are kept both in AVendorList and in the _AVendorLookup dictionary, which must stay in
 * step with it. The auto-purchase path creates a purchaser with preset selection flags, recomputes
 * quantities, extracts qualifying lines into a fresh clone, runs transfers, recomputes again and
 * saves. Saving runs Update, which generates a PO per picked vendor, records the new numbers,
 * queues print, e-mail or notification requests in PrintList and post-processes each new PO.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.Diagnostics;
using Csla;
using Csla.Core;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using Csla.WORMapper.Validation;
using ValviVik.PrireZa.BOL.Ranger;
using ValviVik.Crystal.Interface;
using SelectionFlags = ValviVik.PrireZa.Data.PendingOrder.SelectionFlags;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// Serializable business object; parent links from its child lists are restored in
    /// OnDeserialized after the object is deserialized.
    /// </summary>
    [Serializable]
    public class Purchaser : PendingWithAltVendorSelectorBase<Purchaser, EachOrderData>
    {
        /// <summary>
        /// These properties live in the Csla field manager; several list-valued ones are created
        /// only on first read, which is why their getters test FieldExists before reading.
        /// </summary>
        private static PropertyInfo<int> CountProperty = RegisterProperty<int>(new PropertyInfo<int>("Count"));
        private static PropertyInfo<string> FailReasonCodeProperty = RegisterProperty<string>(new PropertyInfo<string>("FailReasonCode"));
        private static PropertyInfo<bool> ManualAutoPurchaseCommandProperty = RegisterProperty<bool>(new PropertyInfo<bool>("ManualAutoPurchaseCommand"));
        private static PropertyInfo<string> OverrideDestinationProperty = RegisterProperty<string>(new PropertyInfo<string>("OverrideDestination"));
        private static PropertyInfo<bool> AddToOriginalPOforReturnsProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AddToOriginalPOforReturns"));
        private static PropertyInfo<bool> ClearCustomFieldsProperty = RegisterProperty<bool>(new PropertyInfo<bool>("ClearCustomFields"));
        /// <summary>
        /// Holds the numbers of the purchase orders created during Update, in creation order;
        /// FirstPoNumber, LastPoNumber and PostProcessLastPO read its ends.
        /// </summary>
        private static PropertyInfo<List<int>> NewPONumberListProperty = RegisterProperty<List<int>>(new PropertyInfo<List<int>>("NewPONumberList"));
        private static PropertyInfo<AVendorEditableRootList> AVendorListProperty = RegisterProperty<AVendorEditableRootList>(new PropertyInfo<AVendorEditableRootList>("AVendorList"));
        private static PropertyInfo<CmCrystalList> PrintListProperty = RegisterProperty<CmCrystalList>(new PropertyInfo<CmCrystalList>("PrintList"));
        private static PropertyInfo<EachOrderDataList> EachOrderListProperty = RegisterProperty<EachOrderDataList>(new PropertyInfo<EachOrderDataList>("EachOrderList"));
        private static PropertyInfo<POStatuses> NewPOStatusProperty = RegisterProperty<POStatuses>(new PropertyInfo<POStatuses>("NewPOStatus"));

        /// <summary>
        /// Read once when the type is initialised: true only when the app setting is the text
        /// "True" in any letter case; a missing setting gives null, which Equals treats as unequal,
        /// so false.
        /// </summary>
        public static readonly bool LegacySitePOEmail = bool.TrueString.Equals(ConfigurationManager.AppSettings["LegacySitePOEmail"], StringComparison.InvariantCultureIgnoreCase);

        /// <summary>
        /// Count of queued export requests that need the automatic send step; Update zeroes it, and
        /// a non-zero total marks the Autopo processing code once after all vendors are done.
        /// </summary>
        private int autosendsNeeded;
        private static int _forceInit;

        protected Purchaser CloneForExtraction()
        {
            // Copies the selection and purchasing settings so the clone selects and purchases like
            // this one, but it starts with no vendors and no pending lines of its own.
            Purchaser purchaser = Create(this.Action);
            purchaser.AllBuyers = this.AllBuyers;
            purchaser.AutomaticMode = this.AutomaticMode;
            purchaser.PurchaseCrib = this.PurchaseCrib;
            purchaser.SelectionFlags = this.SelectionFlags;
            purchaser.BatchId = this.BatchId;
            purchaser.ManualAutoPurchaseCommand = this.ManualAutoPurchaseCommand;
            purchaser.OverrideDestination = this.OverrideDestination;
            purchaser.FailReasonCode = this.FailReasonCode;
            purchaser.AddToOriginalPOforReturns = this.AddToOriginalPOforReturns;
            purchaser.NewPOStatus = this.NewPOStatus;
            // The empty list must be loaded here: if the field were left absent, the first read of
            // EachOrderList on the clone would fetch pending orders from the database.
            purchaser.LoadProperty<EachOrderDataList>(EachOrderListProperty, EachOrderDataList.Create());
            return purchaser;
        }

        public static Purchaser CreateForFailInspectionReturnPO()
        {
            // Create already maps the Return action to the Return PO type; the empty list keeps
            // the new object from loading pendings, so the caller fills it, and the Buyer flag is
            // added to whatever flags the object already holds.
            Purchaser thePurchaser = Create(PurchaseActionType.Return);
            thePurchaser.EachOrderList = EachOrderDataList.Create(); ;
            thePurchaser.SelectionFlags = thePurchaser.SelectionFlags | SelectionFlags.Buyer;
            thePurchaser.POType = PoType.Types.Return;
            thePurchaser.NewPOStatus = POStatuses.Open;
            return thePurchaser;
        }

        public Int32 Count
        {
            get { return GetProperty<Int32>(CountProperty); }
            protected internal set { SetProperty<Int32>(CountProperty, value); }
        }
        public String FailReasonCode
        {
            get { return GetProperty<String>(FailReasonCodeProperty); }
            set { SetProperty<String>(FailReasonCodeProperty, value); }
        }
        public Boolean ManualAutoPurchaseCommand
        {
            get { return GetProperty<Boolean>(ManualAutoPurchaseCommandProperty); }
            set { SetProperty<Boolean>(ManualAutoPurchaseCommandProperty, value); }
        }
        public String OverrideDestination
        {
            get { return GetProperty<String>(OverrideDestinationProperty); }
            set { SetProperty<String>(OverrideDestinationProperty, value); }
        }
        public Boolean AddToOriginalPOforReturns
        {
            get { return GetProperty<Boolean>(AddToOriginalPOforReturnsProperty); }
            set { SetProperty<Boolean>(AddToOriginalPOforReturnsProperty, value); }
        }
        public Boolean ClearCustomFields
        {
            get { return GetProperty<Boolean>(ClearCustomFieldsProperty); }
            set { SetProperty<Boolean>(ClearCustomFieldsProperty, value); }
        }
        /// <summary>
        /// Return the first PO Number generated
        /// </summary>
        public int FirstPoNumber
        {
            get
            {
                // Zero stands for "no PO generated"; with numbers 1201, 1202 and 1205 recorded,
                // FirstPoNumber gives 1201 and LastPoNumber gives 1205.
                if (NewPONumberList.Count > 0)
                {
                    return NewPONumberList[0];
                }
                return 0;
            }
        }
        /// <summary>
        /// Return the last PO Number generated
        /// </summary>
        public int LastPoNumber
        {
            get
            {
                if (NewPONumberList.Count > 0)
                {
                    return NewPONumberList[NewPONumberList.Count - 1];
                }
                return 0;
            }
        }
        public List<int> NewPONumberList
        {
            get
            {
                // Created on first read with LoadProperty, so a purchaser that never generates a
                // PO stores no list.
                if (!FieldManager.FieldExists(NewPONumberListProperty))
                {
                    LoadProperty<List<int>>(NewPONumberListProperty, new List<int>());
                }
                return GetProperty<List<int>>(NewPONumberListProperty);
            }
        }
        public AVendorEditableRootList AVendorList
        {
            get
            {
                AVendorEditableRootList theAVendorList = null;
                // The list is rebuilt whenever it is absent or was set to null, as Reset does, and
                // the new list is given this object as its parent.
                if (FieldManager.FieldExists(AVendorListProperty))
                {
                    theAVendorList = GetProperty<AVendorEditableRootList>(AVendorListProperty);
                }
                if (theAVendorList == null)
                {
                    theAVendorList = new AVendorEditableRootList();
                    theAVendorList.SetParent(this);
                    LoadProperty<AVendorEditableRootList>(AVendorListProperty, theAVendorList);
                }
                return theAVendorList;
            }
            protected set
            {
                SetProperty<AVendorEditableRootList>(AVendorListProperty, value);
            }
        }

        /// <summary>
        /// Lookup by vendor hash key over AVendorList, built lazily from the list on first access;
        /// when two vendors share a key, the first one in list order is kept. CheckAvendorExists
        /// and ExtractSpecificList add to the list and to this dictionary together, and Reset drops
        /// it so it is rebuilt from the new list.
        /// </summary>
        Dictionary<string, AVendor> _AVendorLookup;
        protected internal Dictionary<string, AVendor> AVendorLookup
        {
            get
            {
                if (_AVendorLookup == null)
                {
                    _AVendorLookup = new Dictionary<string, AVendor>();
                    foreach (var av in AVendorList)
                    {
                        var key = av.GetVendorHashKey();
                        if (!_AVendorLookup.ContainsKey(key))
                        {
                            _AVendorLookup.Add(key, av);
                        }
                    }
                }
                return _AVendorLookup;
            }
        }
        public void ComputeVendorTotals()
        {
            // Each vendor computes its own totals; nothing is summed at this level.
            foreach (AVendor aVendor in AVendorList)
            {
                aVendor.ComputeTotals();
            }
        }
        public CmCrystalList PrintList
        {
            get
            {
                // Report requests queued by GeneratePurchaseOrder for new POs accumulate here
                // across all vendors of a save.
                if (!FieldManager.FieldExists(PrintListProperty))
                {
                    LoadProperty<CmCrystalList>(PrintListProperty, new CmCrystalList());
                }
                return GetProperty<CmCrystalList>(PrintListProperty);
            }
        }
        /// <summary>
        /// Set our parent-child pointers after serialization
        /// </summary>
        /// <param name="context"></param>
        protected override void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            // ReadProperty is used instead of the lazy getters, so deserializing never creates
            // empty lists or loads pending orders; only lists that came through serialization get
            // their parent restored.
            base.OnDeserialized(context);
            AVendorEditableRootList thrAVendorList = null;
            if (FieldManager.FieldExists(AVendorListProperty))
            {
                thrAVendorList = ReadProperty<AVendorEditableRootList>(AVendorListProperty);
            }
            if (thrAVendorList != null)
            {
                thrAVendorList.SetParent(this);
            }
            EachOrderDataList theEachOrderList = null;
            if (FieldManager.FieldExists(EachOrderListProperty))
            {
                theEachOrderList = ReadProperty<EachOrderDataList>(EachOrderListProperty);
            }
            if (theEachOrderList != null)
            {
                theEachOrderList.SetParent(this);
            }
        }
        /// <summary>
        /// Gets the list of qualifying purchasing candidates to be used in the UI
        /// </summary>
        /// <value>The each order list.</value>
        public EachOrderDataList EachOrderList
        {
            get
            {
                EachOrderDataList theEachOrderList = null;
                // Reading the list while it is absent or null loads pending orders through
                // LoadEachOrderList, so the selection flags, crib and buyer settings must be set
                // before the first read; setting it to null forces a reload on the next read.
                if (FieldManager.FieldExists(EachOrderListProperty))
                {
                    theEachOrderList = GetProperty<EachOrderDataList>(EachOrderListProperty);
                }
                if (theEachOrderList == null)
                {
                    theEachOrderList = LoadEachOrderList();
                }
                return theEachOrderList;
            }
            set
            {
                SetProperty(EachOrderListProperty, value);
            }
        }
        /// <summary>
        /// Force a reload of the QEOList from the database.
        /// </summary>
        /// <returns>A guaranteed valid empty list pointer if none available</returns>
        public EachOrderDataList LoadEachOrderList()
        {
            // The cast expects PendingOrders to hold an EachOrderDataList, the type that
            // GetPendingOrders below returns.
            EachOrderDataList theEachOrderList = (EachOrderDataList)this.PendingOrders;
            theEachOrderList.SetParent(this);
            // The list is stored before UpdateAVendorRecords runs. That method reads
            // EachOrderList, and with the field still absent the getter would call back into this
            // method.
            LoadProperty<EachOrderDataList>(EachOrderListProperty, theEachOrderList);
            UpdateAVendorRecords();
            return theEachOrderList;
        }
        public void Reset()
        {
            // The PO number list is cleared only if it already exists, so Reset does not create
            // it.
            if (FieldManager.FieldExists(NewPONumberListProperty))
            {
                NewPONumberList.Clear();
            }
            ResetPendingOrderList();
            // With both lists null and the lookup dropped, the next read of EachOrderList reloads
            // pendings from the database and rebuilds the vendors and their lookup from them.
            EachOrderList = null;
            AVendorList = null;
            _AVendorLookup = null;
        }
        public void PrePurchaseCheck()
        {
            // Vendor records are refreshed first so that lines added since the last load have a
            // vendor. Rules then run on the whole object, and only vendors with some quantity
            // picked run their own check.
            UpdateAVendorRecords();
            ValidationRules.CheckRules();
            foreach (var av in AVendorList)
            {
                if (av.PickedSomeForThisVendor(0))
                {
                    av.PrePurchaseCheck();
                }
            }
        }
        #region Comfort Methods
        // ReSharper disable UnusedMember.Global

        protected override IList<EachOrderData> GetPendingOrders(SQLFilterBuilder filter)
        {
            // Both branches order the result by ITEMNUMBER; only the way the filter and its
            // parameters are passed differs.
            if (ContextHelper.IsAccessDatabase())
            {
                // When filtering using oracle hints there will be no parameters. 
                // Use the original GetList method in order to get the oracle filter working. 
                return EachOrderDataList.GetList(filter.ToString(), "ITEMNUMBER");
            }
            return EachOrderDataList.GetList(filter.GetFilterString(), "ITEMNUMBER", filter.Parameters);
        }

        public POStatuses NewPOStatus
        {
            get
            {
                return GetProperty(NewPOStatusProperty);
            }
            set
            {
                SetProperty(NewPOStatusProperty, value);
            }
        }
        public new static Purchaser Create(PurchaseActionType action)
        {
            // Hides the base Create so the action is set on a Purchaser. Only Return and Rework
            // change the PO type; every other action keeps the type the new object started with.
            Purchaser thePurchaser = TransactionableObject<Purchaser>.Create();
            thePurchaser.Action = action;
            // Adjust our purchase type for our action type as appropriate
            switch (thePurchaser.Action)
            {
            case PurchaseActionType.Return:
                {
                    thePurchaser.POType = PoType.Types.Return;
                }
                break;
            case PurchaseActionType.Rework:
                {
                    thePurchaser.POType = PoType.Types.Rework;
                }
                break;
            }
			return thePurchaser;
		}
        // ReSharper restore UnusedMember.Global
        #endregion

        protected Purchaser()
            : base(PurchaseActionType.Authorize)
        {
            _forceInit = 1;
            DisableIEditableObject = true;
            
            /* 
                * When we call Purchaser.Save(), we call a stored procedure, 
                * which in turn calls an autonomous transaction stored procedure 
                * pkb_purchasing.p_genpo. This procedure accesses the PURCHDIST 
                * table that our Csla.WORMapper.TransactionContext object has modified 
                * based on what the user has entered in the form, but those changes have 
                * not yet been committed! So we need to NOT wrap Purchaser.Save in a Trans.
                * 
                * This probably isn't a problem for the other managers, which do use trans.,
                * because the PURCHDIST data which they change is irrelevant to intraleavings.
                */
            AutoBeginTrans = false;
            // Callers such as CreateForAutoPurchase set automatic mode explicitly, overriding this
            // role-based default.
            AutomaticMode = ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.CMServer;
            // Default selection; the AutoPurchase overloads and CreateForAutoPurchase replace it
            // with their own flags.
            SelectionFlags = SelectionFlags.UseCrsSelect;
        }
        #region Automatic Transfers

        /// <summary>
        /// Generate transfers for pendings requiring them for this purchaser list
        /// </summary>
        /// <param name="bAllTransfers">True if we are to transfer all possible items, false if we stop at first full one</param>
        /// <returns>A cloned list corresponding to any transfers pending</returns>
        public Purchaser AutoTransfers(bool bAllTransfers)
        {
            // The generator may return a different Purchaser than this one, so callers must use
            // the returned object, as AutoPurchase does by reassigning.
            return PurchaseTransferGenerator.AutoTransfers(this, bAllTransfers).Purchaser;
        }
        #endregion
        #region il_autopurch_main

        public static Purchaser AutoPurchase(bool manualAutoPurchaseCommand)
        {
            // Selects pendings by buyer, with crib 0.
            return AutoPurchase(manualAutoPurchaseCommand, SelectionFlags.Buyer | SelectionFlags.UseCrsSelect, 0);
        }

        public static Purchaser AutoPurchase(bool manualAutoPurchaseCommand, int nCrib)
        {
            // Selects pendings for the given crib.
            return AutoPurchase(manualAutoPurchaseCommand, SelectionFlags.UseCrib | SelectionFlags.UseCrsSelect, nCrib);
        }

        public static Purchaser AutoPurchase(bool manualAutoPurchaseCommand, string siteID)
        {
            // Uses the crib member of the first crib whose SiteID matches, with no selection
            // flags.
            Crib crib = Crib.GetFirst("SiteID = {0}", string.Empty, siteID);
            return AutoPurchase(manualAutoPurchaseCommand, SelectionFlags.None, crib.CribMember);
        }
        /// <summary>
        /// Perform an eventdriven purchase according to settings
        /// </summary>
        /// <param name="manualAutoPurchaseCommand">True if running manually, false if system triggered</param>
        /// <returns>A Purchaser with the results</returns>
        protected static Purchaser AutoPurchase(bool manualAutoPurchaseCommand, SelectionFlags iPendingSelect, int nCrib)
        {
            // A system-triggered run does nothing and returns null when the AutoPurchase global
            // setting is 0; a manual command runs regardless of the setting.
            int nAutoPurchase = GlobalSettingsCache.AutoPurchase;
            if (!manualAutoPurchaseCommand && nAutoPurchase == 0)
            {
                return null;
            }

            // Quantities are computed twice: once with the minimum overridden while choosing which
            // lines to extract, and again without it after transfers may have changed the lines,
            // before saving.
            Purchaser thePurchaser = CreateForAutoPurchase(manualAutoPurchaseCommand, iPendingSelect, nCrib);
            // Possibly perform automatic transfers
            thePurchaser = thePurchaser.AutoTransfers(GlobalSettingsCache.Get("Purchasing", "TransferSurplus", false));

            // Recompute based on whether or not this is a manual command
            thePurchaser.RecomputeAutoPurchaseQuantity(false);
            // Save any updates made
            thePurchaser = thePurchaser.Save(true);
            // Update stores a per-vendor failure in ErrorMessage instead of throwing, so this loop
            // raises the first stored message as an exception; POs committed for other vendors
            // during the save are not undone by it.
            foreach (var av in thePurchaser.AVendorList)
            {
                if (!string.IsNullOrEmpty(av.ErrorMessage))
                {
                    throw new Exception(string.Format("Error purchasing for vendor '{0}':{1}", av.VendorNumber, av.ErrorMessage));
                }
            }
            return thePurchaser;
        }

        /// <summary>
        /// This version of AutoPurchase accepts a preloaded purchaser object.
        /// GlobalQueryTricks.TakeOverPurchaser is called to copy the pending list.
        /// </summary>
        public static Purchaser AutoPurchase(Purchaser aPurchaser)
        {
            // Unlike the overload above, a disabled system run returns the given purchaser
            // unchanged rather than null, and the lines are not re-extracted, so the caller's list
            // is used as loaded.
            int nAutoPurchase = GlobalSettingsCache.AutoPurchase;
            if (!aPurchaser.ManualAutoPurchaseCommand && nAutoPurchase == 0)
            {
                return aPurchaser;
            }

            // Possibly perform automatic transfers
            aPurchaser = aPurchaser.AutoTransfers(GlobalSettingsCache.Get("Purchasing", "TransferSurplus", false));

            // Recompute based on whether or not this is a manual command
            aPurchaser.RecomputeAutoPurchaseQuantity(false);
            // Save any updates made
            aPurchaser = aPurchaser.Save(true);
            foreach (var av in aPurchaser.AVendorList)
            {
                if (!string.IsNullOrEmpty(av.ErrorMessage))
                {
                    throw new Exception(string.Format("Error purchasing for vendor '{0}':{1}", av.VendorNumber, av.ErrorMessage));
                }
            }
            return aPurchaser;
        }

        public static Purchaser CreateForAutoPurchase(bool manualAutoPurchaseCommand, SelectionFlags iPendingSelect, int nCrib)
        {
            Purchaser thePurchaser = TransactionableObject<Purchaser>.Create();
            // Every setting is assigned before EachOrderList is first read, because that read
            // loads pending orders using them.
            thePurchaser.SelectionFlags = iPendingSelect;
            thePurchaser.PurchaseCrib = nCrib;
            thePurchaser.AllBuyers = true;
            thePurchaser.AutomaticMode = true;
            thePurchaser.NewPOStatus = POStatuses.InProcess;
            thePurchaser.IncludeAutoPurchase = true;
            thePurchaser.ManualAutoPurchaseCommand = manualAutoPurchaseCommand;
            // With no pending lines, the unextracted purchaser is returned and no quantities are
            // computed.
            if (thePurchaser.EachOrderList.Count > 0)
            {
                // Recompute based on whether or not this is a manual command
                thePurchaser.RecomputeAutoPurchaseQuantity(true);
                thePurchaser = thePurchaser.ExtractForAutoPurchase(false);
            }
            return thePurchaser;
        }
        /// <summary> 
        /// Recompute the auto purchase quantities of every vendor in AVendorList.
        /// </summary>
        protected void RecomputeAutoPurchaseQuantity(bool bOverrideMinimum)
        {
            // bOverrideMinimum only chooses the overload that takes a third argument of true; both
            // calls pass the manual flag and the PO type.
            foreach (AVendor aVendor in AVendorList)
            {
                if (bOverrideMinimum)
                {
                    aVendor.ComputeAutoPurchaseQuantity(ManualAutoPurchaseCommand, POType, true);
                }
                else
                {
                    aVendor.ComputeAutoPurchaseQuantity(ManualAutoPurchaseCommand, POType);
                }
            }
        }
        /// <summary>
        /// Extract just those pendings for an autopurchase
        /// </summary>
        /// <param name="bCheckVendor">True if checking vendors used as well, false if not</param>
        /// <returns>Removes qualifying pendings from a Purchaser object, returns the modified Purchaser object.</returns>
        private Purchaser ExtractForAutoPurchase(bool bCheckVendor)
        {
            // The first pass keeps lines with a positive order quantity that pass validation,
            // under any vendor. If the resulting clone is invalid, a second pass runs on that
            // clone, not on this object, and also drops vendors that fail validation, together
            // with their lines. Because the second call passes true, it cannot recurse again.
            Purchaser purchaser = this.ExtractSpecificList(this.EachOrderList,
                (item) => { return item.OrderQuantity > 0 && item.IsValid; },
                (av) => { return !bCheckVendor || av.IsValid; });
            // For example, if lines for vendors A and B both qualify but B is invalid, making the
            // clone invalid, the second pass returns a purchaser holding only A and A's lines.
            if (!purchaser.IsValid && !bCheckVendor)
            {
                purchaser = purchaser.ExtractForAutoPurchase(true);
            }
            return purchaser;
        }

        /// <summary>
        /// Copys the pending list, and the vendor list.
        /// </summary>
        /// <remarks>
        /// The reason why my signature uses IEnumerable instead of type List[PendingType] is because
        /// Purchaser::ExtractForAutoPurchase's "bCheckVendor" anonymous delegate
        /// only inspects a selection of the EachOrderList if the parameter
        /// bCheckVendor = true, and I want to send a selection of the EachOrderList without
        /// first cloning it to a List so that the CloneForExtraction
        /// delegate doesn't need to iterate the EachOrderList twice.  Do not apply this logic anywhere else,
        /// because it will only degrade performance overall
        /// to attempt to please Microsoft stylistically by supplying generic List container
        /// arguments when functions really don't want to see them.
        /// </remarks>
        /// <param name="list">The list of items to purchase.</param>
        /// <param name="CheckItem">An optional criteria for extra filtering.</param>
        /// <param name="CheckVendor">An optional criteria for extra filtering.</param>
        public Purchaser ExtractSpecificList(IEnumerable<EachOrderData> list, Func<EachOrderData, bool> CheckItem, Func<AVendor, bool> CheckVendor)
        {
            // The clone starts empty. This object's vendor list is only read, except when a line's
            // vendor is missing and CheckAvendorExists adds one here.
            Purchaser purchaser2 = CloneForExtraction();
            foreach (EachOrderData eodata in list)
            {
                // A null CheckItem or CheckVendor accepts every line or vendor.
                if (CheckItem == null || CheckItem(eodata))
                {
                    string key = eodata.GetVendorHashKey();
                    AVendor av;
                    if (AVendorLookup.TryGetValue(key, out av) == false)
                    {
                        // Should NOT happen since we're dealing with clones of the objects
                        CheckAvendorExists(eodata);
                        // CheckAvendorExists files the new vendor under that vendor's own hash
                        // key, so this second lookup fails only when that key differs from the
                        // line's key; such lines are skipped.
                        if (!AVendorLookup.TryGetValue(key, out av))
                        {
                            continue; // the item has a vendor that is Unknown
                        }
                    }
                    if (CheckVendor == null || CheckVendor(av))
                    {
                        // Each vendor is cloned once per key into the new purchaser, with list and
                        // lookup updated together. Lines are cloned one by one, so the new
                        // purchaser holds its own copies.
                        if (!purchaser2.AVendorLookup.ContainsKey(key))
                        {
                            AVendor newAvendor = av.Clone();
                            purchaser2.AVendorList.Add(newAvendor);
                            purchaser2.AVendorLookup.Add(key, newAvendor);
                        }
                        var newEodata = eodata.Clone();// we want to clone items now
                        purchaser2.EachOrderList.Add(newEodata);
                    }
                }
            }
            // Every accepted line's key already has a vendor in the copy, so this adds no vendor
            // for those lines.
            purchaser2.UpdateAVendorRecords();
            return purchaser2;
        }

        public void UpdateAVendorRecords()
        {
            // Only lines that pass validation get a vendor record; invalid lines stay without one.
            // Reading EachOrderList here loads it if it is absent.
            foreach (var eod in EachOrderList)
            {
                if (eod.IsValid)
                {
                    CheckAvendorExists(eod);
                }
            }
        }

        public void CheckAvendorExists(EachOrderData pendingOrder)
        {
            // The hash key is the only identity. A line whose key already has a vendor adds
            // nothing; otherwise a vendor is built from the line's vendor number, site ID and
            // blanket number and added to both the list and the lookup.
            var key = pendingOrder.GetVendorHashKey();
            AVendor av;
            if (AVendorLookup.TryGetValue(key, out av) == false)
            {
                av = AVendor.Create(pendingOrder.VendorNumber, pendingOrder.GetSiteID(), pendingOrder.BlanketNumber);
                AVendorList.Add(av);
                AVendorLookup.Add(av.GetVendorHashKey(), av);
            }
        }

        /// <summary>
        /// Change the supplier for a single item.
        /// Modifies the EachOrderData item from parameter id whose alt vendor or primary vendor equaling parameters supplier's id's will be changed to parameter supplier's information..
        /// AVendorList will need to be refreshed for changes to be realized.
        /// </summary>
        /// <param name="id">The EachOrderData item's unique id.</param>
        /// <param name="supplier">The information of the new supplier.</param>
        /// <returns>true if something was changed, false if nothing changed.</returns>
        public bool ChangeSupplier(object id, VAltVendorWithBlanketPO supplier)
        {
            Boolean changed = false;
            // Object.Equals compares boxed ids by value, so a boxed int id matches another boxed
            // int of the same number; the first matching line is used.
            EachOrderData eodata = EachOrderList.FirstOrDefault(x => Object.Equals(x.GetUniqueId(), id));
            if (eodata != null)
            {
                // Nothing changes when no line has the id or when the line's alternate vendor
                // number already equals the supplier's record number; vendor records are left for
                // the caller to refresh.
                if (eodata.AltVendorNo != supplier.RecNumber)
                {
                    eodata.SetSupplier(supplier);
                    changed = true;
                }
            }
            return changed;
        }

        public override void Update(TransactionContext context)
        {
            // An invalid purchaser throws, carrying this object, before any PO is generated.
            if (!IsValid)
            {
                throw new ValidationExceptionEx(this);
            }

            // One timestamp is taken so every PO from this save carries the same time.
            var Now = DateTimeHelper.Now;
            this.autosendsNeeded = 0;
            // An index loop is used because a successful vendor clone replaces its original in the
            // list. Only vendors with some quantity picked and no PO object yet are purchased.
            for (var ii = 0; ii < this.AVendorList.Count; ii++)
            {
                AVendor av = this.AVendorList[ii];
                if (av.PickedSomeForThisVendor(0) && av.POObject == null)
                {
                    // Inside the caller's transaction, the original vendor is used, an empty PO is
                    // deleted, and any exception goes to the caller.
                    if (context != null && context.TransactionInProgress)
                    {
                        // use the enclosing context to do the update
                        if (GeneratePurchaseOrder(context, Now, av, true))
                        {
                            this.PostProcessLastPO();
                        }
                    }
                    else
                    {
                        // we should clone a copy of the object as the parent object will be needed when later generating purchase order

                        var clonedAV = av.Clone();

                        // associate it with this parent object to be used when generaing the purchase order.
                        ((IEditableBusinessObject)clonedAV).SetParent(this);

                        using (var trans = BeginTransaction())
                        {
                            try
                            {
                                if (GeneratePurchaseOrder(trans, Now, clonedAV, false))
                                {
                                    trans.Commit();
                                    this.AVendorList[ii] = clonedAV;
                                    this.PostProcessLastPO();
                                }
                                else
                                {
                                    trans.Rollback();
                                }
                            }
                            catch (Exception e)
                            {
                                // The error is recorded on the original vendor, since the clone is
                                // discarded. For validation errors it is the error-severity rules
                                // of the first broken object; for other errors it is the message
                                // with its source.
                                trans.Rollback(e);
                                if (e is ValidationExceptionEx)
                                {
                                    var list = BrokenObjectsCollection.Create(((ValidationExceptionEx)e).BusinessObject);
                                    if (list.Count > 0)
                                    {
                                        av.ErrorMessage = list[0].BrokenRulesCollection.ToString(Csla.Validation.RuleSeverity.Error);
                                    }
                                }
                                else
                                {
                                    av.ErrorMessage = ValviVik.PrireZa.Util.WxException.GetErrorMessageWithSource(e);
                                }                                
                                // log the error but continue purchasing other orders
                                ValviVik.PrireZa.Util.StaticLogger<ValviVik.PrireZa.BOL.Diagnostics.Debug>.LogErrorException(string.Format(GetType().Name + ".Update: Error purchasing for vendor '{0}'",av .ToString()), e);
                                // Moves on to the next vendor, so one vendor's failure does not
                                // stop the rest.
                                continue;
                            }
                        }
                    }
                }
            }

            // However many export requests were queued, processing is marked only once.
            if (this.autosendsNeeded > 0)
            {
                var activityInitiator = "AutoSend.Send";
                MarkProcessingNeededFunctions.MarkProcessingNeeded(ProcessingCodes.Autopo, 0, 0, 0, activityInitiator);
            }
        }

        private bool GeneratePurchaseOrder(TransactionContext context, DateTime Now, AVendor t, bool bDeleteEmptyPO)
        {
            // The vendor's Update returns a result count and the PO number it saved. A count of
            // zero with a number means an empty PO was saved: it is deleted only when asked, and
            // the method returns false, which in the own-transaction path makes Update roll that
            // vendor back.
            bool bResult = false;
            int SavePONumber;
            int iUpdateResults = t.Update(context, this, Now, out SavePONumber);
            if (iUpdateResults == 0 && SavePONumber != 0)
            {
                if (bDeleteEmptyPO)
                {
                    PO.Delete(context, SavePONumber);
                }
            }
            else if (iUpdateResults > 0)
            {
                // A positive count records the number; output is queued only in automatic mode or
                // when AutoPrintPOs is set. A vendor forced to the requested status gets an
                // approval notification to site staff instead of the normal delivery. A negative
                // count records nothing and returns false.
                bResult = true;
                NewPONumberList.Add(SavePONumber);
                if (this.AutomaticMode || this.AutoPrintPOs)
                {
                    // ListPor detail report
                    if (t.IsForceToRequestedStatus(this))
                    {
                        AddPONotificationRequest(PO.Get(SavePONumber), this.PrintList);
                    }
                    else
                    {
                        this.AddPOPrintRequest(t, SavePONumber);
                    }
                }
            }
            return bResult;
        }

        internal void AddException(AVendor AV, Exception e)
        {
        }

        private static bool IsFtpAddress(string email)
        {
            // Prefixes are compared in the current culture, ignoring case. http and https count
            // too, and any such destination skips the Pdf decoration.
            if (email.StartsWith("ftp://", StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            if (email.StartsWith("http://", StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            if (email.StartsWith("https://", StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lets the Site profile override the email address by appending it on/at the end of the given email.
        /// if the supplied email address is NULL, then use the Site Profile's email address.
        /// </summary>

        private static string EmbelishEMailAddress(IPODeliveryInfo AV, string email, PO pO)
        {
            if (string.IsNullOrEmpty(email))
            {
                email = pO.EMailAddress;
            }
            if (AV != null && string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(AV.EMailAddress))
            {
                email = AV.EMailAddress;
            }
            if (!string.IsNullOrEmpty(pO.SiteID))
            {
                SiteProfile theSiteProfile = SiteProfile.Get(pO.SiteID);
                if (theSiteProfile != null)
                {
                    if (!string.IsNullOrEmpty(theSiteProfile.SitePOEMailAddress))
                    {
                        if (string.IsNullOrEmpty(email))
                        {
                            email = theSiteProfile.SitePOEMailAddress;
                        }
                        else
                        {
                            email += string.Format(";{0}", theSiteProfile.SitePOEMailAddress);
                        }
                    }
                }
            }
            return EmbelishEMailAddress(email);
        }

        private static string EmbelishEMailAddress(string email)
        {
            // Null or empty input is returned unchanged. All indexes come from the text before any
            // prefix is added.
            if (string.IsNullOrEmpty(email))
            {
                return email;
            }
            int colonIndex = email.IndexOf(":");
            int atSymbolIndex = email.LastIndexOf("@");
            if (atSymbolIndex == -1)
            {
                // Without '@', the last ']' marks the end of the address; with neither, the index
                // stays -1, so any colon counts as coming after it.
                atSymbolIndex = email.LastIndexOf("]");
            }
            int lastColonIndex = email.LastIndexOf(":");
            if (!IsFtpAddress(email))
            {
                if (colonIndex == -1 || colonIndex > atSymbolIndex)
                {
                    email = "Pdf:" + email;
                }
                if (lastColonIndex > atSymbolIndex)
                {
                    email = email + " - ";
                }
                else
                    email = email + ":";
            }

            return email;
        }

        private static void AddPONotificationRequest(PO pO, CmCrystalList PrintList)
        {
            // The recipient is the site's PO approver, or else the site's buyer, each only if that
            // employee has an e-mail address; with neither, no request is queued. The address gets
            // decoration only, without the PO, vendor or site fallbacks.
            string eMailAddress = string.Empty;
            SiteProfile sp = SiteProfile.Get(pO.SiteID);
            EMPLOYEE creator = null;
            if (!string.IsNullOrEmpty(sp.SitePOApproverID))
            {
                creator = EMPLOYEE.Get(sp.SitePOApproverID);
                if (creator != null)
                {
                    eMailAddress = creator.EmployeeEMailAddress;
                }
            }
            if (string.IsNullOrEmpty(eMailAddress) && !string.IsNullOrEmpty(sp.SiteBuyerID))
            {
                creator = EMPLOYEE.Get(sp.SiteBuyerID);
                if (creator != null)
                {
                    eMailAddress = creator.EmployeeEMailAddress;
                }
            }
            if (!string.IsNullOrEmpty(eMailAddress))
            {
                // ListPor detail report
                CmReportRequest apr = new CmReportRequest(pO.PONumber, PrintCode.eMailNotification);
                // Vendor PO A17 with PO number 5003 gives "PO A17 - Seq 5003.Pdf".
                apr.OutputFileName = string.Format("PO {0} - Seq {1}.Pdf", pO.VendorPO, pO.PONumber);
                apr.Subject = string.Format("PO {0} is waiting for approval", pO.VendorPO);
                apr.RptName = "PO.Rpt";
                apr.EMailAddress = EmbelishEMailAddress(eMailAddress);
                apr.AgentDescription = string.Format("AutoPurchase PO waiting for approval notification for PO {0}", pO.VendorPO);
                PrintList.Add(apr);
            }
        }

        private void AddPOPrintRequest(AVendor AV, int SavePONumber)
        {
            // Adds this PO's count of export requests to the running total for the save.
            int autosendsNeeded;
            AddPOPrintRequest(AV, PO.Get(SavePONumber), this.PrintList, this.OverrideDestination, out autosendsNeeded);
            this.autosendsNeeded += autosendsNeeded;
        }

        private static void AddPOPrintRequest(IPODeliveryInfo AV, PO pO, CmCrystalList PrintList, string OverrideDestination, out int autosendsNeeded)
        {
            // The Option order method queues nothing.
            autosendsNeeded = 0;

            if (AV.OrderMethod == OrderMethodType.Option)
            {
                // no action
            }
            else
            {
                // An EDI vendor whose EDI format type is the one gated by the interface option
                // checked here is skipped unless that option is enabled; every other vendor goes
                // on.
                if (AV.OrderMethod != OrderMethodType.Edi || AV.EDIFormatType != EdiFormatType.Prophet21 || GlobalSettingsCache.Get("Options", "EnableProphet21Interface", false))
                {
                    string sulOfficeEMailAddress = string.Empty;
                    // With the legacy setting on, the site's PO e-mail field is read as a list of
                    // report entries rather than as a plain address.
                    if (Purchaser.LegacySitePOEmail && !string.IsNullOrEmpty(pO.SiteID))
                    {
                        sulOfficeEMailAddress = SiteProfile.GetField<string>("SitePOEMailAddress", pO.SiteID);
                    }

                    List<string> reportsToRun = new List<string>();
                    if (!string.IsNullOrEmpty(AV.OverrideRptRexPO))
                    {
                        foreach (string reportOrderPair in AV.OverrideRptRexPO.Split('+'))
                        {
                            reportsToRun.Add(reportOrderPair.Trim());
                        }
                    }
                    if (!string.IsNullOrEmpty(sulOfficeEMailAddress))
                    {
                        foreach (string reportOrderPair in sulOfficeEMailAddress.Split('+'))
                        {
                            string eachRptOrderPair = reportOrderPair;
                            // If we don't see "~" then we should perhaps insert "PO.Rpt~" here.
                            if (eachRptOrderPair.IndexOf('~') < 0)
                            {
                                eachRptOrderPair = "PO.Rpt~" + reportOrderPair;
                            }
                            reportsToRun.Add(eachRptOrderPair.Trim());
                        }
                    }
                    if (reportsToRun.Count == 0)
                    {
                        if (AV.OrderMethod == OrderMethodType.Edi)
                        {
                            reportsToRun.Add("Edi.Rex");
                        }
                        else
                        {
                            reportsToRun.Add("PO.Rpt");
                        }
                    }

                    // Non-EDI vendors with that gated EDI format type also get an export request
                    // when the PO is in process and of the Authorize type; each such request
                    // counts toward the automatic send.
                    if (AV.OrderMethod != OrderMethodType.Edi && AV.EDIFormatType == EdiFormatType.Prophet21 &&
                        pO.IsPOStatus(POStatuses.InProcess) &&
                        pO.IsPOType(PoType.Types.Authorize))
                    {
                        ++autosendsNeeded;
                        reportsToRun.Add("PoExport.Rex");
                    }

                    foreach (string reportOrderPair in reportsToRun)
                    {
                        string rptName = reportOrderPair;
                        string orderMethodText = string.Empty;
                        // A '~' splits an entry into report name and destination text; without
                        // one, the whole entry is the report name and no destination text applies.
                        // Parts after a second '~' are ignored.
                        string[] reportInfo = rptName.Split('~');
                        if (reportInfo.Length > 1)
                        {
                            rptName = reportInfo[0].Trim();
                            orderMethodText = reportInfo[1].Trim();
                        }

                        // ListPor detail report                            
                        CmReportRequest apr = new CmReportRequest(pO.PONumber, CmReportRequest.FromVendorDeliveryMethod(AV.OrderMethod));
                        apr.OutputFileName = string.Format("PO {0} - Seq {1}.Pdf", pO.VendorPO, pO.PONumber);
                        apr.Subject = string.Format("PO {0}", pO.VendorPO);
                        apr.RptName = rptName;
                        // Destination order: the entry's own text, then OverrideDestination, then
                        // the vendor's order method. Text "PRINT" in any case sends the report to
                        // a printer, naming the vendor's PO printer only for .rpt reports; any
                        // other text is used as an address.
                        if (!string.IsNullOrEmpty(orderMethodText))
                        {
                            if (orderMethodText.ToUpperInvariant() == "PRINT")
                            {
                                if (System.IO.Path.GetExtension(rptName).ToUpperInvariant() == ".RPT"
                                    && !String.IsNullOrEmpty(AV.POPrinterName))
                                {
                                    apr.Printer = AV.POPrinterName;
                                }
                                apr.ThePrintCode = PrintCode.Printer;
                                apr.AgentDescription = string.Format("Print AutoPurchase PO {0}", pO.VendorPO);
                            }
                            else
                            {
                                apr.EMailAddress = EmbelishEMailAddress(AV, orderMethodText, pO);
                                apr.ThePrintCode = PrintCode.eMailNotification;
                                apr.AgentDescription = string.Format("AutoPurchase to Specified Destination for PO {0}", pO.VendorPO);
                            }
                        }
                        else if (!string.IsNullOrEmpty(OverrideDestination))
                        {
                            apr.EMailAddress = EmbelishEMailAddress(AV, OverrideDestination, pO);
                            apr.ThePrintCode = PrintCode.eMailNotification;
                            apr.AgentDescription = string.Format("AutoPurchase to Schedule Destination for PO {0}", pO.VendorPO);
                        }
                        else if (AV.OrderMethod == OrderMethodType.Edi)
                        {
                            // An EDI vendor without an EDI phone prints; the value "None" in any
                            // case queues nothing for this entry; any other value is used as the
                            // address.
                            if (String.IsNullOrEmpty(AV.EdiPhone))
                            {
                                apr.ThePrintCode = PrintCode.Printer;
                            }
                            else
                            {
                                if (0 == String.Compare(AV.EdiPhone, "None", StringComparison.OrdinalIgnoreCase))
                                {
                                    continue;
                                }
                                apr.EMailAddress = EmbelishEMailAddress(AV, AV.EdiPhone, pO);
                                apr.ThePrintCode = PrintCode.eMailNotification;
                            }
                            apr.AgentDescription = string.Format("EDI AutoPurchase PO {0}", pO.VendorPO);
                        }
                        else if (AV.OrderMethod == OrderMethodType.Email)
                        {
                            // E-mail vendors use their own address, still passing through the PO,
                            // vendor and site fallbacks.
                            apr.EMailAddress = EmbelishEMailAddress(AV, AV.EMailAddress, pO);
                            apr.ThePrintCode = PrintCode.eMailNotification;
                            apr.AgentDescription = string.Format("Send AutoPurchase PO {0}", pO.VendorPO);
                        }
                        else if (AV.OrderMethod == OrderMethodType.Printer)
                        {
                            if (System.IO.Path.GetExtension(rptName).ToUpperInvariant() == ".RPT" && !String.IsNullOrEmpty(AV.POPrinterName))
                            {
                                apr.Printer = AV.POPrinterName;
                            }
                            apr.ThePrintCode = PrintCode.Printer;
                            apr.AgentDescription = string.Format("Print AutoPurchase PO {0}", pO.VendorPO);
                        }

                        // Entries with an empty report name, such as the empty piece after a
                        // trailing '+' in the vendor override, are dropped, and nothing is queued
                        // for a PO in Release status.
                        if (!string.IsNullOrEmpty(apr.RptName))
                        {
                            // release PO must be in in-process status before it can be print or communicate to outside for PO
                            if (pO.POStatusNo != (byte)POStatuses.Release)
                            {
                                PrintList.Add(apr);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Build the print and delivery requests for a PO.
        /// </summary>
        public static CmCrystalList AddPOPrintRequest(PO pO)
        {
            // Builds a fresh request list for one PO with no override destination, and marks the
            // Autopo processing code when an export request was queued.
            int notused;
            CmCrystalList cmCrystalList = new CmCrystalList();
            AddPOPrintRequest(null, pO, cmCrystalList, string.Empty, out notused);
            if (notused > 0)
            {
                var activityInitiator = "AutoSend.Send";
                MarkProcessingNeededFunctions.MarkProcessingNeeded(ProcessingCodes.Autopo, 0, 0, 0, activityInitiator);
            }
            return cmCrystalList;
        }
        #endregion
        private void PostProcessLastPO()
        {
            // Called right after GeneratePurchaseOrder succeeds, so the last recorded number is
            // the PO just created; does nothing when no number is recorded.
            if (NewPONumberList.Count > 0)
            {
                this.PostProcessPO(NewPONumberList[NewPONumberList.Count - 1]);
            }
        }

        private void PostProcessPO(int PONumber)
        {
            // Uses the transaction context for the PO database key. When a transaction is open and
            // the post-processor cannot run inside it, the open transaction is committed first and
            // a new one is begun afterwards.
            TransactionContext transactionContext = TransactionContext.GetTransactionContext(WORMapperBusinessBase<PO>.DatabaseKey);
            var bInTrans = transactionContext.TransactionInProgress;
            // Some things still MAY need to be in the same transaction context, and some other things
            // should not be.  This is a safety valve that helps me determine when postprocess PO action can occur
            // within the same atomic transaction as the caller (typically Purchaser) and when they cannot.
            if (bInTrans == false || PO.PostPOProcessor.IsTransactionable)
            {
                PO.PostPOProcessor.ProcessPO(PONumber);
            }
            else
            {
                // Call it non-atomically in a context with transid's that are unique
                if (bInTrans)
                {
                    // Committing here ends the caller's transaction early. The BeginTrans below
                    // leaves the caller with an open transaction again, but work done before this
                    // point can no longer be rolled back.
                    transactionContext.Commit();
                }
                PO.PostPOProcessor.ProcessPO(PONumber);
                if (bInTrans)
                {
                    transactionContext.BeginTrans();
                }
            }
        }
    }
}
