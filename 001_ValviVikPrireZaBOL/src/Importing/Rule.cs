using ValviVik.PrireZa.BOL.WxUser;

namespace ValviVik.PrireZa.BOL.Importing
{
    /// <summary>
    /// The rules of the import and export rule files.
    /// </summary>
    public static class Rule
    {
        /// <summary>
        /// Whether SQL that a rule or report file carries (PreExportSQL, PostExportSQL) may run:
        /// in a process without an interactive user (server, agent) or for a super user.
        /// </summary>
        public static bool CanExecuteSql()
        {
            SecurityManager security = SecurityManager.Global;
            return !security.IsInteractive || security.CurrentIsSuperUser;
        }
    }
}
