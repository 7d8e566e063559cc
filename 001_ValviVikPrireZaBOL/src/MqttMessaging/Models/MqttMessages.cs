/*
 * Defines the JSON payloads published through the messenger and the MQTT topic each one goes to.
 * Every message type derives from ATRMessage<T>, which carries the crib number and GUID, and
 * builds its topic in GetTopic. The openbins, receive, return and issue topics embed CribGuid,
 * while the status and sync topics embed the Crib number.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValviVik.PrireZa.BOL.ATR;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.MqttMessaging.Models
{
    /// <summary>
    /// Lets Messenger.Publish choose the topic without knowing the concrete message type.
    /// </summary>
    public interface IMqttMessage
    {
        string GetTopic();
    }

    /// <summary>
    /// The constraint requires T to derive from ATRMessage&lt;T&gt;, and each subclass shown here
    /// passes itself as T.
    /// </summary>
    [DataContract]
    public abstract class ATRMessage<T> : IMqttMessage where T : ATRMessage<T>
    {
        [DataMember]
        public int Crib { get; set; }

        /// <summary>
        /// Has no DataMember attribute, so in the DataContract-marked types it is left out of the
        /// JSON and only shapes the topic.
        /// </summary>
        public string CribGuid { get; set; }

        public abstract string GetTopic();
    }

    [DataContract]
    public class AtrOpenMsg : ATRMessage<AtrOpenMsg>
    {

        [DataMember]
        public List<string> CribBins { get; set; }

        /// <summary>
        /// Starts with an empty list so bins can be added directly.
        /// </summary>
        public AtrOpenMsg()
        {
            CribBins = new List<string>();
        }

        /// <summary>
        /// For example, CribGuid abc gives atr/abc/openbins.
        /// </summary>
        public override string GetTopic()
        {
            return string.Format("atr/{0}/openbins", CribGuid);
        }
    }

    [DataContract]
    public class AtrReceiveMsg : ATRMessage<AtrReceiveMsg>
    {
        [DataMember]
        public string EmployeeId { get; set; }

        [DataMember]
        public List<ReceiveInfo> Receives { get; set; }

        public AtrReceiveMsg()
        {
            Receives = new List<ReceiveInfo>();
        }

        public override string GetTopic()
        {
            return string.Format("atr/{0}/receive", CribGuid);
        }

        [DataContract]
        public class ReceiveInfo
        {
            [DataMember]
            public int PODetailID { get; set; }

            [DataMember]
            public int ReceiveQuantity { get; set; }

            [DataMember]
            public int LotNo { get; set; }
            
            [DataMember]
            public bool MarkedComplete { get; set; }

            [DataMember]
            public bool CheckListComplete { get; set; }
            
            [DataMember]
            public string AlternateCribBinForReceive { get; set; }

        }
    }

    [DataContract]
    public class AtrReturnMsg : ATRMessage<AtrReturnMsg>
    {
        [DataMember]
        public List<ReturnItem> ReturnItems { get; set; }
        
        public AtrReturnMsg()
        {
            ReturnItems = new List<ReturnItem>();
        }

        public override string GetTopic()
        {
            return string.Format("atr/{0}/return", CribGuid);
        }

        [DataContract]
        public class ReturnItem
        {
            [DataMember]
            public int CheckoutNo { get; set; }

            [DataMember]
            public string EmployeeId { get; set; }

            [DataMember]
            public string CribBin { get; set; }

            [DataMember]
            public string SerialId { get; set; }
            
            [DataMember]
            public int Quantity { get; set; }

            [DataMember]
            public ATRTransType ReturnMode { get; set; }
        }
    }

    [DataContract]
    public class AtrIssueMsg : ATRMessage<AtrIssueMsg>
    {
        [DataMember]
        public string IssueToEmp { get; set; }

        [DataMember]
        public string User1 { get; set; }

        [DataMember]
        public string User2 { get; set; }

        [DataMember]
        public string User3 { get; set; }

        [DataMember]
        public string User4 { get; set; }

        [DataMember]
        public string User5 { get; set; }

        [DataMember]
        public string User6 { get; set; }

        /// <summary>
        /// Unlike the lists of the other messages, this one has no constructor initializer and
        /// stays null until it is assigned.
        /// </summary>
        [DataMember]
        public List<IssueBin> IssueBins { get; set; }

        public override string GetTopic()
        {
            return string.Format("atr/{0}/issue", CribGuid);
        }

        [DataContract]
        public class IssueBin
        {
            [DataMember]
            public string CribBin { get; set; }

            [DataMember]
            public int Qty { get; set; }
        }
    }

    [DataContract]
    public class AtrStatusMsg : ATRMessage<AtrStatusMsg>
    {
        [DataMember]
        public string StatusMessage { get; set; }
         
        /// <summary>
        /// Uses the crib number rather than the GUID, so Crib 7 gives atrstatus/7.
        /// </summary>
        public override string GetTopic()
        {
            return string.Format("atrstatus/{0}", Crib);
        }
    }

    /// <summary>
    /// Carries no fields of its own and has no DataContract attribute. Its topic also uses the crib
    /// number, so Crib 7 gives atr/7/sync.
    /// </summary>
    public class AtrSyncMsg : ATRMessage<AtrSyncMsg>
    {
        public override string GetTopic()
        {
            return string.Format("atr/{0}/sync", Crib);
        }
    }
}
