using System;
using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace PrireZa.ImportManager.Data
{
    public abstract partial class RetrieveBase<T>
    {
        /// <summary>
        /// The generated setters of the import objects call OnPropertyChanging(property, old,
        /// member), store the field and then OnPropertyChanged(property): a named change here
        /// checks that property's rules (e.g. pEmployee's Name from FirstName and LastName) and
        /// marks the object dirty, so Save writes it. Values the mapper loads go to the fields
        /// through IObjectHelper and never come here.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            if (!string.IsNullOrEmpty(propertyName) && !IsLoading)
            {
                ValidationRules.CheckRules(propertyName);
                MarkDirty(true);
            }
            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Declares that this type's foreignColumn refers to the key of primaryType (e.g. pItem's
        /// MachineID to Machine): the rule is registered as primaryType's integrity rule with this
        /// type's table as the referring table, so deleting or renaming a primaryType row applies
        /// rule to the rows of this table.
        /// </summary>
        protected static ReferentialIntegrityRule AddRefIntRule(Type primaryType, string foreignColumn, IntegrityRule rule)
        {
            return ReferentialIntegrityRules.Implement(primaryType, WORMapperBusinessBase<T>.Map.Table, foreignColumn, rule);
        }
    }
}
