/*
 * Queues e-mail through a server-job request. Create fills a request with the send-mail processing
 * code, puts the recipient list (plus an optional subject) in StringParam and the body in
 * StringParam2, and SendEmailMessage saves it. CreateXML extends the base request XML so the body
 * travels with the job. SendCribAlertMessage gathers recipients from an employee, that employee's
 * supervisor and a crib's alert address list, joins them with semicolons and sends them through
 * the same path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

using Csla;
using Csla.Data;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;


namespace ValviVik.PrireZa.BOL.Util
{
    [Serializable()]
    public class AgentSendMailCommand : ValviVik.PrireZa.Data.Util.ServerJobXMLRequest
    {
        #region Business Methods
        #region StringParam2
        /// <summary>
        /// Message body; it is written into the job XML only when non-empty.
        /// </summary>
        public string StringParam2
        {
            get { return GetProperty(StringParam2Property); }
            set { SetProperty(StringParam2Property, value); }
        }

        private static PropertyInfo<string> StringParam2Property = RegisterProperty<string>(new PropertyInfo<string>("StringParam2"));
        #endregion

        #endregion

        #region Factory Methods

        /// <summary>
        /// The subject is appended after a colon to the address string, so addresses "A;B;" and
        /// subject "Low stock" give StringParam "A;B;:Low stock"; a null or empty subject leaves
        /// only the addresses.
        /// </summary>
        public static AgentSendMailCommand Create(string addresses, string subject, string message)
        {
            AgentSendMailCommand cmd = Csla.DataPortal.Create<AgentSendMailCommand>();
            cmd.ProcessingCode = ProcessingCodes.SendMail;
            cmd.StringParam = addresses;
            if (!String.IsNullOrEmpty(subject))
                cmd.StringParam += String.Format(":{0}", subject);
            cmd.StringParam2 = message;
            return cmd;
        }

        public static void SendEmailMessage(string addresses, string subject, string message)
        {
            AgentSendMailCommand.Create(addresses, subject, message).Save();
        }

        protected override XmlDocument CreateXML()
        {
            // Starts from the base request document; the body element is appended to its serverjob
            // node, so the base XML must contain that node.
            XmlDocument xml = base.CreateXML();

            XmlNode nRoot = xml.SelectSingleNode(".//serverjob");

            if (!string.IsNullOrEmpty(StringParam2))
            {
                XmlElement eString1 = xml.CreateElement("stringparam2");
                nRoot.AppendChild(eString1);
                eString1.AppendChild(xml.CreateTextNode(this.StringParam2));
            }

            return xml;
        }

        public static void SendCribAlertMessage(int cribNumber, string employeeid, string subject, string message)
        {
            List<string> addressList = new List<string>();

            // Add the employee's email and optionally his supervisor
            if (!string.IsNullOrEmpty(employeeid))
            {
                // The supervisor value is itself an employee id, looked up the same way below.
                EMPLOYEE employee = EMPLOYEE.Get(employeeid);
                if (employee != null && !string.IsNullOrEmpty(employee.EmployeeEMailAddress))
                    addressList.Add(employee.EmployeeEMailAddress.Trim());

                if (employee != null && !string.IsNullOrEmpty(employee.Supervisor))
                {
                    EMPLOYEE supervisor = EMPLOYEE.Get(employee.Supervisor);
                    if (supervisor != null && !string.IsNullOrEmpty(supervisor.EmployeeEMailAddress))
                        addressList.Add(supervisor.EmployeeEMailAddress);
                }

            }

            // Find all the other users who need notified
            Data.Crib crib = Data.Crib.Get(cribNumber);
            if (crib != null)
            {
                string sAlertMailAddress = crib.GetATRAlertEMailAddress();
                if (!string.IsNullOrEmpty(sAlertMailAddress))
                {
                    // Alert addresses are semicolon-separated; each is trimmed and added only if
                    // the same trimmed text is not already in the list.
                    string[] recipList = sAlertMailAddress.Split(new char[] { ';' });
                    foreach (string eMail in recipList)
                        if (!addressList.Contains(eMail.Trim()))
                            addressList.Add(eMail.Trim());
                }
            }

            // Nothing is sent when no employee, supervisor or crib address was found.
            if (addressList.Any())
            {
                // Each address gets a trailing semicolon, so two addresses X and Y become "X;Y;".
                StringBuilder sAddresses = new StringBuilder();

                // Build a single string from all the addresses
                foreach (string address in addressList)
                    sAddresses.Append(address + ";");

                // Actually send the message
                SendEmailMessage(sAddresses.ToString(), subject, message);
            }
        }

        #endregion

    }
}
