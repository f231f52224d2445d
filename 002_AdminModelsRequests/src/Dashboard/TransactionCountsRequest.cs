/*
 * Dashboard request for the transaction counts of one transaction type id.
 */
namespace Admin.Models.Requests.Dashboard;

public sealed class TransactionCountsRequest
{
    public int TransactionTypeId { get; set; }
}
