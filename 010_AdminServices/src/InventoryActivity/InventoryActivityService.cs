/*
 * Backs the sightseeing-activity screens. List, load, save, toggle, delete and copy calls go to
 * the activity repository, while GetBootstrapLookups gathers branches, suppliers, currencies and
 * tour masters from four other repositories and adds fixed option lists. Every method traps and
 * logs its own exceptions and returns an empty list, null, false, 0 or a failed result instead.
 * Save validates the DTO, forces new records to be active, and then picks which branch to save
 * under before calling the repository.
 */
using Admin.DTO;
using Admin.Repository.ActivityMasters;
using Admin.Repository.IATABranch;
using Admin.Repository.InventoryActivity;
using Admin.Repository.InventorySupplier;
using Admin.Repository.Lookup;
using Microsoft.Extensions.Logging;

namespace Admin.Services.InventoryActivity;

public class InventoryActivityService : IInventoryActivityService
{
    private readonly IInventoryActivityRepository _inventoryActivityRepository;
    private readonly IActivityMastersRepository _activityMastersRepository;
    private readonly ILookupRepository _lookupRepository;
    private readonly IIATABranchRepository _iataBranchRepository;
    private readonly IInventorySupplierRepository _inventorySupplierRepository;
    private readonly ILogger<InventoryActivityService> _logger;

    public InventoryActivityService(
        IInventoryActivityRepository inventoryActivityRepository,
        IActivityMastersRepository activityMastersRepository,
        ILookupRepository lookupRepository,
        IIATABranchRepository iataBranchRepository,
        IInventorySupplierRepository inventorySupplierRepository,
        ILogger<InventoryActivityService> logger)
    {
        _inventoryActivityRepository = inventoryActivityRepository;
        _activityMastersRepository = activityMastersRepository;
        _lookupRepository = lookupRepository;
        _iataBranchRepository = iataBranchRepository;
        _inventorySupplierRepository = inventorySupplierRepository;
        _logger = logger;
    }

    public async Task<List<InventoryActivityDTO>> GetList(InventoryActivityFilter filter)
    {
        // On error the caller gets an empty list, which looks the same as no matches.
        try { return await _inventoryActivityRepository.GetList(filter); }
        catch (Exception ex) { _logger.LogError(ex, "Activity list failed"); return new List<InventoryActivityDTO>(); }
    }

    public async Task<InventoryActivityDTO?> GetById(long id)
    {
        try { return await _inventoryActivityRepository.GetById(id); }
        catch (Exception ex) { _logger.LogError(ex, "Activity getById failed {Id}", id); return null; }
    }

    public async Task<InventoryActivitySaveResult> Save(InventoryActivityDTO dto, int? userId, int? iataBranchId)
    {
        // Required fields are checked in this order and the first one missing is returned.
        // Supplier, service type and stock must be above zero, so a stock of 0 fails with "Stock
        // is required".
        if (string.IsNullOrWhiteSpace(dto.ActivityName)) return Fail("Activity name is required");
        if (string.IsNullOrWhiteSpace(dto.ActivityNameAr)) return Fail("Arabic name is required");
        if (string.IsNullOrWhiteSpace(dto.ActivityContractName)) return Fail("Contract name is required");
        if (string.IsNullOrWhiteSpace(dto.ActivityCurrency)) return Fail("Currency is required");
        if (dto.SupplierId <= 0) return Fail("Supplier is required");
        if (dto.ServiceTypeId <= 0) return Fail("Service type is required");
        if (dto.ActivityStock <= 0) return Fail("Stock is required");
        // Both travel validity dates must have values before anything is saved.
        if (!dto.ActivityFromDate.HasValue || !dto.ActivityToDate.HasValue)
            return Fail("Travel validity dates are required");

        // A new activity (id 0) is always saved as active, regardless of the submitted flag.
        if (dto.IActivityMasterId == 0) dto.IsActive = true;

        try
        {
            // The caller's branch wins over the one in the DTO. With iataBranchId 12 and
            // dto.IATABranchId 5 the record is saved under 12; with iataBranchId null it falls
            // back to 5. The last two arguments are always null.
            var id = await _inventoryActivityRepository.Save(
                dto,
                userId,
                iataBranchId ?? dto.IATABranchId,
                null,
                null);
            // A non-positive id counts as failure. Message is "Saved" for a new record and
            // "Updated" when the DTO already had an id.
            if (id <= 0) return Fail("Save failed");
            return new InventoryActivitySaveResult
            {
                Success = true,
                Id = id,
                Message = dto.IActivityMasterId > 0 ? "Updated" : "Saved"
            };
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Save activity failed");
            return Fail("Error occurred while saving");
        }
    }

    public async Task<bool> Toggle(long id)
    {
        // Toggle and Delete both call the repository's Delete, passing true and false
        // respectively; a positive return means success. These log entries do not include the
        // record id.
        try { return await _inventoryActivityRepository.Delete(id, true) > 0; }
        catch (Exception ex) { _logger.LogError(ex, "Toggle activity"); return false; }
    }

    public async Task<bool> Delete(long id)
    {
        try { return await _inventoryActivityRepository.Delete(id, false) > 0; }
        catch (Exception ex) { _logger.LogError(ex, "Delete activity"); return false; }
    }

    public async Task<long> Duplicate(long id)
    {
        // Returns the id the repository reports for the copy, or 0 when the copy throws, so 0
        // signals failure to the caller.
        try { return await _inventoryActivityRepository.Duplicate(id); }
        catch (Exception ex) { _logger.LogError(ex, "Duplicate activity"); return 0; }
    }

