/*
 * Declares listing target incentives by agency or by user and month, reading a set for editing by
 * key id, and saving under a user name.
 */
using Admin.DTO;

namespace Admin.Services.TargetIncentives;

public interface ITargetIncentivesService
{
    Task<List<TargetIncentiveDTO>> ListByAgency(int agencyId);
    Task<List<TargetIncentiveDTO>> ListByUser(string userName, string month);
    /// <summary>
    /// Returns a list, not a single row, for one key id.
    /// </summary>
    Task<List<TargetIncentiveDTO>> EditByKeyId(int keyId);
    Task<TargetIncentivesSaveResult> Save(TargetIncentivesSaveRequest req, string userName);
}
