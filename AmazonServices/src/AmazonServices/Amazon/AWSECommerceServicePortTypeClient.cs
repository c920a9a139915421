namespace AmazonServices.Amazon {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AWSECommerceServicePortTypeClient : System.ServiceModel.ClientBase<AWSECommerceServicePortType>, AWSECommerceServicePortType {
        public AWSECommerceServicePortTypeClient() {
        }

        public AWSECommerceServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.HelpResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.Help(AmazonServices.Amazon.HelpRequest1 request) {
            return base.Channel.Help(request);
        }
        
        public AmazonServices.Amazon.HelpResponse Help(AmazonServices.Amazon.Help Help1) {
            AmazonServices.Amazon.HelpRequest1 inValue = new AmazonServices.Amazon.HelpRequest1();
            inValue.Help = Help1;
            AmazonServices.Amazon.HelpResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).Help(inValue);
            return retVal.HelpResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.ItemSearchResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.ItemSearch(AmazonServices.Amazon.ItemSearchRequest1 request) {
            return base.Channel.ItemSearch(request);
        }
        
        public AmazonServices.Amazon.ItemSearchResponse ItemSearch(AmazonServices.Amazon.ItemSearch ItemSearch1) {
            AmazonServices.Amazon.ItemSearchRequest1 inValue = new AmazonServices.Amazon.ItemSearchRequest1();
            inValue.ItemSearch = ItemSearch1;
            AmazonServices.Amazon.ItemSearchResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).ItemSearch(inValue);
            return retVal.ItemSearchResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.ItemLookupResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.ItemLookup(AmazonServices.Amazon.ItemLookupRequest1 request) {
            return base.Channel.ItemLookup(request);
        }
        
        public AmazonServices.Amazon.ItemLookupResponse ItemLookup(AmazonServices.Amazon.ItemLookup ItemLookup1) {
            AmazonServices.Amazon.ItemLookupRequest1 inValue = new AmazonServices.Amazon.ItemLookupRequest1();
            inValue.ItemLookup = ItemLookup1;
            AmazonServices.Amazon.ItemLookupResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).ItemLookup(inValue);
            return retVal.ItemLookupResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.BrowseNodeLookupResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.BrowseNodeLookup(AmazonServices.Amazon.BrowseNodeLookupRequest1 request) {
            return base.Channel.BrowseNodeLookup(request);
        }
        
        public AmazonServices.Amazon.BrowseNodeLookupResponse BrowseNodeLookup(AmazonServices.Amazon.BrowseNodeLookup BrowseNodeLookup1) {
            AmazonServices.Amazon.BrowseNodeLookupRequest1 inValue = new AmazonServices.Amazon.BrowseNodeLookupRequest1();
            inValue.BrowseNodeLookup = BrowseNodeLookup1;
            AmazonServices.Amazon.BrowseNodeLookupResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).BrowseNodeLookup(inValue);
            return retVal.BrowseNodeLookupResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.ListSearchResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.ListSearch(AmazonServices.Amazon.ListSearchRequest1 request) {
            return base.Channel.ListSearch(request);
        }
        
        public AmazonServices.Amazon.ListSearchResponse ListSearch(AmazonServices.Amazon.ListSearch ListSearch1) {
            AmazonServices.Amazon.ListSearchRequest1 inValue = new AmazonServices.Amazon.ListSearchRequest1();
            inValue.ListSearch = ListSearch1;
            AmazonServices.Amazon.ListSearchResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).ListSearch(inValue);
            return retVal.ListSearchResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.ListLookupResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.ListLookup(AmazonServices.Amazon.ListLookupRequest1 request) {
            return base.Channel.ListLookup(request);
        }
        
        public AmazonServices.Amazon.ListLookupResponse ListLookup(AmazonServices.Amazon.ListLookup ListLookup1) {
            AmazonServices.Amazon.ListLookupRequest1 inValue = new AmazonServices.Amazon.ListLookupRequest1();
            inValue.ListLookup = ListLookup1;
            AmazonServices.Amazon.ListLookupResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).ListLookup(inValue);
            return retVal.ListLookupResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.CustomerContentSearchResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.CustomerContentSearch(AmazonServices.Amazon.CustomerContentSearchRequest1 request) {
            return base.Channel.CustomerContentSearch(request);
        }
        
        public AmazonServices.Amazon.CustomerContentSearchResponse CustomerContentSearch(AmazonServices.Amazon.CustomerContentSearch CustomerContentSearch1) {
            AmazonServices.Amazon.CustomerContentSearchRequest1 inValue = new AmazonServices.Amazon.CustomerContentSearchRequest1();
            inValue.CustomerContentSearch = CustomerContentSearch1;
            AmazonServices.Amazon.CustomerContentSearchResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).CustomerContentSearch(inValue);
            return retVal.CustomerContentSearchResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.CustomerContentLookupResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.CustomerContentLookup(AmazonServices.Amazon.CustomerContentLookupRequest1 request) {
            return base.Channel.CustomerContentLookup(request);
        }
        
        public AmazonServices.Amazon.CustomerContentLookupResponse CustomerContentLookup(AmazonServices.Amazon.CustomerContentLookup CustomerContentLookup1) {
            AmazonServices.Amazon.CustomerContentLookupRequest1 inValue = new AmazonServices.Amazon.CustomerContentLookupRequest1();
            inValue.CustomerContentLookup = CustomerContentLookup1;
            AmazonServices.Amazon.CustomerContentLookupResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).CustomerContentLookup(inValue);
            return retVal.CustomerContentLookupResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.SimilarityLookupResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.SimilarityLookup(AmazonServices.Amazon.SimilarityLookupRequest1 request) {
            return base.Channel.SimilarityLookup(request);
        }
        
        public AmazonServices.Amazon.SimilarityLookupResponse SimilarityLookup(AmazonServices.Amazon.SimilarityLookup SimilarityLookup1) {
            AmazonServices.Amazon.SimilarityLookupRequest1 inValue = new AmazonServices.Amazon.SimilarityLookupRequest1();
            inValue.SimilarityLookup = SimilarityLookup1;
            AmazonServices.Amazon.SimilarityLookupResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).SimilarityLookup(inValue);
            return retVal.SimilarityLookupResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.SellerLookupResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.SellerLookup(AmazonServices.Amazon.SellerLookupRequest1 request) {
            return base.Channel.SellerLookup(request);
        }
        
        public AmazonServices.Amazon.SellerLookupResponse SellerLookup(AmazonServices.Amazon.SellerLookup SellerLookup1) {
            AmazonServices.Amazon.SellerLookupRequest1 inValue = new AmazonServices.Amazon.SellerLookupRequest1();
            inValue.SellerLookup = SellerLookup1;
            AmazonServices.Amazon.SellerLookupResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).SellerLookup(inValue);
            return retVal.SellerLookupResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.CartGetResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.CartGet(AmazonServices.Amazon.CartGetRequest1 request) {
            return base.Channel.CartGet(request);
        }
        
        public AmazonServices.Amazon.CartGetResponse CartGet(AmazonServices.Amazon.CartGet CartGet1) {
            AmazonServices.Amazon.CartGetRequest1 inValue = new AmazonServices.Amazon.CartGetRequest1();
            inValue.CartGet = CartGet1;
            AmazonServices.Amazon.CartGetResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).CartGet(inValue);
            return retVal.CartGetResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.CartAddResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.CartAdd(AmazonServices.Amazon.CartAddRequest1 request) {
            return base.Channel.CartAdd(request);
        }
        
        public AmazonServices.Amazon.CartAddResponse CartAdd(AmazonServices.Amazon.CartAdd CartAdd1) {
            AmazonServices.Amazon.CartAddRequest1 inValue = new AmazonServices.Amazon.CartAddRequest1();
            inValue.CartAdd = CartAdd1;
            AmazonServices.Amazon.CartAddResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).CartAdd(inValue);
            return retVal.CartAddResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.CartCreateResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.CartCreate(AmazonServices.Amazon.CartCreateRequest1 request) {
            return base.Channel.CartCreate(request);
        }
        
        public AmazonServices.Amazon.CartCreateResponse CartCreate(AmazonServices.Amazon.CartCreate CartCreate1) {
            AmazonServices.Amazon.CartCreateRequest1 inValue = new AmazonServices.Amazon.CartCreateRequest1();
            inValue.CartCreate = CartCreate1;
            AmazonServices.Amazon.CartCreateResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).CartCreate(inValue);
            return retVal.CartCreateResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.CartModifyResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.CartModify(AmazonServices.Amazon.CartModifyRequest1 request) {
            return base.Channel.CartModify(request);
        }
        
        public AmazonServices.Amazon.CartModifyResponse CartModify(AmazonServices.Amazon.CartModify CartModify1) {
            AmazonServices.Amazon.CartModifyRequest1 inValue = new AmazonServices.Amazon.CartModifyRequest1();
            inValue.CartModify = CartModify1;
            AmazonServices.Amazon.CartModifyResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).CartModify(inValue);
            return retVal.CartModifyResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.CartClearResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.CartClear(AmazonServices.Amazon.CartClearRequest1 request) {
            return base.Channel.CartClear(request);
        }
        
        public AmazonServices.Amazon.CartClearResponse CartClear(AmazonServices.Amazon.CartClear CartClear1) {
            AmazonServices.Amazon.CartClearRequest1 inValue = new AmazonServices.Amazon.CartClearRequest1();
            inValue.CartClear = CartClear1;
            AmazonServices.Amazon.CartClearResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).CartClear(inValue);
            return retVal.CartClearResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.TransactionLookupResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.TransactionLookup(AmazonServices.Amazon.TransactionLookupRequest1 request) {
            return base.Channel.TransactionLookup(request);
        }
        
        public AmazonServices.Amazon.TransactionLookupResponse TransactionLookup(AmazonServices.Amazon.TransactionLookup TransactionLookup1) {
            AmazonServices.Amazon.TransactionLookupRequest1 inValue = new AmazonServices.Amazon.TransactionLookupRequest1();
            inValue.TransactionLookup = TransactionLookup1;
            AmazonServices.Amazon.TransactionLookupResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).TransactionLookup(inValue);
            return retVal.TransactionLookupResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.SellerListingSearchResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.SellerListingSearch(AmazonServices.Amazon.SellerListingSearchRequest1 request) {
            return base.Channel.SellerListingSearch(request);
        }
        
        public AmazonServices.Amazon.SellerListingSearchResponse SellerListingSearch(AmazonServices.Amazon.SellerListingSearch SellerListingSearch1) {
            AmazonServices.Amazon.SellerListingSearchRequest1 inValue = new AmazonServices.Amazon.SellerListingSearchRequest1();
            inValue.SellerListingSearch = SellerListingSearch1;
            AmazonServices.Amazon.SellerListingSearchResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).SellerListingSearch(inValue);
            return retVal.SellerListingSearchResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.SellerListingLookupResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.SellerListingLookup(AmazonServices.Amazon.SellerListingLookupRequest1 request) {
            return base.Channel.SellerListingLookup(request);
        }
        
        public AmazonServices.Amazon.SellerListingLookupResponse SellerListingLookup(AmazonServices.Amazon.SellerListingLookup SellerListingLookup1) {
            AmazonServices.Amazon.SellerListingLookupRequest1 inValue = new AmazonServices.Amazon.SellerListingLookupRequest1();
            inValue.SellerListingLookup = SellerListingLookup1;
            AmazonServices.Amazon.SellerListingLookupResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).SellerListingLookup(inValue);
            return retVal.SellerListingLookupResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.TagLookupResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.TagLookup(AmazonServices.Amazon.TagLookupRequest1 request) {
            return base.Channel.TagLookup(request);
        }
        
        public AmazonServices.Amazon.TagLookupResponse TagLookup(AmazonServices.Amazon.TagLookup TagLookup1) {
            AmazonServices.Amazon.TagLookupRequest1 inValue = new AmazonServices.Amazon.TagLookupRequest1();
            inValue.TagLookup = TagLookup1;
            AmazonServices.Amazon.TagLookupResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).TagLookup(inValue);
            return retVal.TagLookupResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.VehicleSearchResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.VehicleSearch(AmazonServices.Amazon.VehicleSearchRequest1 request) {
            return base.Channel.VehicleSearch(request);
        }
        
        public AmazonServices.Amazon.VehicleSearchResponse VehicleSearch(AmazonServices.Amazon.VehicleSearch VehicleSearch1) {
            AmazonServices.Amazon.VehicleSearchRequest1 inValue = new AmazonServices.Amazon.VehicleSearchRequest1();
            inValue.VehicleSearch = VehicleSearch1;
            AmazonServices.Amazon.VehicleSearchResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).VehicleSearch(inValue);
            return retVal.VehicleSearchResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.VehiclePartSearchResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.VehiclePartSearch(AmazonServices.Amazon.VehiclePartSearchRequest1 request) {
            return base.Channel.VehiclePartSearch(request);
        }
        
        public AmazonServices.Amazon.VehiclePartSearchResponse VehiclePartSearch(AmazonServices.Amazon.VehiclePartSearch VehiclePartSearch1) {
            AmazonServices.Amazon.VehiclePartSearchRequest1 inValue = new AmazonServices.Amazon.VehiclePartSearchRequest1();
            inValue.VehiclePartSearch = VehiclePartSearch1;
            AmazonServices.Amazon.VehiclePartSearchResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).VehiclePartSearch(inValue);
            return retVal.VehiclePartSearchResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.VehiclePartLookupResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.VehiclePartLookup(AmazonServices.Amazon.VehiclePartLookupRequest1 request) {
            return base.Channel.VehiclePartLookup(request);
        }
        
        public AmazonServices.Amazon.VehiclePartLookupResponse VehiclePartLookup(AmazonServices.Amazon.VehiclePartLookup VehiclePartLookup1) {
            AmazonServices.Amazon.VehiclePartLookupRequest1 inValue = new AmazonServices.Amazon.VehiclePartLookupRequest1();
            inValue.VehiclePartLookup = VehiclePartLookup1;
            AmazonServices.Amazon.VehiclePartLookupResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).VehiclePartLookup(inValue);
            return retVal.VehiclePartLookupResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AmazonServices.Amazon.MultiOperationResponse1 AmazonServices.Amazon.AWSECommerceServicePortType.MultiOperation(AmazonServices.Amazon.MultiOperationRequest request) {
            return base.Channel.MultiOperation(request);
        }
        
        public AmazonServices.Amazon.MultiOperationResponse MultiOperation(AmazonServices.Amazon.MultiOperation MultiOperation1) {
            AmazonServices.Amazon.MultiOperationRequest inValue = new AmazonServices.Amazon.MultiOperationRequest();
            inValue.MultiOperation = MultiOperation1;
            AmazonServices.Amazon.MultiOperationResponse1 retVal = ((AmazonServices.Amazon.AWSECommerceServicePortType)(this)).MultiOperation(inValue);
            return retVal.MultiOperationResponse;
        }
    }
}
