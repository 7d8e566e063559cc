using System;
using System.Web.Mvc;
using ValviVik.PrireZa.Data.Security;
using Csla.Core.FieldManager;
using Csla.WORMapper.Util;
using System.Web;
using PrireZa.Web.Base.Security;
using IAuthorizeReadWrite = Csla.Security.IAuthorizeReadWrite;

namespace PrireZa.Web.Base
{
    /// <summary>
    /// CM HTML helper for Permission Page
    /// </summary>
    public static class HtmlExtensions
    {

        /// <summary>
        /// Check permission for CM object with granted MVC HTML
        /// </summary>
        /// <param name="htmlHelper"></param>
        /// <param name="action"></param>
        /// <param name="objectType"></param>
        /// <param name="granted"></param>
        /// <param name="denied"></param>
        /// <returns></returns>
        public static MvcHtmlString HasPermission(this HtmlHelper htmlHelper, AuthorizationActions action, Type objectType, MvcHtmlString granted, MvcHtmlString denied)
        {                        

            // The action argument is not used here. These type-based overloads always test Write
            // permission on objectType.
            if (SecurityMgrProxy.HasObjectPermission(objectType, PermissionType.Write))
                    return granted;
                else 
                    return denied;
        }

        /// <summary>
        /// Check permission for CM object with granted MVC HTML and deined HTML String
        /// </summary>
        /// <param name="htmlHelper"></param>
        /// <param name="action"></param>
        /// <param name="objectType"></param>
        /// <param name="granted"></param>
        /// <param name="denied"></param>
        /// <returns></returns>
        public static MvcHtmlString HasPermission(this HtmlHelper htmlHelper, AuthorizationActions action, Type objectType, MvcHtmlString granted, string denied)
        {
            // MvcHtmlString.Create does not encode, so denied must already be valid markup.
            if (SecurityMgrProxy.HasObjectPermission(objectType, PermissionType.Write))
                return granted;
            else
                return MvcHtmlString.Create(denied);             
        }

        /// <summary>
        /// Check permission for CM object with granted HTML String and deined HTML String
        /// </summary>
        /// <param name="htmlHelper"></param>
        /// <param name="action"></param>
        /// <param name="objectType"></param>
        /// <param name="granted"></param>
        /// <param name="denied"></param>
        /// <returns></returns>
        public static MvcHtmlString HasPermission(this HtmlHelper htmlHelper, AuthorizationActions action, Type objectType, string granted, string denied)
        {
            // Both strings are emitted as raw markup, without encoding.
            if (SecurityMgrProxy.HasObjectPermission(objectType, PermissionType.Write))
                return MvcHtmlString.Create(granted);
            else
                return MvcHtmlString.Create(denied);
        }

        /// <summary>
        /// Check permission for CM Field Data with granted and deined MVC HTML
        /// </summary>
        /// <param name="htmlHelper"></param>
        /// <param name="action"></param>
        /// <param name="target"></param>
        /// <param name="field"></param>
        /// <param name="granted"></param>
        /// <param name="denied"></param>
        /// <returns></returns>
        public static MvcHtmlString HasPermission(this HtmlHelper htmlHelper, AuthorizationActions action, object target, IFieldData field, MvcHtmlString granted, MvcHtmlString denied)
        {
            // A target that does not implement IAuthorizeReadWrite is always denied. When it does,
            // field must not be null, because the check uses field.Name.
            IAuthorizeReadWrite target_ = target as IAuthorizeReadWrite;
            if (target_ == null)
                return denied;
            else
                if ((action == AuthorizationActions.ReadProperty && target_.CanReadProperty(field.Name))
                    || (action == AuthorizationActions.WriteProperty && target_.CanWriteProperty(field.Name))
                    || (action == AuthorizationActions.ExecuteMethod && target_.CanExecuteMethod(field.Name)))
                    return granted;
            // Any action other than ReadProperty, WriteProperty or ExecuteMethod is denied.
            return denied;
        }

