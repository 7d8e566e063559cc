/*
 * Declares a public class whose only member is an empty parameterless constructor, so it holds no
 * state and does no work.
 */
using System.Data.SqlClient;
using ValviVik.PrireZa.BOL.Mobile;
using ValviVik.PrireZa.Data;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.BOL.Diagnostics;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Mobile
{
    public class XmlDataAddCommand
    {
        public XmlDataAddCommand()
        {

        }
    }
}
