/*
 * Declares handler delegates taking a sender with GetDataEventArgs or GetDataFilterEventArgs.
 */
namespace ValviVik.PrireZa.BOL
{
    public delegate void GetDataEventHandler(object sender, GetDataEventArgs args);
	public delegate void GetDataFilterEventHandler(object sender, GetDataFilterEventArgs args);
}