    public async Task<InventoryActivityLookupsDTO> GetBootstrapLookups(int? userIataBranchId, bool isSuperAdmin)
    {
        // CurrentUserIATABranchId is 0 when no branch is given. Each section below runs in its own
        // try, so one failed source leaves only that property unfilled.
        var dto = new InventoryActivityLookupsDTO
        {
            CurrentUserIATABranchId = userIataBranchId ?? 0
        };

        // Branches
        try
        {
            // Super admins get every branch, sorted by name. Other users get only their own
            // branch, and only when it has a positive id and is found.
            if (isSuperAdmin)
            {
                var list = await _iataBranchRepository.GetByCompanyId(-1);
                dto.Branches = list.Select(b => new BranchDTO
                {
                    IATABranchId = b.IATABranchId,
                    BranchName = b.BranchName,
                    CompanyId = b.CompanyId
                }).OrderBy(b => b.BranchName).ToList();
            }
            else if (userIataBranchId is > 0)
            {
                var b = await _iataBranchRepository.GetIATAbranchesWithID(userIataBranchId.Value);
                if (b != null)
                {
                    dto.Branches.Add(new BranchDTO
                    {
                        IATABranchId = b.IATABranchId,
                        BranchName = b.BranchName,
                        CompanyId = b.CompanyId
                    });
                }
            }
        }
        catch (Exception ex) { _logger.LogError(ex, "Branches lookup failed"); }

        // Suppliers
        try
        {
            // Fetches active suppliers and keeps their id and name. A failure is logged and leaves
            // Suppliers at its initial value.
            var list = await _inventorySupplierRepository.GetList(
                new InventorySupplierFilter { OnlyActive = true }, -1);
            dto.Suppliers = list.Select(s => new SupplierOptionDTO
            {
                SupplierManagementId = s.SupplierManagementId,
                SupplierCompanyName = s.SupplierCompanyName
            }).ToList();
        }
        catch (Exception ex) { _logger.LogError(ex, "Suppliers lookup failed"); }

        // Currencies
        try { dto.Currencies = await _lookupRepository.GetCurrencies(); }
        catch (Exception ex) { _logger.LogError(ex, "Currencies lookup failed"); }

        // Master lookups — Tour Theme / Type, Features
        try
        {
            // Tour themes, tour types and features each map their own id and name fields onto the
            // shared ActivityMasterLookup shape, so the form can render all three lists the same
            // way.
            var themes = await _activityMastersRepository.GetTourThemes(true);
            dto.TourThemes = themes.Select(t => new ActivityMasterLookup
            {
                Id = t.TourThemeId,
                Name = t.TourThemeName
            }).ToList();
        }
        catch (Exception ex) { _logger.LogError(ex, "TourThemes lookup failed"); }

        try
        {
            var types = await _activityMastersRepository.GetTourTypes(true);
            dto.TourTypes = types.Select(t => new ActivityMasterLookup
            {
                Id = t.TourTypeMasterId,
                Name = t.TourTypeName
            }).ToList();
        }
        catch (Exception ex) { _logger.LogError(ex, "TourTypes lookup failed"); }

        try
        {
            var features = await _activityMastersRepository.GetFeatures(true);
            dto.Features = features.Select(f => new ActivityMasterLookup
            {
                Id = f.IActivityFeatureMasterId,
                Name = f.IActivityFeatureName
            }).ToList();
        }
        catch (Exception ex) { _logger.LogError(ex, "Features lookup failed"); }

        // Enum-style options
        dto.PackageTypes = new List<ActivityEnumOption>
        {
            new() { Value = 2, Label = "B2C" },
            new() { Value = 3, Label = "B2B" },
            new() { Value = 4, Label = "B2E" }
        };

        // Package types use codes 2 to 4 and sales channels use 1 to 3 for the same B2C and B2B
        // labels, so the values are not interchangeable: B2C is 2 as a package type but 1 as a
        // sales channel.
        dto.SalesChannels = new List<ActivityEnumOption>
        {
            new() { Value = 1, Label = "B2C" },
            new() { Value = 2, Label = "B2B" },
            new() { Value = 3, Label = "Both" }
        };

        dto.TicketTypes = new List<ActivityEnumOption>
        {
            new() { Value = 1, Label = "E-Ticket" },
            new() { Value = 2, Label = "Mobile Ticket" }
        };

        dto.ServiceTypes = new List<ActivityEnumOption>
        {
            new() { Value = 1, Label = "SIC" },
            new() { Value = 2, Label = "Private" }
        };

        dto.RateTypes = new List<ActivityEnumOption>
        {
            new() { Value = 1, Label = "Percentage" },
            new() { Value = 2, Label = "Amount" }
        };

        // Week days run from 1 for Sunday to 7 for Saturday, one higher than .NET's DayOfWeek
        // (Sunday is 0), so converting between the two needs a step of one.
        dto.WeekDays = new List<ActivityEnumOption>
        {
            new() { Value = 1, Label = "Sunday" },
            new() { Value = 2, Label = "Monday" },
            new() { Value = 3, Label = "Tuesday" },
            new() { Value = 4, Label = "Wednesday" },
            new() { Value = 5, Label = "Thursday" },
            new() { Value = 6, Label = "Friday" },
            new() { Value = 7, Label = "Saturday" }
        };

        dto.TimeTypes = new List<ActivityEnumOption>
        {
            new() { Value = 1, Label = "Days" },
            new() { Value = 2, Label = "Hours" }
        };

        // The fixed lists are set after the repository lookups and are returned even if every
        // lookup above failed.
        return dto;
    }

    /// <summary>
    /// Builds a failed result that carries only the message; Id is not set.
    /// </summary>
    private static InventoryActivitySaveResult Fail(string msg) =>
        new InventoryActivitySaveResult { Success = false, Message = msg };
}
