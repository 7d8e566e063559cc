/*
 * Uploads a device's RFID transactions, saving each one and recording it in the batch log, with
 * retries for transient failures. Update first settles the DeviceID, taking it from the
 * transactions when they all share one. It then matches the upload against batch log rows already
 * stored for that device, so that entries already recorded are skipped. Each remaining transaction
 * either joins a caller's open transaction or runs on a clone in its own transaction, retried up
 * to MaxRetryCount times. A transaction that never gets a number is written to the batch log with
 * its error message in a separate transaction.
 */
using Csla;
using System.Collections.Generic;
using System;
using ValviVik.PrireZa.BOL.Diagnostics;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using Csla.WORMapper;
using System.Linq;
using Csla.WORMapper.Util;
using Csla.Validation;
using System.Configuration;

namespace ValviVik.PrireZa.BOL.ATR
{
	[Serializable]
	public class RFIDTransactionList : ManagedRootList<RFIDTransaction>
	{
		internal static RFIDTransactionList Create() { return new RFIDTransactionList(); }
	}

	[Serializable]
	public class RFIDTransactionSet : TransactionableObject<RFIDTransactionSet>, IBatchId
	{
		private const  	int                   					DEFAULT_RETRIES = 3;
		/// <summary>
		/// Zero means not yet read; MaxRetryCount fills it once from configuration, and the value
		/// is shared by all instances.
		/// </summary>
		private static 	int 									_nMaxRetryCount = 0;

    #region Business Methods


		#region Property Fields
		private static PropertyInfo<string>       				DeviceIDProperty						= RegisterProperty<string>(new PropertyInfo<string>("DeviceID"));
		private static PropertyInfo<RFIDTransactionList>        TransactionListProperty                 = RegisterProperty<RFIDTransactionList>(new PropertyInfo<RFIDTransactionList>("TransactionList"));
		/// <summary>
		/// Starts at 600 unless set.
		/// </summary>
		private static PropertyInfo<int>						ProcessingDelayProperty					= RegisterProperty<int>(new PropertyInfo<int>("ProcessingDelay", "ProcessingDelay", 600));
		private static PropertyInfo<int?>						BatchIdProperty							= RegisterProperty<int?>(new PropertyInfo<int?>("BatchId"));
		private static PropertyInfo<int?>						TransactionBatchIdProperty              = RegisterProperty<int?>(new PropertyInfo<int?>("TransactionBatchId"));
		private static PropertyInfo<BinQuantityOption>			BinQuantityOptionProperty               = RegisterProperty<BinQuantityOption>(new PropertyInfo<BinQuantityOption>("BinQuantityOption"));
		#endregion

		
		#region Property Accessors

		public string DeviceID
		{
			get { return GetProperty(DeviceIDProperty); }
			set { SetProperty(DeviceIDProperty, value); }
		}

		public RFIDTransactionList TransactionList
		{
			get { return GetProperty(TransactionListProperty); }
		}

		public int ProcessingDelay
		{
			get { return GetProperty(ProcessingDelayProperty); }
			set { SetProperty(ProcessingDelayProperty, value); }
		}

		public int?	BatchId
		{
			get { return GetProperty(BatchIdProperty); }
			set { SetProperty(BatchIdProperty, value); }
		}

		public int? TransactionBatchId
		{
			get { return GetProperty(TransactionBatchIdProperty); }
			set { SetProperty(TransactionBatchIdProperty, value); }
		}

		public BinQuantityOption BinQuantityOption
		{
			get { return GetProperty(BinQuantityOptionProperty); }
			set { SetProperty(BinQuantityOptionProperty, value); }
		}

		#endregion // Property Accessors
		#endregion // Business Methods


		#region Constructors
		protected RFIDTransactionSet()
		{
			/* Require use of factory method */
			DisableIEditableObject = true;
			AutoBeginTrans = false;
		}
		#endregion // Constructors


		[RunLocal]
		protected override void DataPortal_Create()
		{
			LoadProperty(TransactionListProperty, RFIDTransactionList.Create());
		}

