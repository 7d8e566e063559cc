/*
 * Turns XML sent by mobile clients into saved entities. The two AddEmployee overloads each read
 * one employee record and save it: the first reads child elements and only creates, the second
 * reads attributes, creates or updates, and ties the employee to a crib. ExecuteXMLUpdates handles
 * any table generically. It finds the entity type from the table name, loads or creates a row by
 * primary key through reflection, and copies attribute values onto typed properties before
 * updating in a "Base" transaction. AddTransaction first checks licensing through a lazily built
 * license manager that all callers share, then saves one transaction set from the XML.
 * XMLMobileManager is a license manager whose machine ID adds a qualifier to the machine name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Csla.WORMapper;
using Newtonsoft.Json;
using ValviVik.PrireZa.BOL.ATR;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using EMPLOYEE = ValviVik.PrireZa.Data.EMPLOYEE;

namespace ValviVik.PrireZa.BOL.Mobile
{
    /// <summary>
    /// Command whose three arguments are, in order, a table name, a flag allowing new rows, and the
    /// XML payload. These are the parameters of ExecuteXMLUpdates, and Execute reads them back from
    /// Argument, Argument2 and Argument3.
    /// </summary>
    [Serializable]
    public class XmlDataUpdateCommand : TransactionalCommand<XmlDataUpdateCommand, string, bool, string>
    {
        /// <summary>
        /// Static, so one manager serves every caller in the process. It stays null until the
        /// LicenseManager property first builds and initializes it.
        /// </summary>
        public static CMLicenseManager _licensemanager = null;

        public XmlDataUpdateCommand()
        {
            // With automatic begin off, the only transaction in the update path is the one
            // UpdateValues opens explicitly around the entity's Update call.
            AutoBeginTrans = false;
        }

        public string XMLResult { get; protected set; }

        /// <summary>
        /// Reads the first EMPLOYEE element, whose fields are child elements, and creates an
        /// employee only when no match exists. It returns the Id of either the matched or the new
        /// employee.
        /// </summary>
        public static string AddEmployee(string XMLData)
        {
            XDocument doc = XDocument.Parse(XMLData);
            if (doc != null)
            {
                var newEmployeeElements = from x in doc.Descendants("EMPLOYEE")
                                          select new
                                          {
                                              // ID and NAME are read through Value, so a missing
                                              // child element throws NullReferenceException. For
                                              // every other field the explicit string cast yields
                                              // null when the element is absent, and that null
                                              // becomes an empty string.
                                              Id = x.Element("ID").Value,
                                              Name = x.Element("NAME").Value,
                                              User1 = (string) x.Element("USER1") ?? string.Empty,
                                              User2 = (string) x.Element("USER2") ?? string.Empty,
                                              User3 = (string) x.Element("USER3") ?? string.Empty,
                                              User4 = (string) x.Element("USER4") ?? string.Empty,
                                              User5 = (string) x.Element("USER5") ?? string.Empty,
                                              User6 = (string) x.Element("USER6") ?? string.Empty,
                                              Password = (string) x.Element("EMPLOYEEPASSWORD") ?? string.Empty,
                                              BadgeNumber = (string) x.Element("BADGENUMBER") ?? string.Empty,
                                              EmployeeFodControl = (string) x.Element("EMPLOYEEFODCONTROL") ?? string.Empty,
                                              AllowableOptions = (string) x.Element("ALLOWOPTIONS") ?? string.Empty,
                                              AccessCode = (string) x.Element("ACCESSCODE") ?? string.Empty,
                                              AccessCodeEx = (string) x.Element("ACCESSCODEEX") ?? string.Empty,
                                              EmployeeLocalID = (string) x.Element("EMPLOYEELOCALID") ?? string.Empty,
                                              EmployeeSiteID = (string) x.Element("EMPLOYEESITEID") ?? string.Empty,
                                              EmployeeEmailAddress = (string) x.Element("EMPLOYEEEMAILADDRESS") ?? string.Empty,
                                              Supervisor = (string) x.Element("SUPERVISOR") ?? string.Empty,
                                              EmployeeInactive = (string) x.Element("EMPLOYEEINACTIVE") ?? string.Empty,
                                              PasswordExpiration = (string) x.Element("PASSWORDEXPIRATION") ?? string.Empty,
                                          };
                // Only the first EMPLOYEE element is used; any later ones in the document are
                // ignored.
                var avm = newEmployeeElements.FirstOrDefault();
                // A row matches when the incoming ID equals either its ID or its EMPLOYEELOCALID,
                // and its badge number and site ID also match. Empty strings are compared as
                // values, so an empty incoming badge matches only rows with an empty badge.
                EMPLOYEE employeeExists = EMPLOYEE.GetFirst(
                    "(ID = {0} OR EMPLOYEELOCALID = {0}) AND BadgeNumber = {1} AND EmployeeSiteID = {2}", "ID", avm.Id,
                    avm.BadgeNumber, avm.EmployeeSiteID);
                // An existing match is returned as it is; none of its fields are updated from the
                // XML.
                if (employeeExists == null)
                {
                    // NAME is treated as "Last,First". "Smith,John" gives LastName "Smith" and
                    // FirstName "John". "Smith" gives an empty FirstName. "Smith, John" keeps the
                    // leading space in FirstName, since nothing is trimmed. Name always keeps the
                    // full string.
                    string[] arrayNAME = avm.Name.Split(',');
                    EMPLOYEE EMP = EMPLOYEE.Create();
                    // The new Id comes from EMPLOYEELOCALID, not from ID. The incoming ID only
                    // takes part in the lookup above.
                    EMP.Id = avm.EmployeeLocalID;
                    EMP.LastName = arrayNAME[0].ToString();
                    EMP.FirstName = arrayNAME.Length > 1 ? arrayNAME[1].ToString() : string.Empty;
                    EMP.Name = avm.Name;
                    EMP.User1 = avm.User1;
                    EMP.User2 = avm.User2;
                    EMP.User3 = avm.User3;
                    EMP.User4 = avm.User4;
                    EMP.User5 = avm.User5;
                    EMP.User6 = avm.User6;

                    // The plain password is not written to a field here. It goes to a
                    // PasswordChanger built with a credential for the new employee, and that
                    // changer is attached to the employee before the save.
                    PasswordChanger pc = PasswordChanger.Create();
                    pc.NewPasswd = avm.Password;
                    pc.Credential = WxCredential.Create(EMP, false);
                    EMP.PasswordChanger = pc;
                    EMP.BadgeNumber = avm.BadgeNumber;
                    EMP.Supervisor = avm.Supervisor;
                    EMP.EmployeeLocalID = avm.EmployeeLocalID;
                    EMP.EmployeeSiteID = avm.EmployeeSiteID;
                    // An empty value keeps whatever Create set. A non-empty value must parse as 0
                    // to 255, or Convert throws FormatException or OverflowException and nothing
                    // is saved.
                    EMP.EmployeeInactive = string.IsNullOrEmpty(avm.EmployeeInactive) ? EMP.EmployeeInactive : Convert.ToByte(avm.EmployeeInactive);
                    EMP.EmployeeFODControl = string.IsNullOrEmpty(avm.EmployeeFodControl) ? EMP.EmployeeFODControl : Convert.ToByte(avm.EmployeeFodControl);
                    // Save returns the persisted instance, so the Id returned below comes from the
                    // saved row.
                    employeeExists = EMP.Save();
                }

                return employeeExists.Id;
            }
            else
            {
                return "ERROR - Id was not found";
            }
        }

        /// <summary>
        /// Reads the first Employee element, whose fields are attributes, then updates the matching
        /// employee or creates one and links it to the given crib. It returns the saved Id and
        /// Password.
        /// </summary>
        public static string[] AddEmployee(string crib, string XMLData)
        {
            XDocument doc = XDocument.Parse(XMLData);
            if (doc != null)
            {
                var newEmployeeElements = from x in doc.Descendants("Employee")
                                          select new
                                          {
                                              // ID is a required attribute and throws when absent.
                                              // Each other attribute is cast from FirstOrDefault,
                                              // which is null when the attribute is missing, and
                                              // then defaults to an empty string.
                                              Id = x.Attribute("ID").Value,
                                              Name = (string) x.Attributes("NAME").FirstOrDefault() ?? string.Empty,
                                              User1 = (string) x.Attributes("USER1").FirstOrDefault() ?? string.Empty,
                                              User2 = (string) x.Attributes("USER2").FirstOrDefault() ?? string.Empty,
                                              User3 = (string) x.Attributes("USER3").FirstOrDefault() ?? string.Empty,
                                              User4 = (string) x.Attributes("USER4").FirstOrDefault() ?? string.Empty,
                                              User5 = (string) x.Attributes("USER5").FirstOrDefault() ?? string.Empty,
                                              User6 = (string) x.Attributes("USER6").FirstOrDefault() ?? string.Empty,
                                              Password =
                                                  (string) x.Attributes("EMPLOYEEPASSWORD").FirstOrDefault() ??
                                                  string.Empty,
                                              BadgeNumber = (string) x.Attributes("BADGENUMBER").FirstOrDefault() ??
                                                            string.Empty,
                                              EmployeeFodControl =
                                                  (string) x.Attributes("EMPLOYEEFODCONTROL").FirstOrDefault() ??
                                                  string.Empty,
                                              AllowableOptions =
                                                  (string) x.Attributes("ALLOWOPTIONS").FirstOrDefault() ??
                                                  string.Empty,
                                              AccessCode = (string) x.Attributes("ACCESSCODE").FirstOrDefault() ??
                                                           string.Empty,
                                              AccessCodeEx = (string) x.Attributes("ACCESSCODEEX").FirstOrDefault() ??
                                                             string.Empty,
                                              EmployeeLocalID =
                                                  (string) x.Attributes("EMPLOYEELOCALID").FirstOrDefault() ??
                                                  string.Empty,
                                              EmployeeSiteID = (string) x.Attributes("EMPLOYEESITEID").FirstOrDefault() ??
                                                               string.Empty,
                                              EmployeeEmailAddress =
                                                  (string) x.Attributes("EMPLOYEEEMAILADDRESS").FirstOrDefault() ??
                                                  string.Empty,
                                              Supervisor = (string) x.Attributes("SUPERVISOR").FirstOrDefault() ??
                                                           string.Empty,
                                              EmployeeInactive =
                                                  (string) x.Attributes("EMPLOYEEINACTIVE").FirstOrDefault() ??
                                                  string.Empty,
                                              PasswordExpiration =
                                                  (string) x.Attributes("PASSWORDEXPIRATION").FirstOrDefault() ??
                                                  string.Empty,
                                          };
                var avm = newEmployeeElements.FirstOrDefault();
                EMPLOYEE employee = null;
                Data.Crib cribAssignment = null;

                // The crib text goes through Convert.ToInt32: null becomes 0 and non-numeric text
                // throws FormatException. When no crib row matches, cribAssignment stays null.
                cribAssignment = Crib.GetFirst("Crib={0}", string.Empty, System.Convert.ToInt32(crib));
                
                if (GlobalSettingsCache.EnableSiteFiltering)
                {
                    employee = EMPLOYEE.GetFirst("ID = {0}", "ID", avm.Id);
                }
                else
                {
                    employee = EMPLOYEE.GetFirst("ID = {0}", "ID", avm.Id);
                }

                // If no employee has this ID, a new one is created before any fields are copied.
                if (employee == null)
                {
                    employee = EMPLOYEE.Create();

                    // The second lookup passes an empty second argument instead of "ID". Only when
                    // it also finds nothing does the new employee take the incoming ID; otherwise
                    // it keeps what Create gave it.
                    if (EMPLOYEE.GetFirst("ID = {0}", string.Empty, avm.Id) == null)
                    {
                        employee.Id = avm.Id;
                    }
                }

                // The same "Last,First" split as the first overload, but here it also runs for
                // existing employees, overwriting their names. A missing NAME attribute gives an
                // empty LastName.
                string[] arrayNAME = avm.Name.Split(',');
                employee.LastName = arrayNAME[0].ToString();
                employee.FirstName = arrayNAME.Length > 1 ? arrayNAME[1].ToString() : string.Empty;
                employee.Name = avm.Name;
                employee.User1 = avm.User1;
                employee.User2 = avm.User2;
                employee.User3 = avm.User3;
                employee.User4 = avm.User4;
                employee.User5 = avm.User5;
                employee.User6 = avm.User6;
                // Written directly on every call, so a missing password attribute stores an empty
                // string, including on an existing employee.
                employee.EmployeePassword = avm.Password;
                // Expiration changes only when supplied. Convert.ToDateTime parses with the
                // current culture, so the text format must suit the server's culture.
                if (!string.IsNullOrEmpty(avm.PasswordExpiration))
                {
                    employee.PasswordExpiration = System.Convert.ToDateTime(avm.PasswordExpiration);
                }

                // Badge, email and supervisor are overwritten on each call, and absent attributes
                // become empty strings.
                employee.BadgeNumber = avm.BadgeNumber;
                employee.EmployeeEMailAddress = avm.EmployeeEmailAddress;
                employee.Supervisor = avm.Supervisor;

                // The site comes from the crib's SiteID; the EMPLOYEESITEID attribute is never
                // used here. With no crib found, the site stays as it was.
                if (cribAssignment != null)
                {
                    employee.EmployeeSiteID = cribAssignment.SiteID;
                }

                // Inactive and FOD flags change only when given, and each must parse as a byte
                // from 0 to 255.
                if (!string.IsNullOrEmpty(avm.EmployeeInactive))
                {
                    employee.EmployeeInactive = System.Convert.ToByte(avm.EmployeeInactive);
                }
                
                if (!string.IsNullOrEmpty(avm.EmployeeFodControl))
                {
                    employee.EmployeeFODControl = System.Convert.ToByte(avm.EmployeeFodControl);
                }

                // Add the crib 
                employee.AddCrib(cribAssignment);
                // AddCrib runs before Save, so the crib link is persisted together with the
                // employee fields.
                employee = employee.Save();

                // Two-element result: index 0 is the Id and index 1 is the Password, both read
                // from the saved instance.
                return new string[] {employee.Id, employee.Password};
            }
            else
            {
                // Else path: a one-element array holding a message instead of the Id and password
                // pair.
                return new string[] {"No Id added"};
            }
        }

        /// <summary>
        /// Static entry point that runs the command with the table name, add flag and XML, then
        /// returns its XMLResult.
        /// </summary>
        public static string ExecuteXMLUpdates(string tableName, bool bAllowAdd, string XMLData)
        {
            var cmd = Execute(tableName, bAllowAdd, XMLData);          
            return cmd.XMLResult;
        }

        protected override void Execute(TransactionContext context)
        {
            string tableName = Argument;
            bool bAllowAdd = Argument2;
            string strXMLData = Argument3;
            // The table name picks the entity type, and DataHelper gives the name of that type's
            // primary key property, which is matched against attribute names below.
            Type entity = DataHelper.Global.GetEntityType(tableName);
            string primaryKey = DataHelper.GetPrimaryKey(entity);
            object _obj = null;
            // Parse the data and grab the values we need
            XDocument doc = XDocument.Parse(strXMLData);

            if (doc != null)
            {
                // Every attribute of every element named after the table is flattened into one
                // name and value sequence. Names are upper-cased with the invariant culture. For
                // example, <ITEM ID="5" DESC="x"/> gives ("ID","5") and ("DESC","x"). If several
                // such elements are present, all their attributes go into this one list.
                IEnumerable<XmlDataObject> newList = doc.Descendants(tableName).Attributes().Select(x => new XmlDataObject() { propertyName = x.Name.ToString().ToUpperInvariant(), propertyValue = (string)x });
                // The key attribute is matched case-insensitively; if it repeats, the first
                // occurrence wins.
                var firstVal = newList.FirstOrDefault(x => x.propertyName.Equals(primaryKey, StringComparison.CurrentCultureIgnoreCase));
                if (firstVal != null)
                {
                    // Calls the entity's public static Get through reflection, passing the key as
                    // a string. If the type has no such method, _obj stays null.
                    _obj = MethodCaller.CallMethodIfImplemented(entity, "Get", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public, firstVal.propertyValue);
                }

                // No key attribute, or no stored row for it. A new row is created only when adds
                // are allowed; otherwise the command returns without changing anything.
                if (_obj == null)
                {
                    if (!bAllowAdd)
                    {
                        return;
                    }
                    _obj = MethodCaller.CallMethodIfImplemented(entity, "Create", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                }

                // Matches on Contains, so any attribute whose name includes UPDATEDATE counts,
                // such as LASTUPDATEDATE. The first such attribute is used.
                var updDate = newList.FirstOrDefault(x => x.propertyName.Contains("UPDATEDATE"));

                // Without a usable update date, the values are always applied. With one, they are
                // applied only when the stored date is missing or older.
                if (updDate != null && !string.IsNullOrEmpty(updDate.propertyValue))
                {
                    // Reads the current value of the property with the same name as the date
                    // attribute. A new object, or an unset date, gives null and the update goes
                    // ahead.
                    var oldVal = ReflectHelper.GetPropertyValue(_obj, updDate.propertyName);
                    if (oldVal != null)
                    {
                        // Both sides go through Convert.ToDateTime. An incoming date equal to the
                        // stored one is not later, so the row is left unchanged.
                        if (Convert.ToDateTime(updDate.propertyValue) > Convert.ToDateTime(oldVal))
                        {
                            UpdateValues(_obj, newList);
                        }
                    }
                    else
                    {
                        UpdateValues(_obj, newList);
                    }
                }
                else
                {
                    UpdateValues(_obj, newList);
                }
            }
        }

        /// <summary>
        /// For each attribute it finds the public instance property of that name and converts the
        /// text to the property's type. Only string, DateTime?, Int16, Int16?, Int32?, Byte?,
        /// Decimal?, Boolean and Boolean? are handled; attributes of any other property type, such
        /// as plain Int32 or DateTime, are skipped silently. It then saves the object in a
        /// transaction.
        /// </summary>
        private void UpdateValues(object obj, IEnumerable<XmlDataObject> list)
        {
            foreach (var xdo in list)
            {
                if (obj != null)
                {
                    var propertyInfo = ReflectHelper.GetProperty(obj.GetType(), xdo.propertyName.ToString(), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                    if (propertyInfo != null)
                    {
                        // String properties get the raw attribute text, including empty strings,
                        // but only when they have a setter.
                        if (propertyInfo.PropertyType.Equals(typeof(string)) && propertyInfo.CanWrite)
                        {
                            propertyInfo.SetValue(obj, xdo.propertyValue, null);
                        }
                        else if (propertyInfo.PropertyType.Equals(typeof(DateTime?)))
                        {
                            // An empty attribute clears a nullable date to null, and any other
                            // text is parsed with the current culture.
                            if (xdo.propertyValue == string.Empty)
                            {
                                propertyInfo.SetValue(obj, null, null);
                            }
                            else
                            {
                                propertyInfo.SetValue(obj, System.Convert.ToDateTime(xdo.propertyValue), null);
                            }
                        }
                        else if (propertyInfo.PropertyType.Equals(typeof(System.Int16)) && propertyInfo.CanWrite)
                        {
                            // Nullable or not, numeric properties go through Convert, so an empty
                            // attribute throws FormatException instead of setting null. Values out
                            // of range throw OverflowException.
                            propertyInfo.SetValue(obj, System.Convert.ToInt16(xdo.propertyValue), null);
                        }
                        else if (propertyInfo.PropertyType.Equals(typeof(System.Int16?)) && propertyInfo.CanWrite)
                        {
                            propertyInfo.SetValue(obj, System.Convert.ToInt16(xdo.propertyValue), null);
                        }
                        else if (propertyInfo.PropertyType.Equals(typeof(System.Int32?)) && propertyInfo.CanWrite)
                        {
                            propertyInfo.SetValue(obj, System.Convert.ToInt32(xdo.propertyValue), null);
                        }
                        else if (propertyInfo.PropertyType.Equals(typeof(Byte?)) && propertyInfo.CanWrite)
                        {
                            propertyInfo.SetValue(obj, System.Convert.ToByte(xdo.propertyValue), null);
                        }
                        else if (propertyInfo.PropertyType.Equals(typeof(Decimal?)))
                        {
                            // Dollar signs are removed and the rest is parsed with the invariant
                            // culture, so "$1,234.50" becomes 1234.50. A comma used as the decimal
                            // separator is not read as one.
                            propertyInfo.SetValue(obj, System.Convert.ToDecimal(xdo.propertyValue.Replace("$", string.Empty), System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (propertyInfo.PropertyType.Equals(typeof(System.Boolean)) && propertyInfo.CanWrite)
                        {
                            // Convert.ToBoolean accepts only "True" or "False", in any letter
                            // case; "1" or "yes" throws FormatException.
                            propertyInfo.SetValue(obj, System.Convert.ToBoolean(xdo.propertyValue), null);
                        }
                        else if (propertyInfo.PropertyType.Equals(typeof(System.Boolean?)) && propertyInfo.CanWrite)
                        {
                            propertyInfo.SetValue(obj, System.Convert.ToBoolean(xdo.propertyValue), null);
                        }
                    }
                }
            }

            try
            {
                // The object must implement ISimpleTransaction, or the cast throws
                // InvalidCastException. Its Update runs inside a transaction on the "Base"
                // connection.
                TransactionContext.ExecuteInTransaction("Base", ((ISimpleTransaction)obj).Update);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Records device transactions. It tags the client context and checks the license, then
        /// turns each AtrLiteTrans element into an ATRTransaction in one set and saves the set. It
        /// returns "True" only after a save, and "False" when no record was added.
        /// </summary>
        public static string AddTransaction(String DeviceId, String XmlTransData)
        {
            // Set before the license check so the client context carries this application role
            // into the calls that follow.
            Csla.ApplicationContext.ClientContext["APPID"] = ContextHelper.ApplicationRoleType.CMVend;

            // Each call sets a fresh random Guid as the machine qualifier before checking. The
            // license message is not returned to the caller.
            if (!CheckLicensing(Guid.NewGuid(), out string licenseMessage))
            {
                return "License Needed!";
            }

            bool bRet = false;
            // Parse the data and grab the values we need
            XDocument doc = XDocument.Parse(XmlTransData);
            if (doc != null)
            {
                // No defaults are applied here, so a missing attribute stays null. Convert then
                // turns a null Id or Quantity into 0, a null Mode into 0 and a null TransTime into
                // DateTime.MinValue.
                var newTransElements = from x in doc.Descendants("AtrLiteTrans")
                                       select new
                                       {
                                           EmployeeID = (string) x.Attributes("EmployeeID").FirstOrDefault(),
                                           IssuedTo = (string) x.Attributes("IssuedTo").FirstOrDefault(),
                                           CribBin = (string) x.Attributes("CribBin").FirstOrDefault(),
                                           Item = (string) x.Attributes("Item").FirstOrDefault(),
                                           User1 = (string) x.Attributes("User1").FirstOrDefault(),
                                           User2 = (string) x.Attributes("User2").FirstOrDefault(),
                                           User3 = (string) x.Attributes("User3").FirstOrDefault(),
                                           User4 = (string) x.Attributes("User4").FirstOrDefault(),
                                           User5 = (string) x.Attributes("User5").FirstOrDefault(),
                                           User6 = (string) x.Attributes("User6").FirstOrDefault(),
                                           Id = (string) x.Attributes("ID").FirstOrDefault(),
                                           RFIDNo = (string) x.Attributes("RFIDNo").FirstOrDefault(),
                                           OtherRfidNo = (string) x.Attributes("OtherRfidNo").FirstOrDefault(),
                                           SerialID = (string) x.Attributes("SerialID").FirstOrDefault(),
                                           Quantity = (string) x.Attributes("Quantity").FirstOrDefault(),
                                           TransTime = (string) x.Attributes("TransTime").FirstOrDefault(),
                                           WONumber = (string) x.Attributes("WONo").FirstOrDefault(),
                                           Mode = (string) x.Attributes("Mode").FirstOrDefault(),
                                           UpdateStatus = (string) x.Attributes("UpdateStatus").FirstOrDefault()
                                       };

                // One set per call, stamped with the device ID; every accepted record goes into
                // it.
                ATRTransactionSet atrTransactionSet = ATRTransactionSet.Create();
                atrTransactionSet.DeviceID = DeviceId;

                WxIdentity identity = null;
                foreach (var avm in newTransElements.ToList())
                {
                    ATRTransaction transactionRecord = ATRTransaction.Create();
                    transactionRecord.EmployeeID = avm.EmployeeID;
                    transactionRecord.IssuedTo = avm.IssuedTo;
                    // The element's ID attribute becomes the record's sequence number on the
                    // device.
                    transactionRecord.DeviceSequenceNo = Convert.ToInt32(avm.Id);
                    transactionRecord.SerialID = avm.SerialID;
                    // When CribBin is missing but SerialID is given, the bin is taken from the
                    // stored serial record instead.
                    if (string.IsNullOrEmpty(avm.CribBin) && !string.IsNullOrEmpty(avm.SerialID))
                    {
                        transactionRecord.CribBin = ItemSerial.GetField<string>("CribBin", avm.SerialID);
                    }
                    else
                    {
                        transactionRecord.CribBin = avm.CribBin;
                    }
                    // The crib is always derived from the resolved CribBin and never read from the
                    // XML.
                    transactionRecord.Crib = STATION.CribOf(transactionRecord.CribBin);
                    transactionRecord.Quantity = Convert.ToInt32(avm.Quantity);
                    transactionRecord.TransDate = Convert.ToDateTime(avm.TransTime);
                    // Mode is parsed as a byte and cast to the enum. Numbers with no matching enum
                    // member still cast without error.
                    transactionRecord.TransType = (ATRTransType)(Convert.ToByte(avm.Mode));
                    transactionRecord.User1 = avm.User1;
                    transactionRecord.User2 = avm.User2;
                    transactionRecord.User3 = avm.User3;
                    transactionRecord.User4 = avm.User4;
                    transactionRecord.User5 = avm.User5;
                    transactionRecord.User6 = avm.User6;

                    // Records that are not savable are dropped silently and are neither added nor
                    // reported.
                    if (transactionRecord.IsSavable)
                    {
                        // Every savable record needs an existing employee. A missing one throws,
                        // and since saving happens only after the loop, nothing from this call is
                        // stored.
                        EMPLOYEE emp = EMPLOYEE.Get(avm.EmployeeID);

                        if (emp != null)
                        {
                            // Each accepted record logs in as its own employee, so the set is
                            // saved under the identity of the last accepted record.
                            identity = WxIdentity.GetUserIdentity(emp);
                            WxPrincipal.Login(identity);

                            atrTransactionSet.TransactionList.Add(transactionRecord);
                        }
                        else
                        {
                            throw new Exception("Employee not found!");
                        }
                    }
                }

                // A save happens only when at least one record was accepted; an empty set leaves
                // bRet false.
                if (atrTransactionSet.TransactionList != null && atrTransactionSet.TransactionList.Count > 0)
                {
                    if (identity != null)
                    {
                        atrTransactionSet = atrTransactionSet.Save();
                        bRet = true;
                    }
                    else
                    {
                        throw new Exception("Transaction List not saved!");
                    }
                }
            }

            // bool.ToString returns "True" or "False".
            return bRet.ToString();
        }

        /// <summary>
        /// On first access it builds and initializes the shared manager, then returns the same
        /// instance on every later call.
        /// </summary>
        public static CMLicenseManager LicenseManager
        {
            get
            {
                if (_licensemanager == null)
                {
                    _licensemanager = new CMLicenseManager();
                    _licensemanager.Initialize();
                }

                return _licensemanager;
            }
        }

        /// <summary>
        /// Locks the shared manager so that setting the qualifier and checking the license run as
        /// one step relative to the other CheckLicensing callers. A LicenseException returns false
        /// with its message; any other exception propagates.
        /// </summary>
        public static bool CheckLicensing(Guid clientId, out string message)
        {
            message = string.Empty;
            try
            {
                lock (XmlDataUpdateCommand.LicenseManager)
                {
                    XmlDataUpdateCommand.LicenseManager.SetMachineQualifier(clientId);
                    return LicenseManager.CheckLicensing();
                }
            }
            catch (LicenseException ex)
            {
                message = ex.Message;
            }

            return false;
        }

        /// <summary>
        /// Same check without changing the qualifier, so it uses whichever qualifier was set last.
        /// </summary>
        public static bool CheckLicensing(out string message)
        {
            message = string.Empty;
            try
            {
                lock (XmlDataUpdateCommand.LicenseManager)
                {
                    return LicenseManager.CheckLicensing();
                }
            }
            catch (LicenseException ex)
            {
                message = ex.Message;
            }

            return false;
        }
    }

    /// <summary>
    /// License manager whose qualifier is fixed by the constructor argument.
    /// </summary>
    public class XMLMobileManager : CMLicenseManager
    {
        public XMLMobileManager(string clientId)
        {
            this.MachineQualifier = clientId;
        }

        public override string GetMachineID()
        {
            // The machine ID joins the machine name and the qualifier with a hyphen, so host
            // "HOST1" and qualifier "abc" give "HOST1-abc".
            return Environment.MachineName + "-" + _machineQualifier;
        }
    }
}
