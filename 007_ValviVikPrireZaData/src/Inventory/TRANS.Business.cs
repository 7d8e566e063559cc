using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Csla;
using Csla.WORMapper;

using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The rest of TRANS: its status and usage kinds, the rows it names, the update event, batch
    /// ids and the bin quantities seen through the bin's transactions in date order.
    /// </summary>
    public partial class TRANS
    {
        /// <summary>
        /// Stored in Status. An in-progress transaction is one whose manager has not finished it.
        /// </summary>
        public enum TransStatus
        {
            Completed = 0,
            Inprogress = 1
        }

        /// <summary>
        /// Further Status values: a transaction completed after a later one had already moved the
        /// bin is stale.
        /// </summary>
        public enum TransactionStatusStatuses
        {
            COMPLETED = 0,
            INPROGRESS = 1,
            STALE_COMPLETED = 2
        }

        /// <summary>
        /// Stored as a byte in UsageType: whether the transaction counts as usage of its bin.
        /// </summary>
        public enum TransactionUsageTypes
        {
            USAGE_NONE = 0,
            USAGE_COUNT = 1
        }

        /// <summary>
        /// Which neighbour GetTrans looks for: PushBack the transaction before the date, PushFront
        /// the one after it.
        /// </summary>
        public enum Direction
        {
            PushBack = 0,
            PushFront = 1
        }

        #region Update event

        [Serializable]
        public class TransactionEventArgs : EventArgs
        {
            public TransactionEventArgs(TRANS transaction)
            {
                Transaction = transaction;
            }

            public TRANS Transaction { get; private set; }
        }

        public delegate void TransactionEventHandler(object sender, TransactionEventArgs args);

        /// <summary>
        /// Raised after each transaction row is written.
        /// </summary>
        public static event TransactionEventHandler OnTransUpdate;

        protected override void OnSaved(TransactionContext transaction)
        {
            base.OnSaved(transaction);
            TransactionEventHandler handler = OnTransUpdate;
            if (handler != null)
            {
                handler(this, new TransactionEventArgs(this));
            }
        }

        #endregion

        #region Creating

        /// <summary>
        /// A new transaction of the given code dated transDate, not yet saved. Its kind (Type)
        /// comes from the code's TRANSTYPE row and its employee is the current user.
        /// </summary>
        public static TRANS Create(string code, DateTime transDate)
        {
            TRANS t = TRANS.Create();
            t.Transdate = transDate;
            t.TypeDescription = code;
            if (!string.IsNullOrEmpty(code))
            {
                TransType tt = TransType.Get(code);
                if (tt != null)
                {
                    t.Type = tt.TransTypeMember;
                }
            }
            string userId = EMPLOYEE.GetCurrentUserId();
            if (!string.IsNullOrEmpty(userId))
            {
                t.Employee = userId;
            }
            return t;
        }

        /// <summary>
        /// The same for a bin: crib, bin, item, bin quantity and consignment come from it.
        /// </summary>
        public static TRANS Create(STATION bin, string code, DateTime transDate)
        {
            TRANS t = Create(code, transDate);
            if (bin != null)
            {
                t.CribBin = bin.CribBin;
                t.Crib = bin.Crib;
                t.Bin = bin.Bin;
                t.Item = bin.Item;
                t.Binqty = bin.BinQuantity;
                t.Consignment = bin.Consignment;
                t.LotNo = bin.StationLotNo;
                t._stationObject = bin;
            }
            return t;
        }

        /// <summary>
        /// The same, dated now.
        /// </summary>
        public static TRANS Create(STATION bin, string code)
        {
            return Create(bin, code, Csla.WORMapper.Util.DateTimeHelper.Now);
        }

        /// <summary>
        /// A transaction for a bin whose code the caller sets.
        /// </summary>
        public static TRANS Create(STATION bin)
        {
            return Create(bin, string.Empty);
        }

        #endregion

        #region Related rows

        [NonSerialized]
        [NotUndoable]
        private STATION _stationObject;

        /// <summary>
        /// The bin of the transaction, loaded on first use and again when CribBin changes.
        /// </summary>
        [Browsable(false)]
        public STATION StationObject
        {
            get
            {
                if (string.IsNullOrEmpty(_cribBin))
                {
                    return null;
                }
                if (_stationObject == null || !string.Equals(_stationObject.CribBin, _cribBin))
                {
                    _stationObject = STATION.Get(_cribBin);
                }
                return _stationObject;
            }
        }

        [Browsable(false)]
        public INVENTRY InventoryObject
        {
            get { return string.IsNullOrEmpty(_item) ? null : INVENTRY.Get(_item); }
        }

        [Browsable(false)]
        public string EmployeeName
        {
            get { return EmployeeNameOf(_employee); }
        }

        [Browsable(false)]
        public string IssuedToName
        {
            get { return EmployeeNameOf(_issuedTo); }
        }

        private static string EmployeeNameOf(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            EMPLOYEE e = EMPLOYEE.Get(id);
            return e == null ? null : e.Name;
        }

        /// <summary>
        /// The detail rows (reason codes and the like) of this transaction.
        /// </summary>
        [Browsable(false)]
        public IList<TRANSDETAIL> TransDetailList
        {
            get { return TRANSDETAIL.GetList("TRANSNO={0}", "TRANSDETAILID", _transnumber); }
        }

        #endregion

        #region Prices

        /// <summary>
        /// The unit price the transaction was made at: Cost over Quantity, or null without a
        /// quantity.
        /// </summary>
        [Browsable(false)]
        public decimal? OriginalPrice
        {
            get
            {
                if (_cost == null || _quantity.GetValueOrDefault() == 0)
                {
                    return null;
                }
                return _cost.Value / _quantity.Value;
            }
        }

        /// <summary>
        /// The bin's present issue price, or null when the bin is gone.
        /// </summary>
        [Browsable(false)]
        public decimal? CurrentPrice
        {
            get { return StationObject == null ? (decimal?)null : StationObject.IssuePrice; }
        }

        #endregion

        #region Kinds

        /// <summary>
        /// True when the transaction's code (TypeDescription) is the given one, e.g. "ISSUE".
        /// </summary>
        public bool IsType(string code)
        {
            return string.Equals(_typeDescription, code, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A transaction may be cancelled when it is finished and its bin still exists.
        /// </summary>
        public bool IsCancelAllowed()
        {
            return _status != (short)TransStatus.Inprogress && StationObject != null;
        }

        /// <summary>
        /// Leaves out the transactions still in progress.
        /// </summary>
        public static void AppendTransactionFilter(SQLFilterBuilder filter)
        {
            if (filter.GetFilterString().Length > 0)
            {
                filter.Insert(0, "(");
                filter.Append(") AND ");
            }
            filter.AppendFormat("(STATUS IS NULL OR STATUS<>{0})", (short)TransStatus.Inprogress);
        }

        #endregion

        #region Batch ids

        /// <summary>
        /// Writes this transaction under the batch id of owner. The first transaction of a batch
        /// gives the batch its id: its own transaction number.
        /// </summary>
        public void UpdateAndSetBatchId(TransactionContext context, IBatchId owner)
        {
            UpdateAndSetBatchId(context, this, owner);
        }

        /// <summary>
        /// Writes businessObject (a TRANS, a Transfers row or any row with a BatchId property)
        /// under the batch id of owner. When owner has none yet, the row is written first and its
        /// key becomes the batch id of both.
        /// </summary>
        public static void UpdateAndSetBatchId(TransactionContext context, ISimpleTransaction businessObject, IBatchId owner)
        {
            if (owner.BatchId == null)
            {
                businessObject.Update(context);
                Csla.WORMapper.Util.IPrimaryKey key = businessObject as Csla.WORMapper.Util.IPrimaryKey;
                if (key != null)
                {
                    owner.BatchId = Convert.ToInt32(key.GetPrimaryKeyValue());
                }
            }
            if (SetBatchId(businessObject, owner.BatchId))
            {
                businessObject.Update(context);
            }
        }

        /// <summary>
        /// Returns true when the row's batch id changed.
        /// </summary>
        private static bool SetBatchId(object row, int? batchId)
        {
            TRANS t = row as TRANS;
            if (t != null)
            {
                if (t.BatchId == batchId) return false;
                t.BatchId = batchId;
                return true;
            }
            Transfers tr = row as Transfers;
            if (tr != null)
            {
                if (tr.TransferBatchId == batchId) return false;
                tr.TransferBatchId = batchId;
                return true;
            }
            System.Reflection.PropertyInfo p = row.GetType().GetProperty("BatchId");
            if (p != null && p.CanWrite && p.PropertyType == typeof(int?))
            {
                if (object.Equals(p.GetValue(row, null), batchId)) return false;
                p.SetValue(row, batchId, null);
                return true;
            }
            return false;
        }

        #endregion

        #region Bin quantity through the transactions

        /// <summary>
        /// When true, batch transactions dated in the past are fitted into the bin's transaction
        /// history (app setting SyncBatchTrans).
        /// </summary>
        public static bool SyncBatchTrans
        {
            get { return string.Equals(System.Configuration.ConfigurationManager.AppSettings["SyncBatchTrans"], "true", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// The bin's transaction just before (PushBack) or just after (PushFront) transDate.
        /// lBinQty gets its bin quantity and Quantity its quantity; false when there is none.
        /// </summary>
        public static bool GetTrans(DateTime transDate, ref int? lBinQty, string strCribBin, ref int Quantity, Direction bDirection)
        {
            TRANS t = bDirection == Direction.PushBack
                ? TRANS.GetFirst("CRIBBIN={0} AND TRANSDATE<{1}", "TRANSDATE DESC, TRANSNUMBER DESC", strCribBin, transDate)
                : TRANS.GetFirst("CRIBBIN={0} AND TRANSDATE>{1}", "TRANSDATE, TRANSNUMBER", strCribBin, transDate);
            if (t == null)
            {
                return false;
            }
            lBinQty = t.Binqty;
            Quantity = t.Quantity.GetValueOrDefault();
            return true;
        }

        /// <summary>
        /// The bin quantity at transDate: that of the last transaction at or before it. Returns 1
        /// when one was found (lTranBinQty set), else 0.
        /// </summary>
        public static int GetCurrentTrans(DateTime transDate, string strCribBin, ref int? lTranBinQty, int lStationQty)
        {
            TRANS t = TRANS.GetFirst("CRIBBIN={0} AND TRANSDATE<={1}", "TRANSDATE DESC, TRANSNUMBER DESC", strCribBin, transDate);
            if (t == null || t.Binqty == null)
            {
                return 0;
            }
            lTranBinQty = t.Binqty;
            return 1;
        }

        /// <summary>
        /// For a transaction of lQuantity dated transDate: lStationQty gets the bin's present
        /// quantity and lTranBinQty the bin quantity the transaction leaves at its date (the
        /// quantity before it plus lQuantity). Returns 1 when the bin has transactions after
        /// transDate, so that they must be fitted, else 0.
        /// </summary>
        public static int GetStationAndTransBinQty(DateTime transDate, string strCribBin, ref int? lTranBinQty, ref int lStationQty, int lQuantity)
        {
            STATION s = STATION.Get(strCribBin);
            if (s == null)
            {
                return 0;
            }
            lStationQty = s.BinQuantity.GetValueOrDefault();
            if (TRANS.Count("CRIBBIN={0} AND TRANSDATE>{1}", strCribBin, transDate) == 0)
            {
                return 0;
            }
            int? before = null;
            if (GetCurrentTrans(transDate, strCribBin, ref before, lStationQty) == 0)
            {
                before = 0;
            }
            lTranBinQty = before.GetValueOrDefault() + lQuantity;
            return 1;
        }

        #endregion
    }
}