		/// <summary>
		/// The ATRMaxTransRetry setting can only lower the count: '5' gives 3, '2' gives 2, and an
		/// empty, non-numeric, zero or negative value gives 3. The result is always 1 to 3, so the
		/// retry loop in Update runs at least once.
		/// </summary>
		public static int MaxRetryCount
		{
			get
			{
				if (_nMaxRetryCount == 0)
				{
					int nResult;
					string sMaxRetryCount = ConfigurationManager.AppSettings["ATRMaxTransRetry"];
					if (!string.IsNullOrEmpty(sMaxRetryCount) && (int.TryParse(sMaxRetryCount, out nResult) && nResult > 0)) {	// gotta be  > 0
						nResult = Math.Min(DEFAULT_RETRIES, nResult);
					}
					else {
						nResult = DEFAULT_RETRIES;
					}
					_nMaxRetryCount = nResult;
				}
				return _nMaxRetryCount;
			}
		}

		/// <summary>
		/// True only when BinQuantityOption is not Incremental and the crib is Standard, KeySuite,
		/// Mini or VTT; GetCachedCrib is called only in the non-incremental case.
		/// </summary>
		public bool ComputeBinQuantityFromTags(int nCrib)
		{
			bool bResult = false;
			if (BinQuantityOption != BinQuantityOption.Incremental) {
				Crib crib = Crib.GetCachedCrib(nCrib);
				if (crib.IsCribType(CribTypes.Standard) || crib.IsCribType(CribTypes.KeySuite) || crib.IsCribType(CribTypes.Mini) || crib.IsCribType(CribTypes.VTT)) {
					// SingleTag Options only supported on crib types with ID Read Runtimes
					bResult = true;
				}
				else
				{
					bResult = false;
				}
			}
			return bResult;
		}

		public override void Update(TransactionContext context)
		{
			CheckDeviceID();
			CheckForDuplicateUpload(context);
			for (int i = 0; i < TransactionList.Count; i++)
			{
				RFIDTransaction item = TransactionList[i];
				// A transaction number or a batch log number means the entry was already handled,
				// either earlier or as matched by CheckForDuplicateUpload, so it is skipped.
				if (item.TransNumber.GetValueOrDefault() == 0 && item.BatchLogNo.GetValueOrDefault() == 0)
				{
					StaticLogger<Debug>.LogDebug("RFIDTransactionSet: Processing transaction: Device: '{0}', Sequence {1}, RFIDNo {2}, type {3}", item.DeviceID, item.DeviceSequenceNo, item.RFIDNo, item.TransType);
					// In a caller's transaction there is no clone and no retry: the item writes
					// into that transaction and any exception propagates.
					if (context.TransactionInProgress)
					{
						item.Update(context, this); // Throw on error
						item.WriteToBatchLog(context, this);
					}
					else
					{
						RFIDTransaction clonedItem = null;
						for (int j = 0; j < MaxRetryCount; j++)
						{
							#region Handle Transient Errors
							// A fresh clone is taken on each attempt so that state from a failed
							// attempt is not carried forward; the original item is reset before a
							// retry.
							clonedItem = item.Clone();
							using (TransactionContext utCtx = BeginTransaction())
							{
								try
								{
									clonedItem.Update(utCtx, this);	// Throw on error
									clonedItem.WriteToBatchLog(utCtx, this);

									utCtx.Commit();
									StaticLogger<Debug>.LogDebug("RFIDTransactionSet: Transaction complete:   Device: '{0}', Sequence {1}, RFIDNo {2}, type {3}, Trans#{4}, BatchLog#{5}", item.DeviceID, item.DeviceSequenceNo, item.RFIDNo, item.TransType, clonedItem.TransNumber, clonedItem.BatchLogNo);
									TransactionList[i] = clonedItem; // Success
									break;
								}
								catch (Exception ex)
								{
									utCtx.Rollback(ex);
									// Clearing the number makes the check after the loop see
									// failure even if the rolled-back attempt had set one.
									clonedItem.TransNumber = null;
									// A retry needs an attempt left and IsRetryException agreeing.
									// With 3 retries, only attempts j=0 and j=1 can retry, and j=2
									// always falls through to record the error.
									if (j < (MaxRetryCount - 1) && ATRTransactionSet.IsRetryException(context, ex))
									{
										// If we get this far, it means we want to retry
										StaticLogger<Debug>.LogDebug("RFIDTransactionSet: Attempt #{0} failed, retrying: Device: '{1}', Sequence {2}, Message '{3}'", j + 1, clonedItem.DeviceID, clonedItem.DeviceSequenceNo, WxException.GetErrorMessageWithSource(ex));
										try
										{
											item.Reset();
											continue;
										}
										catch (Exception ex1)
										{
											StaticLogger<Debug>.LogDebugException("RFIDTransactionSet: Exception during reset attempt", ExceptionHelper.GetInnermostException(ex1));
										}
									}
									// Not a transient error, the last attempt, or the reset failed: give the error message back to the user
									item.ErrorMessage = WxException.GetErrorMessageWithSource(ex); // Main error condition path, must catch 
									break;
								}
							}
							#endregion
						}


						// clonedItem is never null here because MaxRetryCount is at least 1. The
						// failure entry is written from the original item, which carries the
						// ErrorMessage, in its own transaction so that it is kept after the
						// rolled-back work.
						if (clonedItem.TransNumber.GetValueOrDefault() == 0)
						{
							// Main error condition path.  This is either an error that should not be retrying or the retry count was exceeded: update batchlog with transaction & error message
							StaticLogger<Debug>.LogDebug("RFIDTransactionSet: Transaction failed: Device: '{0}', Sequence {1}, Message '{2}'", item.DeviceID, item.DeviceSequenceNo, item.ErrorMessage);
							using (TransactionContext utCtx = BeginTransaction())
							{
								item.WriteToBatchLog(utCtx, this);
								utCtx.Commit();
							}
						}
					}
				}
			}
		}

