/*
 * Adds or removes crib group access through one stored procedure and leaves a status message in
 * _result. Against a SQL database it removes duplicate employee, crib and group ids, passes each
 * list as a one-column table, and also passes an employee-by-crib pair table. The procedure's
 * output count becomes the success message. An exception's message becomes the result instead, and
 * any other database gets a fixed "not supported" message.
 */
namespace ValviVik.PrireZa.BOL.Util {
    using Csla.WORMapper;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using ValviVik.PrireZa.Util.Interface.SimpleTypes;
    using WelsaZa;

    [Serializable]
    public class CribGroupAddRemove : CommandWithArg<string, CribGroupAddRemove, CribGroupAddRemoveWrapper> {
        #region Data Access
        /// <summary> 
        /// Calls the add or remove crib group stored procedure to update the group access records
        /// </summary>
        protected override void DataPortal_Execute() {            
            var ctx = TransactionContext.GetTransactionContext("Base");
            if (ctx.IsSQLDatabase()) {
                string procedure = string.Empty;
                // Adding picks the add procedure and otherwise the remove procedure, with the same
                // parameters either way.
                if(this._arg.Adding)
                {
                    procedure = "sp_AddToCribGroup";
                }
                else
                {
                    procedure = "sp_RemoveFromCribGroup";
                }
                
                // call sproc
                var sp = new SelectProcedure(null, procedure);
                
                // These deduplicated sequences are enumerated again to build the tables, the pairs
                // and the counts in the final message.
                var empList = _arg.EmployeeList.Distinct();
                var cribList = _arg.CribList.Distinct();
                var groupList = _arg.GroupList.Distinct();
                
                var empTable = CreateTable(empList, "StringValue");
                var cribTable = CreateTable(cribList, "IntValue");
                var groupTable = CreateTable(groupList, "IntValue");

                // Pairs every employee with every crib: employees A,B and cribs 1,2 give rows A|1,
                // A|2, B|1, B|2. If either list is empty, the table has no rows.
                var table = new DataTable();
                table.Columns.Add("EmployeeId");
                table.Columns.Add("CribId");

                foreach (var empId in empList)
                {
                    foreach (var cribId in cribList)
                    {
                        table.Rows.Add(empId, cribId);
                    }
                }

                sp.AddParameter("EmployeeList", empTable, ParameterDirection.Input);
                sp.AddParameter("GroupList", groupTable, ParameterDirection.Input);
                sp.AddParameter("CribList", cribTable, ParameterDirection.Input);
                sp.AddParameter("MergeList", table, ParameterDirection.Input);
                sp.AddParameter("AffectingEmployees", this._arg.AffectingEmployees, ParameterDirection.Input);
                // This is the sixth parameter added, so its value is read back at index 5.
                sp.AddParameter("EmployeeCribEffects", 0, ParameterDirection.Output);

                try
                {
                    ctx.ExecuteProcedure(sp);
                }
                catch (Exception e)
                {
                    // The result is the exception's message, and no count is reported.
                    _result = e.Message;
                    return;
                }

                // The output parameter returns the count of access rows modified
                if (sp.ParameterCount >= 6 && sp.ParameterValue(5) != null)
                {
                    // If the output value is null, _result is left as it was.
                    _result = string.Format("Changed {0} access rows. Including: {1:N0} employees, {2:N0} cribs, and {3:N0} groups.",
                        Convert.ToInt32(sp.ParameterValue(5)).ToString("N0").Trim(), empList.Count(), cribList.Count(), groupList.Count());
                }
            }
            else
            {
                _result = "Database not supported for CribGroups";
                return; //Unsupported database
            }
        }

        /// <summary>
        /// Builds a one-column table typed by T with one row per value. Duplicates are not removed
        /// here.
        /// </summary>
        internal static DataTable CreateTable<T>(IEnumerable<T> values, string columnName)
        {
            var table = new DataTable();
            table.Columns.Add(columnName, typeof(T));
            foreach (var val in values)
            {
                table.Rows.Add(val);
            }
            return table;
        }

        #endregion
    }
}
