using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The rest of Transfers: the transfer kinds stored in TransferType and the item values that
    /// a transfer request shows with the row.
    /// </summary>
    public partial class Transfers
    {
        /// <summary>
        /// Stored as an int in TransferType. Several names are kept for the same kind.
        /// </summary>
        public enum TransferTypes
        {
            Undefined = 0,
            NormalTransfer = 1,
            StandardTransfer = NormalTransfer,
            Manual = 2,
            ManualTransfer = Manual,
            Announce = 3,
            Out = 4,
            Scheduled = 5,
            Kit = 6,
            Issue = 7,
            PickList = 8,
            PickToCrib = 9,
            InterItem = 10,
            InterItemTransfer = InterItem,
            OffsiteTransfer = 11,
            OffsitePullRequest = 12,
            OffsiteSurplus = 13,
            MarketplaceTransferOut = 14,
            LOCAL_EXCESS_TRANSFER = 15,
            LocalExcess = LOCAL_EXCESS_TRANSFER,
            LOCAL_CANNED_SURPLUS_TRANSFER = 16,
            LocalSurplus = LOCAL_CANNED_SURPLUS_TRANSFER,
            REMOTE_EXCESS_TRANSFER = 17,
            CRIB_STOCK_FROM_CRIB = 18,
            ITEM_STOCK_FROM_CRIB = 19,
            RETURN_TO_HOME_CRIB = 20,
            USER_MOVE = 21,
            StorageMoveIn = 22,
            StorageMoveOut = 23,
            TrackingTransfer = 24,
            AssemblyCheckout = 25,
            ADD_TO_ASSEMBLY = 26,
            AssemblyCompletion = 27,
            ComponentDisassembly = 28,
            DoDisassemblyTransfer = 29,
            DisassemblyCompletion = 30,
            CribRetrieval = 31,
            CribStocking = 32,
            SatelliteStocking = 33,
            OfflineUsage = 34,
            Misc = 35,
            DO_NOT_USE = 99
        }

        /// <summary>
        /// The kit manager's transfer kinds, also stored in TransferType.
        /// </summary>
        public enum Types
        {
            KIT = 40,
            SCRAP = 41,
            REWORK = 42,
            ISSUE = 43
        }

        public bool IsTransferType(TransferTypes transferType)
        {
            return _transferType.GetValueOrDefault() == (int)transferType;
        }

        #region Item values

        [NonSerialized]
        [NotUndoable]
        private string _description1;
        [NonSerialized]
        [NotUndoable]
        private string _description2;
        [NonSerialized]
        [NotUndoable]
        private Int16? _itemType;
        [NonSerialized]
        [NotUndoable]
        private bool _trackLotNumber;
        [NonSerialized]
        [NotUndoable]
        private Int32? _binQuantity;
        [NonSerialized]
        [NotUndoable]
        private bool _itemDataLoaded;

        /// <summary>
        /// Copies the item's descriptions, serialized flag and type onto the transfer.
        /// </summary>
        public void SetInventoryFields(string description1, string description2, int serialized, short itemType)
        {
            _description1 = description1;
            _description2 = description2;
            _itemType = itemType;
            _itemDataLoaded = true;
            Serialized = serialized;
        }

        public void SetInventoryFields(INVENTRY item)
        {
            if (item != null)
            {
                SetInventoryFields(item.Description1, item.Description2, item.Serialized.GetValueOrDefault(), item.ItemType.GetValueOrDefault());
                _trackLotNumber = item.TrackLotNumber;
            }
        }

        /// <summary>
        /// Reads the item values from the item master and the bin quantity from the source bin.
        /// </summary>
        public void LoadItemData()
        {
            _itemDataLoaded = true;
            INVENTRY item = string.IsNullOrEmpty(_itemNumber) ? null : INVENTRY.Get(_itemNumber);
            if (item != null)
            {
                _description1 = item.Description1;
                _description2 = item.Description2;
                _itemType = item.ItemType;
                _trackLotNumber = item.TrackLotNumber;
                if (_serialized == null)
                {
                    _serialized = item.Serialized;
                }
            }
            STATION from = string.IsNullOrEmpty(_cribBinFrom) ? null : STATION.Get(_cribBinFrom);
            _binQuantity = from == null ? null : from.BinQuantity;
        }

        private void EnsureItemData()
        {
            if (!_itemDataLoaded)
            {
                LoadItemData();
            }
        }

        [Browsable(false)]
        public string Description1
        {
            get { EnsureItemData(); return _description1; }
        }

        [Browsable(false)]
        public string Description2
        {
            get { EnsureItemData(); return _description2; }
        }

        [Browsable(false)]
        public Int16? ItemType
        {
            get { EnsureItemData(); return _itemType; }
        }

        [Browsable(false)]
        public bool TrackLotNumber
        {
            get { EnsureItemData(); return _trackLotNumber; }
        }

        /// <summary>
        /// The quantity in the source bin when the item values were read.
        /// </summary>
        [Browsable(false)]
        public Int32? BinQuantity
        {
            get { EnsureItemData(); return _binQuantity; }
        }

        /// <summary>
        /// When the transfer was ordered.
        /// </summary>
        [Browsable(false)]
        public DateTime? DateInitiated
        {
            get { return _dateOrdered; }
        }

        #endregion

        /// <summary>
        /// The purchase order line this transfer receives, or null.
        /// </summary>
        public PODETAIL GetPODetail()
        {
            return _pODetailID.GetValueOrDefault() > 0 ? PODETAIL.Get(_pODetailID.Value) : null;
        }

        /// <summary>
        /// The comment a kit transfer gets when none is given: its kind and the item.
        /// </summary>
        public string GetDefaultComment()
        {
            string kind = Enum.IsDefined(typeof(Types), _transferType.GetValueOrDefault())
                ? ((Types)_transferType.GetValueOrDefault()).ToString()
                : EnumNames.FirstName(typeof(TransferTypes), _transferType.GetValueOrDefault());
            return TrimToFitDatabaseField(string.Format("{0} {1}", kind, _itemNumber).Trim(), "Why");
        }

        /// <summary>
        /// The number of open transfers into a bin; nUserId gets the ordering employee's number
        /// of the first of them when that id is numeric, else 0.
        /// </summary>
        public static int CountTransfersToCribBin(string cribBinTo, out int nUserId)
        {
            nUserId = 0;
            int count = Transfers.Count("CRIBBINTO={0} AND (TRANSFERSTATUS IS NULL OR TRANSFERSTATUS < 3)", cribBinTo);
            if (count > 0)
            {
                Transfers first = Transfers.GetFirst("CRIBBINTO={0} AND (TRANSFERSTATUS IS NULL OR TRANSFERSTATUS < 3)", "COUNTER", cribBinTo);
                if (first != null)
                {
                    int.TryParse(first.OrderingEmployee, out nUserId);
                }
            }
            return count;
        }
    }
}
