/*
 * Declares a serializable, parameterless delegate that returns an integer count.
 */
using System;

namespace ValviVik.PrireZa.BOL.Util
{
	[Serializable]
	public delegate int StatusCountGetter( );
}
