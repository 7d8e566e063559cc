using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AdvantageWeb.Models
{
    /// <summary>
    /// A named group of imports (ImportModel), as read from XML; adding an import makes this its
    /// group.
    /// </summary>
    public class ImportGroupModel
    {
        private readonly List<ImportModel> _imports = new List<ImportModel>();

        [XmlElement]
        public String Description { get; set; }

        [XmlIgnore]
        public IList<ImportModel> Imports { get { return _imports.AsReadOnly(); } }

        public void Add(ImportModel import)
        {
            import.Group = this;
            _imports.Add(import);
        }
    }
}
