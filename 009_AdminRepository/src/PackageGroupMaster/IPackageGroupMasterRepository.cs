/*
 * Contract for package group masters keyed by a long id: list (optionally only active entries),
 * fetch one, save, and delete with an onlyDisable flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.PackageGroupMaster;

public interface IPackageGroupMasterRepository
{
    Task<List<PackageGroupMasterDTO>> GetList(bool onlyActive);
    Task<PackageGroupMasterDTO?> GetById(long id);
    Task<int> Save(SavePackageGroupMasterRequest req);
    Task<int> Delete(long id, bool onlyDisable);
}
