using System;
using System.Web.Mvc;

namespace PrireZa.Web.Base
{
    /// <summary>
    /// View Model for PrireZa Standard Web UI
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class ViewModelBase<T> : IViewModel where T : class
    {
        #region IViewModel Members

        /// <summary>
        /// Lets untyped callers get and set the model. Setting a value that is not a T throws
        /// InvalidCastException. Null passes through.
        /// </summary>
        object IViewModel.ModelObject
        {
            get
            {
                return ModelObject;
            }
            set
            {
                ModelObject = (T)value;
            }
        }

        #endregion

        /// <summary>
        /// Get/Set CM Web UI Model Object
        /// </summary>
        public T ModelObject { get; set; }
    }
}
