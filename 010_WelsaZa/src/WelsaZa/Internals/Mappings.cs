using System;
using System.Xml;

namespace WelsaZa.Internals
{
    /// <summary>
    /// Reads WelsaZa's mapping XML. The format (plain XML, embedded in the data assembly as
    /// mapping.config; extra files such as mapping_10.config / mapping_ex.config load on top):
    ///
    ///   &lt;mappings&gt;
    ///     &lt;entity type="ValviVik.PrireZa.Data.EMPLOYEE" table="EMPLOYEE" key="_id"
    ///             keyType="user" readOnly="false"&gt;
    ///       &lt;attribute member="_id" column="ID" /&gt;
    ///       &lt;attribute member="_lastName" column="LASTNAME" /&gt;
    ///       &lt;relation name="EmployeeSiteList" type="ValviVik.PrireZa.Data.EmployeeSite"
    ///                 column="EMPLOYEEID" /&gt;
    ///       &lt;parent member="_customerObject" type="PrireZa.ImportManager.Data.Customer"
    ///               column="CUSTOMERID" /&gt;
    ///     &lt;/entity&gt;
    ///   &lt;/mappings&gt;
    ///
    /// - entity/@type: the entity's full type name (namespace.Class; an ", Assembly" suffix is
    ///   allowed and ignored). @table: table or view name. @key: the member name of the primary
    ///   key (it must also appear as an attribute element). @keyType: "user" (default: the code
    ///   sets the key, e.g. through GenerateKey) or "auto" (the database makes it: serial/identity
    ///   column, read back after the insert). @readOnly="true": a view, never written.
    /// - attribute: one persistent member (@member, the name IObjectHelper answers to) and its
    ///   @column. A numeric member may say how an update writes it, @delta: "relative" (the
    ///   column moves by new minus original value: col = col + delta, so concurrent changes
    ///   add up), "relativeToNull" (the same, a NULL stored or original value counting as 0),
    ///   "absolute" (the new value is written, as without @delta).
    /// - relation: a child list (@name, the list property) of @type rows whose @column holds this
    ///   entity's key. Child lists without a relation element fall back to the entity's
    ///   referential-integrity rules (IMPLEMENT_RELATEDTABLEEX).
    /// - parent: a member holding a WelsaZa.ObjectHolder of @type, loaded by this entity's @column.
    ///
    /// Tolerance: the root element's name does not matter and entity elements are found at any
    /// depth; unknown elements and attributes are ignored; attribute names are read without
    /// regard to case ("member"/"Member"; "name" is accepted for "member" and "field" for
    /// "attribute"). Loading an entity whose type is already known merges into it: its elements
    /// add members or replace those with the same member name, and its own @table/@key/@keyType
    /// replace the earlier ones when given. When reading and writing, members whose column the
    /// table does not have (by the database's catalog) are left out, so a mapping may name more
    /// columns than a smaller schema has.
    ///
    /// Identifier rule (see SqlName): table and column names are matched without regard to case.
    /// The database holds them in lower case (PostgreSQL's folding of unquoted names); the SQL
    /// the mapper writes quotes each name lower-cased, so reserved words work as names too.
    /// </summary>
    public static class Mappings
    {
        public static void LoadExtraMappings(ObjectSpace objectSpace, XmlDocument doc)
        {
            if (objectSpace == null) throw new ArgumentNullException("objectSpace");
            Load(objectSpace.Mappings, doc);
        }

        internal static void Load(MappingSet set, XmlDocument doc)
        {
            if (doc == null) throw new ArgumentNullException("doc");
            foreach (XmlNode n in doc.GetElementsByTagName("*"))
            {
                XmlElement e = n as XmlElement;
                if (e == null || !Is(e, "entity")) continue;
                string typeName = Attr(e, "type");
                if (string.IsNullOrEmpty(typeName)) continue;
                int comma = typeName.IndexOf(',');
                if (comma > 0) typeName = typeName.Substring(0, comma).Trim();
                EntityMap map = set.GetOrAdd(typeName);
                string table = Attr(e, "table");
                if (!string.IsNullOrEmpty(table)) map.Table = table;
                if (map.Table == null) map.Table = typeName.Substring(typeName.LastIndexOf('.') + 1);
                string key = Attr(e, "key");
                if (!string.IsNullOrEmpty(key)) map.KeyMember = key;
                string keyType = Attr(e, "keyType");
                if (!string.IsNullOrEmpty(keyType)) map.AutoKey = string.Equals(keyType, "auto", StringComparison.OrdinalIgnoreCase);
                string ro = Attr(e, "readOnly");
                if (!string.IsNullOrEmpty(ro)) map.ReadOnly = string.Equals(ro, "true", StringComparison.OrdinalIgnoreCase);

                foreach (XmlNode cn in e.ChildNodes)
                {
                    XmlElement c = cn as XmlElement;
                    if (c == null) continue;
                    if (Is(c, "attribute") || Is(c, "field"))
                    {
                        string member = Attr(c, "member") ?? Attr(c, "name");
                        string column = Attr(c, "column") ?? member;
                        if (!string.IsNullOrEmpty(member)) map.AddField(member, column, ParseDelta(Attr(c, "delta")));
                    }
                    else if (Is(c, "relation"))
                    {
                        string rtype = Attr(c, "type");
                        if (rtype != null && rtype.IndexOf(',') > 0) rtype = rtype.Substring(0, rtype.IndexOf(',')).Trim();
                        map.AddRelation(new RelationMap { Name = Attr(c, "name"), ChildType = rtype, ChildColumn = Attr(c, "column") });
                    }
                    else if (Is(c, "parent"))
                    {
                        string ptype = Attr(c, "type");
                        if (ptype != null && ptype.IndexOf(',') > 0) ptype = ptype.Substring(0, ptype.IndexOf(',')).Trim();
                        map.AddParent(new ParentMap { Member = Attr(c, "member"), ParentType = ptype, Column = Attr(c, "column") });
                    }
                }
            }
        }

        private static DeltaType? ParseDelta(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            switch (text.Trim().ToLowerInvariant())
            {
                case "relative": return DeltaType.Relative;
                case "relativetonull": return DeltaType.RelativeToNull;
                case "absolute": return DeltaType.Absolute;
                default: return null;
            }
        }

        private static bool Is(XmlElement e, string name)
        {
            return string.Equals(e.LocalName, name, StringComparison.OrdinalIgnoreCase);
        }

        private static string Attr(XmlElement e, string name)
        {
            foreach (XmlAttribute a in e.Attributes)
                if (string.Equals(a.LocalName, name, StringComparison.OrdinalIgnoreCase))
                    return a.Value;
            return null;
        }
    }
}
