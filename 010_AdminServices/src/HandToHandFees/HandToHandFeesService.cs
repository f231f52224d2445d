/*
 * Thin service over the HandToHand fee repository. Listing passes straight through, GetById skips
 * the repository for non-positive ids, Save chooses between insert and update, and Toggle reads
 * the row to flip its flag. Nothing is caught here, so repository exceptions reach the caller.
 */
using Admin.DTO;
using Admin.Repository.HandToHandFees;

namespace Admin.Services.HandToHandFees;

public class HandToHandFeesService(IHandToHandFeesRepository repository) : IHandToHandFeesService
{
    public Task<List<HandToHandFeeItemDTO>> List() => repository.List();

    public Task<HandToHandFeeItemDTO?> GetById(int chargeId) =>
        chargeId > 0
            ? repository.GetById(chargeId)
            : Task.FromResult<HandToHandFeeItemDTO?>(null);

    public async Task<bool> Save(int chargeId, double charge, long currentUserId)
    {
        if (charge <= 0) return false;

        // A chargeId of 0 inserts a new fee. Any other id, including a negative one, goes to
        // Update.
        long result = chargeId == 0
            ? await repository.Insert(charge)
            : await repository.Update(chargeId, charge);

        return result > 0;
    }

    public async Task<bool> Toggle(int chargeId, long currentUserId)
    {
        var row = await repository.GetById(chargeId);
        if (row is null) return false;

        var result = await repository.ToggleActive(chargeId, !row.Active);
        return result > 0;
    }
}
