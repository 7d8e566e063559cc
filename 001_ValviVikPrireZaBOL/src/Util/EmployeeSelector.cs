/*
 * Selects EMPLOYEE records through the ObjectSelector base and uses the current employee's Name as
 * the text that describes the selected object.
 */
using System.Diagnostics.CodeAnalysis;
using Csla.Core;
using Csla.Serialization;
using Csla.Validation;
using Csla.WORMapper;
using System.Linq.Expressions;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.Util.Communication;
using ValviVik.PrireZa.Data;
using Data=ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.Util
{
    public class EmployeeSelector : ObjectSelector<Data.EMPLOYEE>
    {
        protected override string ObjectDescription
        {
            get
            {
                return this.Current.Name;
            }
        }
	}

}
