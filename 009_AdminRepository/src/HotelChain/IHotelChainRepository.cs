/*
 * Hotel chain contract: a list with an active filter, load, save returning a long, and delete with
 * an onlyDisable flag.
 */
using Admin.DTO;
namespace Admin.Repository.HotelChain;
public interface IHotelChainRepository
{
    Task<List<HotelChainDTO>> GetList(bool onlyActive);
    Task<HotelChainDTO?> GetById(long id);
    Task<long> Save(HotelChainDTO dto);
    Task<int> Delete(long id, bool onlyDisable);
}
