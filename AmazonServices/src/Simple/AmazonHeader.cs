/*
 * Adds request signing to the service client and provides a named SOAP header type.
 * AmazonService.Create attaches the behaviour to the endpoint, and when the client runtime is
 * built, ApplyClientBehavior registers a message inspector that gets the same access key id and
 * secret key. AmazonHeader writes a single text value under a given name in a fixed namespace,
 * whatever the message version.
 */
using System.ServiceModel.Channels;
using System.Xml;

namespace Simple
{
    public class AmazonSigningEndpointBehavior : System.ServiceModel.Description.IEndpointBehavior
    {
        string accessKeyId = "";
        string secretKey = "";

        public AmazonSigningEndpointBehavior(string accessKeyId, string secretKey)
        {
            this.accessKeyId = accessKeyId;
            this.secretKey = secretKey;
        }

        public void ApplyClientBehavior(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime)
        {
            // One inspector is added per client runtime; the other three interface members leave
            // the endpoint unchanged.
            clientRuntime.ClientMessageInspectors.Add(new AmazonSigningMessageInspector(accessKeyId, secretKey));
        }

        public void ApplyDispatchBehavior(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint)
        {
        }

        public void AddBindingParameters(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, BindingParameterCollection bindingParameters)
        {
        }
    }
    
    public class AmazonHeader : MessageHeader
    {
        public AmazonHeader(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        string name;
        string value;

        public override string Name
        {

            get { return name; }

        }
        public override string Namespace
        {

            get { return "http://security.amazonaws.com/doc/2007-01-01/"; }

        }

        protected override void OnWriteHeaderContents(XmlDictionaryWriter xmlDictionaryWriter, MessageVersion messageVersion)
        {
            // WriteString escapes the value, so any markup in it goes out as text, not as
            // elements.
            xmlDictionaryWriter.WriteString(value);
        }
    }


}
