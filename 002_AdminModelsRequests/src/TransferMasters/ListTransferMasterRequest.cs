/*
 * Filter for listing transfer masters, with an OnlyActive flag that is false by default.
 */
namespace Admin.Models.Requests.TransferMasters;

public sealed class ListTransferMasterRequest
{
    public bool OnlyActive { get; set; }
}
