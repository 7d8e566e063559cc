/*
 * Builds the RFID health checks for a system status list: each check is a status object that
 * counts the rows of one table or view matching a SQL filter and reports that count through a
 * description with a {0} placeholder. AddStatusItems is the entry point. It calls the static
 * factories of the nested RFIDStatusObject, plus one subclass that supplies its filter by
 * override, and adds each result to the caller's list. Every check gets the same crib number. With
 * 0, the tag totals add no crib clause, while checks built through AppendRFIDCribFilter keep only
 * rows in cribs of three crib types.
 */
using System;
using Csla;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Util;

namespace ValviVik.PrireZa.BOL.Util
{
	/// <summary>
	/// Holds no state of its own; it only groups the nested check types and the method that
	/// registers them.
	/// </summary>
	public class RFIDDeviceStatus
	{
		/// <summary>
		/// A check whose key, description, crib and count filter are fixed once by a static
		/// factory. Some factories also clear ErrorThreshold or WarningThreshold, and the rest keep
		/// the base defaults.
		/// </summary>
		[Serializable]
        private class RFIDStatusObject : SimpleFilteredSystemStatusObject
		{
			public RFIDStatusObject(string key, int nCrib, Type listType) : base(key, nCrib, listType)
			{
			}

            /// <summary>
            /// Instance form of the crib rule, used by SerialIDAssignmentCheck: it passes this
            /// object's own Crib to the base static helper, so crib 0 does not get the crib-type
            /// restriction that AppendRFIDCribFilter adds.
            /// </summary>
            protected override void AppendCribFilter(SQLFilterBuilder filter, string field)
            {
                SimpleFilteredSystemStatusObject.AppendCribFilter(filter, Crib, field);
            }

			/// <summary>
			/// With crib 0 the row's crib column must match a CRIB row of one of three crib types,
			/// e.g. field STATION.CRIB gives EXISTS (SELECT * FROM CRIB WHERE
			/// CRIB.CRIB=STATION.CRIB AND CRIBTYPE IN (...)). Any other crib goes to the base rule.
			/// </summary>
			protected static void AppendRFIDCribFilter(SQLFilterBuilder filter, int Crib, string field)
			{
				if (Crib == 0)
				{
					filter.AppendWhereSQL("AND", "EXISTS (SELECT * FROM CRIB WHERE CRIB.CRIB=");
					filter.Append(field);
					filter.AppendFormat(" AND CRIBTYPE IN ({0},{1},{2})", (int) CribType.ARXProductionVault, (int) CribType.ARXEmployeeVault, (int) CribType.Server3000);
					// Closes the EXISTS opened above; the field and the type list must stay inside
					// it.
					filter.Append(')');
				}
				else
                    SimpleFilteredSystemStatusObject.AppendCribFilter(filter, Crib, field);
			}
			/// <summary>
			/// With nCrib 0 the filter stays empty, so every VRFIDSTATUS row counts. Otherwise a
			/// tag counts when the crib is its current, home or last crib. Both thresholds are
			/// cleared.
			/// </summary>
			public static RFIDStatusObject GetTotalTags(int nCrib)
			{
				RFIDStatusObject result = new RFIDStatusObject("Total Tags", nCrib, typeof(VRFIDSTATUS));
				result.FormattedDescription = "{0} total RFID tags";
				SQLFilterBuilder filter = new SQLFilterBuilder();
				// AppendFormat is used directly because the filter is still empty here, so no
				// connector is needed.
				if (nCrib != 0)
					filter.AppendFormat("(CRIB={0} OR HOMECRIB={1} OR LASTCRIB={2})", nCrib, nCrib, nCrib);
				result.CountFilter = filter;
				result.ErrorThreshold = result.WarningThreshold = null;
				return result;
			}

			/// <summary>
			/// Same crib scope as GetTotalTags, narrowed to the In status; the crib clause is
			/// joined with AND because the status condition is already in the filter.
			/// </summary>
			public static RFIDStatusObject GetTotalTagsIn(int nCrib)
			{
				RFIDStatusObject result = new RFIDStatusObject("Tags (In)", nCrib, typeof(VRFIDSTATUS));
				result.FormattedDescription = "{0} RFID tags in 'In' status";
				SQLFilterBuilder filter = new SQLFilterBuilder();
				filter.AppendFormat("STATUS = {0}", (int)RFIDTagStatus.In);
				if (nCrib != 0)
					filter.AppendWhereSQL("AND", "(CRIB={0} OR HOMECRIB={1} OR LASTCRIB={2})", nCrib, nCrib, nCrib);
				result.CountFilter = filter;
				result.ErrorThreshold = result.WarningThreshold = null;
				return result;
			}

