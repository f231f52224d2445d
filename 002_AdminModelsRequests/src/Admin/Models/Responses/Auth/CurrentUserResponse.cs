/*
 * Describes the signed-in session: an optional user, permission strings, a nav-filter bypass flag
 * and feature flags, with collections and flags pre-initialised.
 */
namespace Admin.Models.Responses.Auth;

public sealed class CurrentUserResponse
{
    public AdminUserResponse? User { get; init; }
    public IReadOnlyList<string> Permissions { get; init; } = [];
    public bool BypassNavFilter { get; init; }
    public FeatureFlagsResponse FeatureFlags { get; init; } = new();
}

public sealed class FeatureFlagsResponse
{
    public bool EnableFarekeyUpdateAndGetTicket { get; init; }
}
