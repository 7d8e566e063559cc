/*
 * Holds the criteria for one receiving session: purchase order, vendor, crib, scanned code, serial
 * IDs, confirm number and scan type. It also owns a list of ReceiveOneItem rows, one per order
 * line being worked. Static methods build SQL WHERE strings from the current user's permissions,
 * the application role and the crib security setting; these pick the open order lines to load for
 * receiving or for inspection. Scans raise each row's received quantity according to ScanType.
 * Changing ReceiveMode notifies every row. Update validates the selector and its rows, then
 * receives or sends to inspection each row that has work, and counts the rows that saved.
 */
using System;
using System.Data.Common;
using System.Resources;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Csla;
using Csla.Serialization;
using Csla.Server;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.RuleEngine;
using Csla.WORMapper.Validation;
using ValviVik.PrireZa.BOL.Properties;
using WxUserManager = ValviVik.PrireZa.BOL.WxUser.SecurityManager;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using System.Linq;

namespace ValviVik.PrireZa.BOL.Managers.Receiving
{
	[Serializable]
	public class ReceiveSelector : TransactionableObject<ReceiveSelector>, IBatchId
    {
        /// <summary>
        /// Values for ScanType. IncrementReceiveQty treats any value other than CASE and ALL like
        /// ITEM, adding one unit per scan.
        /// </summary>
        public const int SCANTYPE_ITEM = 0;
        public const int SCANTYPE_CASE = 1;
        public const int SCANTYPE_ALL  = 2; //receive all remained quantity for the purchase order

        /// <summary>
        /// Update acts only in Receive, ToInspection and Inspect; rows processed in the other modes
        /// get no call in its switch.
        /// </summary>
        public enum Mode
		{
			Receive,
			ToInspection,
			Fail,
			Scrap,
			Inspect,
			UnToInspection,
		}

        #region Business Properties/Methods

        #region Field
        private string _poNumber = string.Empty;
        private string _vendorNumber = string.Empty;
        /// <summary>
        /// Nullable, so that no crib selected stays distinct from crib 0.
        /// </summary>
        private int? _crib;
        private string _upcOrBarCode = string.Empty;
        private string _firstSerialId = string.Empty;
        private string _serialNumber = string.Empty;
        private DateTime? _expirationDate;
        private string _confirmNumber = string.Empty;
        private int _scanType;
        /// <summary>
        /// Exposed as BatchId through IBatchId. Update and Reset set it back to null.
        /// </summary>
        private int? _transferBatchId;
        private bool _allCribs;
        private bool _cribsForSite;
        private Mode _mode = Mode.Receive;
        /// <summary>
        /// Recomputed by each Update, counting only the rows that report IsSaved afterwards. It has
        /// no setter.
        /// </summary>
        private int _processCount;
        /// <summary>
        /// Created lazily by ReceiveList. Its Manager is always pointed back at this selector.
        /// </summary>
        private ReceiveOneItemList _list;
        #endregion

        private ReceiveSelector()
        { }

        /// <summary>
        /// After deserialization the row list is re-linked to this selector as its parent, so rows
        /// can still reach their owner.
        /// </summary>
        protected override void OnDeserialized(StreamingContext context)
        {
            base.OnDeserialized(context);
            if (_list != null)
            {
                _list.SetParent(this);
            }
        }

