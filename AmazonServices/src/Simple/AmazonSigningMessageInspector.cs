/*
 * A WCF client message inspector that signs each outgoing SOAP request just before it is sent. It
 * keeps only the key pair and holds no per-call state.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Text;

namespace Simple
{
    /// <summary>
    /// Adds the AWSAccessKeyId, Timestamp and Signature headers to each request; the signature is
    /// the Base64 HMAC-SHA256 of the operation name and the timestamp with the secret key.
    /// </summary>
    public class AmazonSigningMessageInspector : IClientMessageInspector
    {
        private readonly string accessKeyId;
        private readonly string secretKey;

        public AmazonSigningMessageInspector(string accessKeyId, string secretKey)
        {
            this.accessKeyId = accessKeyId;
            this.secretKey = secretKey;
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            // The operation is the part of the SOAP action after its last slash, so an action
            // ending in /ItemSearch signs "ItemSearch" followed by the timestamp. If the action
            // has no slash, LastIndexOf gives -1 and the whole action is used.
            string operation = request.Headers.Action.Substring(request.Headers.Action.LastIndexOf('/') + 1);
            // UTC to the second with a literal Z. The same string is both signed and sent as a
            // header, so the two cannot differ.
            string timestamp = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
            string signature;
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secretKey)))
            {
                signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(operation + timestamp)));
            }

            request.Headers.Add(new AmazonHeader("AWSAccessKeyId", accessKeyId));
            request.Headers.Add(new AmazonHeader("Timestamp", timestamp));
            request.Headers.Add(new AmazonHeader("Signature", signature));
            // No correlation state is returned, because AfterReceiveReply does nothing with the
            // reply.
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }
    }
}
