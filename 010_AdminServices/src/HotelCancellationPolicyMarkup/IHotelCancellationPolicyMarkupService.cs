/*
 * Contract for hotel cancellation policy markups with an unfiltered list; Save returns the same
 * MarkupSaveResult as general markups and is given user name, branch and super-admin flag.
 */
using Admin.DTO;

namespace Admin.Services.HotelCancellationPolicyMarkup;

public interface IHotelCancellationPolicyMarkupService
{
    Task<List<HotelCancellationPolicyMarkupListRow>> GetList();
    Task<HotelCancellationPolicyMarkupDetail?> GetById(long markupId);
    Task<MarkupSaveResult> Save(SaveHotelCancellationPolicyMarkupRequest req, string userName, int? userIataBranchId, bool isSuperAdmin);
    Task<bool> ToggleActive(long markupId);
    Task<bool> Delete(long markupId);
}
