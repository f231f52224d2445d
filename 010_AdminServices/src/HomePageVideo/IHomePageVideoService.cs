/*
 * Contract for home page videos: list all, save from a request, delete by id.
 */
using Admin.DTO;

namespace Admin.Services.HomePageVideo;

public interface IHomePageVideoService
{
    Task<List<HomePageVideoDTO>> GetAll();
    Task<HomePageVideoSaveResult> Save(HomePageVideoSaveRequest req);
    Task<HomePageVideoSaveResult> Delete(long id);
}
