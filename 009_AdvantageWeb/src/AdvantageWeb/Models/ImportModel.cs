/*
 * Holds one import entry's description, table name and rule file, which XmlSerializer reads and
 * writes as elements; the link to its owning group is left out of the XML.
 */
using System;
using System.Web;
using System.Xml.Serialization;

namespace AdvantageWeb.Models
{
    public class ImportModel
    {
        private String _description;
        private String _tableName;
        private String _ruleFile;

        private ImportGroupModel _group;

        [XmlElement]
        public String Description { get { return _description; } set { _description = value; } }

        [XmlElement]
        public String TableName { get { return _tableName; } set { _tableName = value; } }

        [XmlElement]
        public String RuleFile { get { return _ruleFile; } set { _ruleFile = value; } }

        /// <summary>
        /// XmlSerializer skips this, so after deserialization it stays null until code in this
        /// assembly sets it.
        /// </summary>
        [XmlIgnore]
        public ImportGroupModel Group { get { return _group; } internal set { _group = value; } }
    }
}
