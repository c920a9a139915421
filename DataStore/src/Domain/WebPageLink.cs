/*
 * Link subtype that adds no members; all of its state and mapping come from Link.
 */
using System.Diagnostics.Contracts;

using NHibernate.Validator.Constraints;

namespace DataStore.Domain
{
    public class WebPageLink : Link
    {
        
    }
}
