/*
 * Holds one booking row of the dashboard's booking search and by-status grids: the transaction
 * ids, product type and status with their display names, references (booking number, PNRs),
 * supplier API, passenger and route, dates, agency and branch, the staff who booked and ticketed,
 * the amount and the release date already formatted for display.
 */
namespace Admin.DTO
{
    /// <summary>
    /// ApiName is not a column of the booking procedures; the repository fills it afterwards from
    /// ApiId. ReleaseDate is text, already formatted day-month-year.
    /// </summary>
    public class BookingRetrieveDTO
    {
        public long TransactionId { get; set; }
        public long TransactionTypeDetailId { get; set; }
        public string? UserTransactionId { get; set; }
        public int TransactionTypeId { get; set; }
        public string? Transaction { get; set; }
        public int TransactionStatus { get; set; }
        public string? TransactionStatusName { get; set; }
        public string? BookingNo { get; set; }
        public string? AirlinePNR { get; set; }
        public string? SupplierPNR { get; set; }
        public string? AirlineCode { get; set; }
        public int ApiId { get; set; }
        public string? ApiName { get; set; }
        public string? PassengerName { get; set; }
        public string? FirstName { get; set; }
        public string? LastName { get; set; }
        public string? Sector { get; set; }
        public string? StartPoint { get; set; }
        public string? EndPoint { get; set; }
        public DateTime? DateOfBooking { get; set; }
        public DateTime? TripDate { get; set; }
        public string? AgencyName { get; set; }
        public int AgencyId { get; set; }
        public int IatabranchId { get; set; }
        public string? BookedBy { get; set; }
        public string? TicketedBy { get; set; }
        public decimal TotalAmount { get; set; }
        public string? ReleaseDate { get; set; }
    }
}
