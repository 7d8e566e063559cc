/*
 * Prepares Crystal reports for a ranger row. It finds report files by searching crib, site, custom
 * and data folders, and pushes values for user labels, header and footer, address, dates, language
 * and company name into an ICmCrystal as string formulas. From/to ranges become record-selection
 * text in Crystal formula or SQL syntax, plus a readable label; both are passed by ref and grow
 * across calls. It also chooses the database logon for a report, and for red flag reports it
 * refills the RedFlag table and adds event-type filters.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.IO;

using System.Collections.Generic;
using System.Linq;

using ValviVik.Crystal.Interface;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Ranger;
using ValviVik.PrireZa.BOL.Diagnostics;
using ValviVik.PrireZa.BOL.Util;

namespace ValviVik.PrireZa.BOL.Ranger
{
    using Csla.WORMapper;
	using Csla.WORMapper.Util;
	using Table=Csla.WORMapper.Table;



    /// <summary>
    /// The object represents the RANGER table row.<br/>
    /// This class has all the columns of the "RANGER" database table.<br/>
    /// </summary>
    public partial class RangerBO : TransactionableObject<RangerBO>, IRangerBO
    {
        /// <summary>
        /// Logger of the ranger's report set-up.
        /// </summary>
        private class Debug : StaticLogger<Debug> { }

        #region CrystalHelpers

		/// <summary>
		/// Returns the Temp folder under the update path, creating the update folder and then Temp
		/// if either is missing. With DataPath "C:\Data" and no UpdatePath set, the result is
		/// "C:\Data\Update\Temp".
		/// </summary>
		public static string GetTempPath()
		{
			var dataPath = GlobalSettingsCache.DataPath;
			var updatePath = GlobalSettingsCache.UpdatePath;

			if (string.IsNullOrEmpty(updatePath))
			{
				updatePath = Path.Combine(dataPath, "Update");
			}
			if (!Directory.Exists(updatePath))
			{
				Directory.CreateDirectory(updatePath);
			}

			var temp = Path.Combine(updatePath, "Temp");
			if (!Directory.Exists(temp))
			{
				Directory.CreateDirectory(temp);
			}

			return temp;
		}

		/// <summary>
		/// Return a fully qualified path&filename for a report
		/// </summary>
		/// <param name="nameIn">The field containig the name of the report (with or without path, which may or may not be valid)</param>
		/// <returns>The full path name</returns>
		public static string MakeFullReportName(string nameIn)
		{
			// Failures come back as message text, not exceptions. Callers get either a path or one
			// of the strings "Report Name not Specified!" or "Report Path Not Set!", and must tell
			// them apart.
			StaticLogger<Debug>.LogDebug("MakeFullReportName: '{0}' Crib:{1} Site:'{2}'", nameIn, ContextHelper.CurrentCrib, ContextHelper.SiteID);

			var reportName = nameIn;
			var result = string.Empty;

			if (string.IsNullOrEmpty(reportName))
			{
				result = "Report Name not Specified!";
			}
			else if (File.Exists(reportName))
			{
				result = reportName;
			}
			else
			{
				// see if we can find the file anywhere else
				reportName = Path.GetFileName(nameIn);
				// Runs only when nameIn had a folder part. The bare file name is then tried
				// relative to the process's current directory and returned at once, without
				// further logging.
				if (reportName != nameIn)
				{
					if (File.Exists(reportName))
					{
						return reportName;
					}
				}

				// build up a full report name: report path + saved path + report name.
				var rptPath = GlobalSettingsCache.DataPath;
				var savedPath = GetCustomPath();
				StaticLogger<Debug>.LogDebug("MakeFullReportName: GetCustomPath returned '{0}'", savedPath);

				// Was a report path found?
				if (!string.IsNullOrEmpty(rptPath))
				{
					// First look for file in current crib
					var test = Path.Combine(savedPath, ContextHelper.CurrentCrib.ToString());
					test = Path.Combine(test, reportName);
					if (File.Exists(test))
					{
						result = test;
					}
					else
					{
						// Look for file in current site
						test = Path.Combine(savedPath, ContextHelper.SiteID);
						test = Path.Combine(test, reportName);
						if (File.Exists(test))
						{
							result = test;
						}
						else
						{
							// Look for file in base crib
							test = Path.Combine(savedPath, nameIn);
							if (File.Exists(test))
							{
								result = test;
							}
							else
							{
								// Look for file in "PrireZa Add-On Reports" folder
								result = Path.Combine(Path.Combine(rptPath, "AddRpts"), reportName);
								// The last fallback, DataPath plus nameIn, is returned without an
								// existence check. The result can be a path that does not exist.
								if (!File.Exists(result))
								{
									// Look for file in base data path
									result = Path.Combine(rptPath, nameIn);
								}
							}
						}
					}
				}
				else
				{
					result = "Report Path Not Set!";
				}
			}

			return result;
		}

		/// <summary>
		/// Return the report files found in the data path
		/// </summary>
		public static List<string> GetAvailableReports()
		{
			// Returns every file directly in DataPath whose lowercased full path ends in "rpt" or
			// "mrt". Subfolders are not searched. Directory.GetFiles throws if DataPath does not
			// exist.
			var dataPath = GlobalSettingsCache.DataPath;
			var customPath = GlobalSettingsCache.CustomPath;
			if (string.IsNullOrEmpty(customPath))
			{
				customPath = Path.Combine(dataPath, "Custom");
			}
			else if (!Path.IsPathRooted(customPath))
			{
				customPath = Path.Combine(dataPath, customPath);
			}

			var fileNames = System.IO.Directory.GetFiles(dataPath, "*.*")
				.Where(file => file.ToLowerInvariant().EndsWith("rpt") || file.ToLowerInvariant().EndsWith("mrt")).ToList();

			return fileNames;
		}

		/// <summary>
		/// Sets formulas User1Label through User6Label from the first six global user-table
		/// entries, numbering them i+1. Entries that are null, unused or unnamed are skipped, so
		/// the report keeps its own value for that formula.
		/// </summary>
		public void SetUserLabels(ICmCrystal cRpt)
		{
			var list = UserTableInfoList.GlobalList;

			for (int i = 0; i < 6; i++)
			{
				var uti = list[i];
				if (uti != null)
				{
					if (uti.IsUsed())
					{
						if (!string.IsNullOrEmpty(uti.Name))
						{
							string fieldName = string.Format("User{0}Label", i + 1);
							cRpt.SetStringFormula(fieldName, uti.Name);
						}
					}
				}
			}
		}

		/// <summary>
		/// Finds the Reports row by the report's file name. CMHeader and CMFooter are each set only
		/// when the row exists and the text is non-empty.
		/// </summary>
		public void SetHeaderAndFooter(ICmCrystal cRpt)
		{
			Reports repInfo = null;
			repInfo = Reports.GetWithRptFileName(cRpt.GetRptName());

			if (repInfo != null)
			{
				if (!string.IsNullOrEmpty(repInfo.ReportHeader))
				{
					cRpt.SetStringFormula("CMHeader", repInfo.ReportHeader);
				}

				if (!string.IsNullOrEmpty(repInfo.ReportFooter))
				{
					cRpt.SetStringFormula("CMFooter", repInfo.ReportFooter);
				}
			}
		}

		/// <summary>
		/// The address formulas are shifted by one: Address1 to Address3 take SiteBillTo2 to
		/// SiteBillTo4. Phone and Fax take the site phone and fax numbers.
		/// </summary>
		public void SetAddressFormulae(ICmCrystal cRpt)
		{
			SiteProfile li = SiteProfile.DefaultSiteProfile;

			cRpt.SetStringFormula("Address1", li.SiteBillTo2);
			cRpt.SetStringFormula("Address2", li.SiteBillTo3);
			cRpt.SetStringFormula("Address3", li.SiteBillTo4);
			cRpt.SetStringFormula("Phone", li.SitePhone);
			cRpt.SetStringFormula("Fax", li.SiteFaxPhone);
		}

		public void SetDatabaseDates(ICmCrystal cRpt)
		{
			// The three formulas get the current culture's short date, long time and general
			// date-time text for the same instant.
			var dtNow = DateTimeHelper.Now;

			cRpt.SetStringFormula("DatabaseToday", dtNow.ToString("d"));
			cRpt.SetStringFormula("DatabaseTime", dtNow.ToString("T"));
			cRpt.SetStringFormula("DatabaseNow", dtNow.ToString("G"));

		}

		/// <summary>
		/// CountryCode is always set. For an empty or en-US language code, ItemDescription is just
		/// DESCRIPTION1. The LANG formulas are translated only for other languages.
		/// </summary>
		public void SetLanguageFormulas(ICmCrystal cRpt)
		{
			cRpt.SetStringFormula("CountryCode", LanguageCode);
			if (string.IsNullOrEmpty(LanguageCode) || string.Compare(LanguageCode, "en-US", StringComparison.OrdinalIgnoreCase) == 0)
			{
				cRpt.SetFormula("ItemDescription", "{INVENTRY.DESCRIPTION1}");
			}

			else
			{
				// Builds the translated column name, so a language code "fr-CA" becomes the column
				// UDFLNGfr_CA on INVENTRY.
				var field = "UDFLNG" + LanguageCode;
				field = field.Replace('-', '_');

				// Trap if language code has no translated "inventry" information.  If so, we 
				// do not want to return and error but assign an informational message for the 
				// field instead.
				var di = DataDictionary.GetFirst("BaseTable = {0} and ColumnName = {1}", string.Empty, new object[] { "INVENTRY", field });

				string checkField;
				// If the data dictionary has no such INVENTRY column, ItemDescription becomes a
				// fixed message string rather than a field formula. This keeps the report from
				// referencing a missing column.
				if (di == null)
				{
					checkField = "Item Description has not been translated for Language " + LanguageCode;
					cRpt.SetStringFormula("ItemDescription", checkField);
				}
				else
				{
					// The formula falls back to DESCRIPTION1 on rows where the translated column
					// is null.
					checkField = "If IsNull({INVENTRY." + field + "}) then {INVENTRY.DESCRIPTION1} else {INVENTRY." + field + "}";
					cRpt.SetFormula("ItemDescription", checkField);
				}

				var fieldNames = cRpt.GetFormulaNames();
				string lang;

				// A formula named "LANGQuantity" is set to the translation of "Quantity". The
				// length test guarantees that some text follows the LANG prefix.
				foreach (var f in fieldNames)
				{
					// Language stuff
					if (f.Length > 4 && f.StartsWith("LANG", StringComparison.InvariantCultureIgnoreCase))
					{
						lang = f.Substring(4);
						lang = MultiLanguageHelperBOL.Translate(lang);
						cRpt.SetStringFormula(f, lang);
					}
				}
			}
		}

		/// <summary>
		/// One call fills CompanyName, the user labels, header and footer, database dates and
		/// language formulas, in that order. The address formulas are not included and need
		/// SetAddressFormulae.
		/// </summary>
		public void SetCompanyName(ICmCrystal cRpt)
		{
			SiteProfile li = SiteProfile.DefaultSiteProfile;

			cRpt.SetStringFormula("CompanyName", li.SiteCompanyName);

			SetUserLabels(cRpt);
			SetHeaderAndFooter(cRpt);
			SetDatabaseDates(cRpt);
			SetLanguageFormulas(cRpt);
		}

		/// <summary>
		/// Returns the text after the last dot, so "TRANS.Crib" gives "Crib". A name without a dot
		/// gives an empty string.
		/// </summary>
		private string ColumnOf(string dataName)
		{
			string column = "";

			int pos = dataName.LastIndexOf(".");
			if (pos > -1)
			{
				column = dataName.Substring(pos + 1);
			}

			return column;
		}

		/// <summary>
		/// Return a "from/to" range for the selected data field
		/// </summary>
		private void RangeOn(string labelname, string dataName, RType theType, string from, string to, ref string label, ref string selection, string baseRptName)
		{
			// Check for use of new "User" label for the "(First) User" table descriptor
			// convert.
			if (dataName.ToUpperInvariant().StartsWith("USER"))
			{
				// Rewrites "USER.Name" to "USER1.Name". Names like "USER2.Name", or names with
				// more than one dot, are left as they are.
				var parts = dataName.Split(new char[] { '.' });
				if (parts.Length == 2 && string.Compare(parts[0], "USER", StringComparison.OrdinalIgnoreCase) == 0)
				{
					parts[0] = "USER1";
					dataName = string.Format("{0}.{1}", parts[0], parts[1]);
				}
			}

			// An empty label name adds nothing to either selection or label.
			if (!string.IsNullOrEmpty(labelname))
			{
				var fromSet = !(string.IsNullOrEmpty(@from));
				var toSet = !(string.IsNullOrEmpty(to));
				var wrapper = string.Empty;

				// Put from and to strings into quotes if they are string
				if (theType == RType.RType_String)
				{
					wrapper = "'";
				}

				// For these three reports only one column may be ranged, and it is remapped to
				// that report's table. For example, in anstkout.rpt "STATION.Crib" becomes
				// "TRANS.Crib". Any other field returns without touching selection or label.
				if (string.Compare(baseRptName, "anstkout.rpt", StringComparison.OrdinalIgnoreCase) == 0)
				{
					if (string.Compare(ColumnOf(dataName), "Crib", StringComparison.OrdinalIgnoreCase) == 0)
					{
						dataName = "TRANS.Crib";
					}
					else
					{
						return;
					}
				}
				else if (string.Compare(baseRptName, "AnOrderP.rpt", StringComparison.OrdinalIgnoreCase) == 0)
				{
					if (string.Compare(ColumnOf(dataName), "Crib", StringComparison.OrdinalIgnoreCase) == 0)
					{
						dataName = "STATION.Crib";
					}
					else
					{
						return;
					}
				}
				else if (string.Compare(baseRptName, "anvendor.rpt", StringComparison.OrdinalIgnoreCase) == 0)
				{
					if (string.Compare(ColumnOf(dataName), "VendorNumber", StringComparison.OrdinalIgnoreCase) == 0)
					{
						dataName = "PODETAIL.VendorNumber";
					}
					else
					{
						return;
					}
				}

				// An existing selection is joined with " AND ". With both bounds empty, nothing is
				// appended, not even the joiner.
				if (fromSet || toSet)
				{
					if (!string.IsNullOrEmpty(selection))
					{
						selection = selection + " AND ";
					}

					if (fromSet)
					{
						// A from value of "Null" or "Not Null", in any case, becomes an IsNull
						// test and cancels the to bound.
						if (string.Compare(@from, "Null", StringComparison.OrdinalIgnoreCase) == 0)
						{
							selection = selection + string.Format("IsNull({{{0}}})", dataName);
							toSet = false;
							to = string.Empty;
						}
						else if (string.Compare(@from, "Not Null", StringComparison.OrdinalIgnoreCase) == 0)
						{
							selection = selection + string.Format("Not IsNull({{{0}}})", dataName);
							toSet = false;
							to = string.Empty;
						}
						else if (toSet)
						{
							// With a string field "INVENTRY.ItemNumber", from "A" and to "M", the
							// selection becomes "{INVENTRY.ItemNumber} >= 'A' AND
							// {INVENTRY.ItemNumber} <= 'Mz'". Apostrophes are doubled in the
							// selection only; the label shows the raw text.
							selection = selection + string.Format("{{{0}}} >= {2}{1}{2} AND ", dataName, @from.Replace("'", "''"), wrapper);
						}
						else
						{
							selection = selection + string.Format("{{{0}}} = {2}{1}{2}", dataName, @from.Replace("'", "''"), wrapper);
						}

						if (!string.IsNullOrEmpty(label))
						{
							label = label + ", ";
						}

						if (fromSet)
						{
							if (toSet)
							{
								label = label + string.Format("{0} >= {1}", labelname, @from);
							}
							else
							{
								label = label + string.Format("{0} = {1}", labelname, @from);
							}
						}
					}

					if (toSet)
					{
						string extra = "";

						// Get last record
						if (theType == RType.RType_String)
						{
							// String upper bounds get "z" appended, so a value such as "Mabc"
							// still falls at or below "Mz" when to is "M". The label shows the "z"
							// as well.
							extra = extra + "z";
						}

						selection = selection + string.Format("{{{0}}} <= {2}{1}{3}{2}", dataName, to.Replace("'", "''"), wrapper, extra);

						// With both bounds set, the label already holds "Item >= A", so this
						// yields "Item >= A <= Mz".
						if (fromSet)
						{
							label = label + string.Format(" <= {0}{1}", to, extra);
						}
						else
						{
							if (!string.IsNullOrEmpty(label))
							{
								label = label + ", ";
							}

							label = label + string.Format("{0} <= {1}{2}", labelname, to, extra);
						}
					}
				}
			}
		}

		/// <summary>
		/// Looks up the data name and column type for labelname from the selection data of this
		/// ranger's SectionId, then appends through the private overload.
		/// </summary>
		public void RangeOn(string labelname, string from, string to, ref string label, ref string selection, string baseRptName)
		{
			// Get Data Name and column type from labelname
			var selClass = new SelDataClass();
			selClass.LoadForSection(SectionId);
			var sd = selClass.RangerSelectionDataFromLabelName(labelname);

			RangeOn(labelname, sd.DataName, sd.Type, from, to, ref label, ref selection, baseRptName);
		}

		/// <summary>
		/// Same range logic in SQL syntax with bare column names. Apostrophes are doubled only for
		/// string columns, and other values are inserted as given. For example, "Dept", from "A",
		/// to "C" gives "Dept &gt;= 'A' AND Dept &lt;= 'Cz'".
		/// </summary>
		private void SqlRangeOn(string dataName, RType theType, string from, string to, ref string selection)
		{
			var fromSet = !(string.IsNullOrEmpty(from));
			var toSet = !(string.IsNullOrEmpty(to));
			var wrapper = string.Empty;

			// Put from and to strings into quotes if they are string
			if (theType == RType.RType_String)
			{
				wrapper = "'";
				if (fromSet) from = from.Replace("'", "''");
				if (toSet) to = to.Replace("'", "''");
			}

			if (fromSet || toSet)
			{
				if (!string.IsNullOrEmpty(selection))
				{
					selection = selection + " AND ";
				}

				if (fromSet)
				{
					selection = selection + dataName;

					// This test runs after apostrophe doubling. "Null" or "Not Null" still match
					// because they contain no apostrophe, producing "Dept IS NULL" or "Dept IS NOT
					// NULL" and dropping the to bound.
					if (string.Compare(@from, "Null", StringComparison.OrdinalIgnoreCase) == 0)
					{
						selection = selection + " IS NULL";
						toSet = false;
					}
					else if (string.Compare(@from, "Not Null", StringComparison.OrdinalIgnoreCase) == 0)
					{
						selection = selection + " IS NOT NULL";
						toSet = false;
					}
					else if (toSet)
					{
						selection = selection + string.Format(" >= {1}{0}{1} AND ", @from, wrapper);
					}
					else
					{
						selection = selection + string.Format(" = {1}{0}{1}", @from, wrapper);
					}
				}

				if (toSet)
				{
					string extra = "";

					// Get last record
					if (theType == RType.RType_String)
					{
						extra = extra + "z";
					}

					selection = selection + string.Format("{0} <= {2}{1}{3}{2}", dataName, to, wrapper, extra);
				}
			}
		}

		/// <summary>
		/// Resolves labelname through the section's selection data, as the Crystal overload does,
		/// before building the SQL text.
		/// </summary>
		public void SqlRangeOn(string labelname, string from, string to, ref string selection)
		{
			// Get Data Name and column type from labelname
			var selClass = new SelDataClass();
			selClass.LoadForSection(SectionId);
			var sd = selClass.RangerSelectionDataFromLabelName(labelname);

			SqlRangeOn(sd.DataName, sd.Type, from, to, ref selection);
		}

		/// <summary>
		/// A Sequence1 without a dot is taken as a label name, and then all four sequences are
		/// converted to data names. If Sequence1 is empty or already contains a dot, nothing
		/// changes.
		/// </summary>
		public void SwitchLabelNamesToDataNames()
		{
			// see if the sequence has to be changed from label based to dataname based
			if (!string.IsNullOrEmpty(Sequence1) && Sequence1.IndexOf('.') == -1)
			{
				var selClass = new SelDataClass();
				selClass.LoadForSection(SectionId);

				Sequence1 = selClass.DataNameFromLabel(Sequence1);
				Sequence2 = selClass.DataNameFromLabel(Sequence2);
				Sequence3 = selClass.DataNameFromLabel(Sequence3);
				Sequence4 = selClass.DataNameFromLabel(Sequence4);
			}
		}

		/// <summary>
		/// Finds "property=" case-insensitively and returns the text up to the next semicolon.
		/// "Server=a;Database=x;" with "Database" gives "x". The result is null when the property
		/// is absent or is the last entry with no trailing semicolon.
		/// </summary>
		string GetConnectionProperty(string connectionString, string property)
		{
			// Append an equals sign to the property name if one was not specified.
			property += "=";

			// Find the position of the property in the connection string.
			var iPosition = connectionString.IndexOf(property, StringComparison.CurrentCultureIgnoreCase);

			// Do we need to append the database to the connection string?
			if (iPosition > -1)
			{
				// Find the position of the next semi-colon in the remainder of the string.
				var iNextPosition = connectionString.IndexOf(";", iPosition + property.Length);

				// Did we find a semi-colon?
				if (iNextPosition > -1)
				{
					return connectionString.Substring(iPosition + property.Length, iNextPosition - iPosition - property.Length);
				}
			}

			return null;
		}

		/// <summary>
		/// Returns null without logging on when the report carries saved data. Otherwise the
		/// connection key is "CNS" for section 38, "WH" for a warehouse ranger, and "Base"
		/// otherwise.
		/// </summary>
		public object CrystalLogon(ICmCrystal cRpt)
		{
			// Don't logon if the report already has data (i.e. has a savedata file attached)
			if (!cRpt.SavedData())
			{
				var dbKey = "Base";

				if (SectionId == 38)
				{
					dbKey = "CNS";
				}
				else if (IsWarehouse)
				{
					dbKey = "WH";
				}

				var cd = Cfg.GetConnectionDescriptor(dbKey);

				var provider = string.Empty;
				var database = cd.DatabaseName;

				// A ReportDatabaseProvider app setting overrides the provider chosen from the
				// descriptor type. Descriptor types other than SQL Server, Access and Oracle throw
				// only when no override is set.
				if (ConfigurationManager.AppSettings["ReportDatabaseProvider"] != null)
				{
					provider = ConfigurationManager.AppSettings["ReportDatabaseProvider"];
				}
				else
				{
					switch (cd.DescriptorType)
					{
						case ConnectionDescriptor.DescriptorTypeEnum.EnumSqlServerType:
							provider = "SQLOLEDB";
							break;

						case ConnectionDescriptor.DescriptorTypeEnum.EnumAccessType:
							provider = "Microsoft.Jet.OLEDB.4.0";
							break;

						case ConnectionDescriptor.DescriptorTypeEnum.EnumOracleType:
							provider = "MSDAORA";
							// For Oracle, the server name is passed as the database as well.
							database = cd.ServerName;
							break;

						default:
							throw new ArgumentException("Unsupported database type");
					}
				}

				var userName = string.Empty;
				var password = string.Empty;

				// With integrated security, user name and password are passed as empty strings.
				if (!cd.UseIntegratedSecurity)
				{
					userName = cd.UserName;
					password = cd.Password;
				}

				return cRpt.SetLogOnInfo(cd.ServerName, database, userName, password, provider);
			}

			return null;
		}

		private void LoadRedFlagTable()
		{
			// Clears RedFlag first, so each run holds only the current set of over-limit rows.
			SQLCommand<int, SQLCommand>.Execute("DELETE FROM RedFlag");

			// In the template, {0} is the category literal, {1} the ID column, {2} the description
			// column and {3} the source table. A row is copied when any week, month or year total
			// exceeds a positive limit.
			var insert = "INSERT INTO RedFlag(Category,ID ,Description,WeeklyAmount,MonthlyAmount,YearlyAmount,WeeklyRedFlag,MonthlyRedFlag,YearlyRedFlag) " +
				"SELECT              '{0}'   ,{1},{2}        ,WeekToDate  ,MonthToDate  ,YearToDate  ,WeeklyRedFlag,MonthlyRedFlag,YearlyRedFlag FROM {3} " +
				"WHERE (WeeklyRedFlag  IS NOT NULL and WeeklyRedFlag  > 0 and WeekToDate  > WeeklyRedFlag) OR " +
				"      (MonthlyRedFlag IS NOT NULL and MonthlyRedFlag > 0 and MonthToDate > MonthlyRedFlag) OR " +
				"      (YearlyRedFlag  IS NOT NULL and YearlyRedFlag  > 0 and YearToDate  > YearlyRedFlag) ";

			if (EmployeeRedFlag != 0)
			{
				SQLCommand<int, SQLCommand>.Execute(string.Format(insert, "Employee Red Flag", "ID", "Name", "Employee"));
			}
			if (ItemRedFlag != 0)
			{
				SQLCommand<int, SQLCommand>.Execute(string.Format(insert, "Inventory Red Flag", "ItemNumber", "ShortDesc", "Inventry"));
			}

			// User tables are converted if needed to SQL tables named USER1, USER2, ... USER6.  So we 
			// don't really need to know the "real" name, but for logging we get the names the user
			// actually set up and add "Red Flag" to them.
			var flags = new int[] { User1RedFlag, User2RedFlag, User3RedFlag, User4RedFlag, User5RedFlag, User6RedFlag };
			// User flag i reads the table name from global user-table entry i. Entries with no
			// table name are skipped. Apostrophes in the menu text are doubled because the
			// category sits inside a quoted SQL literal.
			for (int i = 0; i < 6; i++)
			{
				if (flags[i] != 0)
				{
					var li = UserTableInfoList.GlobalList[i];
					if (!string.IsNullOrEmpty(li.Table))
					{
						var category = (li.MenuItemText + " Red Flag").Replace("'", "''");
						SQLCommand<int, SQLCommand>.Execute(string.Format(insert, category, "ID", "Name", li.Table));
					}
				}
			}
		}

		/// <summary>
		/// Builds a Crystal Date(year,month,day) literal. When bump is true the date first moves to
		/// the next day. dt must have a value, since reading Value on an empty nullable throws.
		/// </summary>
		public static string CryDate(DateTime? dt, bool bump)
		{
			if (bump) dt = dt.Value.AddDays(1d);

			return string.Format("Date({0},{1},{2})", dt.Value.Year, dt.Value.Month, dt.Value.Day);
		}


		/// <summary>
		/// RedCurr.Rpt refills the RedFlag table and starts the label with the current-flags
		/// caption. RedHist.Rpt starts it with the history caption. Other report names start with
		/// an empty label.
		/// </summary>
		private void SetUpRedFlags(string baseRptName, ref string theSelection, ref string theLabel, ICmCrystal cRpt)
		{
			var selection = string.Empty;
			var label = string.Empty;

			if (string.Compare(baseRptName, "RedCurr.Rpt", StringComparison.OrdinalIgnoreCase) == 0)
			{
				LoadRedFlagTable();
				LabelAppend(Properties.Resources.IDS_CURRENTREDFLAGSFOR + ": ", ref label);
			}
			else if (string.Compare(baseRptName, "RedHist.Rpt", StringComparison.OrdinalIgnoreCase) == 0)
			{
				label = Properties.Resources.IDS_REDFLAGHISTORYFOR + ": ";
			}

			// Used in "oracle" reports
			var evtName = cRpt.GetFormula("CmEventType");

			// Each enabled flag adds an event-type test: employee 700, item 705, user tables 1 to
			// 4 are 701 to 704, and user tables 5 and 6 are 706 and 707. The test uses
			// {@CmEventType} when the report's CmEventType formula text is non-empty, and
			// EVENTS.EventType otherwise.
			if (EmployeeRedFlag != 0)
			{
				if (evtName.Length > 0) SelectionAppend("{@CmEventType} = 700", ref selection);
				else SelectionAppend("{EVENTS.EventType} = 700", ref selection);
				LabelAppend(Properties.Resources.IDS_EMPLOYEES, ref label);
			}
			if (ItemRedFlag != 0)
			{
				if (evtName.Length > 0) SelectionAppend("{@CmEventType} = 705", ref selection);
				else SelectionAppend("{EVENTS.EventType}=705", ref selection);
				LabelAppend(Properties.Resources.IDS_INVENTORYITEMS, ref label);
			}
			if (User1RedFlag != 0)
			{
				if (evtName.Length > 0) SelectionAppend("{@CmEventType} = 701", ref selection);
				else SelectionAppend("{EVENTS.EventType}=701", ref selection);
				LabelAppend(UserTableInfoList.GlobalList[0].MenuItemText, ref label);
			}
			if (User2RedFlag != 0)
			{
				if (evtName.Length > 0) SelectionAppend("{@CmEventType} = 702", ref selection);
				else SelectionAppend("{EVENTS.EventType}=702", ref selection);
				LabelAppend(UserTableInfoList.GlobalList[1].MenuItemText, ref label);
			}
			if (User3RedFlag != 0)
			{
				if (evtName.Length > 0) SelectionAppend("{@CmEventType} = 703", ref selection);
				else SelectionAppend("{EVENTS.EventType}=703", ref selection);
				LabelAppend(UserTableInfoList.GlobalList[2].MenuItemText, ref label);
			}
			if (User4RedFlag != 0)
			{
				if (evtName.Length > 0) SelectionAppend("{@CmEventType} = 704", ref selection);
				else SelectionAppend("{EVENTS.EventType}=704", ref selection);
				LabelAppend(UserTableInfoList.GlobalList[3].MenuItemText, ref label);
			}
			if (User5RedFlag != 0)
			{
				if (evtName.Length > 0) SelectionAppend("{@CmEventType} = 706", ref selection);
				else SelectionAppend("{EVENTS.EventType}=706", ref selection);
				LabelAppend(UserTableInfoList.GlobalList[4].MenuItemText, ref label);
			}
			if (User6RedFlag != 0)
			{
				if (evtName.Length > 0) SelectionAppend("{@CmEventType} = 707", ref selection);
				else SelectionAppend("{EVENTS.EventType}=707", ref selection);
				LabelAppend(UserTableInfoList.GlobalList[5].MenuItemText, ref label);
			}

			// The event-type filters reach the caller's selection only for RedHist.Rpt. The label
			// is appended to the caller's label for every report.
			if (string.Compare(baseRptName, "RedHist.Rpt", StringComparison.OrdinalIgnoreCase) == 0)
			{
				SelectionAppend(selection, ref theSelection);
			}

			LabelAppend(label, ref theLabel);
		}
		#endregion


		/// <summary>
		/// Splits sequence on dots and returns a new RangerSelectionData with its default values.
		/// sequence must not be null, or Split throws.
		/// </summary>
		private RangerSelectionData GetRangerSelectionData(int sectionID, string sequence)
		{
			var a = new RangerSelectionData();

			var dc = sequence.Split(new char[] { '.' });

			return a;
		}
    }
}
