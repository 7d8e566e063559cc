/*
 * Keeps one shared, lazily read list of transaction reasons behind a lock. GetList reads it with
 * TransReason.GetReadOnlyList on the first call and returns the same list afterwards; Invalidate
 * drops it so the next GetList reads again.
 */
using System;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    public partial class TransReason
    {
        /// <summary>
        /// The reason codes, read once and kept until Invalidate.
        /// </summary>
        public class Cache
        {
            private readonly object _lock = new object();
            private WORMapperReadOnlyListBase<TransReason> _list;

            public WORMapperReadOnlyListBase<TransReason> GetList()
            {
                lock (_lock)
                {
                    // The read happens inside the lock, so concurrent first calls read only once;
                    // a read that throws leaves _list null and the next call retries.
                    if (_list == null)
                    {
                        _list = TransReason.GetReadOnlyList(null, "TRANSREASONCODE");
                    }
                    return _list;
                }
            }

            public void Invalidate()
            {
                lock (_lock)
                {
                    _list = null;
                }
            }
        }

        private static readonly Cache _reasonCodeCache = new Cache();

        public static Cache ReasonCodeCache
        {
            get { return _reasonCodeCache; }
        }
    }
}
