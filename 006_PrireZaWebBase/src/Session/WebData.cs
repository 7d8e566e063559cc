/*
 * Describes one named session data entry, its SessionDataType and whether it is sticky, which
 * RemoveSession uses to decide what survives a flush. It is built either from explicit values or
 * from an XML element whose parent element names the data type.
 */
using System;
using System.Xml;

namespace PrireZa.Web.Base.Session
{
    [Serializable]
    public class WebData : IWebData
    {
        private const string NameAttributeName = "name";
        private const string IsStickyAttributeName = "isSticky";

        private string mDataName;
        private SessionDataType mSessionDataType;
        private bool mIsSticky;

        public WebData(XmlNode node)
        {
            mDataName = string.Empty;
            mSessionDataType = SessionDataType.None;
            mIsSticky = false;
            LoadConfig(node);

        }

        public WebData(string dataName, bool isSticky, SessionDataType sessionDataType)
        {
            mDataName = dataName;
            mIsSticky = isSticky;
            mSessionDataType = sessionDataType;
        }

        private void LoadConfig(XmlNode node)
        {
            XmlAttribute attribute = node.Attributes[NameAttributeName];
            if (attribute != null)
            {
                mDataName = attribute.Value;
            }

            attribute = node.Attributes[IsStickyAttributeName];
            if (attribute != null)
            {
                // Convert.ToBoolean accepts "true" or "false" in any case and throws
                // FormatException for other text.
                mIsSticky = Convert.ToBoolean(attribute.Value);
            }

            // The parent name must match a SessionDataType name exactly, as this check is
            // case-sensitive, before the case-insensitive parse runs. Example: <UserSession><item
            // name="cart" isSticky="true"/></UserSession> gives Name "cart", sticky, type
            // UserSession.
            if (Array.IndexOf(Enum.GetNames(typeof(SessionDataType)), node.ParentNode.Name) == -1)
            {
                throw new ArgumentException("proper mParent node is required.", "node");
            }

            mSessionDataType = (SessionDataType)Enum.Parse(typeof(SessionDataType), node.ParentNode.Name, true);
        }

        #region IWebData Members

        public string Name
        {
            get { return mDataName; }
        }



        public SessionDataType GetDataType()
        {
            return mSessionDataType;
        }

        public bool IsSticky
        {
            get { return mIsSticky; }
        }

        #endregion
    }
}
