/*
 * Defines the result a loyalty-points save returns: a success flag, a long id and a message.
 */
using Admin.DTO;

namespace Admin.Services.LoyaltyPoints;

/// <summary>Result envelope returned by Save for loyalty-points insert/update flows.</summary>
public class LoyaltySaveResult
{
    public bool Success { get; set; }
    public long Id { get; set; }
    public string Message { get; set; }
}
