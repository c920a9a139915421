/*
 * The four cover image addresses that Books.GetImages fills from a single image set.
 */
using System;

namespace AmazonServices
{
    public class AmazonCovers
    {
        public Uri Large { get; set; }
        public Uri Medium { get; set; }
        public Uri Small { get; set; }
        public Uri Thumbnail { get; set; }
    }
}
