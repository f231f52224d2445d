/*
 * Contract for hand to hand fee items keyed by int charge id; saving sets a double charge, and
 * save and toggle take the current user id.
 */
using Admin.DTO;

namespace Admin.Services.HandToHandFees;

public interface IHandToHandFeesService
{
    Task<List<HandToHandFeeItemDTO>> List();
    Task<HandToHandFeeItemDTO?> GetById(int chargeId);
    Task<bool> Save(int chargeId, double charge, long currentUserId);
    Task<bool> Toggle(int chargeId, long currentUserId);
}
