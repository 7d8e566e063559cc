using System;
using CommonResources;
using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.BOL.Util
{
    [Serializable]
    public class ServerPingCommand : CommandWithArg<bool, ServerPingCommand, bool>
    {
        /// <summary>
        /// Any failure reaching the server, including an exception from the data portal, is
        /// reported as false instead of thrown.
        /// </summary>
        public static bool Ping(bool bCheckDatabase)
        {
            try
            {
                return Execute(bCheckDatabase);
            }
            catch
            {
                return false;
            }
        }

        protected override void DataPortal_Execute()
        {
            if (_arg)
            {
                try
                {
                    // Hitting Global Settings will verify DB connection
                    Data.GlobalSettings.Count("KEYNAME IS NULL");
                    this._result = true;
                }
                catch 
                {
                    this._result = false;
                }
            }
            else
            {
                //Server cannot be pinged if connection is down - just return that we're UP
                this._result = true;
            }

        }
    }
}
