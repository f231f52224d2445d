/*
 * Two independent nullable flags for current and previous policies; either may be left unset.
 */
namespace Admin.Models.Requests.CancellationPolicy;

public sealed class ListCancellationPolicyRequest
{
    public bool? ShowCurrent { get; set; }
    public bool? ShowPrevious { get; set; }
}
