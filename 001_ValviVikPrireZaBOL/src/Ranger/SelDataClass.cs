/*
 * Builds and searches the list of report selection fields for a numbered report section.
 * LoadForSection empties the list and calls LoadSectionSelections. Its switch adds hard-coded
 * RangerSelectionData entries, data-dictionary custom fields through AddCustomFields and
 * user-table fields through AddUserSelections, and often calls itself for another section so
 * several sections share one block of entries. The lookup methods scan the finished list in
 * insertion order with a case-insensitive ordinal comparison, so the first matching entry wins.
 * The only state is the list itself, and LoadSectionSelections appends to whatever is already
 * there.
 */
using System;
using System.ComponentModel;

namespace ValviVik.PrireZa.BOL.Ranger
{
	/// <summary>
	/// Provides list of Selection objects for the RangerReportBO
	/// </summary>
	[Serializable]
	public class SelDataClass : System.ComponentModel.BindingList<RangerSelectionData>
	{

		#region SelDataClass Public Methods
		/// <summary>
		/// Get's label name associated with DataName
		/// </summary>
		/// <param name="dataName"></param>
		/// <returns>A user friendly, multi-lingual text name</returns>
		public string LabelFromDataName(string dataName)
		{
			// Null and empty input returns an empty string before the scan starts. So an entry
			// whose DataName is null or empty can never be matched through this method.
			if (string.IsNullOrEmpty(dataName))
			{
				return "";
			}
			// Linear scan in insertion order, so a miss costs one comparison per entry. Order
			// matters because some sections add the same data name twice. Section 26 adds
			// Asset.AssetID first through section 1033 and again through section 1025, so the
			// label returned for that name is the 1033 entry's label.
			foreach (RangerSelectionData sData in this)
			{
				// OrdinalIgnoreCase compares character codes without culture rules and ignores
				// case. So "podetail.vendornumber" matches an entry named "PODetail.VendorNumber",
				// and the PODETAIL and PODetail spellings used in different sections count as the
				// same name.
				if (string.Compare(dataName, sData.DataName, System.StringComparison.OrdinalIgnoreCase) == 0)
				{
					return sData.LabelName;
				}
			}
			// A miss returns an empty string rather than null, so a caller cannot tell "no such
			// entry" apart from an entry whose LabelName is empty.
			return "";
		}
		/// <summary>
		/// Get's data name associated with LabelName
		/// </summary>
		/// <param name="labelName"></param>
		/// <returns>A developer friendly data name.</returns>
		public string DataNameFromLabel(string labelName)
		{
			// Same guard as LabelFromDataName: null or empty input returns "" at once. An entry
			// with an empty LabelName can therefore never be reached by label through this method.
			if (string.IsNullOrEmpty(labelName))
			{
				return "";
			}
			// Scans like LabelFromDataName but matches on LabelName. In most sections
			// AddCustomFields runs before the built-in Add calls. A custom field whose label
			// compares equal to a built-in entry's label is therefore the one found, and its data
			// name is returned.
			foreach (RangerSelectionData sData in this)
			{
				// Case is ignored, so a label typed in any mix of upper and lower case still finds
				// its entry.
				if (string.Compare(labelName, sData.LabelName, System.StringComparison.OrdinalIgnoreCase) == 0)
				{
					return sData.DataName;
				}
			}
			// Empty string on a miss, as in LabelFromDataName. A round trip from label to data
			// name and back yields "" if either step misses.
			return "";
		}
		/// <summary>
		/// Returns the first entry whose LabelName matches, ignoring case. Unlike the two string
		/// lookups above there is no null guard. string.Compare treats two nulls as equal, so a
		/// null labelName returns the first entry whose LabelName is null, if there is one.
		/// </summary>
		public RangerSelectionData RangerSelectionDataFromLabelName(string labelName)
		{
			foreach (RangerSelectionData sData in this)
			{
				if (string.Compare(labelName, sData.LabelName, System.StringComparison.OrdinalIgnoreCase) == 0)
				{
					return sData;
				}
			}
			// A miss returns a newly constructed RangerSelectionData instead of null, so callers
			// need no null check. The returned object is not part of this list, changes to it do
			// not reach the collection, and each miss returns a different instance.
			return new RangerSelectionData();
		}
		/// <summary>
		/// Despite the parameter name, tests the string against both DataName and LabelName of each
		/// entry, so an entry is returned as soon as either of its names matches. Sort sequences
		/// handed to the constructor, such as "Station.CribBin", have the same Table.Column form as
		/// data names, so the DataName test can find them.
		/// </summary>
		public RangerSelectionData RangerSelectionDataFromSequence(string sequence)
		{
			foreach (RangerSelectionData sData in this)
			{
				// The || stops at the first true test, so within one entry DataName is checked
				// before LabelName. Across entries, an earlier entry matching by label beats a
				// later entry matching by data name. A null sequence matches any entry with a null
				// DataName or LabelName, because string.Compare treats two nulls as equal.
				if (string.Compare(sequence, sData.DataName, System.StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(sequence, sData.LabelName, System.StringComparison.OrdinalIgnoreCase) == 0)
				{
					return sData;
				}
			}
			// Same fallback as RangerSelectionDataFromLabelName: a detached, default-constructed
			// entry rather than null.
			return new RangerSelectionData();
		}
		#endregion

		#region SelDataClass Private Methods
		/// <summary>
		/// Builds the list for one section: existing entries are removed first and then the section
		/// is loaded. Clearing first stops repeated calls from piling up duplicates, because
		/// LoadSectionSelections itself only appends.
		/// </summary>
		public void LoadForSection(int Section)
		{
			// On a BindingList, Clear raises one reset notification to bound controls. Each Add
			// that follows raises its own ListChanged event while RaiseListChangedEvents is true.
			this.Clear();
			// A section number that matches no case adds nothing, so the list stays empty after
			// the Clear above.
			LoadSectionSelections(Section);
		}
		/// <summary>
		/// Adds one string-typed entry for each of the six global user tables whose IsUsed returns
		/// true for UsedFlag. The field name is baseFieldName plus the one-based position. The
		/// primary direction is always ascending, and the second and third sort arguments are
		/// passed unchanged to every entry this call creates.
		/// </summary>
		private void AddUserSelections(string baseFieldName, Data.Util.UserTableInfo.context UsedFlag, string secondSequence, Crystal.Interface.RSort secondDir, string thirdSequence, Crystal.Interface.RSort thirdDir)
		{
			// Shared global list read at load time. Any change to it between loads shows up the
			// next time a section that calls this method is loaded.
			Data.Util.UserTableInfoList UserTables = Data.Util.UserTableInfoList.GlobalList;
			// Six iterations, positions 0 through 5 inclusive, so the method reads six positions
			// of the global list on every call.
			for (int i = 0; i <= 5; i++)
			{
				RangerSelectionData data;
				// Tables not used in this context are skipped entirely. The list can therefore
				// gain anywhere from zero to six user fields, and the suffixes can have gaps, for
				// example AssetUser1 and AssetUser3 with no AssetUser2.
				if (UserTables[i].IsUsed(UsedFlag))
				{
					// One-based suffix. With baseFieldName "Asset.AssetUser", i = 0 gives
					// "Asset.AssetUser1" and i = 5 gives "Asset.AssetUser6".
					string fieldName = baseFieldName + (i + 1).ToString();
					// A user table with no Table value gets its lookup from the record's own
					// column instead of from a separate table.
					if (string.IsNullOrEmpty(UserTables[i].Table))
					{
						// baseFieldName must contain a dot. parts[0] supplies the table, and
						// parts2[1] below is read from the suffixed name, so a name without a dot
						// throws IndexOutOfRangeException there. With more than one dot, only the
						// first two segments are used.
						string[] parts = baseFieldName.Split('.');
						string[] parts2 = fieldName.Split('.');
						// Trace for "Employee.User" with i = 1: parts = ["Employee", "User"] and
						// parts2 = ["Employee", "User2"]. The lookup table is "Employee", and the
						// key column and the column list are both "User2". The primary sort is
						// ascending; the other sort arguments come from the caller.
						data = new RangerSelectionData(UserTables[i].Name, fieldName, Crystal.Interface.RType.rtString, parts[0], parts2[1], parts2[1], Crystal.Interface.RSort.R_Asc, secondSequence, secondDir, thirdSequence, thirdDir);
					}
					else
					{
						// When the user table names its own table, the lookup goes to that table
						// keyed on "Id" and shows "Id,Name". This is the same key and column pair
						// the employee lookups in this file use.
						data = new RangerSelectionData(UserTables[i].Name, fieldName, Crystal.Interface.RType.rtString, UserTables[i].Table, "Id", "Id,Name", Crystal.Interface.RSort.R_Asc, secondSequence, secondDir, thirdSequence, thirdDir);
					}
					// LabelName is set after construction, so it replaces whatever the constructor
					// derived from its first argument. Lookups by label then use the user table's
					// Name exactly as it stands.
					data.LabelName = UserTables[i].Name;
					// Entries are appended in index order. The user fields therefore sit at the
					// point in the section where this method is called, between the surrounding
					// Add calls.
					Add(data);
				}
			}
		}
		/// <summary>
		/// Adds every data-dictionary field whose BaseTable matches tableName, except those with
		/// field security enforced. Each becomes a string-typed entry named "tableName.ColumnName".
		/// Each section calls this with its own base table, so that table's custom fields join the
		/// section's list in the order the dictionary returns them.
		/// </summary>
		private void AddCustomFields(string tableName)
		{
			// The filter is a format string with tableName as its argument. The result reflects
			// the data dictionary at load time, so a custom field added later appears only after
			// the section is loaded again.
			var dataDictionaries = Data.DataDictionary.GetList("BaseTable = {0}", "", tableName);
			// Declared outside the loop but given a new instance on every pass, so each Add
			// receives its own object.
			RangerSelectionData newData = null;
			foreach (var dd in dataDictionaries)
			{
				// FieldSecEnforced is nullable. Only an explicit true skips the field; null and
				// false both let it through.
				if (dd.FieldSecEnforced != null && dd.FieldSecEnforced == true)
				{
					continue;
				}

				// A field with a source table gets a lookup on that table, using DataSrcField as
				// both the key column and the only displayed column.
				if (!string.IsNullOrEmpty(dd.DataSrcTable))
				{
					// Type is always rtString, whatever the column holds. With tableName "Asset"
					// and a ColumnName of "Cost", the DataName becomes "Asset.Cost". The
					// ColumnLabel goes in as the first argument, where built-in entries put an
					// IDS_ key.
					newData = new RangerSelectionData(dd.ColumnLabel, string.Concat(tableName, ".", dd.ColumnName), Crystal.Interface.RType.rtString, dd.DataSrcTable, dd.DataSrcField, dd.DataSrcField);
				}
				else
				{
					// Without a source table the three-argument constructor is used, and this call
					// passes no lookup table or columns.
					newData = new RangerSelectionData(dd.ColumnLabel, string.Concat(tableName, ".", dd.ColumnName), Crystal.Interface.RType.rtString);
				}
				// The label is overwritten only when ColumnLabel has text. An empty or null label
				// leaves LabelName as the constructor set it from that same value.
				if (!string.IsNullOrEmpty(dd.ColumnLabel))
				{
					newData.LabelName = dd.ColumnLabel;
				}
				// Appended in dictionary order, so the custom fields stay together as one run in
				// the list.
				Add(newData);
			}
		}
		/// <summary>
		/// Appends the entries for one section without clearing, which lets a section add its own
		/// entries and then call this method for another section whose entries follow. Each chain
		/// ends at a case that makes no further call and no chain revisits a section, so recursion
		/// goes at most two calls deep. A number matching no case adds nothing, because the switch
		/// has no default.
		/// </summary>
		public void LoadSectionSelections(int Section)
		{
			switch (Section)
			{
				// Section 23 stands alone: two entries from two different tables and no further
				// call.
				case 23:    // VendorItemsReport
					// The constructor takes an IDS_ key, a Table.Column data name and an RType.
					// Optional arguments follow: a lookup table, its key column and a
					// comma-separated list of display columns, then the primary sort direction, a
					// second sequence and direction, and a third sequence and direction. The sort
					// positions match how AddUserSelections passes its own secondSequence and
					// thirdSequence parameters.
					Add(new RangerSelectionData("IDS_SUPPLIERNUMBER", "PODETAIL.VendorNumber", Crystal.Interface.RType.rtString, "Vendor", "VendorNumber", "VendorNumber,VendorName"));
					// Shorter argument lists leave out trailing settings. Here the primary
					// direction is ascending and no second sort is given.
					Add(new RangerSelectionData("IDS_CRIB", "CRIBSTATISTICS.Crib", Crystal.Interface.RType.rtNumber, "Crib", "CribMember", "CribMember,Name", Crystal.Interface.RSort.R_Asc));
					break;
				case 50:    // AssetsDefault
					// "Default" variants add a site-number entry and then call the base section,
					// so the site entry always comes first in the list. Its three empty strings
					// mean no lookup table.
					Add(new RangerSelectionData("IDS_SITENO", "Asset.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					// Section 25 is appended after the site entry, and section 25 in turn calls
					// section 1025, so section 50 builds three layers.
					LoadSectionSelections(25);
					break;
				case 25:    // Assets
					// Asset number sorts ascending and then by Asset.AssetDescription ascending.
					// Most asset entries in this file use the same second key, so ties are ordered
					// by description.
					Add(new RangerSelectionData("IDS_ASSETNO", "Asset.AssetNo", Crystal.Interface.RType.rtNumber, "Asset", "AssetNo", "AssetDescription,AssetID,AssetNO,AssetLocation", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					// User fields Asset.AssetUser1 to Asset.AssetUser6 are added here for tables
					// used in the Wo context. They sit between the asset number and the date
					// entries; the third sort is empty with R_None.
					AddUserSelections("Asset.AssetUser", Data.Util.UserTableInfo.context.Wo, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc, "", Crystal.Interface.RSort.R_None);
					// Date entries use rtDate with no lookup table, keeping the ascending
					// description sort as their second key.
					Add(new RangerSelectionData("IDS_DATEINSERVICE", "Asset.AssetDateInService", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_WARRANTYDATE", "Asset.AssetWarrantyDate", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					// Section 1025 is appended last. For section 25 the Asset custom fields
					// therefore come after the built-in asset entries, unlike most sections where
					// custom fields come first.
					LoadSectionSelections(1025);
					break;
				case 1025:
					// Section 1025 holds the asset fields shared by sections 25 and 26, and
					// through them 50 and 51. It starts with the Asset custom fields, so those
					// come before the asset ID and description entries.
					AddCustomFields("Asset");

					// Section 1033 also adds an entry with data name Asset.AssetID. Section 26
					// loads both blocks, so it holds two entries with this name, and the data-name
					// lookups return the earlier one from 1033.
					Add(new RangerSelectionData("IDS_ASSETID", "Asset.AssetID", Crystal.Interface.RType.rtString, "Asset", "AssetID", "AssetDescription,AssetID,AssetLocation", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					// Description has a lookup but no sort arguments, so its own ordering is left
					// to the constructor.
					Add(new RangerSelectionData("IDS_DESCRIPTION", "Asset.AssetDescription", Crystal.Interface.RType.rtString, "Asset", "AssetDescription", "AssetDescription,AssetID,AssetLocation"));
					Add(new RangerSelectionData("IDS_LOCATION", "Asset.AssetLocation", Crystal.Interface.RType.rtString, "Asset", "AssetLocation", "AssetDescription,AssetID,AssetLocation", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MODELNUMBER", "Asset.AssetModelNumber", Crystal.Interface.RType.rtString, "Asset", "AssetModelNumber", "AssetModelNumber,AssetDescription,AssetID,AssetLocation", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SERIALNUMBER", "Asset.AssetSerialNumber", Crystal.Interface.RType.rtString, "Asset", "AssetSerialNumber", "AssetSerialNumber,AssetDescription,AssetID,AssetLocation", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MANUFACTURER", "Asset.AssetManufacturer", Crystal.Interface.RType.rtString, "Asset", "AssetManufacturer", "AssetManufacturer,AssetDescription,AssetID,AssetLocation", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_LOCKOUTTAGOUT", "Asset.LockOutTagOut", Crystal.Interface.RType.rtString, "Asset", "LockOutTagOut", "LockOutTagOut,AssetDescription,AssetID,AssetLocation", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					// Run units is numeric with no lookup and keeps the second sort on
					// description.
					Add(new RangerSelectionData("IDS_ASSETRUNUNITS", "Asset.AssetRunUnits", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					// The inactive flag gives only the empty lookup strings and no sort arguments.
					Add(new RangerSelectionData("IDS_INACTIVE", "Asset.AssetInactive", Crystal.Interface.RType.rtNumber, "", "", ""));
					break;
				case 15:    // StationDefault
					// Section 15 holds only this crib entry with no second sort. Section 1 adds
					// the same data name with a second sort on Station.Item.
					Add(new RangerSelectionData("IDS_CRIB", "Station.Crib", Crystal.Interface.RType.rtNumber, "Crib", "CribMember", "CribMember,Name", Crystal.Interface.RSort.R_Asc));
					break;
				case 39:    // BinsDefault
					// Site entry first, then the full station list from section 1.
					Add(new RangerSelectionData("IDS_SITENO", "Station.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					// Section 1 ends without further calls, so section 39 builds two layers.
					LoadSectionSelections(1);
					break;
				case 1:    // Station
					// Station custom fields come first, ahead of the built-in station and item
					// entries.
					AddCustomFields("Station");
					// Most station numeric entries sort ascending and then by Station.CribBin
					// ascending, so ties on the first value are ordered by crib-bin.
					Add(new RangerSelectionData("IDS_AVERAGELEADTIMECOMPUTED", "Station.AvgLeadTime", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_AVERAGELEADTIMEOVERRIDE", "Station.OverrideAvgLeadTime", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					// Bin looks up in Station keyed on Bin and shows Bin and CribBin, with no
					// second sort.
					Add(new RangerSelectionData("IDS_BIN", "Station.Bin", Crystal.Interface.RType.rtString, "Station", "Bin", "Bin,CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_BINCAPACITY", "Station.BinCapacity", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_BINCOMMENT", "Station.Comments", Crystal.Interface.RType.rtString, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_BINTYPEONE", "Station.BinType", Crystal.Interface.RType.rtNumber, "", "", ""));
					// Count type passes R_None as its primary direction, one of the few station
					// entries with no sort direction.
					Add(new RangerSelectionData("IDS_COUNTTYPE", "Station.CountType", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_None));
					// Same data name as section 15's crib entry, but with a second sort on
					// Station.Item.
					Add(new RangerSelectionData("IDS_CRIB", "Station.Crib", Crystal.Interface.RType.rtNumber, "Crib", "CribMember", "CribMember,Name", Crystal.Interface.RSort.R_Asc, "Station.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_CRIBBIN", "Station.CribBin", Crystal.Interface.RType.rtString, "Station", "CribBin", "CribBin,Item,Comments", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DEFAULTISSUEQUANTITY", "Station.OverrideDefaultQty", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_EXCESSQUANTITY", "Station.ExcessQuantity", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_EXCESSFLOOR", "Station.ExcessFloor", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_EXCESSFLOOROVERRIDE", "Station.OverrideExcessFloor", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_FORCEORDER", "Station.ForceOrder", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ISSUEPRICETYPE", "Station.PriceType", Crystal.Interface.RType.rtNumber, "PriceType", "PriceType", "PriceType,PriceTypeDesc", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ITEMNUMBER", "Station.Item", Crystal.Interface.RType.rtString, "Inventry", "ItemNumber", "ItemNumber,Description1,Description2,Comments", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_FILLBINTO", "Station.Maximum", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ISSUEPRICE", "Station.OverrideIssuePrice", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MINIMUMORDER", "Station.MinOrder", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					// Monthly usage is the only station entry with a descending primary sort; its
					// second sort on crib-bin stays ascending.
					Add(new RangerSelectionData("IDS_MONTHLYUSAGECOMPUTED", "Station.MonthlyUsage", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Desc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MONTHLYUSAGEOVERRIDE", "Station.OverrideMonthlyUsage", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ONORDERQUANTITY", "Station.OnOrder", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ORDERNOWQUANTITY", "Station.OrderNowQuantity", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ORDERPOINTCOMPUTED", "Station.OrderPoint", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ORDERPOINTOVERRIDEMIN", "Station.OverrideOrderPoint", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ORDERQUANTITYCOMPUTED", "Station.OrderQuantity", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ORDERQUANTITYOVERRIDE", "Station.OverrideOrderQuantity", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_QUANTITYPLANT", "Station.Quantity", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_QUANTITYBIN", "Station.BinQuantity", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SAFETYSTOCKCOMPUTED", "Station.SafetyStock", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SAFETYSTOCKOVERRIDE", "Station.OverrideSafetyStock", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_QUANTITYPENDINGREWORK", "Station.PendingRework", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					// Stock-from crib-bin looks up in Station keyed on CribBin, the same key as
					// the crib-bin entry, but shows StockFromCribBin next to it.
					Add(new RangerSelectionData("IDS_STOCKFROMCRIBBIN", "Station.StockFromCribBin", Crystal.Interface.RType.rtString, "Station", "CribBin", "CribBin,StockFromCribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_STOPORDERING", "Station.StopOrdering", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_STOPISSUE", "Station.StopIssue", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SURPLUSBIN", "Station.IsSurplus", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_USAGETHISMONTH", "Station.UsageThisMonth", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_BINCHECKOUTTIMELIMIT", "Station.StationCheckOutTimeLimit", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_STORAGESPACE", "Station.StorageSpace", Crystal.Interface.RType.rtNumber, "", "", ""));
					Add(new RangerSelectionData("IDS_PRIMARYCRIBBIN", "Station.PrimaryCribBin", Crystal.Interface.RType.rtString, "", "", ""));
					Add(new RangerSelectionData("IDS_FIFOTRACKINGOPTION", "Station.FIFOTrackingOption", Crystal.Interface.RType.rtNumber, "", "", ""));
					Add(new RangerSelectionData("IDS_TOTALVALUE", "Station.TotalValue", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_TOTALPRICE", "Station.TotalPrice", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					// From here section 1 adds fields from the Inventry, Crib and SiteProfile
					// tables, so its list mixes data names from several tables.
					Add(new RangerSelectionData("IDS_BUYERGROUPID", "Inventry.BuyerGroupID", Crystal.Interface.RType.rtString, "BuyerGroup", "BuyerGroupID", "BuyerGroupID,BuyerGroupDesc"));
					// A cached setting read during the load picks one of two access-code entries:
					// AccessCodeEx or AccessCode, both under IDS_ACCESSCODE. So the list holds
					// exactly one of them, and a change to the setting reaches this list only on
					// the next load.
					if (Data.Util.GlobalSettingsCache.UseExtendedItemAccessCodes)
					{
						Add(new RangerSelectionData("IDS_ACCESSCODE", "Inventry.AccessCodeEx", Crystal.Interface.RType.rtString, "AccessCodeEx", "AccessCodeEx", "AccessCodeEx,AccessCodeExDescription", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					}
					else
					{
						Add(new RangerSelectionData("IDS_ACCESSCODE", "Inventry.AccessCode", Crystal.Interface.RType.rtString, "AccessCode", "AccessCode", "AccessCode,AccessCodeDescription", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					}
					Add(new RangerSelectionData("IDS_INVCOMMENT", "Inventry.Comments", Crystal.Interface.RType.rtString, "Inventry", "Comments", "Comments,Description1,Description2,ItemNumber", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DESCRIPTION1", "Inventry.Description1", Crystal.Interface.RType.rtString, "Inventry", "Description1", "Description1,Description2,ItemNumber,Comments", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DESCRIPTION2", "Inventry.Description2", Crystal.Interface.RType.rtString, "Inventry", "Description2", "Description1,Description2,ItemNumber,Comments", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					// Item class has three sort keys: ascending, then Station.Item, then
					// Station.CribBin.
					Add(new RangerSelectionData("IDS_GROUP", "Inventry.ItemClass", Crystal.Interface.RType.rtString, "ItemClass", "ItemClass", "ItemClass,ItemClassDescription,DefaultBuyerGroupID", Crystal.Interface.RSort.R_Asc, "Station.Item", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ITEMISSUEPRICE", "Inventry.Price", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ITEMSTATUSCURRENT", "Inventry.ItemStatusCode", Crystal.Interface.RType.rtString, "ItemStatus", "ItemStatusCode", "ItemStatusCode,ItemStatusDescription", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MANUFACTURER", "Inventry.Manufacturer", Crystal.Interface.RType.rtString, "Inventry", "Manufacturer", "Manufacturer", Crystal.Interface.RSort.R_Asc, "Station.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MFRNUMBER", "Inventry.MfrNumber", Crystal.Interface.RType.rtString, "Inventry", "MfrNumber", "Manufacturer,MfrNumber", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REWORKEDITEMNUMBER", "Inventry.ReworkedItemNumber", Crystal.Interface.RType.rtString, "Inventry", "ReworkedItemNumber", "ReworkedItemNumber,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_INVNOTES", "Inventry.ShortDesc", Crystal.Interface.RType.rtString, "Inventry", "ShortDesc", "ShortDesc,Comments,Description1,Description2,ItemNumber", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SPECIAL", "Inventry.Special", Crystal.Interface.RType.rtString, "Inventry", "Special", "Special,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "Station.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SUPPLIERNUMBER", "Inventry.VendorNumber", Crystal.Interface.RType.rtString, "Vendor", "VendorNumber", "VendorNumber,VendorName,PurchaseCity", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_UPCCODE", "Inventry.UPCCode", Crystal.Interface.RType.rtString, "Inventry", "UPCCode", "UPCCode,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					// Purchasing site reads Crib.SiteID and looks up in SiteProfile showing SiteID
					// and SiteDescription; the same entry recurs in several sections.
					Add(new RangerSelectionData("IDS_PURCHASINGSITEID", "Crib.SiteID", Crystal.Interface.RType.rtString, "SiteProfile", "SiteID", "SiteID,SiteDescription", Crystal.Interface.RSort.R_Asc, "Station.CribBin", Crystal.Interface.RSort.R_Asc));
					// Only name and type are given: no lookup table and no sort arguments.
					Add(new RangerSelectionData("IDS_SITEPROFILE_SITEGROUPID", "SiteProfile.SiteGroupID", Crystal.Interface.RType.rtString));
					break;
				case 48:    // CheckoutsDefault 
					// Site entry first, then the checkout list from section 22.
					Add(new RangerSelectionData("IDS_SITENO", "Checkout.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(22);
					break;
				case 22:    // Checkout
					// Checkout custom fields come first, then checkout entries mostly without sort
					// arguments.
					AddCustomFields("Checkout");
					// The employee lookup keys on ID in EMPLOYEE and shows Id,Name. The same three
					// values recur wherever an employee ID can be selected in this file.
					Add(new RangerSelectionData("IDS_EMPLOYEE", "Checkout.Employee", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name"));
					Add(new RangerSelectionData("IDS_ITEMNUMBER", "Checkout.Item", Crystal.Interface.RType.rtString, "Inventry", "ItemNumber", "ItemNumber,Description1,Description2,Comments"));
					Add(new RangerSelectionData("IDS_CRIBBIN", "Checkout.CribBin", Crystal.Interface.RType.rtString, "Station", "CribBin", "CribBin,Item,Crib,Bin,Comments"));
					Add(new RangerSelectionData("IDS_SERIALID", "Checkout.SerialId", Crystal.Interface.RType.rtString, "Checkout", "SerialID", "SerialID,CribBin,Item"));
					Add(new RangerSelectionData("IDS_LOTNO", "Checkout.LotNo", Crystal.Interface.RType.rtNumber, "LotNumber", "LotNo", "LotNo,LotNumberMember,LotExpirationDate,LotComments"));
					Add(new RangerSelectionData("IDS_FODCONTROL", "Checkout.CheckoutFODControl", Crystal.Interface.RType.rtNumber, "", "", ""));
					// The base name is spelled "CheckOut.User", so the user fields are
					// CheckOut.User1 and onward. The ignore-case lookups treat that spelling as
					// equal to Checkout. The second sort is Inventry.Description1.
					AddUserSelections("CheckOut.User", Data.Util.UserTableInfo.context.CheckOut, "Inventry.Description1", Crystal.Interface.RSort.R_Asc, "", Crystal.Interface.RSort.R_None);
					// Item fields added after the user fields sort second on Checkout.Item.
					Add(new RangerSelectionData("IDS_SPECIAL", "Inventry.Special", Crystal.Interface.RType.rtString, "Inventry", "Special", "Special,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "Checkout.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DESCRIPTION1", "Inventry.Description1", Crystal.Interface.RType.rtString, "Inventry", "Description1", "Description1,Description2,ItemNumber,Comments", Crystal.Interface.RSort.R_Asc, "Checkout.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DESCRIPTION2", "Inventry.Description2", Crystal.Interface.RType.rtString, "Inventry", "Description2", "Description1,Description2,ItemNumber,Comments", Crystal.Interface.RSort.R_Asc, "Checkout.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ISSUEPRICE", "Inventry.Price", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Checkout.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_GROUP", "Inventry.ItemClass", Crystal.Interface.RType.rtString, "ItemClass", "ItemClass", "ItemClass,ItemClassDescription,DefaultBuyerGroupID", Crystal.Interface.RSort.R_Asc, "Checkout.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REWORKEDITEMNUMBER", "Inventry.ReworkedItemNumber", Crystal.Interface.RType.rtString, "Inventry", "ReworkedItemNumber", "ReworkedItemNumber,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "Checkout.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_UPCCODE", "Inventry.UPCCode", Crystal.Interface.RType.rtString, "Inventry", "UPCCode", "UPCCode,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "Checkout.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MANUFACTURER", "Inventry.Manufacturer", Crystal.Interface.RType.rtString, "Inventry", "Manufacturer", "Manufacturer", Crystal.Interface.RSort.R_Asc, "Checkout.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MFRNUMBER", "Inventry.MfrNumber", Crystal.Interface.RType.rtString, "Inventry", "MfrNumber", "Manufacturer,MfrNumber", Crystal.Interface.RSort.R_Asc, "Checkout.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_INVCOMMENT", "Inventry.Comments", Crystal.Interface.RType.rtString, "Inventry", "Comments", "Comments,Description1,Description2,ItemNumber", Crystal.Interface.RSort.R_Asc, "Checkout.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_INVNOTES", "Inventry.ShortDesc", Crystal.Interface.RType.rtString, "Inventry", "ShortDesc", "Special,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "Checkout.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_PURCHASINGSITEID", "Crib.SiteID", Crystal.Interface.RType.rtString, "SiteProfile", "SiteID", "SiteID,SiteDescription", Crystal.Interface.RSort.R_Asc, "Checkout.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SITEPROFILE_SITEGROUPID", "SiteProfile.SiteGroupID", Crystal.Interface.RType.rtString));
					break;
				case 38:
					// Section 38 adds CommonItem custom fields, three CommonItem fields that look
					// up in their own table, and five ClassDef fields.
					AddCustomFields("CommonItem");
					Add(new RangerSelectionData("IDS_OPTIONS_CNS_EDITNUMBER", "CommonItem.CINumber", Crystal.Interface.RType.rtString, "CommonItem", "CINumber", "CINumber,CIDescription1,CIDescription2"));
					Add(new RangerSelectionData("IDS_OPTIONS_CNS_EDITDESCRIPTION1", "CommonItem.CIDescription1", Crystal.Interface.RType.rtString, "CommonItem", "CIDescription1", "CINumber,CIDescription1,CIDescription2"));
					Add(new RangerSelectionData("IDS_OPTIONS_CNS_EDITDESCRIPTION2", "CommonItem.CIDescription2", Crystal.Interface.RType.rtString, "CommonItem", "CIDescription2", "CINumber,CIDescription1,CIDescription2"));
					// ClassDef entries give only name and type: no lookup and no sort arguments.
					Add(new RangerSelectionData("IDS_CLASSDEFPARENTCLASSNO", "ClassDef.ParentClassNo", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_CLASSDEFCLASSNAME", "ClassDef.ClassName", Crystal.Interface.RType.rtString));
					Add(new RangerSelectionData("IDS_CLASSDEFCLASSIDCODE", "ClassDef.ClassIDCode", Crystal.Interface.RType.rtString));
					Add(new RangerSelectionData("IDS_CLASSDEFCLASSDESC1CODE", "ClassDef.ClassDesc1Code", Crystal.Interface.RType.rtString));
					Add(new RangerSelectionData("IDS_CLASSDEFCLASSDESC2CODE", "ClassDef.ClassDesc2Code", Crystal.Interface.RType.rtString));
					break;
				case 60:	// EmployeesDefault
					// Site entry first, then the employee list from section 37.
					Add(new RangerSelectionData("IDS_SITENO", "Employee.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(37);
					break;
				case 37:    // Employees
					// Employee custom fields come first, before the user fields and the built-in
					// employee entries.
					AddCustomFields("Employee");
					// Employee user fields use the CheckOut context, not Wo, and carry three sort
					// levels: primary ascending, then Employee.LastName, then Employee.FirstName,
					// both ascending.
					AddUserSelections("Employee.User", Data.Util.UserTableInfo.context.CheckOut, "Employee.LastName", Crystal.Interface.RSort.R_Asc, "Employee.FirstName", Crystal.Interface.RSort.R_Asc);
					Add(new RangerSelectionData("IDS_ID", "Employee.ID", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name"));
					// Last name and first name each use the other as their second sort key, so
					// ties on one are broken by the other.
					Add(new RangerSelectionData("IDS_LASTNAME", "Employee.LastName", Crystal.Interface.RType.rtString, "EMPLOYEE", "LastName", "Id,Name", Crystal.Interface.RSort.R_Asc, "Employee.FirstName", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_FIRSTNAME", "Employee.FirstName", Crystal.Interface.RType.rtString, "EMPLOYEE", "FirstName", "Id,Name", Crystal.Interface.RSort.R_Asc, "Employee.LastName", Crystal.Interface.RSort.R_Asc));
					// The money and count entries sort second on Employee.ID ascending.
					Add(new RangerSelectionData("IDS_COSTLIMIT", "Employee.CostLimit", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Employee.ID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_COSTPERISSUE", "Employee.CostPerIssue", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Employee.ID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MONTHTODATE", "Employee.MonthToDate", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Employee.ID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_WEEKTODATE", "Employee.WeekToDate", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Employee.ID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_YEARTODATE", "Employee.YearToDate", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Employee.ID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_LASTYEAR", "Employee.LastYear", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Employee.ID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MONTHLYREDFLAG", "Employee.MonthlyRedFlag", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Employee.ID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_WEEKLYREDFLAG", "Employee.WeeklyRedFlag", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Employee.ID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_YEARLYREDFLAG", "Employee.YearlyRedFlag", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Employee.ID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_INACTIVE", "Employee.EmployeeInactive", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Employee.ID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SUPPLIERLOGIN", "Employee.SupplierLogin", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Employee.ID", Crystal.Interface.RSort.R_Asc));
					// Name shares the Id,Name display list with the ID entry but keys on Name.
					Add(new RangerSelectionData("IDS_NAMELASTFIRST", "Employee.Name", Crystal.Interface.RType.rtString, "EMPLOYEE", "Name", "Id,Name"));
					Add(new RangerSelectionData("IDS_FODCONTROL", "Employee.EmployeeFODControl", Crystal.Interface.RType.rtNumber, "", "", ""));
					// Supervisor keys into EMPLOYEE on ID and adds Supervisor to the displayed
					// columns.
					Add(new RangerSelectionData("IDS_SUPERVISOR", "Employee.Supervisor", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name,Supervisor"));
					// The site ID entry is added only when the Options/EnableSiteFiltering setting
					// reads true at load time; the call passes false as its third argument.
					if (Data.Util.GlobalSettingsCache.Get("Options", "EnableSiteFiltering", false))
					{
						Add(new RangerSelectionData("IDS_EMPLOYEESITEID", "Employee.EmployeeSiteID", Crystal.Interface.RType.rtString, "SiteProfile", "SiteID", "SiteID,SiteDescription", Crystal.Interface.RSort.R_Asc, "Employee.ID", Crystal.Interface.RSort.R_Asc));
					}
					break;
				case 40:	// InventryDefault
					// Site entry first, then the item list from section 2.
					Add(new RangerSelectionData("IDS_SITENO", "Inventry.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(2);
					break;
				case 2:    // Inventry
					// Section 2 is also loaded by sections 10 and 21, by 42 through 40, and by 47
					// through 21. A change here reaches all of them.
					AddCustomFields("Inventry");
					// Item number sorts ascending with no second key; the other item entries
					// mostly sort second on Inventry.ItemNumber.
					Add(new RangerSelectionData("IDS_ITEMNUMBER", "Inventry.ItemNumber", Crystal.Interface.RType.rtString, "Inventry", "ItemNumber", "ItemNumber,Description1,Description2,ItemClass", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SPECIAL", "Inventry.Special", Crystal.Interface.RType.rtString, "Inventry", "Special", "Special,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "Inventry.ItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DESCRIPTION1", "Inventry.Description1", Crystal.Interface.RType.rtString, "Inventry", "Description1", "Description1,Description2,ItemNumber,Comments", Crystal.Interface.RSort.R_Asc, "Inventry.ItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DESCRIPTION2", "Inventry.Description2", Crystal.Interface.RType.rtString, "Inventry", "Description2", "Description1,Description2,ItemNumber,Comments", Crystal.Interface.RSort.R_Asc, "Inventry.ItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ISSUEPRICE", "Inventry.Price", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Inventry.ItemNumber", Crystal.Interface.RSort.R_Asc));
					// Same setting choice as in section 1: one of the two access-code entries,
					// keyed IDS_ACCESSCODE.
					if (Data.Util.GlobalSettingsCache.UseExtendedItemAccessCodes)
					{
						Add(new RangerSelectionData("IDS_ACCESSCODE", "Inventry.AccessCodeEx", Crystal.Interface.RType.rtString, "AccessCodeEx", "AccessCodeEx", "AccessCodeEx,AccessCodeExDescription", Crystal.Interface.RSort.R_Asc, "Inventry.ItemNumber", Crystal.Interface.RSort.R_Asc));
					}
					else
					{
						Add(new RangerSelectionData("IDS_ACCESSCODE", "Inventry.AccessCode", Crystal.Interface.RType.rtString, "AccessCode", "AccessCode", "AccessCode,AccessCodeDescription", Crystal.Interface.RSort.R_Asc, "Inventry.ItemNumber", Crystal.Interface.RSort.R_Asc));
					}
					Add(new RangerSelectionData("IDS_SUPPLIERNUMBER", "Inventry.VendorNumber", Crystal.Interface.RType.rtString, "Vendor", "VendorNumber", "VendorNumber,VendorName,PurchaseCity", Crystal.Interface.RSort.R_Asc, "Inventry.ItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_GROUP", "Inventry.ItemClass", Crystal.Interface.RType.rtString, "ItemClass", "ItemClass", "ItemClass,ItemClassDescription,DefaultBuyerGroupID", Crystal.Interface.RSort.R_Asc, "Inventry.ItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REWORKEDITEMNUMBER", "Inventry.ReworkedItemNumber", Crystal.Interface.RType.rtString, "Inventry", "ReworkedItemNumber", "ReworkedItemNumber,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "Inventry.ItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_UPCCODE", "Inventry.UPCCode", Crystal.Interface.RType.rtString, "Inventry", "UPCCode", "UPCCode,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "Inventry.ItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MANUFACTURER", "Inventry.Manufacturer", Crystal.Interface.RType.rtString, "Inventry", "Manufacturer", "Manufacturer", Crystal.Interface.RSort.R_Asc, "Inventry.ItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MFRNUMBER", "Inventry.MfrNumber", Crystal.Interface.RType.rtString, "Inventry", "MfrNumber", "Manufacturer,MfrNumber", Crystal.Interface.RSort.R_Asc, "Inventry.ItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_COMMENT", "Inventry.Comments", Crystal.Interface.RType.rtString, "Inventry", "Comments", "Comments,Description1,Description2,ItemNumber", Crystal.Interface.RSort.R_Asc, "Inventry.ItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_NOTES", "Inventry.ShortDesc", Crystal.Interface.RType.rtString, "Inventry", "ShortDesc", "ShortDesc,Comments,Description1,Description2,ItemNumber", Crystal.Interface.RSort.R_Asc, "Inventry.ItemNumber", Crystal.Interface.RSort.R_Asc));
					// Status keys on ItemStatusCode but shows only ItemStatusDescription.
					Add(new RangerSelectionData("IDS_STATUS", "Inventry.ItemStatusCode", Crystal.Interface.RType.rtString, "ItemStatus", "ItemStatusCode", "ItemStatusDescription", Crystal.Interface.RSort.R_Asc, "Inventry.ItemNumber", Crystal.Interface.RSort.R_Asc));
					// Stock-from crib is numeric and looks up in Crib keyed on CribMember, shown
					// with Name.
					Add(new RangerSelectionData("IDS_STOCKFROMCRIB", "Inventry.ItemStockFromCrib", Crystal.Interface.RType.rtNumber, "Crib", "CribMember", "CribMember,Name", Crystal.Interface.RSort.R_Asc, "Inventry.ItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_GAUGETYPE", "InventryGauge.GaugeType", Crystal.Interface.RType.rtDate));
					Add(new RangerSelectionData("IDS_BUYERGROUPID", "Inventry.BuyerGroupID", Crystal.Interface.RType.rtString, "BuyerGroup", "BuyerGroupID", "BuyerGroupID,BuyerGroupDesc"));
					// The last entries of section 2 give only name and type.
					Add(new RangerSelectionData("IDS_CHECKOUTTIMELIMIT", "Inventry.CheckOutTimeLimit", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_FODCONTROL", "Inventry.ItemFODControl", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_REQUIRESINSPECTION", "Inventry.RequiresInspection", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_CERTIFIEDSYSTEM", "Inventry.CertifiedSystem", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_CRITICALITEM", "Inventry.CriticalItemOption", Crystal.Interface.RType.rtNumber));
					break;
				case 42:    // ItemRisk
					// Section 40 is the inventory default, so section 42 gets Inventry.SiteNo
					// first and then section 2's list.
					LoadSectionSelections(40);
					break;
				case 10:    // GetInventoryValues
					// Section 10 takes section 2 directly, without the site entry.
					LoadSectionSelections(2);
					break;
				case 51:    // WOLaborDefault
					// Site entry first, then the labor list from section 26.
					Add(new RangerSelectionData("IDS_SITENO", "WOLabor.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(26);
					break;
				case 26:    // WOLabor
					// WOLabor custom fields come first.
					AddCustomFields("WOLabor");
					Add(new RangerSelectionData("IDS_EMPLOYEEID", "WOLabor.WOLaborEmployeeID", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name"));
					// Craft code keys on CraftCodeMember and shows only CraftDescription.
					Add(new RangerSelectionData("IDS_CRAFTCODE", "WOLabor.WOLaborCraftCode", Crystal.Interface.RType.rtString, "CraftCode", "CraftCodeMember", "CraftDescription"));
					Add(new RangerSelectionData("IDS_WORKORDERNO", "WOLabor.WONo", Crystal.Interface.RType.rtNumber, "WO", "WONO", "WONO,WOID,WODescription,WoStatus"));
					Add(new RangerSelectionData("IDS_TASKNO", "WOLabor.WOTaskNo", Crystal.Interface.RType.rtNumber, "Task", "WoTaskNo", "WoTaskNo,TaskNo"));
					Add(new RangerSelectionData("IDS_LABORRATE", "WOLabor.WOLaborRate", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_DURATION", "WOLabor.WOLaborDuration", Crystal.Interface.RType.rtNumber));
					// User fields WOLabor.WOLaborUser1 to 6 for the Wo context, sorting second on
					// Wo.WONo.
					AddUserSelections("WOLabor.WOLaborUser", Data.Util.UserTableInfo.context.Wo, "Wo.WONo", Crystal.Interface.RSort.R_Asc, "", Crystal.Interface.RSort.R_None);
					// Appends the work-order block 1033 and then the asset block 1025, each with
					// its own custom fields. Both add an Asset.AssetID entry, so this section
					// holds two entries with that name and the data-name lookups see the 1033 one
					// first.
					LoadSectionSelections(1033);
					LoadSectionSelections(1025);
					break;
				case 52:    // LotNumberDefault
					// Site entry first, then the lot list from section 27.
					Add(new RangerSelectionData("IDS_SITENO", "LotNumber.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(27);
					break;
				case 27:    // LotNumber
					AddCustomFields("LotNumber");
					// Lot entries look up in LotNumber, each showing its own column first.
					Add(new RangerSelectionData("IDS_LOTNUMBER", "LotNumber.LotNumber", Crystal.Interface.RType.rtString, "LotNumber", "LotNumberMember", "LotNumberMember,LotItemNumber,LotComments"));
					Add(new RangerSelectionData("IDS_LOTITEMNUMBER", "LotNumber.LotItemNumber", Crystal.Interface.RType.rtString, "LotNumber", "LotItemNumber", "LotItemNumber,LotNumberMember,LotComments"));
					Add(new RangerSelectionData("IDS_LOTCOMMENTS", "LotNumber.LotComments", Crystal.Interface.RType.rtString, "LotNumber", "LotComments", "LotComments,LotItemNumber,LotNumberMember"));
					Add(new RangerSelectionData("IDS_LOTTOTALQUANTITY", "LotNumber.LotTotalQuantity", Crystal.Interface.RType.rtNumber));
					// Item fields from Inventry sort second on LotNumber.LotItemNumber.
					Add(new RangerSelectionData("IDS_SPECIAL", "Inventry.Special", Crystal.Interface.RType.rtString, "Inventry", "Special", "Special,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "LotNumber.LotItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ITEMDESCRIPTION1", "Inventry.Description1", Crystal.Interface.RType.rtString, "Inventry", "Description1", "Description1,Description2,ItemNumber,Comments", Crystal.Interface.RSort.R_Asc, "LotNumber.LotItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ITEMDESCRIPTION2", "Inventry.Description2", Crystal.Interface.RType.rtString, "Inventry", "Description2", "Description1,Description2,ItemNumber,Comments", Crystal.Interface.RSort.R_Asc, "LotNumber.LotItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_GROUP", "Inventry.ItemClass", Crystal.Interface.RType.rtString, "ItemClass", "ItemClass", "ItemClass,ItemClassDescription,DefaultBuyerGroupID", Crystal.Interface.RSort.R_Asc, "LotNumber.LotItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MANUFACTURER", "Inventry.Manufacturer", Crystal.Interface.RType.rtString, "Inventry", "Manufacturer", "Manufacturer", Crystal.Interface.RSort.R_Asc, "LotNumber.LotItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MFRNUMBER", "Inventry.MfrNumber", Crystal.Interface.RType.rtString, "Inventry", "MfrNumber", "Manufacturer,MfrNumber", Crystal.Interface.RSort.R_Asc, "LotNumber.LotItemNumber", Crystal.Interface.RSort.R_Asc));
					break;
				case 68:    // PendingOrdersDefault
					// Site entry first, then the pending-order list from section 67.
					Add(new RangerSelectionData("IDS_SITENO", "PendingOrder.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(67);
					break;
				case 67:    // PendingOrders
					// Pending-order custom fields come first.
					AddCustomFields("PendingOrder");
					Add(new RangerSelectionData("IDS_ITEMNUMBER", "PendingOrder.ItemNumber", Crystal.Interface.RType.rtString, "Inventry", "ItemNumber", "ItemNumber,Description1,Description2,ItemClass"));
					Add(new RangerSelectionData("IDS_CRIBBIN", "PendingOrder.CribBin", Crystal.Interface.RType.rtString, "Station", "CribBin", "CribBin,Item,Crib,Bin,Comments"));
					Add(new RangerSelectionData("IDS_DATEPROMISED", "PendingOrder.DatePromised", Crystal.Interface.RType.rtDate));
					Add(new RangerSelectionData("IDS_DATEREQUIRED", "PendingOrder.DateRequired", Crystal.Interface.RType.rtDate));
					// User fields PendingOrder.User1 to 6 for the CheckOut context, sorting second
					// on PendingOrder.ItemNumber.
					AddUserSelections("PendingOrder.User", Data.Util.UserTableInfo.context.CheckOut, "PendingOrder.ItemNumber", Crystal.Interface.RSort.R_Asc, "", Crystal.Interface.RSort.R_None);
					Add(new RangerSelectionData("IDS_CRIB", "PendingOrder.Crib", Crystal.Interface.RType.rtNumber, "Crib", "CribMember", "CribMember,Name"));
					Add(new RangerSelectionData("IDS_SPECIAL", "PendingOrder.Special", Crystal.Interface.RType.rtString, "Inventry", "Special", "Special,ItemNumber,Description1,Description2"));
					Add(new RangerSelectionData("IDS_UPCCODE", "PendingOrder.PendingOrderUPCCode", Crystal.Interface.RType.rtString, "Inventry", "UPCCode", "UPCCode,ItemNumber,Description1,Description2"));
					Add(new RangerSelectionData("IDS_COST", "PendingOrder.Cost", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_QUANTITY", "PendingOrder.Quantity", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_QUANTITYNEEDED", "PendingOrder.NeedQuantity", Crystal.Interface.RType.rtNumber));
					// Descriptions are read from PendingOrder but look up in Inventry.
					Add(new RangerSelectionData("IDS_DESCRIPTION1", "PendingOrder.Description1", Crystal.Interface.RType.rtString, "Inventry", "Description1", "Description1,Description2,ItemNumber,Comments", Crystal.Interface.RSort.R_Asc, "PendingOrder.ItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DESCRIPTION2", "PendingOrder.Description2", Crystal.Interface.RType.rtString, "Inventry", "Description2", "Description1,Description2,ItemNumber,Comments", Crystal.Interface.RSort.R_Asc, "PendingOrder.ItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_COMMENT", "PendingOrder.Comments", Crystal.Interface.RType.rtString, "PendingOrder", "Comments", "Comments"));
					Add(new RangerSelectionData("IDS_CONFIRMNUMBER", "PendingOrder.ConfirmNumber", Crystal.Interface.RType.rtString));
					Add(new RangerSelectionData("IDS_BUYERGROUP", "Inventry.BuyerGroupID", Crystal.Interface.RType.rtString, "BuyerGroup", "BuyerGroupID", "BuyerGroupID,BuyerGroupDesc"));
					Add(new RangerSelectionData("IDS_SUPPLIER", "PendingOrder.VendorNumber", Crystal.Interface.RType.rtString, "Vendor", "VendorNumber", "VendorNumber,VendorName"));
					// Supplier item number looks up in AltVendor keyed on VendorItemNumber and
					// shows ItemNumber with it.
					Add(new RangerSelectionData("IDS_SUPPLIERITEMNUMBER", "PendingOrder.VendorItemNumber", Crystal.Interface.RType.rtString, "AltVendor", "VendorItemNumber", "ItemNumber,VendorItemNumber"));
					Add(new RangerSelectionData("IDS_WORKORDERNUMBER", "PendingOrder.WONo", Crystal.Interface.RType.rtNumber, "WO", "WONo", "WONo,WOID,WODescription"));
					Add(new RangerSelectionData("IDS_SALESTAXABLE", "PendingOrder.SalesTaxable", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_SUGGESTEDQUANTITY", "PendingOrder.SuggestedQuantity", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_CRIBREVIEWORDERS", "Crib.OrderReviewOption", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_REQUIRESINSPECTION", "PendingOrder.RequiresInspection", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_PURCHASINGSITEID", "Crib.SiteID", Crystal.Interface.RType.rtString, "SiteProfile", "SiteID", "SiteID,SiteDescription", Crystal.Interface.RSort.R_Asc, "PendingOrder.ItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SITEPROFILE_SITEGROUPID", "SiteProfile.SiteGroupID", Crystal.Interface.RType.rtString));
					break;
				case 53:    // PODetailDefault
					// Site entry first, then the PO detail list from section 29.
					Add(new RangerSelectionData("IDS_SITENO", "PODetail.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(29);
					break;
				case 29:    // PODetail
					// PODetail custom fields come first; section 13 also calls AddCustomFields for
					// this table.
					AddCustomFields("PODetail");
					Add(new RangerSelectionData("IDS_SUPPLIER", "PODetail.VendorNumber", Crystal.Interface.RType.rtString, "Vendor", "VendorNumber", "VendorNumber,VendorName", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ITEMNUMBER", "PODetail.Item", Crystal.Interface.RType.rtString, "Inventry", "ItemNumber", "ItemNumber,Description1,Description2,ItemClass", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_CRIBBIN", "PODetail.CribBin", Crystal.Interface.RType.rtString, "Station", "CribBin", "CribBin,Item,Crib,Bin,Comments", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_CRIB", "PODetail.Crib", Crystal.Interface.RType.rtNumber, "Crib", "CribMember", "CribMember,Name"));
					Add(new RangerSelectionData("IDS_SPECIAL", "PODetail.Special", Crystal.Interface.RType.rtString, "Inventry", "Special", "Special,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SUPPLIERITEMNUMBER", "PODetail.VendorItemNumber", Crystal.Interface.RType.rtString, "AltVendor", "VendorItemNumber", "ItemNumber,VendorItemNumber"));
					Add(new RangerSelectionData("IDS_PONUMBER", "PODetail.VendorPONumber", Crystal.Interface.RType.rtString, "PO", "VendorPO", "VendorPO,Vendor,PODate", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_BLANKETPO", "PODetail.BlanketPO", Crystal.Interface.RType.rtString, "BlanketPO", "BlanketNumber", "BlanketNumber,VendorNumber,ExpirationDate", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_UPCCODE", "PODetail.UPCCode", Crystal.Interface.RType.rtString, "Inventry", "UPCCode", "UPCCode,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_COST", "PODetail.Cost", Crystal.Interface.RType.rtNumber));
					// This data name is not a single Table.Column but two field names joined by
					// "}*{", with R_None as its sort. Lookups by data name must pass the whole
					// string, compared ignoring case.
					Add(new RangerSelectionData("IDS_EXTENDEDCOST", "PODETAIL.Cost}*{PODETAIL.Quantity", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_None));
					Add(new RangerSelectionData("IDS_QUANTITY", "PODetail.Quantity", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_DESCRIPTION1", "PODetail.ItemDescription", Crystal.Interface.RType.rtString, "PODetail", "ItemDescription", "ItemDescription", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DESCRIPTION2", "PODetail.Description2", Crystal.Interface.RType.rtString, "PODetail", "Description2", "Description2", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_COMMENT", "PODetail.Comments", Crystal.Interface.RType.rtString, "PODetail", "Comments", "Comments", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_CONFIRMNUMBER", "PODetail.ConfirmNumber", Crystal.Interface.RType.rtString, "PODetail", "ConfirmNumber", "ConfirmNumber", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_WORKORDERNUMBER", "PODetail.WONo", Crystal.Interface.RType.rtNumber, "WO", "WONo", "WONo,WOID,WODescription", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SALESTAXABLE", "PODetail.SalesTaxable", Crystal.Interface.RType.rtNumber));
					// User fields PODetail.User1 to 6 for the CheckOut context land in the middle
					// of the list, after SalesTaxable.
					AddUserSelections("PODetail.User", Data.Util.UserTableInfo.context.CheckOut, "PODetail.Item", Crystal.Interface.RSort.R_Asc, "", Crystal.Interface.RSort.R_None);
					Add(new RangerSelectionData("IDS_REQUIRESINSPECTION", "PODetail.RequiresInspection", Crystal.Interface.RType.rtNumber));
					// From here the entries are PO header fields. Approver, requester and creator
					// look up in EMPLOYEE; most of the rest give only name and type.
					Add(new RangerSelectionData("IDS_APPROVEDBYID", "PO.POApproverID", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name"));
					Add(new RangerSelectionData("IDS_REQUESTEDBYID", "PO.PORequestorID", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name"));
					Add(new RangerSelectionData("IDS_CREATEDBYID", "PO.PoCreatedByID", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name"));
					Add(new RangerSelectionData("IDS_POADDRESS1", "PO.Address1", Crystal.Interface.RType.rtString));
					Add(new RangerSelectionData("IDS_POPHONE", "PO.Phone", Crystal.Interface.RType.rtString));
					Add(new RangerSelectionData("IDS_POBILLTO1", "PO.BillTo1", Crystal.Interface.RType.rtString));
					Add(new RangerSelectionData("IDS_POSHIPTO1", "PO.ShipTo1", Crystal.Interface.RType.rtString));
					Add(new RangerSelectionData("IDS_POFAXPHONE", "PO.FaxPhone", Crystal.Interface.RType.rtString));
					Add(new RangerSelectionData("IDS_POEMAIL", "PO.EMailAddress", Crystal.Interface.RType.rtString));
					Add(new RangerSelectionData("IDS_POFREIGHT", "PO.Freight", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_POSHIPPING", "PO.Shipping", Crystal.Interface.RType.rtString));
					Add(new RangerSelectionData("IDS_POCOMMENTS", "PO.Comments", Crystal.Interface.RType.rtString));
					Add(new RangerSelectionData("IDS_POPRINTCOUNT", "PO.PrintCount", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_POTERMS", "PO.Terms", Crystal.Interface.RType.rtString));
					Add(new RangerSelectionData("IDS_POSEQUENCENUMBER", "PO.PONumber", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_BUYERID", "PO.POBuyerID", Crystal.Interface.RType.rtString));
					Add(new RangerSelectionData("IDS_ACCOUNTNUMBER", "PO.AccountNumber", Crystal.Interface.RType.rtString));
					Add(new RangerSelectionData("IDS_DELIVERTO", "PO.DeliverTo", Crystal.Interface.RType.rtString));
					Add(new RangerSelectionData("IDS_PURCHASINGSITEID", "Crib.SiteID", Crystal.Interface.RType.rtString, "SiteProfile", "SiteID", "SiteID,SiteDescription", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SITEPROFILE_SITEGROUPID", "SiteProfile.SiteGroupID", Crystal.Interface.RType.rtString));
					// Date entries sort second on PODetail.CribBin rather than PODetail.Item.
					Add(new RangerSelectionData("IDS_DATEORDERED", "PODetail.DateOrdered", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "PODetail.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DATERECEIVED", "PODetail.Received", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "PODetail.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DATEPROMISED", "PODetail.PromisedDate", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "PODetail.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DATEREQUIRED", "PODetail.RequiredDate", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "PODetail.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DATERETURNED", "PODetail.ReturnedDate", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "PODetail.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DATETOINSPECTION", "PODetail.ToInspectionDate", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "PODetail.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_PODETAILID", "PODetail.ID", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_PROMISEDDATEREVISION", "PODetail.PromisedDateRevision", Crystal.Interface.RType.rtNumber));
					// Alternate receive-to crib-bin looks up in Station like the crib-bin entry.
					Add(new RangerSelectionData("IDS_ALTRECEIVETOCRIBBIN", "PODetail.AltReceiveToCribBin", Crystal.Interface.RType.rtString, "Station", "CribBin", "CribBin,Item,Crib,Bin,Comments"));
					break;
				case 72:    // RequestsReport
					// No case in this switch calls section 72, and it adds no custom fields.
					// Request-detail fields come first, then request, remark and date fields.
					Add(new RangerSelectionData("IDS_REQDETREQDETNO", "ReqDet.ReqDetNo", Crystal.Interface.RType.rtNumber));
					// Request-detail entries mostly sort second on ReqDet.ReqDetDescription1
					// ascending.
					Add(new RangerSelectionData("IDS_REQDETQUANTITY", "ReqDet.ReqDetQuantity", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "ReqDet.ReqDetDescription1", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQDETUOM", "ReqDet.ReqDetUOM", Crystal.Interface.RType.rtString, "RequestDetail", "ReqDetUOM", "ReqDetUOM", Crystal.Interface.RSort.R_Asc, "ReqDet.ReqDetDescription1", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQDETITEMNUMBER", "ReqDet.ReqDetItemNumber", Crystal.Interface.RType.rtString, "Inventry", "ItemNumber", "ItemNumber,Description1,Description2,ItemClass", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQDETDESCRIPTION1", "ReqDet.ReqDetDescription1", Crystal.Interface.RType.rtString, "RequestDetail", "ReqDetDescription1", "ReqDetDescription1", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQDETDESCRIPTION2", "ReqDet.ReqDetDescription2", Crystal.Interface.RType.rtString, "RequestDetail", "ReqDetDescription2", "ReqDetDescription2", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQDETCOMMENTS", "ReqDet.ReqDetComments", Crystal.Interface.RType.rtString, "RequestDetail", "ReqDetComments", "ReqDetComments", Crystal.Interface.RSort.R_Asc, "ReqDet.ReqDetDescription1", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQDETMANUFACTURER", "ReqDet.ReqDetManufacturer", Crystal.Interface.RType.rtString, "RequestDetail", "ReqDetManufacturer", "ReqDetManufacturer", Crystal.Interface.RSort.R_Asc, "ReqDet.ReqDetDescription1", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQDETMFRNUMBER", "ReqDet.ReqDetMfrNumber", Crystal.Interface.RType.rtString, "RequestDetail", "ReqDetMfrNumber", "ReqDetMfrNumber", Crystal.Interface.RSort.R_Asc, "ReqDet.ReqDetDescription1", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQDETVENDORNUMBER", "ReqDet.ReqDetVendorNumber", Crystal.Interface.RType.rtString, "Vendor", "VendorNumber", "VendorNumber,VendorName", Crystal.Interface.RSort.R_Asc, "ReqDetDescription1", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQDETSTATUSNO", "ReqDet.ReqDetStatusNo", Crystal.Interface.RType.rtNumber, "RequestDetail", "ReqDetStatusNo", "ReqDetStatusNo", Crystal.Interface.RSort.R_Asc, "ReqDet.ReqDetDescription1", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQDETVENDORITEMNUMBER", "ReqDet.ReqDetVendorItemNumber", Crystal.Interface.RType.rtString, "RequestDetail", "ReqDetVendorItemNumber", "ReqDetVendorItemNumber,ReqDetVendorNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQDETCOST", "ReqDet.ReqDetCost", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "ReqDet.ReqDetDescription1", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQDETORDERQTY", "ReqDet.ReqDetOrderQty", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "ReqDet.ReqDetDescription1", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQDETORDERUOM", "ReqDet.ReqDetOrderUOM", Crystal.Interface.RType.rtString, "RequestDetail", "ReqDetOrderUOM", "ReqDetOrderUOM", Crystal.Interface.RSort.R_Asc, "ReqDet.ReqDetDescription1", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQDETRECEIVEQUANTITY", "ReqDet.ReqDetReceiveQty", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "ReqDet.ReqDetDescription1", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQDETPODETAILNO", "ReqDet.ReqDetPODetailNo", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_REQUESTNO2", "Request.ReqNo", Crystal.Interface.RType.rtNumber));
					// Request people look up in EMPLOYEE and sort second on
					// Request.ReqCreatedDate.
					Add(new RangerSelectionData("IDS_REQUESTCREATEDBYID", "Request.ReqCreatedByID", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name", Crystal.Interface.RSort.R_Asc, "Request.ReqCreatedDate", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQUESTREQUESTORID", "Request.ReqRequestorID", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name", Crystal.Interface.RSort.R_Asc, "Request.ReqCreatedDate", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQUESTAPPROVERID", "Request.ReqApproverID", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name", Crystal.Interface.RSort.R_Asc, "Request.ReqCreatedDate", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQUESTRESEARCHERID", "Request.ReqResearcherID", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name", Crystal.Interface.RSort.R_Asc, "Request.ReqCreatedDate", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQUESTASSIGNEDTOID", "Request.ReqAssignedToID", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name", Crystal.Interface.RSort.R_Asc, "Request.ReqCreatedDate", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQUESTDELIVERTO", "Request.ReqDeliverTo", Crystal.Interface.RType.rtString, "", "", "", Crystal.Interface.RSort.R_Asc, "Request.ReqCreatedDate", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQUESTCOMMENTS", "Request.ReqComments", Crystal.Interface.RType.rtString, "", "", "", Crystal.Interface.RSort.R_Asc, "Request.ReqCreatedDate", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQUESTCRIB", "Request.ReqCrib", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Request.ReqCreatedDate", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQUESTPRIORITYNO", "Request.ReqPriorityNo", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Request.ReqCreatedDate", Crystal.Interface.RSort.R_Asc));
					// User fields Request.ReqUser1 to 6 for the CheckOut context, sorting second
					// on the created date.
					AddUserSelections("Request.ReqUser", Data.Util.UserTableInfo.context.CheckOut, "Request.ReqCreatedDate", Crystal.Interface.RSort.R_Asc, "", Crystal.Interface.RSort.R_None);
					Add(new RangerSelectionData("IDS_REQUESTORIGINALREQNO", "Request.ReqOriginalReqNo", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Request.ReqCreatedDate", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQREMEMPLOYEEID", "RequestRemarkHistory.ReqRemEmployeeID", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQREMPRIVATEOPTION", "RequestRemarkHistory.ReqRemPrivateOption", Crystal.Interface.RType.rtString));
					// Date entries use rtDate and sort second on the first detail description.
					Add(new RangerSelectionData("IDS_REQDETREQUIREDDATE", "ReqDet.ReqDetRequiredDate", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "ReqDet.ReqDetDescription1", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQDETPROMISEDATE", "ReqDet.ReqDetPromiseDate", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "ReqDet.ReqDetDescription1", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQUESTCREATEDDATE", "Request.ReqCreatedDate", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "ReqDet.ReqDetDescription1", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQUESTSTATUSDATE", "Request.ReqStatusDate", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "ReqDet.ReqDetDescription1", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQUESTREQUIREDDATE", "Request.ReqRequiredDate", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "ReqDet.ReqDetDescription1", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REQREMDATE", "RequestRemarkHistory.ReqRemDate", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "ReqDet.ReqDetDescription1", Crystal.Interface.RSort.R_Asc));
					break;
				case 45:    // POReleaseDefault
					// Same site data name as section 53, then the release list from section 13.
					Add(new RangerSelectionData("IDS_SITENO", "PODetail.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(13);
					break;
				case 13:    // PORelease
					// Uses the same PODetail custom fields and much the same entries as section
					// 29, but without the PO header fields and with sort keys on more entries.
					AddCustomFields("PODetail");
					Add(new RangerSelectionData("IDS_SUPPLIER", "PODetail.VendorNumber", Crystal.Interface.RType.rtString, "Vendor", "VendorNumber", "VendorNumber,VendorName", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ITEMNUMBER", "PODetail.Item", Crystal.Interface.RType.rtString, "Inventry", "ItemNumber", "ItemNumber,Description1,Description2,ItemClass", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_CRIBBIN", "PODetail.CribBin", Crystal.Interface.RType.rtString, "Station", "CribBin", "CribBin,Item,Crib,Bin,Comments", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_CRIB", "PODetail.Crib", Crystal.Interface.RType.rtNumber, "Crib", "CribMember", "CribMember,Name"));
					Add(new RangerSelectionData("IDS_SPECIAL", "PODetail.Special", Crystal.Interface.RType.rtString, "Inventry", "Special", "Special,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_PONUMBER", "PODetail.VendorPONumber", Crystal.Interface.RType.rtString, "PO", "VendorPO", "VendorPO,Vendor,PODate", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					// Blanket PO has a third sort key, PODetail.ItemDescription.
					Add(new RangerSelectionData("IDS_BLANKETPO", "PODetail.BlanketPO", Crystal.Interface.RType.rtString, "BlanketPO", "BlanketNumber", "BlanketNumber,VendorNumber,ExpirationDate", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc, "PODetail.ItemDescription", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_UPCCODE", "PODetail.UPCCode", Crystal.Interface.RType.rtString, "Inventry", "UPCCode", "UPCCode,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_COST", "PODetail.Cost", Crystal.Interface.RType.rtNumber));
					// Same joined form as in section 29, spelled PODetail here. The ignore-case
					// comparison makes the two spellings equal.
					Add(new RangerSelectionData("IDS_EXTENDEDCOST", "PODetail.Cost}*{PODetail.Quantity", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_None));
					Add(new RangerSelectionData("IDS_QUANTITY", "PODetail.Quantity", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_DESCRIPTION1", "PODetail.ItemDescription", Crystal.Interface.RType.rtString, "PODetail", "ItemDescription", "ItemDescription", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DESCRIPTION2", "PODetail.Description2", Crystal.Interface.RType.rtString, "PODetail", "Description2", "Description2", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_COMMENT", "PODetail.Comments", Crystal.Interface.RType.rtString, "PODetail", "Comments", "Comments", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_CONFIRMNUMBER", "PODetail.ConfirmNumber", Crystal.Interface.RType.rtString, "PODetail", "ConfirmNumber", "ConfirmNumber", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SUPPLIERITEMNUMBER", "PODetail.VendorItemNumber", Crystal.Interface.RType.rtString, "AltVendor", "VendorItemNumber", "ItemNumber,VendorItemNumber", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_WORKORDERNUMBER", "PODetail.WONo", Crystal.Interface.RType.rtNumber, "WO", "WONo", "WONo,WOID,WODescription", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SALESTAXABLE", "PODetail.SalesTaxable", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc));
					// User fields PODetail.User1 to 6, as in section 29.
					AddUserSelections("PODetail.User", Data.Util.UserTableInfo.context.CheckOut, "PODetail.Item", Crystal.Interface.RSort.R_Asc, "", Crystal.Interface.RSort.R_None);
					Add(new RangerSelectionData("IDS_PURCHASINGSITEID", "Crib.SiteID", Crystal.Interface.RType.rtString, "SiteProfile", "SiteID", "SiteID,SiteDescription", Crystal.Interface.RSort.R_Asc, "PODetail.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SITEPROFILE_SITEGROUPID", "SiteProfile.SiteGroupID", Crystal.Interface.RType.rtString));
					Add(new RangerSelectionData("IDS_DATEORDERED", "PODetail.DateOrdered", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "PODetail.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DATERECEIVED", "PODetail.Received", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "PODetail.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DATEPROMISED", "PODetail.PromisedDate", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "PODetail.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DATEREQUIRED", "PODetail.RequiredDate", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "PODetail.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DATERETURNED", "PODetail.ReturnedDate", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "PODetail.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DATEINSPECTED", "PODetail.ToInspectionDate", Crystal.Interface.RType.rtDate, "", "", "", Crystal.Interface.RSort.R_Asc, "PODetail.CribBin", Crystal.Interface.RSort.R_Asc));
					break;
				case 46:    // ReservationsDefault
					// Site entry first, then the reservation list from section 17.
					Add(new RangerSelectionData("IDS_SITENO", "Reservation.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(17);
					break;
				case 17:    // Reservation
					// Reservation custom fields come first, then header, detail and item fields.
					AddCustomFields("Reservation");
					Add(new RangerSelectionData("IDS_RESERVATIONNUMBER", "Reservation.ReservationNo", Crystal.Interface.RType.rtNumber, "Reservation", "ReservationNo", "ReservationNo,ReservedForEmployee,ReservationComments"));
					// Created-by, reserved-for and approved-by all look up in EMPLOYEE on ID.
					Add(new RangerSelectionData("IDS_CREATEDBY", "Reservation.CreatedByEmployee", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name"));
					Add(new RangerSelectionData("IDS_RESERVEDFOR", "Reservation.ReservedForEmployee", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name"));
					Add(new RangerSelectionData("IDS_APPROVEDBY", "Reservation.ApprovedByEmployee", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name"));
					Add(new RangerSelectionData("IDS_DATECREATED", "Reservation.DateCreated", Crystal.Interface.RType.rtDate));
					Add(new RangerSelectionData("IDS_DATEREQUIRED", "Reservation.DateRequired", Crystal.Interface.RType.rtDate));
					// Crib comes from ReservationDetail and sorts second on the reservation item
					// number.
					Add(new RangerSelectionData("IDS_CRIB", "ReservationDetail.ReservationCrib", Crystal.Interface.RType.rtNumber, "Crib", "CribMember", "CribMember,Name", Crystal.Interface.RSort.R_Asc, "ReservationDetail.ReservationItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_CRIBBIN", "ReservationDetail.ReservationCribBin", Crystal.Interface.RType.rtString, "Station", "CribBin", "CribBin,Item,Crib,Bin,Comments", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ITEMNUMBER", "ReservationDetail.ReservationItemNumber", Crystal.Interface.RType.rtString, "Inventry", "ItemNumber", "ItemNumber,Description1,Description2,ItemClass"));
					Add(new RangerSelectionData("IDS_QUANTITY", "ReservationDetail.ReservationQuantity", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_SPECIAL", "Inventry.Special", Crystal.Interface.RType.rtString, "Inventry", "Special", "Special,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "ReservationDetail.ReservationItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DESCRIPTION1", "Inventry.Description1", Crystal.Interface.RType.rtString, "Inventry", "Description1", "Description1,Description2,ItemNumber,Comments", Crystal.Interface.RSort.R_Asc, "ReservationDetail.ReservationCribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DESCRIPTION2", "Inventry.Description2", Crystal.Interface.RType.rtString, "Inventry", "Description2", "Description1,Description2,ItemNumber,Comments", Crystal.Interface.RSort.R_Asc, "ReservationDetail.ReservationCribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SUPPLIERNUMBER", "Inventry.VendorNumber", Crystal.Interface.RType.rtString, "Vendor", "VendorNumber", "VendorNumber,VendorName", Crystal.Interface.RSort.R_Asc, "ReservationDetail.ReservationCribBin", Crystal.Interface.RSort.R_Asc));
					// Item class has three sort keys: item number, then crib-bin.
					Add(new RangerSelectionData("IDS_GROUP", "Inventry.ItemClass", Crystal.Interface.RType.rtString, "ItemClass", "ItemClass", "ItemClass,ItemClassDescription,DefaultBuyerGroupID", Crystal.Interface.RSort.R_Asc, "ReservationDetail.ReservationItemNumber", Crystal.Interface.RSort.R_Asc, "ReservationDetail.ReservationCribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REWORKEDITEMNUMBER", "Inventry.ReworkedItemNumber", Crystal.Interface.RType.rtString, "Inventry", "ReworkedItemNumber", "ReworkedItemNumber,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "ReservationDetail.ReservationCribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_UPCCODE", "Inventry.UPCCode", Crystal.Interface.RType.rtString, "Inventry", "UPCCode", "UPCCode,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "ReservationDetail.ReservationCribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MANUFACTURER", "Inventry.Manufacturer", Crystal.Interface.RType.rtString, "Inventry", "Manufacturer", "Manufacturer", Crystal.Interface.RSort.R_Asc, "ReservationDetail.ReservationItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MFRNUMBER", "Inventry.MfrNumber", Crystal.Interface.RType.rtString, "Inventry", "MfrNumber", "Manufacturer,MfrNumber", Crystal.Interface.RSort.R_Asc, "ReservationDetail.ReservationCribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_INVCOMMENT", "Inventry.Comments", Crystal.Interface.RType.rtString, "Inventry", "Comments", "Comments,Description1,Description2,ItemNumber", Crystal.Interface.RSort.R_Asc, "ReservationDetail.ReservationCribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_INVNOTES", "Inventry.ShortDesc", Crystal.Interface.RType.rtString, "Inventry", "ShortDesc", "Special,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "ReservationDetail.ReservationCribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_PURCHASINGSITEID", "Crib.SiteID", Crystal.Interface.RType.rtString, "SiteProfile", "SiteID", "SiteID,SiteDescription", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SITEPROFILE_SITEGROUPID", "SiteProfile.SiteGroupID", Crystal.Interface.RType.rtString));
					// User fields Reservation.ReservationUser1 to 6 come last, sorting second on
					// Reservation.DateCreated.
					AddUserSelections("Reservation.ReservationUser", Data.Util.UserTableInfo.context.CheckOut, "Reservation.DateCreated", Crystal.Interface.RSort.R_Asc, "", Crystal.Interface.RSort.R_None);
					break;
				case 47:    // ReservationDetailDefault
					// Adds Inventry.SiteNo and then section 21, which loads section 2. Section 47
					// therefore ends with the same entries as section 40.
					Add(new RangerSelectionData("IDS_SITENO", "Inventry.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(21);
					break;
				case 21:    // ReservationDetail
					// Section 21 adds no entries of its own.
					LoadSectionSelections(2);
					break;
				case 41:   	// ItemSerialsDefault
					// Site entry first, then the serial list from section 3.
					Add(new RangerSelectionData("IDS_SITENO", "ItemSerial.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(3);
					break;
				case 3:    // ItemSerials
					// ItemSerial custom fields come first.
					AddCustomFields("ItemSerial");
					Add(new RangerSelectionData("IDS_SERIALID", "ItemSerial.SerialID", Crystal.Interface.RType.rtString, "ItemSerial", "SerialID", "SerialID,ItemNumber,SerialNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SERIALNUMBER", "ItemSerial.SerialNumber", Crystal.Interface.RType.rtString, "ItemSerial", "SerialNumber", "SerialNumber,SerialID,ItemNumber", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_CRIBBIN", "ItemSerial.CribBin", Crystal.Interface.RType.rtString, "Station", "CribBin", "CribBin,Item,Crib,Bin,Comments", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					// Parent ID looks up in ItemSerial on SerialID, the same lookup the serial ID
					// entry uses.
					Add(new RangerSelectionData("IDS_PARENTID", "ItemSerial.ParentID", Crystal.Interface.RType.rtString, "ItemSerial", "SerialID", "SerialID,ItemNumber,SerialNumber", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ITEMNUMBER", "ItemSerial.ItemNumber", Crystal.Interface.RType.rtString, "Inventry", "ItemNumber", "ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_RUNUNITS", "ItemSerial.RunUnits", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_INACTIVEDAYS", "Gauge.InactiveDays", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SPECIAL", "Inventry.Special", Crystal.Interface.RType.rtString, "Inventry", "Special", "Special,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DESCRIPTION1", "Inventry.Description1", Crystal.Interface.RType.rtString, "Inventry", "Description1", "Description1,Description2,ItemNumber,Comments", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_DESCRIPTION2", "Inventry.Description2", Crystal.Interface.RType.rtString, "Inventry", "Description2", "Description1,Description2,ItemNumber,Comments", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ITEMISSUEPRICE", "Inventry.Price", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					// Same access-code choice as in sections 1 and 2, with a second sort on
					// ItemSerial.SerialID.
					if (Data.Util.GlobalSettingsCache.UseExtendedItemAccessCodes)
					{
						Add(new RangerSelectionData("IDS_ACCESSCODE", "Inventry.AccessCodeEx", Crystal.Interface.RType.rtString, "AccessCodeEx", "AccessCodeEx", "AccessCodeEx,AccessCodeExDescription", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					}
					else
					{
						Add(new RangerSelectionData("IDS_ACCESSCODE", "Inventry.AccessCode", Crystal.Interface.RType.rtString, "AccessCode", "AccessCode", "AccessCode,AccessCodeDescription", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					}
					Add(new RangerSelectionData("IDS_SUPPLIERNUMBER", "Inventry.VendorNumber", Crystal.Interface.RType.rtString, "Vendor", "VendorNumber", "VendorNumber,VendorName", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_GROUP", "Inventry.ItemClass", Crystal.Interface.RType.rtString, "ItemClass", "ItemClass", "ItemClass,ItemClassDescription,DefaultBuyerGroupID", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_UPCCODE", "Inventry.UPCCode", Crystal.Interface.RType.rtString, "Inventry", "UPCCode", "UPCCode,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MANUFACTURER", "Inventry.Manufacturer", Crystal.Interface.RType.rtString, "Inventry", "Manufacturer", "Manufacturer", Crystal.Interface.RSort.R_Asc, "ItemSerial.ItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MFRNUMBER", "Inventry.MfrNumber", Crystal.Interface.RType.rtString, "Inventry", "MfrNumber", "Manufacturer,MfrNumber", Crystal.Interface.RSort.R_Asc, "ItemSerial.ItemNumber", Crystal.Interface.RSort.R_Asc));
					// Serial-level manufacturer and manufacturer number have three sort keys: item
					// number, then serial ID.
					Add(new RangerSelectionData("IDS_SERIALIDMANUFACTURER", "ItemSerial.Manufacturer", Crystal.Interface.RType.rtString, "ItemSerial", "Manufacturer", "Manufacturer", Crystal.Interface.RSort.R_Asc, "ItemSerial.ItemNumber", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SERIALIDMFRNUMBER", "ItemSerial.MfrNumber", Crystal.Interface.RType.rtString, "ItemSerial", "MfrNumber", "Manufacturer,MfrNumber", Crystal.Interface.RSort.R_Asc, "ItemSerial.ItemNumber", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_INVCOMMENT", "Inventry.Comments", Crystal.Interface.RType.rtString, "Inventry", "Comments", "Comments,Description1,Description2,ItemNumber", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_INVNOTES", "Inventry.ShortDesc", Crystal.Interface.RType.rtString, "Inventry", "ShortDesc", "ShortDesc,Comments,Description1,Description2,ItemNumber", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_PURCHASECOST", "ItemSerial.ItemSerialCost", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_LOTNUMBER", "ItemSerial.LotNo", Crystal.Interface.RType.rtNumber, "LotNumber", "LotNo", "LotNo,LotNumberMember,LotItemNumber,LotComments", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_CHECKEDOUTEMPLOYEE", "ItemSerial.SerialIDEmployee", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name", Crystal.Interface.RSort.R_Asc, "ItemSerial.SerialID", Crystal.Interface.RSort.R_Asc));
					// Master gauge ID looks up in ItemSerial, so its lookup lists serial IDs.
					Add(new RangerSelectionData("IDS_MASTERGAUGEID", "GaugeCertify.MasterGaugeID", Crystal.Interface.RType.rtString, "ItemSerial", "SerialID", "SerialID,ItemNumber,SerialNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_GAUGETYPE", "InventryGauge.GaugeType", Crystal.Interface.RType.rtDate));
					Add(new RangerSelectionData("IDS_ALTERNATESCANCODE", "ItemSerial.AltScanCode", Crystal.Interface.RType.rtString));
					// Home crib looks up in Crib keyed on CribMember.
					Add(new RangerSelectionData("IDS_HOMECRIB", "ItemSerial.HomeCrib", Crystal.Interface.RType.rtNumber, "Crib", "CribMember", "CribMember,Name"));
					Add(new RangerSelectionData("IDS_RETURNOPTION", "ItemSerial.ReturnOption", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_ASSEMBLYSTATUS", "ItemSerial.AssemblyStatus", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_CERTIFIEDSYSTEM", "Inventry.CertifiedSystem", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_LOCKED", "ItemSerial.Locked", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_PURCHASINGSITEID", "Crib.SiteID", Crystal.Interface.RType.rtString, "SiteProfile", "SiteID", "SiteID,SiteDescription", Crystal.Interface.RSort.R_Asc, "ItemSerial.ItemNumber", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_SITEPROFILE_SITEGROUPID", "SiteProfile.SiteGroupID", Crystal.Interface.RType.rtString));
					break;
				case 54:    // TasksDefault
					// Site entry first, then the task list from section 31.
					Add(new RangerSelectionData("IDS_SITENO", "Task.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(31);
					break;
				case 31:    // Task
					// Task custom fields come first, then task entries without sort arguments.
					AddCustomFields("Task");
					Add(new RangerSelectionData("IDS_CRAFTCODE", "Task.CraftCode", Crystal.Interface.RType.rtString, "CraftCode", "CraftCodeMember", "CraftCodeMember,CraftDescription"));
					Add(new RangerSelectionData("IDS_TASKID", "Task.TaskID", Crystal.Interface.RType.rtString, "Task", "TaskID", "TaskID,TaskDescription"));
					Add(new RangerSelectionData("IDS_TASKDURATION", "Task.TaskEstimatedDuration", Crystal.Interface.RType.rtNumber, "", "", ""));
					Add(new RangerSelectionData("IDS_TASKCOST", "Task.TaskEstimatedCost", Crystal.Interface.RType.rtNumber, "", "", ""));
					Add(new RangerSelectionData("IDS_TASKDESCRIPTION", "Task.TaskDescription", Crystal.Interface.RType.rtString, "Task", "TaskDescription", "TaskID,TaskDescription"));
					Add(new RangerSelectionData("IDS_TASKCOMMENT", "Task.TaskComment", Crystal.Interface.RType.rtString, "Task", "TaskComment", "TaskID,TaskDescription,TaskComment"));
					Add(new RangerSelectionData("IDS_TASKNUMBER", "Task.TaskNo", Crystal.Interface.RType.rtNumber, "Task", "TaskNo", "TaskID,TaskDescription,TaskNo"));
					// Task.TaskEstimatedDuration is added twice, under IDS_TASKDURATION and
					// IDS_TIMEREQUIRED. LabelFromDataName for this name returns the first entry's
					// label.
					Add(new RangerSelectionData("IDS_TIMEREQUIRED", "Task.TaskEstimatedDuration", Crystal.Interface.RType.rtNumber, "", "", ""));
					Add(new RangerSelectionData("IDS_INACTIVE", "Task.TaskInactive", Crystal.Interface.RType.rtNumber, "", "", ""));
					break;
				case 44:    // TransactionsDefault
					// Site entry first, then the transaction list from section 12.
					Add(new RangerSelectionData("IDS_SITENO", "Trans.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(12);
					break;
				case 12:    // Trans
					// Trans custom fields come first.
					AddCustomFields("Trans");
					// Most transaction entries sort second on Trans.Transdate descending, so ties
					// are ordered newest first.
					Add(new RangerSelectionData("IDS_ITEMNUMBER", "Trans.Item", Crystal.Interface.RType.rtString, "Inventry", "ItemNumber", "ItemNumber,Description1,Description2,ItemClass", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					Add(new RangerSelectionData("IDS_EMPLOYEE", "Trans.Employee", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					Add(new RangerSelectionData("IDS_ISSUEDTO", "Trans.IssuedTo", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					// Crib sorts second on Trans.CribBin instead of the date.
					Add(new RangerSelectionData("IDS_CRIB", "Trans.Crib", Crystal.Interface.RType.rtNumber, "Crib", "CribMember", "CribMember,Name", Crystal.Interface.RSort.R_Asc, "Trans.CribBin", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_BIN", "Trans.Bin", Crystal.Interface.RType.rtString, "Station", "Bin", "CribBin", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					Add(new RangerSelectionData("IDS_CRIBBIN", "Trans.CribBin", Crystal.Interface.RType.rtString, "Station", "CribBin", "CribBin,Item,Crib,Bin,Comments", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					Add(new RangerSelectionData("IDS_TRANSTYPE", "Trans.TypeDescription", Crystal.Interface.RType.rtString, "TransType", "TypeDescription", "TransTypeMember,TypeDescription"));
					Add(new RangerSelectionData("IDS_TRANSDATE", "Trans.Transdate", Crystal.Interface.RType.rtDate));
					// User fields Trans.User1 to 6 for the CheckOut context, with two sort keys:
					// Trans.Item ascending, then Trans.Transdate descending.
					AddUserSelections("Trans.User", Data.Util.UserTableInfo.context.CheckOut, "Trans.Item", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc);
					Add(new RangerSelectionData("IDS_BATCHID", "Trans.BatchId", Crystal.Interface.RType.rtNumber, "Trans", "BatchId", "BatchId,CribBin,TypeDescription", Crystal.Interface.RSort.R_Asc, "Trans.Item", Crystal.Interface.RSort.R_Asc));
					// Quantity, remaining bin quantity and extended cost sort descending first,
					// then by item ascending.
					Add(new RangerSelectionData("IDS_TRANSACTIONQUANTITY", "Trans.quantity", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Desc, "Trans.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_REMAININGBINQUANTITY", "Trans.binqty", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Desc, "Trans.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_EXTENDEDCOST", "Trans.cost", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Desc, "Trans.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_OTHERCRIBBIN", "Trans.OtherCribBin", Crystal.Interface.RType.rtString, "Station", "CribBin", "CribBin,Item,Crib,Bin,Comments"));
					Add(new RangerSelectionData("IDS_OLDITEMNUMBER", "Trans.OldItem", Crystal.Interface.RType.rtString, "Inventry", "ItemNumber", "ItemNumber,Description1,Description2,ItemClass", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					Add(new RangerSelectionData("IDS_SERIALID", "Trans.SerialID", Crystal.Interface.RType.rtString, "ItemSerial", "SerialID", "SerialID,ItemNumber,SerialNumber", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					Add(new RangerSelectionData("IDS_TRANSACTIONNUMBER", "Trans.transnumber", Crystal.Interface.RType.rtNumber, "", "", ""));
					Add(new RangerSelectionData("IDS_TRANSACTIONTIME", "Trans.Transtime", Crystal.Interface.RType.rtString, "", "", "", Crystal.Interface.RSort.R_Asc, "Trans.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_TRANSACTIONUSAGE", "Trans.TransUsage", Crystal.Interface.RType.rtNumber, "", "", ""));
					// The work-order entry exists only when ContextHelper.IsPMLicensed is true
					// during the load.
					if (ContextHelper.IsPMLicensed)
					{
						Add(new RangerSelectionData("IDS_WORKORDERNUMBER", "Trans.WONo", Crystal.Interface.RType.rtNumber, "WO", "WONo", "WONo,WOID,WODescription", Crystal.Interface.RSort.R_Asc, "Trans.Item", Crystal.Interface.RSort.R_Asc));
					}
					// From here the entries read Inventry columns under labels ending in CURRENT.
					Add(new RangerSelectionData("IDS_SPECIALCURRENT", "Inventry.Special", Crystal.Interface.RType.rtString, "Inventry", "Special", "Special,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "Trans.Item", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					Add(new RangerSelectionData("IDS_DESCRIPTION1CURRENT", "Inventry.Description1", Crystal.Interface.RType.rtString, "Inventry", "Description1", "Description1,Description2,ItemNumber,Comments", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					Add(new RangerSelectionData("IDS_DESCRIPTION2CURRENT", "Inventry.Description2", Crystal.Interface.RType.rtString, "Inventry", "Description2", "Description1,Description2,ItemNumber,Comments", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					Add(new RangerSelectionData("IDS_ISSUEPRICECURRENT", "Inventry.Price", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					// Same access-code choice, here under IDS_ACCESSCODECURRENT with a descending
					// date sort.
					if (Data.Util.GlobalSettingsCache.UseExtendedItemAccessCodes)
					{
						Add(new RangerSelectionData("IDS_ACCESSCODECURRENT", "Inventry.AccessCodeEx", Crystal.Interface.RType.rtString, "AccessCodeEx", "AccessCodeEx", "AccessCodeEx,AccessCodeExDescription", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					}
					else
					{
						Add(new RangerSelectionData("IDS_ACCESSCODECURRENT", "Inventry.AccessCode", Crystal.Interface.RType.rtString, "AccessCode", "AccessCode", "AccessCode,AccessCodeDescription", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					}
					Add(new RangerSelectionData("IDS_ITEMSTATUSCURRENT", "Inventry.ItemStatusCode", Crystal.Interface.RType.rtString, "ItemStatus", "ItemStatusCode", "ItemStatusDescription", Crystal.Interface.RSort.R_Asc, "Trans.Item", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					Add(new RangerSelectionData("IDS_SUPPLIERNUMBERCURRENT", "Inventry.VendorNumber", Crystal.Interface.RType.rtString, "Vendor", "VendorNumber", "VendorNumber,VendorName", Crystal.Interface.RSort.R_Asc, "Trans.Item", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					Add(new RangerSelectionData("IDS_GROUPCURRENT", "Inventry.ItemClass", Crystal.Interface.RType.rtString, "ItemClass", "ItemClass", "ItemClass,ItemClassDescription,DefaultBuyerGroupID", Crystal.Interface.RSort.R_Asc, "Trans.Item", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					Add(new RangerSelectionData("IDS_REWORKEDITEMNUMBERCURRENT", "Inventry.ReworkedItemNumber", Crystal.Interface.RType.rtString, "Inventry", "ReworkedItemNumber", "ReworkedItemNumber,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					Add(new RangerSelectionData("IDS_UPCCODECURRENT", "Inventry.UPCCode", Crystal.Interface.RType.rtString, "Inventry", "UPCCode", "UPCCode,ItemNumber,Description1,Description2", Crystal.Interface.RSort.R_Asc, "Inventry.ItemNumber", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					Add(new RangerSelectionData("IDS_MANUFACTURERCURRENT", "Inventry.Manufacturer", Crystal.Interface.RType.rtString, "Inventry", "Manufacturer", "Manufacturer", Crystal.Interface.RSort.R_Asc, "Trans.Item", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					Add(new RangerSelectionData("IDS_MFRNUMBERCURRENT", "Inventry.MfrNumber", Crystal.Interface.RType.rtString, "Inventry", "MfrNumber", "Manufacturer,MfrNumber", Crystal.Interface.RSort.R_Asc, "Trans.Item", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					Add(new RangerSelectionData("IDS_INVCOMMENTCURRENT", "Inventry.Comments", Crystal.Interface.RType.rtString, "Inventry", "Comments", "Comments,Description1,Description2,ItemNumber", Crystal.Interface.RSort.R_Asc, "Trans.Item", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_INVNOTESCURRENT", "Inventry.ShortDesc", Crystal.Interface.RType.rtString, "Inventry", "ShortDesc", "ShortDesc,Comments,Description1,Description2,ItemNumber", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					// TransDetail comment and reason code follow; the reason code looks up in
					// TransReason.
					Add(new RangerSelectionData("IDS_TRANSCOMMENT", "TransDetail.TransComment", Crystal.Interface.RType.rtString));
					Add(new RangerSelectionData("IDS_TRANSREASONCODE", "TransDetail.TransReasonCode", Crystal.Interface.RType.rtString, "TransReason", "TransReasonCode", "TransReasonCode,TransReasonDescription"));
					Add(new RangerSelectionData("IDS_TRANSLOTID", "Trans.LotNo", Crystal.Interface.RType.rtNumber, "LotNumber", "LotNo", "LotNo,LotNumberMember,LotItemNumber,LotComments"));
					Add(new RangerSelectionData("IDS_GAUGETYPE", "InventryGauge.GaugeType", Crystal.Interface.RType.rtDate));
					// Data names spelled TRANS match Trans under the ignore-case lookups.
					Add(new RangerSelectionData("IDS_USAGETYPE", "TRANS.UsageType", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_USAGEITEMNUMBER", "TRANS.UsageItemNumber", Crystal.Interface.RType.rtString, "Inventry", "ItemNumber", "ItemNumber,Description1,Description2,ItemClass"));
					Add(new RangerSelectionData("IDS_USAGECRIBBIN", "TRANS.UsageCribBin", Crystal.Interface.RType.rtString, "Station", "CribBin", "CribBin,Item,Crib,Bin,Comments"));
					Add(new RangerSelectionData("IDS_EXPECTEDACCURACE", "TRANS.ExpectedAccuracy", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_CYCLECOUNTCLASSDESCRIPTION", "CycleCountClass.Description", Crystal.Interface.RType.rtString, "CycleCountClass", "Description", "Description,Comments"));
					Add(new RangerSelectionData("IDS_PURCHASINGSITEID", "Crib.SiteID", Crystal.Interface.RType.rtString, "SiteProfile", "SiteID", "SiteID,SiteDescription", Crystal.Interface.RSort.R_Asc, "Trans.Item", Crystal.Interface.RSort.R_Asc));
					// Site group carries sort arguments with Trans.Transdate ascending as its
					// second key, unlike the descending date sort of the other entries.
					Add(new RangerSelectionData("IDS_SITEPROFILE_SITEGROUPID", "SiteProfile.SiteGroupID", Crystal.Interface.RType.rtString, "", "", "", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_TRANSACTIONRESERVATIONNUMBER", "TRANS.ReservationNo", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Trans.Transdate", Crystal.Interface.RSort.R_Desc));
					Add(new RangerSelectionData("IDS_SUPERVISOR", "Employee.Supervisor", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name,Supervisor"));
					break;
				case 61:    // Users
					// Section 61 calls section 4 without adding anything first.
					LoadSectionSelections(4);
					break;
				case 4:    // User1
					// Sections 4 through 9 each add ID and Name for their own user table, each
					// sorting second on the other column. A site ID entry is added when
					// EnableSiteFiltering reads true.
					Add(new RangerSelectionData("IDS_ID", "User1.ID", Crystal.Interface.RType.rtString, "User1", "ID", "Id,Name", Crystal.Interface.RSort.R_Asc, "User1.Name", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_NAME", "User1.Name", Crystal.Interface.RType.rtString, "User1", "Name", "Id,Name", Crystal.Interface.RSort.R_Asc, "User1.ID", Crystal.Interface.RSort.R_Asc));
					// Read on every load, so this section's entry count can change between loads.
					if (Data.Util.GlobalSettingsCache.Get("Options", "EnableSiteFiltering", false))
					{
						Add(new RangerSelectionData("IDS_SITEID", "User1.UserSiteID", Crystal.Interface.RType.rtString, "SiteProfile", "SiteID", "SiteID,SiteDescription"));
					}
					break;
				case 62:    // User2
					// Sections 62 to 66 map to sections 5 to 9 the same way section 61 maps to
					// section 4.
					LoadSectionSelections(5);
					break;
				case 5:    // User2
					Add(new RangerSelectionData("IDS_ID", "User2.ID", Crystal.Interface.RType.rtString, "User2", "ID", "Id,Name", Crystal.Interface.RSort.R_Asc, "User2.Name", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_NAME", "User2.Name", Crystal.Interface.RType.rtString, "User2", "Name", "Id,Name", Crystal.Interface.RSort.R_Asc, "User2.ID", Crystal.Interface.RSort.R_Asc));
					if (Data.Util.GlobalSettingsCache.Get("Options", "EnableSiteFiltering", false))
					{
						Add(new RangerSelectionData("IDS_SITEID", "User2.UserSiteID", Crystal.Interface.RType.rtString, "SiteProfile", "SiteID", "SiteID,SiteDescription"));
					}
					break;
				case 63:    // User3
					LoadSectionSelections(6);
					break;
				case 6:    // User3
					Add(new RangerSelectionData("IDS_ID", "User3.ID", Crystal.Interface.RType.rtString, "User3", "ID", "Id,Name", Crystal.Interface.RSort.R_Asc, "User3.Name", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_NAME", "User3.Name", Crystal.Interface.RType.rtString, "User3", "Name", "Id,Name", Crystal.Interface.RSort.R_Asc, "User3.ID", Crystal.Interface.RSort.R_Asc));
					if (Data.Util.GlobalSettingsCache.Get("Options", "EnableSiteFiltering", false))
					{
						Add(new RangerSelectionData("IDS_SITEID", "User3.UserSiteID", Crystal.Interface.RType.rtString, "SiteProfile", "SiteID", "SiteID,SiteDescription"));
					}
					break;
				case 64:    // User4
					LoadSectionSelections(7);
					break;
				case 7:    // User4
					Add(new RangerSelectionData("IDS_ID", "User4.ID", Crystal.Interface.RType.rtString, "User4", "ID", "Id,Name", Crystal.Interface.RSort.R_Asc, "User4.Name", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_NAME", "User4.Name", Crystal.Interface.RType.rtString, "User4", "Name", "Id,Name", Crystal.Interface.RSort.R_Asc, "User4.ID", Crystal.Interface.RSort.R_Asc));
					if (Data.Util.GlobalSettingsCache.Get("Options", "EnableSiteFiltering", false))
					{
						Add(new RangerSelectionData("IDS_SITEID", "User4.UserSiteID", Crystal.Interface.RType.rtString, "SiteProfile", "SiteID", "SiteID,SiteDescription"));
					}
					break;
				case 65:    // User5
					LoadSectionSelections(8);
					break;
				case 8:    // User5
					Add(new RangerSelectionData("IDS_ID", "User5.ID", Crystal.Interface.RType.rtString, "User5", "ID", "Id,Name", Crystal.Interface.RSort.R_Asc, "User5.Name", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_NAME", "User5.Name", Crystal.Interface.RType.rtString, "User5", "Name", "Id,Name", Crystal.Interface.RSort.R_Asc, "User5.ID", Crystal.Interface.RSort.R_Asc));
					if (Data.Util.GlobalSettingsCache.Get("Options", "EnableSiteFiltering", false))
					{
						Add(new RangerSelectionData("IDS_SITEID", "User5.UserSiteID", Crystal.Interface.RType.rtString, "SiteProfile", "SiteID", "SiteID,SiteDescription"));
					}
					break;
				case 66:    // User6
					LoadSectionSelections(9);
					break;
				case 9:    // User6
					Add(new RangerSelectionData("IDS_ID", "User6.ID", Crystal.Interface.RType.rtString, "User6", "ID", "Id,Name", Crystal.Interface.RSort.R_Asc, "User6.Name", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_NAME", "User6.Name", Crystal.Interface.RType.rtString, "User6", "Name", "Id,Name", Crystal.Interface.RSort.R_Asc, "User6.ID", Crystal.Interface.RSort.R_Asc));
					if (Data.Util.GlobalSettingsCache.Get("Options", "EnableSiteFiltering", false))
					{
						Add(new RangerSelectionData("IDS_SITEID", "User6.UserSiteID", Crystal.Interface.RType.rtString, "SiteProfile", "SiteID", "SiteID,SiteDescription"));
					}
					break;
				case 43:    // VendorsDefault
					// Site entry first, then the supplier list from section 11.
					Add(new RangerSelectionData("IDS_SITENO", "Vendor.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(11);
					break;
				case 11:    // Vendor
					// Vendor custom fields come first, then vendor entries that mostly sort second
					// on Vendor.VendorName.
					AddCustomFields("Vendor");
					Add(new RangerSelectionData("IDS_SUPPLIERNUMBER", "Vendor.VendorNumber", Crystal.Interface.RType.rtString, "Vendor", "VendorNumber", "VendorNumber,VendorName"));
					Add(new RangerSelectionData("IDS_SUPPLIERNAME", "Vendor.VendorName", Crystal.Interface.RType.rtString, "Vendor", "VendorName", "VendorName,PurchaseCity,PurchaseState"));
					Add(new RangerSelectionData("IDS_CONTACTINFO", "Vendor.ContactInfo", Crystal.Interface.RType.rtString, "Vendor", "ContactInfo", "VendorName,ContactInfo,PurchaseCity,PurchaseState"));
					Add(new RangerSelectionData("IDS_COMMENT", "Vendor.Comments", Crystal.Interface.RType.rtString, "Vendor", "Comments", "VendorName,Comments,PurchaseCity,PurchaseState"));
					Add(new RangerSelectionData("IDS_CITY", "Vendor.PurchaseCity", Crystal.Interface.RType.rtString, "Vendor", "PurchaseCity", "VendorName,PurchaseCity,PurchaseState", Crystal.Interface.RSort.R_Asc, "Vendor.VendorName", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_STATE", "Vendor.PurchaseState", Crystal.Interface.RType.rtString, "Vendor", "PurchaseState", "VendorName,PurchaseCity,PurchaseState", Crystal.Interface.RSort.R_Asc, "Vendor.VendorName", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ZIP", "Vendor.PurchaseZip", Crystal.Interface.RType.rtString, "Vendor", "PurchaseZip", "VendorName,PurchaseCity,PurchaseState,PurchaseZip", Crystal.Interface.RSort.R_Asc, "Vendor.VendorName", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_PHONE", "Vendor.Phone", Crystal.Interface.RType.rtString, "Vendor", "Phone", "Phone,VendorName", Crystal.Interface.RSort.R_Asc, "Vendor.VendorName", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_FAXPHONE", "Vendor.FaxPhone", Crystal.Interface.RType.rtString, "Vendor", "FaxPhone", "FaxPhone,VendorName", Crystal.Interface.RSort.R_Asc, "Vendor.VendorName", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_EDIPHONE", "Vendor.EDIPhone", Crystal.Interface.RType.rtString, "Vendor", "EDIPhone", "EDIPhone,VendorName", Crystal.Interface.RSort.R_Asc, "Vendor.VendorName", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_EMAILADDRESS", "Vendor.EMailAddress", Crystal.Interface.RType.rtString, "Vendor", "EMailAddress", "EMailAddress,VendorName", Crystal.Interface.RSort.R_Asc, "Vendor.VendorName", Crystal.Interface.RSort.R_Asc));
					// Blanket PO sorts second on its own column, Vendor.VendorPO.
					Add(new RangerSelectionData("IDS_BLANKETPO", "Vendor.VendorPO", Crystal.Interface.RType.rtString, "Vendor", "VendorPO", "VendorPO,VendorName", Crystal.Interface.RSort.R_Asc, "Vendor.VendorPO", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_RELEASENUMBER", "Vendor.POReleaseNumber", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Vendor.VendorName", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_MINAMOUNT", "Vendor.MinAmount", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Vendor.VendorName", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ORDERMETHOD04", "Vendor.OrderMethod", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Vendor.VendorName", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_OVERRIDEBUILDTIME", "Vendor.OverrideBuildTime", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Vendor.VendorName", Crystal.Interface.RSort.R_Asc));
					// Trading partner name also sorts second on its own column, Vendor.TPName.
					Add(new RangerSelectionData("IDS_TRADINGPARTNERNAME", "Vendor.TPName", Crystal.Interface.RType.rtString, "Vendor", "TPName", "VendorNumber,VendorName,TPName", Crystal.Interface.RSort.R_Asc, "Vendor.TPName", Crystal.Interface.RSort.R_Asc));
					break;
				case 56:    // WODefault
					// Site entry first, then the work-order list from section 33.
					Add(new RangerSelectionData("IDS_SITENO", "Wo.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(33);
					break;
				case 33:    // WO
					// Section 33 adds its own work-order entries without calling AddCustomFields.
					// The Wo custom fields come in through section 1033 at the end.
					Add(new RangerSelectionData("IDS_ITEMNUMBER", "WOTaskItem.ItemNumber", Crystal.Interface.RType.rtString, "Inventry", "ItemNumber", "ItemNumber,Description1,Description2,ItemClass"));
					Add(new RangerSelectionData("IDS_WOID", "Wo.WOID", Crystal.Interface.RType.rtString, "WO", "WOID", "WOID,WODescription"));
					Add(new RangerSelectionData("IDS_ANYWOTASKCRAFT", "Task.CraftCode", Crystal.Interface.RType.rtString, "CraftCode", "CraftCodeMember", "CraftCodeMember,CraftDescription"));
					Add(new RangerSelectionData("IDS_DATEASSIGNED", "Wo.DateAssigned", Crystal.Interface.RType.rtDate));
					Add(new RangerSelectionData("IDS_DATECLOSED", "Wo.DateClosed", Crystal.Interface.RType.rtDate));
					Add(new RangerSelectionData("IDS_DATECREATED", "Wo.DateCreated", Crystal.Interface.RType.rtDate));
					Add(new RangerSelectionData("IDS_DATEREQUIRED", "Wo.DateRequired", Crystal.Interface.RType.rtDate));
					Add(new RangerSelectionData("IDS_ASSETLOCATION", "Asset.AssetLocation", Crystal.Interface.RType.rtString, "Asset", "AssetLocation", "AssetDescription,AssetID,AssetLocation", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_TYPE", "WOTYPE.WOTYPEDESCRIPTION", Crystal.Interface.RType.rtString, "WOType", "WOTypeDescription", "WOTypeDescription"));
					// User fields WO.WOUser1 to 6 for the Wo context, sorting second on
					// Wo.DateCreated descending.
					AddUserSelections("WO.WOUser", Data.Util.UserTableInfo.context.Wo, "Wo.DateCreated", Crystal.Interface.RSort.R_Desc, "", Crystal.Interface.RSort.R_None);
					// Appends block 1033, the same block section 26 appends.
					LoadSectionSelections(1033);
					break;
				case 1033:  // WO2
					// Wo custom fields come first in the shared block, so both sections that load
					// it get them.
					AddCustomFields("Wo");

					// The work order's asset number looks up in Asset and sorts second on asset
					// description.
					Add(new RangerSelectionData("IDS_WOASSETNO", "Wo.AssetNo", Crystal.Interface.RType.rtNumber, "Asset", "AssetNo", "AssetDescription,AssetID,AssetNO,AssetLocation", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_WOASSETID", "Asset.AssetID", Crystal.Interface.RType.rtString, "Asset", "AssetID", "AssetDescription,AssetID,AssetLocation"));
					Add(new RangerSelectionData("IDS_WOCREATEDBY", "Wo.CreatedByEmployee", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name"));
					Add(new RangerSelectionData("IDS_WOASSIGNEDTO", "Wo.AssignedToEmployee", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name"));
					Add(new RangerSelectionData("IDS_WOSTATUS", "WoStatus.WOStatusDescription", Crystal.Interface.RType.rtNumber, "WoStatus", "WOStatusNo", "WOStatusNo,WOStatusDescription"));
					Add(new RangerSelectionData("IDS_WOTASKID", "Task.TaskID", Crystal.Interface.RType.rtString, "Task", "TaskID", "TaskID,TaskDescription"));
					Add(new RangerSelectionData("IDS_WOREASONCODE", "Wo.ReasonCode", Crystal.Interface.RType.rtString, "ReasonCode", "ReasonCodeMember", "ReasonCodeMember,ReasonCodeDescription"));
					Add(new RangerSelectionData("IDS_WOCOMMENT", "Wo.WOComment", Crystal.Interface.RType.rtString, "WO", "WOComment", "WOComment"));
					Add(new RangerSelectionData("IDS_WOCLOSECOMMENT", "Wo.WOCloseComment", Crystal.Interface.RType.rtString, "WO", "WOCloseComment", "WOCloseComment"));
					Add(new RangerSelectionData("IDS_WOCOST", "Wo.WOCost", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_WODEFINITIONNO", "Wo.WODefNo", Crystal.Interface.RType.rtNumber, "WODef", "WODefNo", "WODefNo,WODefID,WODefComment"));
					Add(new RangerSelectionData("IDS_WODESCRIPTION", "Wo.WODescription", Crystal.Interface.RType.rtString, "WO", "WODescription", "WODescription"));
					// Work-order number looks up in WO keyed on WONo and shows WONo, WOID and
					// WODescription, the same lookup used for work-order entries in other
					// sections.
					Add(new RangerSelectionData("IDS_WOSEQUENCE", "Wo.WONo", Crystal.Interface.RType.rtNumber, "WO", "WONo", "WONo,WOID,WODescription"));
					Add(new RangerSelectionData("IDS_WOPREFERREDCRAFT", "Wo.WOCraftCode", Crystal.Interface.RType.rtString, "CraftCode", "CraftCodeMember", "CraftCodeMember,CraftDescription"));
					break;
				case 57:    // WODefDefault
					// Site entry first, then the template list from section 34.
					Add(new RangerSelectionData("IDS_SITENO", "WODef.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(34);
					break;
				case 34:    // WODef
					// WODef custom fields come first.
					AddCustomFields("WODef");
					Add(new RangerSelectionData("IDS_OWNER", "WODef.WODefOwner", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name"));
					Add(new RangerSelectionData("IDS_ESTIMATEDCOST", "WODef.WODefEstimatedCost", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_TEMPLATEID", "WODef.WODefID", Crystal.Interface.RType.rtString, "WODef", "WODefID", "WODefID,WODefDescription"));
					Add(new RangerSelectionData("IDS_TASKID", "Task.TaskID", Crystal.Interface.RType.rtString, "Task", "TaskID", "TaskID,TaskDescription"));
					Add(new RangerSelectionData("IDS_ITEMNUMBER", "TaskItem.ItemNumber", Crystal.Interface.RType.rtString, "Inventry", "ItemNumber", "ItemNumber,Description1,Description2,Comments"));
					Add(new RangerSelectionData("IDS_DESCRIPTION", "WODef.WODefDescription", Crystal.Interface.RType.rtString, "WODef", "WODefDescription", "WODefDescription"));
					Add(new RangerSelectionData("IDS_COMMENT", "WODef.WODefComment", Crystal.Interface.RType.rtString, "WODef", "WODefComment", "WODefComment,WODefDescription"));
					Add(new RangerSelectionData("IDS_DATECREATED", "WODef.DateCreated", Crystal.Interface.RType.rtDate));
					Add(new RangerSelectionData("IDS_TEMPLATENUMBER", "WODef.WODefNo", Crystal.Interface.RType.rtNumber, "WODef", "WODefNo", "WODefNo,WODefID,WODefDescription"));
					Add(new RangerSelectionData("IDS_INACTIVE", "WODef.WODefInactive", Crystal.Interface.RType.rtNumber));
					// User fields WODef.WODefUser1 to 6 for the Wo context, sorting second on
					// WODef.DateCreated descending.
					AddUserSelections("WODef.WODefUser", Data.Util.UserTableInfo.context.Wo, "WODef.DateCreated", Crystal.Interface.RSort.R_Desc, "", Crystal.Interface.RSort.R_Asc);
					break;
				case 58:    // WODefScheduleDefault
					// Site entry first, then the schedule list from section 35.
					Add(new RangerSelectionData("IDS_SITENO", "WODefSchedule.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(35);
					break;
				case 35:    // WODefSchedule
					// WODefSchedule custom fields come first.
					AddCustomFields("WODefSchedule");
					Add(new RangerSelectionData("IDS_ASSETNO", "WODefSchedule.AssetNo", Crystal.Interface.RType.rtNumber, "Asset", "AssetNo", "AssetDescription,AssetID,AssetNO,AssetLocation"));
					Add(new RangerSelectionData("IDS_ASSETID", "Asset.AssetID", Crystal.Interface.RType.rtString, "Asset", "AssetID", "AssetDescription,AssetID,AssetLocation"));
					Add(new RangerSelectionData("IDS_WOTEMPLATE", "WODefSchedule.WODefNo", Crystal.Interface.RType.rtNumber, "WODef", "WODefNo", "WODefNo,WODefID,WODefDescription"));
					Add(new RangerSelectionData("IDS_SCHEDULEPRIORITY02", "WODefSchedule.Priority", Crystal.Interface.RType.rtNumber));
					// Schedule date entries use rtDate and give no sort arguments.
					Add(new RangerSelectionData("IDS_OVERRIDENEXT", "WODefSchedule.OverrideNextWODate", Crystal.Interface.RType.rtDate));
					Add(new RangerSelectionData("IDS_NEXTWODATE", "WODefSchedule.NextWODate", Crystal.Interface.RType.rtDate));
					Add(new RangerSelectionData("IDS_LASTWODATE", "WODefSchedule.LastWODate", Crystal.Interface.RType.rtDate));
					Add(new RangerSelectionData("IDS_BASEDATE", "WODefSchedule.BaseDate", Crystal.Interface.RType.rtDate));
					Add(new RangerSelectionData("IDS_INACTIVE", "WODefSchedule.WODefScheduleInactive", Crystal.Interface.RType.rtNumber));
					break;
				case 59:    // WOTransDefault
					// Uses the Trans.SiteNo data name, as section 44 does, then section 36.
					Add(new RangerSelectionData("IDS_SITENO", "Trans.SiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(36);
					break;
				case 36:    // WOTrans
					// Adds the Trans custom fields as section 12 does, but otherwise asset, item
					// and transaction fields.
					AddCustomFields("Trans");
					Add(new RangerSelectionData("IDS_ASSETNO", "Wo.AssetNo", Crystal.Interface.RType.rtNumber, "Asset", "AssetNo", "AssetDescription,AssetID,AssetNO,AssetLocation"));
					Add(new RangerSelectionData("IDS_ITEMNUMBER", "Trans.Item", Crystal.Interface.RType.rtString, "Inventry", "ItemNumber", "ItemNumber,Description1,Description2,ItemClass"));
					Add(new RangerSelectionData("IDS_EMPLOYEE", "Trans.Employee", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name"));
					Add(new RangerSelectionData("IDS_ISSUEDTO", "Trans.IssuedTo", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name"));
					Add(new RangerSelectionData("IDS_CRIBBIN", "Trans.CribBin", Crystal.Interface.RType.rtString, "Station", "CribBin", "CribBin,Item,Crib,Bin,Comments"));
					Add(new RangerSelectionData("IDS_TRANSTYPE", "Trans.TypeDescription", Crystal.Interface.RType.rtString, "TransType", "TypeDescription", "TypeDescription"));
					Add(new RangerSelectionData("IDS_TRANSDATE", "Trans.Transdate", Crystal.Interface.RType.rtDate));
					Add(new RangerSelectionData("IDS_ASSETID", "Asset.AssetID", Crystal.Interface.RType.rtString, "Asset", "AssetID", "AssetDescription,AssetID,AssetLocation", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ASSETDESCRIPTION", "Asset.AssetDescription", Crystal.Interface.RType.rtString, "Asset", "AssetDescription", "AssetDescription,AssetID,AssetLocation"));
					Add(new RangerSelectionData("IDS_ASSETLOCATION", "Asset.AssetLocation", Crystal.Interface.RType.rtString, "Asset", "AssetLocation", "AssetDescription,AssetID,AssetLocation", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ASSETMODELNUMBER", "Asset.AssetModelNumber", Crystal.Interface.RType.rtString, "Asset", "AssetModelNumber", "AssetModelNumber,AssetDescription,AssetID,AssetLocation", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ASSETSERIALNUMBER", "Asset.AssetSerialNumber", Crystal.Interface.RType.rtString, "Asset", "AssetSerialNumber", "AssetSerialNumber,AssetDescription,AssetID,AssetLocation", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ASSETMANUFACTURER", "Asset.AssetManufacturer", Crystal.Interface.RType.rtString, "Asset", "AssetManufacturer", "AssetManufacturer,AssetDescription,AssetID,AssetLocation", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_LOCKOUTTAGOUT", "Asset.LockOutTagOut", Crystal.Interface.RType.rtString, "Asset", "LockOutTagOut", "LockOutTagOut,AssetDescription,AssetID,AssetLocation", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ASSETDATEINSERVICE", "Asset.AssetDateInService", Crystal.Interface.RType.rtDate));
					Add(new RangerSelectionData("IDS_ASSETRUNUNITS", "Asset.AssetRunUnits", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_ASSETMAXRUNUNITS", "Asset.AssetMaxRunUnits", Crystal.Interface.RType.rtNumber, "", "", "", Crystal.Interface.RSort.R_Asc, "Asset.AssetDescription", Crystal.Interface.RSort.R_Asc));
					// User fields reuse the WO.WOUser base and Wo context of section 33, but sort
					// second on Trans.Transdate descending.
					AddUserSelections("WO.WOUser", Data.Util.UserTableInfo.context.Wo, "Trans.Transdate", Crystal.Interface.RSort.R_Desc, "", Crystal.Interface.RSort.R_None);
					break;
				case 55:    // TransferDefault
					// The transfer default adds two site entries, from and to, before section 32.
					Add(new RangerSelectionData("IDS_FROMSITENO", "Transfers.FromSiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					Add(new RangerSelectionData("IDS_TOSITENO", "Transfers.ToSiteNo", Crystal.Interface.RType.rtNumber, "", "", ""));
					LoadSectionSelections(32);
					break;
				case 32:    // Transfers
					// Transfers custom fields come first.
					AddCustomFields("Transfers");
					Add(new RangerSelectionData("IDS_CRIBBINFROM", "Transfers.CribBinFrom", Crystal.Interface.RType.rtString, "Station", "CribBin", "CribBin,Item,Crib,Bin,Comments"));
					Add(new RangerSelectionData("IDS_CRIBBINTO", "Transfers.CribBinTo", Crystal.Interface.RType.rtString, "Station", "CribBin", "CribBin,Item,Crib,Bin,Comments"));
					Add(new RangerSelectionData("IDS_ORDERINGEMPLOYEE", "Transfers.OrderingEmployee", Crystal.Interface.RType.rtString, "EMPLOYEE", "ID", "Id,Name"));
					Add(new RangerSelectionData("IDS_KITSERIALID", "Transfers.KitSerialId", Crystal.Interface.RType.rtString, "ItemSerial", "SerialID", "SerialID,ItemNumber,SerialNumber"));
					Add(new RangerSelectionData("IDS_SERIALID", "Transfers.SerialId", Crystal.Interface.RType.rtString, "ItemSerial", "SerialID", "SerialID,ItemNumber,SerialNumber"));
					Add(new RangerSelectionData("IDS_ITEMNUMBER", "Transfers.ItemNumber", Crystal.Interface.RType.rtString, "Inventry", "ItemNumber", "ItemNumber,Description1,Description2"));
					Add(new RangerSelectionData("IDS_TRANSFERTYPE", "Transfers.Why", Crystal.Interface.RType.rtString, "Transfers", "Why", "Why"));
					Add(new RangerSelectionData("IDS_TYPENUMERIC", "Transfers.TransferType", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_QUANTITY", "Transfers.Quantity", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_BATCH", "Transfers.TransferBatchId", Crystal.Interface.RType.rtNumber, "Transfers", "TransferBatchId", "TransferBatchId"));
					Add(new RangerSelectionData("IDS_ID", "Transfers.Counter", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_STATUS", "Transfers.TransferStatus", Crystal.Interface.RType.rtNumber, "TransferStatus", "TransferStatusNo", "TransferStatusNo,TransferStatusDescription"));
					Add(new RangerSelectionData("IDS_TRACKINGCRIB", "Transfers.TrackingCrib", Crystal.Interface.RType.rtNumber, "Crib", "CribMember", "CribMember,Name"));
					Add(new RangerSelectionData("IDS_TRACKINGCRIBBIN", "Transfers.TrackingCribBin", Crystal.Interface.RType.rtString, "Station", "CribBin", "CribBin,Item,Crib,Bin,Comments"));
					Add(new RangerSelectionData("IDS_CRIBFROM", "Transfers.CribFrom", Crystal.Interface.RType.rtNumber, "Crib", "CribMember", "CribMember,Name"));
					Add(new RangerSelectionData("IDS_CRIBTO", "Transfers.CribTo", Crystal.Interface.RType.rtNumber, "Crib", "CribMember", "CribMember,Name"));
					Add(new RangerSelectionData("IDS_SAVEFORCEORDER", "Transfers.SaveForceOrder", Crystal.Interface.RType.rtNumber));
					Add(new RangerSelectionData("IDS_ORIGINALITEMNUMBER", "Transfers.OriginalItemNumber", Crystal.Interface.RType.rtString, "Inventry", "ItemNumber", "ItemNumber,Description1,Description2,Comments"));
					Add(new RangerSelectionData("IDS_UNITCOST", "Transfers.UnitCost", Crystal.Interface.RType.rtNumber));
					// Purchasing site entries read SiteID from CribFrom and CribTo, each looking
					// up in SiteProfile.
					Add(new RangerSelectionData("IDS_PURCHASINGSITEIDFROMCRIB", "CribFrom.SiteID", Crystal.Interface.RType.rtString, "SiteProfile", "SiteID", "SiteID,SiteDescription", Crystal.Interface.RSort.R_Asc));
					Add(new RangerSelectionData("IDS_PURCHASINGSITEIDTOCRIB", "CribTo.SiteID", Crystal.Interface.RType.rtString, "SiteProfile", "SiteID", "SiteID,SiteDescription", Crystal.Interface.RSort.R_Asc));
					break;
				case 69:    // EventLog
					// No case calls section 69 and it adds no custom fields.
					Add(new RangerSelectionData("IDS_EVENTLOGNUMBER", "EventLog.LogNo", Crystal.Interface.RType.rtNumber));
					// Event log entries look up in EventLog itself, showing message and action
					// columns.
					Add(new RangerSelectionData("IDS_EVENTLOGMESSAGE", "EventLog.EventLogMessage", Crystal.Interface.RType.rtString, "EventLog", "EventLogMessage", "EventLogMessage,EventLogAction"));
					Add(new RangerSelectionData("IDS_COMPUTERNAME", "EventLog.EventLogComputerName", Crystal.Interface.RType.rtString, "EventLog", "EventLogComputerName", "EventLogComputerName,EventLogMessage,EventLogAction,EventLogProgramName"));
					Add(new RangerSelectionData("IDS_KEY", "EventLog.EventLogKey", Crystal.Interface.RType.rtString, "EventLog", "EventLogKey", "EventLogKey,EventLogComputerName,EventLogMessage,EventLogAction,EventLogProgramName"));
					Add(new RangerSelectionData("IDS_PROGRAMNAME", "EventLog.EventLogProgramName", Crystal.Interface.RType.rtString, "EventLog", "EventLogProgramName", "EventLogComputerName,EventLogMessage,EventLogAction,EventLogProgramName"));
					Add(new RangerSelectionData("IDS_ACTION", "EventLog.EventLogAction", Crystal.Interface.RType.rtString, "EventLog", "EventLogAction", "EventLogMessage,EventLogAction"));
					Add(new RangerSelectionData("IDS_USERID", "EventLog.EventLogUserID", Crystal.Interface.RType.rtString, "EventLog", "EventLogUserID", "EventLogUserID,EventLogMessage,EventLogAction"));
					break;
				case 49:
				// Sections 49 and 24 share one block through stacked case labels.
				case 24:   // Rfid
					// These entries use object initializers instead of constructors, and LabelName
					// is a literal text rather than an IDS_ key. Label lookups must use these
					// exact texts, compared ignoring case.
					Add(new RangerSelectionData { LabelName = "vRfidStatus Crib", DataName = "VRFIDSTATUS.CRIB", Type = Crystal.Interface.RType.rtNumber, Dir = Crystal.Interface.RSort.R_Asc, LuTable = "Crib", LuColumn = "CribMember", LuColumns = "CribMember,Name" });
					// Label and data name are the same string here, so
					// RangerSelectionDataFromSequence finds this entry by either test.
					Add(new RangerSelectionData { LabelName = "Crib.Crib", DataName = "Crib.Crib", Type = Crystal.Interface.RType.rtNumber, Dir = Crystal.Interface.RSort.R_Asc, LuTable = "Crib", LuColumn = "CribMember", LuColumns = "CribMember,Name" });

					// Entries without a lookup set LuTable to string.Empty and leave LuColumn and
					// LuColumns as the parameterless constructor sets them.
					Add(new RangerSelectionData { LabelName = "RfidLastSeenHistory RfidNo", DataName = "RFIDLastSeenHistory.RFIDNo", Type = Crystal.Interface.RType.rtNumber, Dir = Crystal.Interface.RSort.R_Asc, LuTable = string.Empty });
					Add(new RangerSelectionData { LabelName = "RfidLastSeenHistory ReaderName", DataName = "RFIDLastSeenHistory.RFIDReaderName", Type = Crystal.Interface.RType.rtString, Dir = Crystal.Interface.RSort.R_Asc, LuTable = string.Empty });

					Add(new RangerSelectionData { LabelName = "RFID Rfid", DataName = "RFID.RFID", Type = Crystal.Interface.RType.rtString, Dir = Crystal.Interface.RSort.R_Asc, LuTable = string.Empty });
					Add(new RangerSelectionData { LabelName = "RFID CribBin", DataName = "RFID.CribBin", Type = Crystal.Interface.RType.rtString, Dir = Crystal.Interface.RSort.R_Asc, LuTable = string.Empty });
					Add(new RangerSelectionData { LabelName = "RFID SerialID", DataName = "RFID.SerialID", Type = Crystal.Interface.RType.rtString, Dir = Crystal.Interface.RSort.R_Asc, LuTable = string.Empty });
					Add(new RangerSelectionData { LabelName = "RFID ItemNumber", DataName = "RFID.ItemNumber", Type = Crystal.Interface.RType.rtString, Dir = Crystal.Interface.RSort.R_Asc, LuTable = string.Empty });
					// Last crib looks up in Crib like the two crib entries above.
					Add(new RangerSelectionData { LabelName = "RFID LastCrib", DataName = "RFID.LastCrib", Type = Crystal.Interface.RType.rtNumber, Dir = Crystal.Interface.RSort.R_Asc, LuTable = "Crib", LuColumn = "CribMember", LuColumns = "CribMember,Name" });
					Add(new RangerSelectionData { LabelName = "RFID Status", DataName = "RFID.Status", Type = Crystal.Interface.RType.rtNumber, Dir = Crystal.Interface.RSort.R_Asc, LuTable = string.Empty });
					break;
			}
		}
		#endregion
	}
}
