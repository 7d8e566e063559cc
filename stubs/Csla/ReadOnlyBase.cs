// Stand-in for CSLA .NET 3.x: Csla.ReadOnlyBase<T> (a read-only business object with managed
// properties and read authorization), written from the calls this project makes.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using Csla.Core;
using Csla.Core.FieldManager;

namespace Csla
{
    /// <summary>A read-only object of type T, loaded by the data portal or the child data portal.</summary>
    [Serializable]
    public abstract class ReadOnlyBase<T> : IReadOnlyObject, ICloneable, Security.IAuthorizeReadWrite where T : ReadOnlyBase<T>
    {
        private FieldDataManager _fieldManager;
        [NonSerialized]
        private Security.AuthorizationRules _authorizationRules;

        protected ReadOnlyBase()
        {
            _fieldManager = new FieldDataManager(GetType());
            InitializeAuthorizationRules();
        }

        private void InitializeAuthorizationRules()
        {
            _authorizationRules = new Security.AuthorizationRules();
            _authorizationRules.LoadTypeRules(GetType(), AddAuthorizationRules);
            AddInstanceAuthorizationRules();
        }

        #region properties

        protected static PropertyInfo<P> RegisterProperty<P>(PropertyInfo<P> info)
        {
            return PropertyInfoManager.RegisterProperty(typeof(T), info);
        }

        /// <summary>Registers a property info of a derived kind and returns it as that kind.</summary>
        protected static F RegisterProperty<F>(F info) where F : IPropertyInfo
        {
            return PropertyInfoManager.RegisterProperty(typeof(T), info);
        }

        protected static PropertyInfo<P> RegisterProperty<P>(Expression<Func<T, object>> propertyLambda)
        {
            return RegisterProperty(new PropertyInfo<P>(Reflect.GetPropertyName(propertyLambda)));
        }

        protected static PropertyInfo<P> RegisterProperty<P>(Expression<Func<T, object>> propertyLambda, string friendlyName)
        {
            return RegisterProperty(new PropertyInfo<P>(Reflect.GetPropertyName(propertyLambda), friendlyName));
        }

        [Browsable(false)]
        protected FieldDataManager FieldManager
        {
            get
            {
                if (_fieldManager == null)
                    _fieldManager = new FieldDataManager(GetType());
                return _fieldManager;
            }
        }

        protected P GetProperty<P>(PropertyInfo<P> propertyInfo)
        {
            if (CanReadProperty(propertyInfo.Name, false))
                return ReadProperty(propertyInfo);
            return propertyInfo.DefaultValue;
        }

        protected P GetProperty<P>(PropertyInfo<P> propertyInfo, Security.NoAccessBehavior noAccess)
        {
            if (CanReadProperty(propertyInfo.Name, noAccess == Security.NoAccessBehavior.ThrowException))
                return ReadProperty(propertyInfo);
            return propertyInfo.DefaultValue;
        }

        protected P GetProperty<P>(PropertyInfo<P> propertyInfo, P field)
        {
            if (CanReadProperty(propertyInfo.Name, false))
                return field;
            return propertyInfo.DefaultValue;
        }

        protected object GetProperty(IPropertyInfo propertyInfo)
        {
            if (CanReadProperty(propertyInfo.Name, false))
                return ReadProperty(propertyInfo);
            return propertyInfo.DefaultValue;
        }

        protected P ReadProperty<P>(PropertyInfo<P> propertyInfo)
        {
            IFieldData data = FieldManager.GetFieldData(propertyInfo);
            if (data == null)
                return propertyInfo.DefaultValue;
            IFieldData<P> typed = data as IFieldData<P>;
            return typed != null ? typed.Value : (P)data.Value;
        }

        protected object ReadProperty(IPropertyInfo propertyInfo)
        {
            IFieldData data = FieldManager.GetFieldData(propertyInfo);
            return data == null ? propertyInfo.DefaultValue : data.Value;
        }

        protected void LoadProperty<P>(PropertyInfo<P> propertyInfo, P newValue)
        {
            FieldManager.LoadFieldData(propertyInfo, newValue);
        }

        protected void LoadProperty(IPropertyInfo propertyInfo, object newValue)
        {
            FieldManager.LoadFieldData(propertyInfo, newValue);
        }

        #endregion

        #region authorization

        protected Security.AuthorizationRules AuthorizationRules
        {
            get
            {
                if (_authorizationRules == null)
                    InitializeAuthorizationRules();
                return _authorizationRules;
            }
        }

        protected virtual void AddAuthorizationRules() { }

        protected virtual void AddInstanceAuthorizationRules() { }

        public virtual bool CanReadProperty(string propertyName)
        {
            return AuthorizationRules.CanRead(propertyName);
        }

        public bool CanReadProperty(string propertyName, bool throwOnFalse)
        {
            bool result = CanReadProperty(propertyName);
            if (throwOnFalse && !result)
                throw new SecurityException(string.Format(Properties.Resources.PropertyGetNotAllowed, propertyName));
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanReadProperty(bool throwOnFalse)
        {
            StackFrame frame = new StackFrame(1, false);
            string name = frame.GetMethod() == null ? string.Empty : frame.GetMethod().Name;
            if (name.StartsWith("get_"))
                name = name.Substring(4);
            return CanReadProperty(name, throwOnFalse);
        }

        bool Security.IAuthorizeReadWrite.CanWriteProperty(string propertyName)
        {
            return false;
        }

        public virtual bool CanExecuteMethod(string methodName)
        {
            return AuthorizationRules.CanExecute(methodName);
        }

        #endregion

        #region identity, clone, serialization

        protected virtual object GetIdValue()
        {
            return null;
        }

        public override string ToString()
        {
            object id = GetIdValue();
            return id == null ? base.ToString() : id.ToString();
        }

        object ICloneable.Clone()
        {
            return GetClone();
        }

        protected virtual object GetClone()
        {
            return ObjectCloner.Clone(this);
        }

        public virtual T Clone()
        {
            return (T)GetClone();
        }

        [OnDeserialized]
        private void OnDeserializedHandler(StreamingContext context)
        {
            InitializeAuthorizationRules();
            OnDeserialized(context);
        }

        protected virtual void OnDeserialized(StreamingContext context) { }

        #endregion

        #region data portal methods

        protected virtual void DataPortal_Fetch(object criteria)
        {
            throw new NotSupportedException(Properties.Resources.FetchNotSupportedException);
        }

        protected virtual void DataPortal_OnDataPortalInvoke(DataPortalEventArgs e) { }

        protected virtual void DataPortal_OnDataPortalInvokeComplete(DataPortalEventArgs e) { }

        protected virtual void DataPortal_OnDataPortalException(DataPortalEventArgs e, Exception ex) { }

        #endregion
    }
}
