/*
 * Holds the direct-payment shapes: the request that records a customer payment link, the outcome
 * carrying the new payment id and link, and the row of the unpaid direct-payments list.
 */
namespace Admin.DTO
{
    /// <summary>
    /// A blank Currency falls back to the base currency. TransactionId is text; the record counts
    /// as filled only when it parses as a positive number.
    /// </summary>
    public class GenerateDirectPaymentRequest
    {
        public int PaymentId { get; set; }
        public string? CustomerName { get; set; }
        public string? Email { get; set; }
        public string? Phone { get; set; }
        public double Amount { get; set; }
        public string? Currency { get; set; }
        public string? ServiceType { get; set; }
        public string? TransactionId { get; set; }
        public string? Details { get; set; }
        public bool IsArabic { get; set; }
        public double PurchasePrice { get; set; }
        public string? VenderName { get; set; }
        public string? TicketNo { get; set; }
        public int ExpiryTime { get; set; }
    }

    public class GenerateDirectPaymentResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public int PaymentId { get; set; }
        public string? PaymentUrl { get; set; }
    }

    public class DirectPaymentListItem
    {
        public int PaymentId { get; set; }
        public string? CustomerName { get; set; }
        public string? Email { get; set; }
        public string? PhoneNumber { get; set; }
        public double Amount { get; set; }
        public string? Currency { get; set; }
        public string? ServiceType { get; set; }
        public string? TransactionID { get; set; }
        public string? PaymentUrl { get; set; }
        public string? EmployeeName { get; set; }
        public DateTime? CreatedDate { get; set; }
        public bool IsFilled { get; set; }
    }
}
