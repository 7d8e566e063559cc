/*
 * Sets a property's display name from the WebKeywords resource matching the given key, looked up
 * once when the attribute is constructed.
 */
using System.Text;
using PrireZa.Web.Base.Resources;

namespace PrireZa.Web.Base.UI.Attributes
{
    public class DisplayNameLocalizedAttribute : System.ComponentModel.DisplayNameAttribute
    {
        public DisplayNameLocalizedAttribute(string resourceKey) : base(WebKeywords.ResourceManager.GetString(resourceKey))
        {

        }
    }
}
