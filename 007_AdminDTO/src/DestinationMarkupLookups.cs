/*
 * Bundles the dropdown lists a destination markup form needs into one object. Every list starts
 * empty rather than null on a new instance, and the current user's IATA branch id and super-admin
 * flag travel with them.
 */
using System; using System.Collections.Generic; using System.Text;

namespace Admin.DTO;

public class TransactionTypeOption
{
    public int TransactionTypeId { get; set; }
    public string? TransactionType { get; set; }
}

public class DestinationMarkupLookupsDTO
{
    public List<BranchDTO> Branches { get; set; } = new();
    public List<TransactionTypeOption> TransactionTypes { get; set; } = new();
    public List<AgencyLookupDTO> Agencies { get; set; } = new();
    public List<SalesGroupDTO> SalesGroups { get; set; } = new();
    public List<SalesChannelDTO> SalesChannels { get; set; } = new();
    public List<SearchModuleTypeOption> SearchModuleTypes { get; set; } = new();
    public int CurrentUserIATABranchId { get; set; }
    public bool IsSuperAdmin { get; set; }
}
