/*
 * Keeps one process-wide MQTT connection, retries it on a timer, and routes incoming messages to
 * handlers registered per topic. Initialize builds the client from a broker URL and starts a
 * timer. The timer calls Connect at once and then every 30 seconds until a connection succeeds. A
 * closed connection restarts that timer, and a successful one replays every stored subscription
 * and raises MQTTConnectionStatusUpdated. Subscribe records each topic twice under _subLock: as
 * given, for resubscribing, and as an anchored regular expression, for dispatch. Initialize must
 * run before Subscribe or Unsubscribe, which use the client directly, and Publish drops messages
 * while disconnected.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Threading;
using ValviVik.PrireZa.BOL.Diagnostics;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Exceptions;
using ValviVik.PrireZa.BOL.MqttMessaging.Models;
using Newtonsoft.Json;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.Data;
using System.Text.RegularExpressions;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace ValviVik.PrireZa.BOL.MqttMessaging
{
    public class Messenger : IDisposable
    {
        public const string HOSTKEY = "MqttBrokerUrl";
        public const string APIKEY = "MqttBrokerApiKey";

        public enum MQTTConnectionStatus
        {
            Connected,
            Error
        }

        public delegate void MQTTMessengerStatusUpdatedHandler(MQTTConnectionStatus status);
        /// <summary>
        /// Raised from the timer callback, so subscribers run on a thread-pool thread.
        /// </summary>
        public event MQTTMessengerStatusUpdatedHandler MQTTConnectionStatusUpdated;

        /// <summary>
        /// Its static constructor creates the single instance the first time Singleton is read.
        /// </summary>
        private class Creator
        {
            public static Messenger _instance;
            static Creator()
            {
                _instance = new Messenger();
            }
        }

        /// <summary>
        /// When set, this is used as the connection user name ahead of any role-based value.
        /// </summary>
        public string LocalClientKey { get; set; }
        public string ClientId { get; set; }
        public bool Connected
        {
            get
            {
                return _client != null && _client.IsConnected;
            }
        }
        public string ConnectionStatus { get; private set; }

        /// <summary>
        /// Created by Initialize and null until then.
        /// </summary>
        Timer _connectTimer;
        MqttClient _client;
        private const string PLUS_WILDCARD = "+";
        private const string SHARP_WILDCARD = "#";

        /// <summary>
        /// The MQTT single-level wildcard becomes a regex for one segment without slashes, and the
        /// multi-level wildcard becomes any text. Example: a/+/b becomes a/[^/]+/b.
        /// </summary>
        private const string PLUS_WILDCARD_REPLACE = "[^/]+";
        private const string SHARP_WILDCARD_REPLACE = ".*";

        /// <summary>
        /// Guards both subscription lists. The receive handler and Resubscribe read them on other
        /// threads, while Subscribe and Unsubscribe change them.
        /// </summary>
        private Object _subLock = new Object();
        /// <summary>
        /// Pairs each regex pattern with a handler. One topic may have several handlers, and
        /// duplicate entries are allowed.
        /// </summary>
        private List<KeyValuePair<string, Action<string>>> _subHandlers = new List<KeyValuePair<string, Action<string>>>();
        /// <summary>
        /// Topics in their original MQTT form, which Resubscribe replays after each reconnect.
        /// </summary>
        private List<string> _subTopics = new List<string>();
        private Messenger()
        {
        }

        public static Messenger Singleton
        {
            get
            {
                return Creator._instance;
            }
        }

        private void _client_MqttMsgPublishReceived(object sender, MqttMsgPublishEventArgs e)
        {
            string message = Encoding.UTF8.GetString(e.Message);
            StaticLogger<Messenger>.LogDebug("MQTT Message received for topic {0}:\r\n{1}", e.Topic, message);

            // Matching handlers are copied under the lock and called after it is released. A
            // handler that calls Subscribe or Unsubscribe then does not change the list being
            // enumerated, and other threads are not blocked while handlers run.
            List<Action<string>> handlers = new List<Action<string>>();
            lock (_subLock)
            {
                handlers.AddRange(_subHandlers.Where((kv) =>
                {
                    // The pattern is anchored, so it must match the whole topic. "atr/x"
                    // does not match "atr/x/receive".
                    return Regex.IsMatch(e.Topic, "^" + kv.Key + "$");
                }).Select((kv) =>
                {
                    return kv.Value;
                }));
            }

            foreach (var h in handlers)
            {
                h.Invoke(message);
            }
        }

        /// <summary>
        /// Does nothing when no broker URL is found, which leaves the client and timer null.
        /// </summary>
        public void Initialize()
        {
            StaticLogger<ValviVik.PrireZa.BOL.Diagnostics.Debug>.LogInfo("Initializing Connection to MQTT Broker");

            string brokerUrl = GetBrokerUrl();

            if (!string.IsNullOrEmpty(brokerUrl))
            {
                Uri brokerUri = new Uri(brokerUrl);
                _client = new MqttClient(brokerUri.Host, brokerUri.Port, string.Equals(brokerUri.Scheme, Uri.UriSchemeHttps), null, null, MqttSslProtocols.None);
                _client.ConnectionClosed += _client_ConnectionClosed;
                _client.MqttMsgPublishReceived += _client_MqttMsgPublishReceived;

                _connectTimer = new Timer(ConnectTimerCallback);
                StartConnectTimer();
            }
        }

        /// <summary>
        /// Makes one connection attempt and throws on every failure, leaving ConnectionStatus to
        /// describe the outcome. ConnectTimerCallback catches the throw.
        /// </summary>
        private void Connect()
        {
            // This value matches none of the named return codes. It stays unchanged when no
            // connect call is made, so that case reaches the default branch.
            byte result = byte.MaxValue;

            Exception ex = null;

            try
            {
                StaticLogger<ValviVik.PrireZa.BOL.Diagnostics.Debug>.LogInfo("Attempting to connect to MQTT Broker");

                string password = string.Empty;
                string brokerApiKey = GetApiKey();

                // Credential precedence is LocalClientKey, then CRIB:<number> for the vending role
                // (for example CRIB:5), then the current user id for the client role. Other roles
                // get none.
                if (!string.IsNullOrEmpty(LocalClientKey))
                {
                    password = LocalClientKey;
                }
                else if (ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.CMVend)
                {
                    password = string.Format("CRIB:{0}", ContextHelper.CurrentCrib);
                }
                else if (ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.CMClient)
                {
                    if (EMPLOYEE.GetCurrentUserId() != null)
                    {
                        password = EMPLOYEE.GetCurrentUserId();
                    }
                }

                // Without a client id or a credential no connect call is made. The default branch
                // below then throws unless the client is already connected.
                if (!string.IsNullOrEmpty(ClientId))
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        // The M2Mqtt overload takes client id, user name and password in that
                        // order. The value built above therefore goes as the user name, and the
                        // API key goes as the password.
                        result = _client.Connect(ClientId, password, brokerApiKey);
                        ex = null;
                    }
                }
            }
            catch (MqttClientException clientex)
            {
                StaticLogger<ValviVik.PrireZa.BOL.Diagnostics.Debug>.LogError("MQTT Client exception: " + clientex);
                ex = clientex;
            }
            catch (MqttConnectionException conex)
            {
                StaticLogger<ValviVik.PrireZa.BOL.Diagnostics.Debug>.LogError("MQTT Client exception: " + conex);
                ex = conex;
            }
            catch (MqttTimeoutException timex)
            {
                StaticLogger<ValviVik.PrireZa.BOL.Diagnostics.Debug>.LogError("MQTT Client exception: " + timex);
                ex = timex;
            }
            catch (MqttCommunicationException comex)
            {
                StaticLogger<ValviVik.PrireZa.BOL.Diagnostics.Debug>.LogError("MQTT Client exception: " + comex);
                ex = comex;
            }
            catch (Exception other)
            {
                StaticLogger<ValviVik.PrireZa.BOL.Diagnostics.Debug>.LogError(string.Format("Failed to connect to MQTT Broker: {0}", other.Message));
                ex = other;
            }

            // Any caught exception is recorded in ConnectionStatus and thrown again.
            if (ex != null)
            {
                ConnectionStatus = string.Format("ERROR: {0}", ex.Message);
                throw ex;
            }

            // Each non-accepted code sets a readable status and throws, so the timer keeps
            // retrying.
            switch (result)
            {
                case MqttMsgConnack.CONN_ACCEPTED:
                    ConnectionStatus = "Connected to MQTT Broker";
                    StaticLogger<ValviVik.PrireZa.BOL.Diagnostics.Debug>.LogInfo(string.Format("Connected to MQTT Broker"));
                    break;
                case MqttMsgConnack.CONN_REFUSED_IDENT_REJECTED:
                    ConnectionStatus = "Messaging connection refused: Identity rejected";
                    throw new System.Exception("Messaging connection refused: Identity rejected");
                case MqttMsgConnack.CONN_REFUSED_NOT_AUTHORIZED:
                    ConnectionStatus = "Messaging connection refused: Not authorized";
                    throw new System.Exception("Messaging connection refused: Not authorized");
                case MqttMsgConnack.CONN_REFUSED_SERVER_UNAVAILABLE:
                    ConnectionStatus = "Messaging connection refused: server unavailable";
                    throw new System.Exception("Messaging connection refused: server unavailable");
                case MqttMsgConnack.CONN_REFUSED_USERNAME_PASSWORD:
                    ConnectionStatus = "Messaging connection refused: bad username/password";
                    throw new System.Exception("Messaging connection refused: bad username/password");
                case MqttMsgConnack.CONN_REFUSED_PROT_VERS:
                    ConnectionStatus = "Messaging connection refused: Wrong protocol version";
                    throw new System.Exception("Messaging connection refused: Wrong protocol version");
                // Reached for codes not listed and for the case with no attempt, where the live
                // connection state decides the outcome.
                default:
                    if (_client.IsConnected)
                    {
                        ConnectionStatus = "Connected to MQTT Broker";
                        StaticLogger<ValviVik.PrireZa.BOL.Diagnostics.Debug>.LogInfo(string.Format("Connected to MQTT Broker"));
                    }
                    else
                    {
                        ConnectionStatus = "Unable to connect to MQTT Broker (Error Unknown)";
                        StaticLogger<ValviVik.PrireZa.BOL.Diagnostics.Debug>.LogError("Unable to connect to MQTT Broker");
                        throw new System.Exception("Unable to connect to MQTT Broker");
                    }

                    break;
            }
        }

        /// <summary>
        /// A value set on BrokerApiKey wins over the app setting. An empty string results when
        /// neither is set.
        /// </summary>
        private string GetApiKey()
        {
            if (!string.IsNullOrEmpty(BrokerApiKey))
            {
                return BrokerApiKey;
            }

            var appSettings = ConfigurationManager.AppSettings;

            if (appSettings.AllKeys.Contains(APIKEY))
            {
                return appSettings[APIKEY];
            }

            return string.Empty;
        }

        /// <summary>
        /// Uses the same precedence as GetApiKey. An empty result makes Initialize skip setup.
        /// </summary>
        private string GetBrokerUrl()
        {
            if (!string.IsNullOrEmpty(BrokerUrl))
            {
                return BrokerUrl;
            }

            var appSettings = ConfigurationManager.AppSettings;

            if (appSettings.AllKeys.Contains(HOSTKEY))
            {
                return appSettings[HOSTKEY];
            }

            return string.Empty;
        }

        /// <summary>
        /// Must be set before Initialize to override app settings, because the URL is read only
        /// there.
        /// </summary>
        public string BrokerUrl
        {
            get;
            set;
        }

        /// <summary>
        /// Read on each connect attempt, so a change takes effect at the next retry.
        /// </summary>
        public string BrokerApiKey
        {
            get;
            set;
        }

        /// <summary>
        /// Restarts the retry loop whenever the broker connection drops.
        /// </summary>
        private void _client_ConnectionClosed(object sender, EventArgs e)
        {
            StartConnectTimer();
        }

        private void StartConnectTimer()
        {
            // The first attempt fires immediately, then every 30000 ms until the timer is stopped.
            _connectTimer.Change(0, 30000);
        }

        private void StopConnectTimer()
        {
            // Disable the timer
            _connectTimer.Change(-1, -1);
        }

        /// <summary>
        /// On success the timer is stopped before resubscribing, so no further attempts run. On any
        /// failure the timer keeps its 30-second period and subscribers receive Error.
        /// </summary>
        private void ConnectTimerCallback(object state)
        {
            try
            {
                Connect();

                if (_client.IsConnected)
                {
                    StopConnectTimer();
                    Resubscribe();
                    OnMessengerStatusUpdated(MQTTConnectionStatus.Connected);
                }
            }
            catch (Exception ex)
            {
                StaticLogger<ValviVik.PrireZa.BOL.Diagnostics.Debug>.LogError("Error connecting to MQTT Broker: {0}", ex);
                OnMessengerStatusUpdated(MQTTConnectionStatus.Error);
            }
        }

        private void Resubscribe()
        {
            string[] topics;
            lock (_subLock)
            {
                // The topics are copied under the lock so the network call runs without holding
                // it. Distinct removes repeats left by topics subscribed more than once.
                topics = _subTopics.Distinct().ToArray();
            }

            if (topics.Length > 0)
            {
                // Every topic is resubscribed at QoS 0 in a single call.
                _client.Subscribe(topics, topics.Select((t) => (byte)0).ToArray());
            }
        }

        private void OnMessengerStatusUpdated(MQTTConnectionStatus status)
        {
            if (MQTTConnectionStatusUpdated != null)
            {
                MQTTConnectionStatusUpdated(status);
            }
        }

        /// <summary>
        /// Unsubscribes on the broker first, then removes one stored topic string and at most one
        /// handler. If the same topic was subscribed several times, the other entries remain and
        /// are still dispatched and resubscribed.
        /// </summary>
        public void Unsubscribe(string topic)
        {
            _client.Unsubscribe(new string[] { topic });
            lock (_subLock)
            {
                // Removes only the first entry whose key equals the regex form of the topic,
                // ignoring case. Keys are stored in regex form, so "a/+" is compared as "a/[^/]+".
                string rtopic = topic.Replace(PLUS_WILDCARD, PLUS_WILDCARD_REPLACE).Replace(SHARP_WILDCARD, SHARP_WILDCARD_REPLACE);
                // Removes the first exact, case-sensitive match of the original topic.
                _subTopics.Remove(topic);
                var pair = _subHandlers.Where((p) => { return string.Equals(p.Key, rtopic, StringComparison.InvariantCultureIgnoreCase); }).FirstOrDefault();
                // When nothing matched, FirstOrDefault gives a pair with a null key. Contains does
                // not find that pair, so nothing is removed.
                if (_subHandlers.Contains(pair))
                {
                    _subHandlers.Remove(pair);
                }
            }
        }

        /// <summary>
        /// Subscribes on the broker before recording, so a call that throws leaves both lists
        /// unchanged.
        /// </summary>
        public void Subscribe(string topic, Action<string> handler)
        {
            _client.Subscribe(new string[] { topic }, new byte[] {(byte) 0});
            // For example, atr/+/receive is stored as atr/[^/]+/receive and atr/# as atr/.*.
            string rtopic = topic.Replace(PLUS_WILDCARD, PLUS_WILDCARD_REPLACE).Replace(SHARP_WILDCARD, SHARP_WILDCARD_REPLACE);
            // Like the other accesses to the list, this one is under _subLock.
            lock (_subLock)
            {
                _subHandlers.Add(new KeyValuePair<string, Action<string>>(rtopic, handler));
                _subTopics.Add(topic);
            }
        }

        /// <summary>
        /// Serializes the message to JSON with Json.NET and sends it on the message's own topic.
        /// </summary>
        public void Publish(IMqttMessage msg)
        {
            this.Publish(msg.GetTopic(), JsonConvert.SerializeObject(msg));
        }

        public void Publish(string topic, string message)
        {
            this.Publish(topic, Encoding.UTF8.GetBytes(message));
        }

        /// <summary>
        /// When the client is missing or disconnected, the message is dropped without error.
        /// </summary>
        public void Publish(string topic, byte[] message)
        {
            if (_client != null && _client.IsConnected)
            {
                _client.Publish(topic, message);
            }
        }

        /// <summary>
        /// ConnectionClosed is unhooked before disconnecting so that the disconnect does not
        /// restart the reconnect timer.
        /// </summary>
        public void Dispose()
        {
            if (_client != null)
            {
                _client.ConnectionClosed -= _client_ConnectionClosed;
                _client.Disconnect();
            }
        }
    }
}
