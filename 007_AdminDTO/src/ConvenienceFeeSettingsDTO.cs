/*
 * Convenience fee settings: the item read from the list and by-id procedures (the list adds the
 * display names, user and date; the by-id read adds the route, airline and hotel scope), and the
 * save request sent to SaveConvenienceSettings.
 */
namespace Admin.DTO;

/// <summary>
/// Each read fills only its own subset of these fields. On a by-id item the display names, UserName
/// and CreatedDate keep their defaults (null). On a list item the route, airline and hotel fields
/// keep theirs, so a false IsSourceAllAirport or IsAllHotelName there says nothing about the saved
/// setting.
/// </summary>
public class ConvenienceFeeSettingsItemDTO
{
    public int Id { get; set; }
    public int IATABranchId { get; set; }
    public int AgencyId { get; set; }
    public string? AgencyName { get; set; }
    public int TransactionTypeId { get; set; }
    public string? TransactionType { get; set; }
    public int TransactionSubTypeId { get; set; }
    public string? TransactionSubType { get; set; }
    public int ApiId { get; set; }
    public string? ApiName { get; set; }
    /// <summary>
    /// The id is spelled PaymentGetewayId here and in the save request, while the name is
    /// PaymentGatewayName; any mapping matched by property name must use these spellings as they
    /// stand.
    /// </summary>
    public int PaymentGetewayId { get; set; }
    public string? PaymentGatewayName { get; set; }
    public decimal ServiceCharge { get; set; }
    public bool IsPercentage { get; set; }
    public bool IsActive { get; set; }
    public string? BookingType { get; set; }
    public string? SearchType { get; set; }
    public string? UserName { get; set; }
    public string? HotelDestination { get; set; }
    public string? HotelName { get; set; }
    /// <summary>
    /// Nullable, so an item from the by-id read carries null here rather than DateTime.MinValue.
    /// </summary>
    public DateTime? CreatedDate { get; set; }
    public string? AirlineCode { get; set; }
    public bool IsSourceAllAirport { get; set; }
    public bool IsDestAllAirport { get; set; }
    public string? DestinationCode { get; set; }
    public string? Origin { get; set; }
    public bool IsTotal { get; set; }
    public bool IsAllHotelName { get; set; }
    public bool IsAllDestination { get; set; }
}

/// <summary>
/// Carries only ids, the charge, the flags and the scope texts, with no display names, UserName or
/// CreatedDate. A list item is a different type, so it must be copied into this request field by
/// field.
/// </summary>
public class ConvenienceFeeSettingsSaveRequest
{
    public int Id { get; set; }
    public int IATABranchId { get; set; }
    public int AgencyId { get; set; }
    public int TransactionTypeId { get; set; }
    public int TransactionSubTypeId { get; set; }
    public int PaymentGetewayId { get; set; }
    public int ApiId { get; set; }
    public decimal ServiceCharge { get; set; }
    public bool IsPercentage { get; set; }
    public bool IsActive { get; set; }
    public string? BookingType { get; set; }
    public string? SearchType { get; set; }
    public string? Origin { get; set; }
    public string? DestinationCode { get; set; }
    public string? AirlineCode { get; set; }
    public bool IsSourceAllAirport { get; set; }
    public bool IsDestAllAirport { get; set; }
    public bool IsTotal { get; set; }
    public string? HotelDestination { get; set; }
    public string? HotelName { get; set; }
    public bool IsAllDestination { get; set; }
    public bool IsAllHotelName { get; set; }
}
