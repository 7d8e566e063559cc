/*
 * Read-only name/value list mapping short keys to string values for PendingRecStatus; everything
 * except the database key is inherited from WORMapperNameValueListBase.
 */
using System;
using Csla;
using Csla.Data;
using PrireZa.ImportManager.Data.Util;
using Csla.WORMapper;

namespace PrireZa.ImportManager.Data.NameValueLists
{
    /// <summary>
    /// PendingRecStatusList name/value list which contains a read-only contents.
    /// </summary>
    [Serializable]
    public class PendingRecStatusList : WORMapperNameValueListBase<short, string, PendingRecStatus, PendingRecStatusList>
    {
        /// <summary>
        /// Gives the constant "Pending", which the other three lists also return.
        /// </summary>
        protected override string DatabaseKey
        {
            get
            {
                return "Pending";
            }
        }

        /// <summary>
        /// Empty constructor with no arguments.
        /// </summary>
        public PendingRecStatusList()
        {
        }
    }
}
