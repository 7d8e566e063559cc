using System;

namespace ValviVik.PrireZa.Data
{
    public partial class KIT
    {
        [Csla.NotUndoable]
        private ExtendUserData _extendUserDataObject;

        /// <summary>
        /// The user data row (EXTENDUSERDATA, TABLETYPE 0: UDKEY1 the kit, UDKEY2 the component)
        /// that goes with this component, as a merge lined it up; null when it has none.
        /// </summary>
        public ExtendUserData ExtendUserDataObject
        {
            get { return _extendUserDataObject; }
            set { _extendUserDataObject = value; }
        }
    }
}
