// The service contract and message types of the Product Advertising SOAP client: the half of the
// svcutil output that AWSECommerceServicePortTypeClient.cs needs. ItemSearch and ItemLookup carry
// the members Books.cs reads and writes; the other operations have empty bodies.
namespace AmazonServices.Amazon
{
    using System.ServiceModel;
    using System.Xml.Serialization;

    /// <summary>
    /// Declares the contract that AWSECommerceServicePortTypeClient implements and opens its
    /// channel for. ConfigurationName is the string that an endpoint's contract attribute in
    /// configuration must match, and the client's parameterless constructor depends on that match
    /// to find a binding and address. XmlSerializerFormat makes every operation use XmlSerializer
    /// instead of DataContractSerializer, so the XmlType attributes on the body classes below
    /// decide how those classes are written and read.
    /// </summary>
    [ServiceContract(Namespace = Ns.Service, ConfigurationName = "Amazon.AWSECommerceServicePortType")]
    [XmlSerializerFormat]
    public interface AWSECommerceServicePortType
    {
        /// <summary>
        /// Every operation has the same shape. The Action string is sent as the SOAP action of the
        /// request. ReplyAction "*" accepts a reply carrying any action. The single parameter and
        /// the return value are message contracts that each hold exactly one body element.
        /// </summary>
        [OperationContract(Action = "http://soap.amazon.com/Help", ReplyAction = "*")]
        HelpResponse1 Help(HelpRequest1 request);

        /// <summary>
        /// The client's public ItemSearch overload wraps the caller's ItemSearch object in
        /// ItemSearchRequest1 and calls this method through the channel. It then hands back only
        /// the inner ItemSearchResponse.
        /// </summary>
        [OperationContract(Action = "http://soap.amazon.com/ItemSearch", ReplyAction = "*")]
        ItemSearchResponse1 ItemSearch(ItemSearchRequest1 request);

        /// <summary>
        /// Reached the same way as ItemSearch: the public ItemLookup overload builds
        /// ItemLookupRequest1 and unwraps ItemLookupResponse1 for the caller.
        /// </summary>
        [OperationContract(Action = "http://soap.amazon.com/ItemLookup", ReplyAction = "*")]
        ItemLookupResponse1 ItemLookup(ItemLookupRequest1 request);

        /// <summary>
        /// The operations from here down follow the same Action and wrapper pattern, each with its
        /// own distinct request and response message types.
        /// </summary>
        [OperationContract(Action = "http://soap.amazon.com/BrowseNodeLookup", ReplyAction = "*")]
        BrowseNodeLookupResponse1 BrowseNodeLookup(BrowseNodeLookupRequest1 request);

        [OperationContract(Action = "http://soap.amazon.com/ListSearch", ReplyAction = "*")]
        ListSearchResponse1 ListSearch(ListSearchRequest1 request);

        [OperationContract(Action = "http://soap.amazon.com/ListLookup", ReplyAction = "*")]
        ListLookupResponse1 ListLookup(ListLookupRequest1 request);

        [OperationContract(Action = "http://soap.amazon.com/CustomerContentSearch", ReplyAction = "*")]
        CustomerContentSearchResponse1 CustomerContentSearch(CustomerContentSearchRequest1 request);

        [OperationContract(Action = "http://soap.amazon.com/CustomerContentLookup", ReplyAction = "*")]
        CustomerContentLookupResponse1 CustomerContentLookup(CustomerContentLookupRequest1 request);

        [OperationContract(Action = "http://soap.amazon.com/SimilarityLookup", ReplyAction = "*")]
        SimilarityLookupResponse1 SimilarityLookup(SimilarityLookupRequest1 request);

        [OperationContract(Action = "http://soap.amazon.com/SellerLookup", ReplyAction = "*")]
        SellerLookupResponse1 SellerLookup(SellerLookupRequest1 request);

        /// <summary>
        /// The five Cart operations each have a separate request and response pair. The pairs share
        /// no types, so changing one cart message leaves the others untouched.
        /// </summary>
        [OperationContract(Action = "http://soap.amazon.com/CartGet", ReplyAction = "*")]
        CartGetResponse1 CartGet(CartGetRequest1 request);

        [OperationContract(Action = "http://soap.amazon.com/CartAdd", ReplyAction = "*")]
        CartAddResponse1 CartAdd(CartAddRequest1 request);

        [OperationContract(Action = "http://soap.amazon.com/CartCreate", ReplyAction = "*")]
        CartCreateResponse1 CartCreate(CartCreateRequest1 request);

        [OperationContract(Action = "http://soap.amazon.com/CartModify", ReplyAction = "*")]
        CartModifyResponse1 CartModify(CartModifyRequest1 request);

