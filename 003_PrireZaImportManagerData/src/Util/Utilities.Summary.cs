using System.Data.OleDb;
using Csla;
using Csla.Validation;
using System.Data.SqlClient;
using PrireZa.ImportManager.Data.Util;
using ValviVik.PrireZa.Util;

namespace PrireZa.ImportManager.Data.Util
{
    /// <summary>
    /// Utilities for the DataServices
    /// </summary>
	public partial class Utilities
	{
    
	}
}
