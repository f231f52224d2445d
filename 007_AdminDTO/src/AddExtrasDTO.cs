/*
 * Carries the optional paid extras: a listed item with its scope flags, prices and texts as the
 * extras procedures return them, and the save request whose fields go out as SaveAddExtras
 * parameters. Saves and deletes report through SupplementServiceSaveResult.
 */
namespace Admin.DTO;

/// <summary>
/// Airline, airport, hotel city and hotel name each come as a text value plus an Is…Included flag
/// and an All… flag; the class enforces no combination of the three, so that is left to whoever
/// reads them.
/// </summary>
public class AddExtrasDTO
{
    public long ExtrasId { get; set; }
    public string ExtrasName { get; set; }
    public string EnExtrasName { get; set; }
    public string ArExtrasName { get; set; }
    public int PropertyType { get; set; }
    /// <summary>
    /// PropertyTypeText is the display text for PropertyType and has no counterpart in the save
    /// request, so only the number is sent back.
    /// </summary>
    public string PropertyTypeText { get; set; }
    public string Airline { get; set; }
    public string Airport { get; set; }
    public string HotelCity { get; set; }
    public string HotelName { get; set; }
    public bool IsAirlineIncluded { get; set; }
    public bool IsAirportIncluded { get; set; }
    public bool IsHotelcityIncluded { get; set; }
    public bool IsHotelnameIncluded { get; set; }
    public bool AllAirline { get; set; }
    public bool AllAirport { get; set; }
    public bool AllHotelCity { get; set; }
    public bool AllHotelName { get; set; }
    public string TravelDirection { get; set; }
    public decimal ServiceCharge { get; set; }
    public decimal PricePerAdult { get; set; }
    public decimal PricePerChild { get; set; }
    public string Description { get; set; }
    public string DescriptionAr { get; set; }
    public bool IsPerPerson { get; set; }
    public bool IsActive { get; set; }
}

/// <summary>
/// The request lacks IsActive and PropertyTypeText, so a save through it does not carry the active
/// flag; its strings are nullable, whereas the listed item declares them non-nullable.
/// </summary>
public class AddExtrasSaveRequest
{
    public long ExtrasId { get; set; }
    public string? ExtrasName { get; set; }
    public string? EnExtrasName { get; set; }
    public string? ArExtrasName { get; set; }
    public int PropertyType { get; set; }
    public string? Airline { get; set; }
    public string? Airport { get; set; }
    public string? HotelCity { get; set; }
    public string? HotelName { get; set; }
    public bool IsAirlineIncluded { get; set; }
    public bool IsAirportIncluded { get; set; }
    public bool IsHotelcityIncluded { get; set; }
    public bool IsHotelnameIncluded { get; set; }
    public bool AllAirline { get; set; }
    public bool AllAirport { get; set; }
    public bool AllHotelCity { get; set; }
    public bool AllHotelName { get; set; }
    public string? TravelDirection { get; set; }
    public decimal ServiceCharge { get; set; }
    public decimal PricePerAdult { get; set; }
    public decimal PricePerChild { get; set; }
    public string? Description { get; set; }
    public string? DescriptionAr { get; set; }
    /// <summary>
    /// IsPerPerson sits beside the adult and child prices; this class does not work out how they
    /// combine into a charge.
    /// </summary>
    public bool IsPerPerson { get; set; }
}
