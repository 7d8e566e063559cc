using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Csla.WORMapper
{
    /// <summary>
    /// A view over a source list holding the items that pass a filter. The filter is called with
    /// each source item and the filter value given to ApplyFilter; ApplyFilter rebuilds the view
    /// from the source's current items.
    /// </summary>
    public class WORMapperFilteredBindingList<T> : BindingList<T>
    {
        private readonly IList<T> _source;
        private readonly Func<object, object, bool> _filter;

        public WORMapperFilteredBindingList(IList<T> source, Func<object, object, bool> filter)
        {
            _source = source;
            _filter = filter;
        }

        public IList<T> SourceList
        {
            get { return _source; }
        }

        public string FilterProperty { get; private set; }

        public object FilterValue { get; private set; }

        public void ApplyFilter(string propertyName, object filterValue)
        {
            FilterProperty = propertyName;
            FilterValue = filterValue;

            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            try
            {
                ClearItems();
                if (_source != null)
                {
                    foreach (T item in _source)
                    {
                        if (_filter == null || _filter(item, filterValue))
                            Add(item);
                    }
                }
            }
            finally
            {
                RaiseListChangedEvents = raise;
            }
            ResetBindings();
        }
    }
}
