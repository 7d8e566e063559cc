// Stand-in for CSLA .NET 3.x: Csla.Properties.Resources, the framework's message texts.
namespace Csla.Properties
{
    /// <summary>Message texts of this framework.</summary>
    internal static class Resources
    {
        /// <summary>
        /// These are fixed English texts. CSLA's Resources reads localized strings from the
        /// assembly's resource file.
        /// </summary>
        public static string EditLevelMismatchException { get { return "Edit level mismatch in {0}"; } }
        public static string StringRequiredRule { get { return "{0} required"; } }
        public static string StringMaxLengthRule { get { return "{0} can not exceed {1} characters"; } }
        public static string MinValueRule { get { return "{0} can not be less than {1}"; } }
        public static string MaxValueRule { get { return "{0} can not exceed {1}"; } }
        public static string NoSaveChildException { get { return "Can not directly save a child object"; } }
        public static string NoSaveEditingException { get { return "Object is still being edited and can not be saved"; } }
        public static string NoSaveInvalidException { get { return "Object is not valid and can not be saved"; } }
        public static string NoDeleteRootException { get { return "Invalid for root objects - use Delete instead"; } }
        public static string ChildDeleteException { get { return "Can not directly mark a child object for deletion - use its parent collection"; } }
        public static string PropertyGetNotAllowed { get { return "Property get not allowed: {0}"; } }
        public static string PropertySetNotAllowed { get { return "Property set not allowed: {0}"; } }
        public static string MethodExecuteNotAllowed { get { return "Method execution not allowed: {0}"; } }
        public static string MethodNotImplemented { get { return "{0} not implemented on {1}"; } }
        public static string NoSuchMethod { get { return "Method {0} with matching parameters not found on {1}"; } }
        public static string DataPortalFailed { get { return "DataPortal.{0} failed ({1})"; } }
        public static string ValidationRulesException { get { return "Validation rule {0} failed in property {1}"; } }
        public static string InsertInvalidException { get { return "Insert is invalid"; } }
        public static string ChangeInvalidException { get { return "Changing an element is an invalid operation"; } }
        public static string RemoveInvalidException { get { return "Remove is an invalid operation"; } }
        public static string ClearInvalidException { get { return "Clear is an invalid operation"; } }
        public static string CreateNotSupportedException { get { return "Invalid operation - create not allowed"; } }
        public static string FetchNotSupportedException { get { return "Invalid operation - fetch not allowed"; } }
        public static string UpdateNotSupportedException { get { return "Invalid operation - update not allowed"; } }
        public static string DeleteNotSupportedException { get { return "Invalid operation - delete not allowed"; } }
        public static string ExecuteNotSupportedException { get { return "Invalid operation - execute not allowed"; } }
        public static string ProxyNotSupported { get { return "Data portal proxy {0} is not available; only Local is"; } }
        public static string CriteriaTypeUnknown { get { return "The business object type of criteria {0} can not be determined"; } }
    }
}
