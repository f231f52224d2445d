/*
 * Serves two related admin pages: configuration types and configuration settings, each keyed by an
 * int id. Each side has list, fetch and save calls plus one state-changing call. Writes carry the
 * acting user's id and return a page-specific save result.
 */
using Admin.DTO;

namespace Admin.Services.Configuration;

/// <summary>
/// V12 Admin Panel — Configuration Management service.
/// Covers two related feature pages under one interface:
///   - Manage Configuration Type   (spCreateConfigurationTypes, spGetConfigurationTypesAdmin, ...)
///   - Manage Configuration Settings (sspCreateConfigurationSettings, sspGetConfigurationSettings, ...)
///
/// All methods go through DB_A SPs via IConnectionFactory + Dapper.
/// </summary>
public interface IConfigurationService
{
    // ── Manage Configuration Type ────────────────────────────────────────
    Task<List<ConfigurationTypeDTO>> GetTypes(bool onlyActive);
    Task<ConfigurationTypeDTO?> GetTypeById(int idType);
    Task<ConfigurationTypeSaveResult> SaveType(ConfigurationTypeSaveRequest req, long currentUserId);
    Task<ConfigurationTypeSaveResult> ToggleType(int idType, long currentUserId);

    // ── Manage Configuration Settings ────────────────────────────────────
    Task<List<ConfigurationSettingsDTO>> GetSettings(string? search);
    Task<ConfigurationSettingsDTO?> GetSettingById(int idConfiguration);
    Task<ConfigurationSettingsSaveResult> SaveSettings(ConfigurationSettingsSaveRequest req, long currentUserId);
    /// <summary>
    /// Deleting a setting needs both the configuration id and a key id, so the configuration id
    /// alone does not identify the row.
    /// </summary>
    Task<ConfigurationSettingsSaveResult> DeleteSettings(int idConfiguration, int idKey, long currentUserId);
}
