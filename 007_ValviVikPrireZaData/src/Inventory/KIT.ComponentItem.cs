using System;
using System.Collections.Generic;
using System.ComponentModel;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The rest of KIT: the kit item, the component item's values and the component's bins.
    /// </summary>
    public partial class KIT
    {
        [NonSerialized]
        [NotUndoable]
        private INVENTRY _componentItem;

        private INVENTRY ComponentItem
        {
            get
            {
                if (string.IsNullOrEmpty(_itemNumber))
                {
                    return null;
                }
                if (_componentItem == null || !string.Equals(_componentItem.ItemNumber, _itemNumber))
                {
                    _componentItem = INVENTRY.Get(_itemNumber);
                }
                return _componentItem;
            }
        }

        /// <summary>
        /// The item (ItemNumber) of this kit line: the kit manager and the BOM read its type and
        /// serialization as the component's.
        /// </summary>
        [Browsable(false)]
        public INVENTRY KitItemObject
        {
            get { return ComponentItem; }
        }

        [Browsable(false)]
        public string Description1
        {
            get { return ComponentItem == null ? null : ComponentItem.Description1; }
        }

        [Browsable(false)]
        public string Description2
        {
            get { return ComponentItem == null ? null : ComponentItem.Description2; }
        }

        [Browsable(false)]
        public string MfrNumber
        {
            get { return ComponentItem == null ? null : ComponentItem.MfrNumber; }
        }

        [Browsable(false)]
        public Int32? CertifiedSystem
        {
            get { return ComponentItem == null ? null : ComponentItem.CertifiedSystem; }
        }

        [Browsable(false)]
        public Int16? ItemType
        {
            get { return ComponentItem == null ? null : ComponentItem.ItemType; }
        }

        /// <summary>
        /// The row's own Serialized flag when set, otherwise the component item's.
        /// </summary>
        [Browsable(false)]
        public bool IsSerialized
        {
            get { return _serialized.HasValue ? _serialized.Value == 1 : (ComponentItem != null && ComponentItem.IsSerialized); }
        }

        public bool IsItemType(ItemTypes itemType)
        {
            return ComponentItem != null && ComponentItem.IsItemType(itemType);
        }

        /// <summary>
        /// The bins of the component item, by crib bin.
        /// </summary>
        [Browsable(false)]
        public IList<STATION> KitBinCollection
        {
            get { return STATION.GetList("ITEM={0}", "CRIBBIN", _itemNumber); }
        }
    }
}
