/*
 * Contract for QCC management rows keyed by an int: list, fetch, and insert or update the same DTO
 * through separate calls. Delete and Toggle return bool results.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.QCCManagement;

public interface IQCCManagementRepository
{
    Task<List<QCCManagementItemDTO>> ListAll();
    Task<QCCManagementItemDTO?> GetById(int qctId);
    Task<int> Insert(QCCManagementItemDTO row);
    Task<int> Update(QCCManagementItemDTO row);
    Task<bool> Delete(int qctId);
    Task<bool> Toggle(int qctId);
}
