using System.Data.OleDb;
using System.Windows.Forms;
using Csla;
using Csla.Validation;
using System.Data.SqlClient;
using PrireZa.ImportManager.Data.Util;
using ValviVik.PrireZa.Util;
using SP.LIB;

namespace PrireZa.ImportManager.Data.Util
{
    /// <summary>
    /// Utilities for the DataServices
    /// </summary>
	public partial class Utilities
	{
    
	}
}
