/*
 * Validates branch units and hands them to the repository, turning repository results and
 * exceptions into BranchUnitSaveResult values or booleans, so callers never see an exception from
 * Save, ToggleActive or Delete. Listings are sorted by unit name here rather than left in
 * repository order. Company options and the fixed type list are served alongside the branch unit
 * operations.
 */
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.BranchUnit;
using Admin.Repository.Lookup;
using Microsoft.Extensions.Logging;

namespace Admin.Services.BranchUnit
{
    public class BranchUnitService : IBranchUnitService
    {
        private readonly IBranchUnitRepository _branchUnitRepository;
        private readonly ILookupRepository _lookupRepository;
        private readonly ILogger<BranchUnitService> _logger;

        public BranchUnitService(IBranchUnitRepository branchUnitRepository, ILookupRepository lookupRepository, ILogger<BranchUnitService> logger)
        {
            _branchUnitRepository = branchUnitRepository;
            _lookupRepository = lookupRepository;
            _logger = logger;
        }

        public async Task<List<BranchUnitDTO>> GetAll(int branchUnitType, long branchUnitId)
        {
            var rows = await _branchUnitRepository.GetAll(branchUnitType, branchUnitId);
            return rows.OrderBy(x => x.BranchUnit).ToList();
        }

        public Task<BranchUnitDTO?> GetById(long branchUnitId) => _branchUnitRepository.GetById(branchUnitId);

        public async Task<BranchUnitSaveResult> Save(BranchUnitDTO dto)
        {
            if (dto.CompanyId <= 0)
                return new BranchUnitSaveResult { Success = false, Message = "Company is required" };

            if (string.IsNullOrWhiteSpace(dto.BranchUnit))
                return new BranchUnitSaveResult { Success = false, Message = "Branch unit name is required" };

            // Any type other than 1 or 2 is coerced to 1, so a value of 0 or 5 is saved as Main;
            // the two accepted values match GetBranchUnitTypes.
            if (dto.BranchUnitType != (int)BranchunitType.Main && dto.BranchUnitType != (int)BranchunitType.Corporate)
                dto.BranchUnitType = (int)BranchunitType.Main;

            try
            {
                var id = await _branchUnitRepository.Save(dto);
                // A non-positive id from the repository is always reported as an existing unit.
                if (id <= 0)
                    return new BranchUnitSaveResult { Success = false, Message = "Branch unit already exists" };

                // The message is chosen from the incoming BranchUnitId, not from the returned id:
                // a dto with BranchUnitId 7 reads as an update, and one with 0 reads as a new
                // save.
                return new BranchUnitSaveResult
                {
                    Success = true,
                    BranchUnitId = id,
                    Message = dto.BranchUnitId > 0 ? "Updated successfully" : "Saved successfully"
                };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Save branch unit failed");
                return new BranchUnitSaveResult { Success = false, Message = "Error occurred while saving" };
            }
        }

        public async Task<bool> ToggleActive(long branchUnitId)
        {
            try
            {
                var rows = await _branchUnitRepository.ToggleActive(branchUnitId);
                // Success means at least one affected row; a missing id gives 0 and therefore
                // false, the same answer as a logged exception.
                return rows > 0;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "ToggleActive failed for {Id}", branchUnitId);
                return false;
            }
        }

        //for delete
        public async Task<bool> Delete(long branchUnitId)
        {
            try
            {
                var r = await _branchUnitRepository.Delete(branchUnitId);
                return r > 0;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Delete failed for {Id}", branchUnitId);
                return false;
            }
        }

        public async Task<List<CompanyDTO>> GetCompanies() => await _lookupRepository.GetActiveCompanies();

        /// <summary>
        /// Built fresh on each call; Value 1 is also the fallback Save applies to unknown types.
        /// </summary>
        public List<BranchUnitTypeOption> GetBranchUnitTypes()
            => new()
            {
            new BranchUnitTypeOption { Value = (int)BranchunitType.Main, Text = "Main" },
            new BranchUnitTypeOption { Value = (int)BranchunitType.Corporate, Text = "Corporate" },
            };
    }

    /// <summary>
    /// Carries the new or updated id only when Success is true; failures leave BranchUnitId at 0.
    /// </summary>
    public class BranchUnitSaveResult
    {
        public bool Success { get; set; }
        public long BranchUnitId { get; set; }
        public string? Message { get; set; }
    }

    public class BranchUnitTypeOption
    {
        public int Value { get; set; }
        public string Text { get; set; } = string.Empty;
    }
}
