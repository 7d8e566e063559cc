// Stand-in for DevExpress.Web.ASPxClasses and DevExpress.Web.ASPxClasses.Internal (DevExpress
// ASP.NET controls): the error text position that BaseController's validation settings take,
// the custom JS properties event that ReportController's lookup grids handle, the image
// properties that editor buttons and validation settings carry, and the JSON reader that
// AdvantageWeb.Helper.AdvantageWeb.GetQuery uses. Written from those callers.
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace DevExpress.Web.ASPxClasses
{
    /// <summary>
    /// Where an editor shows its error text.
    /// </summary>
    public enum ErrorTextPosition
    {
        Right,
        Left,
        Top,
        Bottom
    }

    /// <summary>
    /// Properties that a control sends to the client beside its markup; a grid writes them as
    /// members of a script object named after the grid ("cpKeyValues" and the like).
    /// </summary>
    public class CustomJSPropertiesEventArgs : EventArgs
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public Dictionary<string, object> Properties
        {
            get { return _properties; }
        }
    }

    public delegate void CustomJSPropertiesEventHandler(object sender, CustomJSPropertiesEventArgs e);

    /// <summary>
    /// An image by URL (an application-relative "~/..." URL is resolved when rendered).
    /// </summary>
    public class ImageProperties
    {
        public string Url { get; set; }

        public bool IsEmpty
        {
            get { return string.IsNullOrEmpty(Url); }
        }

        public void Assign(ImageProperties source)
        {
            if (source == null)
                return;
            Url = source.Url;
        }
    }
}

namespace DevExpress.Web.ASPxClasses.Internal
{
    /// <summary>
    /// Reads JSON text into plain objects: an object becomes an IDictionary (string keys), an
    /// array an object[], numbers, strings, booleans and null stay themselves.
    /// </summary>
    public class JsonReader
    {
        public T Read<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
                return default(T);
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            object value = serializer.DeserializeObject(json);
            return (T)value;
        }
    }
}
