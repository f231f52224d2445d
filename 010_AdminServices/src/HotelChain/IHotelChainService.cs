/*
 * Contract for hotel chains: active-only listing, get by id, save returning a result, and toggle
 * and delete returning a bool.
 */
using Admin.DTO;

namespace Admin.Services.HotelChain;

public interface IHotelChainService
{
    Task<List<HotelChainDTO>> GetList(bool onlyActive);
    Task<HotelChainDTO?> GetById(long id);
    Task<HotelChainSaveResult> Save(SaveHotelChainRequest req);
    Task<bool> Toggle(long id);
    Task<bool> Delete(long id);
}
