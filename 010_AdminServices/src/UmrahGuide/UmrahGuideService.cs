/*
 * Lists, saves and deletes pilgrimage guide entries, keeping the guide location to the two values
 * in AllowedTypes. Reads filter the location through that set before it reaches the repository.
 * Save replaces an unknown or blank location with Makkah instead of rejecting the request.
 */
using Admin.DTO;
using Admin.Repository.UmrahGuide;


namespace Admin.Services.UmrahGuide
{
    public class UmrahGuideService : IUmrahGuideService
    {
        private readonly IUmrahGuideRepository repo;

        public UmrahGuideService(IUmrahGuideRepository repository)
        {
            repo = repository;
        }

        public async Task<List<UmrahGuideDTO>> GetAll(string? location)
        {
            // A location outside the set, such as Jeddah, or a blank one is sent as null. Matching
            // ignores case, so makkah passes and keeps its own casing.
            string? loc = !string.IsNullOrWhiteSpace(location) && AllowedTypes.Contains(location) ? location : null;
            return await repo.GetAll(loc);
        }

        public async Task<UmrahGuideDTO?> GetById(long id)
        {
            return await repo.GetById(id);
        }

        public async Task<UmrahGuideSaveResult> Save(UmrahGuideSaveRequest req)
        {
            if (req == null)
            {
                return new UmrahGuideSaveResult { Success = false, Message = "Request is required." };
            }
            if (string.IsNullOrWhiteSpace(req.Name))
            {
                return new UmrahGuideSaveResult { Success = false, Message = "Name is required." };
            }
            if (string.IsNullOrWhiteSpace(req.UmrahType) || !AllowedTypes.Contains(req.UmrahType))
            {
                // This writes into the caller's request object, so the defaulted value is still
                // there after the call.
                req.UmrahType = "Makkah";
            }
            bool ok = await repo.Save(req);
            return !ok
                ? new UmrahGuideSaveResult { Success = false, Message = "Save failed." }
                : new UmrahGuideSaveResult
                {
                    Success = true,
                    UmrahID = req.UmrahID,
                    Message = req.UmrahID > 0 ? "Updated." : "Created."
                };
        }

        public async Task<UmrahGuideSaveResult> Delete(long id)
        {
            if (id <= 0)
            {
                return new UmrahGuideSaveResult { Success = false, Message = "Invalid id." };
            }
            int rows = await repo.Delete(id);
            return rows <= 0
                ? new UmrahGuideSaveResult { Success = false, Message = "Nothing deleted." }
                : new UmrahGuideSaveResult { Success = true, UmrahID = id, Message = "Deleted." };
        }

        // Accepted guide locations (Makkah + Madinah only).
        private static readonly HashSet<string> AllowedTypes = new(StringComparer.OrdinalIgnoreCase) { "Makkah", "Madinah" };
    }
}
