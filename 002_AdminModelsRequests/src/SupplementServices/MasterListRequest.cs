/*
 * Master list request carrying one long Id, which is zero when omitted.
 */
namespace Admin.Models.Requests.SupplementServices;

public sealed class MasterListRequest
{
    public long Id { get; set; }
}
