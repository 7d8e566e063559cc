// Stand-in for the M2Mqtt MQTT client (uPLibrary.Networking.M2Mqtt.MqttClient): a small MQTT
// 3.1.1 client over TCP (optionally TLS) with the members Messenger calls: Connect, Subscribe,
// Unsubscribe, Publish (QoS 0), Disconnect, IsConnected, and the MqttMsgPublishReceived and
// ConnectionClosed events. Only 127.0.0.1 is ever contacted: any other broker host is refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using uPLibrary.Networking.M2Mqtt.Exceptions;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace uPLibrary.Networking.M2Mqtt
{
    /// <summary>
    /// M2Mqtt's enum also has an SSLv3 member between None and TLSv1_0, so this stub lacks that
    /// choice and its members' numeric values differ from the library's.
    /// </summary>
    public enum MqttSslProtocols
    {
        None,
        TLSv1_0,
        TLSv1_1,
        TLSv1_2,
    }

    public class MqttClient
    {
        public delegate void MqttMsgPublishEventHandler(object sender, MqttMsgPublishEventArgs e);
        public delegate void ConnectionClosedEventHandler(object sender, EventArgs e);

        private const int TimeoutMs = 10000;
        private const ushort KeepAliveSeconds = 60;

        private const byte CONNECT = 0x10, CONNACK = 0x20, PUBLISH = 0x30, PUBACK = 0x40, PUBREC = 0x50,
            PUBREL = 0x60, PUBCOMP = 0x70, SUBSCRIBE = 0x80, UNSUBSCRIBE = 0xA0, PINGREQ = 0xC0, DISCONNECT = 0xE0;

        private readonly string _host;
        private readonly int _port;
        private readonly bool _secure;
        private readonly X509Certificate _caCert;
        private readonly X509Certificate _clientCert;
        private readonly MqttSslProtocols _sslProtocol;

        private readonly object _sendLock = new object();
        private TcpClient _tcp;
        private Stream _stream;
        private Thread _reader;
        private Timer _keepAlive;
        private int _nextId;
        private volatile bool _connected;

        /// <summary>
        /// Only this full constructor exists here; M2Mqtt also offers one that takes just the
        /// broker host name and connects over plain TCP on the default port.
        /// </summary>
        public MqttClient(string brokerHostName, int brokerPort, bool secure, X509Certificate caCert,
            X509Certificate clientCert, MqttSslProtocols sslProtocol)
        {
            _host = brokerHostName;
            _port = brokerPort;
            _secure = secure;
            _caCert = caCert;
            _clientCert = clientCert;
            _sslProtocol = sslProtocol;
        }

        public event MqttMsgPublishEventHandler MqttMsgPublishReceived;
        public event ConnectionClosedEventHandler ConnectionClosed;

        public bool IsConnected
        {
            get { return _connected; }
        }

        public string ClientId { get; private set; }

        /// <summary>
        /// Opens the connection and sends CONNECT (clean session); returns the CONNACK code.
        /// </summary>
        public byte Connect(string clientId, string username, string password)
        {
            IPAddress address = ResolveLoopback(_host);
            Close(false);
            try
            {
                _tcp = new TcpClient(AddressFamily.InterNetwork);
                var pending = _tcp.BeginConnect(address, _port, null, null);
                if (!pending.AsyncWaitHandle.WaitOne(TimeoutMs))
                {
                    _tcp.Close();
                    throw new MqttTimeoutException();
                }
                _tcp.EndConnect(pending);
                Stream stream = _tcp.GetStream();
                if (_secure)
                {
                    var ssl = new SslStream(stream, false, ValidateServerCertificate);
                    var clientCerts = new X509CertificateCollection();
                    if (_clientCert != null)
                        clientCerts.Add(_clientCert);
                    ssl.AuthenticateAsClient(_host, clientCerts, ToSslProtocols(_sslProtocol), false);
                    stream = ssl;
                }
                _stream = stream;
            }
            catch (MqttTimeoutException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new MqttConnectionException("Cannot connect to the MQTT broker at " + _host + ":" + _port, ex);
            }

            // CONNECT always asks for a clean session with a 60-second keep-alive and no will
            // message; M2Mqtt also has Connect(clientId) and a longer overload that lets the
            // caller set the will, clean session and keep-alive, none of which exist in this stub.
            var body = new MemoryStream();
            WriteString(body, "MQTT");
            body.WriteByte(4); // protocol level 3.1.1
            byte flags = 0x02; // clean session
            if (username != null)
                flags |= 0x80;
            if (password != null)
                flags |= 0x40;
            body.WriteByte(flags);
            body.WriteByte((byte)(KeepAliveSeconds >> 8));
            body.WriteByte((byte)(KeepAliveSeconds & 0xFF));
            WriteString(body, clientId ?? string.Empty);
            if (username != null)
                WriteString(body, username);
            if (password != null)
                WriteString(body, password);
            Send(CONNECT, body.ToArray());

            _tcp.ReceiveTimeout = TimeoutMs;
            byte header;
            byte[] ack;
            try
            {
                ack = ReadPacket(out header);
            }
            catch (IOException ex)
            {
                Close(false);
                if (ex.InnerException is SocketException && ((SocketException)ex.InnerException).SocketErrorCode == SocketError.TimedOut)
                    throw new MqttTimeoutException();
                throw new MqttCommunicationException(ex);
            }
            if (ack == null || (header & 0xF0) != CONNACK || ack.Length < 2)
            {
                Close(false);
                throw new MqttClientException("The broker did not answer CONNECT with CONNACK.");
            }
            byte code = ack[1];
            if (code != MqttMsgConnack.CONN_ACCEPTED)
            {
                Close(false);
                return code;
            }

            ClientId = clientId;
            _tcp.ReceiveTimeout = 0;
            _connected = true;
            _reader = new Thread(ReceiveLoop) { IsBackground = true, Name = "MqttClient receive" };
            _reader.Start();
            _keepAlive = new Timer(_ => Ping(), null, KeepAliveSeconds * 500, KeepAliveSeconds * 500);
            return code;
        }

        /// <summary>Sends SUBSCRIBE for the topics at the QoS levels given; returns the packet id.</summary>
        public ushort Subscribe(string[] topics, byte[] qosLevels)
        {
            if (topics == null || qosLevels == null || topics.Length == 0 || topics.Length != qosLevels.Length)
                throw new ArgumentException("One QoS level is needed for each topic.");
            ushort id = NextId();
            var body = new MemoryStream();
            body.WriteByte((byte)(id >> 8));
            body.WriteByte((byte)(id & 0xFF));
            for (int i = 0; i < topics.Length; i++)
            {
                WriteString(body, topics[i]);
                body.WriteByte(qosLevels[i]);
            }
            Send(SUBSCRIBE | 0x02, body.ToArray());
            return id;
        }

        /// <summary>Sends UNSUBSCRIBE for the topics; returns the packet id.</summary>
        public ushort Unsubscribe(string[] topics)
        {
            if (topics == null || topics.Length == 0)
                throw new ArgumentException("No topic given.");
            ushort id = NextId();
            var body = new MemoryStream();
            body.WriteByte((byte)(id >> 8));
            body.WriteByte((byte)(id & 0xFF));
            foreach (var t in topics)
                WriteString(body, t);
            Send(UNSUBSCRIBE | 0x02, body.ToArray());
            return id;
        }

        /// <summary>Publishes at QoS 0 without retain.</summary>
        public ushort Publish(string topic, byte[] message)
        {
            // Only the QoS 0, non-retained form exists here; M2Mqtt also has Publish(topic,
            // message, qosLevel, retain). The topic is written without any check, whereas M2Mqtt
            // refuses a topic containing + or # with MqttClientException, and the value returned
            // here is always 0.
            var body = new MemoryStream();
            WriteString(body, topic);
            if (message != null)
                body.Write(message, 0, message.Length);
            Send(PUBLISH, body.ToArray());
            return 0;
        }

        /// <summary>Sends DISCONNECT and closes the connection.</summary>
        public void Disconnect()
        {
            if (_connected)
            {
                try
                {
                    Send(DISCONNECT, new byte[0]);
                }
                catch (MqttCommunicationException)
                {
                }
            }
            Close(true);
        }

        private static IPAddress ResolveLoopback(string host)
        {
            IPAddress address;
            if (string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase))
                address = IPAddress.Loopback;
            else if (!IPAddress.TryParse(host, out address))
                address = null;
            if (address == null || !address.Equals(IPAddress.Loopback))
                throw new MqttConnectionException("Only a broker on 127.0.0.1 may be contacted, not " + host + ".", null);
            return address;
        }

        private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            if (errors == SslPolicyErrors.None)
                return true;
            // A broker certificate issued by the CA certificate given is accepted.
            if (_caCert != null && chain != null && certificate != null)
            {
                foreach (var element in chain.ChainElements)
                {
                    if (element.Certificate.Equals(_caCert) || element.Certificate.GetCertHashString() == _caCert.GetCertHashString())
                        return (errors & SslPolicyErrors.RemoteCertificateNameMismatch) == 0;
                }
            }
            return false;
        }

        private static SslProtocols ToSslProtocols(MqttSslProtocols p)
        {
            switch (p)
            {
                case MqttSslProtocols.TLSv1_0: return SslProtocols.Tls;
                case MqttSslProtocols.TLSv1_1: return SslProtocols.Tls11;
                case MqttSslProtocols.TLSv1_2: return SslProtocols.Tls12;
                default: return SslProtocols.Tls12 | SslProtocols.Tls11 | SslProtocols.Tls;
            }
        }

        private ushort NextId()
        {
            int id = Interlocked.Increment(ref _nextId) & 0xFFFF;
            if (id == 0)
                id = Interlocked.Increment(ref _nextId) & 0xFFFF;
            return (ushort)id;
        }

        private void Ping()
        {
            try
            {
                if (_connected)
                    Send(PINGREQ, new byte[0]);
            }
            catch (MqttCommunicationException)
            {
                Close(true);
            }
        }

        private void ReceiveLoop()
        {
            try
            {
                while (_connected)
                {
                    byte header;
                    byte[] body = ReadPacket(out header);
                    if (body == null)
                        break;
                    switch (header & 0xF0)
                    {
                        case PUBLISH:
                            OnPublish(header, body);
                            break;
                        case PUBREL:
                            // QoS 2, second half: answer PUBCOMP with the same id.
                            Send(PUBCOMP, new[] { body[0], body[1] });
                            break;
                        default:
                            // CONNACK, PUBACK, PUBREC, PUBCOMP, SUBACK, UNSUBACK, PINGRESP: nothing to do.
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
            Close(true);
        }

        private void OnPublish(byte header, byte[] body)
        {
            int qos = (header >> 1) & 0x03;
            int len = (body[0] << 8) | body[1];
            string topic = Encoding.UTF8.GetString(body, 2, len);
            int pos = 2 + len;
            if (qos > 0)
            {
                byte[] id = { body[pos], body[pos + 1] };
                pos += 2;
                Send(qos == 1 ? PUBACK : PUBREC, id);
            }
            byte[] message = new byte[body.Length - pos];
            Buffer.BlockCopy(body, pos, message, 0, message.Length);
            var handler = MqttMsgPublishReceived;
            if (handler != null)
                handler(this, new MqttMsgPublishEventArgs(topic, message, (header & 0x08) != 0, (byte)qos, (header & 0x01) != 0));
        }

        private void Close(bool raise)
        {
            bool was = _connected;
            _connected = false;
            var timer = _keepAlive;
            _keepAlive = null;
            if (timer != null)
                timer.Dispose();
            try
            {
                if (_stream != null)
                    _stream.Close();
                if (_tcp != null)
                    _tcp.Close();
            }
            catch (Exception)
            {
            }
            _stream = null;
            _tcp = null;
            if (raise && was)
            {
                var handler = ConnectionClosed;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        private void Send(int header, byte[] body)
        {
            var packet = new MemoryStream();
            packet.WriteByte((byte)header);
            int len = body.Length;
            do
            {
                byte b = (byte)(len % 128);
                len /= 128;
                if (len > 0)
                    b |= 0x80;
                packet.WriteByte(b);
            } while (len > 0);
            packet.Write(body, 0, body.Length);
            try
            {
                lock (_sendLock)
                {
                    var stream = _stream;
                    if (stream == null)
                        throw new IOException("Not connected.");
                    byte[] bytes = packet.ToArray();
                    stream.Write(bytes, 0, bytes.Length);
                    stream.Flush();
                }
            }
            catch (Exception ex)
            {
                if (ex is ObjectDisposedException || ex is IOException || ex is SocketException)
                    throw new MqttCommunicationException(ex);
                throw;
            }
        }

        /// <summary>Reads one packet; null at the end of the stream.</summary>
        private byte[] ReadPacket(out byte header)
        {
            header = 0;
            var stream = _stream;
            if (stream == null)
                return null;
            int first = stream.ReadByte();
            if (first < 0)
                return null;
            header = (byte)first;
            int len = 0, multiplier = 1;
            for (int i = 0; i < 4; i++)
            {
                int b = stream.ReadByte();
                if (b < 0)
                    return null;
                len += (b & 0x7F) * multiplier;
                multiplier *= 128;
                if ((b & 0x80) == 0)
                    break;
            }
            byte[] body = new byte[len];
            int read = 0;
            while (read < len)
            {
                int n = stream.Read(body, read, len - read);
                if (n <= 0)
                    return null;
                read += n;
            }
            return body;
        }

        private static void WriteString(Stream s, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            s.WriteByte((byte)(bytes.Length >> 8));
            s.WriteByte((byte)(bytes.Length & 0xFF));
            s.Write(bytes, 0, bytes.Length);
        }
    }
}
