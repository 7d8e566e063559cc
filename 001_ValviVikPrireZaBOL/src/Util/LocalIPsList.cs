/*
 * Lists the local host's IP addresses as name/value pairs, with an ANY_IP_ADDRESS entry first. One
 * fetched copy is kept in a static field that GetList fills on first use and InvalidateCache
 * clears.
 */
using System;
using Csla;
using System.Net;
using ValviVik.PrireZa.BOL.Properties;

namespace ValviVik.PrireZa.BOL.Util
{
    [Serializable()]
    public class LocalIPsList : NameValueListBase<String, String>
    {
        private static LocalIPsList _list;

        #region Constructor

        private LocalIPsList()
        { }

        #endregion

        #region Factory Methods 

        public static String DefaultTransportClient()
        {
            LocalIPsList list = LocalIPsList.GetList();
            if (list.Count > 0)
            {
                // The fetch always adds ANY_IP_ADDRESS first, so this returns that key rather than
                // a real address.
                return list.Items[0].Key;
            }
            else
            {
                throw new NullReferenceException("No local IP addresses are available");
            }
        }

        public static LocalIPsList GetList()
        {
            if (_list == null)
                _list = Csla.DataPortal.Fetch<LocalIPsList>(new LocalIPsList.Criteria(typeof(LocalIPsList)));

            return _list;
        }

        /// <summary>
        /// The next GetList call then fetches again and re-reads the host's addresses.
        /// </summary>
        public static void InvalidateCache()
        {
            _list = null;
        }


        [RunLocal]
        protected override void DataPortal_Fetch(object criteria)
        {
            this.RaiseListChangedEvents = false;
            this.IsReadOnly = false;

            this.Add(new NameValuePair("ANY_IP_ADDRESS", "ANY_IP_ADDRESS"));

            // An empty host name makes Dns return the local machine's addresses; key and value are
            // both the address text.
            foreach (IPAddress ipAddress in Dns.GetHostAddresses(String.Empty))
            {
                this.Add(new NameValuePair(ipAddress.ToString(), ipAddress.ToString()));
            }

            this.IsReadOnly = true;
            this.RaiseListChangedEvents = true;
        }

        #endregion
    }
}
