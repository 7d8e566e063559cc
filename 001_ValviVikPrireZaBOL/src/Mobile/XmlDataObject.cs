/*
 * Serves a mobile client through static calls. It registers a device to obtain a client token,
 * checks server reachability and device records, reads global settings, issues AES-encrypted
 * session keys and lists the employees who hold a named permission as XML. Session keys are
 * produced only after a "0"-prefixed token matches a hash of the upper-cased device id and numeric
 * app role, and the device's routing record exists and is not marked inactive. EncryptStringAES
 * and DecryptStringAES derive key and IV from a secret and salt through Rfc2898DeriveBytes, using
 * the static sharedSecret and _salt by default. FetchEmpSecurityList picks an Oracle or SQL Server
 * query by provider and hands the rows to ExtractXml. Several methods write the APPID entry of
 * Csla's ClientContext before calling into the data layer.
 */
using System;
using System.Data;
using ValviVik.PrireZa.Data;
using System.Collections.Generic;
using ValviVik.PrireZa.Data.Util;
using System.IO;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Util;
using System.Security.Cryptography;

namespace ValviVik.PrireZa.BOL.Mobile
{
    public class XmlDataObject
    {
        public string propertyName { get; set; }

        public string propertyValue { get; set; }

        /// <summary>
        /// Oracle form of the permission lookup, read from a view. The {0} and {1} markers receive
        /// functionGroup and function, which FetchEmpSecurityList passes as an object array.
        /// Employee id comes first and scope type second, the column order ExtractXml reads by
        /// index.
        /// </summary>
        public const string OracleFilter = @"select employeeid,scopetype from VEmployeePermissions WHERE functiongrpname = {0} AND functionname = {1}";

