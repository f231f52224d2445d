/*
 * Tordarex virtual card contract: a list by id and active flag, save, and a delete that takes an
 * isOnlyDisable flag.
 */
namespace Admin.Repository.TordarexVirtualCard;
public interface ITordarexVirtualCardRepository
{
    Task<List<Admin.DTO.TordarexVirtualCardItemDTO>> List(long id, bool isOnlyActive);
    Task<int> Save(Admin.DTO.TordarexVirtualCardSaveRequest req);
    Task<bool> Delete(long id, bool isOnlyDisable);
}
