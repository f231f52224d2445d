/*
 * Filter for listing inventory hotels by contract, name, supplier, chain, location, country and
 * branch, with an OnlyActive flag.
 */
namespace Admin.Models.Requests.InventoryHotel;

public sealed class ListInventoryHotelsRequest
{
    public string? HotelContractName { get; set; }
    public string? HotelName { get; set; }
    public long SupplierManagementId { get; set; }
    public string? HotelChain { get; set; }
    public string? HotelLocation { get; set; }
    public string? CountryCode { get; set; }
    public int IataBranchId { get; set; }
    public bool OnlyActive { get; set; }
}
