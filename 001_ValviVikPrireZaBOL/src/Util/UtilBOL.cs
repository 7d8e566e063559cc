/*
 * Holds a list helper that removes an item by reference, and a delete logger that is attached when
 * the database is reset. After attachment, every deleted business object whose type has audit
 * rules gets an event log entry. No entry is written while the current context flags
 * "MERGETRANSACTION".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Properties;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using Business =  ValviVik.PrireZa.BOL;

namespace ValviVik.PrireZa.BOL.Util
{
	/// <summary>
	/// A fairly nasty class that contains bits and pieces of stuff needed at various points in
	/// the BOL.
	/// </summary>
	public static partial class CslaListHelper
	{
        /// <summary>
        /// Forwards to the two-argument overload with false as the second argument.
        /// </summary>
        public static bool RemoveFromList(object bb)
        {
            return CslaListHelper.RemoveFromList(bb, false);
        }

        public static bool RemoveFromListByReference(IList list, Object bb)
        {
            bool isFound = false;
            for (int lpctr = 0; lpctr < list.Count; lpctr++)
            {
                // Object == compares references, so an equal but distinct instance is not removed,
                // and only the first match is taken out.
                if (bb == list[lpctr])
                {
                    list.RemoveAt(lpctr);
                    isFound = true;
                    break;
                }
            }
            return isFound;
        }
    }

    [DatabaseReset("OnDatabaseReset", "", ResetPriority.LocalData)]
    public static class DeleteLogger
    {
        public static void OnDatabaseReset(string databaseKey)
        {
            // Called through the DatabaseReset attribute, it attaches the handler to the mapper's
            // OnDeleteObject event.
            Csla.WORMapper.Cfg.OnDeleteObject += Cfg_OnDeleteObject;
        }

        private static void Cfg_OnDeleteObject(object sender, Cfg.ObjectDeletedEventArgs args)
        {
            if ((!AutoLocalContext<bool>.GetCurrent("MERGETRANSACTION")) &&
                (AuditRules.RulesExistFor(args.BusinessObject.GetType())))
            {
                // The primary key is passed twice: as a string, which is null when the key is not
                // a string, and as the raw value.
                EventLog.LogAnEvent(Resources.IDS_KEYSDELETEDFROMTABLES,
                            EventLogTypes.DatabaseUpdate,
                            "Delete " + args.BusinessObject.GetType().Name,
                            args.BusinessObject.GetPrimaryKeyValue() as string,
                                args.BusinessObject.GetPrimaryKeyValue(),
                                args.BusinessObject.GetType().Name.ToUpperInvariant());
            }
        } 
    }
}
