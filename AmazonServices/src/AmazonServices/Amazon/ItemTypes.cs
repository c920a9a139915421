// Data types of ItemSearch and ItemLookup (the other half of the svcutil output), with the members
// Books.cs reads and writes.
namespace AmazonServices.Amazon
{
    using System.Xml.Serialization;

    /// <summary>
    /// Body of an ItemSearch call, with one Request element for each entry of the Request array.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class ItemSearch
    {
        public string AWSAccessKeyId { get; set; }

        /// <summary>
        /// XmlElement writes each array entry as its own Request element directly under ItemSearch,
        /// with no wrapping element, so two requests become two sibling Request elements.
        /// </summary>
        [XmlElement("Request")]
        public ItemSearchRequest[] Request { get; set; }
    }

    [XmlType(Namespace = Ns.Service)]
    public class ItemSearchRequest
    {
        public string ItemPage { get; set; }

        /// <summary>
        /// Each group name becomes a separate ResponseGroup element, one for each array entry.
        /// </summary>
        [XmlElement("ResponseGroup")]
        public string[] ResponseGroup { get; set; }

        public string SearchIndex { get; set; }

        public string Title { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class ItemSearchResponse
    {
        [XmlElement("Items")]
        public Items[] Items { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class ItemLookup
    {
        public string AWSAccessKeyId { get; set; }

        [XmlElement("Request")]
        public ItemLookupRequest[] Request { get; set; }
    }

    [XmlType(Namespace = Ns.Service)]
    public class ItemLookupRequest
    {
        /// <summary>
        /// Resolves to AmazonServices.Condition through the enclosing namespace. It is a value type
        /// with no ConditionSpecified member, so it is always serialized, and a request that never
        /// sets it sends All.
        /// </summary>
        public Condition Condition { get; set; }

        /// <summary>
        /// Always serialized for the same reason. Left unset it is ASIN, the first member, so a
        /// lookup by ISBN or EAN has to set it explicitly.
        /// </summary>
        public ItemLookupRequestIdType IdType { get; set; }

        /// <summary>
        /// Each id is written as its own ItemId element.
        /// </summary>
        [XmlElement("ItemId")]
        public string[] ItemId { get; set; }

        [XmlElement("ResponseGroup")]
        public string[] ResponseGroup { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public enum ItemLookupRequestIdType
    {
        ASIN,
        UPC,
        SKU,
        EAN,
        ISBN,
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class ItemLookupResponse
    {
        [XmlElement("Items")]
        public Items[] Items { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class Items
    {
        /// <summary>
        /// Both counts arrive as text and are not parsed here.
        /// </summary>
        public string TotalResults { get; set; }

        public string TotalPages { get; set; }

        [XmlElement("Item")]
        public Item[] Item { get; set; }
    }

    [XmlType(Namespace = Ns.Service)]
    public class Item
    {
        public string ASIN { get; set; }

        public ItemAttributes ItemAttributes { get; set; }

        /// <summary>
        /// Each ImageSets element of the reply becomes one entry, and the images themselves sit in
        /// its ImageSet array.
        /// </summary>
        [XmlElement("ImageSets")]
        public ImageSets[] ImageSets { get; set; }
    }

    [XmlType(Namespace = Ns.Service)]
    public class ItemAttributes
    {
        /// <summary>
        /// Several authors come as repeated Author elements, one array entry each.
        /// </summary>
        [XmlElement("Author")]
        public string[] Author { get; set; }

        public string EAN { get; set; }

        public string Edition { get; set; }

        public string NumberOfPages { get; set; }

        public string PublicationDate { get; set; }

        public string Publisher { get; set; }

        public string Title { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class ImageSets
    {
        [XmlElement("ImageSet")]
        public ImageSet[] ImageSet { get; set; }
    }

    [XmlType(Namespace = Ns.Service)]
    public class ImageSet
    {
        /// <summary>
        /// Each size is a separate element that holds only the image URL.
        /// </summary>
        public Image SmallImage { get; set; }

        public Image ThumbnailImage { get; set; }

        public Image MediumImage { get; set; }

        public Image LargeImage { get; set; }
    }

    [XmlType(Namespace = Ns.Service)]
    public class Image
    {
        public string URL { get; set; }
    }
}

namespace AmazonServices
{
    /// <summary>
    /// The offer condition of ItemLookup. It stands outside AmazonServices.Amazon so that Books.cs,
    /// which also imports DataStore.Domain, finds it before DataStore.Domain.Condition.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = Amazon.Ns.Service)]
    public enum Condition
    {
        /// <summary>
        /// Members are written by name, so Condition.New serializes as the text New.
        /// </summary>
        All,
        New,
        Used,
        Collectible,
        Refurbished,
    }
}
