using System;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// The user fields (User1..User6) of records and the user tables they point at. Only the
    /// members the data layer's own records call are here so far.
    /// </summary>
    public partial class UserTableInfo
    {
        /// <summary>Where a user field is used; fAny is every place.</summary>
        [Flags]
        public enum context
        {
            None = 0,
            Issue = 0x1,
            Return = 0x2,
            CheckOut = 0x4,
            CHECKOUT = 0x4,
            Kit = 0x8,
            Wo = 0x10,
            WOs = 0x10,
            RFID = 0x20,
            COPY = 0x40,
            Employee = 0x80,
            PendingOrder = 0x100,
            POs = 0x200,
            fAny = 0x3FF,
            // With CopyUserFields: copy a field only where the destination's is empty.
            COPY_EMPTY_ONLY = 0x400
        }

        /// <summary>
        /// Fills the record's user-table cache: for each used user field whose values are table
        /// rows, the row named by the record's UserN value, under index N.
        /// </summary>
        public static void LoadUserTableDataCache(IUserTableDataCache target)
        {
            if (target == null || target.UserTableDataCache == null)
            {
                return;
            }
            UserTableDataCache cache = target.UserTableDataCache;
            cache.Clear();
            foreach (UserTableInfo info in UserTableInfoList.GlobalList)
            {
                if (!info.IsUsed() || !info.IsTableEntry)
                {
                    continue;
                }
                System.Reflection.PropertyInfo p = target.GetType().GetProperty(info.FieldName);
                object key = p == null ? null : p.GetValue(target, null);
                cache[info.TableIndex] = info.GetObject(key);
            }
        }

        /// <summary>
        /// Copies the user fields (User1..User6) that the source and the destination both have
        /// from source to destination.
        /// </summary>
        public static void CopyUserFields(object source, object destination)
        {
            CopyUserFields(source, destination, context.fAny);
        }

        /// <summary>
        /// As CopyUserFields, only the user fields used in that place (IsUsed(usedIn)).
        /// </summary>
        public static void CopyUserFields(object source, object destination, context usedIn)
        {
            if (source == null || destination == null)
            {
                return;
            }
            bool emptyOnly = (usedIn & context.COPY_EMPTY_ONLY) != 0;
            usedIn &= ~context.COPY_EMPTY_ONLY;
            if (usedIn == context.None)
            {
                usedIn = context.fAny;
            }
            foreach (UserTableInfo info in UserTableInfoList.GlobalList)
            {
                if (usedIn != context.fAny && !info.IsUsed(usedIn))
                {
                    continue;
                }
                System.Reflection.PropertyInfo from = source.GetType().GetProperty(info.FieldName);
                System.Reflection.PropertyInfo to = destination.GetType().GetProperty(info.FieldName);
                if (from == null || to == null || !from.CanRead || !to.CanWrite)
                {
                    continue;
                }
                if (emptyOnly)
                {
                    object current = to.CanRead ? to.GetValue(destination, null) : null;
                    if (current != null && !(current is string && ((string)current).Length == 0))
                    {
                        continue;
                    }
                }
                object value = from.GetValue(source, null);
                if (value != null && !to.PropertyType.IsAssignableFrom(value.GetType()))
                {
                    value = Convert.ChangeType(value, Nullable.GetUnderlyingType(to.PropertyType) ?? to.PropertyType);
                }
                to.SetValue(destination, value, null);
            }
        }

        /// <summary>
        /// Adds cost to the red-flag totals of the user-table rows the record's used user fields
        /// name (rows that keep totals: IRedFlagTotals).
        /// </summary>
        public static void UpdateUserFieldTotals(Csla.WORMapper.TransactionContext transaction, object record, decimal cost)
        {
            if (record == null)
            {
                return;
            }
            foreach (UserTableInfo info in UserTableInfoList.GlobalList)
            {
                if (!info.IsUsed() || !info.IsTableEntry)
                {
                    continue;
                }
                System.Reflection.PropertyInfo p = record.GetType().GetProperty(info.FieldName);
                object key = p == null ? null : p.GetValue(record, null);
                IRedFlagTotals row = info.GetObject(key) as IRedFlagTotals;
                if (row != null)
                {
                    row.UpdateTotals(transaction, cost);
                }
            }
        }

        /// <summary>
        /// Adds the integrity rules of the user tables that refer to records of the type. No user
        /// table refers to a record by a foreign key column here, so no rule is added.
        /// </summary>
        public static void AppendRefIntRules(Type type)
        {
        }
    }
}
