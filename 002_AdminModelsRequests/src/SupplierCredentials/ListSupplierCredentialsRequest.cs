/*
 * Three integer filters for listing supplier credentials, each defaulting to zero.
 */
namespace Admin.Models.Requests.SupplierCredentials;

public sealed class ListSupplierCredentialsRequest
{
    public int TransactionTypeId { get; set; }
    public int ApiId { get; set; }
    public int HapId { get; set; }
}
