/*
 * Builds one job for the server agent as a CSLA business object and stores it as a row. Create
 * makes the object through the data portal, which runs DataPortal_Create and its rule check, then
 * sets the processing code and, optionally, the first whole-number parameter. The caller sets any
 * other parameters and calls Save. Saving runs DataPortal_Insert, which turns the parameters into
 * XML with CreateXML, inserts the SERVERJOB row through the Base transaction context and loads the
 * returned key into ServerJobNo.
 */
using System;
using System.Xml;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// A job queued for the server agent: a processing code and its parameters, stored as a
    /// SERVERJOB row whose JOBXML is &lt;serverjob&gt; with one element per parameter. Derived
    /// requests add their own elements in CreateXML.
    /// </summary>
    [Serializable()]
    public class ServerJobXMLRequest : BusinessBase<ServerJobXMLRequest>
    {
        /// <summary>
        /// This is the database key whose transaction context the insert uses.
        /// </summary>
        public const string DatabaseKey = "Base";

        #region Business Methods

        private static PropertyInfo<ProcessingCodes> ProcessingCodeProperty = RegisterProperty<ProcessingCodes>(new PropertyInfo<ProcessingCodes>("ProcessingCode"));
        public ProcessingCodes ProcessingCode
        {
            get { return GetProperty(ProcessingCodeProperty); }
            set { SetProperty(ProcessingCodeProperty, value); }
        }

        private static PropertyInfo<long> LongParamProperty = RegisterProperty<long>(new PropertyInfo<long>("LongParam"));
        public long LongParam
        {
            get { return GetProperty(LongParamProperty); }
            set { SetProperty(LongParamProperty, value); }
        }

        private static PropertyInfo<long> LongParam2Property = RegisterProperty<long>(new PropertyInfo<long>("LongParam2"));
        public long LongParam2
        {
            get { return GetProperty(LongParam2Property); }
            set { SetProperty(LongParam2Property, value); }
        }

        private static PropertyInfo<double> DoubleParamProperty = RegisterProperty<double>(new PropertyInfo<double>("DoubleParam"));
        public double DoubleParam
        {
            get { return GetProperty(DoubleParamProperty); }
            set { SetProperty(DoubleParamProperty, value); }
        }

        private static PropertyInfo<string> StringParamProperty = RegisterProperty<string>(new PropertyInfo<string>("StringParam"));
        public string StringParam
        {
            get { return GetProperty(StringParamProperty); }
            set { SetProperty(StringParamProperty, value); }
        }

        /// <summary>
        /// There is no setter: LoadProperty after the insert fills it, so it reads 0 until the row
        /// exists.
        /// </summary>
        private static PropertyInfo<int> ServerJobNoProperty = RegisterProperty<int>(new PropertyInfo<int>("ServerJobNo"));
        /// <summary>The SERVERJOB key once saved.</summary>
        public int ServerJobNo
        {
            get { return GetProperty(ServerJobNoProperty); }
        }

        #endregion

        #region Factory Methods

        public static ServerJobXMLRequest Create(ProcessingCodes code)
        {
            // DataPortal.Create runs DataPortal_Create below, so the rules are checked before the
            // code is set.
            ServerJobXMLRequest r = DataPortal.Create<ServerJobXMLRequest>();
            r.ProcessingCode = code;
            return r;
        }

        public static ServerJobXMLRequest Create(ProcessingCodes code, long arg)
        {
            ServerJobXMLRequest r = Create(code);
            r.LongParam = arg;
            return r;
        }

        #endregion

        #region XML

        private static void AddElement(XmlDocument xml, XmlNode parent, string name, string value)
        {
            XmlElement e = xml.CreateElement(name);
            parent.AppendChild(e);
            // This is a text node, so characters such as < or & in value are escaped in OuterXml
            // rather than becoming markup.
            e.AppendChild(xml.CreateTextNode(value));
        }

        /// <summary>
        /// The job as &lt;serverjob&gt;&lt;processingcode/&gt;&lt;longparam/&gt;... ; parameters left
        /// at 0 or empty are left out.
        /// </summary>
        protected virtual XmlDocument CreateXML()
        {
            XmlDocument xml = new XmlDocument();
            XmlElement root = xml.CreateElement("serverjob");
            xml.AppendChild(root);
            // The processingcode element is always written, as the enum's number (9 for
            // DelayedUpdateBin). The invariant culture keeps the digits free of local formatting.
            AddElement(xml, root, "processingcode", ((int)ProcessingCode).ToString(System.Globalization.CultureInfo.InvariantCulture));
            // A zero or empty parameter is left out, so a reader must take a missing element as 0
            // or empty. For example, code DelayedUpdateBin with LongParam 5 and StringParam A1
            // gives serverjob holding processingcode 9, longparam 5 and stringparam A1, with no
            // longparam2 or doubleparam.
            if (LongParam != 0)
                AddElement(xml, root, "longparam", LongParam.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (LongParam2 != 0)
                AddElement(xml, root, "longparam2", LongParam2.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (DoubleParam != 0)
                AddElement(xml, root, "doubleparam", DoubleParam.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(StringParam))
                AddElement(xml, root, "stringparam", StringParam);
            return xml;
        }

        #endregion

        #region Data Access

        protected override void DataPortal_Create()
        {
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Queues the job: a SERVERJOB row, in the transaction in progress when there is one.
        /// </summary>
        protected override void DataPortal_Insert()
        {
            TransactionContext context = TransactionContext.GetTransactionContext(DatabaseKey);
            // The {0} to {2} slots are filled from the arguments that follow, and REQUESTDATE is
            // local time. JOBSTATUS starts at 0, and RETURNING hands back the new SERVERJOBNO as
            // the scalar result.
            object key = context.ExecuteScalar(
                "INSERT INTO SERVERJOB (PROCESSINGCODE, JOBXML, REQUESTDATE, JOBSTATUS) VALUES ({0}, {1}, {2}, 0) RETURNING SERVERJOBNO",
                (int)ProcessingCode, CreateXML().OuterXml, DateTime.Now);
            // Convert.ToInt32 accepts whatever numeric type comes back for the key.
            LoadProperty(ServerJobNoProperty, Convert.ToInt32(key));
        }

        protected override void DataPortal_Update()
        {
            // Saving an object that is no longer new inserts another SERVERJOB row with a new
            // number rather than changing the first, so each save queues one more job.
            DataPortal_Insert();
        }

        #endregion
    }
}
