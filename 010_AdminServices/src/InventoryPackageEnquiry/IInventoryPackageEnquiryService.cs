/*
 * Contract for package enquiries filtered by contract number, status, priority and email, with
 * history per enquiry; Save takes the enquiring user id and agency id.
 */
using Admin.DTO;

namespace Admin.Services.InventoryPackageEnquiry;

public interface IInventoryPackageEnquiryService
{
    Task<List<InventoryPackageEnquiryDTO>> GetAll(string contractNo, int status, int priority, string email);
    Task<InventoryPackageEnquiryDTO?> GetById(long id);
    Task<List<InventoryPackageEnquiryHistoryDTO>> GetHistory(long id);
    Task<InventoryPackageEnquiryActionResult> Save(InventoryPackageEnquirySaveRequest req, string enqUserId, int enqAgencyId);
}
