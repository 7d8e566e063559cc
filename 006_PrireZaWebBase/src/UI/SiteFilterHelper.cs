/*
 * Builds SQL WHERE-clause fragments for cribs and craft codes. GetCribFilter limits cribs to a
 * site and, when the global crib security setting is on, to cribs linked to the employee through
 * EMPLOYEECRIB. GetCribListFilter runs that filter to load the matching cribs and turns their
 * CribMember values into an IN list on a caller-chosen field. Site and user ids are formatted
 * directly into the SQL text.
 */
namespace PrireZa.Web.Base.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Csla;
    using Csla.WORMapper;

    using ValviVik.PrireZa.Data;
    using ValviVik.PrireZa.Data.Util;

    public class SiteFilterHelper
    {
        public static SQLFilterBuilder GetCribListFilter(string SiteID, string UserID)
        {
            // With an empty field name, the fragment starts with " IN (", so the caller must
            // supply the left-hand side.
            return GetCribListFilter(SiteID, UserID, string.Empty);
        }

        public static SQLFilterBuilder GetCribListFilter(string SiteID, string UserID, String filterField)
        {
            SQLFilterBuilder builder = new SQLFilterBuilder();

            SQLFilterBuilder builderCribFilter = GetCribFilter(SiteID, UserID);
            WORMapperReadOnlyListBase<Crib> cribList = Crib.GetReadOnlyList(builderCribFilter.GetFilterString(),
                "CRIB", builderCribFilter.Parameters);

            // When no cribs match, the builder stays empty, giving no condition rather than an
            // empty IN list.
            if (cribList.Count > 0)
            {
                if (!String.IsNullOrEmpty(filterField))
                    builder.Append(filterField);

                builder.Append(" IN (");

                // For members 3 and 7 and field X, this builds "X IN (3,7,", and removing the last
                // character gives "X IN (3,7)".
                foreach (Crib crib in cribList)
                {
                    builder.AppendFormat("{0},", crib.CribMember);
                }

                // Remove last ','
                builder.Remove(builder.Length - 1, 1);
                builder.Append(')');
            }

            return builder;
        }


        public static SQLFilterBuilder GetCribFilter(String SiteID, String UserID)
        {
            SQLFilterBuilder builder = new SQLFilterBuilder();
            if (GlobalSettingsCache.CribSecurity == true)
            {
                // The subquery refers to CRIB.CRIB, so the fragment only works in a query over the
                // CRIB table.
                builder.AppendFormat("SITEID={0} AND EXISTS (SELECT * FROM EMPLOYEECRIB WHERE EMPLOYEECRIB.CRIB = CRIB.CRIB AND EMPLOYEEID={1})", SiteID, UserID);
            }
            else
            {
                builder.AppendFormat("SITEID={0}", SiteID);
            }

            return builder;
        }

        /// <summary>
        /// With crib security off, the builder is left empty and adds no restriction at all, not
        /// even a site condition.
        /// </summary>
        public static SQLFilterBuilder GetCribFilter(String UserID)
        {
            SQLFilterBuilder builder = new SQLFilterBuilder();
            if (GlobalSettingsCache.CribSecurity == true)
            {
                builder.AppendFormat("EXISTS (SELECT * FROM EMPLOYEECRIB WHERE EMPLOYEECRIB.CRIB = CRIB.CRIB AND EMPLOYEEID={0})", UserID);
            }

            return builder;
        }

        public static SQLFilterBuilder GetCraftCodeFilter(String SiteID)
        {
            SQLFilterBuilder builder = new SQLFilterBuilder();
            // Keeps only craft codes that at least one employee of the given site holds.
            builder.AppendFormat("EXISTS (SELECT * FROM EMPLOYEE LEFT JOIN EMPLOYEECRAFT ON EMPLOYEEID=ID WHERE CRAFTCODE.CRAFTCODE = EMPLOYEECRAFT.CRAFTCODE AND EMPLOYEESITEID={0})", SiteID);
            return builder;
        }
    }
}
