/*
 * Holds one active payment gateway row: its id, name and display name, and whether it is active
 * and offered for agency top-ups and for direct payments.
 */
namespace Admin.DTO
{
    public class PaymentGatewayListItemDTO
    {
        public int PaymentGatewayId { get; set; }
        public string? Name { get; set; }
        public string? DisplayName { get; set; }
        public bool IsActive { get; set; }
        public bool IsActiveForAgencyTopUp { get; set; }
        public bool IsActiveForDirectPayment { get; set; }
    }
}