        [OperationContract(Action = "http://soap.amazon.com/CartClear", ReplyAction = "*")]
        CartClearResponse1 CartClear(CartClearRequest1 request);

        [OperationContract(Action = "http://soap.amazon.com/TransactionLookup", ReplyAction = "*")]
        TransactionLookupResponse1 TransactionLookup(TransactionLookupRequest1 request);

        [OperationContract(Action = "http://soap.amazon.com/SellerListingSearch", ReplyAction = "*")]
        SellerListingSearchResponse1 SellerListingSearch(SellerListingSearchRequest1 request);

        [OperationContract(Action = "http://soap.amazon.com/SellerListingLookup", ReplyAction = "*")]
        SellerListingLookupResponse1 SellerListingLookup(SellerListingLookupRequest1 request);

        [OperationContract(Action = "http://soap.amazon.com/TagLookup", ReplyAction = "*")]
        TagLookupResponse1 TagLookup(TagLookupRequest1 request);

        [OperationContract(Action = "http://soap.amazon.com/VehicleSearch", ReplyAction = "*")]
        VehicleSearchResponse1 VehicleSearch(VehicleSearchRequest1 request);

        [OperationContract(Action = "http://soap.amazon.com/VehiclePartSearch", ReplyAction = "*")]
        VehiclePartSearchResponse1 VehiclePartSearch(VehiclePartSearchRequest1 request);

        [OperationContract(Action = "http://soap.amazon.com/VehiclePartLookup", ReplyAction = "*")]
        VehiclePartLookupResponse1 VehiclePartLookup(VehiclePartLookupRequest1 request);

        /// <summary>
        /// The request type here is named MultiOperationRequest, without the 1 suffix that every
        /// other request wrapper carries; the response keeps the suffix. The client's
        /// MultiOperation overload builds the request under that name.
        /// </summary>
        [OperationContract(Action = "http://soap.amazon.com/MultiOperation", ReplyAction = "*")]
        MultiOperationResponse1 MultiOperation(MultiOperationRequest request);
    }

    /// <summary>
    /// Holds the XML namespace shared by the contract, every message body member and every body
    /// type. It is a const because attribute arguments must be compile-time constants.
    /// </summary>
    internal static class Ns
    {
        /// <summary>
        /// Every element that the members below write or read is qualified with this exact string,
        /// so editing it changes the namespace of all of them at once.
        /// </summary>
        public const string Service = "http://webservices.amazon.com/AWSECommerceService/2011-08-01";
    }

    /// <summary>
    /// IsWrapped = false places the body member directly under the SOAP Body instead of inside an
    /// element named after HelpRequest1. The element on the wire is therefore named by the member,
    /// Help, in the Ns.Service namespace.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class HelpRequest1
    {
        /// <summary>
        /// Order = 0 makes this the first and only body part. A second member would need its own
        /// Order to fix its position in the body.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public Help Help;
    }

    /// <summary>
    /// This is the response side of the same pattern. The client reads the HelpResponse field and
    /// returns it, discarding the wrapper.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class HelpResponse1
    {
        /// <summary>
        /// Read back from the element named HelpResponse in Ns.Service, directly under the reply's
        /// SOAP Body.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public HelpResponse HelpResponse;
    }

    /// <summary>
    /// AnonymousType = true keeps XmlSerializer from treating Help as a named schema type, so its
    /// element name comes from the body member that holds it. Having no members, it is written as
    /// an empty element.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class Help
    {
    }

    /// <summary>
    /// With no members, any child elements in a reply are skipped, because XmlSerializer ignores
    /// unknown content by default. Callers therefore get an empty object whatever the reply
    /// contained.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class HelpResponse
    {
    }

    /// <summary>
    /// Carries the ItemSearch body element. The client's public ItemSearch overload sets only this
    /// field before sending, so a new member added here would also have to be set there.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class ItemSearchRequest1
    {
        /// <summary>
        /// The field name doubles as the wire element name. Renaming the field renames the element
        /// unless MessageBodyMember is given an explicit Name.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public ItemSearch ItemSearch;
    }

    /// <summary>
    /// The client returns only the inner ItemSearchResponse, so callers of the public overload
    /// never handle ItemSearchResponse1 itself.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class ItemSearchResponse1
    {
        /// <summary>
        /// Bound to the element named ItemSearchResponse in Ns.Service.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public ItemSearchResponse ItemSearchResponse;
    }

