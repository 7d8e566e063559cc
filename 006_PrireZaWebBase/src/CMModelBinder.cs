/*
 * Builds CSLA business objects from MVC request data. When the controller implements ICMModel, it
 * creates CSLA models instead of the default activator. After binding, the object's error-severity
 * broken rules are copied into ModelState. The base per-property validation runs only for non-CSLA
 * models on requests whose "cmd" is present and is not "addnew".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using DevExpress.Web.ASPxEditors;
using Csla.Core;
using System.ComponentModel;
using DevExpress.Web.Mvc;
using Csla.Validation;

namespace PrireZa.Web.Base
{
    /// <summary>
    /// CM standard model binder for Model Mapping with Control/DataSource
    /// </summary>
    public class CMModelBinder : DevExpressEditorsBinder
    {
        /// <summary>
        /// Create Derived CM Model from Base Class and Passed to ActionResult
        /// </summary>
        /// <param name="controllerContext"></param>
        /// <param name="bindingContext"></param>
        /// <param name="modelType"></param>
        /// <returns></returns>
        protected override object CreateModel(System.Web.Mvc.ControllerContext controllerContext, System.Web.Mvc.ModelBindingContext bindingContext, Type modelType)
        {
            // The check reads bindingContext.ModelType but creation uses the modelType argument,
            // so the controller's Create decides which concrete type is built for a CSLA model.
            ICMModel controller = controllerContext.Controller as ICMModel;
            if (controller != null && typeof(Csla.Core.BusinessBase).IsAssignableFrom(bindingContext.ModelType))
                return controller.Create(modelType);
            return base.CreateModel(controllerContext, bindingContext, modelType);
        }

        /// <summary>
        /// Setting Business Rule Violation for CM Model 
        /// </summary>
        /// <param name="controllerContext"></param>
        /// <param name="bindingContext"></param>
        protected override void OnModelUpdated(System.Web.Mvc.ControllerContext controllerContext, System.Web.Mvc.ModelBindingContext bindingContext)
        {
            // CSLA objects skip base.OnModelUpdated, so their errors come only from broken rules;
            // other non-null models still go through the base implementation.
            Csla.Core.BusinessBase bizCore = bindingContext.Model as Csla.Core.BusinessBase;
            if (bizCore != null)
            {
                // Only Error severity is copied; Warning and Information rules never reach
                // ModelState and never make it invalid.
                IEnumerable<BrokenRule> errors
                    = bizCore.BrokenRulesCollection.Where(r => r.Severity == RuleSeverity.Error);
                foreach (var error in errors)
                {
                    ModelState state;
                    // For prefix "Order" and property "Total" the key is "Order.Total"; a rule
                    // with no property maps to the model's own prefix.
                    string key = System.Web.Mvc.DefaultModelBinder.CreateSubPropertyName(bindingContext.ModelName, error.Property ?? string.Empty);
                    if (bindingContext.ModelState.TryGetValue(key, out state))
                    {
                        // The same description already present under this key is skipped, so a
                        // model bound more than once does not list the same message twice.
                        if (state.Errors.Where(e => e.ErrorMessage == error.Description).Any())
                            continue;
                        bindingContext.ModelState.AddModelError(key, error.Description);
                    }
                    else
                        if (key == string.Empty)
                            bindingContext.ModelState.AddModelError(bindingContext.ModelName, error.Description);
                        else
                        bindingContext.ModelState.AddModelError(key, error.Description);
                }
            }
            else if (bindingContext.Model != null)
                base.OnModelUpdated(controllerContext, bindingContext);

        }

        /// <summary>
        /// Action following by Property Validation
        /// </summary>
        /// <param name="controllerContext"></param>
        /// <param name="bindingContext"></param>
        /// <param name="propertyDescriptor"></param>
        /// <param name="value"></param>
        protected override void OnPropertyValidated(ControllerContext controllerContext, ModelBindingContext bindingContext, PropertyDescriptor propertyDescriptor, object value)
        {
            // Base validation needs all three conditions. A request with no "cmd" value, or with
            // "AddNew" in any letter case, or any BusinessBase model skips it, while "cmd=save" on
            // a plain model is validated.
            if(!(bindingContext.Model is BusinessBase) && !string.IsNullOrEmpty(controllerContext.HttpContext.Request["cmd"]) && !controllerContext.HttpContext.Request["cmd"].Equals("addnew",StringComparison.CurrentCultureIgnoreCase))
                base.OnPropertyValidated(controllerContext, bindingContext, propertyDescriptor, value);
        }
    }
}
