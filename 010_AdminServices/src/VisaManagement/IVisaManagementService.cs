/*
 * Declares visa-management CRUD with a toggle; every call, reads included, takes the current
 * user's id.
 */
using Admin.DTO;

namespace Admin.Services.VisaManagement;

public interface IVisaManagementService
{
    Task<List<VisaManagementDTO>>    GetList(bool onlyActive, long currentUserId);
    /// <summary>
    /// Declared non-nullable, unlike several other GetById methods in this layer.
    /// </summary>
    Task<VisaManagementDTO?>         GetById(long id, long currentUserId);
    Task<VisaManagementSaveResult>   Save(SaveVisaManagementRequest req, long currentUserId);
    Task<bool>                       Toggle(long id, long currentUserId);
    Task<bool>                       Delete(long id, long currentUserId);
}
