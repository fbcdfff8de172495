using System.IO;
using System.Text;
using System.Xml;

namespace A {
   /// <summary>The XML writer the request and authorisation documents are written with.</summary>
   public class YDM : XmlTextWriter {
      public YDM(Stream stream, Encoding encoding) : base(stream, encoding) {
      }
   }
}
