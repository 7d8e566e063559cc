/*
 * Binds a Dictionary<string, object> action parameter from JSON posted in the request form.
 * BindModel picks the dictionary to fill and returns it. DoFillModel copies into it the entries of
 * each unnamed form field, each decoded by DoDeserializeString.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace AdvantageWeb.Infrastructure
{
    public class MyDictionaryModelBinder : IModelBinder
    {
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            // Fills the dictionary the binding context already holds, or else one from the
            // dependency resolver; filling happens only when the target type is exactly
            // Dictionary<string, object>.
            var model = bindingContext.Model as Dictionary<string, object>
                ?? DependencyResolver.Current.GetService(typeof(Dictionary<string, object>)) as Dictionary<string, object>;
            if (bindingContext.ModelType == typeof(Dictionary<string, object>)) DoFillModel(model, controllerContext.RequestContext.HttpContext.Request.Form, controllerContext, bindingContext);
            return model;
        }

        private void DoFillModel(Dictionary<string, object> model, NameValueCollection nameValueCollection, ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            foreach (string key in nameValueCollection.Keys)
            {
                // Only a field that passes the filter and has an empty name is decoded; named
                // fields are left out. For example, an unnamed field holding {"a":1,"b":"x"} adds
                // keys a and b. Add throws if a key is already in the model.
                if (bindingContext.PropertyFilter(key))
                {
                    var strValue = nameValueCollection[key];
                    if (string.IsNullOrEmpty(key))
                    {
                        var deseValue = DoDeserializeString(strValue);
                        foreach (var desKey in deseValue.Keys)
                            model.Add(desKey, deseValue[desKey]);
                    }
                }
            }
        }

        private Dictionary<string, object> DoDeserializeString(string strValue)
        {
            var js = new JavaScriptSerializer();
            return js.Deserialize<Dictionary<string, object>>(strValue);
        }
    }
}
