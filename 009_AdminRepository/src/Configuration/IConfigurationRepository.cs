/*
 * Maintains configuration types and their child settings. Type writes record a long createdBy or
 * modifiedBy user id.
 */
using Admin.DTO;

namespace Admin.Repository.Configuration;

public interface IConfigurationRepository
{
    // Configuration types (e.g. Payment Method, Hide Price)
    Task<List<ConfigurationTypeDTO>> GetTypes(int idType, bool onlyActive);
    Task<int> SaveType(ConfigurationTypeSaveRequest req, long createdBy);

    /// <summary>Flip Active flag on the type and its child settings. Returns true if a target row was updated.</summary>
    Task<bool> ToggleType(int idType, bool nextIsActive, long modifiedBy);

    // Configuration settings (child rows of a type)
    Task<List<ConfigurationSettingsDTO>> GetSettings(int idConfiguration, string description);
    /// <summary>
    /// Settings saves also take the creating user's id, like SaveType.
    /// </summary>
    Task<int> SaveSettings(ConfigurationSettingsSaveRequest req, long createdBy);

    /// <summary>Soft-disable + deactivate the matching root Configuration row.</summary>
    Task<bool> DeleteSettings(int idConfiguration, int idKey, long modifiedBy);
}
