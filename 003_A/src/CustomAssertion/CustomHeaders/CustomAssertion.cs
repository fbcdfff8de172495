namespace CustomAssertion.CustomHeaders
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Xml;
    using Microsoft.Web.Services3;
    using Microsoft.Web.Services3.Design;

    /// <summary>
    /// Asserter that adds custom headers to the SOAP message sent to the web service
    /// </summary>
    public class CustomHeadersAssertion : PolicyAssertion
    {
        /// <summary>
        /// Initializes a new instance of the CustomHeadersAssertion class.
        /// </summary>
        public CustomHeadersAssertion()
        {
        }

        /// <summary>
        /// Creates a Web Services Enhancements 3.0 SOAP input filter for the client.
        /// </summary>
        /// <param name="context">A FilterCreationContext object which provides asserters with a mechanism for storing information pertaining to the state of the Policy engine calling the asserter. Any asserters processed prior to this instance will have access to the context via the FilterCreationContext exposed on the SoapContext.</param>
        /// <returns>A SoapFilter with SoapFilter.Direction set to SoapFilterDirection.Input and SoapFilter.Destination set to SoapFilterDestination.Soap.</returns>
        public override SoapFilter CreateClientInputFilter(FilterCreationContext context)
        {
            return new ClientInputFilter();
        }

        /// <summary>
        /// Creates a Web Services Enhancements 3.0 SOAP output filter for the client.
        /// </summary>
        /// <param name="context">A FilterCreationContext object which provides asserters with a mechanism for storing information pertaining to the state of the Policy engine calling the asserter. Any asserters processed prior to this instance will have access to the context via the FilterCreationContext exposed on the SoapContext.</param>
        /// <returns>A SoapFilter with SoapFilter.Direction set to SoapFilterDirection.Output and SoapFilter.Destination set to SoapFilterDestination.Soap.</returns>
        public override SoapFilter CreateClientOutputFilter(FilterCreationContext context)
        {
            return new ClientOutputFilter();
        }

        /// <summary>
        /// Creates a Web Services Enhancements 3.0 SOAP input filter for the server.
        /// </summary>
        /// <param name="context">A FilterCreationContext object which provides asserters with a mechanism for storing information pertaining to the state of the Policy engine calling the asserter. Any asserters processed prior to this instance will have access to the context via the FilterCreationContext exposed on the SoapContext.</param>
        /// <returns>A SoapFilter with SoapFilter.Direction set to SoapFilterDirection.Input and SoapFilter.Destination set to SoapFilterDestination.Soap.</returns>
        public override SoapFilter CreateServiceInputFilter(FilterCreationContext context)
        {
            return new ServiceInputFilter();
        }

        /// <summary>
        /// Creates a Web Services Enhancements 3.0 SOAP output filter for the server.
        /// </summary>
        /// <param name="context">A FilterCreationContext object which provides asserters with a mechanism for storing information pertaining to the state of the Policy engine calling the asserter. Any asserters processed prior to this instance will have access to the context via the FilterCreationContext exposed on the SoapContext.</param>
        /// <returns>A SoapFilter with SoapFilter.Direction set to SoapFilterDirection.Output and SoapFilter.Destination set to SoapFilterDestination.Soap.</returns>
        public override SoapFilter CreateServiceOutputFilter(FilterCreationContext context)
        {
            return new ServiceOutputFilter();
        }

        /// <summary>
        /// Gets a collection of XML qualified names and types that form a schema for the configuration of the custom policy extension in the policy file.
        /// </summary>
        /// <returns>A IEnumerable&lt;KeyValuePair&lt;System.String, Type&gt;&gt; can be created as an array or by adding items to a List&lt;KeyValuePair&lt;System.String, Type&gt;&gt;.</returns>
        /// <example>
        /// IEnumerable&lt;KeyValuePair&lt;string,Type&gt;&gt; e = new KeyValuePair&lt;string,Type&gt;[1] { 
        ///		new	KeyValuePair&lt;string, Type&gt;("FooSetting", GetType())
        ///		};
        /// return e;
        /// </example>
        public override IEnumerable<KeyValuePair<string, Type>> GetExtensions()
        {
            var e = new KeyValuePair<string, Type>[1] { new KeyValuePair<string, Type>("CustomHeaders", GetType()) };
            return e;
        }

        /// <summary>
        /// Reads the XML configuration of the custom policy extension from the policy file.
        /// </summary>
        /// <param name="reader">An XmlReader object that contains the XML contents of the &lt;extension&gt; element.</param>
        /// <param name="extensions">An IDictionary&lt;System.String, Type&gt; containing all of the name/Type pairs returned by GetExtensions. Use this parameter to look up the Type associated with the qualified name of the root element of the configuration.</param>
        public override void ReadXml(XmlReader reader, IDictionary<string, Type> extensions)
        {
            try
            {
                reader.ReadStartElement("CustomHeaders");
            }
            catch (System.Exception)
            {
            }
        }

    }

    /// <summary>
    /// SoapFilter handling client input
    /// </summary>
    public class ClientInputFilter : SoapFilter
    {

        /// <summary>
        /// Create a filter for client input
        /// </summary>
        public ClientInputFilter()
        {

        }

        /// <summary>
        /// Continue input processing
        /// </summary>
        /// <param name="envelope">Reference to the soap envelope</param>
        /// <returns>Signal WSE to continue input processing</returns>
        public override SoapFilterResult ProcessMessage(SoapEnvelope envelope)
        {
            return SoapFilterResult.Continue;
        }
    }

    /// <summary>
    /// SoapFilter handling client output
    /// </summary>
    public class ClientOutputFilter : SoapFilter
    {
        public static string Password;
        public static string Nonce;
        public static string Created;
        public static string ProductID;

        /// <summary>
        /// Create a filter for client output
        /// </summary>
        public ClientOutputFilter()
        {

        }

        /// <summary>
        /// Insert custom headers into outgoing message
        /// </summary>
        /// <param name="envelope">Reference to the soap envelope</param>
        /// <returns>Signal WSE to continue output processing</returns>
        public override SoapFilterResult ProcessMessage(SoapEnvelope envelope)
        {
            var wsseSecurityElement = ((XmlDocument)envelope).CreateNode(XmlNodeType.Element, "wsse:Security", "http://schemas.xmlsoap.org/ws/2002/12/secext");
            XmlElement wsseSecurityXmlElement = wsseSecurityElement as XmlElement;
            wsseSecurityXmlElement.SetAttribute("mustUnderstand", "yes");
            var westUsernameTokenElement = ((XmlDocument)envelope).CreateNode(XmlNodeType.Element, "wsse:UsernameToken", "http://schemas.xmlsoap.org/ws/2002/12/secext");
            XmlElement westUsernameTokenXmlElement = westUsernameTokenElement as XmlElement;
            westUsernameTokenXmlElement.SetAttribute("Id", "UsernameToken");
            var westUsernameClientElement = ((XmlDocument)envelope).CreateNode(XmlNodeType.Element, "wsse:Username", "http://schemas.xmlsoap.org/ws/2002/12/secext");
            westUsernameClientElement.InnerXml = ProductID;

            var wsseSecurityElementPassword = ((XmlDocument)envelope).CreateNode(XmlNodeType.Element, "wsse:Password", "http://schemas.xmlsoap.org/ws/2002/12/secext");
            XmlElement wsseUserSecurityXmlElementPassword = wsseSecurityElementPassword as XmlElement;
            wsseUserSecurityXmlElementPassword.SetAttribute("Type", "wsse:PasswordDigest");
            wsseSecurityElementPassword.InnerXml = Password;
            var wsseSecurityElementNonce = ((XmlDocument)envelope).CreateNode(XmlNodeType.Element, "wsse:Nonce", "http://schemas.xmlsoap.org/ws/2002/12/secext");
            XmlElement wsseUserSecurityXmlElementNonce = wsseSecurityElementNonce as XmlElement;
            wsseUserSecurityXmlElementNonce.SetAttribute("EncodingType", "wsse:Base64Binary");
            wsseUserSecurityXmlElementNonce.InnerXml = Nonce;
            var wsseSecurityElementCreated = ((XmlDocument)envelope).CreateNode(XmlNodeType.Element, "wsse:Created", "http://schemas.xmlsoap.org/ws/2002/12/secext");
            wsseSecurityElementCreated.InnerXml = Created;
            westUsernameTokenElement.AppendChild(westUsernameClientElement);
            var westUserToken = westUsernameTokenElement.AppendChild(wsseSecurityElementPassword);
            var westNonceToken = westUsernameTokenElement.AppendChild(wsseSecurityElementNonce);
            var westCreatedToken = westUsernameTokenElement.AppendChild(wsseSecurityElementCreated);
            wsseSecurityElement.AppendChild(westUsernameTokenElement);
            var root = ((XmlDocument)envelope).ImportNode(wsseSecurityElement, true);
            XmlNode header = envelope.Header;
            var userToken = header.AppendChild(wsseSecurityElement);
            return SoapFilterResult.Continue;
        }
    }

    /// <summary>
    /// SoapFilter handling service input
    /// </summary>
    public class ServiceInputFilter : SoapFilter
    {
        
        /// <summary>
        /// Creates a filter for server input
        /// </summary>
        public ServiceInputFilter()
        {

        }

        /// <summary>
        /// Continue input processing
        /// </summary>
        /// <param name="envelope">Reference to the soap envelope</param>
        /// <returns>Signal WSE to continue input processing</returns>
        public override SoapFilterResult ProcessMessage(SoapEnvelope envelope)
        {
            return SoapFilterResult.Continue;
        }
    }

    /// <summary>
    /// SoapFilter handling service output
    /// </summary>
    public class ServiceOutputFilter : SoapFilter
    {

        /// <summary>
        /// Create a filter for service output
        /// </summary>
        public ServiceOutputFilter()
        {

        }

        /// <summary>
        /// Continue output processing
        /// </summary>
        /// <param name="envelope">Reference to the soap envelope</param>
        /// <returns>Signal WSE to continue output processing</returns>
        public override SoapFilterResult ProcessMessage(SoapEnvelope envelope)
        {
            return SoapFilterResult.Continue;
        }
    }


}
