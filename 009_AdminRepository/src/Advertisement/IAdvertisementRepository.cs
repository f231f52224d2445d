/*
 * Lists, fetches, saves and deletes advertisements; ids are int, while Save returns a long.
 */
using Admin.DTO;

namespace Admin.Repository.Advertisement;

public interface IAdvertisementRepository
{
    Task<List<AdvertisementDTO>> GetAll();
    Task<AdvertisementDTO?> GetById(int adId);
    Task<long> Save(AdvertisementSaveRequest req);
    Task<int> Delete(int adId);
}
