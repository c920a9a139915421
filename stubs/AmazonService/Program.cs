// Stand-in for the Product Advertising SOAP service: start with
//   dotnet run --project stubs/AmazonService -- --urls http://localhost:5080
AmazonServiceStandIn.StandIn.Create(args).Run();
