/*
 * Filter for listing transfer tabs, with an OnlyActive flag that is false by default.
 */
namespace Admin.Models.Requests.TransferTabs;

public sealed class ListTransferTabRequest
{
    public bool OnlyActive { get; set; }
}
