// Stand-in for DevExpress.Data.Filtering (DevExpress data library): the criteria operator base
// that ValviVik.PrireZa.BOL.Filtering.RelativeDateOperand derives from, and the two visitor
// interfaces its Accept overrides name. Written from those callers.
namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// A visitor over a criteria tree that returns nothing. The library's own operators are not
    /// stood in, so it declares no visit methods.
    /// </summary>
    public interface ICriteriaVisitor
    {
    }

    /// <summary>
    /// A visitor over a criteria tree that returns a value of type T.
    /// </summary>
    public interface ICriteriaVisitor<T>
    {
    }

    /// <summary>
    /// Base of every node of a filter criteria tree.
    /// </summary>
    public abstract class CriteriaOperator
    {
        public abstract void Accept(ICriteriaVisitor visitor);

        public abstract T Accept<T>(ICriteriaVisitor<T> visitor);

        /// <summary>
        /// Makes a copy of this node (and of the nodes below it).
        /// </summary>
        protected abstract CriteriaOperator CloneCommon();
    }
}
