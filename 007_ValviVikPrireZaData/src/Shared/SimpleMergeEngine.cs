/*
 * Merges two sorted sequences using a list, a comparison delegate and a match callback supplied as
 * properties, instead of overriding ListMergeEngine. The static DoMerge builds an engine through
 * CreateMergeEngine and runs the base one-pass walk. Unmatched items on either side get the base
 * handlers, which just step past them. The properties are read while the merge runs, so they must
 * be set before DoMerge.
 */
using System;
using System.Collections.Generic;

namespace ValviVik.PrireZa.Util
{
    /// <summary>
    /// A merge engine whose lists, comparison and match action are given as values rather than
    /// overrides. A matched pair runs MatchAction and advances by MatchAdvanceFlag.
    /// </summary>
    public class SimpleMergeEngine<L, R> : ListMergeEngine<L, R>
    {
        public SimpleMergeEngine()
        {
            // With Both, each matched pair is consumed from both lists. With Left, the right item
            // stays for the next comparison, which lets several left items match one right item.
            // With None, the merge stops at the first match.
            MatchAdvanceFlag = AdvanceFlag.Both;
        }

        public IEnumerable<L> LeftList { get; set; }

        public IEnumerable<R> RightList { get; set; }

        public Func<L, R, int> Comparer { get; set; }

        public Action<L, R> MatchAction { get; set; }

        public AdvanceFlag MatchAdvanceFlag { get; set; }

        protected override int Compare(L leftItem, R rightItem)
        {
            // Comparer is called only while both lists still have items, so it must be set before
            // any merge in which both lists are non-empty. A negative result means the left item
            // sorts first.
            return Comparer(leftItem, rightItem);
        }

        protected override IEnumerable<L> GetLeftList()
        {
            return LeftList;
        }

        protected override IEnumerable<R> GetRightList()
        {
            return RightList;
        }

        protected override AdvanceFlag MatchedItem(L leftItem, R rightItem)
        {
            // A null MatchAction still advances by MatchAdvanceFlag.
            MatchAction?.Invoke(leftItem, rightItem);
            return MatchAdvanceFlag;
        }

        /// <summary>
        /// E lets a subclass that overrides the unmatched handlers be built and filled the same
        /// way. MatchAdvanceFlag keeps the value set by E's constructor.
        /// </summary>
        public static E CreateMergeEngine<E>(IEnumerable<L> leftList, IEnumerable<R> rightList,
            Func<L, R, int> comparer, Action<L, R> matchAction)
            where E : SimpleMergeEngine<L, R>, new()
        {
            E engine = new E();
            engine.LeftList = leftList;
            engine.RightList = rightList;
            engine.Comparer = comparer;
            engine.MatchAction = matchAction;
            return engine;
        }

        public static void DoMerge(IEnumerable<L> leftList, IEnumerable<R> rightList,
            Func<L, R, int> comparer, Action<L, R> matchAction)
        {
            CreateMergeEngine<SimpleMergeEngine<L, R>>(leftList, rightList, comparer, matchAction).DoMerge();
        }
    }
}
