/*
 * Filter for listing inventory suppliers by company, user id, code, city, phone numbers and
 * product list, all as strings, with an OnlyActive flag.
 */
namespace Admin.Models.Requests.InventorySupplier;

public sealed class ListInventorySuppliersRequest
{
    public string? CompanyName { get; set; }
    public string? UserId { get; set; }
    public string? SupplierCode { get; set; }
    public string? City { get; set; }
    public string? OfficePhone { get; set; }
    public string? MobileNo { get; set; }
    public string? ProductsList { get; set; }
    public bool OnlyActive { get; set; }
}
