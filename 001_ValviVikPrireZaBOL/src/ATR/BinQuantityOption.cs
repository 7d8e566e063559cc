/*
 * Names three bin quantity options, numbered 0, 1 and 2 in declared order.
 */
namespace ValviVik.PrireZa.BOL.ATR
{
	public enum BinQuantityOption
	{
		Default,
		Incremental,
		Compute
	}
}
