using System;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// An object built around one entity (its component), such as an issue bin around its STATION
    /// or a receipt line around its PODETAIL.
    /// </summary>
    public interface IContainsComponent<T>
    {
        T GetComponent();
    }

    /// <summary>
    /// An object that works in one crib.
    /// </summary>
    public interface ICribContext
    {
        int GetCrib();
    }

    /// <summary>
    /// An object whose user fields are checked in one of the user-table contexts (issue, kit, ...).
    /// </summary>
    public interface IUserTableContext
    {
        UserTableInfo.context UserTableContext { get; }
    }

    /// <summary>
    /// A business object seen through a collection: whether it is valid and has unsaved changes.
    /// </summary>
    public interface IBusinessObject
    {
        bool IsValid { get; }
        bool IsDirty { get; }
    }

    /// <summary>
    /// A collection of business objects with its own validity and unsaved-changes state.
    /// </summary>
    public interface IBusinessObjectCollection
    {
        IBusinessObject this[int nIndex] { get; }
        bool IsDirty { get; }
        bool IsValid { get; }
        int Count { get; }
    }
}
