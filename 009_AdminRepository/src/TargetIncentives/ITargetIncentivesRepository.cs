/*
 * Lists target incentives by agency, by user and month, or by key id. Saves one key-value row at a
 * time with its agency, user, key and active flag.
 */
using Admin.DTO;

namespace Admin.Repository.TargetIncentives;

public interface ITargetIncentivesRepository
{
    Task<List<TargetIncentiveDTO>> ListByAgency(int agencyId);

    Task<List<TargetIncentiveDTO>> ListByUser(string userName, string month);

    Task<List<TargetIncentiveDTO>> EditByKeyId(int keyId);

    Task<int> Save(TargetIncentivesKeyValue row, int agencyId, string userId, string userName, int keyId, int active);
}