        /// <summary>
        /// Check permission for CM Field Data with granted MVC HTML and deined HTML String
        /// </summary>
        /// <param name="htmlHelper"></param>
        /// <param name="action"></param>
        /// <param name="target"></param>
        /// <param name="field"></param>
        /// <param name="granted"></param>
        /// <param name="denied"></param>
        /// <returns></returns>
        public static MvcHtmlString HasPermission(this HtmlHelper htmlHelper, AuthorizationActions action, object target, IFieldData field, MvcHtmlString granted, string denied)
        {
            // Same rules as the MvcHtmlString overload. The denied string is emitted unencoded.
            IAuthorizeReadWrite target_ = target as IAuthorizeReadWrite;
            if (target_ == null)
                return MvcHtmlString.Create(denied);
            else
                if ((action == AuthorizationActions.ReadProperty && target_.CanReadProperty(field.Name))
                    || (action == AuthorizationActions.WriteProperty && target_.CanWriteProperty(field.Name))
                    || (action == AuthorizationActions.ExecuteMethod && target_.CanExecuteMethod(field.Name)))
                    return granted;
            return MvcHtmlString.Create(denied);
        }

        /// <summary>
        /// Check permission for CM Field Data with granted and deined string
        /// </summary>
        /// <param name="htmlHelper"></param>
        /// <param name="action"></param>
        /// <param name="target"></param>
        /// <param name="field"></param>
        /// <param name="granted"></param>
        /// <param name="denied"></param>
        /// <returns></returns>
        public static MvcHtmlString HasPermission(this HtmlHelper htmlHelper, AuthorizationActions action, object target, IFieldData field, string granted, string denied)
        {
            // Same rules again. Both strings are emitted as raw markup.
            IAuthorizeReadWrite target_ = target as IAuthorizeReadWrite;
            if (target_ == null)
                return MvcHtmlString.Create(denied);
            else
                if ((action == AuthorizationActions.ReadProperty && target_.CanReadProperty(field.Name))
                    || (action == AuthorizationActions.WriteProperty && target_.CanWriteProperty(field.Name))
                    || (action == AuthorizationActions.ExecuteMethod && target_.CanExecuteMethod(field.Name)))
                    return MvcHtmlString.Create(granted);
            return MvcHtmlString.Create(denied);
        }

        /// <summary>
        /// Check permission for CM object with granted action and denied action Function
        /// </summary>
        /// <param name="htmlHelper"></param>
        /// <param name="action"></param>
        /// <param name="objectType"></param>
        /// <param name="grantedAction"></param>
        /// <returns></returns>
        public static MvcHtmlString HasPermission(this HtmlHelper htmlHelper, AuthorizationActions action, Type objectType, Func<HtmlHelper, MvcHtmlString> grantedAction)
        {
            // grantedAction runs only when Write permission is granted. Denied renders nothing.
            if (SecurityMgrProxy.HasObjectPermission(objectType, PermissionType.Write))
                return grantedAction(htmlHelper);
            else
                return MvcHtmlString.Empty; 
        }

        /// <summary>
        /// Check permission for CM Field Data with granted Action and denied Action
        /// </summary>
        /// <param name="htmlHelper"></param>
        /// <param name="action"></param>
        /// <param name="target"></param>
        /// <param name="field"></param>
        /// <param name="grantedAction"></param>
        /// <param name="denieddAction"></param>
        /// <returns></returns>
        public static MvcHtmlString HasPermission(this HtmlHelper htmlHelper, AuthorizationActions action, object target, IFieldData field, Func<HtmlHelper, MvcHtmlString> grantedAction, Func<HtmlHelper, MvcHtmlString> denieddAction)
        {
            // Exactly one of the two delegates is invoked, so the markup that is not chosen is
            // never built.
            IAuthorizeReadWrite target_ = target as IAuthorizeReadWrite;
            if (target_ == null)
                return denieddAction(htmlHelper);
            else
                if ((action == AuthorizationActions.ReadProperty && target_.CanReadProperty(field.Name))
                    || (action == AuthorizationActions.WriteProperty && target_.CanWriteProperty(field.Name))
                    || (action == AuthorizationActions.ExecuteMethod && target_.CanExecuteMethod(field.Name)))
                    return grantedAction(htmlHelper);
            return denieddAction(htmlHelper);
        }
    }
}
