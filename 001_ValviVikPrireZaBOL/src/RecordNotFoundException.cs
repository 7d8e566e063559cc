/*
 * Reports that a lookup found no record. The message is built from a resource format that takes
 * the record type's name in upper case and the key that was requested.
 */
using System;
using ValviVik.PrireZa.BOL;

namespace ValviVik.PrireZa.BOL
{
    /// <summary>
    /// Represents an error indicating that a record was not found for the key queried
    /// </summary>
    [Serializable]
    public class RecordNotFoundException
        : InvalidOperationException
    {
        /// <summary>
        /// Int keys and string keys use different resource formats. For example, a Crib type with
        /// key 7 passes CRIB and 7, with no inner exception.
        /// </summary>
        public RecordNotFoundException(Type source, int nKey) : this(
            String.Format(Properties.Resources.IDS_RECORDFROMTABLESWITHKEYNNOTFOUND, source.Name.ToUpperInvariant(), nKey),
            (Exception)null)
        {
        }

        public RecordNotFoundException(Type source, string key) : this(
            String.Format(Properties.Resources.IDS_RECORDFROMTABLESWITHKEYSNOTFOUND, source.Name.ToUpperInvariant(), key),
            (Exception)null)
        {
        }

        public RecordNotFoundException(string message, Exception innerException) : base (message, innerException)
        {
        }
    }

}
