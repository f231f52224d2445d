/*
 * Dashboard summary wrapping only the optional admin user details.
 */
using Admin.Models.Responses.Auth;

namespace Admin.Models.Responses.Dashboard;

public sealed class DashboardSummaryResponse
{
    public AdminUserResponse? User { get; init; }
}
