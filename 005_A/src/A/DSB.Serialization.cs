/*
 * Turns any object into an indented XML string with a fixed set of namespace prefixes, and
 * converts between UTF-8 bytes and strings for derived classes. AXK reads NGR.HK twice: once to
 * choose the namespace declarations and once to choose a final text replacement, so that flag must
 * be set before the call.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Xml;

namespace A
{
    public abstract class DSB : RSB
    {
        protected ZenleRex.TaxEngine2014.TaxDataRep.WQQ HK;
        private static int staticValue;
        private static string staticText;
        /// <summary>
        /// Generate the XML and save the memory stream to an XML variable.
        /// </summary>
        /// <param name="obj">The object containing the data.</param>
        /// <returns>A string containing the XML. </returns>
        public static string AXK(Object obj, Encoding codec)
        {
            try
            {
                XmlSerializerNamespaces nameSpaces = new XmlSerializerNamespaces();
                nameSpaces.Add(DER.Z(9354), DER.Z(9361));
                nameSpaces.Add(DER.Z(2071), DER.Z(2080));
                // A nonzero NGR.HK adds two namespace declarations and zero adds a different
                // single one, so the emitted prefixes depend on this flag.
                if (NGR.HK != 0)
                {
                    nameSpaces.Add(DER.Z(9452), DER.Z(9457));
                    nameSpaces.Add(DER.Z(9546), DER.Z(9557));
                }
                else
                {
                    nameSpaces.Add(DER.Z(9652), DER.Z(9659));
                }
                nameSpaces.Add(DER.Z(9758), DER.Z(9763));
                nameSpaces.Add(DER.Z(9852), DER.Z(9857));
                nameSpaces.Add(DER.Z(2447), DER.Z(2454));
                nameSpaces.Add(DER.Z(1979), DER.Z(1988));
                string xmlString = null;
                var memoryStream = new MemoryStream();
                // The serializer is built from the runtime type, so a derived object is written
                // with its own members, and a null obj throws NullReferenceException here.
                var xmlSerializer = new XmlSerializer(obj.GetType());
                var streamWriter = new MMR(memoryStream, codec);
                streamWriter.Formatting = Formatting.Indented;
                streamWriter.Indentation = 8;
                xmlSerializer.Serialize(streamWriter, obj, nameSpaces);
                memoryStream = (MemoryStream)streamWriter.BaseStream;
                // ToArray copies the whole buffer whatever the stream position, and decoding uses
                // the same codec the writer encoded with.
                xmlString = codec.GetString(memoryStream.ToArray());
                // This repeats the earlier NGR.HK test, so the replacement applied always matches
                // the namespace set chosen above.
                if (NGR.HK != 0)
                {
                    xmlString = (xmlString.Replace(DER.Z(9946), DER.Z(9983)));
                }
                else
                {
                    xmlString = (xmlString.Replace(DER.Z(10179), DER.Z(10216)));
                }
                return xmlString;
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace, so callers see serializer errors
                // unchanged.
                throw;
            }
        }
        protected string HXK(byte[] K)
        {
            Encoding encoding = System.Text.Encoding.UTF8;
            string result = encoding.GetString(K);
            return result;
        }
        /// <summary>
        /// This encodes with UTF-8, the same encoding HXK decodes with, so bytes from SXK turn back
        /// into the same string through HXK.
        /// </summary>
        protected byte[] SXK(string K)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] result = encoding.GetBytes(K);
            return result;
        }
    }
}