			public static RFIDStatusObject GetTotalTagsOut(int nCrib)
			{
				RFIDStatusObject result = new RFIDStatusObject("Tags (Out)", nCrib, typeof(VRFIDSTATUS));
				result.FormattedDescription = "{0} RFID tags in 'Out' status";
				SQLFilterBuilder filter = new SQLFilterBuilder();
				filter.AppendFormat("STATUS = {0}", (int) RFIDTagStatus.Out);
				if (nCrib != 0)
					filter.AppendWhereSQL("AND", "(CRIB={0} OR HOMECRIB={1} OR LASTCRIB={2})", nCrib, nCrib, nCrib);
				result.CountFilter = filter;
				// The error threshold is cleared but the warning threshold is set to 0, unlike the
				// two other tag totals, which clear both.
				result.ErrorThreshold = null;
				result.WarningThreshold = 0;
				return result;
			}

			/// <summary>
			/// Counts tags whose state disagrees with their Serial ID's state, in either direction.
			/// The thresholds keep the base defaults.
			/// </summary>
			public static RFIDStatusObject GetSerialStatusMismatch(int nCrib)
			{
				RFIDStatusObject result = new RFIDStatusObject("Serial ID Status Mismatch", nCrib, typeof(VRFIDSTATUS));
				result.FormattedDescription = "{0} Serial ID's found that do not match tag status";
				SQLFilterBuilder filter = new SQLFilterBuilder();
                
                // A row matches if the tag is Out or NotPresent while its Serial ID still has a
                // bin and is AssignedOut, Kitted or AssignedIn, or if the tag is In while its
                // Serial ID has no bin or another status. This string opens two parentheses and
                // the next closes both, so the OR stays grouped before the crib clause is ANDed
                // on.
                filter.AppendFormat("((STATUS IN ({0}, {1}) AND SERIALIDCRIBBIN IS NOT NULL AND SERIALSTATUS IN ({2}, {3}, {4}))",
				               (int) RFIDTagStatus.Out, (int) RFIDTagStatus.NotPresent, 
				               (int) SerialStatus.AssignedOut, (int) SerialStatus.Kitted, (int) SerialStatus.AssignedIn);

                filter.AppendFormat(" OR (STATUS={0} AND SERIALID IS NOT NULL AND (SERIALIDCRIBBIN IS NULL OR SERIALSTATUS NOT IN ({1}, {2}, {3}))))",
				               (int) RFIDTagStatus.In, (int) SerialStatus.AssignedOut, (int) SerialStatus.Kitted,
				               (int) SerialStatus.AssignedIn);
                
				if (nCrib != 0)
					filter.AppendWhereSQL("AND", "(CRIB={0} OR HOMECRIB={1} OR LASTCRIB={2})", nCrib, nCrib, nCrib);
				result.CountFilter = filter;
				return result;
			}

			public static RFIDStatusObject GetTagsWithDuplicateSerialID(int nCrib)
			{
				RFIDStatusObject result = new RFIDStatusObject("Duplicated Serial ID Tags", nCrib, typeof(VRFIDSTATUS));
				result.FormattedDescription = "{0} RFID tags found with duplicated assignments to same Serial ID";
				SQLFilterBuilder filter = new SQLFilterBuilder();
				// Correlated count over RFID aliased RFID2: a row qualifies when more than one
				// RFID row carries its SERIALID. A null SERIALID never qualifies, since = with
				// NULL is never true in SQL.
				filter.Append("(1 < (SELECT COUNT(*) FROM RFID RFID2 WHERE VRFIDSTATUS.SERIALID = RFID2.SERIALID))");
				// The crib scope here is the home crib, or the crib whose station holds the Serial
				// ID's bin, not the current/last test used by the tag totals.
				if (nCrib != 0)
					filter.AppendFormat(" AND (HOMECRIB={0} OR EXISTS (SELECT * FROM STATION WHERE STATION.CRIBBIN=SERIALIDCRIBBIN AND STATION.CRIB={1}))", nCrib, nCrib);
				result.CountFilter = filter;
				return result;
			}

