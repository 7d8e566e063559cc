/*
 * Declares a serializable delegate for handlers that take a sender and RowProcessedEventArgs.
 */
using System;

namespace ValviVik.PrireZa.BOL.Importing
{
	[Serializable]
	public delegate void RowProcessedEventHandler(object sender, RowProcessedEventArgs e);
}
