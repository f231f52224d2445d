/*
 * Maintains a three-level catalogue of extra paid services: categories, types that belong to a
 * category, and master service records that point at both. Each level has list, save and delete
 * methods that check required fields before calling the injected repository. Each save relies on
 * the repository returning the stored row's id, with zero or less meaning failure. Deletes take a
 * softDelete flag, which is passed through and also picks the success wording.
 */
using Admin.DTO;
using Admin.Repository.SupplementServices;
using Microsoft.Extensions.Logging;


namespace Admin.Services.SupplementServices
{
    public class SupplementServicesService : ISupplementServicesService
    {
        private readonly ISupplementServicesRepository repo;

        public SupplementServicesService(ISupplementServicesRepository repository, ILogger<SupplementServicesService> logger)
        {
            repo = repository;
        }

        public async Task<List<SupplementServiceCategoryDTO>> ListCategories(long id, bool activeOnly)
        {
            // The id and activeOnly flag go to the repository unchanged, and the repository
            // decides how they filter.
            return await repo.ListCategories(id, activeOnly);
        }

        public async Task<SupplementServiceSaveResult> SaveCategory(SupplementServiceCategorySaveRequest req, long currentUserId)
        {
            if (req == null)
            {
                return new SupplementServiceSaveResult { Success = false, Message = "Request is required." };
            }
            if (string.IsNullOrWhiteSpace(req.ServiceCategoryName))
            {
                return new SupplementServiceSaveResult { Success = false, Message = "Category name is required." };
            }

            // The repository returns the row id, and the result's Id comes from this return value
            // rather than from the request.
            long newId = await repo.SaveCategory(req);
            return newId <= 0
                ? new SupplementServiceSaveResult { Success = false, Message = "Save failed." }
                : new SupplementServiceSaveResult
                {
                    Success = true,
                    Id = newId,
                    Message = req.SupplementServiceCategoryId > 0 ? "Updated" : "Created"
                };
        }

        public async Task<SupplementServiceSaveResult> DeleteCategory(long id, bool softDelete, long currentUserId)
        {
            if (id <= 0)
            {
                return new SupplementServiceSaveResult { Success = false, Message = "Id is required." };
            }
            // With softDelete true the repository is asked for the soft variant and success reads
            // Status changed; with false it reads Deleted. Either way, zero affected rows is a
            // failure.
            int rows = await repo.DeleteCategory(id, softDelete);
            return rows <= 0
                ? new SupplementServiceSaveResult { Success = false, Message = "Delete failed." }
                : new SupplementServiceSaveResult
                {
                    Success = true,
                    Id = id,
                    Message = softDelete ? "Status changed" : "Deleted"
                };
        }

        public async Task<List<SupplementServiceTypeDTO>> ListTypes(long id, bool activeOnly)
        {
            return await repo.ListTypes(id, activeOnly);
        }

        public async Task<List<SupplementServiceTypeDTO>> ListTypesByCategory(long categoryId, bool activeOnly)
        {
            // Lists types under one category. The category id is not checked here, so zero or a
            // negative value reaches the repository.
            return await repo.ListTypesByCategory(categoryId, activeOnly);
        }

        public async Task<SupplementServiceSaveResult> SaveType(SupplementServiceTypeSaveRequest req, long currentUserId)
        {
            if (req == null)
            {
                return new SupplementServiceSaveResult { Success = false, Message = "Request is required." };
            }
            // A type must name a parent category before its own name is checked, so a request
            // missing both reports only the category.
            if (req.CategoryId <= 0)
            {
                return new SupplementServiceSaveResult { Success = false, Message = "Category is required." };
            }
            if (string.IsNullOrWhiteSpace(req.ServiceTypeName))
            {
                return new SupplementServiceSaveResult { Success = false, Message = "Type name is required." };
            }

            // As with categories, Id comes from the returned value and the message from the
            // request's SupplementServiceTypeId.
            long newId = await repo.SaveType(req);
            return newId <= 0
                ? new SupplementServiceSaveResult { Success = false, Message = "Save failed." }
                : new SupplementServiceSaveResult
                {
                    Success = true,
                    Id = newId,
                    Message = req.SupplementServiceTypeId > 0 ? "Updated" : "Created"
                };
        }

        public async Task<SupplementServiceSaveResult> DeleteType(long id, bool softDelete, long currentUserId)
        {
            if (id <= 0)
            {
                return new SupplementServiceSaveResult { Success = false, Message = "Id is required." };
            }
            // Uses the same softDelete handling as categories: the flag passes through and picks
            // the success message.
            int rows = await repo.DeleteType(id, softDelete);
            return rows <= 0
                ? new SupplementServiceSaveResult { Success = false, Message = "Delete failed." }
                : new SupplementServiceSaveResult
                {
                    Success = true,
                    Id = id,
                    Message = softDelete ? "Status changed" : "Deleted"
                };
        }

        public async Task<List<SupplementServiceMasterDTO>> ListMasters(long id)
        {
            return await repo.ListMasters(id);
        }

        public async Task<SupplementServiceSaveResult> SaveMaster(SupplementServiceMasterSaveRequest req, long currentUserId)
        {
            if (req == null)
            {
                return new SupplementServiceSaveResult { Success = false, Message = "Request is required." };
            }
            // Checks run in the order category, type, name, then money, and the first failure is
            // the one reported.
            if (req.SupplementServiceCategory <= 0)
            {
                return new SupplementServiceSaveResult { Success = false, Message = "Category is required." };
            }
            if (req.SupplementServiceType <= 0)
            {
                return new SupplementServiceSaveResult { Success = false, Message = "Type is required." };
            }
            if (string.IsNullOrWhiteSpace(req.SupplementServiceName))
            {
                return new SupplementServiceSaveResult { Success = false, Message = "Service name is required." };
            }
            // Zero is allowed for both amount and costing; only a negative value, for example
            // -0.01, is refused.
            if (req.SupplementAmount < 0m || req.SupplementCosting < 0m)
            {
                return new SupplementServiceSaveResult { Success = false, Message = "Amount and costing must be non-negative." };
            }

            long newId = await repo.SaveMaster(req);
            // A return of -2 is a separate repository answer meaning a record with the same key
            // already exists. It is tested before the general zero-or-less failure, because -2
            // would otherwise fall into that branch and report only Save failed.
            return newId == -2
                ? new SupplementServiceSaveResult { Success = false, Message = "A supplement service with the same key already exists." }
                : newId <= 0
                    ? new SupplementServiceSaveResult { Success = false, Message = "Save failed." }
                    : new SupplementServiceSaveResult
                    {
                        Success = true,
                        Id = newId,
                        Message = req.SupplementServiceId > 0 ? "Updated" : "Created"
                    };
        }

        public async Task<SupplementServiceSaveResult> DeleteMaster(long id, bool softDelete, long currentUserId)
        {
            if (id <= 0)
            {
                return new SupplementServiceSaveResult { Success = false, Message = "Id is required." };
            }
            // Master records follow the same delete rules as categories and types.
            int rows = await repo.DeleteMaster(id, softDelete);
            return rows <= 0
                ? new SupplementServiceSaveResult { Success = false, Message = "Delete failed." }
                : new SupplementServiceSaveResult
                {
                    Success = true,
                    Id = id,
                    Message = softDelete ? "Status changed" : "Deleted"
                };
        }
    }
}