			/// <summary>
			/// Counts from the Serial ID side: an ItemSerial with three tags counts once here. The
			/// crib scope matches GetTagsWithDuplicateSerialID.
			/// </summary>
			public static RFIDStatusObject GetSerialIDWithExcessTags(int nCrib)
			{
				RFIDStatusObject result = new RFIDStatusObject("Serial ID Tag Count", nCrib, typeof(ItemSerial));
				result.FormattedDescription = "{0} Serial ID's found with more than 1 tag assignment";
				SQLFilterBuilder filter = new SQLFilterBuilder();
				filter.Append("(1 < (SELECT COUNT(*) FROM RFID WHERE ITEMSERIAL.SERIALID = RFID.SERIALID))");
				if (nCrib != 0)
					filter.AppendFormat(" AND (HOMECRIB={0} OR EXISTS (SELECT * FROM STATION WHERE STATION.CRIBBIN=ITEMSERIAL.CRIBBIN AND STATION.CRIB={1}))", nCrib, nCrib);
				result.CountFilter = filter;
				return result;
			}

			public static RFIDStatusObject GetHomeCribCheck(int nCrib)
			{
				RFIDStatusObject result = new RFIDStatusObject("Home Crib Mismatch", nCrib, typeof(ItemSerial));
				result.FormattedDescription = "{0} Serial ID's found with home crib different than cribbin";
				SQLFilterBuilder filter = new SQLFilterBuilder();
				filter.Append("EXISTS (SELECT * FROM STATION WHERE STATION.CRIBBIN = ITEMSERIAL.CRIBBIN AND STATION.CRIB<>ITEMSERIAL.HOMECRIB");
				// The crib clause is added before the closing parenthesis so it filters
				// STATION.CRIB inside the EXISTS. After the ')', STATION would not be in scope of
				// the outer query.
				AppendRFIDCribFilter(filter, nCrib, "STATION.CRIB");
                filter.Append(')');
				result.CountFilter = filter;
				return result;
			}

			public static RFIDStatusObject GetSerialIDBinExistsCheck(int nCrib)
			{
				RFIDStatusObject result = new RFIDStatusObject("Serial ID Bin Exists", nCrib, typeof(ItemSerial));
				result.FormattedDescription = "{0} Serial ID's found with no bin available in home crib";
				SQLFilterBuilder filter = new SQLFilterBuilder();
				// The crib scope applies to the home crib and comes first, so the NOT EXISTS is
				// joined to it with AND.
				AppendRFIDCribFilter(filter, nCrib, "ITEMSERIAL.HOMECRIB");
				filter.AppendWhereSQL("AND", "NOT EXISTS (SELECT * FROM STATION WHERE ITEM=ITEMSERIAL.ITEMNUMBER AND CRIB=HOMECRIB)");
				result.CountFilter = filter;
				return result;
			}

			public static RFIDStatusObject GetCribBinAssignmentCheck(int nCrib)
			{
				RFIDStatusObject result = new RFIDStatusObject("Bin Assignments", nCrib, typeof(STATION));
				result.FormattedDescription = "{0} Bins found for serialized item with no associated tag or tagged Serial ID";
				SQLFilterBuilder filter = new SQLFilterBuilder();
				AppendRFIDCribFilter(filter, nCrib, "STATION.CRIB");
				// A serialized bin is counted when no tag points at it, either directly through
				// CRIBBIN or through its Serial ID's bin.
				filter.AppendWhereSQL("AND", "SERIALIZED=1 AND NOT EXISTS (SELECT * FROM VRFIDSTATUS WHERE VRFIDSTATUS.CRIBBIN=STATION.CRIBBIN OR VRFIDSTATUS.SERIALIDCRIBBIN=STATION.CRIBBIN)");
				result.CountFilter = filter;
				return result;
			}

			public static RFIDStatusObject GetCribBinQuantityCheck(int nCrib)
			{
				RFIDStatusObject result = new RFIDStatusObject("Bin Quantity vs. Tags", nCrib, typeof(STATION));
				result.FormattedDescription = "{0} Bins found where quantity does not match tag assignments";
				SQLFilterBuilder filter = new SQLFilterBuilder();
				AppendRFIDCribFilter(filter, nCrib, "STATION.CRIB");
				// Compares each bin's BINQUANTITY with the number of STATUS=1 tags tied to it in
				// those same two ways, e.g. BINQUANTITY 2 with one such tag is counted.
				filter.AppendWhereSQL("AND", "BINQUANTITY <> (SELECT COUNT(*) FROM VRFIDSTATUS WHERE STATUS=1 AND (VRFIDSTATUS.CRIBBIN=STATION.CRIBBIN OR VRFIDSTATUS.SERIALIDCRIBBIN=STATION.CRIBBIN))");
				result.CountFilter = filter;
				return result;
			}