        /// <summary>
        /// SQL Server form, built from the base tables and returning the same two columns. For
        /// scope 0 and scope 1 separately, grants come from two sources: EmployeeSecurity joined to
        /// SecurityGrpAccess, and EmployeeSecurityExt rows with SecurityType 2. A FunctionNames row
        /// with a null FunctionName expands to every named function in its group. Any grant that
        /// matches an EmployeeSecurityExt row with SecurityType 1 at the same scope is removed by
        /// the NOT EXISTS. The two scope results are unioned, filtered by group and function name,
        /// and made distinct.
        /// </summary>
        public const string SQLFilter = @"
                            SELECT DISTINCT [t50].[EmployeeId], [t50].[ScopeType]
                    FROM (
                        SELECT [t49].[EmployeeId], [t49].[FunctionGrpName], [t49].[FunctionName], [t49].[ScopeType]
                        FROM (
                            SELECT [t24].[EmployeeId], [t24].[FunctionId], [t24].[FunctionGrpName], [t24].[FunctionName], [t24].[ScopeType]
                            FROM (
                                SELECT DISTINCT [t16].[EmployeeId], [t16].[FunctionId], [t16].[FunctionGrpName], [t16].[FunctionName], [t16].[ScopeType]
                                FROM (
                                    SELECT [t15].[EmployeeId], [t15].[FunctionId], [t15].[FunctionGrpName], [t15].[FunctionName], [t15].[ScopeType]
                                    FROM (
                                        SELECT [t0].[EmployeeId], [t7].[FunctionId], [t7].[FunctionGrpName], [t7].[FunctionName], [t0].[ScopeType]
                                        FROM [EmployeeSecurity] AS [t0]
                                        CROSS JOIN (
                                            SELECT [t6].[SecurityGrpId], [t6].[FunctionId], [t6].[FunctionGrpName], [t6].[FunctionName]
                                            FROM (
                                                SELECT [t2].[SecurityGrpId], [t1].[FunctionId], [t1].[FunctionGrpName], [t1].[FunctionName]
                                                FROM [FunctionNames] AS [t1], [SecurityGrpAccess] AS [t2]
                                                WHERE ([t2].[FunctionId] = [t1].[FunctionId]) AND ([t1].[FunctionName] IS NOT NULL)
                                                UNION
                                                SELECT [t4].[SecurityGrpId], [t5].[FunctionId], [t5].[FunctionGrpName], [t5].[FunctionName]
                                                FROM [FunctionNames] AS [t3], [SecurityGrpAccess] AS [t4], [FunctionNames] AS [t5]
                                                WHERE ([t4].[FunctionId] = [t3].[FunctionId]) AND ([t3].[FunctionName] IS NULL) AND ([t3].[FunctionGrpName] = [t5].[FunctionGrpName]) AND ([t5].[FunctionName] IS NOT NULL)
                                                ) AS [t6]
                                            ) AS [t7]
                                        WHERE ([t0].[SecurityGrpId] = [t7].[SecurityGrpId]) AND ([t0].[ScopeType] = 0)
                                        UNION
                                        SELECT [t8].[EmployeeId], [t14].[FunctionId], [t14].[FunctionGrpName], [t14].[FunctionName], [t8].[ScopeType]
                                        FROM [EmployeeSecurityExt] AS [t8]
                                        CROSS JOIN (
                                            SELECT [t13].[FunctionId], [t13].[FunctionName], [t13].[FunctionGrpName], [t13].[FunctionId2]
                                            FROM (
                                                SELECT [t10].[FunctionId], [t10].[FunctionName], [t10].[FunctionGrpName], [t9].[FunctionId] AS [FunctionId2]
                                                FROM [FunctionNames] AS [t9], [FunctionNames] AS [t10]
                                                WHERE ([t9].[FunctionGrpName] = [t10].[FunctionGrpName]) AND ([t9].[FunctionName] IS NULL)
                                                UNION
                                                SELECT [t11].[FunctionId], [t11].[FunctionName], [t11].[FunctionGrpName], [t12].[FunctionId] AS [FunctionId2]
                                                FROM [FunctionNames] AS [t11], [FunctionNames] AS [t12]
                                                WHERE ([t11].[FunctionName] IS NOT NULL) AND ([t11].[FunctionId] = [t12].[FunctionId])
                                                ) AS [t13]
                                            ) AS [t14]
                                        WHERE ([t8].[FunctionId] = [t14].[FunctionId2]) AND ([t8].[ScopeType] = 0) AND ([t8].[SecurityType] = 2)
                                        ) AS [t15]
                                    ) AS [t16]
                                WHERE NOT (EXISTS(
                                    SELECT NULL AS [EMPTY]
                                    FROM [EmployeeSecurityExt] AS [t17]
                                    CROSS JOIN (
                                        SELECT [t22].[FunctionId], [t22].[FunctionName], [t22].[FunctionGrpName], [t22].[FunctionId2]
                                        FROM (
                                            SELECT [t19].[FunctionId], [t19].[FunctionName], [t19].[FunctionGrpName], [t18].[FunctionId] AS [FunctionId2]
                                            FROM [FunctionNames] AS [t18], [FunctionNames] AS [t19]
                                            WHERE ([t18].[FunctionGrpName] = [t19].[FunctionGrpName]) AND ([t18].[FunctionName] IS NULL) AND ([t19].[FunctionName] IS NOT NULL)
                                            UNION
                                            SELECT [t20].[FunctionId], [t20].[FunctionName], [t20].[FunctionGrpName], [t21].[FunctionId] AS [FunctionId2]
                                            FROM [FunctionNames] AS [t20], [FunctionNames] AS [t21]
                                            WHERE ([t20].[FunctionName] IS NOT NULL) AND ([t20].[FunctionId] = [t21].[FunctionId])
                                            ) AS [t22]
                                        ) AS [t23]
                                    WHERE ([t16].[EmployeeId] = [t17].[EmployeeId]) AND ([t16].[FunctionId] = [t23].[FunctionId]) AND ([t16].[FunctionGrpName] = [t23].[FunctionGrpName]) AND ((([t16].[FunctionName] IS NULL) AND ([t23].[FunctionName] IS NULL)) OR (([t16].[FunctionName] IS NOT NULL) AND ([t23].[FunctionName] IS NOT NULL) AND ((([t16].[FunctionName] IS NULL) AND ([t23].[FunctionName] IS NULL)) OR (([t16].[FunctionName] IS NOT NULL) AND ([t23].[FunctionName] IS NOT NULL) AND ([t16].[FunctionName] = [t23].[FunctionName]))))) AND ([t16].[ScopeType] = [t17].[ScopeType]) AND ([t17].[FunctionId] = [t23].[FunctionId2]) AND ([t17].[ScopeType] = 0) AND ([t17].[SecurityType] = 1)
                                    ))
                                ) AS [t24]
                            UNION
                            SELECT DISTINCT [t41].[EmployeeId], [t41].[FunctionId], [t41].[FunctionGrpName], [t41].[FunctionName], [t41].[ScopeType]
                            FROM (
                                SELECT [t40].[EmployeeId], [t40].[FunctionId], [t40].[FunctionGrpName], [t40].[FunctionName], [t40].[ScopeType]
                                FROM (
                                    SELECT [t25].[EmployeeId], [t32].[FunctionId], [t32].[FunctionGrpName], [t32].[FunctionName], [t25].[ScopeType]
                                    FROM [EmployeeSecurity] AS [t25]
                                    CROSS JOIN (
                                        SELECT [t31].[SecurityGrpId], [t31].[FunctionId], [t31].[FunctionGrpName], [t31].[FunctionName]
                                        FROM (
                                            SELECT [t27].[SecurityGrpId], [t26].[FunctionId], [t26].[FunctionGrpName], [t26].[FunctionName]
                                            FROM [FunctionNames] AS [t26], [SecurityGrpAccess] AS [t27]
                                            WHERE ([t27].[FunctionId] = [t26].[FunctionId]) AND ([t26].[FunctionName] IS NOT NULL)
                                            UNION
                                            SELECT [t29].[SecurityGrpId], [t30].[FunctionId], [t30].[FunctionGrpName], [t30].[FunctionName]
                                            FROM [FunctionNames] AS [t28], [SecurityGrpAccess] AS [t29], [FunctionNames] AS [t30]
                                            WHERE ([t29].[FunctionId] = [t28].[FunctionId]) AND ([t28].[FunctionName] IS NULL) AND ([t28].[FunctionGrpName] = [t30].[FunctionGrpName]) AND ([t30].[FunctionName] IS NOT NULL)
                                            ) AS [t31]
                                        ) AS [t32]
                                    WHERE ([t25].[SecurityGrpId] = [t32].[SecurityGrpId]) AND ([t25].[ScopeType] = 1)
                                    UNION
                                    SELECT [t33].[EmployeeId], [t39].[FunctionId], [t39].[FunctionGrpName], [t39].[FunctionName], [t33].[ScopeType]
                                    FROM [EmployeeSecurityExt] AS [t33]
                                    CROSS JOIN (
                                        SELECT [t38].[FunctionId], [t38].[FunctionName], [t38].[FunctionGrpName], [t38].[FunctionId2]
                                        FROM (
                                            SELECT [t35].[FunctionId], [t35].[FunctionName], [t35].[FunctionGrpName], [t34].[FunctionId] AS [FunctionId2]
                                            FROM [FunctionNames] AS [t34], [FunctionNames] AS [t35]
                                            WHERE ([t34].[FunctionGrpName] = [t35].[FunctionGrpName]) AND ([t34].[FunctionName] IS NULL) AND ([t35].[FunctionName] IS NOT NULL)
                                            UNION
                                            SELECT [t36].[FunctionId], [t36].[FunctionName], [t36].[FunctionGrpName], [t37].[FunctionId] AS [FunctionId2]
                                            FROM [FunctionNames] AS [t36], [FunctionNames] AS [t37]
                                            WHERE ([t36].[FunctionName] IS NOT NULL) AND ([t36].[FunctionId] = [t37].[FunctionId])
                                            ) AS [t38]
                                        ) AS [t39]
                                    WHERE ([t33].[FunctionId] = [t39].[FunctionId2]) AND ([t33].[ScopeType] = 1) AND ([t33].[SecurityType] = 2)
                                    ) AS [t40]
                                ) AS [t41]
                            WHERE NOT (EXISTS(
                                SELECT NULL AS [EMPTY]
                                FROM [EmployeeSecurityExt] AS [t42]
                                CROSS JOIN (
                                    SELECT [t47].[FunctionId], [t47].[FunctionName], [t47].[FunctionGrpName], [t47].[FunctionId2]
                                    FROM (
                                        SELECT [t44].[FunctionId], [t44].[FunctionName], [t44].[FunctionGrpName], [t43].[FunctionId] AS [FunctionId2]
                                        FROM [FunctionNames] AS [t43], [FunctionNames] AS [t44]
                                        WHERE ([t43].[FunctionGrpName] = [t44].[FunctionGrpName]) AND ([t43].[FunctionName] IS NULL) AND ([t44].[FunctionName] IS NOT NULL)
                                        UNION
                                        SELECT [t45].[FunctionId], [t45].[FunctionName], [t45].[FunctionGrpName], [t46].[FunctionId] AS [FunctionId2]
                                        FROM [FunctionNames] AS [t45], [FunctionNames] AS [t46]
                                        WHERE ([t45].[FunctionName] IS NOT NULL) AND ([t45].[FunctionId] = [t46].[FunctionId])
                                        ) AS [t47]
                                    ) AS [t48]
                                WHERE ([t41].[EmployeeId] = [t42].[EmployeeId]) AND ([t41].[FunctionId] = [t48].[FunctionId]) AND ([t41].[FunctionGrpName] = [t48].[FunctionGrpName]) AND ((([t41].[FunctionName] IS NULL) AND ([t48].[FunctionName] IS NULL)) OR (([t41].[FunctionName] IS NOT NULL) AND ([t48].[FunctionName] IS NOT NULL) AND ((([t41].[FunctionName] IS NULL) AND ([t48].[FunctionName] IS NULL)) OR (([t41].[FunctionName] IS NOT NULL) AND ([t48].[FunctionName] IS NOT NULL) AND ([t41].[FunctionName] = [t48].[FunctionName]))))) AND ([t41].[ScopeType] = [t42].[ScopeType]) AND ([t42].[FunctionId] = [t48].[FunctionId2]) AND ([t42].[ScopeType] = 1) AND ([t42].[SecurityType] = 1)
                                ))
                            ) AS [t49]
                        ) AS [t50]
                            WHERE ([t50].[FunctionGrpName] = {0}) AND ([t50].[FunctionName] = {1})
        ";

