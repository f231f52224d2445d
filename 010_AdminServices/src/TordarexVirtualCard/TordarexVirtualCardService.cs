/*
 * Service for virtual card records over one repository. Its List call takes an id where 0 means
 * all rows, and its Delete call takes a flag that chooses between disabling and removing. Save
 * forwards a request only when it has a positive card number, a positive year and a month from 1
 * to 12.
 */
using Admin.DTO;
using Admin.Repository.TordarexVirtualCard;

namespace Admin.Services.TordarexVirtualCard;

public class TordarexVirtualCardService(ITordarexVirtualCardRepository repository) : ITordarexVirtualCardService
{
    public Task<List<TordarexVirtualCardItemDTO>> List(bool onlyActive) => repository.List(0, onlyActive);

    /// <summary>
    /// Fetching one card reuses List with the id and no active filter, then takes the first row. A
    /// non-positive id returns null without a query.
    /// </summary>
    public async Task<TordarexVirtualCardItemDTO?> GetById(long id) =>
        id > 0
            ? (await repository.List(id, false)).FirstOrDefault()
            : null;

    public async Task<bool> Save(TordarexVirtualCardSaveRequest req, long currentUserId)
    {
        if (req is null) return false;
        if (req.TordarexVCNumber <= 0) return false;
        if (req.TordarexVCYear <= 0 || req.TordarexVCMonth is < 1 or > 12) return false;

        var result = await repository.Save(req);
        return result > 0;
    }

    public async Task<bool> Disable(long id, long currentUserId) =>
        id > 0 && await repository.Delete(id, true);

    public async Task<bool> Delete(long id, long currentUserId) =>
        id > 0 && await repository.Delete(id, false);
}
