/*
 * Lists, fetches, saves and toggles API access keys. Every record written, whether through Save or
 * ToggleActive, has its LoginType forced to LoginTypeXmlOut. Save picks insert or update from
 * whether the id is positive.
 */
using Admin.DTO;
using Admin.Repository.APIAccessConfiguration;

namespace Admin.Services.APIAccessConfiguration;

public class APIAccessConfigurationService : IAPIAccessConfigurationService
{
    private readonly IAPIAccessConfigurationRepository _repository;

    /// <summary>
    /// The LoginType value written on every save and toggle.
    /// </summary>
    private const int LoginTypeXmlOut = 2;

    public APIAccessConfigurationService(IAPIAccessConfigurationRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<APIAccessConfigurationDTO>> List()
        => await _repository.List();

    public async Task<APIAccessConfigurationDTO?> GetById(long apiAccessId)
        => await _repository.GetById(apiAccessId);

    public async Task<bool> Save(APIAccessConfigurationDTO dto, long currentUserId)
    {
        if (dto is null) return false;
        // A blank or whitespace APIKey is refused before anything is changed on the object.
        if (string.IsNullOrWhiteSpace(dto.APIKey)) return false;

        // Any LoginType sent by the caller is overwritten.
        dto.LoginType = LoginTypeXmlOut;
        if (dto.APIAccessId == 0)
            dto.IsActive = true;

        // Id 0 means insert, a positive id means update, and a negative id is also sent as an
        // insert.
        var isUpdate = dto.APIAccessId > 0;
        var affected = await _repository.Save(dto, isUpdate);
        return affected > 0;
    }

    public async Task<bool> ToggleActive(long apiAccessId, long currentUserId)
    {
        var existing = await _repository.GetById(apiAccessId);
        if (existing is null) return false;

        existing.IsActive = !existing.IsActive;
        // LoginType is forced again here, so toggling an existing record also resets it.
        existing.LoginType = LoginTypeXmlOut;
        var affected = await _repository.Save(existing, true);
        return affected > 0;
    }
}