        /// <summary>
        /// Read-only pair of employee id and scope. The setters are private, so values are fixed
        /// once the constructor runs.
        /// </summary>
        public struct SecurityOptions
        {
            /// <summary>
            /// Chaining to this() definitely assigns the struct first, which the language requires
            /// before the auto-property setters can be called in the constructor body.
            /// </summary>
            public SecurityOptions(string id, int scopeType) : this()
            {
                EmpId = id;
                // The cast does no range check: an input of 7 gives SecurityScope value 7 even if
                // no member has that value.
                Scope = (SecurityScope)scopeType;
            }

            public string EmpId { get; private set; }

            public SecurityScope Scope { get; private set; }
        }

        private string ClientID { get; set; }

        /// <summary>
        /// Shortcut with no pre-processor and integratedSecurity left false.
        /// </summary>
        public static string RegisterDevice(string DeviceId, string UserName, string Password, string AppId, int Crib)
        {
            return RegisterDevice(DeviceId, UserName, Password, AppId, Crib, null);
        }

        /// <summary>
        /// Fills a RegisterDataPortalClient with the device id and credentials, sets the app role
        /// and crib in context, lets the caller adjust the object, then saves it and returns the
        /// client token issued by the save.
        /// </summary>
        public static string RegisterDevice(string DeviceId, string UserName, string Password, string AppId, int Crib, 
            Action<RegisterDataPortalClient> preProcessor, bool integratedSecurity = false)
        {
            RegisterDataPortalClient data = RegisterDataPortalClient.Create();
            data.IntegratedSecurity = integratedSecurity;
            data.ClientAddress = DeviceId;
            data.EmployeeID = UserName;
            data.EmployeePassword = Password;
            // Enum.Parse accepts a member name or a numeric string such as "2", matches
            // case-sensitively and throws for an unknown name or a null AppId. A bad AppId
            // therefore fails before anything is saved.
            Csla.ApplicationContext.ClientContext["APPID"] = System.Enum.Parse(typeof(ContextHelper.ApplicationRoleType), AppId);
            ContextHelper.CurrentCrib = Crib;
            // The pre-processor runs after every field and context value is set, so it can
            // override any of them before Save.
            if (preProcessor != null)
            {
                preProcessor(data);
            }
            // Csla's Save returns a new object, so the reassignment is needed to read the token
            // and message the save produced.
            data = data.Save();
            // An empty token with a message such as "denied" throws with that message. An empty
            // token with no message is returned as is, so callers must also check for an empty
            // result.
            if (string.IsNullOrEmpty(data.ClientToken) && !(string.IsNullOrEmpty(data.Message)))
            {
                throw new System.InvalidOperationException(data.Message);
            }
            return data.ClientToken;
        }

