using System;


namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// The audited changes (TABLEAUDITHISTORY rows) of one record, keyed by the record's key value.
    /// </summary>
    public class AuditHistory
    {
        private readonly object _record;

        public AuditHistory(object record)
        {
            _record = record;
        }

        public object Record
        {
            get { return _record; }
        }
    }
}
