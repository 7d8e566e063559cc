/*
 * Scraps all or part of one purchase order line when it is received. Update either marks the whole
 * line received, or splits off a new line holding the scrapped quantity. It then subtracts that
 * quantity from the bin's on-order count and adds it to the bin's monthly usage. It writes a
 * zero-cost RWSCP transaction, with an optional reason detail, saves the line and rechecks the PO
 * status, all inside the caller's transaction. Most read-only properties delegate to the PODETAIL
 * found by PODetailID through a single-object cache. Validation bounds the scrap quantity between
 * zero and the line quantity, and can require a reason code.
 */
using System;
using System.Data.Common;
using System.Resources;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.RuleEngine;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.NameValueLists;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers.Receiving
{
	[Serializable]
	public class ScrapOneItem : TransactionableObject<ScrapOneItem>, IContainsComponent<PODETAIL>
	{
		#region Business Properties/Methods

		#region Field Declaration

		private int _PODetailID;
		private int _scrapQuantity;
		private string _transReasonCode = string.Empty;
		private string _comment = string.Empty;
		private DateTime _transactionTime;
		/// <summary>
		/// Set from the PODETAIL passed to Create. GetPODetail creates an empty cache if this is
		/// null and loads by PODetailID.
		/// </summary>
		private SingleObjectCache<PODETAIL> _PODetail;

		#endregion

		protected ScrapOneItem()
		{
			DisableIEditableObject = true;
		}

		/// <summary>
		/// The cache is seeded with the given line and its ID is copied, so the rules checked right
		/// after can already compare ScrapQuantity with that line's Quantity.
		/// </summary>
		public static ScrapOneItem Create(PODETAIL p)
		{
			ScrapOneItem ro = new ScrapOneItem();
            ro._PODetail = new SingleObjectCache<PODETAIL>(p);
            ro._PODetailID = p.Id;
			ro.ValidationRules.CheckRules();
			return ro;
		}

	    public int PODetailID
	    {
			get
			{
				CanReadProperty("PODetailID", true);
				return _PODetailID;
			}
			set
			{
				CanWriteProperty("PODetailID", true);
			    if (!_PODetailID.Equals(value))
			    {
			        _PODetailID = value;
			        PropertyHasChanged("PODetailID");
			    }
			}
		}

        public int ScrapQuantity
        {
			get
			{
				CanReadProperty("ScrapQuantity", true);
				return _scrapQuantity;
			}
			set
			{
				CanWriteProperty("ScrapQuantity", true);
			    if (!_scrapQuantity.Equals(value))
			    {
			        _scrapQuantity = value;
			        PropertyHasChanged("ScrapQuantity");
			    }
			}
		}

        public DateTime TransactionTime
        {
            get
            {
                CanReadProperty("TransactionTime", true);
                return _transactionTime;
            }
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

        public string TransReasonCode
		{
			get
			{
				CanReadProperty("TransReasonCode", true);
				return _transReasonCode;
			}
			set
			{
				CanWriteProperty("TransReasonCode", true);
			    if (!string.Equals(_transReasonCode, value))
			    {
			        _transReasonCode = value;
			        PropertyHasChanged("TransReasonCode");
			    }
			}
		}

		public string Comment
		{
			get
			{
				CanReadProperty("Comment", true);
				return _comment;
			}
			set
			{
				CanWriteProperty("Comment", true);
			    if (!string.Equals(_comment, value))
			    {
			        _comment = value;
			        PropertyHasChanged("Comment");
			    }
			}
		}

        public int Quantity
        {
            get
            {
                CanReadProperty("Quantity", true);
                // A line with no quantity reads as 0. This property and the other line-backed ones
                // call GetPODetail, which returns null while PODetailID is 0.
                return GetPODetail().Quantity.GetValueOrDefault(0);
            }
        }

        public string Item
        {
			get
			{
				CanReadProperty("Item", true);
				return GetPODetail().Item;
			}
		}
		public string ItemDescription
        {
            get 
            {
				CanReadProperty("ItemDescription", true);
				return GetPODetail().ItemDescription;
            }
        }
		public string Description2
		{
			get
			{
				CanReadProperty("Description2", true);
				return GetPODetail().Description2;
			}
		}

        public string VendorNumber
        {
			get
			{
				CanReadProperty("VendorNumber", true);
				return GetPODetail().VendorNumber;
			}
		}
        public string CribBin
        {
            get
            {
                CanReadProperty("CribBin", true);
                return GetPODetail().CribBin;
            }
        }
        public string VendorPONumber
        {
            get
            {
                CanReadProperty("VendorPONumber", true);
                return GetPODetail().VendorPONumber;
            }
        }
        public string VendorItemNumber
        {
            get
            {
                CanReadProperty("VendorItemNumber", true);
                return GetPODetail().VendorItemNumber;
            }
        }
        public int PONumber
        {
            get
            {
				CanReadProperty("PONumber", true);
				return GetPODetail().PONumber.Value;
            }
        }

		public int? OriginalSeqNo
		{
			get
			{
				CanReadProperty("OriginalSeqNo", true);
				return GetPODetail().OriginalSeqNo;
			}
		}
        public int Crib
        {
			get
			{
				CanReadProperty("Crib", true);
				// A line without a crib reads as crib 0.
				return GetPODetail().Crib.GetValueOrDefault((short)0);
			}
		}

		public DateTime? ToInspectionDate
        {
			get
			{
				CanReadProperty("ToInspectionDate", true);
				return GetPODetail().ToInspectionDate;
			}
		}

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

		public string TypeDescription
		{
			get
			{
                // A line with no type is described as type 0.
                return POTypeList.GetDescription((short)GetPODetail().Type.GetValueOrDefault(0));
            }
		}

        public PODETAIL GetPODetail()
        {
            // A PODetailID of 0 means no line is attached, and null is returned without touching
            // the cache.
            if (PODetailID == 0)
            {
                return null;
            }
            if (_PODetail == null)
            {
                _PODetail = new SingleObjectCache<PODETAIL>();
            }
            return _PODetail.GetObject(PODetailID);
        }

        PODETAIL IContainsComponent<PODETAIL>.GetComponent()
        {
            return GetPODetail();
        }

        public override void Update(TransactionContext transaction)
        {
            // An unset time is replaced with the current time. The same value then stamps the line
            // or split line, the transaction and the received date.
            if (TransactionTime == DateTime.MinValue)
            {
                TransactionTime = DateTimeHelper.CurrentTime;
            }
			PODETAIL pd;
            if ((pd = GetPODetail()) != null)
            {
                STATION bin = STATION.Get(pd.CribBin);
                // An exact match scraps the whole line in place. Any smaller amount splits the line;
                // a scrap larger than the ordered quantity is rejected by validation.
                if (ScrapQuantity == pd.Quantity)
                {
                    pd.Received = TransactionTime;
                    pd.Cost = 0;
                    if (string.IsNullOrEmpty(pd.Comments))
                    {
                        pd.Comments = Properties.Resources.IDS_MSG_SCRAPPEDWHENRECEIVED;
                    }
                }
                else
                {
                    //Split the record first because not all of it is received
                    pd.Quantity = (pd.Quantity - ScrapQuantity);
                    // Example of a split: with 10 ordered and 3 scrapped, this line keeps 7 still
                    // open. The new copy holds 3, is received now at cost 0 and is saved at once.
                    PODETAIL pdSplit = PODETAIL.Create(pd);
                    pdSplit.Quantity = ScrapQuantity;
                    pdSplit.Received = TransactionTime;
                    pdSplit.Cost = 0;
                    if (string.IsNullOrEmpty(pdSplit.Comments))
                    {
                        pdSplit.Comments = Properties.Resources.IDS_MSG_SCRAPPEDWHENRECEIVED;
                    }
                    pdSplit.Update(transaction);
                }

                IssueManager.UsageType usageType = IssueManager.UsageType.None;
                if (bin != null)
                {
                    // Scrapped units leave the on-order count, clamped at zero: with 2 on order
                    // and a scrap of 5, on-order becomes 0, not -3. They were never put into the
                    // bin, so its quantity stays as it is.
                    bin.OnOrder = bin.OnOrder.GetValueOrDefault(0) - ScrapQuantity;
                    if (bin.OnOrder < 0)
                    {
                        bin.OnOrder = 0;
                    }
                    bin.UsageThisMonth = bin.UsageThisMonth.GetValueOrDefault(0) + ScrapQuantity;
                    // Usage is recorded as Normal only when the line's bin exists. Without a bin
                    // it stays None.
                    usageType = IssueManager.UsageType.Normal;
                    bin.Update(transaction);
                }

	
				TRANS t;
				if (bin != null)
				{
                    t = TRANS.Create(bin, "RWSCP", TransactionTime);
                }
				else
				{
                    // Without a bin, the transaction is created without one, so the item number is
                    // copied from the line.
                    t = TRANS.Create("RWSCP", TransactionTime);
                    t.Item = pd.Item;
				}
                t.Quantity = ScrapQuantity;
                UserTableInfo.CopyUserFields(pd, t);
                t.Cost = 0;
                // Scrapped goods are booked at zero cost. The usage type matches what was applied
                // to the bin above.
                t.UsageType = (Byte)usageType;

                t.Update(transaction);

                // Detail for the reason code and comment is written only when a reason code is
                // present.
                if (!string.IsNullOrEmpty(TransReasonCode))
                {
                    TRANSDETAIL.CreateAndSave(transaction
                        , t
                        , TransReasonCode
                        , Comment
                        , null);
                }

                if (bin != null)
                {
                    bin.DelayedUpdateBin(DelayedUpdateFlags.TRANSCOMPLETE);
                }
                // The original line is saved after the transaction records. The PO status check
                // runs last, once the line's new quantity or received date has been written in the
                // same transaction.
                pd.Update(transaction);
                POManager.CheckPOStatus(transaction, pd.PONumber.Value);
            }
        }

        protected override void AddBusinessRules()
        {
			base.AddBusinessRules();

            ValidationRules.AddRule<ScrapOneItem>(ReasonCodeRequired, "TransReasonCode");
            // ScrapQuantity must be at least 0. Zero passes this rule.
            ValidationRules.AddRule<ScrapOneItem, Csla.Validation.CommonRules.IntegerMinValueRuleArgs>(
                Csla.Validation.CommonRules.IntegerMinValue,
                new Csla.Validation.CommonRules.IntegerMinValueRuleArgs("ScrapQuantity", 0));
            ValidationRules.AddRule<ScrapOneItem>(ScrapQuantityWithinOrder, "ScrapQuantity");
        }

        private static bool ScrapQuantityWithinOrder(ScrapOneItem target, RuleArgs e)
        {
            // The PODetailID test comes first so that Quantity, which needs an attached line, is
            // not read when no line is set. For example, scrapping 6 against a line of 5 fails
            // this rule.
            if (target.PODetailID != 0 && target.ScrapQuantity > target.Quantity)
            {
                e.Description = "Scrap quantity cannot exceed the order line quantity.";
                return false;
            }
            return true;
        }
       
		protected static bool ReasonCodeRequired(ScrapOneItem target, RuleArgs e)
        {
            bool valid = true;
            // A reason code is required only when the ReasonCode_SCRPR option is on. The option
            // defaults to off.
            if (string.IsNullOrEmpty(target.TransReasonCode) &&
                GlobalSettingsCache.Get("Options", "ReasonCode_SCRPR", false))
			{
			    e.Description = Properties.Resources.IDS_REASONCODEREQUIRED;
                valid = false;
			}
            return valid;
		}

        #endregion
	}
}
