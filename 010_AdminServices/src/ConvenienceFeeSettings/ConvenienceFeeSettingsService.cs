/*
 * Validates convenience-fee settings and saves, deletes or disables them through the repository.
 * Every write returns true only when at least one row is affected. Invalid ids or requests return
 * false without calling the repository.
 */
using Admin.DTO;
using Admin.Repository.ConvenienceFeeSettings;
using Microsoft.Extensions.Logging;

namespace Admin.Services.ConvenienceFeeSettings;

public class ConvenienceFeeSettingsService : IConvenienceFeeSettingsService
{
    private readonly IConvenienceFeeSettingsRepository _repo;

    public ConvenienceFeeSettingsService(
        IConvenienceFeeSettingsRepository repository,
        ILogger<ConvenienceFeeSettingsService> logger)
    {
        _repo = repository;
    }

    /// <summary>
    /// A null booking type is sent as "All". An empty string is passed as it is.
    /// </summary>
    public async Task<List<ConvenienceFeeSettingsItemDTO>> List(string? bookingType, int transactionTypeId, int paymentGatewayId)
        => await _repo.List(bookingType ?? "All", transactionTypeId, paymentGatewayId);

    public async Task<ConvenienceFeeSettingsItemDTO?> GetById(int id)
        => id > 0 ? await _repo.GetById(id) : null;

    public async Task<bool> Save(ConvenienceFeeSettingsSaveRequest req, long currentUserId, string userName)
    {
        if (req == null)
            return false;
        if (req.IATABranchId <= 0)
            return false;
        // A service charge of zero is allowed; only negative charges are rejected.
        if (req.ServiceCharge < 0)
            return false;

        // Any non-zero Id sends mode 1, and 0 sends mode 0. For example, Id 12 gives mode 1.
        var modeId = req.Id != 0 ? 1 : 0;
        var affected = await _repo.Save(req, userName, modeId);
        return affected > 0;
    }

    public async Task<bool> Delete(int id, long currentUserId)
    {
        if (id <= 0)
            return false;
        var affected = await _repo.Delete(id);
        return affected > 0;
    }

    public async Task<bool> Disable(int id, long currentUserId)
    {
        if (id <= 0)
            return false;
        var affected = await _repo.Disable(id);
        return affected > 0;
    }
}