		private void CheckDeviceID()
		{
			// Confirm the deviceID
			if (string.IsNullOrEmpty(DeviceID))
			{
				// Need to determine what the device ID(s) are by checking transactions.  
				RFIDTransaction firstValidItem = TransactionList.FirstOrDefault(x => !string.IsNullOrEmpty(x.DeviceID));
				if (firstValidItem != null)
				{
					// An item with an empty DeviceID counts as non-matching, so DeviceID is
					// adopted only when every item carries the same one: 'A','A' gives 'A', while
					// 'A' with an empty entry, or 'A','B', throws below.
					RFIDTransaction firstNonMatchItem = TransactionList.FirstOrDefault(x => !string.Equals(x.DeviceID, firstValidItem.DeviceID)); // find the first transaction where the deviceID does not match
					if (firstValidItem != null && firstNonMatchItem == null)
					{
						// 1) We at least have an item with a deviceId in the transaction list, and 2) There is none that have a different deviceID, so deviceID is unique
						DeviceID = firstValidItem.DeviceID;
					}
				}
				if (string.IsNullOrEmpty(DeviceID))
				{
					// Didn't get the deviceID : fail
					throw new InvalidOperationException("Device ID not provided and cannot be uniquely determined from transaction list");
				}
			}
		}

		private void CheckForDuplicateUpload(TransactionContext context)
		{
			List<RFIDTransaction> txList = new List<RFIDTransaction>(TransactionList);
			txList.Sort(delegate(RFIDTransaction x, RFIDTransaction y) { return x.DeviceSequenceNo.CompareTo(y.DeviceSequenceNo); });	// so that we can do the merge using O(N) algorithm
			// Min throws on an empty TransactionList, so this check needs at least one
			// transaction.
			DateTime earliestTransDate = TransactionList.Min(x => x.TransDate);
			int minSequenceNo = TransactionList.Min(x => x.DeviceSequenceNo);
            // Limits the lookup to this device's rows at or after the earliest sequence number and
            // date in the upload, ordered by sequence number to line up with the sorted copy.
            IList<BatchLog> bl = WORMapperBusinessBase<BatchLog>.GetReadOnlyList("BATCHDEVICEID={0} AND BATCHSEQUENCENO >={1} AND BATCHTRANSDATE>={2}", "BATCHSEQUENCENO", DeviceID, minSequenceNo, earliestTransDate);
            // Entries whose DeviceSequenceNo equals a stored BatchSequenceNo receive that row's
            // BatchLogNo, which makes the loop in Update skip them.
            SimpleMergeEngine<RFIDTransaction, BatchLog>.DoMerge(txList, bl, (x, y) => x.DeviceSequenceNo.CompareTo(y.BatchSequenceNo), (x, y) => x.BatchLogNo = y.BatchLogNo);
		}

		#region Validation Rules


		#region Business Rules
		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();
			// DeviceID must be non-empty for the set to be valid; CheckDeviceID fills it from the
			// list when it was not supplied.
			ValidationRules.AddRule(CommonRules.StringRequired, DeviceIDProperty);
		}
		#endregion // Business Rules
		#endregion // Validation Rules

	}
}
