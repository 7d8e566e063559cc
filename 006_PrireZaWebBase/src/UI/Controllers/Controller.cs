/*
 * Base MVC controller that saves CSLA savable objects after binding request values into them, and
 * turns data portal failures into model-state errors instead of exceptions. It also reaches CSLA's
 * protected property loader through a nested factory subclass, and can redirect to the LogOn
 * action of the Account controller.
 */
namespace PrireZa.Web.Base.UI.Controllers
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.Mvc;
    using Csla;
    using Csla.Core;
    
    public class Controller : System.Web.Mvc.Controller
    {
        protected virtual Boolean SaveObject<T>(T item, Boolean forceUpdate)
            where T : class, ISavable
        {
            // Default binding: copies posted form values into the item with the standard MVC model
            // binder before saving.
            return SaveObject<T>(item, i => UpdateModel<T>(i), forceUpdate);
        }

        protected virtual Boolean SaveObject<T>(T item, Action<T> updateModel, Boolean forceUpdate)
            where T : class, ISavable
        {
            try
            {
                // The model is set before binding, so the view still shows the item if binding or
                // saving fails.
                ViewData.Model = item;
                if (updateModel != null)
                    updateModel(item);
                // Save returns the saved object, which may be a new instance, so the model is
                // replaced with that result.
                ViewData.Model = item.Save();
                return true;
            }
            catch (DataPortalException ex)
            {
                // The inner business exception carries the message a user can act on; the empty
                // key records it as a model-level error, not tied to any field.
                if (ex.BusinessException != null)
                    ModelState.AddModelError("", ex.BusinessException.Message);
                else
                    ModelState.AddModelError("", ex.Message);
                return false;
            }
            catch
            {
                // Any other exception is swallowed and adds no model error; the caller only sees
                // false.
                return false;
            }
        }

        protected void LoadProperty<P>(Object obj, PropertyInfo<P> propertyInfo, P newValue)
        {
            ObjectManager om = new ObjectManager();
            om.LoadProperty<P>(obj, propertyInfo, newValue);
        }

        /// <summary>
        /// A subclass is needed because LoadProperty is protected on ObjectFactory.
        /// </summary>
        class ObjectManager : Csla.Server.ObjectFactory
        {
            public void LoadProperty<P>(Object obj, PropertyInfo<P> propertyInfo, P newValue)
            {
                base.LoadProperty<P>(obj, propertyInfo, newValue);
            }
        }

        internal ActionResult OnInvalidState()
        {
            return RedirectToAction("LogOn", "Account");
        }
    }
}
