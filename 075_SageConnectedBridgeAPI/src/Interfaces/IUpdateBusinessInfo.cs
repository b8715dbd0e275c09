namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// Business details for ConnectedBridgeAPI.UpdateBusiness (missing from the first commit; the members it reads).
    /// </summary>
    public interface IUpdateBusinessInfo
    {
        string Name { get; }
        string Telephone { get; }
        string Mobile { get; }
        string Website { get; }
        string RegisteredLocation { get; }
        string RegistrationNumber { get; }
        string TaxNumber { get; }
        string RegisteredCountry { get; }
        string Line1 { get; }
        string Line2 { get; }
        string City { get; }
        string CountyStateProvince { get; }
        string PostalCode { get; }
        string Country { get; }
    }
}
