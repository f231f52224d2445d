/*
 * Declares transport-record CRUD plus the lookups its screen needs: a bootstrap set scoped by the
 * caller's branch and super-admin flag, and suppliers for each transport type.
 */
using Admin.DTO;

namespace Admin.Services.TransportManagement;

public interface ITransportManagementService
{
    Task<List<TransportManagementDTO>>      GetList(TransportManagementFilter filter);
    Task<TransportManagementDTO?>           GetById(long id);
    /// <summary>
    /// currentUserId is an int here rather than a long.
    /// </summary>
    Task<TransportManagementSaveResult>     Save(SaveTransportManagementRequest req, int currentUserId);
    Task<bool>                              Toggle(long id);
    Task<bool>                              Delete(long id);

    /// <summary>Pre-loads the filter and modal dropdowns.</summary>
    Task<TransportManagementLookupsDTO>     GetBootstrapLookups(int? userIataBranchId, bool isSuperAdmin);
    /// <summary>
    /// Called for one transport type at a time, separately from the bootstrap lookups.
    /// </summary>
    Task<List<SupplierOptionDTO>>           GetSuppliersForType(int transportTypeId);
}
