/*
 * Describes a manual ticketing rule keyed by airline, source, destination, cabin, class and API:
 * the rule as the list returns it, the save request and the save result. The include flags are
 * stored in the IsActiveSource and IsActiveDestination columns, and ConfigurationDate is the
 * TodayDate column stamped at save time.
 */
namespace Admin.DTO;

public class ManualTicketConfigurationDTO
{
    public long ManualTicketId { get; set; }
    public string? AirlineCode { get; set; }
    public string? SourceCode { get; set; }
    public string? DestinationCode { get; set; }
    public string? CabinCode { get; set; }
    public string? ClassCode { get; set; }
    public int ApiId { get; set; }
    public DateTime? ConfigurationDate { get; set; }
    public bool IsActive { get; set; }
    public bool IsIncludeSource { get; set; }
    public bool IsIncludeDestination { get; set; }
}

/// <summary>
/// A ManualTicketId of zero or less creates a rule. Blank cabin and class codes are stored as "-1".
/// </summary>
public class ManualTicketConfigurationSaveRequest
{
    public long ManualTicketId { get; set; }
    public string? AirlineCode { get; set; }
    public string? SourceCode { get; set; }
    public string? DestinationCode { get; set; }
    public string? CabinCode { get; set; }
    public string? ClassCode { get; set; }
    public int ApiId { get; set; }
    public bool IsActive { get; set; }
    public bool IsIncludeSource { get; set; }
    public bool IsIncludeDestination { get; set; }
}

public class ManualTicketConfigurationSaveResult
{
    public bool Success { get; set; }
    public string? Message { get; set; }
    public long ManualTicketId { get; set; }
}
