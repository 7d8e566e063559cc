namespace ValviVik.PrireZa.BOL.Util
{
    /// <summary>
    /// Used to encapsulate objects and methods related to the Updater.
    /// </summary>
    public class Updater
    {
        #region Private Members Declared for Updater
        /// <summary>
        /// Private so the nested creator holds the only instance.
        /// </summary>
        private Updater()
        {
        #endregion
        }

        /// <summary>
        /// Returns only Singleton - the singular Updater instance. 
        /// First time reference will result in Static Constructor to run CreateUpdater and return instance.
        /// </summary>
        public static Updater Instance
        {
            get
            {
                Updater updater = UpdaterCreator.instance;

                return updater;
            }
        }

        public bool IsUpdaterEnabled
        {
            // Always false; nothing in this class can switch it on.
            get { return false; }
        }

        /// <summary>
        /// Embeded Class used to create Singleton object
        /// </summary>
        private class UpdaterCreator
        {
            /// <summary>
            /// The explicit static constructor stops the type being marked beforefieldinit, so the
            /// instance is built only on first access to the field, and the CLR's type
            /// initialization makes that creation happen once across threads.
            /// </summary>
            static UpdaterCreator()
            {
            }
            internal static readonly Updater instance = new Updater();
        }
    }
}
