/*
 * Forwards transit visa configuration reads and writes to the repository with light guards.
 * Non-positive ids yield null or false, and Save returns 0 for a null body or a negative
 * IataBranchId; otherwise it returns the repository's result.
 */
using Admin.DTO;
using Admin.Repository.TransitVisaConfig;
using Microsoft.Extensions.Logging;

namespace Admin.Services.TransitVisaConfig;

/// <summary>
/// Business-logic layer over <see cref="ITransitVisaConfigRepository"/>.
/// </summary>
public class TransitVisaConfigService : ITransitVisaConfigService
{
    private ITransitVisaConfigRepository _repository;

    public TransitVisaConfigService(ITransitVisaConfigRepository repository, ILogger<TransitVisaConfigService> logger)
    {
        _repository = repository;
    }

    public async Task<List<TransitVisaConfigSettingsDTO>> List(bool onlyActive)
        => await _repository.List(0, onlyActive);

    public async Task<TransitVisaConfigSettingsDTO?> GetById(long id)
        => id > 0 ? await _repository.GetById(id) : null;

    public async Task<long> Save(TransitVisaConfigSaveRequest req, long currentUserId, string userName)
    {
        if (req == null) return 0;
        if (req.IataBranchId < 0) return 0;
        return await _repository.Save(req, userName);
    }

    /// <summary>
    /// Delete and Disable call the same repository method and differ only in the boolean flag,
    /// which is false here and true in Disable.
    /// </summary>
    public async Task<bool> Delete(long id, long currentUserId)
        => id > 0 && await _repository.Delete(id, false);

    public async Task<bool> Disable(long id, long currentUserId)
        => id > 0 && await _repository.Delete(id, true);
}
