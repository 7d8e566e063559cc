// Stand-in for the M2Mqtt MQTT client (uPLibrary.Networking.M2Mqtt.Exceptions): the exceptions
// MqttClient throws and Messenger catches.
using System;

namespace uPLibrary.Networking.M2Mqtt.Exceptions
{
    /// <summary>A protocol error reported by the client.</summary>
    public class MqttClientException : Exception
    {
        public MqttClientException(string message) : base(message) { }
    }

    /// <summary>The broker could not be reached.</summary>
    public class MqttConnectionException : Exception
    {
        public MqttConnectionException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>The broker did not answer in time.</summary>
    public class MqttTimeoutException : Exception
    {
        public MqttTimeoutException() : base("The MQTT broker did not answer in time.") { }
    }

    /// <summary>Sending or receiving on the connection failed.</summary>
    public class MqttCommunicationException : Exception
    {
        public MqttCommunicationException(Exception innerException) : base("MQTT communication failed: " + innerException.Message, innerException) { }
    }
}
