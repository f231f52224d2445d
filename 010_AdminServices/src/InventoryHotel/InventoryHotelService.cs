/*
 * Serves the hotel inventory screens by passing list, load, save, toggle and delete calls to the
 * hotel repository, and by building the edit form's lookup lists from the branch, supplier, hotel
 * chain and lookup repositories. Every public method catches its own exceptions, logs them and
 * returns a neutral value instead: an empty list, null, false or a failed save result. Callers
 * therefore never see a thrown error and must read the return value. Save validates the request
 * before any repository call, and GetBootstrapLookups fills each lookup separately, so one failing
 * source leaves only that list at its default.
 */
using Admin.DTO;
using Admin.Repository.HotelChain;
using Admin.Repository.IATABranch;
using Admin.Repository.InventoryHotel;
using Admin.Repository.InventorySupplier;
using Admin.Repository.Lookup;
using Microsoft.Extensions.Logging;

namespace Admin.Services.InventoryHotel;

public class InventoryHotelService : IInventoryHotelService
{
    private readonly IInventoryHotelRepository _inventoryHotelRepository;
    private readonly ILookupRepository _lookupRepository;
    private readonly IIATABranchRepository _iataBranchRepository;
    private readonly IInventorySupplierRepository _inventorySupplierRepository;
    private readonly IHotelChainRepository _hotelChainRepository;
    private readonly ILogger<InventoryHotelService> _logger;

    public InventoryHotelService(
        IInventoryHotelRepository inventoryHotelRepository,
        ILookupRepository lookupRepository,
        IIATABranchRepository iataBranchRepository,
        IInventorySupplierRepository inventorySupplierRepository,
        IHotelChainRepository hotelChainRepository,
        ILogger<InventoryHotelService> logger)
    {
        _inventoryHotelRepository = inventoryHotelRepository;
        _lookupRepository = lookupRepository;
        _iataBranchRepository = iataBranchRepository;
        _inventorySupplierRepository = inventorySupplierRepository;
        _hotelChainRepository = hotelChainRepository;
        _logger = logger;
    }

    public async Task<List<InventoryHotelInformationDTO>> GetList(InventoryHotelFilter filter)
    {
        try
        {
            return await _inventoryHotelRepository.GetList(filter);
        }
        catch (Exception ex)
        {
            // On error the caller gets an empty list, which looks the same as a filter that
            // matched nothing.
            _logger.LogError(ex, "Hotel list failed");
            return new List<InventoryHotelInformationDTO>();
        }
    }

    public async Task<InventoryHotelInformationDTO?> GetById(long id)
    {
        try
        {
            return await _inventoryHotelRepository.GetById(id);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Hotel getById failed for {Id}", id);
            // Null covers both a missing record and a failed lookup.
            return null;
        }
    }

    public async Task<InventoryHotelSaveResult> Save(SaveInventoryHotelRequest req, string currentUserName)
    {
        // The checks run in this order and the first failure is returned, so a request missing
        // both name and code reports only the name.
        if (string.IsNullOrWhiteSpace(req.IHotelName)) return Fail("Hotel name is required");
        if (string.IsNullOrWhiteSpace(req.IHotelCode)) return Fail("Hotel code is required");
        if (string.IsNullOrWhiteSpace(req.HotelContractName)) return Fail("Contract name is required");
        if (req.IATABranchId <= 0) return Fail("Branch is required");
        if (req.SupplierManagementId <= 0) return Fail("Supplier is required");
        if (string.IsNullOrWhiteSpace(req.IHotelDescription)) return Fail("Description is required");

        // A new hotel (id 0) is always saved as active, whatever the form sent; existing records
        // keep their submitted IsActive.
        if (req.IHotelMasterId == 0) req.IsActive = true;

        try
        {
            var id = await _inventoryHotelRepository.Save(req, currentUserName);
            // A non-positive id is treated as failure even though nothing was thrown. Example: a
            // new request that the repository saves as 57 yields Success, IHotelMasterId 57 and
            // "Saved"; an edit of record 57 yields "Updated".
            if (id <= 0) return Fail("Save failed");
            return new InventoryHotelSaveResult
            {
                Success = true,
                IHotelMasterId = id,
                Message = req.IHotelMasterId > 0 ? "Updated" : "Saved"
            };
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Save hotel failed");
            return Fail("Error occurred while saving");
        }
    }

