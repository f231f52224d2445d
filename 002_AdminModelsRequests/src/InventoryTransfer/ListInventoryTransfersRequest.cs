/*
 * Filter for listing inventory transfers by contract name, transfer name, supplier and branch,
 * with an OnlyActive flag.
 */
namespace Admin.Models.Requests.InventoryTransfer;

public sealed class ListInventoryTransfersRequest
{
    public string? TransferContractName { get; set; }
    public string? TransferName { get; set; }
    public long SupplierId { get; set; }
    public int IataBranchId { get; set; }
    public bool OnlyActive { get; set; }
}
