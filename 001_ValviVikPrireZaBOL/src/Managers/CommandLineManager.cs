namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// This Class is for Managing Command Line Arguments.
    /// It will read the args passed to command line instance and returns value for specified argument.
    /// </summary>
    public class CommandLineManager
    {
        #region Constructor
        /// <summary>
        /// Holds no state; the parser is reached through the static Global property.
        /// </summary>
        public CommandLineManager() : base() { }
        #endregion CONSTRUCTOR END

        /// <summary>
        /// Shares the single process-wide command-line parser.
        /// </summary>
        public static Util.CommandLineParser Global
        {
            get { return Util.CommandLineParser.Global; }
        }

    }
 }
