// CreditCardDurationDTO.cs

namespace Admin.DTO;

/// <summary>
/// Time is a double, so fractional values pass through, and this type fixes no unit for it.
/// </summary>
public class CreditCardDurationItemDTO
{
    public int PaymentGetewayId { get; set; }
    public string? DisplayName { get; set; }
    public double Time { get; set; }
    public string? Note { get; set; }
    public bool Active { get; set; }
    public bool NonRefundableHotel { get; set; }
}

/// <summary>
/// Carries only the id and display name, for dropdown choices.
/// </summary>
public class CreditCardDurationOptionDTO
{
    public int PaymentGetewayId { get; set; }
    public string? DisplayName { get; set; }
}
