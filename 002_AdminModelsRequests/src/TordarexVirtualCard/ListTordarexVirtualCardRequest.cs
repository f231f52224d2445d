/*
 * List filter whose nullable OnlyActive lets the active-state filter stay unset.
 */
namespace Admin.Models.Requests.TordarexVirtualCard;

public sealed class ListTordarexVirtualCardRequest
{
    public bool? OnlyActive { get; set; }
}
