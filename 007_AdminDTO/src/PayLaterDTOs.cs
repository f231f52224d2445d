/*
 * Holds the pay-later shapes: the settings/credential row read back from the pay-later
 * procedures, the settings save request (airline, route, charge and down payment), the smaller
 * credential save request, and the additional settings record (availability hours, validity and
 * notification days).
 */
namespace Admin.DTO
{
    /// <summary>
    /// Settings and credentials share this row shape.
    /// </summary>
    public class PayLaterItemDTO
    {
        public int PayLaterID { get; set; }
        public int TransactionTypeId { get; set; }
        public int ApiId { get; set; }
        public string? AirlineCode { get; set; }
        public string? ExcludeAirlineCode { get; set; }
        public string? Source { get; set; }
        public string? Destination { get; set; }
        public bool IsAllCountrySource { get; set; }
        public bool IsAllCountryDestination { get; set; }
        public double PayLaterCharge { get; set; }
        public bool PayLaterChargeIsPercentage { get; set; }
        public double DownPayment { get; set; }
        public bool DownPaymentIsPercentage { get; set; }
        public string? JourneyType { get; set; }
        public bool IsActive { get; set; }
        public string? SourceCountry { get; set; }
        public string? DestCountry { get; set; }
        public bool IsSourceExcluded { get; set; }
        public bool IsDestExcluded { get; set; }
        public bool IsSourceAllAirport { get; set; }
        public bool IsDestAllAirport { get; set; }
    }

    /// <summary>
    /// PayLaterID 0 inserts a new row; a positive id updates it.
    /// </summary>
    public class PayLaterSettingsSaveRequest
    {
        public int PayLaterID { get; set; }
        public int TransactionTypeId { get; set; }
        public int ApiId { get; set; }
        public string? AirlineCode { get; set; }
        public string? ExcludeAirlineCode { get; set; }
        public string? Source { get; set; }
        public string? Destination { get; set; }
        public double PayLaterCharge { get; set; }
        public bool PayLaterChargeIsPercentage { get; set; }
        public double DownPayment { get; set; }
        public bool DownPaymentIsPercentage { get; set; }
        public string? JourneyType { get; set; }
        public bool IsActive { get; set; }
        public bool IsAllCountrySource { get; set; }
        public bool IsAllCountryDestination { get; set; }
        public string? SourceCountry { get; set; }
        public string? DestCountry { get; set; }
        public bool IsSourceExcluded { get; set; }
        public bool IsDestExcluded { get; set; }
        public bool IsSourceAllAirport { get; set; }
        public bool IsDestAllAirport { get; set; }
    }

    /// <summary>
    /// IsPercentage 1 marks Amount as a percentage charge; any other value is a flat amount.
    /// </summary>
    public class PayLaterCredentialSaveRequest
    {
        public int PayLaterID { get; set; }
        public string? AirlineCode { get; set; }
        public string? ExcludeAirlineCode { get; set; }
        public double Amount { get; set; }
        public int IsPercentage { get; set; }
        public bool IsActive { get; set; }
    }

    public class PayLaterAdditionalSettingsDTO
    {
        public int PayLaterAdditionalSettingsId { get; set; }
        public float PayLaterAvilable { get; set; }
        public int PayLaterValidity { get; set; }
        public int PayLaterNotificationMail { get; set; }
    }
}
