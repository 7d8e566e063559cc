using System.Collections;
using Csla.WORMapper;

namespace ValviVik.PrireZa.BOL.Util
{
    public static partial class CslaListHelper
    {
        /// <summary>
        /// Removes the child business object from the list that holds it (its parent, when that is
        /// a list): the same reference when byReference, else the first equal element. False when
        /// the object has no list or is not in it.
        /// </summary>
        public static bool RemoveFromList(object bb, bool byReference)
        {
            IChild child = bb as IChild;
            IList list = child == null ? null : child.GetParent() as IList;
            if (list == null)
                return false;
            if (byReference)
                return RemoveFromListByReference(list, bb);
            int index = list.IndexOf(bb);
            if (index < 0)
                return false;
            list.RemoveAt(index);
            return true;
        }
    }
}
