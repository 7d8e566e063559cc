/*
 * Declares a serializable, parameterless delegate that returns a non-generic IList.
 */
using System;
using System.Collections;

namespace ValviVik.PrireZa.BOL.Util
{
	[Serializable]
	public delegate IList StatusListGetter( );
}
