/*
 * Manages permission rows through the repository and keeps a shared permission catalog in step
 * with them. Each write that the repository reports as effective is followed by
 * catalog.Invalidate(): a positive saved id, at least one deleted row, or a non-null toggle
 * result. Later catalog reads therefore do not serve outdated permissions. Failed writes and
 * writes that change nothing leave the catalog alone. Reads go straight to the repository.
 */
using Microsoft.Extensions.Logging;
using Admin.DTO;
using Admin.Repository.Permissions;

namespace Admin.Services.Permissions
{
    public class PermissionAdminService : IPermissionAdminService
    {
        private readonly IPermissionAdminRepository repository;
        private readonly IPermissionCatalog catalog;
        private readonly ILogger<PermissionAdminService> logger;

        public PermissionAdminService(IPermissionAdminRepository repository, IPermissionCatalog catalog, ILogger<PermissionAdminService> logger)
        {
            this.repository = repository;
            this.catalog = catalog;
            this.logger = logger;
        }

        public async Task<List<PermissionAdminDTO>> GetAll()
        {
            return await repository.GetAll();
        }

        public async Task<PermissionAdminSaveResult> Save(PermissionAdminSaveRequest request)
        {
            if (request is null)
            {
                return new PermissionAdminSaveResult { Success = false, Message = "Request is required." };
            }

            if (string.IsNullOrWhiteSpace(request.Name))
            {
                return new PermissionAdminSaveResult { Success = false, Message = "Name is required." };
            }

            // A parent equal to the row's own id is refused only for existing rows (Id > 0),
            // because a new row has no id yet and so cannot name itself.
            if (request.ParentId.HasValue && request.ParentId.Value == request.Id && request.Id > 0)
            {
                return new PermissionAdminSaveResult { Success = false, Message = "A permission cannot be its own parent." };
            }

            try
            {
                // A saved id of zero or less counts as failure, and in that case the catalog is
                // not invalidated.
                var savedId = await repository.Save(request);
                if (savedId <= 0)
                {
                    return new PermissionAdminSaveResult { Success = false, Message = "Save failed." };
                }

                catalog.Invalidate();

                // The message follows the request rather than the repository: an Id of 0 or less
                // means a new permission was created, otherwise an existing one was updated.
                return new PermissionAdminSaveResult
                {
                    Success = true,
                    Id = savedId,
                    Message = request.Id <= 0 ? "Permission created." : "Permission updated."
                };
            }
            catch (Exception ex)
            {
                logger.LogWarning(ex, "Save permission failed for Name={Name}", request.Name);
                return new PermissionAdminSaveResult { Success = false, Message = "Save failed." };
            }
        }

        public async Task<PermissionAdminSaveResult> Delete(int id)
        {
            if (id <= 0)
            {
                return new PermissionAdminSaveResult { Success = false, Message = "Invalid id." };
            }

            // Rows that still have children are not deleted here. For example, with 3 children the
            // caller gets a message naming 3 rows, and nothing is removed.
            var childCount = await repository.CountChildren(id);
            if (childCount > 0)
            {
                return new PermissionAdminSaveResult
                {
                    Success = false,
                    Message = $"This permission has {childCount} child row(s). Delete or reparent them first."
                };
            }

            var affected = await repository.Delete(id);
            if (affected > 0)
            {
                catalog.Invalidate();
            }

            // Zero affected rows is reported as failure, for example when an earlier call already
            // removed the row.
            return affected > 0
                ? new PermissionAdminSaveResult { Success = true, Id = id, Message = "Deleted." }
                : new PermissionAdminSaveResult { Success = false, Message = "Nothing deleted — row may already be gone." };
        }

        public async Task<bool?> ToggleActive(int id)
        {
            // A null result is passed back unchanged and leaves the catalog alone; any non-null
            // value, true or false, invalidates the catalog.
            var result = await repository.ToggleActive(id);
            if (result.HasValue)
            {
                catalog.Invalidate();
            }

            return result;
        }
    }
}
