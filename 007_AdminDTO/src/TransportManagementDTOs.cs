/*
 * Carries a transport contract's master record together with the filter used to list contracts and
 * the option lists that fill its form. The save request inherits every master field unchanged, and
 * the save result returns TransportMasterId beside a success flag and message. The lookups bundle
 * collects branches, transport types, companies, currencies and package types in one object, and
 * each of those lists starts empty rather than null.
 */
namespace Admin.DTO
{
    public class TransportManagementDTO
    {
        public long TransportMasterId { get; set; }
        public int TransportTypeId { get; set; }
        public long InventorySupplierId { get; set; }
        public string? InventorySupplierName { get; set; }
        public string? TransportCompany { get; set; }
        public string? ITransportCompanyName { get; set; }
        public string? TransportContractName { get; set; }
        public string? TransportName { get; set; }
        public string? TransportNameAr { get; set; }
        public string? TransportDesc { get; set; }
        public string? TransportDescAr { get; set; }
        public string? TransportRemarks { get; set; }
        public string? TransportRemarksAr { get; set; }
        public string? TransportCurrency { get; set; }
        /// <summary>
        /// Both contract dates are non-nullable, so if they are left unset they hold
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime TransportFromDate { get; set; }
        public DateTime TransportToDate { get; set; }
        /// <summary>
        /// PackageTypeId is a string while PackageTypeOption.Value is an int, so matching a stored
        /// package type to an option needs a conversion.
        /// </summary>
        public string? PackageTypeId { get; set; }
        public string? SalesChannel { get; set; }
        public bool IsHighlight { get; set; }
        public int IATABranchId { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class SaveTransportManagementRequest : TransportManagementDTO { }

    public class TransportManagementSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public long TransportMasterId { get; set; }
    }

    public class TransportManagementFilter
    {
        /// <summary>
        /// Numeric filter fields default to 0, strings to null and OnlyActive to false whenever a
        /// caller leaves them unset.
        /// </summary>
        public long TransportMasterId { get; set; }
        public string? ContractName { get; set; }
        public int TransportTypeId { get; set; }
        public long InventorySupplierId { get; set; }
        public string? TransportCompany { get; set; }
        public int IATABranchId { get; set; }
        public bool OnlyActive { get; set; }
    }

    public class SupplierOptionDTO
    {
        public long SupplierManagementId { get; set; }
        public string? SupplierCompanyName { get; set; }
    }

    public class TransportCompanyOption
    {
        public long ITransportCompanyId { get; set; }
        public string? ITransportCompanyName { get; set; }
    }

    public class PackageTypeOption
    {
        public int Value { get; set; }
        public string? Name { get; set; }
    }

    public class TransportManagementLookupsDTO
    {
        public int CurrentUserIATABranchId { get; set; }
        public List<BranchDTO> Branches { get; set; } = new();
        public List<TransportTypeOption> TransportTypes { get; set; } = new();
        public List<TransportCompanyOption> TransportCompanies { get; set; } = new();
        public List<CurrencyOptionDTO> Currencies { get; set; } = new();
        public List<PackageTypeOption> PackageTypes { get; set; } = new();
    }
}
