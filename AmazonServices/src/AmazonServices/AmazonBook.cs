/*
 * A domain Book extended with the service's item identifier.
 */
using DataStore.Domain;

namespace AmazonServices
{
    public class AmazonBook : Book
    {
        public string ASIN { get; set; }
    }
}
