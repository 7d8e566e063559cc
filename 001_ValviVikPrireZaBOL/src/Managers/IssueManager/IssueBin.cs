/*
 * Posts an issue of stock from a bin inside a caller-supplied transaction, and records the status
 * changes and transactions for serialized kit members. Save first validates the request, then
 * loops over the requested quantity in chunks that are split at a pending price change. Each chunk
 * writes one TRANS row and updates the station, usage counts, serial and gauge, checkout, work
 * order, reservation, lot and item limit records. The station object is reloaded between chunks.
 * For a serialized kit, each chunk calls RecordKitMemberTransactions, which sets component
 * statuses and, depending on global options, writes one transaction row per component.
 */
using System;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.NameValueLists;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.Managers.KitManager;
using ValviVik.PrireZa.BOL.Managers.SerialItemManager;
using ValviVik.PrireZa.BOL.Properties;
using Csla.WORMapper.Internals;

namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
	public partial class IssueBin : TransactionableObject<IssueBin>, IContainsComponent<STATION>
	{
		#region Internal/Private Methods
		/// <summary>
		/// Posts this bin's issue. A missing required work order or a FOD primary-crib restriction
		/// sets ErrorMessage and returns without writing anything. An already committed issue
		/// throws InvalidOperationException. On success, TransNumber holds the number of the last
		/// TRANS written and the Committed flag is set.
		/// </summary>
		public void Save
		(
			IssueManager mgr,
			TransactionContext transaction
		)
		{
			// Validation runs before the reissue branch, so a reissue must also be valid.
			CslaHelper.CheckIsValid(this);

            // A reissue is handled entirely by ReissueSerialId and skips the committed check and
            // all of the posting below.
            if (Action == Actions.Reissue)
            {
                ReissueSerialId(mgr, transaction);
                return;
            }

            if (IsCommitted == true)
				throw new InvalidOperationException(Resources.IDS_ISSUETRANSACTIONHASALREADYBEENPROCESSED);

			STATION station = _station;
			EMPLOYEE employee = mgr.Employee;

			// The inventory item is reloaded here so that UpdateTotals inside the loop works on
			// current values.
			INVENTRY item = station.InventoryItem.Refresh();
			CHECKOUT co = null;
			WOTaskItem wti = null;
			WO wo = null;
			ItemSerial serialObj = ItemSerialObject;
			LotNumberManager lotMgr = null;

			TRANS trans = null;
			// A consignment-control reservation makes this a sale, which skips the station
			// quantity and usage deductions and creates no checkout. Otherwise, FOD-controlled
			// items and items whose type is not Item become checkouts (issueTran).
			bool fodItem = IsFODControl();
			bool reservationTran = false;
			bool issueTran = false;
			bool usedStation = _usageStation != null;
			if (IsReservationTransaction() && Manager.GetReservation().IsReservationType
				(Reservation.ReservationTypes.ConsigmentControl))
			{
				reservationTran = true;
				issueTran = false;
			}
			else if (fodItem || !station.InventoryItem.IsItemType(ItemTypes.Item))
				issueTran = true;

			Int32 qty = this.Quantity;
			Int32 pquantity = 0;

			// This check uses the issuing station's crib and runs before any write, so returning
			// here leaves nothing posted.
			if (station.CribObject.RequireWOForIssue == true &&
				mgr.GetWO() == null)
			{
				ErrorMessage = string.Format(Properties.Resources.IDS_MSG_WOREQUIREDFORISSUE, station.Crib);
				return;
			}
			// The primary-crib restriction is only checked for the IssueItem action.
			if ((this.Action == Actions.IssueItem) &&
				(mgr.Employee.IsFODControl(EMPLOYEE.FODOptions.FODCanOnlyIssueFromPrimaryCrib) == true))
			{
				if (mgr.Employee.IsPrimaryCrib(station.Crib) == false)
				{
					ErrorMessage = string.Format(Properties.Resources.IDS_MSG_FODRESTRICTEDCANNOTISSUE, mgr.EmployeeID, EmployeeFODControlList.GetDescription((int)EMPLOYEE.FODOptions.FODCanOnlyIssueFromPrimaryCrib),
												  station.Crib);
					return;
				}
			}

			// An explicit WOTaskItemNo takes priority. Otherwise the first task item for this work
			// order and item, ordered by WOTASKITEMNO, is used. If none is found, wti stays null
			// and a placeholder is created in the loop.
			if ((wo = mgr.GetWO()) != null)
			{
				if (WOTaskItemNo != 0)
				{
					wti = WOTaskItem.Get(WOTaskItemNo);
				}
				else
				{
					// See if the WOTask fetch will fetch a good WOTaskItem
					wti = WOTaskItem.GetFirst
					(
					"WOTASKITEM.WONo = {0} AND WOTASKITEM.ItemNumber = {1}",
					"WOTASKITEMNO",
					new object[]
						{
							mgr.WONo,
							ItemNumber,
						}
					);
				}
			}

			// A reservation detail is found by reservation, item and this bin, or a detail with no
			// bin. If that fails and a serial is given, any open detail for the item is accepted
			// regardless of bin: one whose quantity is not yet met and whose status is below
			// Complete.
			if (IsReservationTransaction() &&
				ReservationDetailObject == null)
			{
				ReservationDetail detail = ReservationDetail.GetFirst
					(
					"ReservationNo = {0} AND ReservationItemNumber = {1} AND (ReservationCribBin = {2} OR ReservationCribBin IS null)",
					string.Empty,
					new object[] 
							{
							Manager.ReservationNo,
							ItemNumber,
							CribBin,
							});

				if (detail != null)
				{
					ReservationDetailObject = detail;
				}

				if (!string.IsNullOrEmpty(SerialID) && detail == null)
				{
					// look for any open reservation detail
					detail = ReservationDetail.GetFirst
					(
					   "ReservationNo = {0} AND ReservationItemNumber = {1} AND RESERVATIONQUANTITY > RESERVATIONACTUALQUANTITY AND (RESERVATIONDETAILSTATUS IS null OR RESERVATIONDETAILSTATUS < {2})",
					   string.Empty,
					   new object[]
					   {
					       Manager.ReservationNo,
					       ItemNumber,
					       (int)ReservationDetailStatus.Complete
					   });
				    if (detail != null)
				    {
				        ReservationDetailObject = detail;
				    }
				}
            }

			// A lot manager exists only when a lot number is set. It adjusts the lot after each
			// chunk.
			if (LotNo != 0)
			{
				lotMgr = new LotNumberManager();
				lotMgr.LotNumberObject = LotNumberObject;
			}

			// The transaction type depends on the case: SELL for consignment sales, ISSUE for
			// plain items, and ISSRT for anything that is checked out.
			String whatToDo;
			if (reservationTran == true)
				whatToDo = "SELL";
			else if (station.InventoryItem.IsItemType(ItemTypes.Item))
				whatToDo = "ISSUE";
			else
				whatToDo = "ISSRT";

			// Check to see if we factor in the active pending price change
			bool applyPrice = GlobalSettingsCache.Get("Options", "SchedulePriceChange", false);

			// prices can change midway thru an issue, so we need to loop through adding transactions
			// when we have to
			DelayedUpdateFlags delayedUpdate = 0;
			// Worked example: 10 units against a pending price change of 4 units. The first pass
			// posts 4 at the current price and applies the price change. The station is reloaded,
			// and the next pass handles the remaining 6. If qty is 3 instead, all 3 are posted in
			// one pass and the pending quantity drops to 1.
			while (qty > 0)
			{
				// determine quantity to apply at current price
				PendingPrice pend = null;
				if (applyPrice == true &&
					station.PendingPriceList.Count > 0)
				{
					pend = station.PendingPriceList[0];
				}

				// With OverridePrice set, no split occurs and the whole quantity is posted in one
				// pass.
				if (!IsFlagSet(IssueBinFlags.OverridePrice) && pend != null &&
					pend.Quantity > 0 && qty > pend.Quantity)
				{
					qty -= pend.Quantity.Value;
					pquantity = pend.Quantity.Value;
				}
				else
				{
					pquantity = qty;
					qty = 0;
				}

				// Without an override, the price is reread on every pass, so a price change
				// applied in the previous pass takes effect. An override keeps the preset _price
				// unless it is null.
				if (_price == null || (Flags & IssueBinFlags.OverridePrice) == 0)
					_price = station.IssuePrice;

				// The cost is the chunk quantity times the price, with a null price counting as
				// zero. For example, 4 units at 2.50 costs 10.00.
				decimal cost = pquantity * _price.GetValueOrDefault(Decimal.Zero);

				item.UpdateTotals(transaction, cost);

				// BinQuantity is reduced for every transaction kind, including consignment sales.
				station.BinQuantity = (station.BinQuantity ?? 0) - pquantity;

				trans = TRANS.Create(station, whatToDo, GetIssueDate());
				trans.Cost = cost;
				trans.IssuedTo = mgr.EmployeeID;
				trans.Quantity = pquantity;

				// see if we have to split the price change
				if (pend != null)
				{
					if (pend.Quantity > trans.Quantity)
					{
						pend.Quantity = pend.Quantity - trans.Quantity;
					}
					else
					{
						pend.ApplyPriceChange(station);
					}
				}

				if (reservationTran == false)
				{
					// For checkouts, the station quantity and usage are left unchanged when the
					// item returns to the same bin it was issued from.
					if (issueTran == false ||
						ReturnToCribBin.Equals(CribBin) == false)
					{
						station.Quantity -= trans.Quantity;
						// When a usage station is given, usage is counted on it and its usage
						// details are copied onto the transaction. Otherwise usage is booked as
						// job usage on the issuing station.
						if (usedStation == true)
						{
							trans.UsageType = (byte)this.UsageType;
							trans.UsageCribBin     = UsageCribBin;
							trans.UsageItemNumber  = UsageItemNumber;
							_usageStation.UsageThisMonth = _usageStation.UsageThisMonth.GetValueOrDefault(0) + trans.Quantity;
						}
						else
						{
							trans.UsageType = (byte)UsageType.Job;
							station.UsageThisMonth = station.UsageThisMonth.GetValueOrDefault(0) + trans.Quantity;
						}
					}
				}

				if (usedStation == true)
					_usageStation.Update(transaction);

				// DateLastIssue only ever moves forward.
				if (station.DateLastIssue == null ||
					station.DateLastIssue < trans.Transdate)
				{
					station.DateLastIssue = trans.Transdate;
				}
				station.Update(transaction);

				#region Update serial id
                //update Tool Time
                int daysUsed = 0; //this is to convert to the system setting of time only if it was in Periodically Used status.
                bool wasStatusPU = false;

                if (serialObj != null)
                {
                    trans.RepairCalCycle = serialObj.RepairCalCycle;
                    
                    // A serial in periodic use adds the days since its status date, or since the
                    // transaction date when that is missing, to the gauge's InactiveDays. For
                    // example, a status date 5 days ago adds 5.
                    if (serialObj.IsStatus(GaugeStatuses.PeriodicUse))
                    {
                        DateTime sDate = serialObj.StatusDate.HasValue ? serialObj.StatusDate.Value : trans.Transdate.Value;
                        TimeSpan ts = Csla.WORMapper.Util.DateTimeHelper.CurrentDate - (sDate.Date);
                        daysUsed = ts.Days;
                        wasStatusPU = true;
                    }

                    serialObj.Status = (Int32)GaugeStatuses.Issued;
                    serialObj.StatusDate = trans.Transdate;
                    serialObj.StatusReasonCode = StatusChangeReasonCode;
                    serialObj.DateLastIssue = trans.Transdate;
                    trans.SerialID = serialObj.SerialID;

                    // DateLastCount follows the new status date only when the cycle-count
                    // auto-update option is nonzero.
                    if (station.GetCycleCountStatisticsObject(false).CacheObject.AutoUpdateSerialIDOption != 0)
                    {
                        serialObj.DateLastCount = serialObj.StatusDate;
                    }
                    serialObj.SerialIDEmployee = trans.IssuedTo;
                    // The serial moves to the return bin, and that new bin is what the status
                    // history below records.
                    if (ReturnToCribBin.Equals(serialObj.CribBin) == false)
                    {
                        serialObj.CribBin = ReturnToCribBin;
                    }

                    SerialItemManager.SerialItemManager.RecordStatusHistory(serialObj.SerialID, serialObj.Status.Value, trans.Employee, serialObj.StatusDate.Value,
                        serialObj.SerialIDEmployee, StatusChangeReasonCode, serialObj.CribBin, serialObj.ParentID);
                    //IMPORTANT: Set THE SERIAL STATUS BEFORE UPDATING TOTAL, AS IS USED THERE.
                    //Set Tool time AFTER setting status, as it is used there

                    if (ItemSerialObject.Gauge != null)
                    {
                        // Inactive days are accumulated before RecalcGaugeDates runs, and after
                        // the serial status has been set to Issued.
                        ItemSerialObject.Gauge.InactiveDays = ItemSerialObject.Gauge.InactiveDays.GetValueOrDefault(0) + daysUsed;
                        
                        //Recalc dates and counts for Gauge
                        SerialItemManager.SerialItemManager.RecalcGaugeDates(ItemSerialObject.Gauge, ItemSerialObject,
                                                              -1, // CurrentCycleCountNumber
                                                              SerialStatusTransitionFlags.Issue);

                        ItemSerialObject.Gauge.Update(transaction);
                    }
                    serialObj.Update(transaction);

                    // post refresh of gauge after status set and calendar -- 
					if (ItemSerialObject.Gauge != null)
					{
                        // The gauge is reloaded when triggers may have changed it, so that the
                        // NextCertifyDate passed to OnPostIssueGauge reflects the database.
                        if (TriggerTableHelper.IsPessimisticReload("GAUGE") || TriggerTableHelper.IsPessimisticReload("ITEMSERIAL"))
                        {
                            Gauge.Refresh(ItemSerialObject.Gauge);
                        }

                        Manager.OnPostIssueGauge(ItemSerialObject.SerialID,
						                         ItemSerialObject.Gauge.NextCertifyDate,
						                         wasStatusPU);
					}
				}
				#endregion

				#region Update Checkout
				// A checkout row is created on each pass, so a price split produces several
				// checkout rows.
				if (issueTran == true)
				{
					// copy information
					co = CHECKOUT.Create();
					co.Consignment = trans.Consignment;
					co.Employee = trans.IssuedTo;

					// copy the user fields
					UserTableInfo.CopyUserFields(mgr,
						co, (Manager.GetWO() == null) ? ValviVik.PrireZa.Data.Util.UserTableInfo.context.POs :
						ValviVik.PrireZa.Data.Util.UserTableInfo.context.WOs);

					co.Cost = trans.Cost;
					co.Item = trans.Item;
					co.Quantity = (Int16)trans.Quantity.Value;
					co.SerialID = SerialID;
					co.DateIssued = trans.Transdate;
					co.CribBin = ReturnToCribBin;

					// OtherCribBin is recorded only when the item returns to a different bin.
					if (String.Compare(CribBin, ReturnToCribBin) != 0)
						trans.OtherCribBin = ReturnToCribBin;

					// The due date is the issue time plus the station's time limit. A gauge's next
					// certify date replaces it when that date is earlier, or when there is no
					// limit. For example, a 7-day limit with certification due in 3 days gives a
					// due date 3 days out.
					TimeSpan? ndt = station.ComputeCheckOutTimeLimit(this.CheckoutTimeLimit);
					if (ndt != null)
						co.DATEDUE = co.DateIssued.Value.Add(ndt.Value);

					if (ItemSerialObject != null && ItemSerialObject.Gauge != null)
					{
						if ((ItemSerialObject.Gauge.NextCertifyDate != null) &&
							(co.DATEDUE == null || ItemSerialObject.Gauge.NextCertifyDate < co.DATEDUE))
							co.DATEDUE = ItemSerialObject.Gauge.NextCertifyDate;
					}

					if (LotNo != 0)
					{
						co.LotNo = LotNo;
					}

					if (fodItem == true)
					{
						co.CheckoutFODControl = (byte)EMPLOYEE.FODOptions.YesField;
					}

					co.CheckOutRFIDNo = this.RFIDNo;

					co.Update(transaction);
					// RelatedKey links the transaction to the checkout row just saved.
					trans.RelatedKey = String.Format("{0}", co.Id);

					byte? autoScrapOption = station.InventoryItem.AutoScrapOption;
					// delayedUpdate is never cleared, so once it is set for at-checkout auto
					// scrap, every later pass also requests an inventory totals update.
					if (((int?)autoScrapOption) == (int)AutoScrapOptions.AtCheckout)
					{
						delayedUpdate |= DelayedUpdateFlags.UpdateInventeryTotals;
					}
				}
				#endregion

				// Totals and bin quantity updates are queued for the issuing bin, and for the
				// return bin when it differs.
				station.DelayedUpdateBin(DelayedUpdateFlags.Totals | DelayedUpdateFlags.BinQty | delayedUpdate);
				if (!String.IsNullOrEmpty(ReturnToCribBin) && !ReturnToCribBin.Equals(CribBin))
					STATION.DelayedUpdateBin(ReturnToCribBin, DelayedUpdateFlags.Totals | DelayedUpdateFlags.BinQty | delayedUpdate);

				UserTableInfo.CopyUserFields(Manager, trans);

				Manager.UpdateTotals(transaction, cost, false);

				#region Update WO
				if (wo != null)
				{
					trans.WONo = wo.WONo;

					if (IsReservationTransaction())
					{
						wo.ReservationNo = Manager.GetReservation().ReservationNo;
					}

					// The work order cost only accumulates when no cost override is set.
					if (wo.WOCostOvr == null)
						wo.WOCost = wo.WOCost.GetValueOrDefault(Decimal.Zero) + cost;

					if (wo.IsWOType(WOTypes.Create))
					{
						wo.RequestedQuantity = wo.RequestedQuantity.GetValueOrDefault(0) + trans.Quantity;
					}
					wo.Update(transaction);

					// The placeholder is created on the first pass and stored in wti, so later
					// passes add to it instead of creating another.
					if (wti == null)
					{
						//no wotask item, and issuing against a WO: A new placeholder needs to be created on the fly.
						wti = WOTaskItem.Create();
						wti.WONo = wo.WONo;
						wti.ItemNumber = ItemNumber;
						wti.ActualQuantity = trans.Quantity;
						wti.WOTIComplete = true;
						wti.WOTIStatusDate = trans.Transdate;
						wti.Update(transaction);
						WOTaskItemNo = wti.WOTaskItemNo; //sets public property, so outer code can determine WOTaskItemNo
					}
					else
					{
						// The task item is marked complete once the actual quantity reaches the
						// task quantity. A null task quantity counts as 0, so the first issue
						// completes it.
						wti.ActualQuantity = wti.ActualQuantity.GetValueOrDefault(0) +
							trans.Quantity;
						if (wti.ActualQuantity >= wti.TaskQuantity.GetValueOrDefault(0))
						{
							wti.WOTIComplete = true;
							wti.WOTIStatusDate = trans.Transdate;
						}
						wti.Update(transaction);
					}
				}

				if (IsReservationTransaction())
				{
					ReservationDetail detail = ReservationDetailObject;

					// Consignment reservations throw here, after this pass's earlier writes in the
					// transaction. Standard reservations get no new detail, but the transaction
					// still records the reservation number. Other types get a new detail with zero
					// reserved and the chunk as the actual quantity.
					if (detail == null)
					{
						// if consigment
						if (Manager.GetReservation().IsReservationType(Reservation.ReservationTypes.ConsigmentControl))
						{
							// then this is a nono
							throw new System.NotSupportedException(Resources.IDS_MSG_CANNOTADDITEMSTORESERVATION);
						}

						// if not standard
						if (!Manager.GetReservation().IsReservationType(Reservation.ReservationTypes.Standard))
						{
							detail = ReservationDetail.Create();
							detail.ReservationNo = Manager.ReservationNo;
							detail.ReservationItemNumber = trans.Item;
							detail.ReservationCrib = station.Crib;
							detail.ReservationCribBin = CribBin;
							detail.ReservationQuantity = 0;
							detail.ReservationActualQuantity = trans.Quantity.GetValueOrDefault(0);

							detail.Update(transaction);

							// Storing the new detail means later passes take the else branch and
							// add to it.
							ReservationDetailObject = detail;
						}
					}
					else
					{
						detail.ReservationActualQuantity = detail.ReservationActualQuantity +
							trans.Quantity.GetValueOrDefault(0);
						detail.Update(transaction);
					}

					trans.ReservationNo = Manager.ReservationNo;
				}
				#endregion

				if (lotMgr != null)
				{
					lotMgr.AdjustLotNumber(transaction, trans);
				}

				trans.TransRFIDNo = this.RFIDNo;

				#region Item Limit Override Save
				if (this.ItemLimitOverride != null)
				{
					this.ItemLimitOverride.Update(transaction);
				}
				#endregion

				// The transaction row is written after its related rows, and the out-of-stock
				// check then uses its number.
				trans.UpdateAndSetBatchId(transaction, mgr);
				station.CheckCribOutOfStock(trans.Transnumber);
				// For a serialized kit, each pass records the member transactions and then
				// notifies gauge listeners for tool components.
				if (string.IsNullOrEmpty(SerialID) == false && ItemType == ItemTypes.Kit)
				{
					RecordKitMemberTransactions(transaction, trans, KitBOM, KitComponentList, true);

					foreach (KitEssence comp in KitComponentList)
					{
						if (comp.ItemType == ItemTypes.Tool)
						{
							Manager.OnPostIssueGauge(comp.SerialId, comp.NextCertifyDate, false);
						}
					}
				}
				// The station is reloaded only when another pass remains, so the next pass sees
				// the price change and quantities written in this pass.
				if (qty > 0)
				{
					station = station.Refresh();
				}
			}

			// trans is null only when the loop never ran, which happens when Quantity is zero or
			// less. The issue then stays uncommitted.
			if (trans != null)
			{
				TransNumber = trans.Transnumber;
				Flags |= IssueBinFlags.Committed;
			}
		}

		/// <summary>
		/// Handles each serialized component of the kit. It sets the component's status (Issued on
		/// issue, AvailableForUse on return), may copy custom fields, adds a clone to
		/// KitComponentList and, depending on options, writes an ISSKT or RETKT row.
		/// </summary>
		internal static void RecordKitMemberTransactions(TransactionContext context,
		                                               TRANS t,
		                                               KitBOM KitBOM,
		                                               KitEssenceList KitComponentList,
		                                               bool bIssue)
		{
			bool doTran = false;
			bool gaugeTransGlobal = GlobalSettingsCache.Get("Options", "AssemblyTransGauge", false);
			bool sIDTransGlobal = GlobalSettingsCache.Get("Options", "AssemblyTransSerialized", false);
            bool inspectedToolsTransGlobal = GlobalSettingsCache.Get("Options", "AssemblyTransInspected", false);
			bool copyCustomFields = false;
            bool skipStatusOnComponent = GlobalSettingsCache.Get("Options", "SkipStatusForAssemblyComponents", false);
			// Kit custom fields are copied to component serials only in enterprise mode.
			if (ContextHelper.IsEnterprise)
			{
				copyCustomFields = GlobalSettingsCache.Get("Options", "CopyKitCFtoSIDCFOnIssue", false);
			}

			foreach (KitEssence ess in KitBOM.GetSerializedComponents())
			{
				doTran = false;

				#region Check attribures with global settings
				// Inspected tools follow AssemblyTransInspected, other tools follow
				// AssemblyTransGauge, and non-tools follow AssemblyTransSerialized.
				if (ess.ItemType == ItemTypes.Tool)
				{
                    if (ess.InspectedTool)
                    {
                        if (inspectedToolsTransGlobal)
					    {
						    doTran = true;
					    }
                    }
                    else if (gaugeTransGlobal)
					{
						doTran = true;
					}
				}
				else
				{
					if (sIDTransGlobal)
					{
						doTran = true;
				}
				}

				// Components with no serial get a transaction row only when
				// AssemblyTransIncludeMissing is on, which defaults to true.
				if (String.IsNullOrEmpty(ess.SerialId) &&
				    !GlobalSettingsCache.Get("Options", "AssemblyTransIncludeMissing", true))
					doTran = false;
				#endregion

				if (String.IsNullOrEmpty(ess.SerialId) == false)//Do SerialIntem updates speciffics for issue or return
				{
					// With the skip option on, a non-tool component that is already available or
					// issued is skipped entirely. It gets no status change, no list entry and no
					// transaction row, and is left to the bulk update at the end.
					if ((ess.SerialIDStatus == GaugeStatuses.AvailableForUse ||
						ess.SerialIDStatus == GaugeStatuses.Issued) &&
						skipStatusOnComponent &&
						ess.ItemType != ItemTypes.Tool
						)
					{
						continue; //$AssemblyUpdateSetup
					}
					GaugeStatuses aStatus = bIssue ? GaugeStatuses.Issued : GaugeStatuses.AvailableForUse;

					// Because && binds tighter than ||, a Master serial is always skipped. Any
					// other serial is skipped when its status disallows the kit transaction and
					// unusable components are not allowed.
					if (!ess.StatusAllowsKitTransaction(aStatus) &&
					    GlobalSettingsCache.Get("Options", "AssemblyTransAllowUnusable", false) == false
					    || ess.SerialIDStatus == GaugeStatuses.Master)
						continue;

					StatusSetter serMgr = StatusSetter.Create(ess.SerialId, aStatus, String.Empty);

					//added because we flym by serials if in on kit already
					serMgr.Flags |= SerialStatusTransitionFlags.ValidateSerialStatusTransition;
					if (bIssue)
						serMgr.SerialIDEmployee = t.IssuedTo;

					// The component's status change is dated with the parent transaction's date.
					serMgr.StatusChangeDate = t.Transdate.Value;

					serMgr.Update(context);

					if (ess.ItemType == ItemTypes.Tool &&
					    serMgr.GaugeObject != null)
					{
						if (TriggerTableHelper.IsPessimisticReload("GAUGE"))
                        {
                            Gauge.Refresh(serMgr.GaugeObject);
                        }
						ess.NextCertifyDate = serMgr.GaugeObject.NextCertifyDate;
					}

					if (copyCustomFields == true)
					{
						ItemSerial sObj = ItemSerial.Get(ess.SerialId);
						if (sObj != null)
						{
							sObj.FieldList.CopyValuesFrom(ess.CustomFieldValues);
							sObj.Update(context);
						}
					}

					//collect members before their status is changed
					if (KitComponentList != null)
						KitComponentList.Add(ess.Clone());
				}

				if (doTran == true)
				{
					// The component row starts as a copy of the parent transaction and is then set
					// to quantity 1, bin quantity 0 and cost 0 for this component's item and
					// serial.
					TRANS trans = t.CloneForCreate();
					if (bIssue)
						trans.TypeDescription = "ISSKT";
					else
						trans.TypeDescription = "RETKT";

					trans.Item = ess.ItemNumber;
					trans.Quantity = 1;
					trans.Binqty = 0;
					trans.Cost = 0;
					trans.SerialID = ess.SerialId;
					trans.Update(context);
				}
			}

			//update the serial item status of any items under the parent SID
			if (skipStatusOnComponent == true)
			{
				// Bulk-updates every ITEMSERIAL row whose PARENTID is the parent serial. It sets
				// the status, status date and count date. The employee is set on issue and cleared
				// to null on return.
				String parentSql = "UPDATE ITEMSERIAL SET STATUS = {0}, STATUSDATE = {1}, " +
					"DATELASTCOUNT = {1}, SERIALIDEMPLOYEE = {2} WHERE PARENTID = {3}";

				context.ExecuteCommand(parentSql, (bIssue ? (Int32)GaugeStatuses.Issued : (Int32)GaugeStatuses.AvailableForUse),
				    t.Transdate, (bIssue ? t.IssuedTo : null), t.SerialID);
			}
		}
		#endregion
	}
}
