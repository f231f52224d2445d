/*
 * Maintains home page videos through IHomePageVideoRepository: listing, adding and deleting.
 * Adding runs three steps in order. It validates the name, asks the repository whether that name
 * is already stored, and only then saves, so a known name is rejected rather than added twice.
 */
using Admin.DTO;
using Admin.Repository.HomePageVideo;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.HomePageVideo
{
    public class HomePageVideoService : IHomePageVideoService
    {
        private readonly IHomePageVideoRepository _repository;

        public HomePageVideoService(IHomePageVideoRepository repository)
        {
            _repository = repository;
        }

        public async Task<List<HomePageVideoDTO>> GetAll()
        {
            return await _repository.GetAll();
        }

        public async Task<HomePageVideoSaveResult> Save(HomePageVideoSaveRequest req)
        {
            if (req == null)
                return new HomePageVideoSaveResult { Success = false, Message = "Request is required." };

            // Whitespace-only names fail here, before the duplicate check runs.
            if (string.IsNullOrWhiteSpace(req.VideoName))
                return new HomePageVideoSaveResult { Success = false, Message = "Video filename / URL is required." };

            // The check uses VideoName exactly as given, untrimmed. A match returns "This video is
            // already saved." and nothing is written.
            if (await _repository.Exists(req.VideoName))
                return new HomePageVideoSaveResult { Success = false, Message = "This video is already saved." };

            bool ok = await _repository.Save(req);
            return ok
                ? new HomePageVideoSaveResult { Success = true, Message = "Video added." }
                : new HomePageVideoSaveResult { Success = false, Message = "Save failed." };
        }

        public async Task<HomePageVideoSaveResult> Delete(long id)
        {
            if (id <= 0)
                return new HomePageVideoSaveResult { Success = false, Message = "Invalid id." };

            // Success echoes the id in the ID property, and 0 affected rows is a failure. Ids of 0
            // or less never reach the repository.
            int affected = await _repository.Delete(id);
            return affected > 0
                ? new HomePageVideoSaveResult { Success = true, ID = id, Message = "Deleted." }
                : new HomePageVideoSaveResult { Success = false, Message = "Nothing deleted." };
        }
    }
}
