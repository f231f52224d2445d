/*
 * Contract for image slides: list all, save from a request, delete by id.
 */
using Admin.DTO;

namespace Admin.Services.ImageSlides;

public interface IImageSlideService
{
    Task<List<ImageSlideDTO>> GetAll();
    Task<ImageSlideSaveResult> Save(ImageSlideSaveRequest req);
    Task<ImageSlideSaveResult> Delete(long id);
}
