/*
 * Serializable CSLA business list of KitEssence items, made only through Create because its
 * constructor is private.
 */
using System;
using Csla;

namespace ValviVik.PrireZa.BOL.Managers.KitManager
{
    [Serializable()]
    public class KitEssenceList : BusinessListBase<KitEssenceList, KitEssence>
    {
        private KitEssenceList() { /* require use of factory method */ }
        public static KitEssenceList Create()
        {
            return new KitEssenceList();
        }
    }
}
