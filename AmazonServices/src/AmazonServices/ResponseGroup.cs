/*
 * Lists the response groups a request can ask for; the converter turns a member into the exact
 * string the request sends and parses such strings back.
 */
using System;

namespace AmazonServices
{
    public enum ResponseGroup
    {
        Small,
        Medium,
        Large,
        ItemAttributes,
        Images
    }

    public static class ResponseGroupConverter
    {
        public static string ToStringName(this ResponseGroup instance)
        {
            return Enum.GetName(typeof(ResponseGroup), instance);
        }

        /// <summary>
        /// Enum.Parse is case-sensitive here and throws on names that are not members.
        /// </summary>
        public static ResponseGroup FromString(string value)
        {
            return (ResponseGroup)Enum.Parse(typeof(ResponseGroup), value);
        }
    }
}
