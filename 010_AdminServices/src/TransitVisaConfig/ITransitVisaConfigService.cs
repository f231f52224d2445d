/*
 * Declares transit-visa settings list, read, save, delete and disable.
 */
using Admin.DTO;

namespace Admin.Services.TransitVisaConfig;

/// <summary>
/// Service-layer contract for Transit Visa Configuration.
/// </summary>
public interface ITransitVisaConfigService
{
    Task<List<TransitVisaConfigSettingsDTO>> List(bool onlyActive);
    /// <summary>
    /// Nullable result; check before use.
    /// </summary>
    Task<TransitVisaConfigSettingsDTO?>      GetById(long id);
    /// <summary>
    /// Returns a long rather than a result object, and also takes the user name.
    /// </summary>
    Task<long>                               Save(TransitVisaConfigSaveRequest req, long currentUserId, string userName);
    Task<bool>                               Delete(long id, long currentUserId);
    /// <summary>
    /// Disable and Delete are separate calls with the same arguments.
    /// </summary>
    Task<bool>                               Disable(long id, long currentUserId);
}
