/*
 * Fetches the rows of an entity type and returns them as one XML string. The GetXmlReadOnlyList
 * overloads put a table name, filter, sort, optional paging, field names and parameters into a
 * Criteria and call DataPortal.Fetch. DataPortal_Fetch then works out the columns, loads the rows
 * from ObjectListFactory and stores the XML built by ExtractXml in the read-only XmlString
 * property. FetchEmployeeListbyCrib skips the data portal: it gets its rows from DownloadManager
 * and runs the same column and XML steps directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using WelsaZa;

using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.BOL.ATR;

namespace ValviVik.PrireZa.BOL.Mobile {
	/// <summary>
	/// This class will provide XMLDataRowSet 
	/// </summary>
	[Serializable()]
	public partial class XmlDataRowSet : ReadOnlyBase<XmlDataRowSet> {

		#region Business Methods and Properties

        /// <summary>
        /// These backing fields are static, so a value set through UseTableName or IncludeNulls is
        /// shared by every caller in the process, not held per instance.
        /// </summary>
        private static bool _UseTableName = true;
        private static bool _IncludeNulls = false;

        /// <summary>
        /// Managed CSLA property; in this code it is written only by LoadProperty in
        /// ExtractXMLReadOnlyDataRows, so the public XmlString getter is its only outside view.
        /// </summary>
        private static PropertyInfo<string> XmlStringProperty = RegisterProperty<string>(new PropertyInfo<string>("XmlString"));

        public static bool UseTableName {
            get { return _UseTableName; }
            set { _UseTableName = value; }
        }

        public static bool IncludeNulls {
            get { return _IncludeNulls; }
            set { _IncludeNulls = value; }
        }

		public string XmlString {
			get {
				return GetProperty<string>(XmlStringProperty);
			}
		}

		#endregion

		#region Factory Methods

		/// <summary>
		/// Protected so that instances come from DataPortal.Fetch; callers use the static retrieval
		/// methods instead.
		/// </summary>
		protected XmlDataRowSet() { }

		#endregion // Factory Methods

		#region Overloaded List Retrieval

		/// <summary>
		/// A null or empty fieldnames array selects every column of the type, as decided in
		/// ExtractColumnInfo.
		/// </summary>
		public static string GetXmlReadOnlyList(string aType, string strFilter, string strSort, string[] fieldnames) {
            Criteria criteria = new Criteria(aType, strFilter, strSort) { FieldNames = fieldnames };
            XmlDataRowSet rs = DataPortal.Fetch<XmlDataRowSet>(criteria);
			return rs.XmlString;
		}

        public static string GetXmlReadOnlyList(
            string aType, string strFilter, string strSort, string[] fieldnames, params object[] parameters
        ) {
            Criteria criteria = new Criteria(aType, strFilter, strSort) { FieldNames = fieldnames, Parameters = parameters };
            XmlDataRowSet rs = DataPortal.Fetch<XmlDataRowSet>(criteria);
			return rs.XmlString;
		}

        /// <summary>
        /// When the caller passes only string arguments, C# overload resolution picks this string[]
        /// overload over the object[] one because it is more specific.
        /// </summary>
        public static string GetXmlReadOnlyList(
            string aType, string strFilter, string strSort, string[] fieldnames, params string[] parameters
        ) {
            Criteria criteria = new Criteria(aType, strFilter, strSort) { FieldNames = fieldnames, Parameters = parameters };
            XmlDataRowSet rs = DataPortal.Fetch<XmlDataRowSet>(criteria);
			return rs.XmlString;
		}

        /// <summary>
        /// pageSize and pageIndex travel in the Criteria to ObjectListFactory.GetReadOnlyList, so
        /// only the requested page is turned into XML.
        /// </summary>
        public static string GetXmlReadOnlyList(
            string aType, string strFilter, string strSort, int pageSize, int pageIndex, string[] fieldnames, params string[] parameters
        ) {
            Criteria criteria = new Criteria(aType, strFilter, strSort, pageSize, pageIndex) { FieldNames = fieldnames, Parameters = parameters };
            XmlDataRowSet rs = DataPortal.Fetch<XmlDataRowSet>(criteria);
			return rs.XmlString;
		}
        /// <summary>
        /// Gets the XML for the list of employees by cribs.
        /// </summary>
        /// <param name="cribs">Cribs whose employees are desired</param>
        /// <param name="IsSiteFiltering">Whether site filtering is applied</param>
        /// <returns>The employee rows as XML</returns>
        /// <exception cref="DataAccess.DataAccessException" />
        public static string FetchEmployeeListbyCrib(string[] cribs,bool IsSiteFiltering) {

            string resultSet;
			
            try {
                IList lstEmployee = ValviVik.PrireZa.BOL.ATR.DownloadManager.EmployeeListbyCrib(cribs, IsSiteFiltering);
				// This Criteria is used only to name the EMPLOYEE type and the ID sort for column
				// lookup and XML building. The rows come from DownloadManager, so the empty filter
				// never reaches a query, and FieldNames left unset means all columns.
				Criteria criteria = new Criteria("EMPLOYEE", string.Empty, "ID"); 
				resultSet = ExtractXml(criteria, ExtractColumnInfo(criteria), lstEmployee); 
            }
            catch (Exception e)
            {

                throw e;
            }

            // The value is returned only when both the list fetch and the XML build finish; any
            // exception from either step goes back to the caller.
            return resultSet;
        }

		#endregion // Overloaded List Retrieval

		#region DataPortal Hooks

		/// <summary>
		/// Load the XML data rows from the database.
		/// </summary>     
		protected override void DataPortal_Fetch(object criteria) {
			// The `as` cast gives null for a null argument or any other type, and both cases end
			// in the ArgumentException.
			Criteria c = criteria as Criteria;
			if (c != null) {
				ExtractXMLReadOnlyDataRows(c);
			}
			else {
				throw new ArgumentException();
			}
		}

        /// <summary>
        /// Extracts the XMLDataRows from the specified Reader and sets the results into the XmlString property.
        /// </summary>             
        /// <exception cref="DataAccess.DataAccessException" />
        private void ExtractXMLReadOnlyDataRows(Criteria c) {
            // Columns are resolved before the rows are loaded, so an unknown field name throws
            // before the list query runs.
            IEnumerable<DataColumnInfo> columns = ExtractColumnInfo(c);

            IList lst = ObjectListFactory.GetReadOnlyList(
                c.DataObjectType, c.WhereClause, c.SortClause, c.PageSize, c.PageIndex, c.Parameters
            );

            // Build the results...
            string xml = ExtractXml(c, columns, lst);
            
            // Push the final column results into the returned data.
            LoadProperty(XmlStringProperty, xml);
        }

        private static IEnumerable<DataColumnInfo> ExtractColumnInfo(Criteria c) {
            // The full column collection is looked up every time, but it is used only when no
            // field names were given.
            ColumnInfo cols = DatabaseHelper.GetColumnInfoCollection(c.DataObjectType);

            // determine columns to include
            IEnumerable<DataColumnInfo> columns;
            // Example: FieldNames {"ID","NAME"} gives two columns in that order, while
            // {"ID","BOGUS"} finds ID and then throws "Invalid column name 'BOGUS'".
            if (c.FieldNames == null || c.FieldNames.Length == 0) {
                columns = cols.Columns;
            }
            else {
                // The caller's order is kept, and a name listed twice is added twice, because
                // nothing removes duplicates.
                List<DataColumnInfo> list = new List<DataColumnInfo>(c.FieldNames.Length);
                foreach (string s in c.FieldNames) {
                    DataColumnInfo co = DatabaseHelper.GetColumnInfo(c.DataObjectType, s);
                    if (co != null) {
                        list.Add(co);
                    }
                    else {
                        throw new ArgumentException(string.Format("Invalid column name '{0}'", s));
                    }
                }

                columns = list;
            }

            return columns;
        }

		#endregion // DataPortal Hooks

        #region Search Criteria

        [Serializable()]
        public class Criteria : ObjectQueryCriteria {

            public Criteria(string tableName, string whereClause, string sortClause)
                : base(whereClause, sortClause) {
                    InitEntityType(tableName);
            }

            public Criteria(string tableName, string whereClause, string sortClause, int pageSize, int pageIndex)
                : base(whereClause, sortClause, pageSize, pageIndex) {
                    InitEntityType(tableName);
            }

            public Criteria(string tableName, string whereClause, string sortClause, int pageSize, int pageIndex, bool skipCounts)
                : base(whereClause, sortClause, pageSize, pageIndex, skipCounts) {
                    InitEntityType(tableName);
            }

            private void InitEntityType(string tableName) {
                // The table name is mapped to an entity Type. DataObjectType returns that Type to
                // both the column lookup and the list factory.
                this.EntityType = ValviVik.PrireZa.Util.DataHelper.Global.GetEntityType(tableName);
            }

            public override Type DataObjectType {
                get { return this.EntityType; }
            }

            /// <summary>
            /// The setter is protected; in this code only InitEntityType assigns it, from each
            /// constructor.
            /// </summary>
            public Type EntityType { get; protected set; }

            public string[] FieldNames { get; set; }

        }

        #endregion // Search Criteria

	}
}
