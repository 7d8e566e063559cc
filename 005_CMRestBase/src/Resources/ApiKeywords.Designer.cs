namespace CMRestBase.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ApiKeywords {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ApiKeywords() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CMRestBase.Resources.ApiKeywords", typeof(ApiKeywords).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insufficient quantity available for transfer of {0}.
        /// </summary>
        public static string insufficientQuantityAvailableForTransfer_0 {
            get {
                return ResourceManager.GetString("insufficientQuantityAvailableForTransfer_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid token.
        /// </summary>
        public static string invalidToken {
            get {
                return ResourceManager.GetString("invalidToken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No PO created.
        /// </summary>
        public static string noPOCreated {
            get {
                return ResourceManager.GetString("noPOCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No transactions to process.
        /// </summary>
        public static string noTransactionsToProcess {
            get {
                return ResourceManager.GetString("noTransactionsToProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No transfer created.
        /// </summary>
        public static string noTransferCreated {
            get {
                return ResourceManager.GetString("noTransferCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter must be an integer.
        /// </summary>
        public static string parameterMustBeInteger {
            get {
                return ResourceManager.GetString("parameterMustBeInteger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processed {0} records.
        /// </summary>
        public static string processed_0_Records {
            get {
                return ResourceManager.GetString("processed_0_Records", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record not found.
        /// </summary>
        public static string recordNotFound {
            get {
                return ResourceManager.GetString("recordNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record {0} not found.
        /// </summary>
        public static string recordNotFound_0 {
            get {
                return ResourceManager.GetString("recordNotFound_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Required fields.
        /// </summary>
        public static string requiredFields {
            get {
                return ResourceManager.GetString("requiredFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A serial id is required for the transfer of {0}.
        /// </summary>
        public static string serialIdRequiredForTransfer_0 {
            get {
                return ResourceManager.GetString("serialIdRequiredForTransfer_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The UDF value must be between 1 and 6 inclusive.
        /// </summary>
        public static string theUdfValueMustBeBetween1And6Inclusive {
            get {
                return ResourceManager.GetString("theUdfValueMustBeBetween1And6Inclusive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to set crib type: not found.
        /// </summary>
        public static string unableToSetCribTypeNotFound {
            get {
                return ResourceManager.GetString("unableToSetCribTypeNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to unregister: invalid user token.
        /// </summary>
        public static string unableUnregisterInvalidUserToken {
            get {
                return ResourceManager.GetString("unableUnregisterInvalidUserToken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User {0} does not have access to crib {1}.
        /// </summary>
        public static string user_0_DoesNotHaveAccessToCrib_1 {
            get {
                return ResourceManager.GetString("user_0_DoesNotHaveAccessToCrib_1", resourceCulture);
            }
        }
    }
}
