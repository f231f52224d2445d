/*
 * Represents a visa offer for one country, with flags for the ways the visa can be obtained, an
 * amount with its currency, and an active flag that starts true. The save request inherits the
 * offer unchanged, and the save result returns IVisaMasterId beside a success flag and message.
 */
namespace Admin.DTO
{
    public class VisaManagementDTO
    {
        public long IVisaMasterId { get; set; }
        public string? VisaCountryName { get; set; }
        public string? VisaCountryCode { get; set; }
        public string? VisaCountryType { get; set; }
        public bool EVisa { get; set; }
        public bool OnArrival { get; set; }
        public bool TransitStopover { get; set; }
        public bool ThroughPackage { get; set; }
        public bool AuthorizedOffices { get; set; }
        public bool EmbassyConsulate { get; set; }
        public string? VisaRemark { get; set; }
        public decimal VisaAmount { get; set; }
        public string? VisaCurrency { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class SaveVisaManagementRequest : VisaManagementDTO { }

    public class VisaManagementSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public long IVisaMasterId { get; set; }
    }
}
