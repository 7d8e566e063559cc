/*
 * Orders pEmployee instances by _recordID ascending, returning -1, 0 or 1; a null argument throws
 * when its key is read.
 */
using System;
using System.Data.SqlClient;
using Csla;
using Csla.WORMapper;
using Csla.Validation;

namespace PrireZa.ImportManager.Data
{
	public partial class pEmployee: IComparable<pEmployee>
	{
		public int CompareTo(pEmployee other)
		{
			int result;
			if (this._recordID == other._recordID) result = 0;
			else if (this._recordID>other._recordID) result =1;
			else result=-1;

			return result;
		}
	}

}
