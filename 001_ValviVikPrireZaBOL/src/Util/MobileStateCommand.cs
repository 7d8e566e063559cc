/*
 * Runs on the data portal to fetch a list of strings from a named server over a pipe message
 * client, with the server name as the command argument. The endpoint address comes from the global
 * settings cache under "MIPC" for that server. A numeric suffix after the first colon is passed as
 * a process id to pick a specific remote pipe URI. When the server name or the endpoint is
 * missing, it returns explanatory messages instead of connecting.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Csla.Core;
using Csla.Serialization;
using Csla.Validation;
using Csla.WORMapper;
using Csla.Data;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.Util.Communication;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.Util
{
	[Serializable]
	public class MobileStateCommand : CommandWithArg<List<string>, MobileStateCommand, string>
	{
		protected override void DataPortal_Execute()
		{
            string serverName = _arg;
            string endpointAddress = Data.Util.GlobalSettingsCache.Get("MIPC", serverName, string.Empty);
            if (!string.IsNullOrEmpty(serverName) && !string.IsNullOrEmpty(endpointAddress))
            {
                int processId = -1;
                string pipeConnectionUri = string.Empty;
                // A colon at index 0 is ignored. For example, "name:1234" gives address "name" and
                // process id 1234, while a non-numeric suffix leaves the address whole and falls
                // back to the plain URI below.
                int portPosition = endpointAddress.IndexOf(':');
                if (portPosition > 0)
                {
                    string sdt = endpointAddress.Substring(portPosition + 1);
                    if ((!string.IsNullOrEmpty(sdt)) && (Int32.TryParse(sdt, out processId)))
                    {
                        endpointAddress = endpointAddress.Substring(0, portPosition);
                        pipeConnectionUri = PipeService.GetRemoteURI(serverName, processId);
                    }
                }
                
                if (string.IsNullOrEmpty(pipeConnectionUri))
                {
                    pipeConnectionUri = PipeService.GetRemoteURI(serverName);
                }
                var endpoint = new MessageClient(pipeConnectionUri, endpointAddress )
                {
                    BindingName = System.Configuration.ConfigurationManager.AppSettings["CMMobileStateBinding"]
                };
                _result = endpoint.GetPipeMessage();
            }
            else
            {
                // One message per missing value, so both are present when the server name and
                // endpoint are both empty.
                _result = new List<string>(3);
                if (string.IsNullOrEmpty(serverName))
                {
                    _result.Add("Server name not available");
                }
                if (string.IsNullOrEmpty(endpointAddress))
                {
                    _result.Add("IPC connection name not available");
                }
            }
		}

        /// <summary>
        /// Execute passes serverName through as the _arg read in DataPortal_Execute and returns its
        /// _result.
        /// </summary>
        public static List<string> GetMobileLog(string serverName)
		{
			return Execute(serverName);
		}
	}
}
