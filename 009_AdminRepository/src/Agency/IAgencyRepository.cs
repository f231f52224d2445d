/*
 * Reads and maintains agency records: a filtered list, one agency by id, an active toggle,
 * inserts, and a basic update. It also sets the agency and invoice logos by public URL. It
 * supplies dropdown data as well: company branches, HAP options and active payment gateways.
 */
using Admin.DTO;

namespace Admin.Repository.Agency;

public interface IAgencyRepository
{
    /// <summary>
    /// When the caller omits maxRows, it defaults to 100.
    /// </summary>
    Task<List<AgencyListItemDTO>> List(int iataBranchId, int agencyId, string? agencyNameLike, int maxRows = 100);

    Task<AgencyDTO?> GetById(int agencyId);

    /// <summary>
    /// Returns bool, unlike the int-returning toggles elsewhere.
    /// </summary>
    Task<bool> ToggleActive(int agencyId);

    /// <summary>Update across Tbl_Agency + Agency_Address + AgencyServices.</summary>
    Task<int> UpdateBasic(AgencyDTO dto);

    Task<int> Insert(AgencyDTO dto);

    Task<List<BranchDTO>> BranchesForCompany(int companyId);

    Task<int> UpdateAgencyLogo(int agencyId, string publicUrl);

    Task<int> UpdateInvoiceLogo(int agencyId, string publicUrl);

    Task<List<HapOptionDTO>> GetAllHaps();

    Task<List<PaymentGatewayOptionDTO>> GetActivePaymentGateways();
}
