/*
 * Maintains the home page slide images through IImageSlideRepository: listing them, adding one by
 * image name or URL, and deleting one by id. Adding passes only the trimmed name to the
 * repository, not the whole request.
 */
using Admin.DTO;
using Admin.Repository.ImageSlides;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.ImageSlides
{
    public class ImageSlideService : IImageSlideService
    {
        private readonly IImageSlideRepository _repository;

        public ImageSlideService(IImageSlideRepository repository)
        {
            _repository = repository;
        }

        public async Task<List<ImageSlideDTO>> GetAll()
        {
            return await _repository.GetAll();
        }

        public async Task<ImageSlideSaveResult> Save(ImageSlideSaveRequest req)
        {
            // A null request and a blank name share one message, so the caller cannot tell the two
            // apart.
            if (req == null || string.IsNullOrWhiteSpace(req.ImageName))
                return new ImageSlideSaveResult
                {
                    Success = false,
                    Message = "Image URL/name is required."
                };

            // Trimming means " slide.jpg " is stored as "slide.jpg". The success result carries no
            // id.
            bool ok = await _repository.Insert(req.ImageName.Trim());
            return ok
                ? new ImageSlideSaveResult { Success = true, Message = "Slide added." }
                : new ImageSlideSaveResult { Success = false, Message = "Save failed." };
        }

        public async Task<ImageSlideSaveResult> Delete(long id)
        {
            // Ids below 1 fail without a repository call, and 0 affected rows reports "Nothing
            // deleted.".
            if (id <= 0)
                return new ImageSlideSaveResult { Success = false, Message = "Invalid id." };

            int affected = await _repository.Delete(id);
            return affected > 0
                ? new ImageSlideSaveResult { Success = true, Id = id, Message = "Deleted." }
                : new ImageSlideSaveResult { Success = false, Message = "Nothing deleted." };
        }
    }
}
