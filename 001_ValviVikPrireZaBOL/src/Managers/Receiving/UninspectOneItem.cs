/*
 * Reverses the inspection of one purchase-order detail line, sending some or all of its quantity
 * back to the un-inspected state inside a transaction. A factory builds the object from a receive
 * item or a PODETAIL and caches that detail, and the caller sets the quantity before calling
 * Update. Update either splits part of the quantity off, or moves the whole line back. The
 * split-off quantity goes into an open sibling record with the same OriginalSeqNo, or into a new
 * copy. Along the way Update adjusts or deletes transfer tracks and station quantities. Many
 * read-only properties pass fields of the cached detail through, each checked with
 * CanReadProperty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using Csla.Validation;
using Csla.Data;
using Csla;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Data.NameValueLists;

namespace ValviVik.PrireZa.BOL.Managers.Receiving
{
    [Serializable]
    public class UninspectOneItem : TransactionableObject<UninspectOneItem>, IContainsComponent<PODETAIL>
    {
        #region  Business Methods 

        /// <summary>
        /// Key of the detail being uninspected; GetPODetail returns null while it is 0.
        /// </summary>
        private int _PODETAILID;
        private int _uninspectQuantity;
        private DateTime _transactionTime;
        /// <summary>
        /// Set by Update to the id of the record that ends up holding the uninspected quantity: the
        /// new copy on the partial path when no open sibling exists, otherwise the original
        /// detail's id.
        /// </summary>
        private int _ActualPODReceiveID;
        private bool _MarkedComplete;
        /// <summary>
        /// Created empty on first read of TrackingTransferList; Update passes it to
        /// DeleteTracksInList when the detail has more than one track.
        /// </summary>
        private TransferRequestList _trackingTransfers;
        /// <summary>
        /// Cache for the detail record, seeded by Create(PODETAIL) and created empty on demand by
        /// GetPODetail.
        /// </summary>
        private SingleObjectCache<PODETAIL> _PODetail;

        private string _ConfirmNumber = string.Empty;
    
        #endregion

        #region  Factory Methods 

        /// <summary>
        /// Constructor Not allowed
        /// </summary>
        protected UninspectOneItem()
        { DisableIEditableObject = true;  }

        /// <summary>
        /// Copies the received quantity and the MarkedComplete flag from the receive item, so the
        /// whole quantity just received is reversed unless the caller changes UninspectQuantity
        /// afterwards.
        /// </summary>
        public static UninspectOneItem Create(ReceiveOneItem item)
        {
            UninspectOneItem Result = Create(item.GetPODetail());
            Result.UninspectQuantity = item.RecdQuantity;
            Result.MarkedComplete = item.MarkedComplete;
            return Result;
        }

        /// <summary>
        /// Creates the specified p.
        /// </summary>
        /// <param name="p">The p.</param>
        /// <returns></returns>
        public static UninspectOneItem Create(PODETAIL p)
        {
            // The constructor is protected, so instances come only from these factories.
            UninspectOneItem Result = new UninspectOneItem();
            Result._PODetail = new SingleObjectCache<PODETAIL>(p);
            Result._PODETAILID = p.Id;
            // Rules run at once, so a fresh object starts invalid: UninspectQuantity is still 0
            // and breaks the minimum-of-1 rule until it is set.
            Result.ValidationRules.CheckRules();
            return Result;
        }

        #endregion

        #region  Properties 

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        public int PODetailID
        {
            // Passing true makes CanReadProperty throw when the caller may not read the property,
            // instead of returning false; every accessor below uses the same pattern.
            get { CanReadProperty("PODETAILID", true); return _PODETAILID;}
            set
            {
                CanWriteProperty("PODETAILID", true);
                // The equality check means PropertyHasChanged, which marks the object dirty and
                // re-runs the property's rules, fires only on a real change.
                if (!_PODETAILID.Equals(value))
                {
                    _PODETAILID = value;
                    PropertyHasChanged("PODETAILID");
                }
            }
        }
        
        public int UninspectQuantity
        {
            get { CanReadProperty("UninspectQuantity", true); return _uninspectQuantity; }
            set
            {
                CanWriteProperty("UninspectQuantity", true);
                if (!_uninspectQuantity.Equals(value))
                {
                    _uninspectQuantity = value;
                    PropertyHasChanged("UninspectQuantity");
                }
            }
        }

        public DateTime TransactionTime
        {
            get { CanReadProperty("TransactionTime", true); return _transactionTime; }
            set
            {
                CanWriteProperty("TransactionTime", true);
                if (!_transactionTime.Equals(value))
                {
                    _transactionTime = value;
                    PropertyHasChanged("TransactionTime");
                }
            }
        }

        /// <summary>
        /// Gets or sets the inspect PODReceiveID.
        /// </summary>
        /// <value>The inspect PODReceiveID.</value>
        public int ActualPODReceiveID
        {
            get { CanReadProperty("ActualPODReceiveID", true); return _ActualPODReceiveID;}
            set
            {
                CanWriteProperty("ActualPODReceiveID", true);
                if (!_ActualPODReceiveID.Equals(value))
                {
                    _ActualPODReceiveID = value;
                    PropertyHasChanged("ActualPODReceiveID");
                }
            }
        }

        public bool MarkedComplete
        {
            get { CanReadProperty("MarkedComplete", true); return _MarkedComplete;}
            set
            {
                CanWriteProperty("MarkedComplete", true);
                if (!_MarkedComplete.Equals(value))
                {
                    _MarkedComplete = value;
                    PropertyHasChanged("MarkedComplete");
                }
            }
        }

        /// <summary>
        /// Lazily created, so the getter never returns null.
        /// </summary>
        public TransferRequestList TrackingTransferList
        {
            get
            {
                if (_trackingTransfers == null)
                {
                    _trackingTransfers = TransferRequestList.Create();
                }
                return _trackingTransfers;
            }
        }

        public string ConfirmNumber
        {
            get { CanReadProperty("ConfirmNumber", true); return _ConfirmNumber; }
            set
            {
                CanWriteProperty("ConfirmNumber", true);
                if (!string.Equals(_ConfirmNumber, value))
                {
                    _ConfirmNumber = value;
                    PropertyHasChanged("ConfirmNumber");
                }
            }
        }
        #endregion

        #region ReadOnly pass-through properties and accessors


        /// <summary>
        /// Gets the quantity.
        /// </summary>
        /// <value>The quantity.</value>
        public int Quantity
        {
            get
            {
                CanReadProperty("Quantity", true);
                // A null detail quantity reads as 0.
                return GetPODetail().Quantity.GetValueOrDefault(0);
            }
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <value>The item.</value>
        public string Item
        {
            get
            {
                CanReadProperty("Item", true);
                return GetPODetail().Item;
            }
        }

        /// <summary>
        /// Gets the item description.
        /// </summary>
        /// <value>The item description.</value>
        public string ItemDescription
        {
            get
            {
                CanReadProperty("ItemDescription", true);
                return GetPODetail().ItemDescription;
            }
        }

        /// <summary>
        /// Gets the description2.
        /// </summary>
        /// <value>The description2.</value>
        public string Description2
        {
            get
            {
                CanReadProperty("Description2", true);
                return GetPODetail().Description2;
            }
        }

        /// <summary>
        /// Gets the vendor number.
        /// </summary>
        /// <value>The vendor number.</value>
        public string VendorNumber
        {
            get
            {
                CanReadProperty("VendorNumber", true);
                return GetPODetail().VendorNumber;
            }
        }

        /// <summary>
        /// Gets the crib bin.
        /// </summary>
        /// <value>The crib bin.</value>
        public string CribBin
        {
            get
            {
                CanReadProperty("CribBin", true);
                return GetPODetail().CribBin;
            }
        }

        /// <summary>
        /// Gets the vendor PO number.
        /// </summary>
        /// <value>The vendor PO number.</value>
        public string VendorPONumber
        {
            get
            {
                CanReadProperty("VendorPONumber", true);
                return GetPODetail().VendorPONumber;
            }
        }

        /// <summary>
        /// Gets the vendor item number.
        /// </summary>
        /// <value>The vendor item number.</value>
        public string VendorItemNumber
        {
            get
            {
                CanReadProperty("VendorItemNumber", true);
                return GetPODetail().VendorItemNumber;
            }
        }

        /// <summary>
        /// Gets the PO number.
        /// </summary>
        /// <value>The PO number.</value>
        public int PONumber
        {
            get
            {
                CanReadProperty("PONumber", true);
                // Uses .Value, so a detail with a null PONumber throws InvalidOperationException
                // here.
                return GetPODetail().PONumber.Value;
            }
        }

        /// <summary>
        /// Gets the original SEQNO.
        /// </summary>
        /// <value>The original SEQNO.</value>
        public int? OriginalSeqNo
        {
            get
            {
                CanReadProperty("OriginalSeqNo", true);
                return GetPODetail().OriginalSeqNo;
            }
        }

        /// <summary>
        /// Gets the crib.
        /// </summary>
        /// <value>The crib.</value>
        public int Crib
        {
            get
            {
                CanReadProperty("Crib", true);
                // A null crib reads as 0.
                return GetPODetail().Crib.GetValueOrDefault(0);
            }
        }

        /// <summary>
        /// Gets the inspection.
        /// </summary>
        /// <value>The inspection.</value>
        public DateTime? ToInspectionDate
        {
            get
            {
                CanReadProperty("ToInspectionDate", true);
                return GetPODetail().ToInspectionDate;
            }
        }

        /// <summary>
        /// Gets the received.
        /// </summary>
        /// <value>The received.</value>
        public DateTime? Received
        {
            get
            {
                CanReadProperty("Received", true);
                return GetPODetail().Received;
            }
        }

        public string UPCCode
        {
            get
            {
                CanReadProperty("UPCCode", true);
                return GetPODetail().UPCCode;
            }
        }

        #endregion

        #region  Helper Methods 

        public string TypeDescription
        {
            // A null Type is looked up as type 0.
            get { return POTypeList.GetDescription((short)(GetPODetail().Type ?? 0));}
        }

        /// <summary>
        /// Returns null when no id is set; otherwise asks the cache for the record with the current
        /// PODetailID.
        /// </summary>
        public PODETAIL GetPODetail()
        {
            if (PODetailID == 0) return null;

            if (_PODetail == null)
                _PODetail = new SingleObjectCache<PODETAIL>();

            return _PODetail.GetObject(PODetailID);
        }

#region IContainsComponent<T> Members

        /// <summary>
        /// Explicit interface implementation; callers going through IContainsComponent get the same
        /// record as GetPODetail.
        /// </summary>
        PODETAIL IContainsComponent<PODETAIL>.GetComponent()
        {
            return GetPODetail();
        }
#endregion

        #endregion

        #region TransactionableObject<UninspectOneItem> Overrides

        /// <summary>
        /// Does nothing, and skips MarkOld, when UninspectQuantity is not positive or the detail
        /// cannot be found. Otherwise every save runs on the passed transaction.
        /// </summary>
        public override void Update(TransactionContext transaction)
        {
            PODETAIL poDetail = null;

            if (UninspectQuantity > 0)
            {
                if ((poDetail = GetPODetail()) != null)
                {
                    ActualPODReceiveID = poDetail.Id;

                    // Looks for an open sibling split from the same original sequence, neither
                    // received nor sent to inspection. If one exists, the uninspected quantity is
                    // merged into it rather than creating a new record.
                    PODETAIL remainPODetail = PODETAIL.GetFirst(
                        "OriginalSeqNo = {0} AND Received IS NULL AND ToInspectionDate IS NULL",
                        string.Empty,
                        poDetail.OriginalSeqNo);

                    // Partial path: strictly less than the detail's quantity and not marked
                    // complete. For example, detail 10 and uninspect 4 leaves the detail at 6 and
                    // adds 4 to the open sibling, or to a new copy. Uninspecting all 10, a null
                    // Quantity, which makes the lifted comparison false, or MarkedComplete all
                    // take the full path.
                    if (UninspectQuantity < poDetail.Quantity && poDetail.Quantity != null && MarkedComplete == false)
                    {
                        //1) Update original record:
                        poDetail.Quantity -= UninspectQuantity;
                        // OriginalQuantity is reduced only when the detail tracks it.
                        if (poDetail.OriginalQuantity != null)
                            poDetail.OriginalQuantity -= UninspectQuantity;

                        //3) Update tracks (transfers):
                        int count = Transfers.Count("PODETAILID = {0}", PODetailID);
                        // With several tracks they are deleted through TrackingTransferList. With
                        // exactly one, it is updated in place. With none, nothing is done.
                        if (count > 1)
                        {
                            TransferManager.DeleteTracksInList(transaction, TrackingTransferList, true);
                        }
                        else if (count == 1)
                        {
                            Transfers transfer = Transfers.GetFirst("PODETAILID = {0}", string.Empty, PODetailID);
                            // Runs after the subtraction above, so the single track and its
                            // station receive the reduced quantity (6 in the example of 10 less
                            // 4).
                            transfer.Quantity = poDetail.Quantity;

                            // The tracking station is adjusted only when the track names a crib
                            // bin and that station exists.
                            if (!string.IsNullOrEmpty(transfer.TrackingCribBin))
                            {
                                STATION station = STATION.Get(transfer.TrackingCribBin);
                                if (station != null)
                                {
                                    station.BinQuantity = poDetail.Quantity;
                                    station.Quantity = poDetail.Quantity;
                                    station.Update(transaction);
                                }
                            }
                            transfer.Update(transaction);
                        }

                        //2) Update remain record: add to quan and inspection_date = null:
                        if (remainPODetail != null)
                        {
                            // A null quantity on the open sibling counts as 0, so 4 uninspected
                            // items give it 4.
                            remainPODetail.Quantity = (remainPODetail.Quantity ?? 0) + UninspectQuantity;
                            // The sibling's OriginalQuantity grows only when the original detail
                            // tracks one, mirroring the reduction above.
                            if (poDetail.OriginalQuantity != null)
                                remainPODetail.OriginalQuantity = (remainPODetail.OriginalQuantity ?? 0) + UninspectQuantity;
                            remainPODetail.Update(transaction);
                        }
                        else
                        {
                            // New open record built from the original detail, then given just the
                            // uninspected quantity.
                            PODETAIL uninspectPODetail = PODETAIL.Create(poDetail);
                            uninspectPODetail.Quantity = UninspectQuantity;
                            
                            if (poDetail.OriginalQuantity != null)
                                uninspectPODetail.OriginalQuantity = UninspectQuantity;

                            // Clearing the inspection date and the alternate crib bin is what
                            // marks the copy as not yet inspected.
                            uninspectPODetail.ToInspectionDate = null;
                            uninspectPODetail.AltReceiveToCribBin = null;

                            // An empty confirm number leaves the value built from the original in
                            // place.
                            if (!string.IsNullOrEmpty(ConfirmNumber))
                            {
                                uninspectPODetail.ConfirmNumber = ConfirmNumber;
                            }
                            uninspectPODetail.Update(transaction);

                            // Read after the copy's Update, so it reflects the saved record.
                            ActualPODReceiveID = uninspectPODetail.Id;
                        }

                        // The original, already reduced, is saved last on this path.
                        poDetail.Update(transaction); 
                    }
                    else
                    {
                        // Full path: either merge everything into the open sibling and delete the
                        // original, or reset the original itself.
                        if (remainPODetail != null)
                        {
                            // A null Quantity on the open record is treated as 0, as on the
                            // partial path.
                            remainPODetail.Quantity = (remainPODetail.Quantity ?? 0) + UninspectQuantity;
                            // Here the original's whole OriginalQuantity is added. With lifted
                            // arithmetic, a null OriginalQuantity on the sibling stays null.
                            if (poDetail.OriginalQuantity != null)
                                remainPODetail.OriginalQuantity += poDetail.OriginalQuantity;

                            remainPODetail.Update(transaction); 

                            // Tracks go first, then the detail row. MarkDeleted flags this object
                            // because its detail no longer exists.
                            TransferManager.DeleteTracksForPODetail(transaction, PODetailID);
                            poDetail.Delete(transaction);
                            MarkDeleted();
                        }
                        else
                        {
                            // With no open sibling, the original becomes the open record, holding
                            // the uninspected quantity. When marked complete with detail 10 and
                            // uninspect 4, it is left holding 4.
                            poDetail.Quantity = UninspectQuantity;

                            // Same reset of the inspection date and crib bin as the new copy on
                            // the partial path.
                            poDetail.ToInspectionDate = null;
                            poDetail.AltReceiveToCribBin = null;

                            if (!string.IsNullOrEmpty(ConfirmNumber))
                            {
                                poDetail.ConfirmNumber = ConfirmNumber;
                            }

                            // Tracks for the detail are removed before the reset record is saved.
                            TransferManager.DeleteTracksForPODetail(transaction, PODetailID);
                            poDetail.Update(transaction);
                        }
                    }

                    // Runs after either path, including the delete branch, to clear the new and
                    // dirty state.
                    MarkOld();
                }
            }
        }

        #endregion

        #region Validation Rules

        /// <summary>
        /// Both rules also run from Create and from PropertyHasChanged.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            // A custom rule, labelled with the "Cancel Inspection" operation, is attached to
            // ToInspectionDate, the pass-through of the detail's inspection date.
            ValidationRules.AddRule(CustomRules.OperationRequiresValueForNullableField<DateTime>,
                                    new OperationRuleArgs("ToInspectionDate", "Cancel Inspection"));
            // Requires at least 1, matching the positive-quantity guard at the top of Update.
            ValidationRules.AddRule<UninspectOneItem, CommonRules.IntegerMinValueRuleArgs>(
                CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs("UninspectQuantity", 1)
                );
        }
        #endregion




    }
}