			/// <summary>
			/// Same comparison as the bin check, but per crib and item using the summed bin
			/// quantity; tags are placed in the crib by their LASTCRIB.
			/// </summary>
			public static RFIDStatusObject GetCribQuantityCheck(int nCrib)
			{
				RFIDStatusObject result = new RFIDStatusObject("Crib Quantity vs. Tags", nCrib, typeof(VCribItemSummary));
				result.FormattedDescription = "{0} items found where total quantity does not match tag assignments";
				SQLFilterBuilder filter = new SQLFilterBuilder();
				AppendRFIDCribFilter(filter, nCrib, "VCribItemSummary.CRIB");
				// The subquery is tied to this row's crib and item by qualified names, counting
				// tags whose bin or Serial ID bin holds the item.
				filter.AppendWhereSQL("AND", "SUMBINQUANTITY <> (SELECT COUNT(*) FROM VRFIDSTATUS WHERE STATUS=1 AND VRFIDSTATUS.LASTCRIB=VCribItemSummary.CRIB AND EXISTS (SELECT * FROM STATION WHERE STATION.ITEM=VCribItemSummary.ITEM AND (STATION.CRIBBIN=VRFIDSTATUS.CRIBBIN OR STATION.CRIBBIN=VRFIDSTATUS.SERIALIDCRIBBIN)))");
				result.CountFilter = filter;
				return result;
			}

			public static RFIDStatusObject GetTemporaryBinsCheck(int nCrib)
			{
				RFIDStatusObject result = new RFIDStatusObject("Temporary Bins", nCrib, typeof(STATION));
				result.FormattedDescription = "{0} temporary bins found";
				SQLFilterBuilder filter = new SQLFilterBuilder();
				AppendRFIDCribFilter(filter, nCrib, "STATION.CRIB");
				// Rows with BINTYPE=1 are counted; the error threshold is cleared while the
				// warning threshold keeps its default.
				filter.AppendWhereSQL("AND", "BINTYPE=1");
				result.CountFilter = filter;
				result.ErrorThreshold = null;
				return result;
			}

			public static RFIDStatusObject GetSerializedCribBinQuantityCheck(int nCrib)
			{
				RFIDStatusObject result = new RFIDStatusObject("Bin Quantity (Serialized)", nCrib, typeof(STATION));
				result.FormattedDescription = "{0} Bins found with serialized item and quantity greater than 1";
				SQLFilterBuilder filter = new SQLFilterBuilder();
				AppendRFIDCribFilter(filter, nCrib, "STATION.CRIB");
				// Counts bins whose item is serialized or has ITEMTYPE 3 and whose QUANTITY is
				// above 1, e.g. 2 is counted but 1 is not.
				filter.AppendWhereSQL("AND", "(SERIALIZED=1 OR ITEMTYPE=3) AND QUANTITY > 1");
				result.CountFilter = filter;
				return result;
			}

			public static RFIDStatusObject GetCribBinMissingSerialIDCheck(int nCrib)
			{
				RFIDStatusObject result = new RFIDStatusObject("Bin Serial ID", nCrib, typeof(STATION));
				result.FormattedDescription = "{0} Bins found with no associated Serial ID";
				SQLFilterBuilder filter = new SQLFilterBuilder();
				AppendRFIDCribFilter(filter, nCrib, "STATION.CRIB");
				// Same item test as above, counting bins that no ItemSerial row names as its
				// CRIBBIN.
				filter.AppendWhereSQL("AND", "(SERIALIZED=1 OR ITEMTYPE=3) AND NOT EXISTS (SELECT * FROM ITEMSERIAL WHERE ITEMSERIAL.CRIBBIN=STATION.CRIBBIN)");
				result.CountFilter = filter;
				return result;
			}

			public static RFIDStatusObject GetBatchTransactionCheck(int nCrib)
			{
				RFIDStatusObject result = new RFIDStatusObject("Batch Transactions", nCrib, typeof(BatchLog));
				result.FormattedDescription = "{0} unreconciled batch transactions found";
				SQLFilterBuilder filter = new SQLFilterBuilder();
				AppendRFIDCribFilter(filter, nCrib, "BATCHHOMECRIB");
				// BatchLog rows with BATCHSTATUSCODE 0 or 2 are counted, scoped by the batch's
				// home crib.
				filter.AppendWhereSQL("AND", "(BATCHSTATUSCODE=0 OR BATCHSTATUSCODE=2)");
				result.CountFilter = filter;
				return result;
			}

			public static RFIDStatusObject GetUnassignedTagCheck(int nCrib)
			{
				RFIDStatusObject result = new RFIDStatusObject("Unassigned tags", nCrib, typeof(RFID));
				result.ErrorThreshold = null;
				result.FormattedDescription = "{0} Unassigned tags found";
				SQLFilterBuilder filter = new SQLFilterBuilder();
				AppendRFIDCribFilter(filter, nCrib, "LASTCRIB");
				// The raw " AND" joins onto the crib clause appended just before, so these two
				// calls must keep this order. A tag counts only when all four assignment columns
				// are null.
				filter.Append(" AND (EMPLOYEEID IS NULL AND CRIBBIN IS NULL AND SERIALID IS NULL AND LOTNO IS NULL)");
				result.CountFilter = filter;
				return result;
			}

