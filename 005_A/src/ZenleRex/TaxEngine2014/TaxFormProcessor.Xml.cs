using System;
using System.Xml;
using System.Xml.Serialization;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Setting single elements of the NETFILE XML objects.
    /// </summary>
    public abstract partial class TaxFormProcessor
    {
        /// <summary>
        /// Some years have element names that are numbers, so a prefix is added to them.
        /// </summary>
        protected string XmlElementName(object name)
        {
            string text = (string)name;
            // Only the first character is tested. An empty name throws.
            if (Char.IsNumber(text, 0))
                return global::A.FI.M(8824) + text;

            return text;
        }

        /// <summary>
        /// Sets the text of the element found at the built path, or appends a new child to the root
        /// if none is found. The new element's name and the lookup path both go through
        /// XmlElementName.
        /// </summary>
        protected void AddNode(XmlDocument document, string name, string value)
        {
            XmlElement documentElement = document.DocumentElement;
            XmlNode xmlNode = documentElement.SelectSingleNode("/" + documentElement.Name + "/" + XmlElementName(name));
            if (xmlNode != null)
            {
                xmlNode.InnerText = value;
                return;
            }
            XmlNode xmlNode2 = document.CreateElement(XmlElementName(name));
            xmlNode2.InnerText = value;
            documentElement.AppendChild(xmlNode2);
        }

        /// <summary>
        /// Round-trip: the object is serialized, one field is set in the XML, and a new object of
        /// the same type is deserialized. The original object is not changed, so callers must use
        /// the return value.
        /// </summary>
        protected object AddNode(object data, string name, double value)
        {
            XmlDocument xmlDocument = XmlDoc(SerializeObject(data));
            AddNode(xmlDocument, name, string.Format(global::A.FI.M(8832), value));
            return DeserializeObject(xmlDocument, new XmlSerializer(data.GetType()));
        }
    }
}
