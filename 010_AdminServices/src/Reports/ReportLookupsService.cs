/*
 * Defines the lookup lists that feed report filters. A base set holds payment modes, transaction
 * types, statuses, branches and agencies, and a sales variant adds sales groups, branch units,
 * channels, meta types and source options. Options are plain value-and-text pairs.
 */
using Admin.DTO;
using Admin.Repository.Reports;

namespace Admin.Services.Reports
{
    public class ReportLookupsDTO
    {
        /// <summary>
        /// Every list starts empty, so an unset lookup reads as an empty list rather than null.
        /// </summary>
        public List<ReportOption> PaymentModes { get; set; } = new();
        public List<ReportOption> TransactionTypes { get; set; } = new();
        public List<ReportOption> TransactionStatuses { get; set; } = new();
        public List<BranchDTO> Branches { get; set; } = new();
        public List<AgencyLookupDTO> Agencies { get; set; } = new();
    }

    public class SalesReportLookupsDTO : ReportLookupsDTO
    {
        public List<SalesGroupDTO> SalesGroups { get; set; } = new();
        public List<BranchUnitOptionDTO> BranchUnits { get; set; } = new();
        public List<SalesChannelDTO> SalesChannels { get; set; } = new();
        public List<ReportOption> MetaTypes { get; set; } = new();
        public List<ReportOption> SourceInfoOptions { get; set; } = new();
    }

    public class ReportOption
    {
        public int Value { get; set; }
        public string Text { get; set; } = string.Empty;
    }
}
