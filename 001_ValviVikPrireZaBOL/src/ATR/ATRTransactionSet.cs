using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Media;

using Csla;
using Csla.Validation;
using Csla.WORMapper;
using Csla.DataPortalClient;
using WelsaZa;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.ATR
{
  [Serializable()]
  public class ATRTransactionSet : TransactionableObject<ATRTransactionSet>, IBatchId
  {
    private const int DEFAULT_RETRIES = 3;

    public static ATRTransactionSet Create()
    {
      ATRTransactionSet set = Csla.DataPortal.Create<ATRTransactionSet>();
      set.LoadProperty(TransactionListProperty, ATRTransactionList.Create());
      return set;
    }

    protected ATRTransactionSet()
    {
      // Suppress IDataErrorInfo since we do not display this object directly on a form
      DisableIEditableObject = true;

      // The new approach is to process individual transactions, and handle exceptions inside loop
      // as opposed to processing the entire set in a transaction. Don't want to AutoBegin.
      AutoBeginTrans = false;
    }

    #region  Business Methods

    #region Properties

    private static PropertyInfo<string> DeviceIDProperty = RegisterProperty<string>(new PropertyInfo<string>("DeviceID"));
    /// <summary>
    /// Identifies the source of the transactions.
    /// Usually the device ID of the transaction set
    /// </summary>
    public string DeviceID
    {
      get { return GetProperty<string>(DeviceIDProperty); }
      set { SetProperty<string>(DeviceIDProperty, value); }
    }

    private bool _checkForDuplicates = true;
    /// <summary>
    /// Whether or not to check for duplicates
    /// </summary>
    public bool CheckForDuplicates
    {
      get { return _checkForDuplicates; }
      set { _checkForDuplicates = value; }
    }


    private static PropertyInfo<ATRTransactionList> TransactionListProperty = RegisterProperty<ATRTransactionList>(new PropertyInfo<ATRTransactionList>("TransactionList"));
    public ATRTransactionList TransactionList
    {
      get { return GetProperty<ATRTransactionList>(TransactionListProperty); }
    }

    private static PropertyInfo<int> ProcessingDelayProperty = RegisterProperty<int>(new PropertyInfo<int>("ProcessingDelay", "ProcessingDelay", 600));
    /// <summary>
    /// delay between processing to allow settling of prireza transactions
    /// </summary>
    public int ProcessingDelay
    {
      get { return GetProperty<int>(ProcessingDelayProperty); }
      set { SetProperty<int>(ProcessingDelayProperty, value);}
    }
    #region ATRMaxTransRetry

    private static int _nMaxRetryCount = 0;

    public static int MaxRetryCount
    {
      get
      {
        // Zero marks "not yet read"; the value is computed once per process and held in a static.
        // A configured value must be positive and is capped, so "10" gives 3 and "0" or text gives
        // 3.
        if (_nMaxRetryCount == 0)
        {
          int retryCount;
          string value = ConfigurationManager.AppSettings["ATRMaxTransRetry"];
          if (!String.IsNullOrEmpty(value) && int.TryParse(value, out retryCount) && retryCount > 0)
          {
            // Caps at 3
            retryCount = Math.Min(DEFAULT_RETRIES, retryCount);
          }
          else
          {
            retryCount = DEFAULT_RETRIES;
          }

          _nMaxRetryCount = retryCount;
        }

        return _nMaxRetryCount;
      }
    }
    #endregion
    #region ATRTransRetrySQLExceptions

    private static bool? _bRetrySQLExceptions = null;
    /// <summary>
    /// Checks the config and returns a boolean. Set to text 'True' to retry on any SQLException.
    /// </summary>
    public static bool RetrySQLExceptions
    {
      get
      {
        if (!_bRetrySQLExceptions.HasValue)
        {
          string value = ConfigurationManager.AppSettings["ATRTransRetrySQLExceptions"];
          // Any value other than "true" in any casing, including a missing key, reads as false.
          _bRetrySQLExceptions = bool.TrueString.Equals(value, StringComparison.InvariantCultureIgnoreCase);
        }
        return _bRetrySQLExceptions.Value;
      }
    }
    #endregion

    #endregion

    #region Implement IBatchLogId

    private static PropertyInfo<int?> BatchIdProperty = RegisterProperty<int?>(new PropertyInfo<int?>("BatchId"));
    /// <summary>
    /// Gets and sets the unique id of a batchlog written to the database
    /// </summary>
    public int? BatchId
    {
      get { return GetProperty<int?>(BatchIdProperty); }
      set { SetProperty<int?>(BatchIdProperty, value); }
    }

    private static PropertyInfo<int?> TransactionBatchIdProperty = RegisterProperty<int?>(new PropertyInfo<int?>("TransactionBatchId"));
    /// <summary>
    /// Gets and sets the unique id of the transaction set associated with a batchlog written to the database
    /// </summary>
    public int? TransactionBatchId
    {
      get { return GetProperty<int?>(TransactionBatchIdProperty); }
      set { SetProperty<int?>(TransactionBatchIdProperty, value); }
    }
    #endregion

    #endregion

    #region DataPortal hooks


    #region [Transactional] Update

    /// <summary>
    /// Process the transactions of the set
    /// </summary>
    /// <param name="context"></param>
    public override void Update(TransactionContext context)
    {
      if (CheckForDuplicates)
      {
        CheckForDuplicateUpload(context);
      }

      // The bound is re-read every pass because the weigh-station checks insert split-off
      // transactions after index i, and those must also be processed in this loop.
      for (int i = 0; i < TransactionList.Count; i++)
      {
        ATRTransaction t = TransactionList[i];

        CheckForWeighStationReturn(context, t);

        CheckWeighStationIssue(context, t, i);

        StaticLogger<Diagnostics.Debug>.LogDebug("ATRTransactionSet: Processing transaction: Device: '{0}', Sequence {1}, CribBin {2}, type {3}", 
          DeviceID, t.DeviceSequenceNo, t.CribBin, t.TransType);

        // Only process new transactions. A fully processed transaction that merely failed to log 
        // will have TransNumber set so the processing here will be skipped.
        if (t.TransNumber.GetValueOrDefault() == 0 && t.BatchLogNo.GetValueOrDefault() == 0)
        {
          if (context.TransactionInProgress)
          {
            // Context provides a transaction, create no new ones
            t.Update(context, this);
          }
          else
          {
            // No params sent in, create new context, retry if deadlock etc.
            ATRTransaction transClone = null;

            for (int retries = 0; retries < MaxRetryCount; retries++)
            {
              // Each attempt works on a fresh clone, so a rolled-back attempt leaves no partial
              // results on the list entry; the clone replaces it only after a commit.
              transClone = t.Clone();

              using (TransactionContext context2 = BeginTransaction())
              {
                try
                {
                  transClone.Update(context2, this);
                  // Also write a batchlog
                  transClone.WriteToBatchLog(context2, this);

                  context2.Commit();

                  StaticLogger<Diagnostics.Debug>.LogDebug("ATRTransactionSet: Processing complete:    Device: '{0}', Sequence {1}, CribBin {2}, type {3}",
                   DeviceID, t.DeviceSequenceNo, t.CribBin, t.TransType);

                  // Replace t with transClone for continued processing below
                  TransactionList[i] = transClone;

                  // Escape retry loop
                  break;
                }
                catch (Exception e)
                {
                  context2.Rollback(e);

                  // Attempt to reset/clear error result of previous attempt
                  transClone.TransNumber = null;

                  // The last attempt never retries, so with MaxRetryCount 3 there are at most
                  // three attempts, and non-retryable errors stop after the first.
                  if (retries < MaxRetryCount - 1 && IsRetryException(context, e))
                  {
                    // Deadlock, try again
                    StaticLogger<Diagnostics.Debug>.LogDebug("ATRTransactionSet: Attempt #{0} failed, retrying: Device: '{1}', Sequence {2}, Message '{3}'",
                    retries + 1, DeviceID, transClone.DeviceSequenceNo, e.GetErrorMessageWithSource());

                    try
                    {
                      // Reset the transaction before the next attempt
                      t.Reset();
                      continue;
                    }
                    catch (Exception re)
                    {
                      StaticLogger<Diagnostics.Debug>.LogDebugException("ATRTransactionSet: Exception during reset attempt", re.GetInnermostException());
                    }
                  }

                  // Reached when no retry follows, or when Reset throws; the loop then ends.
                  t.ErrorMessage = e.GetErrorMessageWithSource();
                  break;
                }
              }
            }

            // A zero TransNumber after the loop means no attempt committed; the original t,
            // carrying ErrorMessage, is logged as a failure in its own transaction.
            if (transClone.TransNumber.GetValueOrDefault() == 0)
            {
              StaticLogger<Diagnostics.Debug>.LogDebug("ATRTransactionSet: Transaction failed:     Device: '{0}', Sequence {1}, CribBin {2}, type {3}, Message '{4}'", DeviceID, t.DeviceSequenceNo, t.CribBin, t.TransType, t.ErrorMessage);

              using (TransactionContext context2 = BeginTransaction())
              {
                // Make a batchlog that indicates failure
                t.WriteToBatchLog(context2, this);
                context2.Commit();
              }
            }
          }
        }
        else
        {
          EventLog.LogAnEvent("Unable to process transaction set due to duplicates in Bachlog for Device: '{0}', Sequence {1}, TransNumber {2}, BatchLogNo {3}",
            EventLogTypes.Error, "Trans", "", new object[] { DeviceID, t.DeviceSequenceNo, t.TransNumber.GetValueOrDefault(), t.BatchLogNo.GetValueOrDefault() });
          StaticLogger<Diagnostics.Debug>.LogDebug("Unable to process transaction set due to duplicates in Bachlog for Device: '{0}', Sequence {1}, TransNumber {2}, BatchLogNo {3}",
            DeviceID, t.DeviceSequenceNo, t.TransNumber.GetValueOrDefault(), t.BatchLogNo.GetValueOrDefault());
        }
      }
    }
    #endregion

    /// <summary>
    /// Checks the innermost exception. A PersistenceException always retries; database errors retry
    /// only when ATRTransRetrySQLExceptions is on.
    /// </summary>
    internal static bool IsRetryException(TransactionContext context, Exception e)
    {
      e = e.GetInnermostException(); // In case Wilson wraps it in a general exception
      bool bRet = false;


      // Only retry if other Exceptions were ruled out
      if (e is PersistenceException)
      {
        // Most likely a deadlock
        bRet = true;
      }
      else if (RetrySQLExceptions)
      {
        if (e is System.Data.Common.DbException)
        {
          bRet = true;
        }
        else if (context.IsOracleDatabase() && e.GetType().FullName.StartsWith("Oracle.DataAccess"))
        {
          // May or may not derive from DbException
          bRet = true;
        }
      }

      return bRet;
    }

    private void CheckForWeighStationReturn(TransactionContext context, ATRTransaction t)
    {
      // Only returns of more than one unit with no checkout assigned are spread over open
      // checkouts.
      if (t.CheckOutNo.GetValueOrDefault(0) == 0 && t.Quantity > 1)
      {
        // Returning multiple tools that cannot be matched against an open checkout. Check 
        // if the station in question allows returns to the weighting station and act accordingly
        if (t.TransType == ATRTransType.Return || t.TransType == ATRTransType.ReturnNew)
        {
          // Check crib config
          Crib crib = Crib.GetCachedCrib(t.Crib);
          if (crib.IsCribType(CribTypes.DispensableInventory) || crib.IsCribType(CribTypes.Consumables) || crib.IsCribType(CribTypes.WeighStation) || crib.IsCribType(CribTypes.WeighInventory) || crib.IsCribType(CribTypes.Cassetes))
          {
            // Allocate the return over the open checkouts, most relevant first
            AllocateWeighStationReturn(t);
          }

        }
      }
    }

    private void CheckWeighStationIssue(TransactionContext context, ATRTransaction t, int index)
    {
      if (t.TransType == ATRTransType.Issue)
      {
        // Issuing multiple tools from a weighing station bin that does not hold the Quantity.
        // Check if the transaction needs to be limited to the bin quantity, and the rest spun off as a new transaction.

        // Eg: the bin has a bin quantity of 20, issue 100, change the issue quantity to 20 and spin off
        // an issue of 80 to the bin.
        Crib crib = Crib.GetCachedCrib(t.Crib);
        if (!String.IsNullOrEmpty(t.CribBin)) // avoid exception, should never happen for weigh station cribs
        {
          if (crib.IsCribType(CribTypes.DispensableInventory) || crib.IsCribType(CribTypes.Consumables) || crib.IsCribType(CribTypes.WeighStation) || crib.IsCribType(CribTypes.WeighInventory) || crib.IsCribType(CribTypes.Cassetes))
          {
            STATION station = STATION.Get(t.CribBin);
            int newBinquantity = station.BinQuantity.GetValueOrDefault(0);

            // apply the effects of elements in the batch that have already been written to the database
            for (int i = 0; i < index; i++)
            {
              ATRTransaction tPrevious = this.TransactionList[i];
              if (String.Equals(tPrevious.CribBin, t.CribBin))
              {
                int sign = (tPrevious.TransType == ATRTransType.Issue) ? (-tPrevious.Quantity) : tPrevious.Quantity;
                newBinquantity += sign;
              }
            }

            int maxload = t.Quantity;
            // Splits only when the bin holds something and less than requested. For example, a bin
            // of 20 and an issue of 100 gives an issue of 20 here and an inserted issue of 80.
            if (!(newBinquantity <= 0 || maxload <= newBinquantity))
            {
              // Limit this transaction to the bin quantity, and spin off the overage as a new transaction
              ATRTransaction tSplit = t.Split(newBinquantity);
              this.TransactionList.Insert(index + 1, tSplit);
            }
          }
        }
      }
    }

    private void AllocateWeighStationReturn(ATRTransaction t)
    {
      WORMapperReadOnlyListBase<CHECKOUT> eligibilityList = GetEligibleCheckOutList(t);

      if (eligibilityList.Count > 1)
      {
        var sortedList = new List<CHECKOUT>(eligibilityList);
        // Orders checkouts as same bin first, then same crib, then the rest, with lower Id first
        // within each group.
        sortedList.Sort(delegate(CHECKOUT x, CHECKOUT y)
        {
          // Select primarily on CribBin, secondarily on CribOf
          if (string.Equals(t.CribBin, x.CribBin) && string.Equals(t.CribBin, y.CribBin))
          {
            return x.Id.CompareTo(y.Id); // FIFO
          }
          if (string.Equals(t.CribBin, x.CribBin))
          {
            return -1;
          }
          else if (string.Equals(t.CribBin, y.CribBin))
          {
            return 1;
          }
          else if (STATION.CribOf(t.CribBin) == STATION.CribOf(x.CribBin) && STATION.CribOf(t.CribBin) == STATION.CribOf(y.CribBin))
          {
            return x.Id.CompareTo(y.Id); // FIFO
          }
          else if (STATION.CribOf(t.CribBin) == STATION.CribOf(x.CribBin))
          {
            return -1;
          }
          else if (STATION.CribOf(t.CribBin) == STATION.CribOf(y.CribBin))
          {
            return 1;
          }

          return x.Id.CompareTo(y.Id); // FIFO
        });

        // Spin it off if we find a partial return
        if (t.Quantity > sortedList[0].Quantity)
        {
          ATRTransaction tPivot = t;

          // Add as many checkouts possible to this transaction, spin off new transactions on exceeding the unallocated quantity,
          // that will later be processed in the rest of this set of transactions
          foreach (CHECKOUT co in sortedList)
          {
            // Quantity already assigned to this checkout by other entries in the batch is
            // subtracted, so two returns never overfill one checkout.
            int unallocatedQuantity = UnallocatedQuantity(co);

            if (unallocatedQuantity > 0)
            {
              if (tPivot.Quantity > unallocatedQuantity)
              {
                ATRTransaction tSplit = tPivot.Split(unallocatedQuantity);
                tPivot.CheckOutNo = co.Id;
                this.TransactionList.Insert(this.TransactionList.IndexOf(tPivot) + 1, tSplit);
                // The split remainder becomes the pivot and goes on to the next checkout. If
                // checkouts run out, it stays unassigned.
                tPivot = tSplit;
              }
              else
              {
                // The rest fits into this checkout
                tPivot.CheckOutNo = co.Id;
                break;
              }
            }
          }
        }
      }
    }

    private static WORMapperReadOnlyListBase<CHECKOUT> GetEligibleCheckOutList(ATRTransaction t)
    {
      return WORMapperBusinessBase<CHECKOUT>.GetReadOnlyList(
        "EMPLOYEE={0} AND (CRIBBIN={1} OR ITEM={2})",
        "ID", // FIFO order, the caller sorts by priority
        t.EmployeeID, t.CribBin, t.ItemNumber);
    }

    /// <summary>
    /// Determine how much can still be attributed to a checkout
    /// </summary>
    /// <param name="co">The checkout, whose actual quantity to compare the quantities assigned so far in the batch being processed now</param>
    /// <returns>CHECKOUT.Quantity, less the quantity allocated to it by transactions in the local batch</returns>
    private int UnallocatedQuantity(CHECKOUT co)
    {
      return co.Quantity.GetValueOrDefault(0)

        - this.TransactionList.Sum(x =>

          (x.CheckOutNo != co.Id ?
                0 :
                x.Quantity));
    }

    /// <summary>
    /// Go through the batchlog, for the DEVICEID, and see if any of the transactions we are attempting to upload here
    /// were already logged, matching on the device sequence number
    /// </summary>
    /// <param name="context">the sql connection</param>
    private void CheckForDuplicateUpload(TransactionContext context)
    {
      List<ATRTransaction> localBatch = new List<ATRTransaction>(TransactionList);
      localBatch.Sort(delegate(ATRTransaction x, ATRTransaction y)
      {
        return x.DeviceSequenceNo.CompareTo(y.DeviceSequenceNo);
      });

      // Min throws on an empty list, so an empty TransactionList fails here whenever
      // CheckForDuplicates is on.
      DateTime minTransDate = TransactionList.Min(x => x.TransDate);
      int minDeviceSequenceNo = TransactionList.Min(x => x.DeviceSequenceNo);

      IList<BatchLog> records = WORMapperBusinessBase<BatchLog>.GetReadOnlyList(
        "BATCHDEVICEID={0} AND BATCHSEQUENCENO >={1} AND BATCHTRANSDATE>={2}",
        "BATCHSEQUENCENO",
        this.DeviceID, minDeviceSequenceNo, minTransDate);

      // Both lists are ordered by device sequence number, so a single merge pass matches each
      // local transaction to any batchlog row with the same number and copies its BatchLogNo; a
      // nonzero BatchLogNo later makes Update skip that transaction.
      SimpleMergeEngine<ATRTransaction, BatchLog>.DoMerge(localBatch, records,
        // These two functions  must operate consistently
        (x, y) => x.DeviceSequenceNo.CompareTo(y.BatchSequenceNo),
        (x, y) => x.BatchLogNo = y.BatchLogNo);

    }
  }
  #endregion
}