    /// <summary>
    /// Follows the same one-member wrapper pattern as ItemSearchRequest1 and is built by the public
    /// ItemLookup overload.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class ItemLookupRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public ItemLookup ItemLookup;
    }

    /// <summary>
    /// The public ItemLookup overload returns the ItemLookupResponse held here.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class ItemLookupResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public ItemLookupResponse ItemLookupResponse;
    }

    /// <summary>
    /// Wrapper for the BrowseNodeLookup body, built and sent by the client's BrowseNodeLookup
    /// overload.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class BrowseNodeLookupRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public BrowseNodeLookup BrowseNodeLookup;
    }

    [MessageContract(IsWrapped = false)]
    public class BrowseNodeLookupResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public BrowseNodeLookupResponse BrowseNodeLookupResponse;
    }

    /// <summary>
    /// Has no members, so a BrowseNodeLookup request carries an empty element and passes no
    /// parameters.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class BrowseNodeLookup
    {
    }

    /// <summary>
    /// Has no members, so everything inside the reply's BrowseNodeLookupResponse element is dropped
    /// during deserialization.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class BrowseNodeLookupResponse
    {
    }

    /// <summary>
    /// ListSearch wrapper, with the same unwrapped single-member layout.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class ListSearchRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public ListSearch ListSearch;
    }

    [MessageContract(IsWrapped = false)]
    public class ListSearchResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public ListSearchResponse ListSearchResponse;
    }

    /// <summary>
    /// An empty body type: the request element carries no children.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class ListSearch
    {
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class ListSearchResponse
    {
    }

    /// <summary>
    /// ListLookup wrapper; the body element is named ListLookup in Ns.Service.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class ListLookupRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public ListLookup ListLookup;
    }

    [MessageContract(IsWrapped = false)]
    public class ListLookupResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public ListLookupResponse ListLookupResponse;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class ListLookup
    {
    }

    /// <summary>
    /// Has no members, so reply content is ignored and callers receive an empty object.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class ListLookupResponse
    {
    }

    /// <summary>
    /// CustomerContentSearch wrapper, built by the matching client overload.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class CustomerContentSearchRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public CustomerContentSearch CustomerContentSearch;
    }

    [MessageContract(IsWrapped = false)]
    public class CustomerContentSearchResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public CustomerContentSearchResponse CustomerContentSearchResponse;
    }

    /// <summary>
    /// An empty body type, serialized as an empty CustomerContentSearch element.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class CustomerContentSearch
    {
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class CustomerContentSearchResponse
    {
    }

    /// <summary>
    /// CustomerContentLookup request wrapper with one body member at Order 0.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class CustomerContentLookupRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public CustomerContentLookup CustomerContentLookup;
    }

    [MessageContract(IsWrapped = false)]
    public class CustomerContentLookupResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public CustomerContentLookupResponse CustomerContentLookupResponse;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class CustomerContentLookup
    {
    }

    /// <summary>
    /// Any content in the reply is skipped because this class declares no members.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class CustomerContentLookupResponse
    {
    }

    /// <summary>
    /// SimilarityLookup wrapper; the client sets this field from its single argument.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class SimilarityLookupRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public SimilarityLookup SimilarityLookup;
    }

    [MessageContract(IsWrapped = false)]
    public class SimilarityLookupResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public SimilarityLookupResponse SimilarityLookupResponse;
    }

    /// <summary>
    /// An empty element on the wire; no lookup parameters are sent.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class SimilarityLookup
    {
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class SimilarityLookupResponse
    {
    }

    /// <summary>
    /// SellerLookup wrapper, following the same unwrapped layout.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class SellerLookupRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public SellerLookup SellerLookup;
    }

    [MessageContract(IsWrapped = false)]
    public class SellerLookupResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public SellerLookupResponse SellerLookupResponse;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class SellerLookup
    {
    }

    /// <summary>
    /// Reply children are dropped because the class declares nothing to bind them to.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class SellerLookupResponse
    {
    }

    /// <summary>
    /// CartGet wrapper. Like every cart request here, its body element is empty.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class CartGetRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public CartGet CartGet;
    }

    [MessageContract(IsWrapped = false)]
    public class CartGetResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public CartGetResponse CartGetResponse;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class CartGet
    {
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class CartGetResponse
    {
    }

    /// <summary>
    /// CartAdd wrapper; the client's CartAdd overload fills this single field.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class CartAddRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public CartAdd CartAdd;
    }

    [MessageContract(IsWrapped = false)]
    public class CartAddResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public CartAddResponse CartAddResponse;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class CartAdd
    {
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class CartAddResponse
    {
    }

    /// <summary>
    /// CartCreate wrapper, with the body member named CartCreate in Ns.Service.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class CartCreateRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public CartCreate CartCreate;
    }

    [MessageContract(IsWrapped = false)]
    public class CartCreateResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public CartCreateResponse CartCreateResponse;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class CartCreate
    {
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class CartCreateResponse
    {
    }

    /// <summary>
    /// CartModify wrapper, with the same one-member layout.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class CartModifyRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public CartModify CartModify;
    }

    [MessageContract(IsWrapped = false)]
    public class CartModifyResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public CartModifyResponse CartModifyResponse;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class CartModify
    {
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class CartModifyResponse
    {
    }

    /// <summary>
    /// CartClear wrapper; its body is written directly under the SOAP Body.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class CartClearRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public CartClear CartClear;
    }

    [MessageContract(IsWrapped = false)]
    public class CartClearResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public CartClearResponse CartClearResponse;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class CartClear
    {
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class CartClearResponse
    {
    }

    /// <summary>
    /// TransactionLookup wrapper, built by the matching client overload.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class TransactionLookupRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public TransactionLookup TransactionLookup;
    }

    [MessageContract(IsWrapped = false)]
    public class TransactionLookupResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public TransactionLookupResponse TransactionLookupResponse;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class TransactionLookup
    {
    }

    /// <summary>
    /// Declares no members, so the reply's contents are not kept.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class TransactionLookupResponse
    {
    }

    /// <summary>
    /// SellerListingSearch wrapper with one body member at Order 0.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class SellerListingSearchRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public SellerListingSearch SellerListingSearch;
    }

    [MessageContract(IsWrapped = false)]
    public class SellerListingSearchResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public SellerListingSearchResponse SellerListingSearchResponse;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class SellerListingSearch
    {
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class SellerListingSearchResponse
    {
    }

    /// <summary>
    /// SellerListingLookup wrapper; the element name comes from the field name.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class SellerListingLookupRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public SellerListingLookup SellerListingLookup;
    }

    [MessageContract(IsWrapped = false)]
    public class SellerListingLookupResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public SellerListingLookupResponse SellerListingLookupResponse;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class SellerListingLookup
    {
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class SellerListingLookupResponse
    {
    }

    /// <summary>
    /// TagLookup wrapper, sent by the client's TagLookup overload.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class TagLookupRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public TagLookup TagLookup;
    }

    [MessageContract(IsWrapped = false)]
    public class TagLookupResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public TagLookupResponse TagLookupResponse;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class TagLookup
    {
    }

    /// <summary>
    /// Any content in the TagLookup reply is skipped by XmlSerializer.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class TagLookupResponse
    {
    }

    /// <summary>
    /// VehicleSearch wrapper, with the same unwrapped single-member form.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class VehicleSearchRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public VehicleSearch VehicleSearch;
    }

    [MessageContract(IsWrapped = false)]
    public class VehicleSearchResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public VehicleSearchResponse VehicleSearchResponse;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class VehicleSearch
    {
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class VehicleSearchResponse
    {
    }

    /// <summary>
    /// VehiclePartSearch wrapper; its body type below is empty.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class VehiclePartSearchRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public VehiclePartSearch VehiclePartSearch;
    }

    [MessageContract(IsWrapped = false)]
    public class VehiclePartSearchResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public VehiclePartSearchResponse VehiclePartSearchResponse;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class VehiclePartSearch
    {
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class VehiclePartSearchResponse
    {
    }

    /// <summary>
    /// VehiclePartLookup wrapper, built from the single argument of the client overload.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class VehiclePartLookupRequest1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public VehiclePartLookup VehiclePartLookup;
    }

    [MessageContract(IsWrapped = false)]
    public class VehiclePartLookupResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public VehiclePartLookupResponse VehiclePartLookupResponse;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class VehiclePartLookup
    {
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class VehiclePartLookupResponse
    {
    }

    /// <summary>
    /// This request type alone lacks the 1 suffix. Code that builds the message by hand must use
    /// this exact name, as AWSECommerceServicePortTypeClient.MultiOperation does.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class MultiOperationRequest
    {
        /// <summary>
        /// The body element is named MultiOperation in Ns.Service, the same as the operation name.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public MultiOperation MultiOperation;
    }

    /// <summary>
    /// The response wrapper keeps the 1 suffix. The client returns the inner MultiOperationResponse
    /// from it.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class MultiOperationResponse1
    {
        [MessageBodyMember(Namespace = Ns.Service, Order = 0)]
        public MultiOperationResponse MultiOperationResponse;
    }

    /// <summary>
    /// Has no members, so a MultiOperation request carries an empty element and no nested
    /// operations.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class MultiOperation
    {
    }

    /// <summary>
    /// Declares nothing, so every result inside a MultiOperation reply is discarded during
    /// deserialization.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = Ns.Service)]
    public class MultiOperationResponse
    {
    }

}
