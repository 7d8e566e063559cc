// Stand-in for CSLA .NET 3.x: the Csla.Core interfaces that business objects, lists and the
// data portal share, written from the calls this project makes.
using System;

namespace Csla.Core
{
    /// <summary>Marks every business object and collection of this framework.</summary>
    public interface IBusinessObject { }

    /// <summary>Status flags of an editable object.</summary>
    public interface ITrackStatus
    {
        bool IsValid { get; }
        bool IsSelfValid { get; }
        bool IsDirty { get; }
        bool IsSelfDirty { get; }
        bool IsDeleted { get; }
        bool IsNew { get; }
        bool IsSavable { get; }
    }

    /// <summary>n-level undo: a snapshot is taken per edit level.</summary>
    public interface IUndoableObject : IBusinessObject
    {
        int EditLevel { get; }
        void CopyState(int parentEditLevel, bool parentBindingEdit);
        void UndoChanges(int parentEditLevel, bool parentBindingEdit);
        void AcceptChanges(int parentEditLevel, bool parentBindingEdit);
    }

    /// <summary>The public undo calls.</summary>
    public interface ISupportUndo
    {
        void BeginEdit();
        void CancelEdit();
        void ApplyEdit();
    }

    /// <summary>An object that holds editable children.</summary>
    public interface IParent
    {
        void RemoveChild(IEditableBusinessObject child);
        void ApplyEditChild(IEditableBusinessObject child);
        IParent Parent { get; }
    }

    /// <summary>An editable object as its parent (a list or another object) sees it.</summary>
    public interface IEditableBusinessObject : IBusinessObject, ISupportUndo, IUndoableObject, ITrackStatus
    {
        int EditLevelAdded { get; set; }
        bool IsChild { get; }
        void DeleteChild();
        void SetParent(IParent parent);
    }

    /// <summary>An editable collection as its parent sees it.</summary>
    public interface IEditableCollection : IBusinessObject, ISupportUndo, IUndoableObject, ITrackStatus
    {
        bool IsChild { get; }
        void SetParent(IParent parent);
        void RemoveChild(IEditableBusinessObject child);
    }

    public interface IReadOnlyObject : IBusinessObject { }

    public interface IReadOnlyCollection : IBusinessObject { }

    public interface ICommandObject : IBusinessObject { }

    /// <summary>An object that can be saved on its own through the data portal.</summary>
    public interface ISavable
    {
        object Save();
        void SaveComplete(object newObject);
        event EventHandler<Csla.Core.SavedEventArgs> Saved;
    }

    /// <summary>Carries the object that Save returned.</summary>
    public class SavedEventArgs : EventArgs
    {
        public SavedEventArgs(object newObject) { NewObject = newObject; }
        public SavedEventArgs(object newObject, Exception error) { NewObject = newObject; Error = error; }
        public object NewObject { get; private set; }
        public Exception Error { get; private set; }
    }

    /// <summary>Raised when undo state does not match the edit level asked for.</summary>
    [Serializable]
    public class UndoException : Exception
    {
        public UndoException(string message) : base(message) { }
        protected UndoException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}

namespace Csla
{
    /// <summary>A field marked with this is left out of n-level undo snapshots.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class NotUndoableAttribute : Attribute { }

    /// <summary>A data portal method marked with this always runs on the client (here every call runs locally).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RunLocalAttribute : Attribute { }
}

namespace Csla.Core
{
    /// <summary>A list the child data portal can mark as a child.</summary>
    internal interface IChildList
    {
        void MarkAsChildList();
    }
}
