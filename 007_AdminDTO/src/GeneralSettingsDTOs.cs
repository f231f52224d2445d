/*
 * The site-wide general settings flags, the request that saves them, and the save result.
 */
namespace Admin.DTO;

/// <summary>
/// Has the same five members as GeneralSettingsSaveRequest, so a new setting has to be added to
/// both types and to whatever copies one into the other.
/// </summary>
public class GeneralSettingsDTO
{
    public bool IsServiceChargeHighlighted { get; set; }
    public bool IsDealFlightsOnly { get; set; }
    public string? AllowedMetaSearch { get; set; }
    public bool ShowTicketTotalAmount { get; set; }
    public bool HideAllDiscounts { get; set; }
}

public class GeneralSettingsSaveRequest
{
    public bool IsServiceChargeHighlighted { get; set; }
    public bool IsDealFlightsOnly { get; set; }
    /// <summary>
    /// The only text setting, and it may be null, unlike the flags, which default to false.
    /// </summary>
    public string? AllowedMetaSearch { get; set; }
    public bool ShowTicketTotalAmount { get; set; }
    public bool HideAllDiscounts { get; set; }
}

public class GeneralSettingsSaveResult
{
    public bool Success { get; set; }
    public string? Message { get; set; }
}
