/*
 * Filter for listing transport contracts by name, transport type, supplier, company and branch,
 * with an OnlyActive flag.
 */
namespace Admin.Models.Requests.TransportManagement;

public sealed class ListTransportManagementRequest
{
    public string? ContractName { get; set; }
    public int TransportTypeId { get; set; }
    public long InventorySupplierId { get; set; }
    public string? TransportCompany { get; set; }
    public int IataBranchId { get; set; }
    public bool OnlyActive { get; set; }
}
