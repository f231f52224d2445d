/*
 * Reads and saves the general-settings record, and turns the repository's boolean outcome into a
 * success flag with a message for the screen.
 */
using Admin.DTO;
using Admin.Repository.GeneralSettings;

namespace Admin.Services.GeneralSettings;

public class GeneralSettingsService : IGeneralSettingsService
{
    private readonly IGeneralSettingsRepository _repository;

    public GeneralSettingsService(IGeneralSettingsRepository repository)
    {
        _repository = repository;
    }

    /// <summary>
    /// Callers never get null: a missing record becomes a default-constructed DTO.
    /// </summary>
    public async Task<GeneralSettingsDTO> Get() => await _repository.Get() ?? new GeneralSettingsDTO();

    public async Task<GeneralSettingsSaveResult> Save(GeneralSettingsSaveRequest req)
    {
        // A null request is reported as a failed result instead of throwing.
        if (req == null) return new GeneralSettingsSaveResult { Success = false, Message = "Request is required." };
        bool ok = await _repository.Save(req);
        return ok
            ? new GeneralSettingsSaveResult { Success = true, Message = "Settings saved." }
            : new GeneralSettingsSaveResult { Success = false, Message = "Save failed." };
    }
}
