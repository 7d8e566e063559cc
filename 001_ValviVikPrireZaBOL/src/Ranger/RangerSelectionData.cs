/*
 * Holds the settings for one selectable field: a display label, a data column with its value type,
 * optional lookup table and column details, and up to four data names each paired with an RSort
 * direction. Every constructor that takes arguments hands off to the thirteen-argument one, which
 * resolves the label through the resource manager and passes each data name through
 * RangerBO.UppercaseTablename. The parameterless constructor sets the fields directly instead.
 * Equality looks only at LabelName. GetFilter reads LuColumn and LuTable to build condition text,
 * optionally narrowed to one site.
 */
using System;
using ValviVik.Crystal.Interface;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.BOL.Properties;

namespace ValviVik.PrireZa.BOL.Ranger
{
	/// <summary>
	/// Summary description for RangerSelectionData.
	/// </summary>
	[Serializable]
	public class RangerSelectionData : IEquatable<RangerSelectionData>
	{

		#region Codegen.	DO NOT put any custom code in here

		
		private String _labelName; 
		private String _dataName; 
		private RType _type; 
		private String _luTable; 
		private String _luColumn; 
		private String _luColumns; 
		private RSort _dir; 
		/// <summary>
		/// Each of DataName2 to DataName4 goes with the Dir field of the same number; the shorter
		/// constructors fill the unused pairs with empty strings and RSort.None.
		/// </summary>
		private String _dataName2; 
		private RSort _dir2; 
		private String _dataName3; 
		private RSort _dir3; 
		private String _dataName4; 
		private RSort _dir4; 

		#region Accessors


		public String LabelName
		{
			get {return _labelName;}
			set 
			{
				_labelName = value;
			}
		}
		
		public String DataName
		{
			get {return _dataName;}
			set 
			{
				_dataName = value;
			}
		}
		
		public RType Type
		{
			get {return _type;}
			set 
			{
				_type = value;
			}
		}
		
		public  String LuTable
		{
			get{	return _luTable;}
			set
			{
				_luTable = value;
			}
		}
		/// <summary>
		/// The type is looked up through DataHelper again on every read and is not stored, so it
		/// always follows the current LuTable.
		/// </summary>
		public Type LuTableType
		{
			get{	return Csla.WORMapper.DataHelper.Global.GetEntityType(LuTable);}
		}

		public  String LuColumn
		{
			get{	return _luColumn;}
			set
			{
				_luColumn = value;
			}
		}

		public  String LuColumns
		{
			get{	return _luColumns;}
			set
			{
				_luColumns = value;
			}
		}


		public RSort Dir
		{
			get {return _dir;}
			set 
			{
				_dir = value;
			}
		}



		public String DataName2
		{
			get {return _dataName2;}
			set 
			{
				_dataName2 = value;
			}
		}
		
		public RSort Dir2
		{
			get {return _dir2;}
			set 
			{
				_dir2 = value;
			}
		}



		public String DataName3
		{
			get {return _dataName3;}
			set 
			{
				_dataName3 = value;
			}
		}
		
		public RSort Dir3
		{
			get {return _dir3;}
			set 
			{
				_dir3 = value;
			}
		}


		public String DataName4
		{
			get {return _dataName4;}
			set 
			{
				_dataName4 = value;
			}
		}
		
		public RSort Dir4
		{
			get {return _dir4;}
			set 
			{
				_dir4 = value;
			}
		}

		#endregion //Accessors

		/// <summary>
		/// A non-empty labelname is used as a resource key, so LabelName becomes the resource text
		/// for that key; ResourceManager.GetString gives null when the key is not found.
		/// </summary>
		public RangerSelectionData ( 
		 string labelname ,
		 string dataname ,
		 RType type ,
		 string luTable ,
		 string luColumn ,
		 string luColumns ,
		 RSort dir ,
		 string dataname2 ,
		 RSort dir2 ,
		 string dataname3 ,
		 RSort dir3 ,
		 string dataname4 ,
		 RSort dir4 
		)
		{
			if (!string.IsNullOrEmpty(labelname))
			{
				LabelName = Resources.ResourceManager.GetString(labelname);
			}
			else
			{
				LabelName = dataname;
			}
			DataName = RangerBO.UppercaseTablename(dataname);
			Type = type;
			LuTable = luTable;
			LuColumn = luColumn;
			LuColumns = luColumns;
			Dir = dir;
			DataName2 = RangerBO.UppercaseTablename(dataname2);
			Dir2 = dir2;
			DataName3 = RangerBO.UppercaseTablename(dataname3);
			Dir3 = dir3;
			DataName4 = RangerBO.UppercaseTablename(dataname4);
			Dir4 = dir4;
		}



		/// <summary>
		/// Because the unused text arguments are string.Empty rather than null, DataName through
		/// DataName4 are built from empty strings by UppercaseTablename.
		/// </summary>
		public RangerSelectionData( string labelname 
		) :this(  labelname , string.Empty , RType.String , string.Empty , string.Empty , string.Empty , RSort.None , string.Empty , RSort.None , string.Empty , RSort.None , string.Empty , RSort.None 
		)
		{}




		public RangerSelectionData( string labelname , 
			string dataname 
			, RType type 
		) :this(  labelname  , dataname   
			, type   , string.Empty , string.Empty , string.Empty , RSort.None , string.Empty , RSort.None , string.Empty , RSort.None , string.Empty , RSort.None 
		)
		{}






