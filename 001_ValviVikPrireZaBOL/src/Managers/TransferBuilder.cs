using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using Csla;
using ValviVik.PrireZa.Data;
using Csla.Core;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using Csla.Validation;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.Data.NameValueLists;
using DW = ValviVik.PrireZa.Data.DW;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// Business logic for performing inventory transfers
    /// </summary>
    [Serializable]
    public class TransferBuilder : TransactionableObject<TransferBuilder>
    {
        #region Constructors

        protected TransferBuilder()
        {
            // Turns off the IEditableObject handling for this object.
            this.DisableIEditableObject = true;
        }

        public static TransferBuilder Create()
        {
            TransferBuilder transfer = DataPortal.Create<TransferBuilder>();
            // New builders start with the manual transfer comment and a quantity of 1, the lowest
            // quantity the rules allow.
            transfer.TransferComment = Resources.IDS_MANUALTRANSFER;
            transfer.Quantity = 1;

            // Rules run once here so a new builder reports its missing fields straight away.
            transfer.ValidationRules.CheckRules();

            return transfer;
        }

        #endregion

        #region Fields

        public const int LOCAL_TRANSFER = 0;
        public const int INTERSITE_TRANSFER = 1;
        public const int LOCAL_SITE = 0;
        public const int OTHER_SITE = 1;

        // Property Updates state

        private bool m_FastTransfers = LocalSettingsCache.Get<bool>("Options\\Performance", "FastTransfers", false);
        private bool m_bInterCribTransfers = SecurityManager.Global.CurrentUserHasAccessTo("Transfers:Inter-Crib Transfers");  

        private Crib _activeCrib;

        /// <summary>
        /// The crib used to limit listings when inter-crib transfers are not permitted
        /// </summary>
        public Crib ActiveCrib
        {
            get
            {
                // The current crib is read only once, when first needed. A value set through the
                // setter replaces it.
                if (_activeCrib == null)
                    _activeCrib = Crib.CurrentCrib;
                return _activeCrib;
            }
            set { _activeCrib = value; }
        }

        #endregion

        #region Inter-Site Transfer Support

        /// <summary>
        /// The Id of the site to which the inventory is being transferred
        /// </summary>
        private int? _toSiteNo;

        public int? ToSiteNo
        {
            get
            {
                CanReadProperty(true);
                return _toSiteNo;
            }
            set
            {
                CanWriteProperty(true);
                if (!_toSiteNo.Equals(value))
                {
                    _toSiteNo = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// The Id of the site from which the inventory is being transferred
        /// </summary>
        private int? _fromSiteNo;

        public int? FromSiteNo
        {
            get
            {
                CanReadProperty(true);
                return _fromSiteNo;
            }
            set
            {
                CanWriteProperty(true);
                if (!_fromSiteNo.Equals(value))
                {
                    _fromSiteNo = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Optionally limits the transfer source listings to a single site
        /// </summary>
        private int? _FilterFromSiteNo;

        public int? FilterFromSiteNo
        {
            get
            {
                CanReadProperty("FilterFromSiteNo", true);
                return _FilterFromSiteNo;
            }
            set
            {
                CanWriteProperty("FilterFromSiteNo", true);
                if (!_FilterFromSiteNo.Equals(value))
                {
                    _FilterFromSiteNo = value;
                    PropertyHasChanged("FilterFromSiteNo");
                    OnFilterChanged();
                }
            }
        }

        public int? GetFromSiteNo()
        {
            // In an intersite transfer, a local source means the current site. An other-site
            // source means the chosen FromSiteNo. A local transfer has no site and returns null.
            if (this.TransferType == INTERSITE_TRANSFER)
            {
                if (this.SourceType == LOCAL_SITE)
                    return SiteProfile.GetCurrentSiteNo();
                else
                    return this.FromSiteNo;
            }

            return null;
        }

        public int? GetToSiteNo()
        {
            if (this.TransferType == INTERSITE_TRANSFER)
            {
                if (this.DestType == LOCAL_SITE)
                    return SiteProfile.GetCurrentSiteNo();
                else
                    return this.ToSiteNo;
            }

            return null;
        }

        /// <summary>
        /// The SiteTransferBatchId used for grouping SiteTransfer GUIDs
        /// </summary>
        public int? SiteTransferBatchID
        {
            get { return GetProperty(SiteTransferBatchIDProperty); }
            set { SetProperty(SiteTransferBatchIDProperty, value); }
        }

        #endregion

        #region Multiple Item Transfer Augmentation

        /// <summary>
        /// Metadata property for operating a user interface in multiple item transfer mode
        /// </summary>
        public bool MultipleItemTransfer
        {
            get { return GetProperty(MultipleItemTransferProperty); }
            set { SetProperty(MultipleItemTransferProperty, value); }
        }

        /// <summary>
        /// The active transfer group to which new transfers will be added
        /// </summary>
        public int TransferGroupNo
        {
            get { return GetProperty(TransferGroupNoProperty); }
            set
            {
                int nOldValue = ReadProperty(TransferGroupNoProperty);
                if (value != nOldValue)
                {
                    SetProperty(TransferGroupNoProperty, value);
                    OnTransferGroupChanged();
                }
            }
        }

        /// <summary>
        /// List of transfers identified by the active TransferGroupNo
        /// </summary>
        private int _transfersListGroupNo = 0;
        private WORMapperBusinessListBase<Transfers> _transfersList;

        [Browsable(false)]
        public WORMapperBusinessListBase<Transfers> TransfersList
        {
            get
            {
                // The list reloads whenever the active group number differs from the one it was
                // loaded for.
                if (_transfersList == null || _transfersListGroupNo != this.TransferGroupNo)
                {
                    SQLFilterBuilder filter = new SQLFilterBuilder();
                    filter.AppendFormat("TRANSFERBATCHID={0}", this.TransferGroupNo);

                    _transfersList = Transfers.GetList(
                        filter.GetFilterString(), string.Empty, filter.Parameters);

                    _transfersListGroupNo = this.TransferGroupNo;
                }

                return _transfersList;
            }
        }
        public void RemoveTransfer(Transfers t)
        {
            this.TransfersList.Remove(t);
            // Save returns the saved list, so the cached list is replaced by it.
            _transfersList = this.TransfersList.Save();

            // Listeners are told the group changed, so views of its contents refresh.
            OnTransferGroupChanged();
        }
        /// <summary>
        /// The list of transfer group names, where the NameValue pair is defined as
        /// NameValuePair(TransferCounter, TransferName)
        /// </summary>
        [NonSerialized]
        private TransferGroupList _transferGroupList;
        public TransferGroupList GetTransferGroupList()
        {
            if (_transferGroupList == null)
            {
                _transferGroupList = TransferGroupList.GetList();
            }
            return _transferGroupList;
        }

        public TransferGroupList GetTransferGroupList(bool bReset)
        {
            // Passing true forces the group names to be queried again.
            if (bReset)
                _transferGroupList = null;

            return GetTransferGroupList();
        }

        #endregion

        #region Source Bin List

        public void ResetSourceBinList()
        {
            _sourceBinList = null;
            _sourceWHBinList = null;
        }

        /// <summary>
        /// Return the filter for populating the source transfer bins
        /// </summary>
        private SQLFilterBuilder SavedSourceBinListFilter
        {
            get { return _sourceBinListFilter; }
            set { _sourceBinListFilter = value; }
        }

        /// <summary>
        /// List of stations associated with the currently specified source inventory item
        /// </summary>
        private IList<STATION> _sourceBinList;
        private SQLFilterBuilder _sourceBinListFilter;
        [NonSerialized]
        private IList<DW.STATION> _sourceWHBinList;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IList<STATION> SourceBinList
        {
            get
            {
                // Only requery when the string filter changes
                if (_sourceBinList == null || !Equals(SavedSourceBinListFilter, SourceBinListFilter))
                {
                    SavedSourceBinListFilter = SourceBinListFilter;
                    _sourceBinList = (IList<STATION>)ObjectListFactory.GetLookupList(typeof(STATION), SavedSourceBinListFilter);
                }

                return _sourceBinList;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IList<DW.STATION> SourceWHBinList
        {
            get
            {
                // Only requery when the string filter changes
                if (_sourceWHBinList == null || !Equals(SavedSourceBinListFilter, SourceBinListFilter))
                {
                    SavedSourceBinListFilter = SourceBinListFilter;
                    _sourceWHBinList = (IList<DW.STATION>)ObjectListFactory.GetLookupList(typeof(DW.STATION), SavedSourceBinListFilter);
                }

                return _sourceWHBinList;
            }
        }

        public Type GetSourceBinListType()
        {
            if (TransferType != INTERSITE_TRANSFER || SourceType == LOCAL_SITE)
                return typeof(STATION);
            else
                return typeof(DW.STATION);
        }

        /// <summary>
        /// True when the source bin filter differs from the one last used to populate the list
        /// </summary>
        private bool CheckFilterChanged()
        {
            return !Equals(SourceBinListFilter, SavedSourceBinListFilter);
        }

        #endregion

        #region SourceCribBin List

        private int? _CINo;
        public int? CINo
        {
            get { return _CINo; }
            set
            {
                if (_CINo != value)
                {
                    _CINo = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Return the filter for populating the source cribs
        /// </summary>
        public SQLFilterBuilder SourceCribListFilter
        {
            get
            {
                SQLFilterBuilder filter = new SQLFilterBuilder();

                // With empty bins allowed, cribs whose summed quantity is 0 are also listed.
                if (!this.IncludeEmptyBins)
                    filter.Append("SumBinQuantity > 0");
                else
                    filter.Append("SumBinQuantity >= 0");
                    
                // Active transfer type changes the logic
                if (this.m_nTransferType == INTERSITE_TRANSFER)
                {
                    // Only include source entities matching the item number
                    if (!string.IsNullOrEmpty(FilterByItemNumber))
                        filter.AppendFormat("AND INVENTRY.CINO = {0}", CINo);
                    else
                        filter.Append(" AND INVENTRY.CINO <> 0");

                    // Source and/or destination is another site
                    if (this.SourceType != LOCAL_SITE)
                    {
                        // Just one source site (optional)
                        if (FilterFromSiteNo != null)
                            filter.AppendFormat(" AND VCRIBITEMSUMMARY.SITENO = {0}", FilterFromSiteNo.Value);

                        // Exclude the current site
                        filter.AppendFormat(" AND VCRIBITEMSUMMARY.SITENO <> {0}", SiteProfile.GetCurrentSiteNo());
                    }

                    // Limit the list to sites flagged for interside transfers
                    filter.AppendFormat(" AND ENABLESITETRANSFERS = {0}", (byte)Crib.YesNo.Yes);
                }

                // Not an intersite transfer
                else
                {
                    // Only include source CribBins matching the item number
                    if (!string.IsNullOrEmpty(FilterByItemNumber))
                        filter.AppendFormat(" AND Item = {0}", ItemNumber);
                        
                    // Not an intersite transfer
                    if (!m_bInterCribTransfers)
                    {
                        // Without inter-crib rights, listings are limited to the active crib's
                        // area.
                        filter.Append(" AND ");
                        filter.Append(ActiveCrib.GetAreaFilter());
                    }
                }

                if (!string.IsNullOrEmpty(SerialId) && ItemSerialObject != null)
                {
                    // The serial ID's crib is OR'ed around the whole filter, so that crib stays
                    // listed whatever the quantity and area conditions exclude.
                    filter.Insert(0, "((");
                    filter.AppendFormat(") OR CRIB={0})", ItemSerialObject.GetCrib());
                }
                return filter;
            }
        }

        public SQLFilterBuilder SourceBinListFilter
        {
            get
            {
                SQLFilterBuilder filter = new SQLFilterBuilder();

                // Only show bins with a CribBin count if no serial ID is specified
                if (!m_FastTransfers && string.IsNullOrEmpty(this.SerialId) &&
                    m_nTransferType == LOCAL_TRANSFER)
                {
                    // Before a serial ID is chosen, a local transfer lists only bins whose item
                    // exists in at least one other bin. A bin whose item exists nowhere else has
                    // no destination to move to.
                    if (m_bInterCribTransfers)
                        filter.Append("EXISTS (SELECT * FROM STATION STATION_1 WHERE STATION.Item = STATION_1.Item " +
                             " AND STATION.CribBin <> STATION_1.CribBin) AND ");
                    else
                    {
                        // Without inter-crib rights, that other bin must also lie in the active
                        // crib's area.
                        filter.Append(string.Format("EXISTS (SELECT * FROM STATION STATION_1 WHERE STATION.Item = STATION_1.Item " +
                        "AND STATION.CribBin <> STATION_1.CribBin  AND {0}) AND ", ActiveCrib.GetAreaFilter("STATION_1.Crib")));
                    }
                }

                // Don't include 'Other' bins unless EnableOtherBins or requested with inter-site transfers
                if (!this.IncludeEmptyBins)
                    filter.Append(string.Format("STATION.BinQuantity > 0 AND (STATION.BinType Is NULL OR STATION.BinType <> {0}) ",
                        (byte)Crib.BinType.Other));
                else
                    filter.Append(string.Format("(STATION.BinType Is NULL OR STATION.BinType <> {0}) ",
                        (byte)Crib.BinType.Other));

                // Active transfer type changes the logic
                if (this.m_nTransferType == INTERSITE_TRANSFER)
                {
                    // Only include source entities matching the item number
                    if (!string.IsNullOrEmpty(FilterByItemNumber))
                        filter.AppendFormat("AND INVENTRY.CINO = {0}", CINo);
                    else
                        filter.Append(" AND INVENTRY.CINO <> 0");

                    // Source and/or destination is another site
                    if (this.SourceType != LOCAL_SITE)
                    {
                        // Just one source site (optional)
                        if (FilterFromSiteNo != null)
                            filter.AppendFormat(" AND STATION.SITENO = {0}", FilterFromSiteNo.Value);

                        // Exclude the current site
                        filter.AppendFormat(" AND STATION.SITENO <> {0}", SiteProfile.GetCurrentSiteNo());
                    }

                    // Only cribs flagged as part of a site transfer
                    if (this.m_nTransferType == INTERSITE_TRANSFER)
                    {
                        if (filter.Length > 0)
                            filter.Append(" AND ");

                        // Only bins in cribs enabled for site transfers are listed. For another
                        // site, the crib must also belong to the bin's own site.
                        filter.Append("EXISTS (SELECT * FROM CRIB WHERE STATION.CRIB=CRIB.CRIB");

                        if (this.SourceType == OTHER_SITE)
                            filter.Append(" AND STATION.SITENO=CRIB.SITENO");

                        filter.AppendFormat(" AND ENABLESITETRANSFERS = {0})",
                            (byte)Crib.YesNo.Yes);
                    }
                }
                // Not an intersite transfer
                else
                {
                    // Only include source CribBins matching the item number
                    if (!string.IsNullOrEmpty(FilterByItemNumber))
                        filter.AppendFormat(" AND Item = {0}", FilterByItemNumber);

                    // Not an intersite transfer
                    if (!m_bInterCribTransfers)
                    {
                        filter.Append(" AND ");
                        filter.Append(ActiveCrib.GetAreaFilter());
                    }
                }

                // If the SerialId is relevant, search that bin AND all additional bins associated with the serial ID
                if (!string.IsNullOrEmpty(SerialId) && ItemSerialObject != null &&
                    !string.IsNullOrEmpty(ItemSerialObject.CribBin))
                {
                    // The serial ID's own bin is OR'ed around everything built so far. It stays
                    // listed even when it fails the quantity, type, item or crib-area conditions
                    // above.
                    filter.Insert(0, "((");
                    filter.AppendFormat(") OR CRIBBIN={0})", ItemSerialObject.CribBin);
                }
                // Otherwise, if the single crib bin is used (i.e., serial ID with location, but no inventory)
                else if (!string.IsNullOrEmpty(SingleCribBin))
                {
                    // The same widening applies to SingleCribBin. It is used only when no serial
                    // bin applies, because of the else.
                    filter.Insert(0, "((");
                    filter.AppendFormat(") OR CRIBBIN={0})", SingleCribBin);
                }

                // Apply CribAccess to source which is not position-based or site-based,
                // that is, is not determined by transactions which move inventory between somewhat arbitrary bins.
                if (this.SourceType == LOCAL_SITE)
                {
                    SQLFilterBuilder cribAccessFilter = SecurityManager.Global.GetCribAccessFilter(
                        "CRIB", 
                        new string[] { "Transfers:Transfer Items", "Transfers:Create Transfers" }
                        );

                    if (!cribAccessFilter.IsEmpty)
                    {
                        // Crib access is AND'ed around the whole expression, including the serial
                        // or single-bin OR above. Bins in cribs the user may not access stay
                        // excluded even when a serial ID points at them.
                        filter.Insert(0, "((");
                        filter.Append(") AND (");
                        filter.Append(cribAccessFilter);
                        filter.Append("))");
                    }
                }

                return filter;
            }
        }

        /// <summary>
        /// Return the filter for populating the source transfer bins
        /// </summary>
        private SQLFilterBuilder SavedSourceCribListFilter
        {
            get { return _sourceCribListFilter; }
            set { _sourceCribListFilter = value; }
        }

        /// <summary>
        /// List of stations associated with the currently specified source inventory item
        /// </summary>
        private IList<VCribItemSummary> _sourceCribList;
        private SQLFilterBuilder _sourceCribListFilter;
        [NonSerialized]
        private IList<DW.VCribItemSummary> _sourceWHCribList;

        public void ResetSourceCribList()
        {
            _sourceCribList = null;
            _sourceWHCribList = null;
        }

        public IList<VCribItemSummary> SourceCribList
        {
            get
            {
                // Only requery when the string filter changes
                if (_sourceCribList == null || !Equals(SavedSourceCribListFilter, SourceCribListFilter))
                {
                    SavedSourceCribListFilter = SourceCribListFilter;
                    _sourceCribList = (IList<VCribItemSummary>)ObjectListFactory.GetLookupList(
                        typeof(VCribItemSummary), SavedSourceCribListFilter);
                }

                return _sourceCribList;
            }
        }
        public IList<DW.VCribItemSummary> SourceWHCribList
        {
            get
            {
                // Only requery when the string filter changes
                if (_sourceWHCribList == null || !Equals(SavedSourceCribListFilter, SourceCribListFilter))
                {
                    SavedSourceCribListFilter = SourceCribListFilter;
                    _sourceWHCribList = (IList<DW.VCribItemSummary>)ObjectListFactory.GetLookupList(
                        typeof(DW.VCribItemSummary), SavedSourceCribListFilter);
                }

                return _sourceWHCribList;
            }
        }

        public Type GetSourceCribListType()
        {
            if (TransferType != INTERSITE_TRANSFER || SourceType == LOCAL_SITE)
                return typeof(VCribItemSummary);
            else
                return typeof(DW.VCribItemSummary);
        }

        public void ClearSource()
        {
            // LoadProperty raises no change notifications and runs no rules, so the rules are run
            // explicitly afterwards.
            LoadProperty(CribFromProperty, 0);
            LoadProperty(CribBinFromProperty, string.Empty);
            // CINo and FromSiteNo are cleared through their fields, so no change notification is
            // raised for them.
            _CINo = null;
            _fromSiteNo = null;

            ValidationRules.CheckRules();
        }

        #endregion

        #region SourceItemSerialID List

        /// <summary>
        /// The query to retrieve serial ids for the combobox
        /// </summary>
        private IList<ItemSerial> _sourceItemSerialList;
        private SQLFilterBuilder _sourceItemSerialFilter;

        public IList<ItemSerial> SourceItemSerialList
        {
            get
            {
                // The serial filter is rebuilt on each read, and the list is queried again only
                // when its content changes.
                if (_sourceItemSerialList == null || !Equals(_sourceItemSerialFilter, GetSerialIDFilter(true)))
                {
                    _sourceItemSerialFilter = GetSerialIDFilter(true);
                    _sourceItemSerialList = (IList<ItemSerial>)ObjectListFactory.GetLookupList(
                        typeof(ItemSerial),
                        _sourceItemSerialFilter.GetFilterString(), "SERIALID", _sourceItemSerialFilter.Parameters
                    );
                }

                return _sourceItemSerialList;
            }
        }

        public SQLFilterBuilder GetSerialIDFilter()
        {
            return GetSerialIDFilter(true);
        }

        public SQLFilterBuilder GetSerialIDFilter(bool bIncludeItem)
        {
            SQLFilterBuilder filter = new SQLFilterBuilder();

            // Must be lost, repairable, or serviceable.
            if (ItemSerial.AllowIssueInactiveGauge())
                filter.AppendFormat("ITEMSERIAL.STATUS IN ({0}, {1}, {2}, {3})",
                    (byte)GaugeStatuses.Serviceable, (byte)GaugeStatuses.Lost,
                    (byte)GaugeStatuses.Repairable, (byte)GaugeStatuses.Inactive);
            else
                filter.AppendFormat("ITEMSERIAL.STATUS IN ({0}, {1}, {2})",
                   (byte)GaugeStatuses.Serviceable, (byte)GaugeStatuses.Lost,
                   (byte)GaugeStatuses.Repairable);
            
            // Active transfer type changes the logic
            if (this.m_nTransferType == INTERSITE_TRANSFER)
            {
                // Ignore assets
                filter.AppendFormat(" AND ITEMTYPE <> {0}", 
                    (byte)ItemTypes.Asset);

                // Only include source entities matching the item number
                if (bIncludeItem)
                {
                    if (!string.IsNullOrEmpty(FilterByItemNumber))
                        filter.AppendFormat(" AND INVENTRY.CINO = {0}", CINo);
                    else
                        filter.Append(" AND INVENTRY.CINO <> 0");
                }

                // Source and/or destination is another site
                if (this.SourceType != LOCAL_SITE)
                {
                    // Just one source site (optional)
                    if (FilterFromSiteNo != null)
                        filter.AppendFormat(" AND ITEMSERIAL.SITENO = {0}",
                            FilterFromSiteNo.Value);

                    // Exclude the current site
                    filter.AppendFormat(" AND ITEMSERIAL.SITENO <> {0}", 
                        SiteProfile.GetCurrentSiteNo());
                }
            }

            // Request filter SerialID matches the ui ItemNumber
            else if (bIncludeItem && !string.IsNullOrEmpty(FilterByItemNumber))
            {
                filter.AppendFormat(" AND ITEMSERIAL.ItemNumber = {0}",
                    FilterByItemNumber);
            }
            return filter;
        }
        #endregion

        #region Destination Bin List

        /// <summary>
        /// Return the filter for populating the destination transfer bins
        /// </summary>
        private SQLFilterBuilder SavedDestinationBinListFilter
        {
            get { return _destinationBinListFilter; }
            set { _destinationBinListFilter = value; }
        }

        /// <summary>
        /// List of stations associated with the currently specified destination inventory item
        /// </summary>
        private IList<STATION> _destinationBinList;
        private SQLFilterBuilder _destinationBinListFilter;

        [NonSerialized]
        private IList<DW.STATION> _DestinationWHBinList;

        public void ResetDestinationBinList()
        {
            // Only the local destination list is cleared here.
            _destinationBinList = null;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IList<STATION> DestinationBinList
        {
            get
            {
                // Only requery when the string filter changes
                if (_destinationBinList == null ||
                    !Equals(SavedDestinationBinListFilter, GetDestinationCribBinFilter()))
                {
                    SavedDestinationBinListFilter = GetDestinationCribBinFilter();
                    _destinationBinList = (IList<STATION>)ObjectListFactory.GetLookupList(
                        typeof(STATION), SavedDestinationBinListFilter);
                }
                return _destinationBinList;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IList<DW.STATION> DestinationWHBinList
        {
            get
            {
                // Only requery when the string filter changes
                if (_DestinationWHBinList == null ||
                    !Equals(SavedDestinationBinListFilter, GetDestinationCribBinFilter()))
                {
                    SavedDestinationBinListFilter = GetDestinationCribBinFilter();
                    _DestinationWHBinList = (IList<DW.STATION>)ObjectListFactory.GetLookupList(
                        typeof(DW.STATION), SavedDestinationBinListFilter);
                }
                return _DestinationWHBinList;
            }
        }

        public Type GetDestBinListType()
        {
            if (TransferType != INTERSITE_TRANSFER || DestType == LOCAL_SITE)
                return typeof(STATION);
            else
                return typeof(DW.STATION);
        }

        public SQLFilterBuilder GetDestinationCribBinFilter()
        {
            SQLFilterBuilder filter = new SQLFilterBuilder();

            // Don't include 'Other' bins unless EnableOtherBins
            filter.Append(string.Format("(STATION.BinType Is NULL OR STATION.BinType <> {0})", (byte)Crib.BinType.Other));

            // Active transfer type changes the logic
            if (this.m_nTransferType == INTERSITE_TRANSFER)
            {
                // Limit the list to the selected item's CINO
                if (!string.IsNullOrEmpty(ItemNumber))
                    filter.AppendFormat("AND INVENTRY.CINO = {0}", CINo);
                else
                    filter.Append(" AND INVENTRY.CINO <> 0");

                // Source and/or destination is another site
                if (this.DestType != LOCAL_SITE)
                    filter.AppendFormat(" AND STATION.SITENO = {0}", ToSiteNo ?? 0);

                // Only cribs flagged as part of a site transfer
                if (this.m_nTransferType == INTERSITE_TRANSFER)
                {
                    if (filter.Length > 0)
                        filter.Append(" AND ");

                    filter.Append("EXISTS (SELECT * FROM CRIB WHERE STATION.CRIB=CRIB.CRIB");

                    if (this.DestType == OTHER_SITE)
                        filter.Append(" AND STATION.SITENO=CRIB.SITENO");

                    filter.AppendFormat(" AND ENABLESITETRANSFERS = {0})", (byte)Crib.YesNo.Yes);
                }
            }
            // Not an intersite transfer
            else
            {
                // Only include destinations matching the item number
                if (!string.IsNullOrEmpty(ItemNumber))
                    filter.AppendFormat(" AND Item = {0}", ItemNumber);
                
                // Don't include the targeted source CribBin
                if (!string.IsNullOrEmpty(CribBinFrom))
                    filter.AppendFormat(" AND CribBin <> {0}", CribBinFrom);

                // Not an intersite transfer
                if (!m_bInterCribTransfers)
                {
                    filter.Append(" AND ");
                    filter.Append(ActiveCrib.GetAreaFilter());
                }
            }

            // Always include the bin holding the specified serial ID
            if (!string.IsNullOrEmpty(SerialId) && ItemSerialObject != null &&
                !string.IsNullOrEmpty(ItemSerialObject.CribBin))
            {
                filter.Insert(0, "((");
                filter.AppendFormat(") OR CRIBBIN={0})", ItemSerialObject.CribBin);
            }

            return filter;
        }
        #endregion

        #region Destination Crib List

        /// <summary>
        /// Return the filter for populating the destination cribs
        /// </summary>
        private SQLFilterBuilder SavedDestinationCribListFilter
        {
            get { return _destinationCribListFilter; }
            set { _destinationCribListFilter = value; }
        }

        /// <summary>
        /// List of stations associated with the currently specified destination inventory item
        /// </summary>
        private IList<Crib> _destinationCribList;
        private SQLFilterBuilder _destinationCribListFilter;

        [NonSerialized]
        private IList<DW.Crib> _destinationWHCribList;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IList<Crib> DestinationCribList
        {
            get
            {
                // Only requery when the string filter changes
                if (_destinationCribList == null ||
                    !Equals(SavedDestinationCribListFilter, GetDestinationCribFilter()))
                {
                    SavedDestinationCribListFilter = GetDestinationCribFilter();
                    _destinationCribList = (IList<Crib>)ObjectListFactory.GetLookupList(
                        typeof(Crib), SavedDestinationCribListFilter, "CRIB");
                }
                return _destinationCribList;
            }
        }

        public SQLFilterBuilder GetDestinationCribFilter()
        {
            SQLFilterBuilder filter = new SQLFilterBuilder();

            // The area limit applies only to local destinations, so other-site cribs are not
            // limited to the active crib's area.
            if (!m_bInterCribTransfers && this.DestType == LOCAL_SITE)
                filter.Append(ActiveCrib.GetAreaFilter());

            if (TransferType == INTERSITE_TRANSFER)
            {
                filter.AppendWhereSQL("AND", "ENABLESITETRANSFERS = {0}", 
                    (byte)Crib.YesNo.Yes);

                if (DestType == OTHER_SITE)
                    filter.AppendFormat(" AND CRIB.SITENO={0}", 
                        ToSiteNo ?? 0);
            }

            return filter;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IList<DW.Crib> DestinationWHCribList
        {
            get
            {
                // Only requery when the string filter changes
                if (_destinationWHCribList == null ||
                    !Equals(SavedDestinationCribListFilter, GetDestinationCribFilter()))
                {
                    SavedDestinationCribListFilter = GetDestinationCribFilter();
                    _destinationWHCribList = (IList<DW.Crib>)ObjectListFactory.GetLookupList(
                        typeof(DW.Crib), SavedDestinationCribListFilter, "CRIB");
                }
                return _destinationWHCribList;
            }
        }

        public Type GetDestCribListType()
        {
            if (TransferType != INTERSITE_TRANSFER || DestType == LOCAL_SITE)
                return typeof(Crib);
            else
                return typeof(DW.Crib);
        }
        #endregion

        #region Transfer properties

        /// <summary>
        /// True when a single CribBin already exists that can be applied to the transfer.
        /// Thus, the transfer can use 1-step transfers to SerialID locations, if they exist.
        /// </summary>
        public bool AllowOneStepTransfers
        {
            get
            {
                // One-step transfers require a single-item local transfer with bins at both ends.
                return !MultipleItemTransfer && m_nTransferType == LOCAL_TRANSFER &&
                    !this.FromCribsOnly && !this.ToCribsOnly;
            }
        }

        /// <summary>
        /// Specifies, when true, that the control forms should not respond to SerialID properties
        /// and that CribBin fields require one or more cribs.
        /// </summary>
        public bool FromCribsOnly
        {
            get { return GetProperty(FromCribsOnlyProperty); }
            set { SetProperty(FromCribsOnlyProperty, value); }
        }

        /// <summary>
        /// Specifies, when true, that the control forms should not respond to SerialID properties
        /// and that CribBin fields require one or more cribs.
        /// </summary>
        public bool ToCribsOnly
        {
            get { return GetProperty(ToCribsOnlyProperty); }
            set { SetProperty(ToCribsOnlyProperty, value); }
        }

        /// <summary>
        /// Specifies the filter for a bin-level or crib-level source inventory query (Item type changed)
        /// </summary>
        public string FilterByItemNumber
        {
            get { return GetProperty(FilterByItemNumberProperty); }
            set
            {
                if (!string.Equals(value, this.FilterByItemNumber))
                {
                    // ItemNumber is set before the filter value. Any serial ID mismatch is
                    // resolved first, and InventoryItem below resolves from the new filter value.
                    this.ItemNumber = value;
                    SetProperty(FilterByItemNumberProperty, value);
                    if(TransferType == INTERSITE_TRANSFER)
                    {
                        // Only intersite transfers use CINo. A local transfer always clears it.
                        if (InventoryItem != null)
                            CINo = InventoryItem.CINo;
                        else
                            CINo = null;
                    }
                    else
                    {
                        CINo = null;
                    }

                    // The filter event fires only when the source bin filter actually differs from
                    // the last one used.
                    if (CheckFilterChanged())
                        OnFilterChanged();
                }
            }
        }

        /// <summary>
        /// The comment for the transfers
        /// </summary>
        public String TransferComment
        {
            get { return GetProperty(TransferCommentProperty); }
            set { SetProperty(TransferCommentProperty, value); }
        }

        /// <summary>
        /// Specifies the item number of an Inventory item
        /// </summary>
        public string ItemNumber
        {
            get { return GetProperty(ItemNumberProperty); }
            set
            {
                if (!Equals(ReadProperty(ItemNumberProperty), value))
                {
                    SetProperty(ItemNumberProperty, value);
                    // An empty item number always clears the serial ID.
                    if (string.IsNullOrEmpty(value))
                        SerialId = null;
                    else
                    {
                        // If the serial id's entered associated item number does not match the specified item number
                        if (!string.IsNullOrEmpty(this.SerialId) && this.ItemSerialObject != null)
                        {
                            // Changing the item to one that differs from the chosen serial's item
                            // drops the serial ID, so the two cannot disagree.
                            if (!value.Equals(this.ItemSerialObject.ItemNumber))
                                SerialId = null;
                        }
                    }

                    OnItemNumberChanged();
                }
            }
        }

        /// <summary>
        /// Specifies a serial ID for the transfer transaction
        /// </summary>
        public string SerialId
        {
            get { return GetProperty(SerialIdProperty); }
            set 
            {
                if (!Equals(ReadProperty(SerialIdProperty), value))
                {
                    SetProperty(SerialIdProperty, value);
                    if (!string.IsNullOrEmpty(value))
                    {
                        // The serial ID is stored before ItemNumber is read from it, because
                        // ItemSerialObject resolves from the stored SerialId. If no serial record
                        // matches, the item is cleared to empty, and the ItemNumber setter then
                        // clears SerialId again.
                        ItemNumber = (ItemSerialObject == null) ? string.Empty : ItemSerialObject.ItemNumber;
                        // Both the item and the item filter follow the serial's item. Because they
                        // match it, the ItemNumber setter keeps the serial instead of clearing it.
                        FilterByItemNumber = ItemNumber;
                    }

                    // Must be before OnSerialIdChanged to enable serial id
                    if (CheckFilterChanged())
                        OnFilterChanged();

                    OnSerialIDChanged();
                }
            }
        }

        /// <summary>
        /// Ugly hack to get the "Defect" portion of the dialog to work at all. Trying to avoid
        /// disrupting the Item and SerialID properties with this addition, so CribBin abuse...
        /// </summary>
        public string SingleCribBin
        {
            get { return GetProperty(SingleCribBinProperty); }
            set { SetProperty(SingleCribBinProperty, value); }
        }

        public string CribBinFrom
        {
            get { return GetProperty(CribBinFromProperty); }
            set
            {
                if (!Equals(ReadProperty(CribBinFromProperty), value))
                {
                    SetProperty(CribBinFromProperty, value);
                    // Choosing a source bin fills in its crib and item from the station. A bin
                    // that is empty or not found resets CribFrom to 0.
                    if (!string.IsNullOrEmpty(value) && FromStation != null)
                    {
                        CribFrom = FromStation.Crib;
                        ItemNumber = FromStation.Item;
                    }
                    else
                        CribFrom = 0;
                }
            }
        }
        public string CribBinTo
        {
            get { return GetProperty(CribBinToProperty); }
            set
            {
                if (!Equals(ReadProperty(CribBinToProperty), value))
                {
                    SetProperty(CribBinToProperty, value);
                    // The destination crib is always derived from the destination bin value.
                    CribTo = STATION.CribOf(value);
                }
            }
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
        public int Quantity
        {
            get { return GetProperty(QuantityProperty); }
            set { SetProperty(QuantityProperty, value); }
        }

        /// <summary>
        /// The handler fields are NotUndoable, so CSLA undo never restores or drops subscriptions.
        /// </summary>
        [NonSerialized, NotUndoable]
        EventHandler _nonSerializableFilterChangedHandlers;
        [NotUndoable]
        EventHandler _serializableFilterChangeHandlers;

        [NonSerialized,NotUndoable]
        EventHandler _nonSerializableItemNumberChangedHandlers;
        [NotUndoable]
        EventHandler _serializableItemNumberChangedHandlers;

        [NonSerialized, NotUndoable]
        EventHandler _nonSerializableSerialIDChangedHandlers;
        [NotUndoable]
        EventHandler _serializableSerialIDChangedHandlers;

        [NonSerialized, NotUndoable]
        EventHandler _nonSerializableTransferGroupChangedHandlers;
        [NotUndoable]
        EventHandler _serializableTransferGroupChangedHandlers;

        /// <summary>
        /// Occurs at validation rule runtime when the item source filter criteria settings change
        /// </summary>
        public event EventHandler SourceFilterChanged
        {
            add
            {
                // Handlers are split by whether they can travel with the object. Only public
                // methods on serializable types, or static methods, go into the field that is
                // serialized. All other handlers go into the NonSerialized field and are not
                // carried when the object is serialized.
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableFilterChangeHandlers += value;
                else
                    _nonSerializableFilterChangedHandlers += value;
            }

            remove
            {
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableFilterChangeHandlers -= value;
                else
                    _nonSerializableFilterChangedHandlers -= value;
            }
        }

        /// <summary>
        /// Occurs when an inventory item number may have changed
        /// </summary>
        public event EventHandler SourceItemNumberChanged
        {
            add
            {
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableItemNumberChangedHandlers += value;
                else
                    _nonSerializableItemNumberChangedHandlers += value;
            }

            remove
            {
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableItemNumberChangedHandlers -= value;
                else
                    _nonSerializableItemNumberChangedHandlers -= value;
            }
        }

        /// <summary>
        /// Occurs when a change may affect stations
        /// </summary>
        public event EventHandler SerialIDChanged
        {
            add
            {
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableSerialIDChangedHandlers += value;
                else
                    _nonSerializableSerialIDChangedHandlers += value;
            }

            remove
            {
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableSerialIDChangedHandlers -= value;
                else
                    _nonSerializableSerialIDChangedHandlers -= value;
            }
        }

        /// <summary>
        /// Occurs when the batch for multiple transfers has changed
        /// </summary>
        public event EventHandler TransferGroupChanged
        {
            add
            {
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableTransferGroupChangedHandlers += value;
                else
                    _nonSerializableTransferGroupChangedHandlers += value;
            }

            remove
            {
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableTransferGroupChangedHandlers -= value;
                else
                    _nonSerializableTransferGroupChangedHandlers -= value;
            }
        }

        /// <summary>
        /// Fires the FilterCriteriaChanged event, which suspends the item source query until validation 
        /// rules run to update the internal filter property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void OnFilterChanged()
        {
            EventArgs eventArgs = System.EventArgs.Empty;

            // Non-serializable handlers are always called first, then the serializable ones.
            if (_nonSerializableFilterChangedHandlers != null)
                _nonSerializableFilterChangedHandlers(this, eventArgs);
            if (_serializableFilterChangeHandlers != null)
                _serializableFilterChangeHandlers(this, eventArgs);
        }

        /// <summary>
        /// Fires the ItemNumberChanged event
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void OnItemNumberChanged()
        {
            EventArgs eventArgs = System.EventArgs.Empty;

            if (_nonSerializableItemNumberChangedHandlers != null)
                _nonSerializableItemNumberChangedHandlers(this, eventArgs);
            if (_serializableItemNumberChangedHandlers != null)
                _serializableItemNumberChangedHandlers(this, eventArgs);
        }

        /// <summary>
        /// Fires the SerialIDChanged event
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void OnSerialIDChanged()
        {
            EventArgs eventArgs = System.EventArgs.Empty;

            if (_nonSerializableSerialIDChangedHandlers != null)
                _nonSerializableSerialIDChangedHandlers(this, eventArgs);
            if (_serializableSerialIDChangedHandlers != null)
                _serializableSerialIDChangedHandlers(this, eventArgs);
        }

        /// <summary>
        /// Fires the TransferGroupChanged event
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void OnTransferGroupChanged()
        {
            EventArgs eventArgs = System.EventArgs.Empty;

            if (_nonSerializableTransferGroupChangedHandlers != null)
                _nonSerializableTransferGroupChangedHandlers(this, eventArgs);
            if (_serializableTransferGroupChangedHandlers != null)
                _serializableTransferGroupChangedHandlers(this, eventArgs);
        }
        #endregion

        #region Special Lists/Data Values

        /// <summary>
        /// The selected CribBin station, for later use for checking quantities while transferring
        /// </summary>
        [Browsable(false)]
        public STATION FromStation
        {
            get 
            {
                // The station resolves from the current CribBinFrom value and is null when no bin
                // matches.
                return GetDependencyProperty(STATIONObjectProperty, CribBinFrom);
            }
        }

        /// <summary>
        /// The selected CribBin destination station
        /// </summary>
        [Browsable(false)]
        public STATION ToStation
        {
            get
            {
                return GetDependencyProperty(ToStationObjectProperty, CribBinTo);
            }
        }

        /// <summary>
        /// The selected inventory item, for later use for checking quantities while transferring
        /// </summary>
        [Browsable(false)]
        public INVENTRY InventoryItem
        {
            get
            {
                // The inventory item resolves from FilterByItemNumber, not from ItemNumber.
                return GetDependencyProperty(INVENTRYObjectProperty, FilterByItemNumber);
            }
        }

        /// <summary>
        /// The selected serial ID
        /// </summary>
        [Browsable(false)]
        public ItemSerial ItemSerialObject
        {
            get { 
                return GetDependencyProperty(ItemSerialObjectProperty, SerialId); 
            }
        }


        /// <summary>
        /// Specifies the description of the item number, as a read-only value
        /// </summary>
        [Browsable(true)]
        public String Description1
        {
            get
            {
                return (InventoryItem != null) ? InventoryItem.Description1 : String.Empty;
            }
        }

        [NotUndoable]
        private Transfers _lastCreatedTransfer;
        /// <summary>
        /// Returns a reference to the last created transfer
        /// </summary>
        [Browsable(false)]
        public Transfers LastCreatedTransfer
        {
            get { return _lastCreatedTransfer; }
            // The last transfer is reset at the start of each Update and set only after its record
            // is saved.
            protected set { _lastCreatedTransfer = value; }
        }

        #endregion

        #region Transfer Operations

        /// <summary>
        /// Nested class to manage the event context of a one-setp transfer
        /// </summary>
        [Serializable]
        private class TransferNowCommand : TransactionalCommand<TransferNowCommand, TransferBuilder>
        {
            protected override void Execute(TransactionContext context)
            {
                // This runs inside the command's transaction, so the one-step completion commits
                // or rolls back as one unit.
                _arg.TransferNow(context);
            }
        }

        /// <summary>
        /// Create a single transfer record, and also update the SITETRANSFERS guid
        /// table when this is an intersite transaction
        /// </summary>
        /// <param name="transaction"></param>
        public override void Update(TransactionContext transaction)
        {
            // Clear the prior transfer property
            LastCreatedTransfer = null;

            // First create the sitetransfers record, if applicable
            if (this.TransferType == INTERSITE_TRANSFER)
            {
                // Operate in the wh database
                TransactionContext context = TransactionContext.Enlist("WH", transaction);
                SiteTransfers siteTransfers = SiteTransfers.Create();

                siteTransfers.DateCreated = DateTimeHelper.Now;
                // A missing CINo is stored as 0.
                siteTransfers.CINo = CINo ?? 0;
                siteTransfers.QtyRequested = Quantity;
                
                // Crib-only sources take their bin from the serial's location, when one is known.
                if (!this.FromCribsOnly)
                    siteTransfers.FromCribBin = CribBinFrom;
                else if (ItemSerialObject != null && !string.IsNullOrEmpty(ItemSerialObject.CribBin)) 
                    siteTransfers.FromCribBin = ItemSerialObject.CribBin;
                siteTransfers.FromCrib = CribFrom;

                if (!this.ToCribsOnly)
                    siteTransfers.ToCribBin = CribBinTo;
                siteTransfers.ToCrib = CribTo;
                
                siteTransfers.OriginatingSiteNo = SiteProfile.GetCurrentSiteNo();

                if (ItemSerialObject != null)
                    siteTransfers.SerialID = ItemSerialObject.SerialID;

                // Besides setting the record, this also writes the current site into this object's
                // FromSiteNo.
                if (this.SourceType == LOCAL_SITE)
                    siteTransfers.FromSiteNo = FromSiteNo = siteTransfers.OriginatingSiteNo;
                else
                    siteTransfers.FromSiteNo = GetFromSiteNo();

                if (this.DestType == LOCAL_SITE)
                    siteTransfers.ToSiteNo = siteTransfers.OriginatingSiteNo;
                else
                    siteTransfers.ToSiteNo = GetToSiteNo();

                // Both ends start as queued.
                siteTransfers.FromSiteTransferStatus = (byte)SiteTransfers.SiteTransferStatus.Queued;
                siteTransfers.ToSiteTransferStatus = (byte)SiteTransfers.SiteTransferStatus.Queued;

                siteTransfers.RequestorID = EMPLOYEE.GetCurrentUserId();

                // Generation 0 marks a record that has not yet been synchronized.
                siteTransfers.SyncGeneration = 0;
                siteTransfers.RecordType = (byte)SiteTransfers.SiteTransferType.Transfer;

                // Manage the distinct SiteTransferBatchID required for multiple item transfer support
                if (this.MultipleItemTransfer)
                {
                    if (this.SiteTransferBatchID != null)
                    {
                        siteTransfers.SiteTransferBatchID = this.SiteTransferBatchID;
                    }
                    else  // get a new SiteTransferBatchID to group subsequent transfer record in the block
                    {
                        // A new batch has no id yet, so this first save gets the SiteTransferNo
                        // the store assigns. That number becomes the batch id for this record and
                        // for every later record in the block, and the save on the next line
                        // writes it back.
                        siteTransfers.Update(context);
                        // SiteTransferBatchID stays set after this, so later calls in multiple
                        // item mode take the branch above and reuse the batch instead of opening a
                        // new one.
                        this.SiteTransferBatchID = siteTransfers.SiteTransferBatchID = siteTransfers.SiteTransferNo;
                    }
                }

                siteTransfers.Update(context);
            }

            // Create the transfer records
            Transfers trans = Transfers.Create();

            trans.DateOrdered = DateTimeHelper.CurrentTime;
            trans.Quantity = Quantity;

            if (this.SourceType == LOCAL_SITE)
            {
                // CribFrom and CribTo are narrowed to short for the Transfers record.
                trans.CribFrom = (short)CribFrom;
                if (!this.FromCribsOnly)
                    trans.CribBinFrom = CribBinFrom;
                else if (ItemSerialObject != null)
                    trans.CribBinFrom = ItemSerialObject.CribBin;
                trans.ItemNumber = ItemNumber;
                if (ItemSerialObject != null)
                    trans.SerialId = ItemSerialObject.SerialID;
            }

            if (this.DestType == LOCAL_SITE)
            {
                trans.CribTo = (short)CribTo;
                if (!this.ToCribsOnly)
                    trans.CribBinTo = CribBinTo;
            }
            trans.Why = TransferComment;
            // The time column holds the same moment as DateOrdered, as a short time string.
            trans.TimeOrdered = trans.DateOrdered.Value.ToShortTimeString();
            trans.OrderingEmployee = EMPLOYEE.GetCurrentUserId();

            // Specify the sites
            if (this.TransferType == INTERSITE_TRANSFER)
            {
                // .Value throws InvalidOperationException when the site number is null. This
                // happens when the other-site number was never given, which
                // DestinationSiteRequired reports while rules run.
                trans.ToSiteNo = (short)GetToSiteNo().Value;
                trans.FromSiteNo = (short)GetFromSiteNo().Value;
                
                // When transferring to another site, transfer the CICONumber as the ItemNumber
                // to handle the absence of foreign key relationships.
                if (SourceType == OTHER_SITE)
                {
                    // Get the SiteInventory record.
                    INVENTRY targetInventory = INVENTRY.GetFirst("CINO={0}", "ITEMNUMBER", CINo);
                    // For a pull from another site, the item number is replaced by the local item
                    // that has the same CINo. If no local item has that CINo, the update throws
                    // instead of writing a record with no item.
                    if (targetInventory != null)
                        trans.ItemNumber = targetInventory.ItemNumber;
                    else
                    {
                        CommonItem commonItem = CommonItem.Get((object)CINo);
                        throw new InvalidOperationException(string.Format(Resources.IDS_CNSNUMBERDOESNOTEXIST, commonItem.CINumber));
                    }
                }
            }

            // Set the transfer batch ID, if appropriate
            if (this.MultipleItemTransfer && this.TransferGroupNo != 0)
                trans.TransferBatchId = this.TransferGroupNo;

            trans.Update(transaction);
            LastCreatedTransfer = trans;

            // Manage the transfer batch number
            if (MultipleItemTransfer)
            {
                // Clear the list to force a reload
                this._transfersList = null;
                if (TransferGroupNo == 0)
                {
                    // Clear the list to force a refresh of the group names
                    this._transferGroupList = null;

                    // A new transfer group takes its number from its first transfer's Counter. The
                    // record is saved once to obtain that counter, then saved again with
                    // TransferBatchId set to it. For example, a first transfer with Counter 5012
                    // opens group 5012.
                    int currentTransferNo = trans.Counter;
                    trans.TransferBatchId = currentTransferNo;
                    trans.Update(transaction);

                    // Now when a new transfer group is first created, emit the group change event
                    // this ends a new active transfer group but defers the name assignment until save.
                    TransferGroupNo = currentTransferNo;
                }
            }
        }

        public void TransferNow()
        {
            Csla.WORMapper.TransactionalCommand<TransferNowCommand, TransferBuilder>.Execute(this);
        }

        internal void TransferNow(TransactionContext context)
        {
            TransferRequest xActionRequest = CreateTransferRequest();
            TransferManager.CompleteOneTransfer(context, xActionRequest);
        }

        /// <summary>
        /// Converts the UI transfer information to a TransferRequest object
        /// for completion by the TransferManager
        /// </summary>
        public TransferRequest CreateTransferRequest()
        {
            TransferRequest request = TransferRequest.Create();
            // The requested quantity and the transfer quantity start equal.
            request.TsfQuantity = request.Quantity = Quantity;
            request.CribBinFrom = CribBinFrom;
            request.CribBinTo = CribBinTo;
            request.ItemNumber = ItemNumber;

            // If the ItemNumber property is the same as the combobox item number, 
            // and the SelectedItem object is the correct Type, use it for efficiency.
            // Otherwise, query the database for the INVENTRY object
            INVENTRY inventryItem = (Equals(this.ItemNumber, this.FilterByItemNumber)) ? this.InventoryItem :
                INVENTRY.Get(this.ItemNumber);

            if (inventryItem != null)
            {
                request.ItemType = inventryItem.GetItemType();
                request.Serialized = inventryItem.IsSerialized;
                request.TrackLotNumber = inventryItem.TrackLotNumber;
            }
            request.SerialId = SerialId;
            return request;
        }

        /// <summary>
        /// Indicates whether or not the one-step transfer button should be enabled
        /// </summary>
        public bool CanTransferNow
        {
            get
            {
                // One-step transfers need valid rules, a single-item local bin-to-bin transfer and
                // an existing source station. The quantity must not exceed the station's quantity.
                if (IsValid && m_nTransferType == LOCAL_TRANSFER && !FromCribsOnly &&
                    !ToCribsOnly && !MultipleItemTransfer && FromStation != null &&
                    Quantity <= FromStation.Quantity)
                    return true;

                return false;
            }
        }
        #endregion

        #region Site Transfer state information

        // Intersite Transfers state

        private int m_nTransferType = 0;
        private int m_nSourceType = LOCAL_SITE;
        private int m_nDestType;

        /// <summary>
        /// Intersite transfer support. Defaults to a local transfer
        /// </summary>
        public int TransferType
        {
            get { return m_nTransferType; }
            set
            {
                if (value != m_nTransferType)
                {
                    // The intersite defaults (local source, other-site destination) are applied
                    // before the type changes. The filter event follows, so listeners see the new
                    // type.
                    if (value == INTERSITE_TRANSFER)
                        SetIntersiteTransferDefaults();

                    m_nTransferType = value;

                    PropertyHasChanged();
                    OnFilterChanged();
                }
            }
        }

        /// <summary>
        /// Sets appropriate defaults for an intersite transfer
        /// </summary>
        public void SetIntersiteTransferDefaults()
        {
            // The fields are written directly, so no change notification or filter event fires for
            // SourceType and DestType here.
            m_nSourceType = LOCAL_SITE;
            m_nDestType = OTHER_SITE;

            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Intersite transfers may be initiated from either end (push/pull model)
        /// </summary>
        public int SourceType
        {
            get
            {
                CanReadProperty(true);
                // Outside an intersite transfer, both ends always read as the local site, whatever
                // value is stored.
                if (this.TransferType != INTERSITE_TRANSFER)
                    return LOCAL_SITE;
                return m_nSourceType;
            }
            set
            {
                CanWriteProperty(true);

                if (!m_nSourceType.Equals(value))
                {
                    m_nSourceType = value;
                    // One end is always local. Choosing the source side flips the destination to
                    // the opposite side.
                    this.m_nDestType = (this.m_nSourceType == LOCAL_SITE) ? OTHER_SITE : LOCAL_SITE;

                    // Implicitly fill in the local site number
                    if (m_nSourceType == LOCAL_SITE)
                        _fromSiteNo = SiteProfile.GetCurrentSiteNo();
                    
                    PropertyHasChanged();
                    OnFilterChanged();
                }
            }
        }

        /// <summary>
        /// Intersite transfers may be initiated from either end (push/pull model)
        /// </summary>
        public int DestType
        {
            get
            {
                CanReadProperty(true);
                if (this.TransferType != INTERSITE_TRANSFER)
                    return LOCAL_SITE;
                return m_nDestType;
            }
            set
            {
                CanWriteProperty(true);
                if (!m_nDestType.Equals(value))
                {
                    m_nDestType = value;
                    PropertyHasChanged();
                }
            }
        }
        #endregion

        private static PropertyInfo<bool> IncludeEmptyBinsProperty =
            RegisterProperty<bool>(new PropertyInfo<bool>("IncludeEmptyBins"));

        /// <summary>
        /// Indicates that empty station bins should be considered in the crib/bin listings
        /// </summary>
        public bool IncludeEmptyBins
        {
            get { return GetProperty(IncludeEmptyBinsProperty); }
            set
            {
                // Only a real change updates the property and can raise the filter event.
                if (value != this.IncludeEmptyBins)
                {
                    SetProperty(IncludeEmptyBinsProperty, value);
                    if (CheckFilterChanged())
                        OnFilterChanged();
                }
            }
        }

        #region Transfers data extensions

        /// <summary>
        /// Unique ID for a group of transfers. Allows the UI to open a new transfer group
        /// without disrupting the current group.
        /// </summary>
        private static PropertyInfo<Int32?> SiteTransferBatchIDProperty =
            RegisterProperty<Int32?>(new PropertyInfo<Int32?>("SiteTransferBatchID"));

        /// <summary>
        /// Used in UI contexts to indicate multiple item transfer mode
        /// </summary>
        private static PropertyInfo<Boolean> MultipleItemTransferProperty =
            RegisterProperty<bool>(new PropertyInfo<bool>("MultipleItemTransfer", false));

        /// <summary>
        /// The active transfer group of a multiple item transfer
        /// </summary>
        private static PropertyInfo<int> TransferGroupNoProperty =
            RegisterProperty<int>(new PropertyInfo<int>("TransferGroupNo", 0));

        /// <summary>
        /// The Transfer item number/CINumber filter property
        /// </summary>
        private static PropertyInfo<string> FilterByItemNumberProperty =
            RegisterProperty<string>(new PropertyInfo<string>("FilterByItemNumber"));

        private static PropertyInfo<bool> FromCribsOnlyProperty =
            RegisterProperty<bool>(new PropertyInfo<bool>("FromCribsOnly"));

        private static PropertyInfo<bool> ToCribsOnlyProperty =
            RegisterProperty<bool>(new PropertyInfo<bool>("ToCribsOnly"));

        /// <summary>
        /// The Transfer item number property
        /// </summary>
        private static PropertyInfo<string> ItemNumberProperty =
            RegisterProperty<string>(new PropertyInfo<string>("ItemNumber"));

        private static PropertyInfo<string> SerialIdProperty =
            RegisterProperty<string>(new PropertyInfo<string>("SerialId"));

        private static PropertyInfo<string> SingleCribBinProperty =
            RegisterProperty<string>(new PropertyInfo<string>("SingleCribBin"));

        /// <summary>
        /// The Transfer From CribBin property
        /// </summary>
        private static PropertyInfo<String> CribBinFromProperty =
            RegisterProperty(new PropertyInfo<String>("CribBinFrom"));

        /// <summary>
        /// The Transfer To CribBin property
        /// </summary>
        private static PropertyInfo<String> CribBinToProperty =
            RegisterProperty(new PropertyInfo<String>("CribBinTo"));

        /// <summary>
        /// Promoted CribBinFrom information as a read-only property. For one-step transfers.
        /// </summary>
        private static PropertyInfo<int> CribFromProperty =
            RegisterProperty(new PropertyInfo<int>("CribFrom"));

        /// <summary>
        /// Promoted CribBinTo information as a read-only property. For one-step transfers.
        /// </summary>
        private static PropertyInfo<int> CribToProperty =
            RegisterProperty(new PropertyInfo<int>("CribTo"));

        /// <summary>
        /// The Transfer Quantity property
        /// </summary>
        private static PropertyInfo<int> QuantityProperty =
            RegisterProperty(new PropertyInfo<int>("Quantity"));

        /// <summary>
        /// The Transfer TransferComment property
        /// </summary>
        private static PropertyInfo<String> TransferCommentProperty =
            RegisterProperty(new PropertyInfo<String>("TransferComment"));

        private static DependencyPropertyInfo<STATION, string> STATIONObjectProperty =
            (DependencyPropertyInfo<STATION, string>)RegisterProperty<STATION>(new DependencyPropertyInfo<STATION, string>("FromStation"));

        private static DependencyPropertyInfo<STATION, string> ToStationObjectProperty =
            (DependencyPropertyInfo<STATION, string>)RegisterProperty<STATION>(new DependencyPropertyInfo<STATION, string>("ToStation"));

        private static DependencyPropertyInfo<INVENTRY, string> INVENTRYObjectProperty =
            (DependencyPropertyInfo<INVENTRY, string>)RegisterProperty<INVENTRY>(new DependencyPropertyInfo<INVENTRY, string>("InventoryItem"));

        private static DependencyPropertyInfo<ItemSerial, string> ItemSerialObjectProperty =
            (DependencyPropertyInfo<ItemSerial, string>)RegisterProperty<ItemSerial>(new DependencyPropertyInfo<ItemSerial, string>("ItemSerialObject"));

        #endregion

        #region Business Rules

        /// <summary>
        /// Builds all the business rules for model validation in the Transfers table
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            // Add all validation rules for validating the Transfers model
            ValidationRules.AddRule(CommonRules.StringRequired, "ItemNumber");

            // These rules mirror the database integrity rules to provide more immediate feedback
            DatabaseHelper.AddTextLimitValidationRule(ValidationRules, typeof(Transfers),
                TransferCommentProperty, "Why");

            // Quantity must be at least 1. Zero and negative values fail.
            ValidationRules.AddRule<TransferBuilder, CommonRules.IntegerMinValueRuleArgs>(
                CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs("Quantity", 1));

            // Validate CribBinFrom relative to the STATIONObject
            ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists,
                new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(CribBinFromProperty, STATIONObjectProperty));
            ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists,
                new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(CribBinToProperty, ToStationObjectProperty));

            // Ensure target bins are supplied unless a complete transfer or reclassification is not underway
            ValidationRules.AddRule<TransferBuilder>(DestinationCribBinRequired, CribBinToProperty.Name);
            // Changing ToCribsOnly reruns the CribBinTo rules, so the bin requirement switches
            // with the mode.
            ValidationRules.AddDependentProperty("ToCribsOnly", "CribBinTo");

            // Checks recovery management restrictions for both source and target
            ValidationRules.AddRule<TransferBuilder>(CheckRecoveryManagementRestrictions, CribBinFromProperty.Name);
            // The dependency runs both ways, so recovery and consignment checks rerun when either
            // bin changes.
            ValidationRules.AddDependentProperty("CribBinFrom", "CribBinTo", true);

            // Quantity is endogenous to source bin quantity too
            ValidationRules.AddDependentProperty("Quantity", "CribBinFrom");

            // Add the cribs matching rule
            ValidationRules.AddRule(Crib.KeyValueExists, "CribFrom");
            ValidationRules.AddRule(Crib.KeyValueExists, "CribTo");
            // A source crib of 0 fails this rule, and CribBinFrom resets CribFrom to 0 when no
            // station is found.
            ValidationRules.AddRule(ValviVik.PrireZa.Data.Util.CustomRules.NonZeroValue, "CribFrom");

            ValidationRules.AddRule<TransferBuilder>(DestinationCribRequired, CribToProperty.Name);

            ValidationRules.AddRule<TransferBuilder>(ValidateInterSiteTransferCrib, CribToProperty.Name);
            ValidationRules.AddDependentProperty("ToCribsOnly", CribToProperty.Name);

            // Intersite transfers
            ValidationRules.AddRule<TransferBuilder>(ValidateInterSiteTransferSites, "TransferType");
            // Changing the transfer type reruns the site rules in both directions.
            ValidationRules.AddDependentProperty("TransferType", "FromSiteNo", true);
            ValidationRules.AddDependentProperty("TransferType", "ToSiteNo", true);
            ValidationRules.AddDependentProperty("FromSiteNo", "ToSiteNo", true);

            ValidationRules.AddDependentProperty("SourceType", "TransferType");
            ValidationRules.AddDependentProperty("DestType", "TransferType");

            ValidationRules.AddRule<TransferBuilder>(DestinationSiteRequired, "ToSiteNo");

            ValidationRules.AddRule<TransferBuilder>(QuantityAvailable, QuantityProperty.Name);
            ValidationRules.AddDependentProperty("FromCribsOnly", QuantityProperty.Name);

            ValidationRules.AddRule<TransferBuilder>(WarnDuplicateTransfersToCribBin, CribBinToProperty.Name);

            ValidationRules.AddRule<TransferBuilder>(WarnDuplicateSerialIDTransfers, SerialIdProperty.Name);

            ValidationRules.AddRule<TransferBuilder>(SerialIDLocationMustMatchSource, SerialIdProperty.Name);
            // Changing the source bin reruns the serial location check, and the reverse also
            // holds.
            ValidationRules.AddDependentProperty(CribBinFromProperty.Name, SerialIdProperty.Name, true);
            }

        /// <summary>
        /// Validates the transfer quantity relative to available quantity at the transfer source
        /// </summary>
        protected static bool QuantityAvailable(TransferBuilder target, RuleArgs e)
        {
            bool isValid = true;
            // SerialID transfers are not constrained here because the serial id itself is a unique handle
            // so the quantity must equal one in the scenario.
            if (!target.FromCribsOnly && target.FromStation != null && target.Quantity > target.FromStation.BinQuantity)
            {
                // With CSLA, Warning severity does not count against IsValid, so a shortfall is
                // reported but does not block saving.
                e.Severity = RuleSeverity.Warning;
                e.Description = Resources.IDS_INSUFFICIENTQUANTITYAVAILABLE;
                isValid = false;
            }

            return isValid;
        }

        protected static bool SerialIDLocationMustMatchSource(TransferBuilder target, RuleArgs e)
        {
            bool isValid = true;
            // Serial ID bin must match specified bin
            if (target.ItemSerialObject != null)
            {
                // For crib-only sources, only the serial's crib must match. Otherwise, the
                // serial's exact bin must equal the source bin.
                if ((target.FromCribsOnly &&
                    target.CribFrom != target.ItemSerialObject.GetCrib()) ||
                    (!target.FromCribsOnly &&
                    !string.Equals(target.ItemSerialObject.CribBin, target.CribBinFrom)))
                {
                    e.Description = string.Format(Resources.IDS_MSG_TRANSFERBINMISMATCHSERIALID,
                        target.SerialId,
                        target.FromCribsOnly ? target.CribFrom.ToString() : target.CribBinFrom);

                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Custom business rule to check for sites when inter-site transfers are enabled
        /// </summary>
        protected static bool ValidateInterSiteTransferSites(TransferBuilder target, RuleArgs e)
        {
            bool result = true;

            if (target.TransferType == INTERSITE_TRANSFER)
            {
                int currentSiteNo = SiteProfile.GetCurrentSiteNo();

                // Source and destination site numbers must include the current site
                if (currentSiteNo != target.GetFromSiteNo() &&
                    currentSiteNo != target.GetToSiteNo())
                {
                    e.Description = Resources.IDS_TFRMUSTINCLUDECURRENTSITE;
                    result = false;
                }

                // Source and destination site numbers may not be the same
                else if (target.GetFromSiteNo() == target.GetToSiteNo())
                {
                    e.Description = Resources.IDS_TFRSOURCEANDDESTSITEMUSTDIFFER;
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Custom business rule to ensure the destination site number is specified
        /// </summary>
        protected static bool DestinationSiteRequired(TransferBuilder target, RuleArgs e)
        {
            bool result = true;

            // A site number is required only when the destination is another site.
            if (target.TransferType == INTERSITE_TRANSFER && target.DestType == OTHER_SITE)
            {
                result = CustomRules.ValueRequiredForNullableField<int>(target, e);
            }

            return result;
        }

        /// <summary>
        /// Custom business rule to verify intersite transfer data integrity before updating
        /// </summary>
        protected static bool ValidateInterSiteTransferCrib(TransferBuilder target, RuleArgs e)
        {
            bool result = true;

            // When transferring inventory to another site, we should be able to find the correct inventory
            // to which the transaction will synchronize.
            int toSiteNo;
            // A missing destination site becomes 0, and 0 skips the inventory check below.
            toSiteNo = target.GetToSiteNo() ?? 0;
            if (target.TransferType == INTERSITE_TRANSFER && target.ToCribsOnly &&
                toSiteNo != 0 && target.CribTo != 0)
            {
                // For a crib-only transfer to another site, the item must already have inventory
                // at that site in the DW database. Otherwise there is nothing for the transfer to
                // synchronize into.
                if (DW.INVENTRY.GetFirst("INVENTRY.SITENO={0} AND CINO={1}", string.Empty, toSiteNo, target.CINo) == null)
                {
                    // An inventory cribbin must exist at the destination
                    // site for the given item for inter-site transfers to succeed
                    string CINumber;
                    if(target.InventoryItem != null && target.CINo == target.InventoryItem.CINo )
                    {
                        CINumber = target.InventoryItem.CINumber;
                    }
                    else
                    {
                        CINumber = CommonItem.GetField<string>("CINumber", target.CINo);
                        if(string.IsNullOrEmpty(CINumber))
                        {
                            // If no CINumber is found, the message shows the raw number instead.
                            // For example, CINo 42 is shown as "#42".
                            CINumber = "#" + target.CINo;
                        }
                    }

                    e.Description = string.Format(Resources.IDS_CNSNUMBERDOESNOTEXIST, CINumber);
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Provides a warning when more than one transfer exists for the specified user-controlled ToCribBin property
        /// </summary>
        protected static bool WarnDuplicateTransfersToCribBin(TransferBuilder target, RuleArgs e)
        {
            bool result = true;

            if (!String.IsNullOrEmpty(target.CribBinTo))
            {
                int nUserId;
                int iCount;
                // Transfers already scheduled into this bin produce a warning that shows their
                // count, a user id and the bin.
                if ((iCount = Transfers.CountTransfersToCribBin(target.CribBinTo, out nUserId)) > 0)
                {
                    e.Severity = RuleSeverity.Warning;
                    e.Description = string.Format(Resources.IDS_THEREAREALREADYSCHEDULEDTRANSFERSFOR,
                        iCount, nUserId, target.CribBinTo);
                    result = false;
                }
            }

            return result;
        }

        protected static bool WarnDuplicateSerialIDTransfers(TransferBuilder target, RuleArgs e)
        {
            bool result = true;
            
            // A serial ID that is already scheduled for transfer is flagged.
            if (!string.IsNullOrEmpty(target.SerialId) && TransferManager.IsSerialIDScheduledForTransfer(target.SerialId))
            {
                // On the logical server a scheduled serial ID is only a warning. Anywhere else it
                // is an error, which blocks the transfer in the client before it is submitted.
                e.Severity = Csla.ApplicationContext.LogicalExecutionLocation == Csla.ApplicationContext.LogicalExecutionLocations.Server ? RuleSeverity.Warning : RuleSeverity.Error ;
                e.Description = string.Format(Resources.IDS_SERIALIDISINTRANSFER, target.SerialId);
                result = false;
            }

            return result;
        }
        /// <summary>
        /// Ensures a destination crib is specified for crib-only transfers
        /// </summary>
        protected static bool DestinationCribRequired(TransferBuilder target, RuleArgs e)
        {
            bool result = true;

            // Only worry when neither the SerialID is specified, nor CribOnlyTransfers are intentional
            if (target.ToCribsOnly && target.CribTo == 0)
            {
                e.Description = Resources.IDS_MSG_NOTRANSFERDESTCRIBORBIN;
                result = false;
            }

            return result;
        }
        protected static bool DestinationCribBinRequired(TransferBuilder target, RuleArgs e)
        {
            bool result = true;

            // Only worry when neither the SerialID is specified, nor CribOnlyTransfers are intentional
            if (!target.ToCribsOnly && string.IsNullOrEmpty(target.CribBinTo))
            {
                e.Description = Resources.IDS_MSG_NOTRANSFERDESTCRIBORBIN;
                result = false;
            }

            return result;
        }
        
        protected static bool CheckRecoveryManagementRestrictions(TransferBuilder target, RuleArgs e)
        {
            bool check = true;

            // Recovery checks apply only when recovery billing is enabled and the source bin is
            // recovery managed.
            if (GlobalSettingsCache.Get("Options", "EnableRecoveryBilling", false) && !string.IsNullOrEmpty(target.CribBinFrom) &&
                target.FromStation != null && target.FromStation.IsRecoveryManaged)
            {
                if (target.ToStation == null)
                {
                    e.Description = 
                        string.Format("Valid destination bin required when transferring from recovery managed bin {0}", 
                            target.CribBinFrom);
                    check = false;
                }

                else if (target.FromStation.OwnedQuantity > 0)
                {
                    if (target.ToStation.IsConsignment || target.ToStation.IsRecoveryManaged)
                    {
                        e.Description = string.Format("Cannot transfer non-consigned inventory from '{0}' to '{1}'",
                            target.CribBinFrom, target.CribBinTo);
                        check = false;
                    }
                    else if (target.Quantity > target.FromStation.OwnedQuantity)
                    {
                        e.Description = string.Format("Quantity must not exceed available non-consigned quantity {0}",
                            target.FromStation.OwnedQuantity);
                        check = false;
                    }
                }
                else if (!target.ToStation.IsConsignment || (target.ToStation.IsRecoveryManaged && target.ToStation.OwnedQuantity > 0))
                {
                    e.Description = string.Format("Cannot transfer consigned inventory from '{0}' to '{1}'", target.CribBinFrom, target.CribBinTo);
                    check = false;
                }
            }

            return check;
        }

        #endregion
    }
}
