/*
 * Home page video contract: list, check whether a video name exists, save, and delete.
 */
using Admin.DTO;

namespace Admin.Repository.HomePageVideo;

public interface IHomePageVideoRepository
{
    Task<List<HomePageVideoDTO>> GetAll();
    Task<bool> Exists(string videoName);
    Task<bool> Save(HomePageVideoSaveRequest req);
    Task<int> Delete(long id);
}
