/*
 * Package enquiry contract: a list filtered by id, contract number, status, priority, email and
 * assigned agency and user, plus load, history and save.
 */
using Admin.DTO;

namespace Admin.Repository.InventoryPackageEnquiry;

public interface IInventoryPackageEnquiryRepository
{
    Task<List<InventoryPackageEnquiryDTO>> GetAll(
        long packageEnquiryId, string contractNo,
        int status, int priority, string? email,
        int assignAgencyId, int assignUserId);

    Task<InventoryPackageEnquiryDTO?> GetById(long packageEnquiryId);
    Task<List<InventoryPackageEnquiryHistoryDTO>> GetHistory(long packageEnquiryId);

    /// <summary>
    /// Takes the existing record, which may be null, plus the enquiring user id and agency id.
    /// </summary>
    Task<long> Save(InventoryPackageEnquirySaveRequest req,
        InventoryPackageEnquiryDTO? existing, string enqUserId, int enqAgencyId);
}
