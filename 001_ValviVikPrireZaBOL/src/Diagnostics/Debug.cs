/*
 * Empty internal logger class whose behavior comes entirely from StaticLogger, with itself as the
 * type argument.
 */
namespace ValviVik.PrireZa.BOL.Diagnostics
{
    internal class Debug: ValviVik.PrireZa.Util.StaticLogger<Debug>
    {
    }
}
