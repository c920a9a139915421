/*
 * Credentials shared by the request envelopes in Books and the signing behaviour.
 */
namespace AmazonServices
{
    public static class Keys
    {
        public const string AccessKeyId = "YOUR_ACCESS_KEY_ID";
        public const string SecretKey = "YOUR_SECRET_KEY";
    }
}
