/*
 * Gives each item limit group two related child lists, its items and its per-craft-code limits,
 * each registered once as a static property and read through GetRelatedChildList.
 */
using System;
using System.ComponentModel;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    public partial class ItemLimitGrp
    {
        /// <summary>
        /// The registered name "ItemLimitGrpExtList" is the same as the name of the public property
        /// that reads this key.
        /// </summary>
        private static PropertyInfo<WORMapperBusinessListBase<ItemLimitGrpExt>> ItemLimitGrpExtListProperty =
            RegisterProperty<WORMapperBusinessListBase<ItemLimitGrpExt>>(new PropertyInfo<WORMapperBusinessListBase<ItemLimitGrpExt>>("ItemLimitGrpExtList"));

        private static PropertyInfo<WORMapperBusinessListBase<ItemLimitGrpLimit>> ItemLimitGrpLimitListProperty =
            RegisterProperty<WORMapperBusinessListBase<ItemLimitGrpLimit>>(new PropertyInfo<WORMapperBusinessListBase<ItemLimitGrpLimit>>("ItemLimitGrpLimitList"));

        /// <summary>
        /// The items of the group.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public WORMapperBusinessListBase<ItemLimitGrpExt> ItemLimitGrpExtList
        {
            // There is no setter, so callers can only get the list that GetRelatedChildList
            // returns for this key.
            get { return GetRelatedChildList<ItemLimitGrpExt>(ItemLimitGrpExtListProperty); }
        }

        /// <summary>
        /// The group's limits per craft code.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public WORMapperBusinessListBase<ItemLimitGrpLimit> ItemLimitGrpLimitList
        {
            // This uses the same pattern as ItemLimitGrpExtList, keyed by
            // ItemLimitGrpLimitListProperty instead.
            get { return GetRelatedChildList<ItemLimitGrpLimit>(ItemLimitGrpLimitListProperty); }
        }
    }
}
