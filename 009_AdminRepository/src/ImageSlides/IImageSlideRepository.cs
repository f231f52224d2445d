/*
 * Image slide contract: list, insert by image name, and delete by long id.
 */
using Admin.DTO;

namespace Admin.Repository.ImageSlides;

public interface IImageSlideRepository
{
    Task<List<ImageSlideDTO>> GetAll();
    Task<bool> Insert(string imageName);
    Task<int> Delete(long id);
}
