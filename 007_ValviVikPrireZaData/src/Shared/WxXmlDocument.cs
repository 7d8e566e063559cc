/*
 * Extends XmlDocument with a forward-only writer and lenient readers. XmlPush, XmlWrite and XmlPop
 * emit elements through one XmlWriter, created over MyWriter on first use. MyWriter must therefore
 * be set before the first call, and changing it later does not redirect a writer that already
 * exists. Push and pop share a depth counter, and the output is flushed once the outermost element
 * closes. The Get...FromNode readers take the text of a child element and return a default when it
 * is missing or does not parse.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace ValviVik.PrireZa.Util
{
    /// <summary>
    /// An XmlDocument that also writes simple nested XML: XmlPush opens an element, XmlWrite writes
    /// a value element, XmlPop closes the innermost one; the text goes to MyWriter or
    /// MyStringWriter. The Get...FromNode methods read a child element's text back, with a default
    /// for a missing or unreadable one. Values are written invariant (dates as ISO 8601).
    /// </summary>
    public class WxXmlDocument : XmlDocument
    {
        private XmlWriter _writer;
        private int _depth;

        public WxXmlDocument()
            : base()
        {
        }

        public TextWriter MyWriter { get; set; }

        /// <summary>
        /// Returns null when MyWriter is a TextWriter other than a StringWriter.
        /// </summary>
        public StringWriter MyStringWriter
        {
            get { return MyWriter as StringWriter; }
            set { MyWriter = value; }
        }

        private XmlWriter Writer
        {
            get
            {
                if (_writer == null)
                {
                    if (MyWriter == null)
                    {
                        throw new InvalidOperationException("No writer set");
                    }
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Indent = true;
                    // Leaves MyWriter open, so the caller can still read a StringWriter's text
                    // afterwards.
                    settings.CloseOutput = false;
                    _writer = XmlWriter.Create(MyWriter, settings);
                }
                return _writer;
            }
        }

        public void XmlPush(string name)
        {
            Writer.WriteStartElement(name);
            _depth++;
        }

        public void XmlPop()
        {
            Writer.WriteEndElement();
            _depth--;
            // For example, Push a, Push b, Pop leaves the depth at 1 and flushes nothing; a second
            // Pop reaches 0 and flushes. MyStringWriter holds the complete text only after that
            // outermost pop.
            if (_depth == 0)
            {
                _writer.Flush();
            }
        }

        /// <summary>Closes the innermost element (the name documents which one).</summary>
        public void XmlPop(string name)
        {
            // The name is not checked against the open element; whichever element is innermost is
            // closed.
            XmlPop();
        }

        public void XmlWrite(string name, string value)
        {
            // A null value writes an empty element, the same as the nullable overloads write for
            // no value, so a reader cannot tell null from "".
            Writer.WriteElementString(name, value ?? string.Empty);
        }

        public void XmlWrite(string name, int value)
        {
            XmlWrite(name, value.ToString(CultureInfo.InvariantCulture));
        }

        public void XmlWrite(string name, int? value)
        {
            XmlWrite(name, value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : string.Empty);
        }

        public void XmlWrite(string name, bool value)
        {
            XmlWrite(name, value ? "true" : "false");
        }

        public void XmlWrite(string name, bool? value)
        {
            XmlWrite(name, value.HasValue ? (value.Value ? "true" : "false") : string.Empty);
        }

        public void XmlWrite(string name, decimal? value)
        {
            XmlWrite(name, value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : string.Empty);
        }

        public void XmlWrite(string name, DateTime? value)
        {
            // The "s" format writes yyyy-MM-ddTHH:mm:ss, with no time zone and no fractional
            // seconds.
            XmlWrite(name, value.HasValue ? value.Value.ToString("s", CultureInfo.InvariantCulture) : string.Empty);
        }

        private static string Text(XmlNode node, string name)
        {
            // name is an XPath expression relative to node. A null node or a missing match gives
            // null, which each reader turns into its own default.
            XmlNode n = node == null ? null : node.SelectSingleNode(name);
            return n == null ? null : n.InnerText;
        }

        public string GetStringFromNode(XmlNode node, string name)
        {
            return Text(node, name) ?? string.Empty;
        }

        public int GetIntFromNode(XmlNode node, string name)
        {
            return GetIntFromNode(node, name, 0);
        }

        public int GetIntFromNode(XmlNode node, string name, int defaultValue)
        {
            int v;
            // int.TryParse fails on null, "", or text such as "12.5", and each of these gives
            // defaultValue.
            return int.TryParse(Text(node, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public int? GetNullableIntFromNode(XmlNode node, string name)
        {
            int v;
            return int.TryParse(Text(node, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (int?)null;
        }

        public bool GetBoolFromNode(XmlNode node, string name)
        {
            return GetNullableBoolFromNode(node, name).GetValueOrDefault();
        }

        public bool? GetNullableBoolFromNode(XmlNode node, string name)
        {
            string t = Text(node, name);
            bool b;
            // bool.TryParse accepts "true" or "false" in any case. "1" and "0" are also accepted,
            // and any other text gives null, which GetBoolFromNode turns into false.
            if (bool.TryParse(t, out b)) return b;
            if (t == "1") return true;
            if (t == "0") return false;
            return null;
        }

        public DateTime? GetNullableDateTimeFromNode(XmlNode node, string name)
        {
            DateTime d;
            // Parsing with the invariant culture lets the "s" text written by XmlWrite read back.
            // Missing or empty text gives null.
            return DateTime.TryParse(Text(node, name), CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : (DateTime?)null;
        }
    }
}