			public static RFIDStatusObject GetUnassignedTagWithTransactionsCheck(int nCrib)
			{
				RFIDStatusObject result = new RFIDStatusObject("Unassigned tags with transactions", nCrib, typeof(RFID));
				result.FormattedDescription = "{0} Unassigned tags found with recent transactions";
				SQLFilterBuilder filter = new SQLFilterBuilder();
				AppendRFIDCribFilter(filter, nCrib, "LASTCRIB");
				// The cutoff is seven days before DateTimeHelper.Now, formatted into the SQL text,
				// and the test is strict, so a transaction exactly at the cutoff is not counted.
				filter.AppendFormat(" AND (LASTTRANSACTION > {0} AND EMPLOYEEID IS NULL AND CRIBBIN IS NULL AND SERIALID IS NULL AND LOTNO IS NULL)", Csla.WORMapper.Util.DateTimeHelper.Now.AddDays(-7));
				result.CountFilter = filter;
				return result;
			}
		}

		/// <summary>
		/// Supplies its filter by overriding BuildCountFilter instead of having a factory set
		/// CountFilter. The constructor sets the description through the protected
		/// _formattedDescription field.
		/// </summary>
		[Serializable]
        private class SerialIDAssignmentCheck : RFIDStatusObject
		{
			public SerialIDAssignmentCheck(int nCrib) : base("Serial ID Assignments", nCrib, typeof(ItemSerial))
			{
				_formattedDescription = "{0} Serial ID's found assigned to bins without a matching RFID tag";
			}

			protected override SQLFilterBuilder BuildCountFilter()
			{
				SQLFilterBuilder result = new SQLFilterBuilder();
				result.Append("EXISTS (SELECT * FROM STATION WHERE STATION.CRIBBIN = ITEMSERIAL.CRIBBIN");
				// This calls the instance AppendCribFilter, so crib 0 follows the base rule. It
				// sits before the ')' so the clause stays inside the EXISTS on STATION.
				AppendCribFilter(result, "STATION.CRIB");
				// A Serial ID is cleared by any tag that matches either its bin or its SERIALID,
				// so one such tag is enough.
				result.Append(") AND NOT EXISTS (SELECT * FROM RFID WHERE RFID.CRIBBIN=ITEMSERIAL.CRIBBIN OR RFID.SERIALID=ITEMSERIAL.SERIALID)");
				return result;
			}
		}

		/// <summary>
		/// Registers eighteen checks in a fixed order, all sharing the caller's crib.
		/// SerialIDAssignmentCheck is the only one built by its constructor rather than a factory.
		/// </summary>
		internal static void AddStatusItems(SystemStatusObjectList list, string allCribsPrefix, int nCrib)
		{
			list.Add(RFIDStatusObject.GetTotalTags(nCrib));
			list.Add(RFIDStatusObject.GetTotalTagsIn(nCrib));
			list.Add(RFIDStatusObject.GetTotalTagsOut(nCrib));
			list.Add(RFIDStatusObject.GetUnassignedTagCheck(nCrib));
			list.Add(RFIDStatusObject.GetUnassignedTagWithTransactionsCheck(nCrib));
			list.Add(RFIDStatusObject.GetSerialStatusMismatch(nCrib));
			list.Add(RFIDStatusObject.GetSerialIDWithExcessTags(nCrib));
			list.Add(RFIDStatusObject.GetTagsWithDuplicateSerialID(nCrib));
			list.Add(new SerialIDAssignmentCheck(nCrib));
			list.Add(RFIDStatusObject.GetHomeCribCheck(nCrib));
			list.Add(RFIDStatusObject.GetSerialIDBinExistsCheck(nCrib));
			list.Add(RFIDStatusObject.GetCribBinAssignmentCheck(nCrib));
			list.Add(RFIDStatusObject.GetTemporaryBinsCheck(nCrib));
			list.Add(RFIDStatusObject.GetCribBinQuantityCheck(nCrib));
			list.Add(RFIDStatusObject.GetCribQuantityCheck(nCrib));
			list.Add(RFIDStatusObject.GetSerializedCribBinQuantityCheck(nCrib));
			list.Add(RFIDStatusObject.GetCribBinMissingSerialIDCheck(nCrib));
			list.Add(RFIDStatusObject.GetBatchTransactionCheck(nCrib));
		}
	}
}
