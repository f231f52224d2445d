/*
 * Contract for QCC entries keyed by int id: list, fetch, save, delete and toggle. Each change
 * takes the current user id.
 */
using Admin.DTO;

namespace Admin.Services.QCCManagement;

public interface IQCCManagementService
{
    Task<List<QCCManagementItemDTO>> List();
    Task<QCCManagementItemDTO?> GetById(int qctId);
    Task<bool> Save(QCCManagementSaveRequest req, long currentUserId);
    Task<bool> Delete(int qctId, long currentUserId);
    Task<bool> Toggle(int qctId, long currentUserId);
}