        /// <summary>
        /// Reports server reachability as "True" or "False". Any exception from the ping is turned
        /// into "False" rather than propagated.
        /// </summary>
        public static string IsValidConnection()
        {
            bool valid;
            try
            {
                // Runs ServerPingCommand through the WORMapper with argument true and takes its
                // bool result.
                valid = Csla.WORMapper.CommandWithArg<bool, ServerPingCommand, bool>.Execute(true);
            }
            catch
            {
                valid = false;
            }
            return valid.ToString();
        }

        /// <summary>
        /// The shape of defaultValue chooses which typed cache lookup is used, and the result is
        /// turned back into a string.
        /// </summary>
        public static string GetGlobalSetting(string DeviceId, string Section, string Key, string defaultValue)
        {
            string returnValue;
            try
            {
                bool defaultAsBool;
                // Bool is tried before int: "true" uses the bool lookup and comes back as "True"
                // or "False", "15" uses the int lookup, and "1" fails bool.TryParse so it goes to
                // int. Anything else, such as "abc", is looked up as a string.
                bool isBool = bool.TryParse(defaultValue, out defaultAsBool);
                int defaultAsInt;
                bool isInt = int.TryParse(defaultValue, out defaultAsInt);
                if (isBool)
                    returnValue = GlobalSettingsCache.Get(Section, Key, defaultAsBool).ToString();
                else if (isInt)
                    returnValue = GlobalSettingsCache.Get(Section, Key, defaultAsInt).ToString();
                else
                    returnValue = GlobalSettingsCache.Get(Section, Key, defaultValue);
            }
            catch
            {
                throw;
            }

            return returnValue;
        }

