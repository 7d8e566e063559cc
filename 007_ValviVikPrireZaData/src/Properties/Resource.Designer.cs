using System;
using System.Globalization;
using System.Resources;

namespace ValviVik.PrireZa.Data.Properties
{
    /// <summary>
    /// The data layer's messages and captions, read from Resource.resx.
    /// </summary>
    public class Resource
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("ValviVik.PrireZa.Data.Properties.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }

        /// <summary>Looks up a localized string similar to Not registered</summary>
        public static string BIOMETRICS_NOT_REGISTERED
        {
            get { return ResourceManager.GetString("BIOMETRICS_NOT_REGISTERED", Culture); }
        }

        /// <summary>Looks up a localized string similar to Registered</summary>
        public static string BIOMETRICS_REGISTERED
        {
            get { return ResourceManager.GetString("BIOMETRICS_REGISTERED", Culture); }
        }

        /// <summary>Looks up a localized string similar to {0} must be less than or equal to {1}.</summary>
        public static string IDS_0_MUSTBELESSTHANOREQUALTO_1
        {
            get { return ResourceManager.GetString("IDS_0_MUSTBELESSTHANOREQUALTO_1", Culture); }
        }

        /// <summary>Looks up a localized string similar to '{0}' is already in use as the local ID for employee '{1}'.</summary>
        public static string IDS_MSG_0_ISALREADYINUSEASTHELOCALIDFOREMPLOYEE_1
        {
            get { return ResourceManager.GetString("IDS_MSG_0_ISALREADYINUSEASTHELOCALIDFOREMPLOYEE_1", Culture); }
        }

        /// <summary>Looks up a localized string similar to Badge number '{0}' is already in use by employee '{1}'.</summary>
        public static string IDS_MSG_BADGENUMBER_0_ISALREADYINUSEBYEMPLOYEE_1
        {
            get { return ResourceManager.GetString("IDS_MSG_BADGENUMBER_0_ISALREADYINUSEBYEMPLOYEE_1", Culture); }
        }

        /// <summary>Looks up a localized string similar to Employee '{0}' was granted primary access to site '{1}'.</summary>
        public static string IDS_MSG_EMPLOYEEGRANTEDPRIMARYACCESSTOSITE
        {
            get { return ResourceManager.GetString("IDS_MSG_EMPLOYEEGRANTEDPRIMARYACCESSTOSITE", Culture); }
        }

        /// <summary>Looks up a localized string similar to Employee '{0}' was granted secondary access to site '{1}'.</summary>
        public static string IDS_MSG_EMPLOYEEGRANTEDSECONDARYACCESSTOSITE
        {
            get { return ResourceManager.GetString("IDS_MSG_EMPLOYEEGRANTEDSECONDARYACCESSTOSITE", Culture); }
        }

        /// <summary>Looks up a localized string similar to Employee with ID '{0}' is currently logged in and cannot be renamed.</summary>
        public static string IDS_MSG_EMPLOYEEWITHID_0_ISCURRENTLYLOGGEDINANDCANNOTBERENAMED
        {
            get { return ResourceManager.GetString("IDS_MSG_EMPLOYEEWITHID_0_ISCURRENTLYLOGGEDINANDCANNOTBERENAMED", Culture); }
        }

        /// <summary>Looks up a localized string similar to Access level '{0}' is not compatible with the current security settings.</summary>
        public static string IDS_MSG_INCOMPATIBLEACCESSLEVEL
        {
            get { return ResourceManager.GetString("IDS_MSG_INCOMPATIBLEACCESSLEVEL", Culture); }
        }

        /// <summary>Looks up a localized string similar to Local ID '{0}' is already in use by employee '{1}'.</summary>
        public static string IDS_MSG_LOCALID_0_ISALREADYINUSEBYEMPLOYEE_1
        {
            get { return ResourceManager.GetString("IDS_MSG_LOCALID_0_ISALREADYINUSEBYEMPLOYEE_1", Culture); }
        }

        /// <summary>Looks up a localized string similar to The start date should be earlier than the current date.</summary>
        public static string IDS_MSG_STARTDATESHOULDBEEARLIERTHANCURRENTDATE
        {
            get { return ResourceManager.GetString("IDS_MSG_STARTDATESHOULDBEEARLIERTHANCURRENTDATE", Culture); }
        }

        /// <summary>Looks up a localized string similar to This is a system record and cannot be changed.</summary>
        public static string IDS_MSG_SYSTEMRECORD
        {
            get { return ResourceManager.GetString("IDS_MSG_SYSTEMRECORD", Culture); }
        }

        /// <summary>Looks up a localized string similar to A valid password change confirmation is required.</summary>
        public static string IDS_MSG_VALIDPASSWORDCHANGECONFIRMATIONREQUIRED
        {
            get { return ResourceManager.GetString("IDS_MSG_VALIDPASSWORDCHANGECONFIRMATIONREQUIRED", Culture); }
        }

        /// <summary>Looks up a localized string similar to You are not authorized to assign access level '{0}'.</summary>
        public static string IDS_MSG_YOUARENOTAUTHORIZEDTOASSIGNACCESSLEVEL
        {
            get { return ResourceManager.GetString("IDS_MSG_YOUARENOTAUTHORIZEDTOASSIGNACCESSLEVEL", Culture); }
        }

        /// <summary>Looks up a localized string similar to The password expiration must be set and no later than {0}.</summary>
        public static string ID_MSG_PASSWORDEXPIRATIONOUTOFRANGE
        {
            get { return ResourceManager.GetString("ID_MSG_PASSWORDEXPIRATIONOUTOFRANGE", Culture); }
        }
    }
}
