/*
 * Hand-to-hand fee contract: list, load by charge id, insert or update a charge amount, and set
 * active state to an explicit value.
 */
using Admin.DTO;

namespace Admin.Repository.HandToHandFees;

public interface IHandToHandFeesRepository
{
    Task<List<HandToHandFeeItemDTO>> List();
    Task<HandToHandFeeItemDTO?> GetById(int chargeId);
    Task<int> Insert(double charge);
    Task<int> Update(int chargeId, double charge);
    Task<int> ToggleActive(int chargeId, bool isActive);
}
