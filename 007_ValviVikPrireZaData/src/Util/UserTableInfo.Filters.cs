using System;
using System.Reflection;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// Filters built from the user fields (User1..User6) a record or operation holds: the values
    /// go in as parameters.
    /// </summary>
    public partial class UserTableInfo
    {
        /// <summary>
        /// Whether the user field limits the items offered to those linked to its value (the
        /// section's RestrictItems setting): USERXREF rows FROMID = value, FROMIDTYPE = N,
        /// TOIDTYPE = 0 (an item), TOID = the item number.
        /// </summary>
        public bool IsItemRestriction
        {
            get { return GlobalSettingsCache.Get("UserTable" + _tableIndex, "RestrictItems", false); }
        }

        /// <summary>
        /// Whether a value of this field shows only the items linked to it, not the unrestricted
        /// items as well (the section's ExcludeUnrestricted setting).
        /// </summary>
        public bool IsExcludeUnrestrictedField
        {
            get { return GlobalSettingsCache.Get("UserTable" + _tableIndex, "ExcludeUnrestricted", false); }
        }

        /// <summary>The place the source works in (IUserTableContext), every place otherwise.</summary>
        static context GetSourceContext(object source)
        {
            IUserTableContext ctx = source as IUserTableContext;
            return ctx == null || ctx.UserTableContext == context.None ? context.fAny : ctx.UserTableContext;
        }

        /// <summary>
        /// The value of the source's user field (property UserValuePrefix + "UserN", else
        /// "UserN"); null when the source has none or it is empty.
        /// </summary>
        static string GetSourceValue(object source, UserTableInfo info)
        {
            if (source == null)
            {
                return null;
            }
            PropertyInfo p = null;
            IUserValuePrefix prefixed = source as IUserValuePrefix;
            if (prefixed != null && !string.IsNullOrEmpty(prefixed.UserValuePrefix))
            {
                p = source.GetType().GetProperty(prefixed.UserValuePrefix + info.FieldName);
            }
            if (p == null)
            {
                p = source.GetType().GetProperty(info.FieldName);
            }
            if (p == null || !p.CanRead)
            {
                return null;
            }
            object value = p.GetValue(source, null);
            string text = value == null ? null : value.ToString();
            return string.IsNullOrEmpty(text) ? null : text;
        }

        static bool IsUsedBy(UserTableInfo info, context usedIn)
        {
            return usedIn == context.fAny ? info.IsUsed() : info.IsUsed(usedIn);
        }

        /// <summary>
        /// "EXISTS (SELECT * FROM USERXREF ...)" for each user field of the source that restricts
        /// items and has a value, joined with AND: the item in itemColumn must be linked to every
        /// such value. Empty when none applies.
        /// </summary>
        public static SQLFilterBuilder BuildExistenceClause(object source, string itemColumn)
        {
            SQLFilterBuilder filter = new SQLFilterBuilder();
            context usedIn = GetSourceContext(source);
            foreach (UserTableInfo info in UserTableInfoList.GlobalList)
            {
                if (!IsUsedBy(info, usedIn) || !info.IsItemRestriction)
                {
                    continue;
                }
                string value = GetSourceValue(source, info);
                if (value == null)
                {
                    continue;
                }
                filter.AppendWhereSQL("AND", new SQLFilterBuilder(
                    "EXISTS (SELECT * FROM USERXREF WHERE USERXREF.FROMID = {0} AND USERXREF.FROMIDTYPE = {1} AND USERXREF.TOIDTYPE = 0 AND USERXREF.TOID = " + itemColumn + ")",
                    value, info.TableNumber));
            }
            return filter;
        }

        /// <summary>
        /// Whether a user field of the source that restricts items, has a value and is set to
        /// exclude unrestricted items, so only the items linked to the value are offered.
        /// </summary>
        public static bool IsExcludeUnrestricted(object source)
        {
            context usedIn = GetSourceContext(source);
            foreach (UserTableInfo info in UserTableInfoList.GlobalList)
            {
                if (IsUsedBy(info, usedIn) && info.IsItemRestriction && info.IsExcludeUnrestrictedField
                    && GetSourceValue(source, info) != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// "TRANS.USERn = value" for each user field the source uses and has a value in, joined
        /// with AND; empty when none.
        /// </summary>
        public static SQLFilterBuilder BuildTransactionClause(object source)
        {
            return BuildUserFieldClause(source, "TRANS.");
        }

        /// <summary>
        /// "USERn = value" for each user field the source uses and has a value in, joined with
        /// AND (for the table the filter is run on, e.g. CHECKOUT); empty when none.
        /// </summary>
        public static SQLFilterBuilder BuildWhereClause(IUserValuePrefix source)
        {
            return BuildUserFieldClause(source, string.Empty);
        }

        static SQLFilterBuilder BuildUserFieldClause(object source, string qualifier)
        {
            SQLFilterBuilder filter = new SQLFilterBuilder();
            context usedIn = GetSourceContext(source);
            foreach (UserTableInfo info in UserTableInfoList.GlobalList)
            {
                if (!IsUsedBy(info, usedIn))
                {
                    continue;
                }
                string value = GetSourceValue(source, info);
                if (value == null)
                {
                    continue;
                }
                filter.AppendWhereSQL("AND", qualifier + info.FieldName.ToUpperInvariant() + " = {0}", value);
            }
            return filter;
        }

        /// <summary>
        /// Copies the user fields from source to destination (CopyUserFields) and, for each used
        /// table-entry field, the name of the user-table row the value names into the
        /// destination's "UserN" + descriptionSuffix property (e.g. User1Desc).
        /// </summary>
        public static void CopyUserFieldsAndDescription(object source, object destination, string descriptionSuffix)
        {
            CopyUserFields(source, destination);
            if (source == null || destination == null)
            {
                return;
            }
            foreach (UserTableInfo info in UserTableInfoList.GlobalList)
            {
                if (!info.IsUsed())
                {
                    continue;
                }
                PropertyInfo to = destination.GetType().GetProperty(info.FieldName + descriptionSuffix);
                if (to == null || !to.CanWrite)
                {
                    continue;
                }
                string value = GetSourceValue(source, info);
                string description = null;
                if (value != null && info.IsTableEntry)
                {
                    object row = info.GetObject(value);
                    PropertyInfo name = row == null ? null : row.GetType().GetProperty("Name");
                    object n = name == null ? null : name.GetValue(row, null);
                    description = n == null ? null : n.ToString();
                }
                to.SetValue(destination, description, null);
            }
        }
    }
}