    public async Task<bool> Toggle(long id)
    {
        // Toggle and Delete both call the repository's Delete and differ only in the flag passed
        // (true here, false in Delete); a positive return counts as success.
        try { return await _inventoryHotelRepository.Delete(id, true) > 0; }
        catch (Exception ex) { _logger.LogError(ex, "Toggle hotel failed for {Id}", id); return false; }
    }

    public async Task<bool> Delete(long id)
    {
        try { return await _inventoryHotelRepository.Delete(id, false) > 0; }
        catch (Exception ex) { _logger.LogError(ex, "Delete hotel failed for {Id}", id); return false; }
    }

    public async Task<InventoryHotelLookupsDTO> GetBootstrapLookups(int? userIataBranchId, bool isSuperAdmin)
    {
        // A missing user branch becomes 0. Each section below has its own try, so a failing source
        // leaves only that property unfilled and the rest still load.
        var dto = new InventoryHotelLookupsDTO
        {
            CurrentUserIATABranchId = userIataBranchId ?? 0
        };

        // Branches
        try
        {
            // Super admins get every branch returned, sorted by name. Other users get at most
            // their own branch, and none when their id is not positive or is not found.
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
        try { dto.Suppliers = await GetSuppliersForHotel(); }
        catch (Exception ex) { _logger.LogError(ex, "Suppliers lookup failed"); }

        // Hotel chains
        try
        {
            // Only the id and name of each chain are kept for the drop-down.
            var list = await _hotelChainRepository.GetList(true);
            dto.HotelChains = list.Select(c => new HotelChainOption
            {
                HotelChainMasterId = c.HotelChainMasterId,
                HotelChainName = c.HotelChainName
            }).ToList();
        }
        catch (Exception ex) { _logger.LogError(ex, "Hotel chains lookup failed"); }

        // Countries / currencies
        try { dto.Countries = await _lookupRepository.GetCountries(); }
        catch (Exception ex) { _logger.LogError(ex, "Countries lookup failed"); }

        // Countries and currencies are assigned as the lookup repository returns them, with no
        // mapping or sorting.
        try { dto.Currencies = await _lookupRepository.GetCurrencies(); }
        catch (Exception ex) { _logger.LogError(ex, "Currencies lookup failed"); }

        // Package types
        dto.PackageTypes = new List<PackageTypeOption>
        {
            new() { Value = 1, Name = "Conference" },
            new() { Value = 2, Name = "Tour" },
            new() { Value = 3, Name = "Hajj" }
        };

        // Package types are fixed in code, so they are present even when every repository lookup
        // has failed.
        return dto;
    }

    public async Task<List<SupplierOptionDTO>> GetSuppliersForHotel()
    {
        try
        {
            // Requests only active suppliers and keeps their id and company name. Errors are
            // caught here and turned into an empty list, so GetBootstrapLookups always receives a
            // list.
            var list = await _inventorySupplierRepository.GetList(
                new InventorySupplierFilter { OnlyActive = true }, -1);
            return list.Select(s => new SupplierOptionDTO
            {
                SupplierManagementId = s.SupplierManagementId,
                SupplierCompanyName = s.SupplierCompanyName
            }).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Suppliers lookup failed");
            return new List<SupplierOptionDTO>();
        }
    }

    /// <summary>
    /// Builds a failed result that carries only the message; IHotelMasterId is not set.
    /// </summary>
    private static InventoryHotelSaveResult Fail(string msg) =>
        new InventoryHotelSaveResult { Success = false, Message = msg };
}
