/*
 * Holds the payment-gateway charge settings shapes: one routing row (branch, agency, property and
 * sub-property, API, gateway, service charge and booking/search type, with display names on list
 * rows), the lookup bundle for the settings form, and the value-and-name option its fixed lists
 * use.
 */
namespace Admin.DTO
{
    /// <summary>
    /// List rows carry the display names and no IATABranchId; a single row read by id carries the
    /// branch id and no names. PaymentGetewayId keeps the procedure's spelling.
    /// </summary>
    public class PaymentGatewaySettingDTO
    {
        public int PaymentGatewaySettingsId { get; set; }
        public int IATABranchId { get; set; }
        public int AgencyId { get; set; }
        public string? AgencyName { get; set; }
        public int TransactionTypeId { get; set; }
        public string? TransactionType { get; set; }
        public int TransactionSubTypeId { get; set; }
        public string? TransactionSubType { get; set; }
        public int ApiId { get; set; }
        public string? ApiName { get; set; }
        public int PaymentGetewayId { get; set; }
        public string? PaymentGatewayName { get; set; }
        public decimal ServiceCharge { get; set; }
        public bool IsPercentage { get; set; }
        public bool IsActive { get; set; }
        public bool IsDefault { get; set; }
        public string? BookingType { get; set; }
        public string? SearchType { get; set; }
    }

    /// <summary>
    /// Every list starts empty, so a lookup that fails to load reads as an empty list.
    /// </summary>
    public class PaymentGatewaySettingsLookupsDTO
    {
        public List<NamedValueOption> BookingTypes { get; set; } = new();
        public List<NamedValueOption> SearchTypes { get; set; } = new();
        public List<NamedValueOption> TransactionSubTypes { get; set; } = new();
        public List<CompanyDTO> Companies { get; set; } = new();
        public List<TransactionTypeOption> TransactionTypes { get; set; } = new();
    }

    /// <summary>
    /// Value is what a filter or save sends (text, even for numeric ids); Name is what is shown.
    /// </summary>
    public class NamedValueOption
    {
        public string? Value { get; set; }
        public string? Name { get; set; }
    }
}
