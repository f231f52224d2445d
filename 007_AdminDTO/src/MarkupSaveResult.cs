/*
 * Outcome of a save: a success flag, the affected DiscountId and an optional message.
 */
namespace Admin.DTO;

public class MarkupSaveResult
{
    public bool Success { get; set; }
    public int DiscountId { get; set; }
    public string? Message { get; set; }
}
