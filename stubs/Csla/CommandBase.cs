// Stand-in for CSLA .NET 3.x: Csla.CommandBase and Csla.CriteriaBase.
using System;

namespace Csla
{
    /// <summary>A command object: DataPortal.Execute runs its DataPortal_Execute and returns it.</summary>
    [Serializable]
    public abstract class CommandBase : Core.ICommandObject, ICloneable
    {
        protected CommandBase() { }

        object ICloneable.Clone()
        {
            return GetClone();
        }

        protected virtual object GetClone()
        {
            return Core.ObjectCloner.Clone(this);
        }

        protected virtual void DataPortal_Execute()
        {
            throw new NotSupportedException(Properties.Resources.ExecuteNotSupportedException);
        }

        protected virtual void DataPortal_OnDataPortalInvoke(DataPortalEventArgs e) { }

        protected virtual void DataPortal_OnDataPortalInvokeComplete(DataPortalEventArgs e) { }

        protected virtual void DataPortal_OnDataPortalException(DataPortalEventArgs e, Exception ex) { }
    }

    /// <summary>Criteria that name the business type they fetch.</summary>
    [Serializable]
    public abstract class CriteriaBase
    {
        private Type _objectType;

        protected CriteriaBase() { }

        protected CriteriaBase(Type type)
        {
            _objectType = type;
        }

        public Type ObjectType
        {
            get { return _objectType; }
            protected set { _objectType = value; }
        }
    }
}
