/*
 * Declares a serializable editable root list of AVendor objects; list behaviour is inherited from
 * ManagedRootList, and the constructor only calls the base.
 */
using System;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using Csla;
using ValviVik.PrireZa.BOL.Properties;
using Csla.WORMapper.Validation;
using Csla.Validation;

namespace ValviVik.PrireZa.BOL.Managers
{
    [Serializable]
    public class AVendorEditableRootList: ManagedRootList<AVendor>
    {
        public AVendorEditableRootList()
            : base()
        {
        }
    }
} //namespace ValviVik.PrireZa.BOL.Managers
