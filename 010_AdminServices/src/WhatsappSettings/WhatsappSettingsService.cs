/*
 * Lists, fetches, saves, toggles and deletes messaging charge settings. It checks ids and the
 * charge before calling the repository, and converts counts to true/false.
 */
using Admin.DTO;
using Admin.Repository.WhatsappSettings;

namespace Admin.Services.WhatsappSettings;

public class WhatsappSettingsService : IWhatsappSettingsService
{
    private readonly IWhatsappSettingsRepository _repository;

    public WhatsappSettingsService(IWhatsappSettingsRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<WhatsappSettingsDTO>> List()
        => await _repository.List();

    public async Task<WhatsappSettingsDTO?> GetById(long id)
        => await _repository.GetById(id);

    public async Task<bool> Save(WhatsappSettingsSaveRequest req, long currentUserId)
    {
        if (req is null) return false;
        if (req.IATABranchId <= 0) return false;
        if (req.AgencyId <= 0) return false;
        if (req.TransactionTypeId <= 0) return false;
        // A charge of zero is accepted; only negative values are refused.
        if (req.ServiceCharge < 0) return false;

        var result = await _repository.Save(req);
        return result > 0;
    }

    /// <summary>
    /// Reads the record first and writes the inverse of its IsActive flag. A missing record returns
    /// false, and two toggles running at once can both read the same state.
    /// </summary>
    public async Task<bool> Toggle(long id, long currentUserId)
    {
        if (id <= 0) return false;
        var existing = await _repository.GetById(id);
        if (existing is null) return false;
        var affected = await _repository.Toggle(id, !existing.IsActive);
        return affected > 0;
    }

    public async Task<bool> Delete(long id, long currentUserId)
    {
        if (id <= 0) return false;
        // Reports true only when at least one row was removed.
        var affected = await _repository.Delete(id);
        return affected > 0;
    }
}
