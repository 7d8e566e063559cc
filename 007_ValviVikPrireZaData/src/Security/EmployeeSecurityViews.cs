/*
 * Read-only wrappers that let security code handle an employee's permission bits and its crib and
 * site rows without null checks. FunctionsList swaps a null BitArray for an empty one and answers
 * false for any ordinal outside the array instead of throwing. EmployeeCribs and EmployeeSites
 * wrap mapper lists; a null list gives Count 0 and an empty enumeration. Each type's implicit
 * conversion turns null into null, not into an empty wrapper, so only the constructors apply the
 * empty-value substitution.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.Security
{
    /// <summary>
    /// An employee's function permissions (EMPLOYEE.Permissions / SecondaryPermissions): bit n is
    /// function ordinal n.
    /// </summary>
    public class FunctionsList
    {
        /// <summary>
        /// Never null after construction. The caller's BitArray is held by reference, not copied,
        /// so later changes to it show through.
        /// </summary>
        private readonly BitArray _bits;

        public FunctionsList(BitArray bits)
        {
            _bits = bits ?? new BitArray(0);
        }

        public int Length
        {
            get { return _bits.Length; }
        }

        public bool this[int ordinal]
        {
            // Range-checked read. With Length 10, both this[10] and this[-1] return false, where
            // the BitArray indexer would throw.
            get { return ordinal >= 0 && ordinal < _bits.Length && _bits[ordinal]; }
        }

        public static implicit operator FunctionsList(BitArray bits)
        {
            // A null BitArray converts to a null FunctionsList, so code that receives one through
            // this conversion must still check for null.
            return bits == null ? null : new FunctionsList(bits);
        }
    }

    /// <summary>An employee's EMPLOYEECRIB rows (EMPLOYEE.EmployeeCribList).</summary>
    public class EmployeeCribs : IEnumerable<EmployeeCrib>
    {
        private readonly WORMapperBusinessListBase<EmployeeCrib> _list;

        public EmployeeCribs(WORMapperBusinessListBase<EmployeeCrib> list)
        {
            _list = list;
        }

        public int Count
        {
            // A wrapper built directly around a null list reports 0.
            get { return _list == null ? 0 : _list.Count; }
        }

        public IEnumerator<EmployeeCrib> GetEnumerator()
        {
            // A null list enumerates as an empty array, so foreach yields nothing.
            return (_list ?? (IEnumerable<EmployeeCrib>)new EmployeeCrib[0]).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public static implicit operator EmployeeCribs(WORMapperBusinessListBase<EmployeeCrib> list)
        {
            // Null maps to null, not to an empty wrapper.
            return list == null ? null : new EmployeeCribs(list);
        }
    }

    /// <summary>An employee's EMPLOYEESITE rows (EMPLOYEE.EmployeeSiteList).</summary>
    public class EmployeeSites : IEnumerable<EmployeeSite>
    {
        private readonly WORMapperBusinessListBase<EmployeeSite> _list;

        public EmployeeSites(WORMapperBusinessListBase<EmployeeSite> list)
        {
            _list = list;
        }

        public int Count
        {
            // Same null handling as EmployeeCribs.Count.
            get { return _list == null ? 0 : _list.Count; }
        }

        public IEnumerator<EmployeeSite> GetEnumerator()
        {
            // A null list enumerates as an empty array.
            return (_list ?? (IEnumerable<EmployeeSite>)new EmployeeSite[0]).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public static implicit operator EmployeeSites(WORMapperBusinessListBase<EmployeeSite> list)
        {
            // Null maps to null.
            return list == null ? null : new EmployeeSites(list);
        }
    }
}
