/*
 * PhoneLink is a Link subtype that adds nothing beyond an empty constructor.
 */
namespace DataStore.Domain
{
    public class PhoneLink : Link
    {
        public PhoneLink()
        {
        }
    }
}
