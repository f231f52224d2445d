/*
 * Carries the single integer ApiId for a balance check.
 */
namespace Admin.Models.Requests.ApiBalanceCheck;

public sealed class ApiBalanceCheckRequest
{
    public int ApiId { get; set; }
}
