/*
 * Manages configuration types and the key/value sections stored under them. It validates requests
 * and turns repository outcomes into result objects with messages for the screen. Lookups by id
 * reuse the list calls: 0 lists everything, a positive id narrows the list, and the first row is
 * taken. The save methods catch repository exceptions, log them as warnings and report failure.
 * The toggle and delete methods let exceptions propagate.
 */
using Microsoft.Extensions.Logging;
using Admin.Repository.Configuration;
using Admin.DTO;

namespace Admin.Services.Configuration;

public class ConfigurationService : IConfigurationService
{
    private readonly IConfigurationRepository _repository;
    private readonly ILogger<ConfigurationService> _logger;

    public ConfigurationService(IConfigurationRepository repository, ILogger<ConfigurationService> logger)
    {
        _repository = repository;
        _logger = logger;
    }

    // Types

    public async Task<List<ConfigurationTypeDTO>> GetTypes(bool onlyActive)
        => await _repository.GetTypes(0, onlyActive);

    public async Task<ConfigurationTypeDTO?> GetTypeById(int idType)
        => (await _repository.GetTypes(idType, false)).FirstOrDefault();

    public async Task<ConfigurationTypeSaveResult> SaveType(ConfigurationTypeSaveRequest req, long currentUserId)
    {
        if (req == null)
            return new ConfigurationTypeSaveResult { Success = false, Message = "Request is required." };
        // Checks run in order, and the first failure's message is returned.
        if (string.IsNullOrWhiteSpace(req.ConfigurationType))
            return new ConfigurationTypeSaveResult { Success = false, Message = "Configuration Type is required." };
        if (string.IsNullOrWhiteSpace(req.ConfigurationDesc))
            return new ConfigurationTypeSaveResult { Success = false, Message = "Description is required." };

        try
        {
            // Any id above zero counts as success. The result carries the request's IDType rather
            // than the returned id, and the message is "Created" when that IDType was 0 or less.
            int id = await _repository.SaveType(req, currentUserId);
            return id <= 0
                ? new ConfigurationTypeSaveResult { Success = false, Message = "Save failed." }
                : new ConfigurationTypeSaveResult { Success = true, IDType = req.IDType, Message = req.IDType > 0 ? "Updated." : "Created." };
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SaveType failed");
            return new ConfigurationTypeSaveResult { Success = false, Message = "Save failed." };
        }
    }

    public async Task<ConfigurationTypeSaveResult> ToggleType(int idType, long currentUserId)
    {
        if (idType <= 0) return new ConfigurationTypeSaveResult { Success = false, Message = "Invalid id." };
        // Reads the type, including inactive ones, so the new flag can be the opposite of the
        // stored one.
        var current = (await _repository.GetTypes(idType, false)).FirstOrDefault();
        if (current == null) return new ConfigurationTypeSaveResult { Success = false, Message = "Row not found." };

        // Sends the negated flag, so an active type is written as inactive and an inactive one as
        // active.
        bool ok = await _repository.ToggleType(idType, !current.IsActive, currentUserId);
        return ok
            ? new ConfigurationTypeSaveResult { Success = true, IDType = idType, Message = "Status toggled." }
            : new ConfigurationTypeSaveResult { Success = false, Message = "Toggle failed." };
    }

    // Settings

    public async Task<List<ConfigurationSettingsDTO>> GetSettings(string? search)
    {
        // 0 selects all sections, narrowed by the optional search text.
        return await _repository.GetSettings(0, search);
    }

    public async Task<ConfigurationSettingsDTO?> GetSettingById(int idConfiguration)
        => (await _repository.GetSettings(idConfiguration, null)).FirstOrDefault();

    public async Task<ConfigurationSettingsSaveResult> SaveSettings(ConfigurationSettingsSaveRequest req, long currentUserId)
    {
        if (req == null)
            return new ConfigurationSettingsSaveResult { Success = false, Message = "Request is required." };
        if (string.IsNullOrWhiteSpace(req.SectionName))
            return new ConfigurationSettingsSaveResult { Success = false, Message = "Section Name is required." };
        if (req.IDType <= 0)
            return new ConfigurationSettingsSaveResult { Success = false, Message = "Configuration Type is required." };
        // A section with no key/value rows is rejected.
        if (req.Configuration == null || req.Configuration.Count == 0)
            return new ConfigurationSettingsSaveResult { Success = false, Message = "At least one Key/Value row is required." };

        // Any row with a blank key or value fails the whole request before anything is written.
        foreach (var kv in req.Configuration)
        {
            if (string.IsNullOrWhiteSpace(kv.CKey) || string.IsNullOrWhiteSpace(kv.CValue))
                return new ConfigurationSettingsSaveResult { Success = false, Message = "Each row needs both a Key and a Value." };
        }

        try
        {
            // The id returned by the repository goes back to the caller, so a newly created
            // section reports its new id.
            int id = await _repository.SaveSettings(req, currentUserId);
            return id <= 0
                ? new ConfigurationSettingsSaveResult { Success = false, Message = "Save failed." }
                : new ConfigurationSettingsSaveResult { Success = true, IDConfiguration = id, Message = req.IDConfiguration > 0 ? "Updated." : "Created." };
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SaveSettings failed");
            return new ConfigurationSettingsSaveResult { Success = false, Message = "Save failed." };
        }
    }

    public async Task<ConfigurationSettingsSaveResult> DeleteSettings(int idConfiguration, int idKey, long currentUserId)
    {
        // idKey goes to the repository unchecked. The message says one key was deleted when idKey
        // is positive, and the whole section otherwise.
        if (idConfiguration <= 0) return new ConfigurationSettingsSaveResult { Success = false, Message = "Invalid id." };
        bool ok = await _repository.DeleteSettings(idConfiguration, idKey, currentUserId);
        return ok
            ? new ConfigurationSettingsSaveResult { Success = true, IDConfiguration = idConfiguration, Message = idKey > 0 ? "Key deleted." : "Section deleted." }
            : new ConfigurationSettingsSaveResult { Success = false, Message = "Delete failed." };
    }
}
