/*
 * Declares the edit command event handler type and the four edit command kinds.
 */
namespace ValviVik.PrireZa.BOL
{
    public delegate void EditCommandEventHandler(object sender, EditCommandEventArgs args);
	public enum EditCommandType
	{
		Add,
		Edit,
		Delete,
        View
	}
}