        /// <summary>
        /// The selector is valid only when its own rules and every row in ReceiveList pass. Reading
        /// ReceiveList here creates an empty list if none exists yet.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return base.IsValid && ReceiveList.IsValid;
            }
        }
		
		protected override void DataPortal_Create()
		{
			base.DataPortal_Create();
			// FirstSerialID is filled when the object is created. If key generation is switched
			// off, it becomes an empty string.
			FirstSerialID = GetNextSerialID(false);
		}

        /// <summary>
        /// A new SerialID can be generated between this is called and is used to set FirstSerialID.
        /// To work around this, don't use this until just before Item is scanned and a new SerialID needs to be assigned.
        /// </summary>
        /// <param name="bLocalOnly"></param>
        /// <returns></returns>
        private string GetNextSerialID(bool bLocalOnly)
        {
            string keyGen = ""; 
            // The DisableKeyGen_ITEMSERIAL option defaults to false, so a key is drawn unless the
            // option is set.
            if (!GlobalSettingsCache.Get("Options",
                "DisableKeyGen_ITEMSERIAL", false))
            {
                SerialIDGenerator keyHelper = new SerialIDGenerator();
                keyGen = keyHelper.GetNextKey<ItemSerial>();
            }
            return keyGen;
        }

        public static ReceiveSelector Create()
        {
            return DataPortal.Create<ReceiveSelector>();
        }

        public string PONumber
        {
            get
            {
                // Every property follows one pattern. The read and write checks are made with the
                // throw flag set, and PropertyHasChanged runs only when the value really differs,
                // so assigning an equal value does not mark the object dirty.
                CanReadProperty("PONumber", true);
                return _poNumber;
            }
            set
            {
                CanWriteProperty("PONumber", true);
                if (!string.Equals(_poNumber, value))
                {
                    _poNumber = value;
                    PropertyHasChanged("PONumber");
                }
            }
        }
        public string VendorNumber
        {
            get
            {
                CanReadProperty("VendorNumber", true);
                return _vendorNumber;
            }
            set
            {
                CanWriteProperty("VendorNumber", true);
                if (!string.Equals(_vendorNumber, value))
                {
                    _vendorNumber = value;
                    PropertyHasChanged("VendorNumber");
                }
            }
        }
        public int? Crib
        {
            get
            {
                CanReadProperty("Crib", true);
                return _crib;
            }
            set
            {
                CanWriteProperty("Crib", true);
                if (!_crib.Equals(value))
                {
                    _crib = value;
                    PropertyHasChanged("Crib");
                }
            }
        }
        public string UPCorBarCode
        {
            get
            {
                CanReadProperty("UPCorBarCode", true);
                return _upcOrBarCode;
            }
            set
            {
                CanWriteProperty("UPCorBarCode", true);
                if (!string.Equals(_upcOrBarCode, value))
                {
                    _upcOrBarCode = value;
                    PropertyHasChanged("UPCorBarCode");
                }
            }
        }
        public string FirstSerialID
        {
            get
            {
                CanReadProperty("FirstSerialID", true);
                return _firstSerialId;
            }
            set
            {
                CanWriteProperty("FirstSerialID", true);
                if (!string.Equals(_firstSerialId, value))
                {
                    _firstSerialId = value;
                    PropertyHasChanged("FirstSerialID");
                }
            }
        }
        public string SerialNumber
        {
            get
            {
                CanReadProperty("SerialNumber", true);
                return _serialNumber;
            }
            set
            {
                CanWriteProperty("SerialNumber", true);
                if (!string.Equals(_serialNumber, value))
                {
                    _serialNumber = value;
                    PropertyHasChanged("SerialNumber");
                }
            }
        }
        public DateTime? ExpirationDate
        {
            get
            {
                CanReadProperty("ExpirationDate", true);
                return _expirationDate;
            }
            set
            {
                CanWriteProperty("ExpirationDate", true);
                if (!_expirationDate.Equals(value))
                {
                    _expirationDate = value;
                    PropertyHasChanged("ExpirationDate");
                }
            }
        }
        public string ConfirmNumber
        {
            get
            {
                CanReadProperty("ConfirmNumber", true);
                return _confirmNumber;
            }
            set
            {
                CanWriteProperty("ConfirmNumber", true);
                if (!string.Equals(_confirmNumber, value))
                {
                    _confirmNumber = value;
                    PropertyHasChanged("ConfirmNumber");
                }
            }
        }

        /// <summary>
        /// A value from ReceiveSelector.SCANTYPE_*
        /// </summary>
        public int ScanType
        {
            get
            {
                CanReadProperty("ScanType", true);
                return _scanType;
            }
            set
            {
                CanWriteProperty("ScanType", true);
                if (!_scanType.Equals(value))
                {
                    _scanType = value;
                    PropertyHasChanged("ScanType");
                }
            }
        }
        /// <summary>
        /// Object.Equals compares the nullable values, so null and null count as equal and no
        /// change is raised.
        /// </summary>
        public int? BatchId
        {
            get
            {
                CanReadProperty("BatchId", true);
                return _transferBatchId;
            }
            set
            {
                CanWriteProperty("BatchId", true);
                if (!Object.Equals(_transferBatchId, value))
                {
                    _transferBatchId = value;
                    PropertyHasChanged("BatchId");
                }
            }
        }

        public bool AllCribs
        {
            get
            {
                CanReadProperty("AllCribs", true);
                return _allCribs;
            }
            set
            {
                CanWriteProperty("AllCribs", true);
                if (!_allCribs.Equals(value))
                {
                    _allCribs = value;
                    PropertyHasChanged("AllCribs");
                }
            }
        }

        public bool CribsForSite
        {
            get
            {
                CanReadProperty("CribsForSite", true);
                return _cribsForSite;
            }
            set
            {
                CanWriteProperty("CribsForSite", true);
                if (!_cribsForSite.Equals(value))
                {
                    _cribsForSite = value;
                    PropertyHasChanged("CribsForSite");
                }
            }
        }

        private static string QuoteLiteral(object value)
        {
            // Doubles single quotes so the value can sit inside a SQL string literal, for example
            // A'B becomes A''B. A null value becomes an empty string.
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Permission picks the PO detail types. With Receive Inventory only, the filter takes
        /// types NULL or 0. With Return Items from Rework only, it takes type 1. With both, it
        /// takes NULL, 0 or 1. With neither, the type filter stays empty and a WxException is
        /// thrown. In every case the line's PO must have status 0 or 2.
        /// </summary>
        public static string GetDefaultReceiveFilter()
        {
            string query;
            string poTypeFilter = string.Empty;

            if (WxUserManager.Global.CurrentUserHasAccessTo("Purchasing:Receive Inventory"))
            {
                poTypeFilter =
            "(" + "PONumber IN " +
                "(SELECT " +
                    "PONUMBER " +
                    "FROM " +
                    "PO " +
                    "WHERE " +
                    "POSTATUSNO = 0 OR POSTATUSNO = 2" +
                ")" +
            ") AND " +
            "(" + "PODetail.Type IS NULL OR PODetail.Type = 0" + ")";
            }
            if (WxUserManager.Global.CurrentUserHasAccessTo("Transaction:Return Items from Rework"))
            {
                if (WxUserManager.Global.CurrentUserHasAccessTo("Purchasing:Receive Inventory"))
                {
                    // This branch overwrites the receive-only filter set above and widens it to
                    // include rework lines of type 1.
                    poTypeFilter =
            "(" + "PONumber IN " +
                "(SELECT " +
                    "PONUMBER " +
                    "FROM " +
                    "PO " +
                    "WHERE " +
                    "POSTATUSNO = 0 OR POSTATUSNO = 2" +
                ")" +
            ") AND " +
            "(" + "PODetail.Type IS NULL OR PODetail.Type = 0 OR PODetail.Type = 1" + ")";
                }
                else
                {
                    poTypeFilter =
            "(" + "PONumber IN " +
                "(SELECT " +
                    "PONUMBER " +
                    "FROM " +
                    "PO " +
                    "WHERE " +
                    "POSTATUSNO = 0 OR POSTATUSNO = 2" +
                ")" +
            ") AND " +
            "PODetail.Type = 1";
                }
            }

            if (poTypeFilter == string.Empty)
            {
                throw new WxException(string.Format(Resources.IDS_EMPLOYEESDOESNOTHAVEPERMISSIONFORTHISFUNCTION,
                                                    EMPLOYEE.GetCurrentUserId()));
            }
            
            // Only lines neither received nor sent to inspection qualify. In the CMSupply role the
            // lines are further limited to those whose VendorNumber equals the current user ID,
            // which is quoted as a SQL literal.
            if (ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.CMSupply)
            {
                query = String.Format
                    (
                    "({0}) AND Received IS NULL AND ToInspectionDate IS NULL AND PODetail.VendorNumber = '{1}'",
                    poTypeFilter,
                    QuoteLiteral(EMPLOYEE.GetCurrentUserId()));
            }
            else
            {
                query = String.Format("({0}) AND Received IS NULL AND ToInspectionDate IS NULL", poTypeFilter);
            }

            if (GlobalSettingsCache.CribSecurity)
            {
                // When crib security is on, crib access for the Receive Inventory function is
                // appended to the filter against the CRIB column.
                WxUserManager.Global.AppendCribAccessFilterEx(ref query, "CRIB", "Purchasing:Receive Inventory");
            }
            return query;
        }

        /// <summary>
        /// The filter is for find PODETAILS that have been to inspection
        /// </summary>
        /// <returns></returns>
        public static string GetDefaultInspectFilter()
		{
			string query;
	        string poTypeFilter = string.Empty;

            // Same shape as the receive filter, but the non-rework branch needs Inspect Purchased
            // Items. The rework branch still tests Receive Inventory to decide whether types 0 and
            // 1 are included or only type 1.
            if (WxUserManager.Global.CurrentUserHasAccessTo("Purchasing:Inspect Purchased Items"))
            {
                poTypeFilter =
            "(" + "PONumber IN " +
                "(SELECT " +
                    "PONUMBER " +
                    "FROM " +
                    "PO " +
                    "WHERE " +
                    "POSTATUSNO = 0 OR POSTATUSNO = 2" +
                ")" +
            ") AND " +
            "(" + "PODetail.Type IS NULL OR PODetail.Type = 0" + ")";
            }
            if (WxUserManager.Global.CurrentUserHasAccessTo("Transaction:Return Items from Rework"))
            {
                if (WxUserManager.Global.CurrentUserHasAccessTo("Purchasing:Receive Inventory"))
                {
                    poTypeFilter =
            "(" + "PONumber IN " +
                "(SELECT " +
                    "PONUMBER " +
                    "FROM " +
                    "PO " +
                    "WHERE " +
                    "POSTATUSNO = 0 OR POSTATUSNO = 2" +
                ")" +
            ") AND " +
            "(" + "PODetail.Type IS NULL OR PODetail.Type = 0 OR PODetail.Type = 1" + ")";
                }
                else
                {
                    poTypeFilter =
            "(" + "PONumber IN " +
                "(SELECT " +
                    "PONUMBER " +
                    "FROM " +
                    "PO " +
                    "WHERE " +
                    "POSTATUSNO = 0 OR POSTATUSNO = 2" +
                ")" +
            ") AND " +
            "PODetail.Type = 1";
                }
            }

	        if (ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.CMSupply)
	        {
				query = String.Format
				(
					"({0}) AND Received IS NULL AND ToInspectionDate IS NOT NULL AND PODetail.VendorNumber = '{1}'",
					poTypeFilter,
					QuoteLiteral(EMPLOYEE.GetCurrentUserId()));	
			}
			else
			{
				// Selects lines that are already at inspection, meaning ToInspectionDate is set,
				// but not yet received.
				query = String.Format("({0}) AND Received IS NULL AND ToInspectionDate IS NOT NULL", poTypeFilter);
			}

			if (GlobalSettingsCache.CribSecurity)
			{
				WxUserManager.Global.AppendCribAccessFilterEx(ref query, "CRIB", "Purchasing:Inspect Purchased Items");
			}
			return query;
		}

        public string GetReceiveFilter()
		{
			string query = GetDefaultReceiveFilter();
			// The current area filter is added only when neither AllCribs nor CribsForSite is set.
			// Setting either flag widens the search beyond the current area.
			if (!AllCribs && !CribsForSite)
			{
			    ValviVik.PrireZa.Data.Crib.AppendCurrentAreaFilter(ref query);
			}
            return query;
		}

        public string GetInspectFilter()
		{
			string query = GetDefaultInspectFilter();
			if (!AllCribs && !CribsForSite)
			{
			    ValviVik.PrireZa.Data.Crib.AppendCurrentAreaFilter(ref query);
			}
            return query;
		}

        /// <summary>
        /// The current processing mode, default -- receive
        /// </summary>
		public Mode ReceiveMode
        {
            get
            {
                CanReadProperty("ReceiveMode", true);
                return _mode;
            }
            set
            {
                CanWriteProperty("ReceiveMode", true);
                if (!_mode.Equals(value))
                {
                    _mode = value;
                    // The rows are told of the new mode only after the change is recorded, and
                    // only when the mode actually differs.
                    PropertyHasChanged("ReceiveMode");
                    OnModeChanged();
                }
            }
        }

        public int ProcessedCount
        {
            get
            {
                CanReadProperty("ProcessedCount", true);
                return _processCount;
            }
        }

        public void Add(ReceiveOneItem bin)
        {
            // The selector is marked dirty so that it counts as changed and gets saved even though
            // only its row list grew.
            MarkDirty();
            ReceiveList.Add(bin);
        }

        public ReceiveOneItemList ReceiveList
        {
            get
            {
                if (_list == null)
                {
                    _list = ReceiveOneItemList.Create();
                    _list.Manager = this;
                }
                return _list;
            }
            set
            {
                // Whatever list is assigned takes this selector as its Manager, the same as a
                // lazily created one.
                _list = value;
                _list.Manager = this;
            }
        }

        public void Reset()
        {
            // Removes all rows and forgets the batch ID. The other criteria are kept.
            ReceiveList.Clear();
            BatchId = null;
        }

        public override void Update(TransactionContext transaction)
        {
            // The ReceivingPO local context flag is set to true while the rows are processed and
            // scoped by the using block.
            using (new AutoLocalContext<bool>(true, "ReceivingPO"))
            {
                // Validation runs first, so an invalid selector or row throws before anything is
                // written.
                if (!IsValid)
                {
                    throw new ValidationExceptionEx(this);
                }
                BatchId = null;
                _processCount = 0;
                foreach (ReceiveOneItem pr in ReceiveList)
                {
                    // A row is processed if it is unreceived with a positive quantity, or if it is
                    // marked complete. For example, a received row with RecdQuantity 5 is skipped
                    // unless it is marked complete.
                    if ((!pr.Received.HasValue && pr.RecdQuantity > 0) || pr.MarkedComplete)
                    {
                        // The session's confirm number replaces the row's own only when one was
                        // entered. An empty value leaves each row's number as it is.
                        if (!string.IsNullOrEmpty(ConfirmNumber))
                        {
                            pr.ConfirmNumber = ConfirmNumber;
                        }

                        switch (ReceiveMode)
						{
							case Mode.Receive:
                        		pr.Receive(transaction);
								break;
							case ReceiveSelector.Mode.ToInspection:
							case ReceiveSelector.Mode.Inspect:
								pr.ToInspectOneItem(transaction);
								break;
						}
                        // A row counts toward ProcessedCount only if it reports IsSaved after its
                        // call.
                        if (pr.IsSaved())
                        {
                            _processCount++;
                        }
                    }
                }
            }
        }
        
        public void IncrementReceiveQty(ReceiveOneItem ro)
        {
            // For example, with CaseSize 12 and RecdQuantity 0, a CASE scan gives 12 and a second
            // CASE scan gives 24. An ALL scan sets RecdQuantity to the full line Quantity. Any
            // other scan adds 1.
            switch (ScanType)
            {
                case SCANTYPE_CASE:
                    ro.RecdQuantity += ro.CaseSize;
                    break;
                case SCANTYPE_ALL:
                    ro.RecdQuantity = ro.Quantity;
                    break;
                default:
                    ro.RecdQuantity += 1;
                    break;
            }
        }

		private void OnModeChanged()
		{
			foreach (ReceiveOneItem ro in ReceiveList)
			{
				ro.OnModeChanged();
			}
		}

        /// <summary>
        /// This is called by ReceiveOneItem after PODETAIL is Invalidated
        /// Since the item number is known here, call PODETAIL to invalidate that cache also.
        /// </summary>
        /// <param name="receiveOneItem"></param>
		/// <param name="itemNumber"></param>
        internal void InvalidateItem(ReceiveOneItem receiveOneItem, string itemNumber)
        {
			//remove PO item from cache 
            int indexReceived = ReceiveList.IndexOf(receiveOneItem);

			// If the row is not in the list, nothing happens. Otherwise only rows after it that
			// share the same item have their PODETAIL invalidated; earlier rows are not touched.
			if (indexReceived >= 0)
			{
                //remove all the purchase details for this item
                for (int i = indexReceived + 1; i < ReceiveList.Count; i++)
				{
					if (itemNumber.Equals(ReceiveList[i].Item))
					{
						PODETAIL pd = ReceiveList[i].GetPODetail();
						if (pd != null)
						{
							pd.InvalidateItem();
						}
					}
				}				
			}
        }
        #endregion

        /// <summary>
        /// KeyGeneratorHelper subclass used by GetNextSerialID. It overrides AutoSaveKey to return
        /// false.
        /// </summary>
        private class SerialIDGenerator : KeyGeneratorHelper
        {
            public override bool AutoSaveKey
            {
                get { return false; }
            }
        }
    }
}
