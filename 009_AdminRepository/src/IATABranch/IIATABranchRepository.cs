/*
 * IATA branch contract: load one branch or all branches for a company, save with an int flag,
 * toggle active, and upsert or list a branch's contacts, bank details and certificates.
 */
using Admin.DTO;
namespace Admin.Repository.IATABranch;
public interface IIATABranchRepository
{
    Task<IATABranchDTO?> GetIATAbranchesWithID(int iataBranchId);
    Task<List<IATABranchDTO>> GetByCompanyId(int companyId);
    Task<int> Save(IATABranchDTO dto, int flag);
    Task<int> ToggleActive(int iataBranchId);
    Task<int> UpsertContact(int branchId, BranchContactDTO contact);
    Task<int> UpsertBank(int branchId, BranchBankInfoDTO bank);
    Task<int> UpsertCertificate(int branchId, BranchCertificateDTO certificate);
    /// <summary>
    /// Also takes the branch DTO, user name and IP address, and returns a long, unlike the other
    /// upserts.
    /// </summary>
    Task<long> UpsertAgencyAccounts(int branchId, IATABranchDTO branch, string userName, string ipAddress);
    Task<List<BranchContactDTO>> GetContacts(int branchId);
    Task<List<BranchBankInfoDTO>> GetBankInformations(int branchId);
    Task<List<BranchCertificateDTO>> GetCertificates(int branchId);
}
