// Stand-in for CSLA .NET 3.x: Csla.BusinessBase<T> (property registration, Save through the data
// portal, Clone), written from the calls this project makes.
using System;
using System.Linq.Expressions;
using System.Reflection;
using Csla.Core;
using Csla.Core.FieldManager;

namespace Csla
{
    /// <summary>An editable root or child business object of type T.</summary>
    [Serializable]
    public abstract class BusinessBase<T> : Core.BusinessBase, Core.ISavable where T : BusinessBase<T>
    {
        [NotUndoable, NonSerialized]
        private EventHandler<Core.SavedEventArgs> _saved;

        protected BusinessBase() { }

        #region property registration

        /// <summary>Registers a managed property of T.</summary>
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

        protected static PropertyInfo<P> RegisterProperty<P>(Expression<Func<T, object>> propertyLambda, string friendlyName, P defaultValue)
        {
            return RegisterProperty(new PropertyInfo<P>(Reflect.GetPropertyName(propertyLambda), friendlyName, defaultValue));
        }

        #endregion

        #region clone and save

        /// <summary>A deep copy of the object.</summary>
        public virtual T Clone()
        {
            return (T)GetClone();
        }

        /// <summary>
        /// Inserts, updates or deletes the object through the data portal and returns the result.
        /// A child, an object still being edited, or an invalid (and not deleted) object can not be
        /// saved; a clean object is returned as it is.
        /// </summary>
        public virtual T Save()
        {
            T result;
            if (IsChild)
                throw new NotSupportedException(Properties.Resources.NoSaveChildException);
            if (EditLevel > 0)
                throw new Validation.ValidationException(Properties.Resources.NoSaveEditingException);
            if (!IsValid && !IsDeleted)
                throw new Validation.ValidationException(Properties.Resources.NoSaveInvalidException);
            if (IsDirty)
                result = DataPortal.Update<T>((T)this);
            else
                result = (T)this;
            OnSaved(result);
            return result;
        }

        /// <summary>With forceUpdate a new object is saved as an update of an existing row.</summary>
        public T Save(bool forceUpdate)
        {
            if (forceUpdate && IsNew)
            {
                MarkOld();
                MarkDirty(true);
            }
            return Save();
        }

        object Core.ISavable.Save()
        {
            return Save();
        }

        void Core.ISavable.SaveComplete(object newObject)
        {
            OnSaved((T)newObject);
        }

        public event EventHandler<Core.SavedEventArgs> Saved
        {
            add { _saved = Csla.Core.EventHandlers.Add(_saved, value); }
            remove { _saved = Csla.Core.EventHandlers.Remove(_saved, value); }
        }

        /// <summary>Raises Saved with the object that Save returned.</summary>
        protected virtual void OnSaved(T newObject)
        {
            EventHandler<Core.SavedEventArgs> handler = _saved;
            if (handler != null)
                handler(this, new Core.SavedEventArgs(newObject));
        }

        #endregion
    }

    /// <summary>Reads member names out of lambda expressions.</summary>
    internal static class Reflect
    {
        public static string GetPropertyName(LambdaExpression expression)
        {
            Expression body = expression.Body;
            UnaryExpression unary = body as UnaryExpression;
            if (unary != null)
                body = unary.Operand;
            MemberExpression member = body as MemberExpression;
            if (member == null)
                throw new ArgumentException("The expression must name a property: " + expression);
            return member.Member.Name;
        }
    }
}
