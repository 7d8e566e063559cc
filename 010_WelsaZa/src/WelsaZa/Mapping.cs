using System;
using System.Collections.Generic;
using System.Xml;

namespace WelsaZa
{
    /// <summary>
    /// Where one persistent member of an entity lives: member name (as IObjectHelper knows it) and
    /// column name (as written in the mapping file; see SqlName for the rule used in SQL).
    /// </summary>
    [Serializable]
    public class FieldMap
    {
        public string Member { get; internal set; }
        public string Column { get; internal set; }

        /// <summary>How an update writes a changed number (mapping attribute delta=...); null: the new value.</summary>
        internal DeltaType? Delta { get; set; }

        /// <summary>Whether an update writes this column as a change relative to the stored value.</summary>
        public bool IsDelta
        {
            get { return Delta.HasValue && Delta.Value != DeltaType.Absolute; }
        }
    }

    /// <summary>
    /// A one-to-many relation: the entity's child list named Name holds rows of ChildType whose
    /// column ChildColumn equals this entity's key.
    /// </summary>
    [Serializable]
    public class RelationMap
    {
        public string Name { get; internal set; }
        public string ChildType { get; internal set; }
        public string ChildColumn { get; internal set; }
    }

    /// <summary>
    /// A many-to-one member: Member holds an ObjectHolder of ParentType loaded by the value of
    /// this entity's column Column.
    /// </summary>
    [Serializable]
    public class ParentMap
    {
        public string Member { get; internal set; }
        public string ParentType { get; internal set; }
        public string Column { get; internal set; }
    }

    /// <summary>
    /// The mapping of one entity type to one table (or view).
    /// </summary>
    [Serializable]
    public class EntityMap
    {
        private readonly List<FieldMap> _fields = new List<FieldMap>();
        private readonly Dictionary<string, FieldMap> _byMember = new Dictionary<string, FieldMap>(StringComparer.Ordinal);
        private readonly Dictionary<string, FieldMap> _byColumn = new Dictionary<string, FieldMap>(StringComparer.OrdinalIgnoreCase);
        private readonly List<RelationMap> _relations = new List<RelationMap>();
        private readonly List<ParentMap> _parents = new List<ParentMap>();

        public string TypeName { get; internal set; }
        public string Table { get; internal set; }
        public string KeyMember { get; internal set; }
        /// <summary>True when the database generates the key (keyType="auto").</summary>
        public bool AutoKey { get; internal set; }
        /// <summary>True for views and other tables the mapper never writes (readOnly="true").</summary>
        public bool ReadOnly { get; internal set; }

        public IList<FieldMap> Fields { get { return _fields.AsReadOnly(); } }
        public IList<RelationMap> Relations { get { return _relations.AsReadOnly(); } }
        public IList<ParentMap> Parents { get { return _parents.AsReadOnly(); } }

        public FieldMap KeyField
        {
            get { return KeyMember == null ? null : FindMember(KeyMember); }
        }

        public string KeyColumn
        {
            get { FieldMap f = KeyField; return f == null ? null : f.Column; }
        }

        public FieldMap FindMember(string member)
        {
            FieldMap f;
            return member != null && _byMember.TryGetValue(member, out f) ? f : null;
        }

        public FieldMap FindColumn(string column)
        {
            FieldMap f;
            return column != null && _byColumn.TryGetValue(column, out f) ? f : null;
        }

        public RelationMap FindRelation(string name, string childTypeName)
        {
            foreach (RelationMap r in _relations)
                if (name != null && string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase))
                    return r;
            foreach (RelationMap r in _relations)
                if (childTypeName != null && r.ChildType == childTypeName)
                    return r;
            return null;
        }

        internal void AddField(string member, string column)
        {
            AddField(member, column, null);
        }

        internal void AddField(string member, string column, DeltaType? delta)
        {
            FieldMap old;
            if (_byMember.TryGetValue(member, out old))
            {
                _fields.Remove(old);
                _byColumn.Remove(old.Column);
            }
            FieldMap f = new FieldMap { Member = member, Column = column, Delta = delta };
            _fields.Add(f);
            _byMember[member] = f;
            _byColumn[column] = f;
        }

        internal void AddRelation(RelationMap r)
        {
            _relations.RemoveAll(x => string.Equals(x.Name, r.Name, StringComparison.OrdinalIgnoreCase));
            _relations.Add(r);
        }

        internal void AddParent(ParentMap p)
        {
            _parents.RemoveAll(x => x.Member == p.Member);
            _parents.Add(p);
        }
    }

    /// <summary>
    /// All entity maps an ObjectSpace knows, by the entity's full type name (namespace.Class, no
    /// assembly). Reading the XML format is documented on Internals.Mappings.
    /// </summary>
    [Serializable]
    public class MappingSet
    {
        private readonly Dictionary<string, EntityMap> _entities = new Dictionary<string, EntityMap>(StringComparer.Ordinal);
        private readonly object _lock = new object();

        public EntityMap Find(Type type)
        {
            return type == null ? null : Find(type.FullName);
        }

        public EntityMap Find(string typeName)
        {
            if (typeName == null) return null;
            lock (_lock)
            {
                EntityMap e;
                if (_entities.TryGetValue(typeName, out e)) return e;
                // A name given as "Namespace.Type, Assembly" or a short class name also finds it.
                int comma = typeName.IndexOf(',');
                if (comma > 0 && _entities.TryGetValue(typeName.Substring(0, comma).Trim(), out e)) return e;
                if (typeName.IndexOf('.') < 0)
                {
                    foreach (EntityMap x in _entities.Values)
                        if (x.TypeName.EndsWith("." + typeName, StringComparison.Ordinal)) return x;
                }
                return null;
            }
        }

        /// <summary>Finds the entity mapped to a table (first one if several types share it).</summary>
        public EntityMap FindByTable(string table)
        {
            lock (_lock)
            {
                foreach (EntityMap x in _entities.Values)
                    if (string.Equals(x.Table, table, StringComparison.OrdinalIgnoreCase)) return x;
                return null;
            }
        }

        public ICollection<EntityMap> Entities
        {
            get { lock (_lock) { return new List<EntityMap>(_entities.Values); } }
        }

        internal EntityMap GetOrAdd(string typeName)
        {
            lock (_lock)
            {
                EntityMap e;
                if (!_entities.TryGetValue(typeName, out e))
                {
                    e = new EntityMap { TypeName = typeName };
                    _entities[typeName] = e;
                }
                return e;
            }
        }
    }
}
