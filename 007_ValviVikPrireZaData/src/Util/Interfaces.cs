using System;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// Prefix put before user-field values of the record (empty for most records).
    /// </summary>
    public interface IUserValuePrefix
    {
        string UserValuePrefix { get; }
    }

    /// <summary>
    /// The text that describes the record in lists and messages.
    /// </summary>
    public interface IPrimaryDescription
    {
        string PrimaryDescription { get; }
    }

    /// <summary>
    /// A record that keeps week/month/year running totals for the red-flag limits.
    /// </summary>
    public interface IRedFlagTotals
    {
        void UpdateTotals(TransactionContext context, decimal totalCost);
    }

    /// <summary>
    /// A record that holds the user-table rows (User1..User6) its user fields point at.
    /// </summary>
    public interface IUserTableDataCache
    {
        UserTableDataCache UserTableDataCache { get; }
        bool IsCacheLoaded { get; }
    }

    /// <summary>
    /// A record with an inactive flag; inactive records are kept out of new transactions.
    /// </summary>
    public interface IActiveRecord
    {
        bool IsActiveRecord { get; }
    }

    /// <summary>
    /// A record that belongs to a site.
    /// </summary>
    public interface ISiteIDContext
    {
        string GetId();
        string GetSiteID();
    }

    /// <summary>
    /// A record or operation done for one employee.
    /// </summary>
    public interface IEmployeeIDContext
    {
        string GetEmployeeID();
    }

    /// <summary>
    /// A record that an RFID tag can be assigned to.
    /// </summary>
    public interface IAcceptRfidAssignment
    {
        string FriendlyTypeName { get; }
        string GetId();
    }

    /// <summary>
    /// A record with a site-local ID beside its global ID.
    /// </summary>
    public interface ILocalID
    {
        string LocalOrGlobalID { get; }
    }

    /// <summary>
    /// A record with files linked to it (LINKEDFILES rows of its table type).
    /// </summary>
    public interface ILinkedFiles
    {
        int LinkedTableType { get; }
        WORMapperBusinessListBase<LinkedFiles> LinkedFilesList { get; }
    }

    /// <summary>
    /// Marks a record whose table may carry custom (user-defined) fields.
    /// </summary>
    public interface ISupportCustomFields
    {
    }
}
