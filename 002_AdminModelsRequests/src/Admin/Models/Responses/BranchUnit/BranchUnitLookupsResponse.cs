/*
 * Bundles two read-only lookup lists, companies and branch unit types, each starting empty rather
 * than null.
 */
using Admin.Models.Common;
using Admin.DTO;

namespace Admin.Models.Responses.BranchUnit;

public sealed class BranchUnitLookupsResponse
{
    public IReadOnlyList<CompanyDTO> Companies { get; init; } = [];

    public IReadOnlyList<LookupOption> BranchUnitTypes { get; init; } = [];
}