		public RangerSelectionData( string labelname , 
			string dataname 
			, RType type 
			, string luTable 
			, string luColumn 
			, string luColumns 
		) :this(  labelname  , dataname   
			, type 
			, luTable 
			, luColumn 
			, luColumns    , RSort.None , string.Empty , RSort.None , string.Empty , RSort.None , string.Empty , RSort.None 
		)
		{}



		public RangerSelectionData( string labelname , 
			string dataname 
			, RType type 
			, string luTable 
			, string luColumn 
			, string luColumns 
			, RSort dir 
		) :this(  labelname  , dataname   
			, type 
			, luTable 
			, luColumn 
			, luColumns   
			, dir   , string.Empty , RSort.None , string.Empty , RSort.None , string.Empty , RSort.None 
		)
		{}






		public RangerSelectionData( string labelname , 
			string dataname 
			, RType type 
			, string luTable 
			, string luColumn 
			, string luColumns 
			, RSort dir 
			, string dataname2 
			, RSort dir2 
		) :this(  labelname  , dataname   
			, type 
			, luTable 
			, luColumn 
			, luColumns   
			, dir   
			, dataname2  
			, dir2   , string.Empty , RSort.None , string.Empty , RSort.None 
		)
		{}




		public RangerSelectionData( string labelname , 
			string dataname 
			, RType type 
			, string luTable 
			, string luColumn 
			, string luColumns 
			, RSort dir 
			, string dataname2 
			, RSort dir2 
			, string dataname3 
			, RSort dir3 
		) :this(  labelname  , dataname   
			, type 
			, luTable 
			, luColumn 
			, luColumns   
			, dir   
			, dataname2  
			, dir2   
			, dataname3  
			, dir3   , string.Empty , RSort.None 
		)
		{}



		/// <summary>
		/// Unlike the chained constructors, this one leaves the text fields null, does no resource
		/// lookup or uppercasing, and starts Dir at RSort.Ascending rather than RSort.None.
		/// </summary>
		public RangerSelectionData() 
		{
			LabelName = null;
			DataName = null;
			Type = RType.String;
			LuTable = null;
			LuColumn = null;
			LuColumns = null;
			Dir = RSort.Ascending;
			DataName2 = null;
			Dir2 = RSort.None;
			DataName3 = null;
			Dir3 = RSort.None;
			DataName4 = null;
			Dir4 = RSort.None;

		}



		/// <summary>
		/// Two instances with the same LabelName are equal even if every other field differs; rsd
		/// must not be null, since its LabelName is read directly.
		/// </summary>
		public virtual bool Equals(RangerSelectionData rsd)
		{
			return LabelName == rsd.LabelName;
		}

		#endregion //Codegen

		#region method based overrides

		public string GetFilter()
		{
			return GetFilter(String.Empty);
		}

		/// <summary>
		/// LuColumn must be non-null because its Length is read. For example, LuColumn "CribMember"
		/// gives "Crib IS NOT NULL", and with site "O'Hare" and LuTable "Crib" the result is "Crib
		/// IS NOT NULL AND SiteID = 'O''Hare'".
		/// </summary>
		public string GetFilter(String purchasingSiteID)
		{
			String filter = LuColumn + " IS NOT NULL";
			const String pattern = "Member";
			// A column that is no longer than "Member" is used whole. A match at index 0, as in
			// "MemberName", also fails the idx > 0 test, so the whole column is kept.
			if (LuColumn.Length > pattern.Length)
			{
				// LastIndexOf cuts only at the final occurrence, and it matches in any letter case
				// under the current culture.
				int idx = LuColumn.LastIndexOf(pattern, System.StringComparison.CurrentCultureIgnoreCase);
				if (idx > 0)
				{
					filter = LuColumn.Substring(0, idx) + " IS NOT NULL";
				}
			}
            // An empty site ID, or "DEFAULT" in any case, leaves the filter without a site clause.
            if (!String.IsNullOrEmpty(purchasingSiteID) && String.Compare(purchasingSiteID, "DEFAULT", System.StringComparison.OrdinalIgnoreCase) != 0)
            {
                // Doubling each single quote keeps the site ID inside its quoted literal.
                String siteID = purchasingSiteID.Replace("'", "''");
                if (String.Compare(LuTable, "Crib", System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    filter = string.Format("{0} AND SiteID = '{1}'", filter, siteID);
                }
                else if (String.Compare(LuTable, "Station", System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Station rows are limited by their crib, through a subquery that selects the
                    // cribs whose SiteID matches.
                    filter = string.Format("{0} AND Station.Crib IN (Select Crib from Crib where Crib.SiteID = '{1}')",
                        filter, siteID);
                }
                else if (String.Compare(LuTable, "Employee", System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    filter = string.Format("{0} AND EmployeeSiteID = '{1}'", filter,
                        siteID);
                }
                else if (String.Compare(LuTable, "Trans", System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    filter = string.Format("{0} AND Trans.Crib IN (Select Crib from Crib where Crib.SiteID = '{1}')",
                        filter,
                        siteID);
                }
                else if (String.Compare(LuTable, "SiteProfile", System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    filter = string.Format("{0} AND SiteID = '{1}'", filter, siteID);
                }
                else if (LuTable != null && LuTable.StartsWith("User", System.StringComparison.OrdinalIgnoreCase))
                {
                    filter = string.Format("{0} AND USERSITEID = '{1}'", filter, siteID);
                }
            }
			// If LuTable matches none of the branches, the filter holds only the IS NOT NULL
			// condition.
			return filter;
		}

		#endregion // method based overrides

	}
}
