using System;
using System.ServiceModel;
using AmazonServices.Amazon;
using Simple;

namespace AmazonServices
{
    /// <summary>
    /// Builds the web service client: a basic HTTP binding, the endpoint of the setting below and
    /// the signing behaviour of Simple/AmazonHeader.cs.
    /// </summary>
    public static class AmazonService
    {
        /// <summary>
        /// The service address. It is read from the BOOKCATALOGER_WEBSERVICE environment variable and
        /// defaults to the local stand-in (stubs/AmazonService) on this machine.
        /// </summary>
        public static string EndpointAddress { get; set; } =
            Environment.GetEnvironmentVariable("BOOKCATALOGER_WEBSERVICE") ?? "http://localhost:5080/onca/soap";

        public static AWSECommerceServicePortTypeClient Create()
        {
            var binding = new BasicHttpBinding
            {
                MaxReceivedMessageSize = int.MaxValue
            };
            var client = new AWSECommerceServicePortTypeClient(binding, new EndpointAddress(EndpointAddress));
            client.Endpoint.EndpointBehaviors.Add(new AmazonSigningEndpointBehavior(Keys.AccessKeyId, Keys.SecretKey));
            return client;
        }
    }
}
