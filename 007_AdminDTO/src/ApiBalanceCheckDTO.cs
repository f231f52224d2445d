/*
 * The answer to a supplier API balance check: the API asked about, whether a live check is
 * supported, the balance and its currency, and a message for the screen.
 */
namespace Admin.DTO;

public class ApiBalanceCheckResultDTO
{
    public int ApiId { get; set; }
    public bool Supported { get; set; }
    public decimal Balance { get; set; }
    public string? Currency { get; set; }
    public string? Message { get; set; }
}
