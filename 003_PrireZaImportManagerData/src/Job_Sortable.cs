/*
 * Orders Job instances by _jobID ascending, returning -1, 0 or 1; a null argument throws when its
 * key is read.
 */
using System;
using System.Data.SqlClient;
using Csla;
using Csla.WORMapper;
using Csla.Validation;

namespace PrireZa.ImportManager.Data
{
	public partial class Job: IComparable<Job>
	{
		public int CompareTo(Job other)
		{
			int result;
			if (this._jobID == other._jobID) result = 0;
			else if (this._jobID>other._jobID) result =1;
			else result=-1;

			return result;
		}
	}

}
