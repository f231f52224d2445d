/*
 * Filter for listing activity masters, with an OnlyActive flag that is false by default.
 */
namespace Admin.Models.Requests.ActivityMasters;

public sealed class ListActivityMasterRequest
{
    public bool OnlyActive { get; set; }
}
