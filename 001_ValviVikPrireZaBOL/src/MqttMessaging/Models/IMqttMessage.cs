namespace ValviVik.PrireZa.BOL.MqttMessaging.Models
{
	public interface IMqttMessage
	{
		/// <summary>
		/// Each message supplies its own topic, so publishers need not know the message type.
		/// </summary>
		string GetTopic();
	}
}
