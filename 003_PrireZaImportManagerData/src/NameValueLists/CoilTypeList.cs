/*
 * Read-only name/value list pairing byte keys with string values for CoilType, built on
 * WORMapperNameValueListBase; this class only overrides the database key.
 */
using System;
using Csla;
using Csla.Data;
using PrireZa.ImportManager.Data.Util;
using Csla.WORMapper;

namespace PrireZa.ImportManager.Data.NameValueLists
{
    /// <summary>
    /// CoilTypeList name/value list which contains a read-only contents.
    /// </summary>
    [Serializable]
    public class CoilTypeList : WORMapperNameValueListBase<byte, string, CoilType, CoilTypeList>
    {
        /// <summary>
        /// Always returns the constant "Pending", the same key the other lists here return.
        /// </summary>
        protected override string DatabaseKey
        {
            get
            {
                return "Pending";
            }
        }

        /// <summary>
        /// Takes no arguments and does no setup.
        /// </summary>
        public CoilTypeList()
        {
        }
    }
}
