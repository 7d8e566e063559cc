using System;
using System.Collections.Generic;
using System.Linq;

namespace ValviVik.PrireZa.Util
{
    /// <summary>
    /// Which of the two lists a merge step moves past.
    /// </summary>
    [Flags]
    public enum AdvanceFlag
    {
        None = 0,
        Left = 1,
        Right = 2,
        Both = Left | Right,
        AdvanceLeft = Left,
        AdvanceRight = Right,
        AdvanceBoth = Both
    }

    /// <summary>
    /// The advance flags under their list-walk names.
    /// </summary>
    public static class CollectionAdvanceFlag
    {
        public const AdvanceFlag AdvanceLeftOnly = AdvanceFlag.Left;
        public const AdvanceFlag AdvanceRightOnly = AdvanceFlag.Right;
        public const AdvanceFlag AdvanceBothLists = AdvanceFlag.Both;
    }

    /// <summary>
    /// Walks two lists that are sorted the same way side by side in one pass, pairing items that
    /// compare equal. Each step hands the current item(s) to UnmatchedLeftItem, UnmatchedRightItem
    /// or MatchedItem, and the flag it returns says which list moves on.
    /// </summary>
    public abstract class ListMergeEngine<L, R>
    {
        protected abstract int Compare(L leftItem, R rightItem);

        protected abstract IEnumerable<L> GetLeftList();

        protected abstract IEnumerable<R> GetRightList();

        protected virtual AdvanceFlag UnmatchedLeftItem(L leftItem)
        {
            return AdvanceFlag.Left;
        }

        protected virtual AdvanceFlag UnmatchedRightItem(R rightItem)
        {
            return AdvanceFlag.Right;
        }

        protected virtual AdvanceFlag MatchedItem(L leftItem, R rightItem)
        {
            return AdvanceFlag.Both;
        }

        public virtual void DoMerge()
        {
            // The lists are copied first, so a handler may change the underlying collections.
            List<L> left = (GetLeftList() ?? Enumerable.Empty<L>()).ToList();
            List<R> right = (GetRightList() ?? Enumerable.Empty<R>()).ToList();
            int l = 0, r = 0;

            while (l < left.Count && r < right.Count)
            {
                int cmp = Compare(left[l], right[r]);
                AdvanceFlag flag;
                if (cmp < 0)
                    flag = UnmatchedLeftItem(left[l]);
                else if (cmp > 0)
                    flag = UnmatchedRightItem(right[r]);
                else
                    flag = MatchedItem(left[l], right[r]);

                if (flag == AdvanceFlag.None)
                    return;
                if ((flag & AdvanceFlag.Left) != 0)
                    l++;
                if ((flag & AdvanceFlag.Right) != 0)
                    r++;
            }

            // What is left over on either side has nothing to pair with.
            for (; l < left.Count; l++)
            {
                if (UnmatchedLeftItem(left[l]) == AdvanceFlag.None)
                    return;
            }
            for (; r < right.Count; r++)
            {
                if (UnmatchedRightItem(right[r]) == AdvanceFlag.None)
                    return;
            }
        }
    }
}