        /// <summary>
        /// Returns one of three strings: "True" when a DeviceRouting row with this id exists,
        /// "False" when none does, and an empty string when the lookup throws.
        /// </summary>
        public static string IsValidDeviceId(string DeviceId)
        {
            String valid = bool.TrueString;
            try
            {
                // Single quotes are doubled before the id goes into the filter text, so O'Neil
                // becomes O''Neil. A null id is looked up as an empty string.
                DeviceRouting dr = Csla.WORMapper.WORMapperBusinessBase<DeviceRouting>.
                    GetFirst(string.Format("DeviceId = '{0}'", (DeviceId ?? string.Empty).Replace("'", "''")));


                if (dr == null)
                {
                    valid = bool.FalseString;
                }
            }
            catch
            {
                valid = string.Empty;
            }
            return valid;
        }

        /// <summary>
        /// Answers whether the device's licensing check passes, as "True" or "False".
        /// </summary>
        public static string IsValidEDrawerLicense(String DeviceId)
        {
            // The role is fixed to CMVend here, overwriting whatever APPID the context held.
            Csla.ApplicationContext.ClientContext["APPID"] = ContextHelper.ApplicationRoleType.CMVend;

            bool validSession;

            // Initialize runs outside the try, so its exceptions propagate directly. Exceptions
            // from CheckLicensing are rethrown.
            XMLMobileManager xmlManager = 
                new XMLMobileManager(DeviceId);
            xmlManager.Initialize();

            try
            {
                validSession = xmlManager.CheckLicensing();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return validSession.ToString();
        }

        /// <summary>
        /// Shortcut with an empty modifier, so the plain sharedSecret is the encryption secret.
        /// </summary>
        public static string GenerateSessionKey(string DeviceId, ref string IpAddress,string AppId, string Token, out DeviceRouting routing)
        {
            return GenerateSessionKey(DeviceId, ref IpAddress, AppId, Token, string.Empty, out routing);
        }

        /// <summary>
        /// Validates the token, loads the device's routing record and encrypts "DeviceId/IpAddress"
        /// as the session key. On any failed check it returns an empty string with routing left
        /// null. IpAddress is passed by ref but not changed here.
        /// </summary>
        public static string GenerateSessionKey(string DeviceId, ref string IpAddress, string AppId, string Token, string modifier, out DeviceRouting routing)
        {
            string SessionID = string.Empty;
            routing = null;
            // Only tokens of the form "0" followed by a hash are considered; anything else is
            // rejected without a lookup.
            if (!string.IsNullOrEmpty(Token) && Token.StartsWith("0"))
            {
                String g = Token.Substring(1);

                object appId = Enum.Parse(typeof(ContextHelper.ApplicationRoleType), AppId);

                // For device "ab12" and an AppId whose enum value is 3, the expected hash is taken
                // over "AB12/3". Upper-casing makes the device id case-insensitive here, and a
                // null DeviceId throws at ToUpperInvariant.
                String tokenData = Encryption.HashAsciiString(DeviceId.ToUpperInvariant() + "/" + ((int)appId).ToString());

                // String.Equals is ordinal and case-sensitive, so the hash text must match
                // exactly.
                if (g.Equals(tokenData))
                {
                    // The routing key uses DeviceId as given, not upper-cased, for example
                    // "RDC:ab12".
                    DeviceRouting dr = Csla.WORMapper.WORMapperBusinessBase<DeviceRouting>.Get(string.Format("RDC:{0}", DeviceId));


                    // DeviceInactive is nullable; a null value counts as active.
                    if (dr != null && !dr.DeviceInactive.GetValueOrDefault(false))
                    {
                        // A modifier is appended to the secret, not used as salt. Modifier "m"
                        // encrypts with sharedSecret + "/m", and DecryptStringAES given that same
                        // combined secret reverses it.
                        SessionID = XmlDataObject.EncryptStringAES(DeviceId + @"/" + IpAddress, string.IsNullOrEmpty(modifier) ? sharedSecret : sharedSecret + @"/" + modifier);
                        routing = dr;
                    }
                }
            }
            return SessionID;
        }

        /// <summary>
        /// Same token and routing checks as GenerateSessionKey, but only DeviceId is encrypted and
        /// the IP address plays no part.
        /// </summary>
        public static string GenerateShortSessionKey(string DeviceId, string AppId, string Token, string modifier, out DeviceRouting routing)
        {
            string SessionID = string.Empty;
            routing = null;
            if (!string.IsNullOrEmpty(Token) && Token.StartsWith("0"))
            {
                String g = Token.Substring(1);

                object appId = Enum.Parse(typeof(ContextHelper.ApplicationRoleType), AppId);

                String tokenData = Encryption.HashAsciiString(DeviceId.ToUpperInvariant() + "/" + ((int)appId).ToString());

                if (g.Equals(tokenData))
                {
                    DeviceRouting dr = Csla.WORMapper.WORMapperBusinessBase<DeviceRouting>.Get(string.Format("RDC:{0}", DeviceId));


                    if (dr != null && !dr.DeviceInactive.GetValueOrDefault(false))
                    {
                        // Here the modifier becomes the ASCII salt rather than part of the secret.
                        // Rfc2898DeriveBytes rejects salts shorter than 8 bytes, so a modifier
                        // such as "abc" throws. DecryptStringAES always uses _salt, so it cannot
                        // reverse a key made with a modifier.
                        SessionID = XmlDataObject.EncryptStringAES(DeviceId, sharedSecret, string.IsNullOrEmpty(modifier) ? _salt : System.Text.Encoding.ASCII.GetBytes(modifier));
                        routing = dr;
                    }
                }
            }
            return SessionID;
        }


        //Encrypt an input string
        public static string EncryptStringAES(string plainText, string sharedSecret)
        {
            return EncryptStringAES(plainText, sharedSecret, _salt);
        }

        /// <summary>
        /// Null and empty inputs both throw ArgumentNullException. Because the IV is derived from
        /// the secret and salt rather than generated at random, the same plaintext, secret and salt
        /// always produce the same Base64 output.
        /// </summary>
        public static string EncryptStringAES(string plainText, string sharedSecret, byte[] salt)
        {
            if (string.IsNullOrEmpty(plainText))
                throw new ArgumentNullException("plainText");
            if (string.IsNullOrEmpty(sharedSecret))
                throw new ArgumentNullException("sharedSecret");

            string outStr = null;                       // Encrypted string to return
            RijndaelManaged aesAlg = null;              // RijndaelManaged object used to encrypt the data.

            try
            {
                // generate the key from the shared secret and the salt
                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, salt);
                // Create a RijndaelManaged object
                aesAlg = new RijndaelManaged();
                // RijndaelManaged defaults to a 256-bit key and 128-bit block, so 32 key bytes are
                // drawn and then 16 IV bytes from the same derived stream. Swapping the two calls
                // changes both values and breaks decryption of existing strings.
                aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                aesAlg.IV = key.GetBytes(aesAlg.BlockSize / 8);

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for encryption.
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    // Disposing the writer flushes the text as UTF-8 into the CryptoStream, and
                    // disposing that writes the final padded block. ToArray must therefore run
                    // after both inner usings close.
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }
                    }
                    // A 10-byte plaintext pads to one 16-byte block, which encodes to 24 Base64
                    // characters. MemoryStream.ToArray still works after the CryptoStream has
                    // disposed the stream.
                    outStr = Convert.ToBase64String(msEncrypt.ToArray());
                }
            }
            finally
            {
                // Clear the RijndaelManaged object.
                if (aesAlg != null)
                    aesAlg.Clear();
            }

            // Return the encrypted bytes from the memory stream.
            return outStr;
        }

        //AES encryption helper methods.
        public static string DecryptStringAES(string cipherText, string sharedSecret)
        {
            // Mirrors EncryptStringAES but always uses _salt, so it only reverses strings
            // encrypted with the default salt and the same secret. Input that is not Base64 throws
            // FormatException.
            if (string.IsNullOrEmpty(cipherText))
                throw new ArgumentNullException("cipherText");
            if (string.IsNullOrEmpty(sharedSecret))
                throw new ArgumentNullException("sharedSecret");

            // Declare the RijndaelManaged object
            // used to decrypt the data.
            RijndaelManaged aesAlg = null;

            // Declare the string used to hold
            // the decrypted text.
            string plaintext = null;

            try
            {
                // generate the key from the shared secret and the salt
                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, _salt);

                // Create a RijndaelManaged object
                // with the specified key and IV.
                aesAlg = new RijndaelManaged();
                // Key and IV must be drawn in the same order and sizes as in EncryptStringAES to
                // reproduce the same values.
                aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                aesAlg.IV = key.GetBytes(aesAlg.BlockSize / 8);

                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for decryption.
                using (MemoryStream msDecrypt = new MemoryStream(Convert.FromBase64String(cipherText)))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {

                            // Read the decrypted bytes from the decrypting stream
                            // and place them in a string.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            finally
            {
                // Clear the RijndaelManaged object.
                if (aesAlg != null)
                    aesAlg.Clear();
            }

            return plaintext;
        }


        /// <summary>
        /// Default salt and secret used by every session key. The static initializers run before
        /// any static method of the class executes, so the fields are set despite appearing after
        /// their uses. Changing either value makes all previously issued keys undecryptable.
        /// </summary>
        private static byte[] _salt = System.Text.Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");
        private static string sharedSecret = "SHARED_SECRET_PLACEHOLDER";


        /// <summary>
        /// Returns the XML list of employees holding the given function, as produced by ExtractXml.
        /// </summary>
        public static String FetchEmpSecurityList(string functionGroup, string function)
        {
            var dataProvider = Csla.WORMapper.DatabaseHelper.GetProvider();

            // Either Oracle provider selects the Oracle query; every other provider gets the SQL
            // Server text.
            bool oracle = dataProvider.Provider == WelsaZa.Provider.Oracle |
                          dataProvider.Provider == WelsaZa.Provider.OracleManaged;

            String query = oracle ? OracleFilter : SQLFilter;

            // The two values go in as query parameters for {0} and {1} against the connection
            // named "Base".
            DataTable values = Csla.WORMapper.SQLCommandDataTableParams.Execute(query, "Base", new Object[] { functionGroup, function });

            return ExtractXml(oracle, values).ToString();
        }

        /// <summary>
        /// Writes a SECURITYOPTIONS element containing one SECURITYOPTION per row, each with EmpId
        /// from column 0 and Scope from column 1. An empty table yields only the outer element.
        /// </summary>
        private static StringWriter ExtractXml(bool oracle, DataTable dt)
        {
            StringWriter sw = new StringWriter();

            ValviVik.PrireZa.BOL.Util.WxXmlDocument doc = new ValviVik.PrireZa.BOL.Util.WxXmlDocument();
            doc.MyStringWriter = sw;
            // Push and pop calls are nested in matching order around each row and around the whole
            // list.
            doc.XmlPush("SECURITYOPTIONS");
            foreach(DataRow result in dt.Rows)
            {
                doc.XmlPush("SECURITYOPTION");
                String id = result.ItemArray[0].ToString();
                doc.XmlWrite("EmpId", id);

                //Oracle db will come in as decimal
                //SQL as byte
                int val = oracle ? (int)(decimal)result.ItemArray[1] : (byte)result.ItemArray[1];
                // An Oracle decimal 1 unboxes to decimal and casts to int, giving "1"; a SQL
                // Server byte 0 gives "0". Any other boxed type in column 1, including DBNull,
                // throws InvalidCastException.
                doc.XmlWrite("Scope", val.ToString());
                doc.XmlPop("SECURITYOPTION");
            }
            doc.XmlPop("SECURITYOPTIONS");
            // Closing a StringWriter keeps its buffer, so the caller's ToString still returns the
            // full XML.
            doc.MyStringWriter.Close();          
     
            return sw;
        }
    }
}
