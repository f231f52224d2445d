/*
 * Hotel cancellation policy markup contract: an unfiltered list, load by long id, a save that
 * takes a user name and returns a long, an active toggle, and delete.
 */
namespace Admin.Repository.HotelCancellationPolicyMarkup;
public interface IHotelCancellationPolicyMarkupRepository
{
    Task<List<Admin.DTO.HotelCancellationPolicyMarkupListRow>> GetList();
    Task<Admin.DTO.HotelCancellationPolicyMarkupDetail?> GetById(long markupId);
    Task<long> Save(Admin.DTO.SaveHotelCancellationPolicyMarkupRequest req, string userName);
    Task<int> ToggleActive(long markupId);
    Task<int> Delete(long markupId);
}
