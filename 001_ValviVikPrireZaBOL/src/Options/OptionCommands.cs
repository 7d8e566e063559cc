using System;
using Csla.WORMapper;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Options
{
    // The commands the options tree runs, in the save's transaction, after an option that needs
    // more than its stored value has been changed (OptionInfo.GetExecuteCommand).

    /// <summary>
    /// Crib groups switched on or off: employees' rights depend on their crib groups, so the
    /// cached employees are dropped and read again.
    /// </summary>
    [Serializable]
    public class EnableCribGroupsCommand : TransactionalCommand<EnableCribGroupsCommand, bool>
    {
        protected override void Execute(TransactionContext context)
        {
            SecurityManager.Global.EmployeeCache.ClearCache();
        }
    }

    /// <summary>
    /// Extended item access codes switched on or off: employees' item access is read again (the
    /// cached employees are dropped).
    /// </summary>
    [Serializable]
    public class ExtendItemAccessCodesCommand : TransactionalCommand<ExtendItemAccessCodesCommand, bool>
    {
        protected override void Execute(TransactionContext context)
        {
            SecurityManager.Global.EmployeeCache.ClearCache();
        }
    }

    /// <summary>
    /// FIFO switched off: no bin keeps tracking FIFO lots (FIFOTRACKINGOPTION back to 0).
    /// Switching it on changes no bin.
    /// </summary>
    [Serializable]
    public class EnableFIFOCommand : TransactionalCommand<EnableFIFOCommand, bool>
    {
        protected override void Execute(TransactionContext context)
        {
            if (!_arg)
            {
                context.ExecuteCommand("UPDATE STATION SET FIFOTRACKINGOPTION={0} WHERE FIFOTRACKINGOPTION={1}", 0, 1);
            }
        }
    }

    /// <summary>
    /// Approximate bin quantities switched on: the bins get their custom field
    /// UDFApproximateQuantity (a DATADICTIONARY entry of STATION and its column) when missing, and
    /// the custom fields are read again. Switching it off keeps the field and its values.
    /// </summary>
    [Serializable]
    public class EnableBinApproximateQtyCommand : TransactionalCommand<EnableBinApproximateQtyCommand, bool>
    {
        private const string ColumnName = "UDFApproximateQuantity";

        protected override void Execute(TransactionContext context)
        {
            if (!_arg)
                return;

            if (WORMapperBusinessBase<Data.DataDictionary>.Count(context, "BASETABLE={0} AND COLUMNNAME={1}", "STATION", ColumnName) == 0)
            {
                Data.DataDictionary dd = WORMapperBusinessBase<Data.DataDictionary>.Create();
                dd.BaseTable = "STATION";
                dd.ColumnName = ColumnName;
                dd.ColumnLabel = "Approximate Quantity";
                dd.DataTypeCode = (byte)Data.DataDictionary.CustomFieldDataType.Decimal;
                dd.Update(context);
            }
            if (context.IsSQLDatabase())
            {
                context.ExecuteCommand("IF COL_LENGTH('STATION', 'UDFAPPROXIMATEQUANTITY') IS NULL ALTER TABLE STATION ADD UDFAPPROXIMATEQUANTITY decimal(18,4) NULL");
            }
            else
            {
                context.ExecuteCommand("ALTER TABLE STATION ADD COLUMN IF NOT EXISTS UDFAPPROXIMATEQUANTITY numeric(18,4)");
            }
            ContextHelper.CustomFieldManager.ReloadCustomFields("Base");
        }
    }

    /// <summary>
    /// The View Technology interface switched on or off: the settings are read again at once so
    /// the interface follows the stored value.
    /// </summary>
    [Serializable]
    public class EnableViewTechnologyCommand : TransactionalCommand<EnableViewTechnologyCommand, bool>
    {
        protected override void Execute(TransactionContext context)
        {
            GlobalSettingsCache.Reset();
        }
    }

    /// <summary>
    /// The Mobile View interface switched on or off: the settings are read again at once so the
    /// interface follows the stored value.
    /// </summary>
    [Serializable]
    public class EnableMobileViewCommand : TransactionalCommand<EnableMobileViewCommand, bool>
    {
        protected override void Execute(TransactionContext context)
        {
            GlobalSettingsCache.Reset();
        }
    }

    /// <summary>
    /// SQL Server change tracking of the database switched on (keeping changes for the days of
    /// the second argument) or off. The option is offered for SQL Server databases only.
    /// </summary>
    [Serializable]
    public class EnableSQLChangeTrackingViewCommand : TransactionalCommand<EnableSQLChangeTrackingViewCommand, bool, int>
    {
        protected override void Execute(TransactionContext context)
        {
            if (!context.IsSQLDatabase())
            {
                throw new NotSupportedException("Change tracking is a SQL Server feature.");
            }
            if (_arg)
            {
                int days = _arg2 > 0 ? _arg2 : 1;
                context.ExecuteCommand("IF NOT EXISTS (SELECT * FROM sys.change_tracking_databases WHERE database_id = DB_ID()) " +
                    "EXEC('ALTER DATABASE CURRENT SET CHANGE_TRACKING = ON (CHANGE_RETENTION = " + days + " DAYS, AUTO_CLEANUP = ON)')");
            }
            else
            {
                context.ExecuteCommand("IF EXISTS (SELECT * FROM sys.change_tracking_databases WHERE database_id = DB_ID()) " +
                    "ALTER DATABASE CURRENT SET CHANGE_TRACKING = OFF");
            }
        }
    }
}
