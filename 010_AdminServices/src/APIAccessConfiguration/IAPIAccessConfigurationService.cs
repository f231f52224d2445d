/*
 * Declares list, lookup, save and active-toggle operations for API access grants; Save and
 * ToggleActive take the acting user's id and report only success or failure.
 */
using Admin.DTO;

namespace Admin.Services.APIAccessConfiguration
{
    /// <summary>
    /// Orchestrates API-access grants.
    /// </summary>
    public interface IAPIAccessConfigurationService
    {
        Task<List<APIAccessConfigurationDTO>> List();

        Task<APIAccessConfigurationDTO> GetById(long apiAccessId);

        Task<bool> Save(APIAccessConfigurationDTO dto, long currentUserId);

        Task<bool> ToggleActive(long apiAccessId, long currentUserId);
    }
}
