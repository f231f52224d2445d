/*
 * Supplier-wise airport rules: each row holds either an airport list or an airport route for one
 * supplier API, with a cabin class and online/active flags; the save request has the same fields.
 */
namespace Admin.DTO;

public class SupplierAirPortItemDTO
{
    public long SupplierAirPortID { get; set; }
    public int ApiId { get; set; }
    public string? APIName { get; set; }
    public string? SupplierAirportsList { get; set; }
    public string? SupplierAirportsRoute { get; set; }
    public string? CabinClass { get; set; }
    public bool IsAirportsList { get; set; }
    public bool IsOnline { get; set; }
    public bool IsActive { get; set; }
}

public class SupplierAirPortSaveRequest
{
    public long SupplierAirPortID { get; set; }
    public int ApiId { get; set; }
    public string? SupplierAirportsList { get; set; }
    public string? SupplierAirportsRoute { get; set; }
    public string? CabinClass { get; set; }
    public bool IsActive { get; set; }
    public bool IsAirportsList { get; set; }
    public bool IsOnline { get; set; }
}
