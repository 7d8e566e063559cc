using System.Threading.Tasks;
using ValviVik.PrireZa.BOL.MqttMessaging;
using ValviVik.PrireZa.BOL.MqttMessaging.Models;
using ValviVik.PrireZa.Util;

namespace CMRestBase
{
    /// <summary>
    /// Remote vending through the MQTT broker (BOL Messenger): whether a crib's ATR can be reached
    /// and the publishing of a message to it. Without a connected broker nothing is sent.
    /// </summary>
    public static class MqttHelpers
    {
        /// <summary>
        /// A crib's ATR is reached through the process-wide broker connection, so it counts as
        /// connected when that connection is up (the broker routes by the crib's topic).
        /// </summary>
        public static Task<bool> IsATRConnected(int crib)
        {
            bool connected = crib > 0 && Messenger.Singleton.Connected;
            StaticLogger<MqttBroker>.LogDebug("ATR of crib {0} connected: {1}", crib, connected);
            return Task.FromResult(connected);
        }

        /// <summary>Publishes the message on its topic; false when the broker is not connected.</summary>
        public static bool PublishMessage(IMqttMessage msg)
        {
            if (msg == null || !Messenger.Singleton.Connected)
            {
                return false;
            }
            Messenger.Singleton.Publish(msg);
            return true;
        }

        private sealed class MqttBroker
        {
        }
    }
}
