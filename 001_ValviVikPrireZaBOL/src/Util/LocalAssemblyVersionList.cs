/*
 * Lists version details for the assemblies named in RemoteAssemblyVersionList.AssemblyNameList,
 * read in the local process and filtered by the criteria text.
 */
using System;
using Csla;

namespace ValviVik.PrireZa.BOL.Util
{
    [Serializable()]
    public class LocalAssemblyVersionList : ReadOnlyListBase<LocalAssemblyVersionList, AssemblyVersionDetail>
    {
        [RunLocal]
        protected override void DataPortal_Fetch(object criteria)
        {
            try
            {
                // The list is unlocked and its change events silenced while filling; the finally
                // block restores both even if a lookup throws.
                this.IsReadOnly = false;
                this.RaiseListChangedEvents = false;

                String pattern = criteria.ToString();

                foreach (String assemblyName in RemoteAssemblyVersionList.AssemblyNameList)
                {
                    // An empty pattern keeps every name; otherwise only a case-insensitive exact
                    // match is added, so "abc" matches "ABC".
                    if (String.IsNullOrEmpty(pattern) || pattern.Equals(assemblyName, StringComparison.OrdinalIgnoreCase))
                    {
                        this.Add(AssemblyVersionDetail.GetAssemblyVersion(assemblyName));
                    }
                }
            }
            finally
            {
                this.IsReadOnly = true;
                this.RaiseListChangedEvents = true;
            }
        }
    }
}
