/*
 * Manages convenience fee rows, listed by booking type, transaction type and payment gateway, and
 * fetched by an int id. Rows are saved, and can be retired in two separate ways: delete or
 * disable. Save also takes the user name, unlike Delete and Disable.
 */
using Admin.DTO;

namespace Admin.Services.ConvenienceFeeSettings;

/// <summary>
/// B2C Convenience Fee Settings — applies a customer-paid fee for each line
/// item selected on the B2C booking page. The fee VALUE brought to Admin is
/// the calculated amount (percent → ticketFare × %, fixed → same amount
/// verbatim); UI displays the value rounded to ceiling integer BHD.
/// </summary>
public interface IConvenienceFeeSettingsService
{
    /// <summary>
    /// bookingType is nullable, while the transaction type and payment gateway filters are required
    /// ints.
    /// </summary>
    Task<List<ConvenienceFeeSettingsItemDTO>> List(string? bookingType, int transactionTypeId, int paymentGatewayId);
    Task<ConvenienceFeeSettingsItemDTO?> GetById(int id);
    /// <summary>
    /// Create (Id=0) or update (Id&gt;0). Calls the existing checkConfig SP
    /// to short-flight the SP save when the payment gateway is disabled at
    /// the airline level.
    /// </summary>
    Task<bool> Save(ConvenienceFeeSettingsSaveRequest req, long currentUserId, string userName);
    /// <summary>Soft delete (WasDeleted = 1).</summary>
    Task<bool> Delete(int id, long currentUserId);
    /// <summary>Soft disable (Status = 0) — admins can toggle back via Save.</summary>
    Task<bool> Disable(int id, long currentUserId);
}
